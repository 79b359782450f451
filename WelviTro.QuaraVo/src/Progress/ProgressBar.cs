/*
 * A progress dialog with a 0–100 bar, a status label and a Cancel button that is visible only for
 * non-Marquee styles. SetProgress can be called from any thread: it is marshalled to the UI
 * thread, clamps the value and replaces the label text. Clicking Cancel raises CancelRequested,
 * and subscribers decide what cancelling means.
 */
namespace WelviTro.QuaraVo.Progress
{
    using System.Windows.Forms;
    using System;

    public class ProgressBar : Form
    {
        private Button ctr_cancel;
        private Label lbl_processing;
        private System.Windows.Forms.ProgressBar ctr_progress;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Raised with no arguments when Cancel is clicked; the dialog itself stops no work.
        /// </summary>
        public event CancelRequestedHandler CancelRequested;

        public ProgressBar(string title, string text, ProgressBarStyle style = ProgressBarStyle.Marquee)
        {
            this.InitializeComponent();
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = title;

            ctr_progress.Style = style;
            ctr_progress.Minimum = 0;
            ctr_progress.Maximum = 100;
            this.lbl_processing.Text = text;

            this.ctr_cancel.Visible = style != ProgressBarStyle.Marquee;
        }

        public void SetProgress(int value, string text = "")
        {
            if (this.InvokeRequired)
            {
                // Invoke runs this method again on the UI thread and blocks until it returns.
                this.Invoke(new SetProgressDelegate(this.SetProgress), new object[] { value, text });
                return;
            }

            // Clamps to the range set in the constructor, so 150 gives 100 and -5 gives 0.
            ctr_progress.Value = Math.Min(Math.Max(value, 0), 100);
            // Text defaults to empty, so omitting it clears the label.
            this.lbl_processing.Text = text;
        }

        public void SetStyle(ProgressBarStyle style)
        {
            if (style != ctr_progress.Style)
            {
                ctr_progress.Style = style;

                // Keeps Cancel visibility matched to the style, as the constructor does.
                this.ctr_cancel.Visible = style != ProgressBarStyle.Marquee;
            }
        }

        private void ctr_cancel_Click(object sender, EventArgs e)
        {
            // With no subscribers, a click raises nothing.
            if (this.CancelRequested != null)
                this.CancelRequested();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.ctr_progress = new System.Windows.Forms.ProgressBar();
            this.ctr_cancel = new Button();
            this.lbl_processing = new Label();
            base.SuspendLayout();

            this.ctr_progress.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            this.ctr_progress.Location = new System.Drawing.Point(12, 12);
            this.ctr_progress.Name = "ctr_progress";
            this.ctr_progress.Size = new System.Drawing.Size(0x18b, 0x17);
            this.ctr_progress.TabIndex = 0;
            this.ctr_cancel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            this.ctr_cancel.DialogResult = DialogResult.Cancel;
            this.ctr_cancel.Location = new System.Drawing.Point(0x14c, 0x31);
            this.ctr_cancel.Name = "ctr_cancel";
            this.ctr_cancel.Size = new System.Drawing.Size(0x4b, 0x17);
            this.ctr_cancel.TabIndex = 1;
            this.ctr_cancel.Text = "Cancel";
            this.ctr_cancel.UseVisualStyleBackColor = true;
            this.ctr_cancel.Click += new EventHandler(this.ctr_cancel_Click);
            this.lbl_processing.AutoSize = true;
            this.lbl_processing.Location = new System.Drawing.Point(9, 54);
            this.lbl_processing.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.lbl_processing.Name = "lbl_processing";
            this.lbl_processing.Size = new System.Drawing.Size(0x3b, 13);
            this.lbl_processing.TabIndex = 2;
            this.lbl_processing.Text = "Processing";
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.ctr_cancel;
            base.ClientSize = new System.Drawing.Size(0x1a3, 0x54);
            base.ControlBox = false;
            base.Controls.Add(this.lbl_processing);
            base.Controls.Add(this.ctr_cancel);
            base.Controls.Add(this.ctr_progress);
            base.Name = "ProgressBar";
            this.Text = "Progress";
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        public delegate void CancelRequestedHandler();

        public delegate void SetProgressDelegate(int percent, string message);
    }
}
