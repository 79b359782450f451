/*
 * Wires a WinForms DataGridView to the participant list of an Fsdb. The constructor builds the
 * fixed columns, keyboard, mouse and context-menu handlers, and InitParticipantsGridView later
 * attaches the Fsdb and fills the rows. Each row's Tag holds its CompParticipant, which the edit
 * and delete paths read back. Edits go through a FrmParticipant dialog and then into the Fsdb,
 * after which the grid is rebuilt from the Fsdb. Deleting marks every task dirty so that results
 * are recalculated.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using WelviTro.FsFsdb;

namespace WelviTro.GaltaVo
{
    internal class ParticipantsDataGridViewHandler
    {
        private DataGridView _dgv = null;
        private Fsdb _fsdb = null;
        /// <summary>
        /// Set in the constructor to the number of fixed columns (10); any column at or beyond this
        /// index is a custom-attribute column that is dropped and rebuilt on every refresh.
        /// </summary>
        private Int32 _no_of_std_columns = 0;
        private FrmXcCompetition _frm_xc;

        /// <summary>
        /// The getter reports whether no Fsdb is attached yet; the setter detaches the Fsdb
        /// whatever value is assigned.
        /// </summary>
        public bool NotInit // _dgv is not initialized with a table
        {
            get { return _fsdb == null; }
            set { _fsdb = null; }
        }

        internal ParticipantsDataGridViewHandler(DataGridView dgv)
        {

            // The grid must already sit on a FrmXcCompetition, since the cast runs before anything
            // else and that form is later used for status-bar text and saved-state updates.
            this._frm_xc = (FrmXcCompetition)dgv.FindForm();
            _dgv = dgv;

            _dgv.Rows.Clear();
            _dgv.Columns.Clear();

            _dgv.Columns.Add("id", "Id");
            _dgv.Columns.Add("name", "Name");
            _dgv.Columns.Add("nat", "Nat");
            _dgv.Columns.Add("female", "Fem");
            _dgv.Columns.Add("birthday", "Birthday");
            _dgv.Columns.Add("glider", "Glider");
            _dgv.Columns.Add("glider_main_colors", "Glider\r\ncolors");
            _dgv.Columns.Add("sponsor", "Sponsor");
            _dgv.Columns.Add("fai_licence", "Valid\r\nlic.");
            _dgv.Columns.Add("civl_id", "CIVLID");

            // Captured before any custom-attribute column exists, so it counts only the ten
            // columns added above.
            _no_of_std_columns = _dgv.Columns.Count;


            _dgv.KeyDown += new System.Windows.Forms.KeyEventHandler(_dgv_KeyDown);
            _dgv.UserDeletingRow += new DataGridViewRowCancelEventHandler(_dgv_UserDeletingRow);
            _dgv.CellMouseDoubleClick += new DataGridViewCellMouseEventHandler(_dgv_CellMouseDoubleClick);

            ToolStripMenuItem[] mi_opt = { 
                new ToolStripMenuItem("Edit", null, this.Edit_mi_Click) { ShortcutKeyDisplayString = "Enter"},
                new ToolStripMenuItem("New", null, this.New_mi_Click) { ShortcutKeyDisplayString = "Ins" },
                new ToolStripMenuItem("Delete", null, this.Delete_mi_Click) { ShortcutKeyDisplayString = "Del" }
            };
            ContextMenuStrip cm = new ContextMenuStrip();
            cm.Items.AddRange(mi_opt);
            _dgv.ContextMenuStrip = cm;
            cm.Opening += new System.ComponentModel.CancelEventHandler(cm_Opening);

        }

        void cm_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Items[2] is the Delete entry. It is enabled only when exactly one real row is
            // selected, because Delete_mi_Click deletes a single row, the current one.
            if (_dgv.SelectedRows.Count != 1 || _dgv.SelectedRows[0].IsNewRow) _dgv.ContextMenuStrip.Items[2].Enabled = false;
            else _dgv.ContextMenuStrip.Items[2].Enabled = true;
        }

        void New_mi_Click(object sender, EventArgs e)
        {
            // Selecting the trailing new row first makes rows[0] in ShowParticipantDetails a new
            // row, which switches it into insert mode.
            SelectNewRow();
            Edit_mi_Click(sender, e);
        }

        void Edit_mi_Click(object sender, EventArgs e)
        {
            DataGridViewRow[] rows = new DataGridViewRow[_dgv.SelectedRows.Count];
            _dgv.SelectedRows.CopyTo(rows, 0);
            ShowParticipantDetails(rows);
        }
        void Delete_mi_Click(object sender, EventArgs e)
        {
            // The row is taken out of the grid only after Delete has confirmed and removed the
            // participant from the Fsdb.
            if (Delete(_dgv.CurrentRow.Index)) _dgv.Rows.Remove(_dgv.CurrentRow);
        }

        /// <summary>
        /// Must be called before any edit or delete, since those paths use _fsdb.
        /// </summary>
        internal void InitParticipantsGridView(Fsdb fsdb)
        {
            _fsdb = fsdb;
            UpdateParticipantsGridView();
        }

        private void SelectNewRow()
        {
            _dgv.MultiSelect = false; // need to reset
            _dgv.MultiSelect = true;   // since only last row can be selected
            // The last row is the grid's placeholder for a new entry, so Edit_mi_Click then treats
            // the selection as an insert.
            _dgv.Rows[_dgv.Rows.Count - 1].Selected = true;
        }

        void _dgv_KeyDown(object sender, KeyEventArgs e)
        {

            if (e.KeyCode == Keys.Return)
            {
                DataGridViewRow[] rows = new DataGridViewRow[_dgv.SelectedRows.Count];
                _dgv.SelectedRows.CopyTo(rows, 0);
                ShowParticipantDetails(rows);
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Insert)
            {
                SelectNewRow();
                Edit_mi_Click(sender, e);
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Home) _dgv.CurrentCell = _dgv.Rows[0].Cells[0];
            else if (e.KeyCode == Keys.End) _dgv.CurrentCell = _dgv.Rows[_dgv.Rows.Count - 1].Cells[0];
        }

        void _dgv_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex < 0) return; // column header
            // Moving the current cell to the clicked row first makes the selection that is read
            // next include that row.
            _dgv.CurrentCell = _dgv.Rows[e.RowIndex].Cells[0];
            DataGridViewRow[] rows = new DataGridViewRow[_dgv.SelectedRows.Count];
            _dgv.SelectedRows.CopyTo(rows, 0);
            ShowParticipantDetails(rows);
        }

        void _dgv_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            try
            {
                // Returning false from Delete (the user cancelled) cancels the grid's own row
                // removal. Any exception also cancels it and is shown in a message box.
                e.Cancel = !Delete(e.Row.Index);

            }
            catch (Exception ex)
            {
                e.Cancel = true;
                MessageBox.Show(ex.Message);
            }
            _frm_xc.SetFsdbSavedStatusInfo();
        }

        private bool Delete(int row_idx)
        {

            // Relies on the Tag set in UpdateParticipantsGridView to get the participant behind
            // the row.
            CompParticipant p = (CompParticipant)_dgv.Rows[row_idx].Tag;

            if (MessageBox.Show(_dgv.Parent, string.Format("'{0}' ({1}) will be deleted", p.Name, p.Id), "Deleting participant", MessageBoxButtons.OKCancel) != DialogResult.OK)
                return false;
            _fsdb.RemoveParticipant(p.Id);

            //here we should update participant number and start area in ALL tasks
            UcTasks ctr_UcTasks = _frm_xc.ctr_UcTasks;
            // Every task is marked dirty and its list reset, because removing one participant can
            // change any task's results.
            foreach (int tsk_id in _fsdb.GetTaskIds())
            {
                // mark task as dirty. It need to be recalculated. Can be improved by marking only specific particiant as dirty.
                ctr_UcTasks.Task(tsk_id).Fs_task.MarkAsDirty();
                // update task list
                ctr_UcTasks.ResetTaskList(tsk_id);
            }
            // Flags the task control that its participant data must be reloaded.
            ctr_UcTasks.Participants_uptodate = false;

            return true;


        }



        /// <summary>
        /// The rows which will be displayed. If new row is to be inserted then this method
        /// will add a new row to the datagridview
        /// </summary>
        /// <param name="rows"></param>
        private void ShowParticipantDetails(DataGridViewRow[] rows)
        {
            try
            {
                // Three modes follow: insert when the first row is the new-row placeholder, a
                // merged edit when several rows are selected, and a single edit otherwise.
                bool new_mode = rows[0].IsNewRow;
                FrmParticipant phm = new FrmParticipant(_fsdb);
                CompParticipant p = null;
                Int32 old_p_id = 0;
                if (new_mode)
                {
                    // insert new participant

                    // find next id
                    Int32 new_id = 0;

                    foreach (DataGridViewRow r in _dgv.Rows)
                    {
                        if (!r.IsNewRow)
                        {
                            p = (CompParticipant)r.Tag;
                            old_p_id = p.Id;


                            // The new id is one more than the highest existing id. For example,
                            // with ids 3, 7 and 5 the new id is 8, and with no rows it is 1.
                            // Existing ids are passed to the dialog.
                            if (old_p_id > new_id) new_id = p.Id;
                            phm.Existing_participant_ids.Add(old_p_id);
                        }
                    }

                    p = CompParticipant.New(_fsdb);


                    old_p_id = new_id + 1;
                    p.Id = old_p_id;
                }
                else if (rows.Length > 1)
                {
                    // edit multiple rows/participants. We show the values if all have the same value
                    p = new CompParticipant();
                    Int32 idx = 0;
                    foreach (DataGridViewRow r in rows)
                    {
                        CompParticipant p1 = (CompParticipant)r.Tag;
                        if (idx == 0)
                        {
                            // The first selected row's participant object itself becomes the merge
                            // target. Its Id is set to -1 and each field is then blanked wherever
                            // a later row differs.
                            p = p1;
                            p.Id = -1;
                        }
                        else
                        {
                            p.Birthday = ClearIfUnequal(p.Birthday, p1.Birthday);
                            p.CivlId = ClearIfUnequal(p.CivlId, p1.CivlId);
                            p.Fai_licence = ClearIfUnequal(p.Fai_licence, p1.Fai_licence);
                            p.Female = ClearIfUnequal(p.Female, p1.Female);
                            p.Glider = ClearIfUnequal(p.Glider, p1.Glider);
                            p.GliderMainColors = ClearIfUnequal(p.GliderMainColors, p1.GliderMainColors);
                            p.Name = ClearIfUnequal(p.Name, p1.Name);
                            p.Nat = ClearIfUnequal(p.Nat, p1.Nat);
                            p.Sponsor = ClearIfUnequal(p.Sponsor, p1.Sponsor);
                        }
                        idx++;
                    }
                }
                else
                {
                    // edit one row/participant
                    Int32 idx = rows[0].Index;
                    p = (CompParticipant)_dgv.Rows[idx].Tag;
                    // SetParticipant is keyed by this old id, while the new id is passed as its
                    // last argument.
                    old_p_id = p.Id; // we need to know the old id to ask operator to change the track id
                }

                phm.DlgData = p;
                // make sure the custom attributes are fetched before dlg is shown. Used for ToolTip on custom fields
                List<string> tmp = _fsdb.GetParticipantsCustomAttributeNames();

                // Cancelling returns here, which also skips the saved-status update after the
                // catch block.
                if (phm.ShowDialog(_dgv.Parent) != DialogResult.OK)
                    return;

                _frm_xc.ctr_UcTasks.Participants_uptodate = false;

                p = phm.DlgData;
                // In insert mode there is no prior record, so the id picked in the dialog serves
                // as both key and new id.
                if (new_mode) old_p_id = p.Id;

                if (!new_mode && old_p_id != p.Id && System.Windows.Forms.MessageBox.Show("Note! Changing the pilot's id means any tracklogs with the prev. id should be renamed",
                    "", System.Windows.Forms.MessageBoxButtons.OKCancel) != System.Windows.Forms.DialogResult.OK)
                    return;


                // Core fields are stored first. Custom-attribute renames and removals are applied
                // next, and only then are this participant's custom values written, so that the
                // values land under the final attribute names.
                _fsdb.SetParticipant(old_p_id, p.Name, p.Birthday, p.Glider, p.GliderMainColors, p.Fai_licence, p.Female, p.Nat, p.Sponsor, p.CivlId, p.Id);

                // take care of the custom attributes that was changed
                foreach (KeyValuePair<string, string> val in phm.Custom_attributes_with_changed_name)
                    _fsdb.Competition_Participants_Change_CustomAttribute_name(val.Key, val.Value);

                foreach (var key in phm.Custom_attributes_removed) _fsdb.Competition_Participants_Remove_CustomAttribute(key);


                foreach (KeyValuePair<string, string> val in p.CustomAttributes)
                    _fsdb.SetParticipantCustomAttribute(p.Id, val.Key, val.Value);

                if (new_mode)
                    _dgv.CurrentCell = _dgv.Rows[_dgv.NewRowIndex].Cells[0];

                // Rebuilds the grid and moves the current cell to the edited participant's row by
                // its possibly changed id.
                UpdateParticipantsGridView(p.Id);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            ((FrmXcCompetition)_dgv.FindForm()).SetFsdbSavedStatusInfo(); // if a col order has been sorted in the dgrid we need to mark it as unsaved

        }
        /// <summary>
        /// Used for the merged multi-row edit: returns the shared value, or an empty string when
        /// the two differ, e.g. "A" and "B" give "".
        /// </summary>
        private string ClearIfUnequal(string CompParticipant1Field, string CompParticipant2Field)
        {

            if (CompParticipant2Field.Equals(CompParticipant1Field))
                return CompParticipant1Field;  // use orgnal value 
            else
                return string.Empty;
        }
        /// <summary>
        /// Non-string variant: equal values are kept, and unequal ones become default(T), e.g. 0
        /// for two different Int32 values.
        /// </summary>
        private T ClearIfUnequal<T>(T CompParticipant1Field, T CompParticipant2Field) where T : new()
        {

            if (CompParticipant1Field.Equals(CompParticipant2Field))
                return CompParticipant1Field;  // use orgnal value 
            else if (default(T) != null)
                return default(T);  // does not worked for nullable values
            else
                return new T();
        }


        /// <summary>
        /// Rebuilds all rows from the Fsdb while keeping the user's sort column and direction, and
        /// optionally reselects a participant by id.
        /// </summary>
        private void UpdateParticipantsGridView(Int32? selected_participant_id = null)
        {
            CompParticipant[] p_s = CompParticipant.CompParticipants(_fsdb);

            // display the number of participants in parent status strip (which is in a different dll (FsTaskFlight))
            string txt = "";
            if (p_s != null) txt = string.Format("No of participants: {0}", p_s.Length);
            _frm_xc.SetStatusBarText(txt);


            Int32 sel_row_idx = -1;


            Int32 sort_col_idx = -1;
            SortOrder sort_order = _dgv.SortOrder;
            // The sort column's index is read before columns are removed. The fixed columns keep
            // their positions, but the index is reused on the rebuilt columns.
            if (sort_order != SortOrder.None) sort_col_idx = _dgv.SortedColumn.Index;

            _dgv.Rows.Clear();

            // remove custom attribute columns
            while (_dgv.Columns.Count > _no_of_std_columns)
                _dgv.Columns.RemoveAt(_no_of_std_columns);

            // Custom-attribute columns are taken from the first participant's attribute keys, so
            // row values line up only if every participant has the same keys in the same order.
            if (p_s.Length > 0)
            {
                // insert custom attribute columns
                foreach (KeyValuePair<string, string> val in p_s[0].CustomAttributes)
                    _dgv.Columns.Add(val.Key, val.Key);

                {
                    {
                        for (int i = 0; i < p_s.Length; i++)
                        {
                            // Properties supplies the cell values in column order, and the Tag
                            // keeps the participant object for later edits and deletes.
                            Int32 row_idx = _dgv.Rows.Add(p_s[i].Properties);
                            _dgv.Rows[row_idx].Tag = p_s[i];
                        }

                        if (sort_order != SortOrder.None)
                            _dgv.Sort(_dgv.Columns[sort_col_idx], sort_order == SortOrder.Ascending ? System.ComponentModel.ListSortDirection.Ascending : System.ComponentModel.ListSortDirection.Descending);

                        // The search by id runs after sorting, because sorting changes the row
                        // indexes.
                        if (selected_participant_id.HasValue)
                            foreach (DataGridViewRow row in _dgv.Rows)
                                if (!row.IsNewRow && ((CompParticipant)row.Tag).Id == selected_participant_id.Value)
                                {
                                    sel_row_idx = row.Index;
                                    break;
                                }

                        if (sel_row_idx > -1)
                            _dgv.CurrentCell = _dgv.Rows[sel_row_idx].Cells[0];
                    }

                }
            }

        }


        /// <summary>
        /// Returns RowCount minus one, e.g. 11 grid rows (10 participants plus the new-row
        /// placeholder) give 10. A grid without a placeholder row would undercount by one.
        /// </summary>
        internal Int32 NoOfParticiants
        {
            get
            {
                if (_dgv == null) return 0;
                // NOTE! the -1 is because the user can add an (empty) new row
                return _dgv.RowCount - 1;
            }
        }
    }
}
