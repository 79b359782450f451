using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WelviTro.QuaraVo
{
	public class ProgressBar : Form
	{
        private System.ComponentModel.IContainer components = null;

		public ProgressBar(string title, int max = 0)
		{
			InitializeComponent();
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = title;
			if (max > 1)
			{
				ctr_progress.Minimum = 1;
				ctr_progress.Maximum = max;
				lbl_processing.Text = string.Format("Processing {0} of {1}", ctr_progress.Minimum, ctr_progress.Maximum);
			}
			else
			{
				this.ctr_progress.Style= ProgressBarStyle.Marquee;
				this.ctr_cancel.Visible = false;
				this.lbl_processing.Visible = false;
			}
		}

		public void SetValue(int value)
		{
			if (value <= ctr_progress.Maximum)
			{
				ctr_progress.Value = value;
				lbl_processing.Text = string.Format("Processing {0} of {1}", ctr_progress.Value, ctr_progress.Maximum);
			}
		}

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
            this.ctr_progress = new System.Windows.Forms.ProgressBar();
            this.ctr_cancel = new System.Windows.Forms.Button();
            this.lbl_processing = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // ctr_progress
            // 
            this.ctr_progress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ctr_progress.Location = new System.Drawing.Point(12, 12);
            this.ctr_progress.Name = "ctr_progress";
            this.ctr_progress.Size = new System.Drawing.Size(395, 23);
            this.ctr_progress.TabIndex = 0;
            // 
            // ctr_cancel
            // 
            this.ctr_cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ctr_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ctr_cancel.Location = new System.Drawing.Point(332, 49);
            this.ctr_cancel.Name = "ctr_cancel";
            this.ctr_cancel.Size = new System.Drawing.Size(75, 23);
            this.ctr_cancel.TabIndex = 1;
            this.ctr_cancel.Text = "Cancel";
            this.ctr_cancel.UseVisualStyleBackColor = true;
            // 
            // lbl_processing
            // 
            this.lbl_processing.AutoSize = true;
            this.lbl_processing.Location = new System.Drawing.Point(9, 54);
            this.lbl_processing.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.lbl_processing.Name = "lbl_processing";
            this.lbl_processing.Size = new System.Drawing.Size(59, 13);
            this.lbl_processing.TabIndex = 2;
            this.lbl_processing.Text = "Processing";
            // 
            // ProgressBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ctr_cancel;
            this.ClientSize = new System.Drawing.Size(419, 84);
            this.ControlBox = false;
            this.Controls.Add(this.lbl_processing);
            this.Controls.Add(this.ctr_cancel);
            this.Controls.Add(this.ctr_progress);
            this.Name = "ProgressBar";
            this.Text = "Progress";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        private System.Windows.Forms.ProgressBar ctr_progress;
        private System.Windows.Forms.Button ctr_cancel;
        private System.Windows.Forms.Label lbl_processing;
    }
}
