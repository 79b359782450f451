/*
 * Fills a WinForms grid with a competition's participants from an Fsdb and turns grid actions into
 * edits of that data. The constructor builds the fixed columns, the key, delete and double-click
 * handlers, and a context menu. InitParticipantsGridView must then supply the Fsdb before any rows
 * appear. New, edit and delete requests all end in ShowParticipantDetails or the delete helpers.
 * These write to the Fsdb, mark tasks on the owning FrmXcCompetition for rescoring, and rebuild
 * the grid from the Fsdb with UpdateParticipantsGridView. Each row's Tag holds the CompParticipant
 * it shows, and the handlers read participants back from it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using WelviTro.FsFsdb.Properties;
using WelviTro.QuaraVo;

namespace WelviTro.FsFsdb {
	class ParticipantsDataGridViewHandler {
		DataGridView _dgv;
		Fsdb _fsdb;
		/// <summary>
		/// Count of the fixed columns made in the constructor; columns at this index and beyond are
		/// custom attribute columns that UpdateParticipantsGridView removes and rebuilds on every
		/// refresh.
		/// </summary>
		int _no_of_std_columns;
		FrmXcCompetition _frm_xc;

		/// <summary>
		/// Set to true when HandleChangesToCategoriesAndTeams clears the results of at least one
		/// task; nothing in this class sets it back to false.
		/// </summary>
		public bool TaskStateChanged { get; set; }

		/// <summary>
		/// Reports whether no Fsdb is attached; assigning any value, true or false, drops the Fsdb
		/// reference.
		/// </summary>
		public bool NotInit { get { return (_fsdb == null); } set { _fsdb = null; } }

		/// <summary>
		/// Initializes a new instance of the <see cref="ParticipantsDataGridViewHandler"/> class.
		/// </summary>
		/// <param name="dgv">The grid to determine the form that the context menu is shown on.</param>
		internal ParticipantsDataGridViewHandler(DataGridView dgv) {
			// The grid must already sit on a FrmXcCompetition, or the cast throws; the form is
			// used for its task control, status bar and saved-status label.
			_frm_xc = (FrmXcCompetition)dgv.FindForm();
			_dgv = dgv;
			_dgv.Rows.Clear();
			_dgv.Columns.Clear();

			// Columns are added without automatic sizing: Mono sizes them while they are added,
			// before the grid's new row has their cells, and fails.
			DataGridViewAutoSizeColumnsMode auto_size = _dgv.AutoSizeColumnsMode;
			_dgv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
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
			_dgv.AutoSizeColumnsMode = auto_size;

			_no_of_std_columns = _dgv.Columns.Count;

			_dgv.KeyDown += new KeyEventHandler(_dgv_KeyDown);
			_dgv.UserDeletingRow += new DataGridViewRowCancelEventHandler(_dgv_UserDeletingRow);
			_dgv.CellMouseDoubleClick += new DataGridViewCellMouseEventHandler(_dgv_CellMouseDoubleClick);

			// build context menu
			ToolStripMenuItem[] item_list = new ToolStripMenuItem[] {
			    new ToolStripMenuItem("New", null, new EventHandler(New_mi_Click)) {ShortcutKeyDisplayString = "Ins"},
                new ToolStripMenuItem("Edit", null, new EventHandler(Edit_mi_Click)) {ShortcutKeyDisplayString = "Enter"},
                new ToolStripMenuItem("Copy", null, new EventHandler(Copy_mi_Click)) {ShortcutKeyDisplayString = "", Visible = false},
                new ToolStripMenuItem("Delete", null, new EventHandler(Delete_mi_Click)) {ShortcutKeyDisplayString = "Del"}};
	
			// The order of the items matters: cm_Opening enables Edit, Copy and Delete by indexes
			// 1 to 3, so reordering the array changes which items it toggles.
			ContextMenuStrip cm = new ContextMenuStrip();
			cm.Items.AddRange(item_list);
			_dgv.ContextMenuStrip = cm;
			cm.Opening += new CancelEventHandler(cm_Opening);
		}

		/// <summary>
		/// Reads the first selected row, so it throws when nothing is selected; cm_Opening checks
		/// the selection count before reading it.
		/// </summary>
		public bool SelectedEmptyRow { get { return _dgv.SelectedRows[0].IsNewRow; } }

        #region Context menu

        void cm_Opening(object sender, CancelEventArgs e) {
			// The count test comes first so that short-circuiting keeps SelectedEmptyRow from
			// reading an empty selection; on the new row, or with no selection, only New stays
			// enabled.
			bool show_change_del = _dgv.SelectedRows.Count > 0 && !SelectedEmptyRow;
			_dgv.ContextMenuStrip.Items[1].Enabled = show_change_del;
			_dgv.ContextMenuStrip.Items[2].Enabled = show_change_del;
			_dgv.ContextMenuStrip.Items[3].Enabled = show_change_del;
		}
		public void New_mi_Click(object sender, EventArgs e) {
			// SelectNewRow clears the selection; the last row in Rows is the grid's new row, which
			// ShowParticipantDetails recognises by IsNewRow and treats as an add.
			SelectNewRow();
			// The new row is passed on itself: Mono does not let it be selected.
			ShowParticipantDetails(new DataGridViewRow[] { _dgv.Rows[_dgv.Rows.Count - 1] });
		}
		public void Edit_mi_Click(object sender, EventArgs e) {
			DataGridViewRow[] rows = new DataGridViewRow[_dgv.SelectedRows.Count];
			_dgv.SelectedRows.CopyTo(rows, 0);
			ShowParticipantDetails(rows);
		}		
		public void Copy_mi_Click(object sender, EventArgs e) {	}			
		/// <summary>
		/// One selected row goes through Delete with a prompt naming the participant, several go
		/// through DeleteMultiple with one count prompt; grid rows are removed only after the user
		/// confirms, and the grid is then rebuilt from the Fsdb with no row preselected.
		/// </summary>
		public void Delete_mi_Click(object sender, EventArgs e) {
			if (_dgv.SelectedRows.Count == 1) {
				if (Delete(_dgv.CurrentRow)) {
					_dgv.Rows.Remove(_dgv.CurrentRow);
				}
			}
			else if (DeleteMultiple(_dgv.SelectedRows)) {
				foreach (DataGridViewRow row in _dgv.SelectedRows) {
					_dgv.Rows.Remove(row);
				}
			}
			UpdateParticipantsGridView(null);
		}
		#endregion
		
		/// <summary>
		/// Must run before any edit or delete, since those read _fsdb; it also builds the rows and
		/// custom columns for the first time.
		/// </summary>
		internal void InitParticipantsGridView(Fsdb fsdb) {
			_fsdb = fsdb;
			UpdateParticipantsGridView(null);
		}
		
		void SelectNewRow() {
			// clears selections in the selection collection and adds the new row last as the only selected row
			_dgv.MultiSelect = false;
			_dgv.MultiSelect = true;
			_dgv.Rows[_dgv.Rows.Count - 1].Selected = true;
		}
		/// <summary>
		/// Enter edits the selection and Insert starts a new participant; marking both as handled
		/// keeps the grid from also acting on the key. Home and End move the current cell to the
		/// first and last row, the last being the new row.
		/// </summary>
		void _dgv_KeyDown(object sender, KeyEventArgs e) {
			if (e.KeyCode == Keys.Return) { // edit
				DataGridViewRow[] rows = new DataGridViewRow[_dgv.SelectedRows.Count];
				_dgv.SelectedRows.CopyTo(rows, 0);
				ShowParticipantDetails(rows);
				e.Handled = true;
			}
			else if (e.KeyCode == Keys.Insert) { // new
				SelectNewRow();
				// With the new row now the only selection, Edit_mi_Click passes it to
				// ShowParticipantDetails, which sees IsNewRow and adds a participant.
				Edit_mi_Click(sender, e);
				e.Handled = true;
			}
			else if (e.KeyCode == Keys.Home) {
				_dgv.CurrentCell = _dgv.Rows[0].Cells[0];
			}
			else if (e.KeyCode == Keys.End) {
				_dgv.CurrentCell = _dgv.Rows[_dgv.Rows.Count - 1].Cells[0];
			}
		}
		void _dgv_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e) {
			// The clicked row becomes current before the selection is read, so the dialog gets the
			// rows selected after the click.
			_dgv.CurrentCell = _dgv.Rows[e.RowIndex].Cells[0];
			DataGridViewRow[] rows = new DataGridViewRow[_dgv.SelectedRows.Count];
			_dgv.SelectedRows.CopyTo(rows, 0);
			ShowParticipantDetails(rows);
		}
		/// <summary>
		/// Runs when the grid itself deletes a row: a No answer or any exception cancels the grid's
		/// removal, so the grid and the Fsdb stay in step.
		/// </summary>
		void _dgv_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e) {
			try {
				e.Cancel = !Delete(e.Row);
			}
			catch (Exception ex) {
				e.Cancel = true;
				MessageBox.Show(ex.Message, Program.Name(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			_frm_xc.SetFsdbSavedStatusInfo();
		}
		/// <summary>
		/// Reads the participant from the row's Tag; returns false without changing anything when
		/// the user does not answer Yes.
		/// </summary>
		bool Delete(DataGridViewRow row) { 
			CompParticipant cp = (CompParticipant)row.Tag;
			if (MessageBox.Show(
				string.Format("Delete participant {0}: {1}?", cp.Id, cp.Name),
				Program.Name(), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) {
				return false;
			}
			DeleteFromTasks(cp);
			return true;
		}

		/// <summary>
		/// Removes the participant from the Fsdb, then marks every task as dirty and resets its
		/// list, because results may include the removed pilot; the task control is told its
		/// participant data is stale.
		/// </summary>
		void DeleteFromTasks(CompParticipant p) {
			_fsdb.RemoveParticipant(p.Id);
			UcTasks uc_tasks = _frm_xc.ctr_UcTasks;
			foreach (int task_id in _fsdb.GetTaskIds()) {
				uc_tasks.Task(task_id).Fs_task.MarkAsDirty();
				uc_tasks.ResetTaskList(task_id);
			}
			uc_tasks.Participants_uptodate = false;
		}

		/// <summary>
		/// A single prompt covers all rows; after Yes, each row's participant is removed from the
		/// Fsdb in turn, while removing the grid rows is left to the caller.
		/// </summary>
		bool DeleteMultiple(DataGridViewSelectedRowCollection rows) {
			int no_of_rows = rows.Count;
			if (MessageBox.Show(
				string.Format("Delete {0} participants?", no_of_rows),
				Program.Name(), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) {
				return false;
			}
			foreach (DataGridViewRow row in rows) {
				CompParticipant cp = (CompParticipant)row.Tag;
				DeleteFromTasks(cp);
			}
			return true;
		}

		/// <summary>
		/// Opens FrmParticipant for an add, a multi-row merge or a single edit, then writes the
		/// result into the Fsdb and refreshes the grid. cmp_id keeps the participant's ID from
		/// before the dialog, so SetParticipant can find the record even when the dialog changes
		/// the ID. A cancelled dialog or a declined ID change returns before the saved-status label
		/// is updated; an exception is shown in a message box and the label is still updated.
		/// </summary>
		void ShowParticipantDetails(DataGridViewRow[] rows) {
			try {
				bool add_new = rows[0].IsNewRow;
				FrmParticipant dlg = new FrmParticipant(_fsdb);
				CompParticipant p = null;
				int cmp_id = 0;
				if (add_new) {
					int max_id = 0;
					// no selection, a new row - empty participant
					// add ids of existing participants
					foreach (DataGridViewRow row in _dgv.Rows) {
						if (row.IsNewRow) {
							continue;
						}
						p = (CompParticipant)row.Tag;
						cmp_id = p.Id;
						if (cmp_id > max_id) {
							max_id = p.Id;
						}
						dlg.Existing_participant_ids.Add(cmp_id);
					}
					p = CompParticipant.New(_fsdb);
					// The new ID is one above the largest existing ID: for IDs 3, 7 and 5, max_id
					// ends at 7 and the new participant gets 8. The existing IDs also go to the
					// dialog in Existing_participant_ids.
					cmp_id = max_id + 1;
					p.Id = cmp_id;
				}
				else if (rows.Length > 1) {
					// one or several participants selected - merge them and allow updating shared fields
					p = new CompParticipant();
					// The first row's participant seeds p with ID -1; each further row clears any
					// field where its value differs, so only values shared by all selected
					// participants remain in p.
					int i = 0;
					foreach (DataGridViewRow row in rows) {
						CompParticipant p2 = (CompParticipant)row.Tag;
						if (i == 0) {
							p = p2;
							p.Id = -1;
						}
						else { // second or more
							   // if respective field differs in p2, clear the same field in p1
							p.Birthday = ClearIfUnequal(p.Birthday, p2.Birthday);
							p.CivlId = ClearIfUnequal(p.CivlId, p2.CivlId);
							p.Fai_licence = ClearIfUnequal(p.Fai_licence, p2.Fai_licence);
							p.Female = ClearIfUnequal(p.Female, p2.Female);
							p.Glider = ClearIfUnequal(p.Glider, p2.Glider);
							p.GliderMainColors = ClearIfUnequal(p.GliderMainColors, p2.GliderMainColors);
							p.Name = ClearIfUnequal(p.Name, p2.Name);
							p.Nation = ClearIfUnequal(p.Nation, p2.Nation);
							p.Sponsor = ClearIfUnequal(p.Sponsor, p2.Sponsor);
						}
						i++;
					}
				}
				else { // only one selected
					int idx = rows[0].Index;
					p = (CompParticipant)_dgv.Rows[idx].Tag;
					cmp_id = p.Id;
				}
				dlg.DlgData = p;
				var att_n = _fsdb.GetParticipantsCustomAttributeNames();
				if (dlg.ShowDialog(_dgv.Parent) != DialogResult.OK) {
					return;
				}
				_frm_xc.ctr_UcTasks.Participants_uptodate = false;
				CompParticipant p_new = dlg.DlgData;
				if (add_new) {
					// For an add, the dialog's ID becomes both the old and the new ID, so the
					// ID-change prompt below does not fire.
					cmp_id = p_new.Id;
				}
				if (!add_new && cmp_id != p_new.Id) {
					if (MessageBox.Show("Changing a pilot's ID means all tracklog files with the " +
						"previous ID should be renamed.\n\nProceed?",
						Program.Name(), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.Yes) {
						return;
					}
				}

				// Names of changed fields that categories or teams may select on;
				// HandleChangesToCategoriesAndTeams compares them with selector and team attribute
				// names. Changes to name, birthday, glider, glider colours and CIVL ID are not
				// added here.
				List<string> changedFields = new List<string>();

				if (p.Fai_licence != p_new.Fai_licence) changedFields.Add("fai_licence");
				if (p.Female != p_new.Female) changedFields.Add("female");
				if (p.Nation != p_new.Nation) changedFields.Add("nat_code_ioc");
				if (p.Sponsor != p_new.Sponsor) changedFields.Add("sponsor");

				// The record is looked up by cmp_id, the ID before editing, and the last argument
				// carries the possibly new ID.
				_fsdb.SetParticipant(cmp_id,
						p_new.Name, p_new.Birthday,
						p_new.Glider, p_new.GliderMainColors,
						p_new.Fai_licence, p_new.Female,
						p_new.Nation,
						p_new.Sponsor, p_new.CivlId, p_new.Id);

				// custom attributes with changed name
				foreach (var pair in dlg.Custom_attributes_with_changed_name) {
					// Renames are applied before removals and before the values are written, and
					// the values are written under the participant's new ID.
					_fsdb.Competition_Participants_Change_CustomAttribute_name(pair.Key, pair.Value);
				}

				// custom attributes, removed
				foreach (var att_nm in dlg.Custom_attributes_removed) {
					_fsdb.Competition_Participants_Remove_CustomAttribute(att_nm);
				}

				// custom attributes (new and updated)
				foreach (KeyValuePair<string, string> pair in p_new.CustomAttributes) {
					// A custom attribute counts as changed only when the participant had it before
					// with a non-null value that differs; a newly added key is not counted.
					_fsdb.SetParticipantCustomAttribute(p_new.Id, pair.Key, pair.Value);

					// category based on custom attribute
					if (p.CustomAttributes.ContainsKey(pair.Key) && p.CustomAttributes[pair.Key] != null
						&& !p.CustomAttributes[pair.Key].Equals(pair.Value))
					{
						changedFields.Add(pair.Key);
					}
				}

				HandleChangesToCategoriesAndTeams(changedFields, dlg.Custom_attributes_with_changed_name, dlg.Custom_attributes_removed);

				// position selection in the grid
				if (add_new) {
					// For an add, the current cell first moves to the new row;
					// UpdateParticipantsGridView then makes the row with the saved ID current if
					// it finds it.
					_dgv.CurrentCell = _dgv.Rows[_dgv.NewRowIndex].Cells[0];
				}
				UpdateParticipantsGridView(p_new.Id);
			}
			catch (Exception ex) {
				MessageBox.Show(ex.Message, Program.Name(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			// adjust label TSSL_fsdb_saved_status_info
			((FrmXcCompetition)_dgv.FindForm()).SetFsdbSavedStatusInfo();
		}

		/// <summary>
		/// Decides whether the edit can change category or team membership and, if so, clears task
		/// results and warns. A change counts when a category selector or team definition uses an
		/// attribute in changedFields, or a custom attribute that was renamed or removed. The
		/// latter two cases also collect the category or team name for the warning, once per
		/// matching selector, so a name can repeat.
		/// </summary>
		void HandleChangesToCategoriesAndTeams(List<string> changedFields, Dictionary<string, string> custom_attributes_with_changed_name, List<string> custom_attributes_removed) {
			bool STATE_CHANGED = true;

			// handle changes to:
			// category (the attribute may affect categories with custom attributes)
			// attribute name (FsCustomAttributes and the attribute name may affect both teams and categories)
			// glider (may affect team)
			// nation (may affect team)
			// sponsor (may affect team)
			SortedDictionary<string, CompCategory> cats = _fsdb.GetCategories();
			SortedDictionary<string, CompTeamDefinition> teaDefs = _fsdb.GetTeamDefinitions();
			bool changed_category_or_team = false;
			List<string> affected_categories = new List<string>();
			List<string> affected_teams = new List<string>();
			foreach (CompCategory cat in cats.Values)
			{
				// participants
				foreach (CompCategorySelector cs in cat.Selectors)
				{
					string att_name = cs.AttributeName;
					// Selectors name custom attributes with a "ca:" prefix, which is stripped here
					// so they match the bare names in changedFields and in the rename and removal
					// lists; "ca:club" becomes "club".
					att_name = att_name.StartsWith("ca:") ? att_name.Substring("ca:".Length) : att_name;

					changed_category_or_team |= changedFields.Contains(att_name);

					// if the attribute name of custom attributes have changed
					if (custom_attributes_with_changed_name.ContainsKey(att_name))
					{
						affected_categories.Add(cat.Name);
						changed_category_or_team |= STATE_CHANGED;
					}
					// or a custom attribute was removed
					if (custom_attributes_removed.Contains(att_name))
					{
						affected_categories.Add(cat.Name);
						changed_category_or_team |= STATE_CHANGED;
					}
				}
			}
			foreach (CompTeamDefinition teaDef in teaDefs.Values)
			{
				// Team definitions are matched on AttributeName as it stands, without the "ca:"
				// stripping done for category selectors.
				changed_category_or_team |= changedFields.Contains(teaDef.AttributeName);

				// or the attribute name of custom attributes have changed
				if (custom_attributes_with_changed_name.ContainsKey(teaDef.AttributeName))
				{
					affected_teams.Add(teaDef.Name);
					changed_category_or_team |= STATE_CHANGED;
				}
				// or a custom attribute was removed
				if (custom_attributes_removed.Contains(teaDef.AttributeName))
				{
					affected_teams.Add(teaDef.Name);
					changed_category_or_team |= STATE_CHANGED;
				}
			}

			string warning_message = "";

			if (changed_category_or_team) {
				// for each task, remove its results if it has them:
				bool changedTaskResult = false;
				foreach (int task_id in _fsdb.GetTaskIds()) {
					// Tasks that already carry a Dirty attribute are skipped, so when every task
					// is already dirty no results are removed and no rescoring warning is added.
					if (!_fsdb.XE_FsTask(task_id).HasAttribute("Dirty")) {
						_fsdb.RemoveResultsFromTask(task_id);
						_fsdb.SetTaskDirty(task_id);
						changedTaskResult |= STATE_CHANGED;
						TaskStateChanged = true;
					}
				}
				if (changedTaskResult) {
					warning_message = "Due to the changes to fields that affect categories or teams, you must re-score all the tasks.";
				}
			}
			// show warning
			if (affected_categories.Count > 0 || affected_teams.Count > 0) {
				if (affected_categories.Count > 0) {
					if (!string.IsNullOrEmpty(warning_message))
						warning_message += "\n\n";
					warning_message += string.Format("The following categories are affected by attribute name changes or deletions:\n\n{0}", string.Join("\n", affected_categories.ToArray()));
				}
				if (affected_teams.Count > 0) {
					if (!string.IsNullOrEmpty(warning_message))
						warning_message += "\n\n";
					warning_message += string.Format("The following team definitions are affected by attribute name changes or deletions:\n\n{0}", string.Join("\n", affected_teams.ToArray()));
				}
				warning_message += "\n\nUpdate the category and team settings in the Competition tab!";
			}

			if (!string.IsNullOrEmpty(warning_message)) {
				MessageBox.Show(warning_message, Program.Name(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Used for string fields when merging several participants: the field is kept when both
		/// values are equal, otherwise it becomes empty.
		/// </summary>
		string ClearIfUnequal(string CompParticipant1Field, string CompParticipant2Field) {
			if (CompParticipant2Field.Equals(CompParticipant1Field)) {
				return CompParticipant1Field;
			}
			return string.Empty; // (no selection cleared), string.Empty is equal to ""
		}
		/// <summary>
		/// Used for the other fields: equal values are kept, and differing ones become the default
		/// instance from new TT(), which is false for a bool.
		/// </summary>
		TT ClearIfUnequal<TT>(TT CompParticipant1Field, TT CompParticipant2Field) where TT : new () {
			if (CompParticipant1Field.Equals(CompParticipant2Field)) {
				return CompParticipant1Field;
			}
			return new TT(); // no selection (cleared), the same state as DateTime.MinValue;
		}

		/// <summary>
		/// Rebuilds the whole grid from the Fsdb. The sort column and direction are saved before
		/// Rows.Clear, custom attribute columns are dropped and made again from the first
		/// participant's attribute keys, and each row is filled from Properties with its
		/// participant in Tag. The sort is then reapplied, and the row whose ID matches
		/// selected_participant_id becomes current. Passing null, or an ID that is not found,
		/// leaves the current cell where the grid put it.
		/// </summary>
		void UpdateParticipantsGridView(int? selected_participant_id) {
			// get updated list of participants as it was read when competition file was loaded
			CompParticipant[] cps = CompParticipant.CompParticipants(_fsdb, Settings.Default.Nations);

			int sel_row = -1;
			int sortedIdIdx = -1;
			SortOrder sortOrder = _dgv.SortOrder;
			if (sortOrder != SortOrder.None) {
				sortedIdIdx = _dgv.SortedColumn.Index; // resorted if .Rows.Clear() is used, that's why reselected here
			}
			_dgv.Rows.Clear();
			while (_dgv.Columns.Count > _no_of_std_columns) {
				_dgv.Columns.RemoveAt(_no_of_std_columns);
			}
			// With no participants only the fixed columns stay, and the status bar shows zero.
			if (cps.Length == 0) {
				// no participants, include pre defined columns
				_frm_xc.SetStatusBarText(this.StatusBarText);
				return;
			}
			// custom attributes (detected when competition was loaded - see GetParticipantsCustomAttributeNames in .Open)
			DataGridViewAutoSizeColumnsMode auto_size = _dgv.AutoSizeColumnsMode;
			_dgv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
			// Column names come from the first participant alone; each row's Properties values
			// fill the columns by position.
			foreach (KeyValuePair<string, string> att in cps[0].CustomAttributes) {
				_dgv.Columns.Add(att.Key, att.Key);
			}
			_dgv.AutoSizeColumnsMode = auto_size;
			for (int i = 0; i < cps.Length; ++i) {
				int j = _dgv.Rows.Add(cps[i].Properties);
				_dgv.Rows[j].Tag = cps[i];
			}
			// update control in lower right corner, after the rows are refilled
			_frm_xc.SetStatusBarText(this.StatusBarText);
			if (sortOrder != SortOrder.None) {
				_dgv.Sort(_dgv.Columns[sortedIdIdx],
					sortOrder == SortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending);
			}
			if (selected_participant_id != null) {
				// search for the participant
				foreach (DataGridViewRow row in _dgv.Rows) {
					if (row.IsNewRow) continue;
					int participant_id = ((CompParticipant)row.Tag).Id;
					if (participant_id == selected_participant_id) {
						sel_row = row.Index;
						break;
					}
				}
			}
			if (sel_row > -1) {
				_dgv.CurrentCell = _dgv.Rows[sel_row].Cells[0];
			}

		}

		public string StatusBarText {
			get { return string.Format("Number of participants: {0}", NoOfParticiants); }
		}

		internal int NoOfParticiants {
			// RowCount includes the grid's new row, so one is subtracted; with five participants
			// RowCount is 6 and this returns 5.
			get { return _dgv == null ? 0 : _dgv.RowCount - 1; }
		}
	}
}
