/*
 * Tasks tab control: a list of the competition's FsTask elements above a grid of the selected
 * task's pilots. Init fills the list and restores a stored or earlier selection. Selecting a task
 * builds its pilot list through Pilots, which caches one sorted TaskParticipant list per task id
 * in _task_lists. Each edit from the pilot menu writes into the Fsdb, marks the task dirty, drops
 * its cache entry and redraws the grid. A tracklog check does the same. Menu items that belong to
 * the main form reach it through Main, which is null when the control is hosted elsewhere.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using WelviTro.FsFlight;
using WelviTro.FsFsdb.Properties;
using WelviTro.IfSfInterface;
using WelviTro.QuaraVo;
using WelviTro.QuaraVo.Progress;

namespace WelviTro.FsFsdb
{
    /// <summary>
    /// The Tasks tab: the task list, and the pilots of the selected task with their flight data
    /// and results. From here the pilots' tracklogs are checked, flight data is set by hand,
    /// penalties are given, and the task and a pilot's track are shown in FS Flight.
    /// </summary>
    public class UcTasks : UserControl
    {
        /// <summary>
        /// An item of the task list.
        /// </summary>
        public class TaskItem
        {
            public TaskItem(FsTask fs_task)
            {
                Fs_task = fs_task;
            }

            public FsTask Fs_task { get; private set; }

            public int TaskId { get { return Fs_task.TaskId; } }

            /// <summary>
            /// Without Td the item shows only its id in brackets, e.g. "(4)".
            /// </summary>
            public override string ToString()
            {
                return Fs_task.Td != null ? Fs_task.ToString() : string.Format("({0})", TaskId);
            }
        }

        internal SplitContainer ctr_main_split;
        internal ListBox ctr_task_list;
        private DataGridView ctr_pilots;
        private ContextMenuStrip ctr_task_menu;
        private ContextMenuStrip ctr_pilot_menu;

        private Fsdb _fsdb;
        /// <summary>
        /// Read once for each Fsdb and reused for every task; set to null to force a new read.
        /// </summary>
        private CompParticipant[] _participants;
        /// <summary>
        /// Pilot lists keyed by task id; an entry is dropped whenever that task's data changes, and
        /// Init clears the whole map.
        /// </summary>
        private readonly Dictionary<int, List<TaskParticipant>> _task_lists = new Dictionary<int, List<TaskParticipant>>();
        /// <summary>
        /// Null while the FS Flight window is closed; the window's FormClosed handler resets it.
        /// </summary>
        private FrmFsFlight _fs_flight_frm;
        private int _selected_task_id;
        private int _selected_pilot_id;
        /// <summary>
        /// Set by StoreSelection; when non-zero, Init prefers these over the current selection and
        /// then resets them to 0.
        /// </summary>
        private int _stored_task_id;
        private int _stored_pilot_id;

        /// <summary>
        /// Grid column headers; the column names are derived by replacing spaces with underscores
        /// and dropping dots, e.g. "Max alt." becomes "Max_alt".
        /// </summary>
        private static readonly string[] Columns = { "Id", "Name", "Nation", "Female", "Status", "Distance", "Max alt.", "SS start", "SS end",
            "ESS alt.", "Speed", "Tracklog", "Note", "Penalty %", "Penalty points", "Penalty reason", "Finished", "Distance p.", "Time p.",
            "Arrival p.", "Departure p.", "Leading p.", "Points", "Rank", "Warning" };

        public UcTasks()
        {
            InitializeComponent();
            NotInit = true;
            Participants_uptodate = true;
        }

        /// <summary>True until Init has loaded a competition.</summary>
        public bool NotInit { get; set; }

        /// <summary>False makes the next Init read the participants again.</summary>
        public bool Participants_uptodate { get; set; }

        /// <summary>
        /// Fills the task list from the competition and selects the task (0: the one selected
        /// before, else the first).
        /// </summary>
        public void Init(Fsdb fsdb, int selectTaskId = 0)
        {
            // A different Fsdb or a stale flag makes the next Pilots call read the participants
            // again.
            if (fsdb != _fsdb || !Participants_uptodate)
            {
                _participants = null;
            }
            _fsdb = fsdb;
            Participants_uptodate = true;
            NotInit = false;
            // Stored ids win over the current ones; e.g. after StoreSelection with task 3 and
            // pilot 12, Init(fsdb) selects task 3 and pilot 12 again.
            if (selectTaskId == 0) selectTaskId = _stored_task_id != 0 ? _stored_task_id : _selected_task_id;
            // The pilot id is taken before the list is filled, because selecting an item runs
            // SelectedIndexChanged, which resets _selected_pilot_id to 0.
            int pilot_id = _stored_pilot_id != 0 ? _stored_pilot_id : _selected_pilot_id;
            _stored_task_id = _stored_pilot_id = 0;

            ctr_task_list.BeginUpdate();
            ctr_task_list.Items.Clear();
            foreach (XmlElement xe in fsdb.Xdoc.SelectNodes("/Fs/FsCompetition/FsTasks/FsTask"))
            {
                TaskItem t = new TaskItem(FsTask.Use(xe));
                ctr_task_list.Items.Add(t);
                if (t.TaskId == selectTaskId) ctr_task_list.SelectedItem = t;
            }
            // When the wanted task is absent, such as after a removal, the first task is selected.
            if (ctr_task_list.SelectedIndex < 0 && ctr_task_list.Items.Count > 0) ctr_task_list.SelectedIndex = 0;
            ctr_task_list.EndUpdate();
            // The cache is cleared after filling, so the final ShowPilots reads every pilot fresh
            // from the document.
            _task_lists.Clear();
            ShowPilots(pilot_id);
        }

        public TaskItem SelectedTask
        {
            get { return ctr_task_list.SelectedItem as TaskItem; }
        }

        public TaskItem Task(int taskId)
        {
            // A task missing from the list is built straight from its FsTask element; without an
            // Fsdb the result is null.
            return ctr_task_list.Items.Cast<TaskItem>().FirstOrDefault(t => t.TaskId == taskId)
                ?? (_fsdb != null ? new TaskItem(FsTask.Use(_fsdb.XE_FsTask(taskId))) : null);
        }

        public FsTaskDefinition GetTask(int taskId)
        {
            TaskItem t = Task(taskId);
            return t != null ? t.Fs_task.Td : null;
        }

        /// <summary>
        /// Forgets the pilots of the task, so that they are read again.
        /// </summary>
        public void ResetTaskList(int taskId)
        {
            _task_lists.Remove(taskId);
        }

        /// <summary>
        /// Removes the selected task from the competition (kept only until it is saved).
        /// </summary>
        public void RemoveSelectedTask()
        {
            TaskItem t = SelectedTask;
            if (t == null) return;
            XmlElement xe = _fsdb.XE_FsTask(t.TaskId);
            // The element is taken out of the document itself.
            xe.ParentNode.RemoveChild(xe);
            _task_lists.Remove(t.TaskId);
            // Clearing the selected id makes Init fall back to the first task unless a stored id
            // is set.
            _selected_task_id = 0;
            Init(_fsdb);
        }

        public void RefreshSelectedTask()
        {
            // Dropping the cache entry makes ShowPilots read the pilots again while keeping the
            // selected pilot.
            if (SelectedTask != null) _task_lists.Remove(SelectedTask.TaskId);
            ShowPilots(_selected_pilot_id);
        }

        /// <summary>
        /// Remembers the selected task and pilot for the next Init; it reads no control, so it
        /// can be called from a worker thread.
        /// </summary>
        public void StoreSelection()
        {
            _stored_task_id = _selected_task_id;
            _stored_pilot_id = _selected_pilot_id;
        }

        public string StatusBarText
        {
            get
            {
                TaskItem t = SelectedTask;
                // With no competition the text is empty; with a competition but no task it reads
                // No task.
                if (t == null) return _fsdb == null ? "" : "No task";
                List<TaskParticipant> tps = Pilots(t);
                // Goal pilots appear in both the flight data count and the goal count; e.g. 25 DF,
                // 10 GOAL and 5 NYP among 40 pilots read 40 pilots, 35 with flight data, 10 in
                // goal, 5 not yet processed.
                return string.Format("{0}: {1} pilots, {2} with flight data, {3} in goal, {4} not yet processed{5}",
                    t, tps.Count, tps.Count(p => p.Status == TaskParticipant.TaskStatus.DF || p.Status == TaskParticipant.TaskStatus.GOAL),
                    tps.Count(p => p.Status == TaskParticipant.TaskStatus.GOAL), tps.Count(p => p.Status == TaskParticipant.TaskStatus.NYP),
                    t.Fs_task.IsDirty ? ", not scored" : "");
            }
        }

        #region Tracklogs
        /// <summary>
        /// Evaluates the tracklogs of the selected task's pilots that have no flight data yet, or
        /// of all pilots, and writes their flight data.
        /// </summary>
        public void CheckTracklogs(bool all)
        {
            TaskItem t = SelectedTask;
            if (t == null || _fsdb == null) return;
            XmlElement xe_task = _fsdb.XE_FsTask(t.TaskId);
            XmlElement xe_sf = (XmlElement)xe_task.SelectSingleNode("FsScoreFormula");
            // Without an FsScoreFormula element nothing can be evaluated, so the user is warned
            // and the check stops.
            if (xe_sf == null)
            {
                MessageBox.Show(this, "The task has no scoring formula.", Program.Name(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            ISf sf = FrmXcCompetition.TaskSf(_fsdb, xe_sf);
            FsTaskDefinition td = FsTaskDefinition.Create((XmlElement)xe_task.SelectSingleNode("FsTaskDefinition"), sf.GetScoreFormulaParameter());
            XmlElement xe_ts = xe_task.SelectSingleNode("FsTaskState") as XmlElement;
            // A task without an FsTaskState element gets an empty state.
            FsTaskState ts = xe_ts != null ? new FsTaskState(xe_ts) : new FsTaskState();
            string folder = _fsdb.GetTaskPath(t.TaskId);

            List<ParticipantEvalRequest> requests = new List<ParticipantEvalRequest>();
            foreach (TaskParticipant tp in Pilots(t))
            {
                // With all false, only NYP pilots are checked.
                if (!all && tp.Status != TaskParticipant.TaskStatus.NYP) continue;
                // Pilots are skipped when the task folder is missing or holds no tracklog for
                // their id, so requests lists only pilots with files.
                if (!System.IO.Directory.Exists(folder) || Util.FindTracklogFilePaths(folder, tp.ParticipantId).Count == 0) continue;
                requests.Add(new ParticipantEvalRequest { ParticipantId = tp.ParticipantId, Note = tp.Note });
            }
            List<string> errors = null;
            using (ProgressWorker pw = new ProgressWorker("Check tracklogs", "Checking tracklogs", ProgressBarStyle.Continuous))
            {
                pw.DoWork += delegate (ProgressWorker sender, System.ComponentModel.DoWorkEventArgs e)
                {
                    bool cancelled;
                    double ms;
                    int workers;
                    // errors is assigned inside the worker and read after the using block.
                    ParallelTracklogEvaluator.Run(sf, t.TaskId, folder, td, ts, _fsdb, requests, sender, "Checking {0} of {1}",
                        out errors, out cancelled, out ms, out workers, false);
                };
                pw.RunAsync();
            }
            // The task is marked dirty only when at least one tracklog was evaluated, so a check
            // with nothing to do keeps its scored state.
            if (requests.Count > 0) t.Fs_task.MarkAsDirty();
            _task_lists.Remove(t.TaskId);
            ShowPilots(_selected_pilot_id);
            // E.g. 7 requests with 2 errors show "7 tracklogs checked." followed by both errors,
            // with a warning icon.
            string msg = requests.Count == 0 ? "No tracklogs to check." : string.Format("{0} tracklogs checked.", requests.Count);
            if (errors != null && errors.Count > 0) msg += "\r\n" + string.Join("\r\n", errors);
            MessageBox.Show(this, msg, Program.Name(), MessageBoxButtons.OK, errors != null && errors.Count > 0 ? MessageBoxIcon.Warning : MessageBoxIcon.Information);
        }
        #endregion Tracklogs

        #region FS Flight
        /// <summary>
        /// The FS Flight window that shows the selected task, or null when it is closed.
        /// </summary>
        public FrmFsFlight Fs_flight_frm
        {
            get { return _fs_flight_frm; }
        }

        /// <summary>
        /// Opens or closes the FS Flight window.
        /// </summary>
        public void Show_task_map_changed(bool show)
        {
            // A request to show while the window is already open does nothing here.
            if (show && _fs_flight_frm == null)
            {
                _fs_flight_frm = new FrmFsFlight();
                // Resetting the field on close lets the next show create a new window; closing
                // from here also relies on this handler to clear the field.
                _fs_flight_frm.FormClosed += delegate { _fs_flight_frm = null; };
                _fs_flight_frm.Show(this.FindForm());
                ViewTracklogInFsFlight();
            }
            else if (!show && _fs_flight_frm != null)
            {
                _fs_flight_frm.Close();
            }
        }

        /// <summary>
        /// Shows the selected task in FS Flight, and the selected pilot's tracklog.
        /// </summary>
        public void ViewTracklogInFsFlight()
        {
            TaskItem t = SelectedTask;
            // Nothing is shown while the window is closed, no task is selected or Td is null.
            if (_fs_flight_frm == null || t == null || t.Fs_task.Td == null) return;
            string folder = _fsdb.GetTaskPath(t.TaskId);
            _fs_flight_frm.UpdateTask(t.Fs_task, folder);
            // A pilot id of 0 or less means no pilot is selected.
            if (_selected_pilot_id > 0 && System.IO.Directory.Exists(folder))
            {
                List<string> paths = Util.FindTracklogFilePaths(folder, _selected_pilot_id);
                if (paths.Count > 0)
                {
                    try
                    {
                        // Only the first tracklog file found is shown.
                        _fs_flight_frm.ShowTracklog(paths[0]);
                    }
                    catch (Exception ex)
                    {
                        // A tracklog that fails to load is reported through HandleException and
                        // not rethrown, so the caller carries on.
                        FrmXcCompetition.HandleException(ex);
                    }
                }
            }
        }
        #endregion FS Flight

        #region Pilots
        private List<TaskParticipant> Pilots(TaskItem t)
        {
            List<TaskParticipant> tps;
            // Cached lists are returned unchanged; callers remove the entry to have it rebuilt.
            if (_task_lists.TryGetValue(t.TaskId, out tps)) return tps;
            if (_participants == null)
            {
                _participants = CompParticipant.CompParticipants(_fsdb, Settings.Default.Nations);
            }
            tps = new List<TaskParticipant>();
            XmlElement xe_task = _fsdb.XE_FsTask(t.TaskId);
            foreach (CompParticipant p in _participants)
            {
                // Every competition participant gets an entry; dic is null when the task has no
                // FsParticipant element with that id, so pilots not yet in the task still appear.
                Dictionary<string, string> dic = xe_task.SelectSingleNode("FsParticipants/FsParticipant[@id='" + p.Id + "']") != null
                    ? _fsdb.GetTaskParticipantAttributes(t.TaskId, p.Id) : null;
                tps.Add(new TaskParticipant(p, dic, t.Fs_task.Td));
            }
            tps.Sort(TaskParticipant.SortDescOnPointsAndStatus);
            _task_lists[t.TaskId] = tps;
            return tps;
        }

        private void ShowPilots(int select_pilot_id)
        {
            // Rows are cleared first, so the grid stays empty when there is no task or Fsdb.
            ctr_pilots.Rows.Clear();
            TaskItem t = SelectedTask;
            // _selected_task_id follows the list even when it is empty, becoming 0.
            _selected_task_id = t != null ? t.TaskId : 0;
            if (t == null || _fsdb == null) return;
            foreach (TaskParticipant tp in Pilots(t))
            {
                int row = ctr_pilots.Rows.Add(tp.Properties);
                // The row's Tag holds its TaskParticipant, which SelectedPilot reads back.
                ctr_pilots.Rows[row].Tag = tp;
                if (tp.ParticipantId == select_pilot_id)
                {
                    ctr_pilots.ClearSelection();
                    ctr_pilots.Rows[row].Selected = true;
                    ctr_pilots.CurrentCell = ctr_pilots.Rows[row].Cells[0];
                }
            }
            // Read from the grid after filling, so when the wanted pilot is missing the id becomes
            // that of whatever row the grid selects, or 0 when none is selected.
            _selected_pilot_id = SelectedPilot != null ? SelectedPilot.ParticipantId : 0;
        }

        private TaskParticipant SelectedPilot
        {
            get { return ctr_pilots.SelectedRows.Count > 0 ? ctr_pilots.SelectedRows[0].Tag as TaskParticipant : null; }
        }

        private FrmXcCompetition Main
        {
            // Null when the control sits in a form other than FrmXcCompetition, so each use checks
            // it first.
            get { return FindForm() as FrmXcCompetition; }
        }

        /// <summary>
        /// Sets the selected pilot's flight data by hand.
        /// </summary>
        private void SetFlightData()
        {
            TaskItem t = SelectedTask;
            TaskParticipant tp = SelectedPilot;
            // Flight data can be set only for a task whose Td is set.
            if (t == null || tp == null || t.Fs_task.Td == null) return;
            FrmSetDF dlg = new FrmSetDF(t.Fs_task.Td.TaskOpen);
            dlg.Distance = tp.Distance;
            dlg.Started_ss = tp.Started_ss;
            dlg.Finished_ss = tp.Finished_ss;
            dlg.Finished_task = tp.Finished_task;
            dlg.Notes = tp.Note;
            dlg.Iv0 = tp.Iv0;
            if (dlg.ShowDialog(this) != DialogResult.OK) return;
            // The dialog's Distance is multiplied by 1000 for both distance arguments, e.g. 42.5
            // becomes 42500.
            _fsdb.Task_Participant_FlightData_Set_DF(t.TaskId, tp.ParticipantId, dlg.Distance * 1000, dlg.Distance * 1000,
                dlg.Started_ss, dlg.Finished_ss, dlg.Finished_task, "", dlg.Iv0, dlg.Notes);
            Changed(t);
        }

        private void SetStatus(TaskParticipant.TaskStatus status)
        {
            TaskItem t = SelectedTask;
            TaskParticipant tp = SelectedPilot;
            if (t == null || tp == null) return;
            // Any status other than ABS or DNF is written as NYP, and that call takes no note.
            if (status == TaskParticipant.TaskStatus.ABS) _fsdb.Task_Participant_FlightData_Set_ABS(t.TaskId, tp.ParticipantId, tp.Note);
            else if (status == TaskParticipant.TaskStatus.DNF) _fsdb.Task_Participant_FlightData_Set_DNF(t.TaskId, tp.ParticipantId, tp.Note);
            else _fsdb.Task_Participant_FlightData_Set_NYP(t.TaskId, tp.ParticipantId);
            Changed(t);
        }

        /// <summary>
        /// Gives the selected pilot a penalty through the task's scoring formula.
        /// </summary>
        private void Penalty()
        {
            TaskItem t = SelectedTask;
            TaskParticipant tp = SelectedPilot;
            XmlElement xe_sf = t != null ? t.Fs_task.ScoringFormulaXML : null;
            // A task without a ScoringFormulaXML element offers no penalty form.
            if (tp == null || xe_sf == null) return;
            ISf sf = ScoringFormulaFactory.GetSf(xe_sf.GetAttribute("id"), xe_sf);
            // tp and the _fsdb field are passed by ref, so the formula may replace either; Changed
            // runs only when the form returns true.
            if (sf.ShowPenaltyForm(t.TaskId, ref tp, ref _fsdb, this))
            {
                Changed(t);
            }
        }

        private void Changed(TaskItem t)
        {
            // Marking the task dirty makes ScoredTaskSelected in the main form refuse task reports
            // until the task is scored again.
            t.Fs_task.MarkAsDirty();
            _task_lists.Remove(t.TaskId);
            ShowPilots(_selected_pilot_id);
            // Invalidate redraws the task list so its item texts are painted again.
            ctr_task_list.Invalidate();
            if (Main != null) Main.SetStatusBarText(StatusBarText);
        }
        #endregion Pilots

        /// <summary>
        /// Builds the two context menus, the task list, the read-only single-row-select grid and
        /// the split. Selecting a task resets the selected pilot, shows the new task's pilots,
        /// updates FS Flight and refreshes the status bar. A double click on a grid cell opens the
        /// flight data dialog.
        /// </summary>
        private void InitializeComponent()
        {
            this.ctr_main_split = new SplitContainer();
            this.ctr_task_list = new ListBox();
            this.ctr_pilots = new DataGridView();
            this.ctr_task_menu = new ContextMenuStrip();
            this.ctr_pilot_menu = new ContextMenuStrip();
            this.ctr_main_split.BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctr_pilots)).BeginInit();
            this.SuspendLayout();

            this.ctr_task_menu.Items.Add("&New task...", null, delegate { if (Main != null) Main.ctr_new_task_Click(this, EventArgs.Empty); });
            this.ctr_task_menu.Items.Add("&Edit task...", null, delegate { if (Main != null) Main.ctr_edit_task_Click(this, EventArgs.Empty); });
            this.ctr_task_menu.Items.Add("Check tracklogs of &NYP pilots", null, delegate { CheckTracklogs(false); });
            this.ctr_task_menu.Items.Add("Check &all tracklogs", null, delegate { CheckTracklogs(true); });
            this.ctr_task_menu.Items.Add("&Score task", null, delegate { if (Main != null) Main.ctr_score_task_Click(this, EventArgs.Empty); });
            this.ctr_task_menu.Items.Add("Show in FS &Flight", null, delegate { Show_task_map_changed(true); ViewTracklogInFsFlight(); });

            this.ctr_pilot_menu.Items.Add("&Flight data...", null, delegate { SetFlightData(); });
            this.ctr_pilot_menu.Items.Add("&Penalty...", null, delegate { Penalty(); });
            this.ctr_pilot_menu.Items.Add("Set &absent", null, delegate { SetStatus(TaskParticipant.TaskStatus.ABS); });
            this.ctr_pilot_menu.Items.Add("Set did &not fly", null, delegate { SetStatus(TaskParticipant.TaskStatus.DNF); });
            this.ctr_pilot_menu.Items.Add("Set not &yet processed", null, delegate { SetStatus(TaskParticipant.TaskStatus.NYP); });
            this.ctr_pilot_menu.Items.Add("&View tracklog in FS Flight", null, delegate { Show_task_map_changed(true); ViewTracklogInFsFlight(); });

            this.ctr_task_list.Dock = DockStyle.Fill;
            this.ctr_task_list.Name = "ctr_task_list";
            this.ctr_task_list.ContextMenuStrip = this.ctr_task_menu;
            this.ctr_task_list.SelectedIndexChanged += delegate { _selected_pilot_id = 0; ShowPilots(0); ViewTracklogInFsFlight(); if (Main != null) Main.SetStatusBarText(StatusBarText); };
            this.ctr_task_list.DoubleClick += delegate { if (Main != null && SelectedTask != null) Main.ctr_edit_task_Click(this, EventArgs.Empty); };

            this.ctr_pilots.Dock = DockStyle.Fill;
            this.ctr_pilots.Name = "ctr_pilots";
            this.ctr_pilots.AllowUserToAddRows = false;
            this.ctr_pilots.AllowUserToDeleteRows = false;
            this.ctr_pilots.ReadOnly = true;
            this.ctr_pilots.RowHeadersVisible = false;
            this.ctr_pilots.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.ctr_pilots.MultiSelect = false;
            this.ctr_pilots.ContextMenuStrip = this.ctr_pilot_menu;
            foreach (string c in Columns)
            {
                this.ctr_pilots.Columns.Add(c.Replace(" ", "_").Replace(".", ""), c);
            }
            this.ctr_pilots.SelectionChanged += delegate { if (SelectedPilot != null) _selected_pilot_id = SelectedPilot.ParticipantId; };
            this.ctr_pilots.CellDoubleClick += delegate { SetFlightData(); };

            this.ctr_main_split.Dock = DockStyle.Fill;
            this.ctr_main_split.Orientation = Orientation.Horizontal;
            this.ctr_main_split.Name = "ctr_main_split";
            this.ctr_main_split.Panel1.Controls.Add(this.ctr_task_list);
            this.ctr_main_split.Panel2.Controls.Add(this.ctr_pilots);
            this.ctr_main_split.Size = new Size(585, 320);
            this.ctr_main_split.SplitterDistance = 100;

            this.Controls.Add(this.ctr_main_split);
            this.Name = "UcTasks";
            this.Size = new Size(585, 320);
            this.ctr_main_split.EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctr_pilots)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
