/*
 * Shows a competition task on a map, lists the .igc and .kml files of a tracklog folder, and
 * evaluates the selected file against the task. It draws the track and writes the task and flight
 * summary to the text box below the map. Opening a competition file goes through OpenTaskFile,
 * which picks a task and calls UpdateTask; UpdateTask resets the map and the flight cache and,
 * when given a folder, refills the list through TracklogFolder. Selecting a list entry calls
 * ShowTracklog, which reuses a cached evaluation while the file's last write time is unchanged.
 * Window bounds, splitter positions and viewer options are restored from the application settings
 * in the constructor and saved when the form closes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using WelviTro.FsFlight.Properties;
using WelviTro.FsFsdb;
using WelviTro.FsGeo;
using WelviTro.FsTaskFlight;
using WelviTro.QuaraVo;

namespace WelviTro.FsFlight
{
    /// <summary>
    /// The flight viewer: a task on the map, the tracklogs of a folder, and a pilot's tracklog
    /// evaluated against the task with its crossings. Evaluated flights are cached per file until
    /// the file changes.
    /// </summary>
    public class FrmFsFlight : FsUiElements.FrmForm
    {
        private MenuStrip ctr_menu;
        private ToolStripMenuItem ctr_file_mi;
        private ToolStripMenuItem ctr_open_task_mi;
        private ToolStripMenuItem ctr_tracklog_folder_mi;
        private ToolStripMenuItem ctr_exit_mi;
        private ToolStripMenuItem ctr_tools_mi;
        private ToolStripMenuItem ctr_options_mi;
        private ToolStripMenuItem ctr_calc_dist_mi;
        private SplitContainer splitContainer1;
        private SplitContainer splitContainer2;
        private ListBox ctr_tracklogs;
        private FsUiElements.TaskMapPanel ctr_map;
        private ReadOnlyTextBox ctr_info;

        /// <summary>
        /// Null until a task is opened; ShowTracklog and TaskInfo treat a null task, or one without
        /// Td, as nothing to show.
        /// </summary>
        private FsTask _task;
        private string _tracklog_folder;
        /// <summary>
        /// Evaluations keyed by the path passed to ShowTracklog, each with the file's last write
        /// time so that a changed file is evaluated again. UpdateTask empties it, because every
        /// entry was evaluated against the task being replaced.
        /// </summary>
        private Dictionary<string, CachedFlight> _flights = new Dictionary<string, CachedFlight>();

        public FrmFsFlight()
        {
            // The controls must exist before the saved settings below are applied to them.
            InitializeComponent();
            ctr_map.Position_type = (GeoUtil.PositionType)Settings.Default.Position_type;
            // A saved width of 0 or less counts as no saved bounds, and the form keeps its default
            // size and start position.
            if (Settings.Default.FrmXcFlight_ClientSize.Width > 0)
            {
                this.StartPosition = FormStartPosition.Manual;
                this.Location = Settings.Default.FrmXcFlight_Location;
                this.ClientSize = Settings.Default.FrmXcFlight_ClientSize;
                // Math.Max keeps a saved splitter distance from falling below the first panel's
                // minimum; e.g. a saved 10 with a minimum of 25 gives 25.
                splitContainer1.SplitterDistance = Math.Max(splitContainer1.Panel1MinSize, Settings.Default.FrmXcFlight_splitContainer1_SplitterDistance);
                splitContainer2.SplitterDistance = Math.Max(splitContainer2.Panel1MinSize, Settings.Default.FrmXcFlight_splitContainer2_SplitterDistance);
            }
            // A minimized state is not restored, so the window never opens minimized.
            if (Settings.Default.FrmXcFlight_WindowState != FormWindowState.Minimized)
            {
                this.WindowState = Settings.Default.FrmXcFlight_WindowState;
            }
            this.FormClosing += new FormClosingEventHandler(FrmFsFlight_FormClosing);
        }

        /// <summary>
        /// The task shown.
        /// </summary>
        public FsTask Task
        {
            get { return _task; }
        }

        /// <summary>
        /// Shows the task and the tracklogs of the given folder; a null folder keeps the folder
        /// shown. The cached flights were evaluated against the old task, so they are dropped.
        /// </summary>
        public void UpdateTask(FsTask task, string tracklog_folder = null)
        {
            _task = task;
            // Cleared before the new task is shown, so no flight scored against the old task is
            // reused or stays drawn.
            _flights.Clear();
            ctr_map.ClearTracklogs();
            ctr_map.Td = task != null ? task.Td : null;
            // The title carries the task name only when there is a task definition.
            this.Text = "FS Flight" + (task != null && task.Td != null ? " - " + task.ToString() : "");
            ctr_info.Text = TaskInfo();
            if (tracklog_folder != null)
            {
                // Assigns the property, not the field, so that the list is refilled.
                TracklogFolder = tracklog_folder;
            }
        }

        /// <summary>
        /// The folder whose tracklogs (.igc, .kml) are listed.
        /// </summary>
        public string TracklogFolder
        {
            get { return _tracklog_folder; }
            set
            {
                // The folder is stored even when it does not exist; the list is then left empty.
                _tracklog_folder = value;
                ctr_tracklogs.Items.Clear();
                if (value != null && Directory.Exists(value))
                {
                    foreach (string f in Directory.GetFiles(value))
                    {
                        // Extensions are compared lower-cased, so FLIGHT.IGC is listed too. Only
                        // file names are listed, and the selection handler joins them back to this
                        // folder.
                        string ext = Path.GetExtension(f).ToLower();
                        if (ext == ".igc" || ext == ".kml")
                        {
                            ctr_tracklogs.Items.Add(Path.GetFileName(f));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Evaluates the tracklog against the task shown, draws it on the map and shows its
        /// crossings. Returns the flight, or null when there is no task.
        /// </summary>
        public Flight ShowTracklog(string tracklog_path)
        {
            // Without a task definition there is nothing to evaluate against, so the map and text
            // are left as they are.
            if (_task == null || _task.Td == null)
            {
                return null;
            }
            // The UTC last write time acts as the cache entry's version: an edited or replaced
            // file gets a new time and misses the cache.
            DateTime file_date = File.GetLastWriteTimeUtc(tracklog_path);
            CachedFlight cf;
            if (!_flights.TryGetValue(tracklog_path, out cf) || cf.FileDate != file_date)
            {
                Tracklog tl = Tracklog.ParseLog(File.ReadAllText(tracklog_path));
                ScoreFormulaParameter sfp = new ScoreFormulaParameter(_task.ScoringFormulaXML);
                // A task without a stored state is evaluated against a fresh, empty FsTaskState
                // element from a throwaway document.
                FsTaskState ts = _task.TaskState ?? new FsTaskState(new XmlDocument().CreateElement("FsTaskState"));
                // The result depends on the application settings and on the task's score formula,
                // and neither is part of the cache key. A change to them only takes effect after
                // UpdateTask empties the cache, as the options dialog does.
                Flight flight = new Flight(_task.Td, ts, tl, Settings.Default.UseTracklogFilter,
                    Settings.Default.IgnoreMissingTracklogpointsInsideFirstTurnpoint,
                    (double)sfp.Turnpoint_radius_tolerance, sfp.Jump_the_gun_max,
                    sfp.Use_semi_circle_control_zone_for_goal_line);
                cf = new CachedFlight(file_date, flight);
                _flights[tracklog_path] = cf;
            }
            // The map's tracklogs are cleared only in UpdateTask; this flight's tracklog is handed
            // to the map on every call, cached or not.
            ctr_map.TracklogEnque(cf.Flight.Tracklog);
            // The task summary is rebuilt each time, and the flight summary is appended below it.
            ctr_info.Text = TaskInfo() + "\r\n" + FlightInfo(Path.GetFileName(tracklog_path), cf.Flight);
            return cf.Flight;
        }

        private string TaskInfo()
        {
            if (_task == null || _task.Td == null)
            {
                return "";
            }
            StringBuilder sb = new StringBuilder();
            FsTaskDefinition td = _task.Td;
            // Distances are divided by 1000 and shown in km; e.g. a TaskDistance of 45230 is shown
            // as 45.230 km.
            sb.AppendFormat("Task: {0}, {1}, distance {2:0.000} km, speed section {3:0.000} km\r\n", _task, td.TypeOfTask, td.TaskDistance / 1000, td.SpeedSectionDistance / 1000);
            // Turnpoints are numbered from 1, and SsTpNo and EsTpNo are compared with that number.
            // With SsTpNo 2 and EsTpNo 4 the lines read "2 SS: ..." and "4 ES: ...". Positions use
            // the map's position type, so the text matches the map.
            for (int i = 0; i < td.Turnpoints.Count; i++)
            {
                sb.AppendFormat("{0}{1}{2}: {3}\r\n", i + 1, i + 1 == td.SsTpNo ? " SS" : "", i + 1 == td.EsTpNo ? " ES" : "",
                    td.Turnpoints[i].ToString(ctr_map.Position_type));
            }
            return sb.ToString();
        }

        private static string FlightInfo(string name, Flight flight)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("Tracklog: {0}\r\n", name);
            // The ", in goal" suffix is added only when the flight reached goal.
            sb.AppendFormat("Distance: {0:0.000} km{1}\r\n", flight.Distance / 1000, flight.ReachedGoal ? ", in goal" : "");
            // Each speed section time is listed only when it is not null.
            if (flight.StartOfSpeedSectionTime != null)
                sb.AppendFormat("Start of speed section: {0}\r\n", flight.StartOfSpeedSectionTime.ToTimeString());
            if (flight.EndOfSpeedSectionTime != null)
                sb.AppendFormat("End of speed section: {0}\r\n", flight.EndOfSpeedSectionTime.ToTimeString());
            sb.Append("Crossings:\r\n");
            sb.Append(flight.GetValidCrossings());
            return sb.ToString();
        }

        private void ctr_tracklogs_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing the list or removing the selection raises this event with no item selected,
            // which is ignored.
            if (ctr_tracklogs.SelectedItem == null) return;
            try
            {
                // A failure to read, parse or evaluate the file is shown as a warning, and the
                // previous text stays.
                ShowTracklog(Path.Combine(_tracklog_folder, (string)ctr_tracklogs.SelectedItem));
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "FS Flight", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Opens a competition file and shows the task chosen from its tasks, with the task's
        /// tracklog folder.
        /// </summary>
        internal void OpenTaskFile(string path)
        {
            Fsdb fsdb = Fsdb.Open(path);
            List<FsTask> tasks = new List<FsTask>();
            // Each FsTask element under FsCompetition/FsTasks becomes a task, in document order.
            foreach (XmlElement xe in fsdb.Xdoc.SelectNodes("/Fs/FsCompetition/FsTasks/FsTask"))
            {
                tasks.Add(FsTask.Use(xe));
            }
            if (tasks.Count == 0)
            {
                MessageBox.Show(this, "The competition has no tasks.", "FS Flight");
                return;
            }
            // The first task is preselected, and a single task is shown without asking.
            FsTask task = tasks[0];
            if (tasks.Count > 1)
            {
                FrmSelectTask dlg = new FrmSelectTask(tasks);
                dlg.SelectedTask = task;
                // Cancelling, or confirming with no selection, leaves the current task and the
                // remembered file unchanged.
                if (dlg.ShowDialog(this) != DialogResult.OK || dlg.SelectedTask == null) return;
                task = dlg.SelectedTask;
            }
            // Remembered only once a task has been chosen; the settings are written to disk when
            // the form closes.
            Settings.Default.Last_task_file = path;
            string folder = task.Tracklog_folder;
            // An empty tracklog folder passes null, so the folder shown stays; otherwise a
            // relative folder is resolved against the competition file's path.
            UpdateTask(task, folder.Length > 0 ? Util.MakeRelativePathAbsolute(folder, path) : null);
        }

        private void ctr_open_task_mi_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "Competition (*.fsdb)|*.fsdb|All files (*.*)|*.*";
            dlg.FileName = Settings.Default.Last_task_file;
            if (dlg.ShowDialog(this) != DialogResult.OK) return;
            try
            {
                // Any failure while opening the file or showing its task is reported as a warning
                // instead of ending the program.
                OpenTaskFile(dlg.FileName);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "FS Flight", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void ctr_tracklog_folder_mi_Click(object sender, EventArgs e)
        {
            // Starts from the folder shown, or from the last one chosen when none is shown.
            FrmSelectTracklogFolder dlg = new FrmSelectTracklogFolder(_tracklog_folder ?? Settings.Default.Last_tracklog_folder);
            if (dlg.ShowDialog(this) != DialogResult.OK) return;
            TracklogFolder = dlg.TracklogFolder;
            // Remembered for the next start, where Main assigns it before any task is opened.
            Settings.Default.Last_tracklog_folder = dlg.TracklogFolder;
        }

        private void ctr_options_mi_Click(object sender, EventArgs e)
        {
            FrmOptions dlg = new FrmOptions();
            // The dialog is filled from the settings, and its values are written back only on OK.
            dlg.PosititionType = (GeoUtil.PositionType)Settings.Default.Position_type;
            dlg.TracklogPointInfoInSync = Settings.Default.Tracklog_point_info_synced;
            dlg.IgnoreMissingTracklogpointsInsideFirstTurnpoint = Settings.Default.IgnoreMissingTracklogpointsInsideFirstTurnpoint;
            dlg.UseTracklogFilter = Settings.Default.UseTracklogFilter;
            dlg.UseLegacyLandingDetection = Settings.Default.UseLegacyLandingDetection;
            if (dlg.ShowDialog(this) != DialogResult.OK) return;
            Settings.Default.Position_type = (byte)dlg.PosititionType;
            Settings.Default.Tracklog_point_info_synced = dlg.TracklogPointInfoInSync;
            Settings.Default.IgnoreMissingTracklogpointsInsideFirstTurnpoint = dlg.IgnoreMissingTracklogpointsInsideFirstTurnpoint;
            Settings.Default.UseTracklogFilter = dlg.UseTracklogFilter;
            Settings.Default.UseLegacyLandingDetection = dlg.UseLegacyLandingDetection;
            // The map takes the new position type at once, and TaskInfo reads it from the map.
            ctr_map.Position_type = dlg.PosititionType;
            // The evaluation options changed, so the flights are evaluated again and the
            // selected one is shown.
            UpdateTask(_task);
            ctr_tracklogs_SelectedIndexChanged(this, EventArgs.Empty);
        }

        private void ctr_calc_dist_mi_Click(object sender, EventArgs e)
        {
            FrmCalcDistBtwTwoGeoPoints dlg = new FrmCalcDistBtwTwoGeoPoints();
            // The map's last mouse-down and mouse-move points fill the two ends. The dialog is
            // modeless and owned by this form.
            dlg.SetCoordinates(ctr_map.Mouse_down_geopoint, ctr_map.Mouse_move_geopoint);
            dlg.Show(this);
        }

        private void ctr_exit_mi_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void FrmFsFlight_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The window state is saved as it is, even when minimized; the constructor skips
            // restoring that state.
            Settings.Default.FrmXcFlight_WindowState = this.WindowState;
            // Bounds are saved only in the normal state, so after a maximized or minimized session
            // the last normal size and place are kept for the next start.
            if (this.WindowState == FormWindowState.Normal)
            {
                Settings.Default.FrmXcFlight_Location = this.Location;
                Settings.Default.FrmXcFlight_ClientSize = this.ClientSize;
            }
            Settings.Default.FrmXcFlight_splitContainer1_SplitterDistance = splitContainer1.SplitterDistance;
            Settings.Default.FrmXcFlight_splitContainer2_SplitterDistance = splitContainer2.SplitterDistance;
            // Also saves the settings changed during the session, such as the last task file, the
            // last folder and the options.
            Settings.Default.Save();
        }

        /// <summary>
        /// Builds the menu and the layout: the tracklog list on the left, and the map above the
        /// info text on the right. The menu items and the list are wired to their handlers here.
        /// </summary>
        private void InitializeComponent()
        {
            this.ctr_menu = new MenuStrip();
            this.ctr_file_mi = new ToolStripMenuItem("&File");
            this.ctr_open_task_mi = new ToolStripMenuItem("&Open task...", null, new EventHandler(ctr_open_task_mi_Click));
            this.ctr_tracklog_folder_mi = new ToolStripMenuItem("&Tracklog folder...", null, new EventHandler(ctr_tracklog_folder_mi_Click));
            this.ctr_exit_mi = new ToolStripMenuItem("E&xit", null, new EventHandler(ctr_exit_mi_Click));
            this.ctr_tools_mi = new ToolStripMenuItem("&Tools");
            this.ctr_options_mi = new ToolStripMenuItem("&Options...", null, new EventHandler(ctr_options_mi_Click));
            this.ctr_calc_dist_mi = new ToolStripMenuItem("&Calc. distance...", null, new EventHandler(ctr_calc_dist_mi_Click));
            this.splitContainer1 = new SplitContainer();
            this.splitContainer2 = new SplitContainer();
            this.ctr_tracklogs = new ListBox();
            this.ctr_map = new FsUiElements.TaskMapPanel();
            this.ctr_info = new ReadOnlyTextBox();
            this.splitContainer1.BeginInit();
            this.splitContainer2.BeginInit();
            this.SuspendLayout();

            this.ctr_file_mi.DropDownItems.AddRange(new ToolStripItem[] { ctr_open_task_mi, ctr_tracklog_folder_mi, ctr_exit_mi });
            this.ctr_tools_mi.DropDownItems.AddRange(new ToolStripItem[] { ctr_options_mi, ctr_calc_dist_mi });
            this.ctr_menu.Items.AddRange(new ToolStripItem[] { ctr_file_mi, ctr_tools_mi });

            this.ctr_tracklogs.Dock = DockStyle.Fill;
            this.ctr_tracklogs.Name = "ctr_tracklogs";
            this.ctr_tracklogs.SelectedIndexChanged += new EventHandler(ctr_tracklogs_SelectedIndexChanged);
            this.ctr_map.Dock = DockStyle.Fill;
            this.ctr_map.Name = "ctr_map";
            this.ctr_info.Dock = DockStyle.Fill;
            this.ctr_info.Multiline = true;
            this.ctr_info.ScrollBars = ScrollBars.Both;
            this.ctr_info.WordWrap = false;
            this.ctr_info.Name = "ctr_info";

            this.splitContainer2.Dock = DockStyle.Fill;
            this.splitContainer2.Orientation = Orientation.Horizontal;
            this.splitContainer2.Panel1.Controls.Add(this.ctr_map);
            this.splitContainer2.Panel2.Controls.Add(this.ctr_info);
            this.splitContainer2.Size = new System.Drawing.Size(580, 520);
            this.splitContainer2.SplitterDistance = 360;
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Panel1.Controls.Add(this.ctr_tracklogs);
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(784, 520);
            this.splitContainer1.SplitterDistance = 200;

            this.ClientSize = new System.Drawing.Size(784, 544);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.ctr_menu);
            this.MainMenuStrip = this.ctr_menu;
            this.Name = "FrmFsFlight";
            this.Text = "FS Flight";
            this.splitContainer1.EndInit();
            this.splitContainer2.EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
