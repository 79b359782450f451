/*
 * Edits a PWCA_ScoringFormulaParameter in a dialog. The constructor builds the controls, copies
 * the parameter's values into them through Init and hooks FormClosing; closing with OK reads the
 * controls back through SetFsScoreFormula, writes them to the object and calls Store. Goal and
 * launch fractions appear as whole percentages, and nominal time appears as hours:minutes. When
 * the launch field is turned off, Nom_launch is neither shown nor written back.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using WelviTro.FsUiElements;

namespace WelviTro.FsSfPWCA
{
	public abstract class FrmPWCAScoringFormula : FrmDlg
	{
        private static string c_title = "PWCA";
        private PWCA_ScoringFormulaParameter _sfg;
        /// <summary>
        /// When false, the launch controls are hidden and Nom_launch stays unchanged on save.
        /// </summary>
        private bool _use_nom_launch = true;

		public FrmPWCAScoringFormula(PWCA_ScoringFormulaParameter sfg, string version, bool use_nom_launch = true)
		{
            _use_nom_launch = use_nom_launch;

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            _sfg = sfg;
            this.Text = c_title + version;

            // Init reads both the controls and _sfg, so it must come after InitializeComponent and
            // the assignment above.
            Init();
            this.FormClosing += new FormClosingEventHandler(FrmScoringFormula_FormClosing);
        }

        private void Init()
        {
            // With no parameter, the controls keep their designer defaults.
            if (_sfg == null) return;

            ctr_Task_min_dist.Value = _sfg.Min_dist;
            ctr_Task_nom_dist.Value = _sfg.Nom_dist;
            // Stored as a fraction and shown as a percentage, e.g. 0.3 appears as 30.
            ctr_Task_nom_goal.Value = _sfg.Nom_goal * 100;

            if (_use_nom_launch)
            {
                ctr_Task_nom_launch.Value = _sfg.Nom_launch * 100;
            }
            else
            {
                ctr_Task_nom_launch_lbl.Visible = false;
                ctr_Task_nom_launch.Visible = false;
                ctr_Task_nom_launch2_lbl.Visible = false;
                // The goal row moves into the launch row's place so no empty row is left.
                ctr_Task_nom_goal_lbl.Location = ctr_Task_nom_launch_lbl.Location;
                ctr_Task_nom_goal.Location = ctr_Task_nom_launch.Location;
            }

            // Splits decimal hours: 1.5 gives hours 1 and minutes round(0.5 × 60) = 30.
            int hours = (int)Math.Floor(_sfg.Nom_time);
            int minutes = (int)Math.Round((_sfg.Nom_time - hours) * 60);

            // Only Hour and Minute are read back, so the date part starting at MinDate does not
            // matter.
            ctr_time_picker.Value = ctr_time_picker.MinDate.AddHours(hours).AddMinutes(minutes);
        }

        private void SetFsScoreFormula()
        {
            // Reverses Init: 01:30 gives 1 + 30/60 = 1.5.
            decimal nom_time = Convert.ToDecimal(ctr_time_picker.Value.Hour)
                + Convert.ToDecimal(ctr_time_picker.Value.Minute) / 60.0m;
            _sfg.Nom_time = nom_time;

            _sfg.Min_dist = (int)ctr_Task_min_dist.Value;
            _sfg.Nom_dist = (int)ctr_Task_nom_dist.Value;
            if (_use_nom_launch)
            {
                // Percentage back to a fraction, e.g. 30 becomes 0.3.
                _sfg.Nom_launch = ctr_Task_nom_launch.Value / 100;
            }
            _sfg.Nom_goal = ctr_Task_nom_goal.Value / 100;
            _sfg.Store();
        }

        private void FrmScoringFormula_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Any result other than OK discards the edits.
            if (this.DialogResult != DialogResult.OK) return;

            SetFsScoreFormula();
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The link's text is the address to open.
            System.Diagnostics.Process.Start(linkLabel1.Text);
        }

		#region Vom Windows Form-Designer generierter Code

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ctr_gap_grp = new System.Windows.Forms.GroupBox();
            this.ctr_time_picker = new System.Windows.Forms.DateTimePicker();
            this.ctr_Task_nom_launch2_lbl = new System.Windows.Forms.Label();
            this.ctr_Task_nom_goal_lbl = new System.Windows.Forms.Label();
            this.ctr_Task_nom_goal = new System.Windows.Forms.NumericUpDown();
            this.ctr_Task_min_dist_lbl = new System.Windows.Forms.Label();
            this.ctr_Task_nom_dist_lbl = new System.Windows.Forms.Label();
            this.ctr_Task_nom_time_lbl = new System.Windows.Forms.Label();
            this.ctr_Task_nom_launch_lbl = new System.Windows.Forms.Label();
            this.ctr_Task_nom_launch = new System.Windows.Forms.NumericUpDown();
            this.ctr_Task_nom_dist = new System.Windows.Forms.NumericUpDown();
            this.ctr_Task_min_dist = new System.Windows.Forms.NumericUpDown();
            this.ctr_tool_tip = new System.Windows.Forms.ToolTip(this.components);
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.label3 = new System.Windows.Forms.Label();
            this.ctr_gap_grp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ctr_Task_nom_goal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctr_Task_nom_launch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctr_Task_nom_dist)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctr_Task_min_dist)).BeginInit();
            this.SuspendLayout();
            // 
            // ctr_ok
            // 
            this.ctr_ok.Location = new System.Drawing.Point(828, 333);
            this.ctr_ok.Margin = new System.Windows.Forms.Padding(12);
            this.ctr_ok.TabIndex = 6;
            // 
            // ctr_cancel
            // 
            this.ctr_cancel.Location = new System.Drawing.Point(926, 333);
            this.ctr_cancel.Margin = new System.Windows.Forms.Padding(12);
            this.ctr_cancel.TabIndex = 7;
            // 
            // ctr_gap_grp
            // 
            this.ctr_gap_grp.Controls.Add(this.label3);
            this.ctr_gap_grp.Controls.Add(this.ctr_time_picker);
            this.ctr_gap_grp.Controls.Add(this.ctr_Task_nom_launch2_lbl);
            this.ctr_gap_grp.Controls.Add(this.ctr_Task_nom_goal_lbl);
            this.ctr_gap_grp.Controls.Add(this.ctr_Task_nom_goal);
            this.ctr_gap_grp.Controls.Add(this.ctr_Task_min_dist_lbl);
            this.ctr_gap_grp.Controls.Add(this.ctr_Task_nom_dist_lbl);
            this.ctr_gap_grp.Controls.Add(this.ctr_Task_nom_time_lbl);
            this.ctr_gap_grp.Controls.Add(this.ctr_Task_nom_launch_lbl);
            this.ctr_gap_grp.Controls.Add(this.ctr_Task_nom_launch);
            this.ctr_gap_grp.Controls.Add(this.ctr_Task_nom_dist);
            this.ctr_gap_grp.Controls.Add(this.ctr_Task_min_dist);
            this.ctr_gap_grp.Location = new System.Drawing.Point(16, 13);
            this.ctr_gap_grp.Margin = new System.Windows.Forms.Padding(6);
            this.ctr_gap_grp.Name = "ctr_gap_grp";
            this.ctr_gap_grp.Padding = new System.Windows.Forms.Padding(6);
            this.ctr_gap_grp.Size = new System.Drawing.Size(1008, 308);
            this.ctr_gap_grp.TabIndex = 0;
            this.ctr_gap_grp.TabStop = false;
            this.ctr_gap_grp.Text = "Scoring parameters";
            // 
            // ctr_time_picker
            // 
            this.ctr_time_picker.CustomFormat = "HH:mm";
            this.ctr_time_picker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.ctr_time_picker.Location = new System.Drawing.Point(202, 128);
            this.ctr_time_picker.Margin = new System.Windows.Forms.Padding(6);
            this.ctr_time_picker.Name = "ctr_time_picker";
            this.ctr_time_picker.ShowUpDown = true;
            this.ctr_time_picker.Size = new System.Drawing.Size(108, 31);
            this.ctr_time_picker.TabIndex = 8;
            this.ctr_time_picker.Value = new System.DateTime(2013, 5, 1, 0, 0, 0, 0);
            // 
            // ctr_Task_nom_launch2_lbl
            // 
            this.ctr_Task_nom_launch2_lbl.AutoSize = true;
            this.ctr_Task_nom_launch2_lbl.Location = new System.Drawing.Point(322, 177);
            this.ctr_Task_nom_launch2_lbl.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.ctr_Task_nom_launch2_lbl.Name = "ctr_Task_nom_launch2_lbl";
            this.ctr_Task_nom_launch2_lbl.Size = new System.Drawing.Size(671, 25);
            this.ctr_Task_nom_launch2_lbl.TabIndex = 0;
            this.ctr_Task_nom_launch2_lbl.Text = "(PWCA standard of \"up to 5 pilots = no effect\" corresponds with 96%)";
            // 
            // ctr_Task_nom_goal_lbl
            // 
            this.ctr_Task_nom_goal_lbl.AutoSize = true;
            this.ctr_Task_nom_goal_lbl.Location = new System.Drawing.Point(4, 221);
            this.ctr_Task_nom_goal_lbl.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.ctr_Task_nom_goal_lbl.Name = "ctr_Task_nom_goal_lbl";
            this.ctr_Task_nom_goal_lbl.Size = new System.Drawing.Size(168, 25);
            this.ctr_Task_nom_goal_lbl.TabIndex = 0;
            this.ctr_Task_nom_goal_lbl.Text = "Nominal goal %:";
            // 
            // ctr_Task_nom_goal
            // 
            this.ctr_Task_nom_goal.Location = new System.Drawing.Point(202, 217);
            this.ctr_Task_nom_goal.Margin = new System.Windows.Forms.Padding(6);
            this.ctr_Task_nom_goal.Name = "ctr_Task_nom_goal";
            this.ctr_Task_nom_goal.Size = new System.Drawing.Size(108, 31);
            this.ctr_Task_nom_goal.TabIndex = 5;
            this.ctr_Task_nom_goal.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // ctr_Task_min_dist_lbl
            // 
            this.ctr_Task_min_dist_lbl.AutoSize = true;
            this.ctr_Task_min_dist_lbl.Location = new System.Drawing.Point(4, 44);
            this.ctr_Task_min_dist_lbl.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.ctr_Task_min_dist_lbl.Name = "ctr_Task_min_dist_lbl";
            this.ctr_Task_min_dist_lbl.Size = new System.Drawing.Size(191, 25);
            this.ctr_Task_min_dist_lbl.TabIndex = 0;
            this.ctr_Task_min_dist_lbl.Text = "Minimum distance:";
            // 
            // ctr_Task_nom_dist_lbl
            // 
            this.ctr_Task_nom_dist_lbl.AutoSize = true;
            this.ctr_Task_nom_dist_lbl.Location = new System.Drawing.Point(4, 88);
            this.ctr_Task_nom_dist_lbl.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.ctr_Task_nom_dist_lbl.Name = "ctr_Task_nom_dist_lbl";
            this.ctr_Task_nom_dist_lbl.Size = new System.Drawing.Size(183, 25);
            this.ctr_Task_nom_dist_lbl.TabIndex = 0;
            this.ctr_Task_nom_dist_lbl.Text = "Nominal distance:";
            // 
            // ctr_Task_nom_time_lbl
            // 
            this.ctr_Task_nom_time_lbl.AutoSize = true;
            this.ctr_Task_nom_time_lbl.Location = new System.Drawing.Point(4, 133);
            this.ctr_Task_nom_time_lbl.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.ctr_Task_nom_time_lbl.Name = "ctr_Task_nom_time_lbl";
            this.ctr_Task_nom_time_lbl.Size = new System.Drawing.Size(142, 25);
            this.ctr_Task_nom_time_lbl.TabIndex = 0;
            this.ctr_Task_nom_time_lbl.Text = "Nominal time:";
            // 
            // ctr_Task_nom_launch_lbl
            // 
            this.ctr_Task_nom_launch_lbl.AutoSize = true;
            this.ctr_Task_nom_launch_lbl.Location = new System.Drawing.Point(4, 177);
            this.ctr_Task_nom_launch_lbl.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.ctr_Task_nom_launch_lbl.Name = "ctr_Task_nom_launch_lbl";
            this.ctr_Task_nom_launch_lbl.Size = new System.Drawing.Size(191, 25);
            this.ctr_Task_nom_launch_lbl.TabIndex = 0;
            this.ctr_Task_nom_launch_lbl.Text = "Nominal launch %:";
            // 
            // ctr_Task_nom_launch
            // 
            this.ctr_Task_nom_launch.Location = new System.Drawing.Point(202, 173);
            this.ctr_Task_nom_launch.Margin = new System.Windows.Forms.Padding(6);
            this.ctr_Task_nom_launch.Name = "ctr_Task_nom_launch";
            this.ctr_Task_nom_launch.Size = new System.Drawing.Size(108, 31);
            this.ctr_Task_nom_launch.TabIndex = 4;
            this.ctr_Task_nom_launch.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // ctr_Task_nom_dist
            // 
            this.ctr_Task_nom_dist.Location = new System.Drawing.Point(202, 85);
            this.ctr_Task_nom_dist.Margin = new System.Windows.Forms.Padding(6);
            this.ctr_Task_nom_dist.Name = "ctr_Task_nom_dist";
            this.ctr_Task_nom_dist.Size = new System.Drawing.Size(108, 31);
            this.ctr_Task_nom_dist.TabIndex = 2;
            this.ctr_Task_nom_dist.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // ctr_Task_min_dist
            // 
            this.ctr_Task_min_dist.Location = new System.Drawing.Point(202, 40);
            this.ctr_Task_min_dist.Margin = new System.Windows.Forms.Padding(6);
            this.ctr_Task_min_dist.Name = "ctr_Task_min_dist";
            this.ctr_Task_min_dist.Size = new System.Drawing.Size(108, 31);
            this.ctr_Task_min_dist.TabIndex = 1;
            this.ctr_Task_min_dist.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // ctr_tool_tip
            // 
            this.ctr_tool_tip.AutoPopDelay = 15000;
            this.ctr_tool_tip.InitialDelay = 500;
            this.ctr_tool_tip.ReshowDelay = 100;
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new System.Drawing.Point(20, 342);
            this.linkLabel1.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(306, 25);
            this.linkLabel1.TabIndex = 0;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "http://www.pwca.org/view/rules";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(322, 133);
            this.label3.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(76, 25);
            this.label3.TabIndex = 17;
            this.label3.Text = "hh:mm";
            // 
            // FrmPWCAScoringFormula
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1036, 398);
            this.Controls.Add(this.ctr_gap_grp);
            this.Controls.Add(this.linkLabel1);
            this.Margin = new System.Windows.Forms.Padding(24, 23, 24, 23);
            this.Name = "FrmPWCAScoringFormula";
            this.Text = "PWCA";
            this.Controls.SetChildIndex(this.ctr_ok, 0);
            this.Controls.SetChildIndex(this.ctr_cancel, 0);
            this.Controls.SetChildIndex(this.linkLabel1, 0);
            this.Controls.SetChildIndex(this.ctr_gap_grp, 0);
            this.ctr_gap_grp.ResumeLayout(false);
            this.ctr_gap_grp.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ctr_Task_nom_goal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctr_Task_nom_launch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctr_Task_nom_dist)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctr_Task_min_dist)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox ctr_gap_grp;
        private System.Windows.Forms.Label ctr_Task_min_dist_lbl;
        private System.Windows.Forms.Label ctr_Task_nom_dist_lbl;
        private System.Windows.Forms.Label ctr_Task_nom_time_lbl;
        private System.Windows.Forms.Label ctr_Task_nom_launch_lbl;
        private System.Windows.Forms.NumericUpDown ctr_Task_nom_launch;
        private System.Windows.Forms.NumericUpDown ctr_Task_nom_dist;
        private System.Windows.Forms.NumericUpDown ctr_Task_min_dist;
        private System.Windows.Forms.ToolTip ctr_tool_tip;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.Label ctr_Task_nom_goal_lbl;
        private System.Windows.Forms.NumericUpDown ctr_Task_nom_goal;
        private System.Windows.Forms.Label ctr_Task_nom_launch2_lbl;
        private System.Windows.Forms.DateTimePicker ctr_time_picker;
        private System.Windows.Forms.Label label3;
	}
}
