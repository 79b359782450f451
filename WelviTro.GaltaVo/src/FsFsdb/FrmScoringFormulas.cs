/*
 * Dialog that lists the scoring formulas the caller puts in ctr_sf_list: selecting an SfInfo item
 * shows its Description, and double-clicking a selected item closes the dialog with OK.
 */
using System.Drawing;
using System.Windows.Forms;
using WelviTro.FsUiElements;

namespace WelviTro.FsFsdb
{
    /// <summary>
    /// Picks one of the scoring formulas (FsSf_*.dll) that the caller lists in ctr_sf_list.
    /// </summary>
    internal class FrmScoringFormulas : FrmDlg
    {
        internal ListBox ctr_sf_list;
        private Label ctr_description;

        public FrmScoringFormulas()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.ctr_sf_list = new ListBox { Name = "ctr_sf_list", Location = new Point(8, 8), Size = new Size(160, 160) };
            this.ctr_description = new Label { Location = new Point(176, 8), Size = new Size(190, 160) };
            this.SuspendLayout();
            this.ctr_sf_list.SelectedIndexChanged += delegate
            {
                ctr_description.Text = ctr_sf_list.SelectedItem is FrmCompetition.SfInfo ? ((FrmCompetition.SfInfo)ctr_sf_list.SelectedItem).Description : "";
            };
            this.ctr_sf_list.DoubleClick += delegate { if (ctr_sf_list.SelectedIndex >= 0) { DialogResult = DialogResult.OK; } };
            this.Controls.Add(this.ctr_sf_list);
            this.Controls.Add(this.ctr_description);
            this.ctr_ok.Location = new Point(266, 176);
            this.ctr_cancel.Location = new Point(318, 176);
            this.ClientSize = new Size(375, 206);
            this.Text = "Scoring formulas";
            this.ResumeLayout(false);
        }
    }
}
