/*
 * Edits a pilot's manual penalty as a percentage of points, penalty points and a reason. The
 * fraction passed in is converted to percent, and the properties convert it back after the caller
 * gets OK.
 */
using System.Windows.Forms;
using WelviTro.FsUiElements;

namespace WelviTro.FsSfGAP2
{
    /// <summary>
    /// The manual penalty of a pilot in a task: a part of the points (shown in %), penalty points
    /// (negative for a bonus) and the reason.
    /// </summary>
    internal class FrmPenalty : FrmDlg
    {
        private NumericUpDown ctr_penalty;
        private NumericUpDown ctr_penalty_points;
        private TextBox ctr_penalty_reason;

        public FrmPenalty(double penalty, double penalty_points, string reason)
        {
            InitializeComponent();
            // A fraction of 0.25 shows as 25.
            ctr_penalty.Value = (decimal)(penalty * 100);
            ctr_penalty_points.Value = (decimal)penalty_points;
            ctr_penalty_reason.Text = reason;
        }

        /// <summary>
        /// Read after the dialog closes: 25 in the field returns 0.25.
        /// </summary>
        public double Penalty { get { return (double)ctr_penalty.Value / 100; } }
        public double Penalty_points { get { return (double)ctr_penalty_points.Value; } }
        public string Penalty_reason { get { return ctr_penalty_reason.Text; } }

        private void InitializeComponent()
        {
            ctr_penalty = new NumericUpDown { Location = new System.Drawing.Point(110, 10), Width = 80, DecimalPlaces = 1, Maximum = 100, Name = "ctr_penalty" };
            ctr_penalty_points = new NumericUpDown { Location = new System.Drawing.Point(110, 36), Width = 80, DecimalPlaces = 1, Minimum = -10000, Maximum = 10000, Name = "ctr_penalty_points" };
            ctr_penalty_reason = new TextBox { Location = new System.Drawing.Point(110, 62), Width = 260, Name = "ctr_penalty_reason" };
            this.SuspendLayout();
            this.Controls.Add(new Label { Text = "Penalty (%):", Location = new System.Drawing.Point(8, 12), AutoSize = true });
            this.Controls.Add(new Label { Text = "Penalty points:", Location = new System.Drawing.Point(8, 38), AutoSize = true });
            this.Controls.Add(new Label { Text = "Reason:", Location = new System.Drawing.Point(8, 64), AutoSize = true });
            this.Controls.Add(ctr_penalty);
            this.Controls.Add(ctr_penalty_points);
            this.Controls.Add(ctr_penalty_reason);
            this.ctr_ok.Location = new System.Drawing.Point(270, 96);
            this.ctr_cancel.Location = new System.Drawing.Point(322, 96);
            this.ClientSize = new System.Drawing.Size(380, 126);
            this.Text = "Penalty";
            this.ResumeLayout(false);
        }
    }
}
