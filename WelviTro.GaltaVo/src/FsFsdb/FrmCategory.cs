/*
 * Edits a CompCategory in place. The constructor loads its name, filter flag, discard factor and
 * selectors into the controls, and the participants button swaps the selector list for what
 * ParticipantFilterDialog returns. On closing with OK the name is checked and the values are
 * written back to the category; closing any other way writes nothing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using WelviTro.FsUiElements;

namespace WelviTro.FsFsdb
{
    /// <summary>
    /// Edits a category: its name (unique among the other categories), whether its results are
    /// the overall results filtered or scored on their own, its discard factor, and the
    /// participants that belong to it, chosen in the participant filter dialog.
    /// </summary>
    internal class FrmCategory : FrmDlg
    {
        private readonly IEnumerable<string> _names;
        private readonly CompCategory _category;
        private readonly Fsdb _fsdb;
        /// <summary>
        /// Starts as the category's own list and is replaced by the filter dialog's result; it
        /// reaches the category only on OK.
        /// </summary>
        private List<CompCategorySelector> _selectors;
        private TextBox ctr_name;
        private CheckBox ctr_use_filter;
        private NumericUpDown ctr_discard_factor;
        private Label ctr_selectors;

        public FrmCategory(IEnumerable<string> names, CompCategory category, Fsdb fsdb)
        {
            _names = names;
            _category = category;
            _fsdb = fsdb;
            _selectors = category.Selectors;
            InitializeComponent();
            ctr_name.Text = category.Name;
            ctr_use_filter.Checked = category.Use_filter;
            // The category holds the factor as a fraction and the control shows it as a percent,
            // so 0.25 appears as 25, with 100 as the maximum.
            ctr_discard_factor.Value = category.Discard_factor * 100;
            ShowSelectors();
            this.FormClosing += new FormClosingEventHandler(FrmCategory_FormClosing);
        }

        private void ShowSelectors()
        {
            ctr_selectors.Text = _selectors == null || _selectors.Count == 0 ? "(all participants)"
                : string.Join("\r\n", _selectors.Select(s => s.ToString()).ToArray());
        }

        private void ctr_select_Click(object sender, EventArgs e)
        {
            // With no selectors the filter dialog opens without a preset.
            ParticipantFilterDialog dlg = _selectors != null ? new ParticipantFilterDialog(_fsdb, _selectors) : new ParticipantFilterDialog(_fsdb);
            if (dlg.DoShow() == DialogResult.OK)
            {
                _selectors = dlg.GetCategorySelectors();
                ShowSelectors();
            }
        }

        private void FrmCategory_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult != DialogResult.OK) return;
            string name = ctr_name.Text.Trim();
            // The name is rejected when it is empty after trimming or belongs to another category,
            // while keeping the category's own name is allowed; e.Cancel keeps the dialog open.
            if (name.Length == 0 || (name != _category.Name && _names.Contains(name)))
            {
                MessageBox.Show(this, name.Length == 0 ? "The category needs a name." : "There is a category '" + name + "' already.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.Cancel = true;
                return;
            }
            _category.Name = name;
            _category.Use_filter = ctr_use_filter.Checked;
            // Converts back to a fraction: 25 becomes 0.25.
            _category.Discard_factor = ctr_discard_factor.Value / 100;
            // A null list is stored as an empty one, which ShowSelectors shows as all
            // participants.
            _category.Selectors = _selectors ?? new List<CompCategorySelector>();
        }

        private void InitializeComponent()
        {
            this.ctr_name = new TextBox { Name = "ctr_name", Location = new Point(120, 8), Width = 240 };
            this.ctr_use_filter = new CheckBox { Name = "ctr_use_filter", Text = "Results are the overall results filtered", Location = new Point(8, 36), AutoSize = true };
            this.ctr_discard_factor = new NumericUpDown { Name = "ctr_discard_factor", Location = new Point(120, 62), Width = 80, Maximum = 100 };
            this.ctr_selectors = new Label { Location = new Point(8, 118), Size = new Size(352, 80) };
            Button ctr_select = new Button { Name = "ctr_select", Text = "&Participants...", Location = new Point(8, 88), Width = 110 };
            ctr_select.Click += new EventHandler(ctr_select_Click);
            this.SuspendLayout();
            this.Controls.Add(new Label { Text = "Name:", Location = new Point(8, 11), AutoSize = true });
            this.Controls.Add(new Label { Text = "Discard factor (%):", Location = new Point(8, 64), AutoSize = true });
            this.Controls.AddRange(new Control[] { ctr_name, ctr_use_filter, ctr_discard_factor, ctr_select, ctr_selectors });
            this.ctr_ok.Location = new Point(260, 206);
            this.ctr_cancel.Location = new Point(312, 206);
            this.ClientSize = new Size(370, 236);
            this.Text = "Category";
            this.ResumeLayout(false);
        }
    }
}
