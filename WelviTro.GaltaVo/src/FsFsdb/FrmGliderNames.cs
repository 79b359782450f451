/*
 * Lists each glider name in use with its pilot count and an editable new name. On OK, every
 * participant whose glider name was changed gets the new one. Both the counting and the renaming
 * read the glider attribute through Competition_Participant_Get_attributes and treat a missing
 * value as the empty name.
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
    /// Consolidates the glider names of the participants: each name in use is listed with its
    /// count, and the name given to it replaces it on all participants that have it.
    /// </summary>
    internal class FrmGliderNames : FrmDlg
    {
        private readonly Fsdb _fsdb;
        private DataGridView ctr_gliders;

        public FrmGliderNames(ref Fsdb fsdb)
        {
            _fsdb = fsdb;
            InitializeComponent();
            Dictionary<string, int> counts = new Dictionary<string, int>();
            foreach (string id in fsdb.Competition_Participants_Get_ids())
            {
                string glider;
                fsdb.Competition_Participant_Get_attributes(int.Parse(id)).TryGetValue("glider", out glider);
                glider = glider ?? "";
                // A participant without a glider attribute is counted under the empty name.
                counts[glider] = counts.ContainsKey(glider) ? counts[glider] + 1 : 1;
            }
            // Rows are sorted by name ignoring case, and each new-name cell starts with the old
            // name.
            foreach (KeyValuePair<string, int> kv in counts.OrderBy(kv => kv.Key, StringComparer.OrdinalIgnoreCase))
            {
                ctr_gliders.Rows.Add(kv.Key, kv.Value, kv.Key);
            }
            this.FormClosing += new FormClosingEventHandler(FrmGliderNames_FormClosing);
        }

        private void FrmGliderNames_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult != DialogResult.OK) return;
            // EndEdit commits a cell that is still being edited, so its text is read.
            ctr_gliders.EndEdit();
            Dictionary<string, string> renames = new Dictionary<string, string>();
            foreach (DataGridViewRow row in ctr_gliders.Rows)
            {
                string from = (string)row.Cells[0].Value ?? "";
                // Only new names are trimmed, so an old name with surrounding spaces is renamed to
                // its trimmed form.
                string to = ((string)row.Cells[2].Value ?? "").Trim();
                if (from != to) renames[from] = to;
            }
            // When nothing changed, no attribute is written and the saved flag is left as it is.
            if (renames.Count == 0) return;
            foreach (string id in _fsdb.Competition_Participants_Get_ids())
            {
                int pid = int.Parse(id);
                string glider;
                _fsdb.Competition_Participant_Get_attributes(pid).TryGetValue("glider", out glider);
                string to;
                if (renames.TryGetValue(glider ?? "", out to))
                {
                    _fsdb.Competition_Participant_Set_attribute(pid, "glider", to);
                }
            }
            _fsdb.Xdoc_saved = false;
        }

        private void InitializeComponent()
        {
            this.ctr_gliders = new DataGridView { Name = "ctr_gliders", Location = new Point(8, 8), Size = new Size(460, 300),
                AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false };
            this.SuspendLayout();
            this.ctr_gliders.Columns.Add("glider", "Glider");
            this.ctr_gliders.Columns.Add("count", "Pilots");
            this.ctr_gliders.Columns.Add("new_name", "New name");
            this.ctr_gliders.Columns[0].ReadOnly = true;
            this.ctr_gliders.Columns[1].ReadOnly = true;
            this.ctr_gliders.Columns[0].Width = 190;
            this.ctr_gliders.Columns[1].Width = 50;
            this.ctr_gliders.Columns[2].Width = 190;
            this.Controls.Add(this.ctr_gliders);
            this.ctr_ok.Location = new Point(368, 316);
            this.ctr_cancel.Location = new Point(420, 316);
            this.ClientSize = new Size(476, 346);
            this.Text = "Glider names";
            this.ResumeLayout(false);
        }
    }
}
