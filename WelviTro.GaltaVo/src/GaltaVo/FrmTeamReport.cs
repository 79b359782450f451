/*
 * Collects the settings for a team report: the pilot attribute that teams are built from, the
 * pilot rank where scoring starts within a team, and how many of a team's best pilots count per
 * task. The caller passes the attribute names, may preset both numbers through the setters, and
 * reads the properties after an OK close. FormClosing blocks OK until an attribute is chosen and
 * the best-count text parses as an integer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WelviTro.FsDb;
using WelviTro.FsUi;
using WelviTro.FsUiElements;
using WelviTro.FsEnum;

namespace WelviTro.GaltaVo
{
    class FrmTeamReport : FrmDlg
    {
        public FrmTeamReport(string[] attributes)
        {
            InitializeComponent();
            // The list is sorted, so attributes appear alphabetically whatever order the caller
            // passes them in.
            ctr_attributes.Items.AddRange(attributes);
        }

        public string PilotTeamAttribute
        {
            // string.Format turns a null SelectedItem into an empty string, so with no selection
            // this returns "" rather than null.
            get { return string.Format("{0}", ctr_attributes.SelectedItem); }
        }

        public int NoOfPilotsToUse {
            // The value is parsed from the control's Text rather than read from Value, so it
            // throws if the text is not an integer. The control allows 1 to 10.
            get { return Int32.Parse(ctr_score_best_no_of_pilots_per_task.Text); }
            set { ctr_score_best_no_of_pilots_per_task.Text = value.ToString(); } 
        }

        public int FirstPilotToUse
        {
            // The control allows 0 (NumericUpDown's default Minimum) to 10, starting at 1.
            get { return Int32.Parse(ctr_score_from.Text); }
            set { ctr_score_from.Text = value.ToString(); }
        }


        private void FrmTeamReport_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.DialogResult == DialogResult.OK)
            {
                String s = "";
                if (ctr_attributes.SelectedIndex == -1)
                {
                    s += "You must select a pilot attribute to build teams from.\r\n";
                }
                int j = 0;
                // Only the best-count field is checked here, and the parsed value in j is not
                // used.
                if (!Int32.TryParse(ctr_score_best_no_of_pilots_per_task.Text, out j))
                {
                    s += String.Format("'{0}' is not a valid number.\r\n", ctr_score_best_no_of_pilots_per_task.Text);
                }
                if (s != "")
                {
                    e.Cancel = true;
                    MessageBox.Show(s);
                }
            }
        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.ctr_score_best_no_of_pilots_per_task_lbl1 = new System.Windows.Forms.Label();
            this.ctr_score_best_no_of_pilots_per_task_lbl2 = new System.Windows.Forms.Label();
            this.ctr_attributes_lbl = new System.Windows.Forms.Label();
            this.ctr_attributes = new System.Windows.Forms.ListBox();
            this.ctr_score_from_lbl2 = new System.Windows.Forms.Label();
            this.ctr_score_from_lbl1 = new System.Windows.Forms.Label();
            this.ctr_score_from = new System.Windows.Forms.NumericUpDown();
            this.ctr_score_best_no_of_pilots_per_task = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.ctr_score_from)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctr_score_best_no_of_pilots_per_task)).BeginInit();
            this.SuspendLayout();
            // 
            // ctr_ok
            // 
            this.ctr_ok.Location = new System.Drawing.Point(172, 160);
            this.ctr_ok.TabIndex = 5;
            // 
            // ctr_cancel
            // 
            this.ctr_cancel.Location = new System.Drawing.Point(221, 160);
            this.ctr_cancel.TabIndex = 6;
            // 
            // ctr_score_best_no_of_pilots_per_task_lbl1
            // 
            this.ctr_score_best_no_of_pilots_per_task_lbl1.AutoSize = true;
            this.ctr_score_best_no_of_pilots_per_task_lbl1.Location = new System.Drawing.Point(14, 127);
            this.ctr_score_best_no_of_pilots_per_task_lbl1.Name = "ctr_score_best_no_of_pilots_per_task_lbl1";
            this.ctr_score_best_no_of_pilots_per_task_lbl1.Size = new System.Drawing.Size(61, 13);
            this.ctr_score_best_no_of_pilots_per_task_lbl1.TabIndex = 2;
            this.ctr_score_best_no_of_pilots_per_task_lbl1.Text = "S&core best ";
            // 
            // ctr_score_best_no_of_pilots_per_task_lbl2
            // 
            this.ctr_score_best_no_of_pilots_per_task_lbl2.AutoSize = true;
            this.ctr_score_best_no_of_pilots_per_task_lbl2.Location = new System.Drawing.Point(114, 127);
            this.ctr_score_best_no_of_pilots_per_task_lbl2.Name = "ctr_score_best_no_of_pilots_per_task_lbl2";
            this.ctr_score_best_no_of_pilots_per_task_lbl2.Size = new System.Drawing.Size(127, 13);
            this.ctr_score_best_no_of_pilots_per_task_lbl2.TabIndex = 4;
            this.ctr_score_best_no_of_pilots_per_task_lbl2.Text = "pilots in the team per task";
            // 
            // ctr_attributes_lbl
            // 
            this.ctr_attributes_lbl.AutoSize = true;
            this.ctr_attributes_lbl.Location = new System.Drawing.Point(12, 9);
            this.ctr_attributes_lbl.Name = "ctr_attributes_lbl";
            this.ctr_attributes_lbl.Size = new System.Drawing.Size(73, 13);
            this.ctr_attributes_lbl.TabIndex = 0;
            this.ctr_attributes_lbl.Text = "&Build team by:";
            // 
            // ctr_attributes
            // 
            this.ctr_attributes.FormattingEnabled = true;
            this.ctr_attributes.Location = new System.Drawing.Point(91, 9);
            this.ctr_attributes.Name = "ctr_attributes";
            this.ctr_attributes.ScrollAlwaysVisible = true;
            this.ctr_attributes.Size = new System.Drawing.Size(177, 69);
            this.ctr_attributes.Sorted = true;
            this.ctr_attributes.TabIndex = 1;
            // 
            // ctr_score_from_lbl2
            // 
            this.ctr_score_from_lbl2.AutoSize = true;
            this.ctr_score_from_lbl2.Location = new System.Drawing.Point(160, 97);
            this.ctr_score_from_lbl2.Name = "ctr_score_from_lbl2";
            this.ctr_score_from_lbl2.Size = new System.Drawing.Size(78, 13);
            this.ctr_score_from_lbl2.TabIndex = 10;
            this.ctr_score_from_lbl2.Text = "within the team";
            // 
            // ctr_score_from_lbl1
            // 
            this.ctr_score_from_lbl1.AutoSize = true;
            this.ctr_score_from_lbl1.Location = new System.Drawing.Point(14, 97);
            this.ctr_score_from_lbl1.Name = "ctr_score_from_lbl1";
            this.ctr_score_from_lbl1.Size = new System.Drawing.Size(104, 13);
            this.ctr_score_from_lbl1.TabIndex = 8;
            this.ctr_score_from_lbl1.Text = "&Score from pilot rank";
            // 
            // ctr_score_from
            // 
            this.ctr_score_from.Location = new System.Drawing.Point(117, 95);
            this.ctr_score_from.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.ctr_score_from.Name = "ctr_score_from";
            this.ctr_score_from.Size = new System.Drawing.Size(37, 20);
            this.ctr_score_from.TabIndex = 11;
            this.ctr_score_from.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ctr_score_from.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // ctr_score_best_no_of_pilots_per_task
            // 
            this.ctr_score_best_no_of_pilots_per_task.Location = new System.Drawing.Point(71, 125);
            this.ctr_score_best_no_of_pilots_per_task.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.ctr_score_best_no_of_pilots_per_task.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.ctr_score_best_no_of_pilots_per_task.Name = "ctr_score_best_no_of_pilots_per_task";
            this.ctr_score_best_no_of_pilots_per_task.Size = new System.Drawing.Size(37, 20);
            this.ctr_score_best_no_of_pilots_per_task.TabIndex = 12;
            this.ctr_score_best_no_of_pilots_per_task.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ctr_score_best_no_of_pilots_per_task.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // FrmTeamReport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(275, 190);
            this.Controls.Add(this.ctr_score_best_no_of_pilots_per_task);
            this.Controls.Add(this.ctr_score_from);
            this.Controls.Add(this.ctr_score_from_lbl2);
            this.Controls.Add(this.ctr_score_from_lbl1);
            this.Controls.Add(this.ctr_attributes);
            this.Controls.Add(this.ctr_attributes_lbl);
            this.Controls.Add(this.ctr_score_best_no_of_pilots_per_task_lbl2);
            this.Controls.Add(this.ctr_score_best_no_of_pilots_per_task_lbl1);
            this.Name = "FrmTeamReport";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmTeamReport_FormClosing);
            this.Controls.SetChildIndex(this.ctr_score_best_no_of_pilots_per_task_lbl1, 0);
            this.Controls.SetChildIndex(this.ctr_ok, 0);
            this.Controls.SetChildIndex(this.ctr_cancel, 0);
            this.Controls.SetChildIndex(this.ctr_score_best_no_of_pilots_per_task_lbl2, 0);
            this.Controls.SetChildIndex(this.ctr_attributes_lbl, 0);
            this.Controls.SetChildIndex(this.ctr_attributes, 0);
            this.Controls.SetChildIndex(this.ctr_score_from_lbl1, 0);
            this.Controls.SetChildIndex(this.ctr_score_from_lbl2, 0);
            this.Controls.SetChildIndex(this.ctr_score_from, 0);
            this.Controls.SetChildIndex(this.ctr_score_best_no_of_pilots_per_task, 0);
            ((System.ComponentModel.ISupportInitialize)(this.ctr_score_from)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctr_score_best_no_of_pilots_per_task)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label ctr_score_best_no_of_pilots_per_task_lbl1;
        private System.Windows.Forms.Label ctr_score_best_no_of_pilots_per_task_lbl2;
        private System.Windows.Forms.Label ctr_attributes_lbl;
        private System.Windows.Forms.ListBox ctr_attributes;
        private System.Windows.Forms.Label ctr_score_from_lbl2;
        private System.Windows.Forms.Label ctr_score_from_lbl1;
        private System.Windows.Forms.NumericUpDown ctr_score_from;
        private System.Windows.Forms.NumericUpDown ctr_score_best_no_of_pilots_per_task;
    }
}
