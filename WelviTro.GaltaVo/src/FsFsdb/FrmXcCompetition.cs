/*
 * Provides the main competition window, which creates, opens and saves a competition database
 * (Fsdb) and runs task, participant, scoring and options commands against it. The current Fsdb is
 * held in _fsdb and shared by the competition, participants and tasks views. Most commands that
 * change data finish by re-initialising the participants grid and the tasks view from _fsdb so the
 * screen matches the XML. Saving goes through TrySaveCompetition, which falls back to the Save As
 * dialog when no path exists and to a conflict dialog when the file changed on disk. Window
 * placement and the task splitter position are read from settings on load and written back on
 * close.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.ComponentModel;
using WelviTro.QuaraVo;
using WelviTro.QuaraVo.Progress;
using WelviTro.FsUiElements;
using WelviTro.FsGeo;
using WelviTro.FsFsdb.Properties;
using WelviTro.FsFlight;

namespace WelviTro.FsFsdb
{
    internal partial class FrmXcCompetition : FrmForm
    {
        /// <summary>
        /// Path passed to the constructor; FrmXcCompetition_Load opens it once the form is shown,
        /// or opens nothing if it is null.
        /// </summary>
        private string _initial_file_path;
        /// <summary>
        /// Status bar text saved just before the "Task n is scored." message, so timer_Tick can
        /// restore it five seconds later.
        /// </summary>
        private String _previous_status_string;
        /// <summary>
        /// TrySaveCompetition and ctr_save_competition_as_Click read this tab value to decide
        /// whether pending edits on the Competition tab must block a save.
        /// </summary>
        private FsTab _currentTab = FsTab.TabCompetition;

        private IContainer components;
        private MenuStrip ctr_MainMenu;
        private ToolStripMenuItem ctr_file_menu;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem ctr_exit;
        private ToolStripMenuItem ctr_tools_mi;
        private ToolStripMenuItem ctr_options;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem ctr_new_competition;
        private ToolStripMenuItem ctr_open_competition;
        private ToolStripMenuItem ctr_tasks_mi;
        private ToolStripMenuItem ctr_new_task;
        private ToolStripMenuItem ctr_edit_task;
        private ToolStripMenuItem ctr_delete_task;
        private StatusStrip ctr_StatusBar;
        private DataGridView ctr_Participants;
        private ToolStripMenuItem ctr_save_competition;
        internal UcTasks ctr_UcTasks;
        internal UcCompetition ctr_UcCompetition;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem ctr_score_task;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem ctr_results_mi;
        private ToolStripMenuItem ctr_save_competition_as;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripMenuItem ctr_comp_team_report_mi;
        private ToolStripMenuItem ctr_task_result_mi;
        private ToolStripMenuItem ctr_competition_result_mi;
        private ToolStripMenuItem ctr_copy_task;
        private ToolStripMenuItem ctr_participants_mi;
        private ToolStripMenuItem ctr_FsFlight_mi;
        private ToolStripSeparator toolStripSeparator8;
        private Panel ctr_panel0;
        private Panel ctr_panel1;
        private ToolStripMenuItem ctr_fs_help_on_the_web_mi;
        private ToolStripStatusLabel ctr_status_bar_label1;
        private ToolStripMenuItem ctr_check_nyp_tracklogs2_mi;
        private ToolStripMenuItem ctr_set_task_NYP;
        private ToolStripMenuItem ctr_set_task_Reset;
        private ToolStripMenuItem ctr_task_result_with_filter_mi;
        private ToolStripMenuItem ctr_competition_result_with_filter_mi;
        private ToolStripMenuItem ctr_competition_result_norm1000_mi;
        private ToolStripMenuItem ctr_create_gps_dump_geo_wpt_file_from_fsdb_mi;
        private LinkLabel ctr_link_last;
        private Label ctr_label_last;
        private LinkLabel ctr_link_new;
        private LinkLabel ctr_link_open;
        private ToolStripMenuItem ctr_close;
        private Label label1;
        private PictureBox pictureBox2;
        private PictureBox pictureBox1;
        private Label label2;
        private ToolStripMenuItem getSupportToolStripMenuItem;
        private ToolStripMenuItem aboutFSToolStripMenuItem;
        private ToolStripMenuItem norbeTraWebsiteToolStripMenuItem;
        private ToolStripMenuItem contactNORBETRACompetitionCoordinatorToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripMenuItem ctr_task_team_report_mi;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripSeparator toolStripSeparator13;
        private TabControl tabControl;
        private TabPage tabPageCompetition;
        private TabPage tabPageParticipants;
        private TabPage tabPageTasks;
        private ToolStripMenuItem ctr_participant_report;
        private ToolStripMenuItem ctr_import_tasks_from_fsdb;
        private ToolStripMenuItem ctr_reports_xsl;
        private ToolStripMenuItem ctr_participant_add;
        private ToolStripMenuItem ctr_participant_edit;
        private ToolStripMenuItem ctr_participant_copy;
        private ToolStripMenuItem ctr_participant_delete;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem ctr_consolidate_gliders;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem ctr_participant_import_from_excel;
        private ToolStripMenuItem ctr_copy_pilotlist_from_fsdb;
        private ToolStripMenuItem ctr_create_pilotlist_from_tracklogs;
        private ToolStripMenuItem competitionToolStripMenuItem;
        private ToolStripMenuItem exportTemplateToolStripMenuItem;
        private ToolStripMenuItem importTemplateToolStripMenuItem;

        private const string OVERALL = "overall";
        private const string OVERALL_NAME = "Overall";

        /// <summary>
        /// The competition being edited; it is replaced by New and open commands and passed to the
        /// views in their Init calls.
        /// </summary>
        private Fsdb _fsdb;
        /// <summary>
        /// Fills the participants grid from an Fsdb; created in FrmXcCompetition_Load, so handlers
        /// that call it expect the form to have loaded.
        /// </summary>
        private ParticipantsDataGridViewHandler _ph;

        /// <summary>
        /// The start panel is shown first; the "last competition" link gets the file name from
        /// settings but is made visible only if that file still exists on disk.
        /// </summary>
        internal FrmXcCompetition(string initialFilePath)
        {
            InitializeComponent();

            Text = CreateWindowTitle("");

            ctr_panel0.Visible = true;

            ctr_link_last.Visible = false;
            ctr_label_last.Visible = false;

            var last_fsdb = Settings.Default.Last_competition_file;
            if (last_fsdb != null && last_fsdb.Length > 0)
            {
                ctr_link_last.Text = Path.GetFileNameWithoutExtension(last_fsdb);
                if (File.Exists(last_fsdb))
                {
                    ctr_link_last.Visible = true;
                    ctr_label_last.Visible = true;
                }
            }

            _initial_file_path = initialFilePath;
        }


        /// <summary>
        /// Saved bounds and the splitter are restored inside a try block whose errors are ignored,
        /// so a bad setting leaves default layout but does not stop the form from loading.
        /// </summary>
        private void FrmXcCompetition_Load(object sender, EventArgs e)
        {
            SuspendLayout();
            try
            {
                Settings settings = Settings.Default;

                Location = settings.FrmXcCompetition_Location;
                ClientSize = settings.FrmXcCompetition_ClientSize;
                WindowState = settings.FrmXcCompetition_WindowState;

                // The stored splitter distance is used only if it is more than 20 and less than
                // the tasks control height minus 20; with a height of 500, values from 21 to 479
                // are used and any other value keeps the current distance.
                if (settings.FrmXcCompetition_ctr_UcTasks_ctr_main_split_SplitterDistance > 20)
                {
                    if (settings.FrmXcCompetition_ctr_UcTasks_ctr_main_split_SplitterDistance < (ctr_UcTasks.ClientSize.Height - 20))
                    {
                        ctr_UcTasks.ctr_main_split.SplitterDistance = settings.FrmXcCompetition_ctr_UcTasks_ctr_main_split_SplitterDistance;
                    }
                }
            }
            catch
            { }
            ResumeLayout();

            // The grid handler is created before OpenComp runs for the initial path.
            _ph = new ParticipantsDataGridViewHandler(ctr_Participants);

            if (_initial_file_path != null)
            {
                OpenComp(_initial_file_path);
            }
        }

        /// <summary>
        /// Closing is cancelled when Comp_saved is false and the user either picks Cancel or picks
        /// Yes but the save fails.
        /// </summary>
        private void FrmXcCompetition_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!Comp_saved)
            {
                e.Cancel = CancelOrSaveCompetitionDialog();
            }
        }

        /// <summary>
        /// Returns true when the caller must abort. Cancel returns true, Yes returns true only if
        /// TrySaveCompetition fails, and No returns false so the caller goes ahead and the changes
        /// are discarded. The default button is the third one, Cancel.
        /// </summary>
        private bool CancelOrSaveCompetitionDialog()
        {
            bool cancelled = false;
            DialogResult result = MessageBox.Show("Do you want to save the changes?\n\n" +
                    "We now store results in the FSDB as well, so even if you did not change or score tasks," +
                    " we highly recommend you save the changes now.",
                Program.Name(),
                MessageBoxButtons.YesNoCancel,
                MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button3);

            if (result == DialogResult.Cancel)
            {
                cancelled = true;
            }
            else if (result == DialogResult.Yes)
            {
                cancelled = !TrySaveCompetition(true);  // notifyIfBlocked=true: show message before any disk I/O
            }

            return cancelled;
        }

        /// <summary>
        /// Writes the form layout back to settings. Location and client size are stored only in the
        /// Normal state, so closing while maximised keeps the last restored bounds. Any error while
        /// saving is ignored.
        /// </summary>
        private void FrmXcCompetition_FormClosed(object sender, FormClosedEventArgs e)
        {
            Settings settings = Settings.Default;

            try
            {
                settings.FrmXcCompetition_ctr_UcTasks_ctr_main_split_SplitterDistance = ctr_UcTasks.ctr_main_split.SplitterDistance;
                settings.FrmXcCompetition_WindowState = WindowState;

                if (WindowState == FormWindowState.Normal)
                { // save location and size if the state is normal
                    settings.FrmXcCompetition_Location = Location;
                    settings.FrmXcCompetition_ClientSize = ClientSize;
                }
                settings.Save();
            }
            catch
            { }
        }

        private void ctr_file_menu_DropDownOpening(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Sets the menu captions from whether the Fsdb has any categories or team definitions. For
        /// example, with categories but no teams both items mention categories only. When there are
        /// teams but no categories, only the competition caption changes.
        /// </summary>
        private void ctr_results_mi_DropDownOpening(object sender, EventArgs e)
        {
            bool categories = _fsdb.GetCategories().Count > 0;
            bool teams = _fsdb.GetTeamDefinitions().Count > 0;
            if (categories && teams)
            {
                ctr_task_result_mi.Text = "&Task results, including categories...";
                ctr_competition_result_mi.Text = "&Competition results, including categories and teams...";
            }
            else if (categories)
            {
                ctr_task_result_mi.Text = "&Task results, including categories...";
                ctr_competition_result_mi.Text = "&Competition results, including categories...";
            }
            else if (teams)
            {
                ctr_competition_result_mi.Text = "&Competition results, including teams...";
            }
            else
            {
                ctr_task_result_mi.Text = "&Task results...";
                ctr_competition_result_mi.Text = "&Competition results...";
            }
        }

        //----------------------------
        // File menu event handlers
        //----------------------------
        private void ctr_new_competition_Click(object sender, EventArgs e)
        {
            try
            {
                if (!Comp_saved)
                {
                    if (CancelOrSaveCompetitionDialog())
                    {
                        return;
                    }
                }

                // A fresh Fsdb replaces the current one, and each view is re-initialised with it.
                // Task id 0 is passed to the tasks view, the same value other handlers use after
                // changes that do not target one task.
                _fsdb = new Fsdb();
                ctr_UcCompetition.Init(_fsdb);

                _ph.InitParticipantsGridView(_fsdb);
                ctr_UcTasks.Init(_fsdb, 0);

                // Save and Save As are enabled here because the new competition has no file path
                // yet; the first save goes through the Save As dialog.
                Text = CreateWindowTitle("new competition, not saved yet");
                ctr_save_competition.Enabled = true;
                ctr_save_competition_as.Enabled = true;
                SetPanelVisible(this, ctr_panel1, FsTab.TabCompetition);
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        private void ctr_open_competition_Click(object sender, EventArgs e)
        {
            try
            {
                // When Comp_saved is false, the user is offered a save first; Cancel, or a failed
                // save, keeps the current competition open.
                if (!Comp_saved)
                {
                    if (CancelOrSaveCompetitionDialog())
                    {
                        return;
                    }
                }

                // A null path is passed to OpenComp for this menu command, while
                // FrmXcCompetition_Load passes the path given at start-up.
                OpenComp(null);
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        private void ctr_save_competition_Click(object sender, EventArgs e)
        {
            TrySaveCompetition();
        }

        /// <summary>
        /// Returns true only when the Fsdb was written. With no path yet it runs Save As and
        /// reports _fsdb.Xdoc_saved. On the Competition tab, unsaved edits or validation errors
        /// stop the save, and a warning is shown only when notifyIfBlocked is true. An
        /// external-change conflict is passed to HandleSaveConflict, and any other error is shown
        /// and returns false.
        /// </summary>
        private bool TrySaveCompetition(bool notifyIfBlocked = false)
        {
            try
            {
                if (_fsdb.Fsdb_path == null || _fsdb.Fsdb_path.Length == 0)
                {
                    // A null sender tells the Save As handler that the call comes from code, so it
                    // suggests the competition name in the last used folder.
                    ctr_save_competition_as_Click(null, EventArgs.Empty);
                    return _fsdb.Xdoc_saved;
                }

                if (_currentTab == FsTab.TabCompetition)
                {
                    if (ctr_UcCompetition.HasUnsavedChanges() || ctr_UcCompetition.HasValidationErrors())
                    {
                        if (notifyIfBlocked)
                        {
                            MessageBox.Show(
                                "Cannot save: the Competition tab has unsaved changes or validation errors.\n" +
                                "Please fix or discard them before saving.",
                                Program.Name(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        return false;
                    }
                }

                _fsdb.Save();
                // The window title is rebuilt from the competition's "name" attribute after each
                // successful save.
                Text = CreateWindowTitle(_fsdb.GetCompAttributes()["name"]);
                return true;
            }
            catch (Fsdb.FsdbExternalConflictException)
            {
                return HandleSaveConflict();
            }
            catch (Exception ex)
            {
                HandleException(ex);
                return false;
            }
        }

        /// <summary>
        /// Yes writes over the same path with overwrite set, No opens the Save As dialog and
        /// returns whether the document is now saved, and Cancel returns false. The default button
        /// is Cancel, so pressing Enter does not overwrite the file.
        /// </summary>
        private bool HandleSaveConflict()
        {
            string msg =
                "The file was changed by another program since it was last loaded or saved.\n\n" +
                "• Yes    — Overwrite with your version (the other program’s changes will be lost)\n" +
                "• No     — Save under a new name (opens Save As dialog)\n" +
                "• Cancel — Return to GaltaVo without saving";

            var answer = MessageBox.Show(this, msg, "File conflict",
                MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button3);

            if (answer == DialogResult.Yes)
            {
                try
                {
                    _fsdb.SaveAs(_fsdb.Fsdb_path, overwrite: true);
                    Text = CreateWindowTitle(_fsdb.GetCompAttributes()["name"]);
                    return true;
                }
                catch (Exception ex)
                {
                    HandleException(ex);
                    return false;
                }
            }
            else if (answer == DialogResult.No)
            {
                ctr_save_competition_as_Click(null, EventArgs.Empty);
                return _fsdb.Xdoc_saved;
            }

            // Cancel — do nothing
            return false;
        }

        /// <summary>
        /// Blocked without a message while the Competition tab has unsaved edits or validation
        /// errors. Unlike TrySaveCompetition it returns nothing, so callers check _fsdb.Xdoc_saved
        /// afterwards.
        /// </summary>
        private void ctr_save_competition_as_Click(object sender, EventArgs e)
        {
            try
            {
                if (_currentTab == FsTab.TabCompetition)
                {
                    if (ctr_UcCompetition.HasUnsavedChanges() || ctr_UcCompetition.HasValidationErrors())
                    {
                        return;
                    }
                }

                SaveFileDialog dlg = new SaveFileDialog();

                string file_name = Settings.Default.Last_competition_file;
                // When called from code (sender null), the dialog opens in the folder of the last
                // competition file and the file name is cleared. The competition name is then
                // suggested instead of the last file name.
                if (sender == null)
                {
                    if (file_name != "")
                    {
                        dlg.InitialDirectory = Path.GetDirectoryName(file_name);
                    }
                    file_name = "";
                }

                if (file_name == null || file_name.Length == 0)
                {
                    file_name = _fsdb.GetCompAttributes()["name"];
                }
                dlg.FileName = file_name;

                dlg.Filter = "FS database files (*.fsdb)|*.fsdb|All files (*.*)|*.*";
                dlg.FilterIndex = 0;
                dlg.AddExtension = false;

                if (dlg.ShowDialog(this) == DialogResult.Cancel)
                {
                    return;
                }

                string path = dlg.FileName;
                // The extension test ignores case: "Cup.FSDB" is kept as it is, while "Cup"
                // becomes "Cup.fsdb". AddExtension is off so the dialog does not add an extension
                // of its own.
                if (!path.ToLower().EndsWith(".fsdb"))
                {
                    path += ".fsdb";
                }

                _fsdb.SaveAs(path, overwrite: true);
                Text = CreateWindowTitle(_fsdb.GetCompAttributes()["name"]);
                // The saved path becomes the "last competition" remembered in settings, which the
                // constructor uses for the start-panel link.
                Settings.Default.Last_competition_file = path;
                Settings.Default.Save();
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        private void ctr_exit_Click(object sender, EventArgs e)
        {
            Close();
        }

        //----------------------------
        // Task menu event handlers
        //----------------------------
        internal void ctr_new_task_Click(object sender, EventArgs e)
        {
            try
            {
                ShowTaskDlg(TaskDlgAction.New);
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        internal void ctr_edit_task_Click(object sender, EventArgs e)
        {
            try
            {
                ShowTaskDlg(TaskDlgAction.Edit);
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        internal void ctr_delete_task_Click(object sender, EventArgs e)
        {
            try
            {
                // The removal only changes the in-memory Fsdb, as the prompt says; it reaches the
                // file on the next save.
                var result = MessageBox.Show("Remove the selected task and task results?\n\nThis is not permanent until you save the competition.",
                Program.Name(), MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (result != DialogResult.Yes)
                    return;

                ctr_UcTasks.RemoveSelectedTask();
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        //----------------------------
        // Options
        //----------------------------
        private void ctr_options_Click(object sender, EventArgs e)
        {
            try
            {
                FrmOptions frm = new FrmOptions();
                // The map setting is captured before the dialog so Show_task_map_changed is called
                // only when the user actually changed it.
                bool show_task_map = Settings.Default.ShowTaskMap;

                frm.PosititionType = (GeoUtil.PositionType)(Settings.Default.Position_type);
                frm.IgnoreMissingTracklogpointsInsideFirstTurnpoint = Settings.Default.IgnoreMissingTracklogpointsInsideFirstTurnpoint;
                frm.UseTracklogFilter = Settings.Default.UseTracklogFilter;
                frm.UseLegacyLandingDetection = Settings.Default.UseLegacyLandingDetection;
                frm.CreateTimeGraphFile = Settings.Default.CreateTimeGraphFile;
                frm.ShowTaskMap = Settings.Default.ShowTaskMap;
                frm.OutputHtml = Settings.Default.OutputHtml;
                frm.OutputPdf = Settings.Default.OutputPdf;
                frm.OutputExplorer = Settings.Default.OutputOpenExplorer;
                frm.OpenReportFiles = Settings.Default.OpenResultReports;
                
                if (frm.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }

                Settings.Default.Position_type = (byte)(frm.PosititionType);
                Settings.Default.IgnoreMissingTracklogpointsInsideFirstTurnpoint = frm.IgnoreMissingTracklogpointsInsideFirstTurnpoint;
                Settings.Default.UseTracklogFilter = frm.UseTracklogFilter;
                Settings.Default.UseLegacyLandingDetection = frm.UseLegacyLandingDetection;
                Settings.Default.CreateTimeGraphFile = frm.CreateTimeGraphFile;
                Settings.Default.ShowTaskMap = frm.ShowTaskMap;
                Settings.Default.OutputHtml = frm.OutputHtml;
                Settings.Default.OutputPdf = frm.OutputPdf;
                Settings.Default.OutputOpenExplorer = frm.OutputExplorer;
                Settings.Default.OpenResultReports = frm.OpenReportFiles;
                
                Settings.Default.Save();

                if (show_task_map != Settings.Default.ShowTaskMap)
                {
                    ctr_UcTasks.Show_task_map_changed(Settings.Default.ShowTaskMap);
                }

            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }


        //----------------------------
        // Participants menu event-handlers
        //----------------------------
        private void ctr_create_pilotlist_from_tracklogs_Click(object sender, EventArgs e)
        {
            // Adding pilots from tracklogs requires Comp_saved to be true; otherwise the user is
            // told to save and nothing changes.
            if (!Comp_saved)
            {
                MessageBox.Show("Save the competition first.", Program.Name(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            try
            {
                if (MessageBox.Show("Note: only pilots with ID's not already registered will be added.\r\n" +
                        "Filenames must have competition pilot id before last \".\" in the filename.\r\n" +
                        "Name of pilot is expected to be everything in the filename upto the first \".\".Example: \"Oliver Twist.20070620-195101.2164.254.kml\"\r\n" +
                        "Here name=\"Oliver Twist\", competition pilot id is \"254\".",
                               "",
                               MessageBoxButtons.OKCancel,
                               MessageBoxIcon.Information) != DialogResult.OK)
                {
                    return;
                }

                OpenFileDialog dlg = new OpenFileDialog();
                dlg.Filter = "IGC file (*.igc)|*.igc|GpsDump kml (*.kml)|*.kml";
                dlg.Title = "Select a tracklog file (IGC or GpsDump kml format) to import (will be copied to task folder and renamed)";
                dlg.FilterIndex = 0;
                dlg.Multiselect = true;

                if (dlg.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }

                // The id list is read once before the loop, so ids added by earlier files in this
                // same selection are not in it when later files are checked.
                string[] comp_ids = _fsdb.Competition_Participants_Get_ids();

                foreach (string fileName in dlg.FileNames)
                {
                    int index_last_dot = fileName.LastIndexOf(".");
                    int index_compid = fileName.Substring(0, index_last_dot - 1).LastIndexOf(".");

                    string file_comp_id = fileName.Substring(index_compid + 1, index_last_dot - index_compid - 1);

                    // The first dot is searched only after the last directory separator, so dots in
                    // folder names do not cut the pilot name. In the example the name is "Oliver Twist".
                    int index_first_dot = fileName.IndexOf(".", fileName.LastIndexOf(Path.DirectorySeparatorChar) + 1);

                    String file_name = fileName.Substring(0, index_first_dot);
                    // The first-dot prefix still includes the folder, so everything up to the last
                    // directory separator is cut off, leaving only the pilot name.
                    file_name = file_name.Substring(file_name.LastIndexOf(Path.DirectorySeparatorChar) + 1);

                    bool exists_in_pilotlist = false;
                    foreach (string s in comp_ids)
                    {
                        if (s == file_comp_id)
                        {
                            exists_in_pilotlist = true;
                            break;
                        }
                    }

                    int id;
                    // The id is parsed before the existence check but used only when the pilot is
                    // added; existing ids are compared as strings, not as numbers.
                    Util.ParseInt(file_comp_id, out id);
                    if (!exists_in_pilotlist)
                    {
                        // Only the id and name are filled in; the other attributes are passed as
                        // empty strings or null.
                        _fsdb.SetParticipant(id, file_name, null, "", "", "", null, "", "", null, null);
                    }
                }
                // Both views are rebuilt so the new pilots appear in the grid and in task
                // participant lists.
                _ph.InitParticipantsGridView(_fsdb);
                ctr_UcTasks.Init(_fsdb, 0);
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        //----------------------------
        // XC menu event handlers
        //----------------------------
        internal void ctr_score_task_Click(object sender, EventArgs e)
        {
            // Task id 0 is treated the same as no selection.
            if (ctr_UcTasks.SelectedTask == null || ctr_UcTasks.SelectedTask.TaskId == 0)
            {
                MessageBox.Show("Select a task first.", Program.Name(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            int task_id;
            try
            {
                task_id = ctr_UcTasks.SelectedTask.TaskId;

                XmlElement xe_task = _fsdb.XE_FsTask(task_id);

                // Scoring needs an FsScoreFormula child on the task and at least one participant
                // with FsFlightData; each missing part stops here with a message before any work
                // starts.
                if (!(xe_task.SelectSingleNode("FsScoreFormula") is XmlElement))
                {
                    MessageBox.Show("You must select a scoring formula for the task. Open the task and click on 'Scoring Formula'.",
                        Program.Name(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                if (xe_task.SelectNodes("FsParticipants/FsParticipant/FsFlightData").Count == 0)
                {
                    MessageBox.Show("You must check the tracklogs of the pilots in state 'NYP' before scoring the task (press F2).",
                        Program.Name(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }


                try
                {
                    _fsdb.SetXmlDocumentEventHandlers(false); // prevent changed info overwritting scoreparams
                    using (ProgressWorker pw = new ProgressWorker("Scoring task",
                        "Scoring...", ProgressBarStyle.Marquee))
                    {
                        // ScoreTasks runs inside the ProgressWorker for this single task id, with
                        // the marquee bar showing while it works.
                        pw.DoWork += (ProgressWorker sender1, DoWorkEventArgs e1) =>
                        {
                            ScoreTasks(_fsdb, new int[] { task_id }, true, "", true, pw);
                        };

                        DialogResult result = pw.RunAsync(null);
                        // If the user cancels the progress dialog, partial results are removed and
                        // the task is marked dirty so it is seen as needing a new score.
                        if (result == DialogResult.Cancel)
                        {
                            _fsdb.RemoveResultsFromTask(task_id);
                            _fsdb.SetTaskDirty(task_id);
                        }
                    }
                }
                catch (Exception xx)
                {
                    HandleException(xx);
                }
                finally
                {

                    _fsdb.SetXmlDocumentEventHandlers(true);
                    ctr_UcTasks.Init(_fsdb, task_id);

                    // update map if open
                    FrmFsFlight ff = ctr_UcTasks.Fs_flight_frm;
                    if (ff != null)
                    {
                        XmlElement xe_updated_task = _fsdb.XE_FsTask(task_id);
                        if (xe_updated_task != null)
                        {
                            ff.UpdateTask(FsTask.Use(xe_updated_task));
                        }
                    }
                }

                // label show scoring is done

                _previous_status_string = ctr_status_bar_label1.Text;
                SetStatusBarText(string.Format("Task {0} is scored.", task_id.ToString()));

                // A one-shot timer restores the previous status text after 5000 ms; timer_Tick
                // detaches and stops it on the first tick.
                Timer timer = new Timer();
                timer.Interval = 5000;
                timer.Tick += new EventHandler(timer_Tick);
                timer.Start();


                // The saved-status display is updated after scoring, since the scoring run added
                // results to the document.
                SetFsdbSavedStatusInfo();
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        /// <summary>
        /// Does nothing without a selected task or after a No answer. Task_Set_All_NYP changes the
        /// XML, and the task is marked dirty and the view rebuilt with the same task selected.
        /// </summary>
        internal void ctr_set_task_NYP_Click(object sender, EventArgs e)
        {
            if (ctr_UcTasks.SelectedTask == null || ctr_UcTasks.SelectedTask.TaskId == 0)
            {
                return;
            }

            if (MessageBox.Show("Set all participants with evaluated flights to NYP?\n\n" +
                    "ABS, DNF, penalties, bonuses and notes will remain intact.",
                    Program.Name(), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }

            try
            {
                var id = ctr_UcTasks.SelectedTask.TaskId;
                _fsdb.Task_Set_All_NYP(id);
                ctr_UcTasks.SelectedTask.Fs_task.MarkAsDirty();
                ctr_UcTasks.Init(_fsdb, id);
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        internal void ctr_set_task_Reset_Click(object sender, EventArgs e)
        {
            if (ctr_UcTasks.SelectedTask == null || ctr_UcTasks.SelectedTask.TaskId == 0)
            {
                return;
            }

            if (MessageBox.Show("Reset whole task?\n\n" +
                    "All data, including ABS, DNF, penalties, bonuses, and notes will be removed.",
                    Program.Name(), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }

            try
            {
                // A reset deletes the task's whole FsParticipants element and its
                // FsTaskScoreParams if present, which goes further than NYP because ABS, DNF,
                // penalties and notes live under FsParticipants too.
                var id = ctr_UcTasks.SelectedTask.TaskId;

                // remove FsParticipants
                var xe_flightdata = _fsdb.XE_FsParticipants(id);
                xe_flightdata.ParentNode.RemoveChild(xe_flightdata);

                // remove FsTaskScoreParams
                var xe_params = _fsdb.XE_FsTask(id).SelectSingleNode("FsTaskScoreParams") as XmlElement;
                if (xe_params != null)
                {
                    xe_params.ParentNode.RemoveChild(xe_params);
                }

                ctr_UcTasks.SelectedTask.Fs_task.MarkAsDirty();
                ctr_UcTasks.Init(_fsdb, id);
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            // The sender is the timer started in ctr_score_task_Click; removing the handler and
            // stopping it makes each timer fire once.
            Timer t = (Timer)sender;
            t.Tick -= new EventHandler(timer_Tick);
            t.Stop();
            SetStatusBarText(_previous_status_string);
        }

        private void ctr_tasks_mi_DropDownOpening(object sender, EventArgs e)
        {
            // Every task menu item depends on a selected task, apart from New task and Import
            // tasks, which are enabled again afterwards.
            bool task_exists = (ctr_UcTasks.SelectedTask != null);

            foreach (object obj in ctr_tasks_mi.DropDownItems)
            {
                ((ToolStripItem)obj).Enabled = task_exists;
            }
            ctr_new_task.Enabled = true;
            ctr_import_tasks_from_fsdb.Enabled = true;
        }

        private void ctr_copy_pilotlist_from_fsdb_Click(object sender, EventArgs e)
        {

            // Like the tracklog import, copying pilots from another file requires Comp_saved to be
            // true first.
            if (!Comp_saved)
            {
                MessageBox.Show("Save the competition first.", Program.Name(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }


            if (MessageBox.Show("Only pilots whose ID does not yet exist will be added. Existing pilots will remain unchanged.",
                   Program.Name(),
                   MessageBoxButtons.OKCancel,
                   MessageBoxIcon.Information) !=
                   DialogResult.OK)
            {
                return;
            }

            OpenFileDialog dlg = new OpenFileDialog();
            // The dialog starts at the last competition file remembered in settings.
            dlg.FileName = Settings.Default.Last_competition_file;
            dlg.Filter = "FS database files |*.fsdb|All files|*.*";
            dlg.FilterIndex = 0;

            if (dlg.ShowDialog(this) == DialogResult.Cancel)
            {
                return;
            }

            string new_fsdb_path = dlg.FileName;
            try
            {
                // The other Fsdb is opened only to read its participants; it is merged into _fsdb
                // and then dropped without being saved.
                var new_fsdb = Fsdb.Open(new_fsdb_path);
                MergeParticipants(_fsdb, new_fsdb, false);
                new_fsdb = null;
                _ph.InitParticipantsGridView(_fsdb);
                ctr_UcTasks.Init(_fsdb, 0);
            }
            catch (Exception exc)
            {
                HandleException(exc);
            }

        }

        /// <summary>
        /// Returns the ids of the original Fsdb that are missing from new_fsdb or whose "name"
        /// differs there. For example, original ids 1, 2, 3 and new ids 1, 3, with pilot 3 renamed,
        /// gives [2, 3]. Each original id is compared with every new id, and Int32.Parse throws on
        /// an id that is not numeric.
        /// </summary>
        private List<int> FindMissingParticipants(Fsdb original_fsdb, Fsdb new_fsdb)
        {
            List<int> noCommonParticipants = new List<int>();

            string[] original_fsdbIds = original_fsdb.Competition_Participants_Get_ids();
            string[] new_fsdbIds = new_fsdb.Competition_Participants_Get_ids();
            foreach (string iD in original_fsdbIds)
            {
                bool iD_in_new_fsdb = false;
                foreach (string newId in new_fsdbIds)
                {
                    if (newId == iD)
                    {
                        iD_in_new_fsdb = true;
                        break;
                    }
                }
                int new_id = Int32.Parse(iD);
                if (iD_in_new_fsdb)
                {
                    Dictionary<string, string> d = new_fsdb.Competition_Participant_Get_attributes(new_id);
                    if (original_fsdb.Competition_Participant_Get_attributes(new_id)["name"] != d["name"])
                    {
                        noCommonParticipants.Add(new_id);
                    }
                }
                else
                {
                    noCommonParticipants.Add(new_id);
                }
            }
            return noCommonParticipants;
        }


    }
}
