namespace WelviTro.FsFsdb
{
    partial class FrmTeamReport
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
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
            this.lbl_name = new System.Windows.Forms.Label();
            this.ctr_name = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.ctr_score_from)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctr_score_best_no_of_pilots_per_task)).BeginInit();
            this.SuspendLayout();
            // 
            // ctr_ok
            // 
            this.ctr_ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ctr_ok.Location = new System.Drawing.Point(172, 193);
            this.ctr_ok.TabIndex = 5;
            this.ctr_ok.Click += new System.EventHandler(this.ctr_ok_Click);
            // 
            // ctr_cancel
            // 
            this.ctr_cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ctr_cancel.Location = new System.Drawing.Point(221, 193);
            this.ctr_cancel.TabIndex = 6;
            // 
            // ctr_score_best_no_of_pilots_per_task_lbl1
            // 
            this.ctr_score_best_no_of_pilots_per_task_lbl1.AutoSize = true;
            this.ctr_score_best_no_of_pilots_per_task_lbl1.Location = new System.Drawing.Point(14, 160);
            this.ctr_score_best_no_of_pilots_per_task_lbl1.Name = "ctr_score_best_no_of_pilots_per_task_lbl1";
            this.ctr_score_best_no_of_pilots_per_task_lbl1.Size = new System.Drawing.Size(61, 13);
            this.ctr_score_best_no_of_pilots_per_task_lbl1.TabIndex = 2;
            this.ctr_score_best_no_of_pilots_per_task_lbl1.Text = "S&core best ";
            // 
            // ctr_score_best_no_of_pilots_per_task_lbl2
            // 
            this.ctr_score_best_no_of_pilots_per_task_lbl2.AutoSize = true;
            this.ctr_score_best_no_of_pilots_per_task_lbl2.Location = new System.Drawing.Point(114, 160);
            this.ctr_score_best_no_of_pilots_per_task_lbl2.Name = "ctr_score_best_no_of_pilots_per_task_lbl2";
            this.ctr_score_best_no_of_pilots_per_task_lbl2.Size = new System.Drawing.Size(127, 13);
            this.ctr_score_best_no_of_pilots_per_task_lbl2.TabIndex = 4;
            this.ctr_score_best_no_of_pilots_per_task_lbl2.Text = "pilots in the team per task";
            // 
            // ctr_attributes_lbl
            // 
            this.ctr_attributes_lbl.AutoSize = true;
            this.ctr_attributes_lbl.Location = new System.Drawing.Point(12, 42);
            this.ctr_attributes_lbl.Name = "ctr_attributes_lbl";
            this.ctr_attributes_lbl.Size = new System.Drawing.Size(73, 13);
            this.ctr_attributes_lbl.TabIndex = 0;
            this.ctr_attributes_lbl.Text = "&Build team by:";
            // 
            // ctr_attributes
            // 
            this.ctr_attributes.FormattingEnabled = true;
            this.ctr_attributes.Location = new System.Drawing.Point(91, 42);
            this.ctr_attributes.Name = "ctr_attributes";
            this.ctr_attributes.ScrollAlwaysVisible = true;
            this.ctr_attributes.Size = new System.Drawing.Size(177, 69);
            this.ctr_attributes.Sorted = true;
            this.ctr_attributes.TabIndex = 1;
            // 
            // ctr_score_from_lbl2
            // 
            this.ctr_score_from_lbl2.AutoSize = true;
            this.ctr_score_from_lbl2.Location = new System.Drawing.Point(160, 130);
            this.ctr_score_from_lbl2.Name = "ctr_score_from_lbl2";
            this.ctr_score_from_lbl2.Size = new System.Drawing.Size(78, 13);
            this.ctr_score_from_lbl2.TabIndex = 10;
            this.ctr_score_from_lbl2.Text = "within the team";
            // 
            // ctr_score_from_lbl1
            // 
            this.ctr_score_from_lbl1.AutoSize = true;
            this.ctr_score_from_lbl1.Location = new System.Drawing.Point(14, 130);
            this.ctr_score_from_lbl1.Name = "ctr_score_from_lbl1";
            this.ctr_score_from_lbl1.Size = new System.Drawing.Size(104, 13);
            this.ctr_score_from_lbl1.TabIndex = 8;
            this.ctr_score_from_lbl1.Text = "&Score from pilot rank";
            // 
            // ctr_score_from
            // 
            this.ctr_score_from.Location = new System.Drawing.Point(117, 128);
            this.ctr_score_from.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.ctr_score_from.Minimum = new decimal(new int[] {
            1,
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
            this.ctr_score_best_no_of_pilots_per_task.Location = new System.Drawing.Point(71, 158);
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
            3,
            0,
            0,
            0});
            // 
            // lbl_name
            // 
            this.lbl_name.AutoSize = true;
            this.lbl_name.Location = new System.Drawing.Point(12, 9);
            this.lbl_name.Name = "lbl_name";
            this.lbl_name.Size = new System.Drawing.Size(38, 13);
            this.lbl_name.TabIndex = 13;
            this.lbl_name.Text = "&Name:";
            // 
            // ctr_name
            // 
            this.ctr_name.Location = new System.Drawing.Point(91, 6);
            this.ctr_name.Name = "ctr_name";
            this.ctr_name.Size = new System.Drawing.Size(177, 20);
            this.ctr_name.TabIndex = 0;
            // 
            // FrmTeamReport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(275, 223);
            this.Controls.Add(this.ctr_name);
            this.Controls.Add(this.lbl_name);
            this.Controls.Add(this.ctr_score_best_no_of_pilots_per_task);
            this.Controls.Add(this.ctr_score_from);
            this.Controls.Add(this.ctr_score_from_lbl2);
            this.Controls.Add(this.ctr_score_from_lbl1);
            this.Controls.Add(this.ctr_attributes);
            this.Controls.Add(this.ctr_attributes_lbl);
            this.Controls.Add(this.ctr_score_best_no_of_pilots_per_task_lbl2);
            this.Controls.Add(this.ctr_score_best_no_of_pilots_per_task_lbl1);
            this.Name = "FrmTeamReport";
            this.Text = "Team";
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
            this.Controls.SetChildIndex(this.lbl_name, 0);
            this.Controls.SetChildIndex(this.ctr_name, 0);
            ((System.ComponentModel.ISupportInitialize)(this.ctr_score_from)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctr_score_best_no_of_pilots_per_task)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label ctr_score_best_no_of_pilots_per_task_lbl1;
        private System.Windows.Forms.Label ctr_score_best_no_of_pilots_per_task_lbl2;
        private System.Windows.Forms.Label ctr_attributes_lbl;
        private System.Windows.Forms.ListBox ctr_attributes;
        private System.Windows.Forms.Label ctr_score_from_lbl2;
        private System.Windows.Forms.Label ctr_score_from_lbl1;
        private System.Windows.Forms.NumericUpDown ctr_score_from;
        private System.Windows.Forms.NumericUpDown ctr_score_best_no_of_pilots_per_task;
        private System.Windows.Forms.Label lbl_name;
        private System.Windows.Forms.TextBox ctr_name;
    }
}
