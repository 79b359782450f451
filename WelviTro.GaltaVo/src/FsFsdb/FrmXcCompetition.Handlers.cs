/*
 * Event handlers of the main competition form, plus a routine that merges participants from one
 * Fsdb into another. Most handlers pass the work to ctr_UcCompetition, ctr_UcTasks or _ph, and
 * send any exception to HandleException instead of letting it escape the event. The handlers share
 * the loaded database in _fsdb, the tab being shown in _currentTab, and the TaskStateChanged
 * flags. tabControl_Selecting blocks leaving the competition tab while it has pending edits.
 * tabControl_SelectedIndexChanged then sets up the chosen tab and rebuilds the tasks view when a
 * flag says task data changed. Template import is one of the places that sets such a flag.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;
using WelviTro.FsUiElements;
using WelviTro.FsGeo;
using WelviTro.QuaraVo;
using System.Xml;
using System.Xml.Xsl;
using System.Diagnostics;
using System.Xml.XPath;
using Newtonsoft.Json;

namespace WelviTro.FsFsdb
{
    internal partial class FrmXcCompetition : FrmForm
    {
        /// <summary>
        /// Merges every participant of new_fsdb into original_fsdb. It returns a map keyed by each
        /// participant's id in new_fsdb. Each value holds the participant's id in original_fsdb,
        /// and true when the participant was added or false when an existing one was updated. A
        /// participant matched by CIVL id, or by native id with the same name, counts as existing.
        /// It is only updated, and only gets an entry, when updateExisting is true. Ids in both
        /// files must parse as integers, or Int32.Parse throws.
        /// </summary>
        private Dictionary<Int32, KeyValuePair<Int32, Boolean>> MergeParticipants(Fsdb original_fsdb, Fsdb new_fsdb, bool updateExisting = false)
        {
            Dictionary<Int32, KeyValuePair<Int32, Boolean>> res = new Dictionary<int, KeyValuePair<int, bool>>();
            
            String[] orig_ids = original_fsdb.Competition_Participants_Get_ids();
            Int32[] orig_civl_ids = original_fsdb.Competition_Participants_Get_CIVL_ids();
            // max_id ends as the highest id in the original database, or 0 when it has no
            // participants. Ids for name clashes are counted up from it.
            Int32 this_id = 0;
            Int32 max_id = 0;
            foreach (String o in orig_ids)
            {
                this_id = Int32.Parse(o);
                if (this_id > max_id)
                {
                    max_id = this_id;
                }
            }
            String[] new_ids = new_fsdb.Competition_Participants_Get_ids();
            // Custom attribute names are read once from the incoming file and copied for each
            // participant that gets added or updated.
            String[] new_custom_attributes = new_fsdb.Competition_Participants_Get_CustomAttribute_names();
            Boolean female;
            Boolean existing;
            Int32 existingId;
            Int32 newId;
            bool rename = false;
            bool hasCIVLId;
            Int32 civlId = 0;
            DateTime? birthdate;
            foreach (String n in new_ids)
            {
                // The flags are reset for every incoming participant. civlId is not reset, but it
                // is only read when hasCIVLId is true.
                rename = false;
                existing = false;
                this_id = Int32.Parse(n);
                // newId starts as the incoming id, and only the name-clash branch gives it another
                // value.
                newId = this_id;

                // find participant attributes now present in db
                Dictionary<String, String> participant_attributes = new_fsdb.Competition_Participant_Get_attributes(this_id);

                // check if a CIVL id is specified and the id already exists in the original database
                hasCIVLId = false;
                if (participant_attributes.ContainsKey("CIVLID"))
                {
                    // hasCIVLId takes the result of Util.ParseInt, so a CIVLID value that does not
                    // parse is treated as absent.
                    hasCIVLId = Util.ParseInt(participant_attributes["CIVLID"], out civlId);
                }
                // A CIVL id match wins over a native id match, and a CIVL id of 0 or less never
                // matches. After this branch, this_id holds the id in the original database rather
                // than the incoming one. Later reads from new_fsdb therefore use newId.
                if (hasCIVLId && civlId > 0 && ((IList<Int32>)orig_civl_ids).Contains(civlId))
                {
                    // a participant with the specified CIVL-id already exists in the database, so use that participant
                    this_id = original_fsdb.Competition_Participants_Get_Id_For_CIVL_Id(civlId);
                    existing = true;
                }
                // or check if a participant with the specified native id already exists in the original database
                else if (((IList<String>)orig_ids).Contains(n))
                {
                    // Same native id but a different name means a different pilot. It gets the
                    // next id above every original id that no pilot of the merged file has, and
                    // max_id is pre-incremented so each such pilot gets a distinct id. For example,
                    // with original ids 1, 2 and 7, two clashing pilots become 8 and 9.
                    if (original_fsdb.Competition_Participant_Get_attributes(this_id)["name"] != participant_attributes["name"])
                    {
                        // the already existing participant has a different name
                        do
                        {
                            newId = ++max_id;
                        } while (Array.Exists(new_ids, s => Int32.Parse(s) == newId));
                        rename = true;
                    }
                    else
                    {
                        // otherwise use the already existing participant
                        existing = true;
                    }
                }
                else
                {
                    // a new participant
                    newId = this_id;
                    rename = true;
                }

                // birthdate is reset on every pass so that one pilot's date is not carried over to
                // the next.
                birthdate = null;
                if (participant_attributes.ContainsKey("birthday"))
                {
                    Util.TryParseDate(participant_attributes["birthday"], out birthdate);
                }

                // rename covers both brand-new pilots and name clashes, and SetParticipant creates
                // the record under newId. A missing text attribute becomes an empty string. female
                // is null when absent and true only for the value "1". The nation code is resolved
                // against the Nations setting.
                if (rename)
                {
                    female = participant_attributes.ContainsKey("female") && participant_attributes["female"] == "1";
                    original_fsdb.SetParticipant(
                        newId,
                        participant_attributes.ContainsKey("name") ?
                            participant_attributes["name"] : "",
                        birthdate,
                        participant_attributes.ContainsKey("glider") ?
                            participant_attributes["glider"] : "",
                        participant_attributes.ContainsKey("glider_main_colors") ?
                            participant_attributes["glider_main_colors"] : "",
                        participant_attributes.ContainsKey("fai_licence") ?
                            participant_attributes["fai_licence"] : "",
                        participant_attributes.ContainsKey("female") ? (Boolean?)female : null,
                        CompParticipant.ResolveNationCode(participant_attributes, WelviTro.FsFsdb.Properties.Settings.Default.Nations),
                        participant_attributes.ContainsKey("sponsor") ?
                            participant_attributes["sponsor"] : "",
                        hasCIVLId ? (int?)civlId : null, null);
                    // Custom attribute values are trimmed before storing, and a missing value is
                    // stored as an empty string.
                    foreach (String attName in new_custom_attributes)
                    {
                        String attValue = new_fsdb.Competition_Participant_CustomAttribute_Get(this_id, attName.Trim());
                        original_fsdb.Competition_Participant_Set_attribute(newId, attName, attValue != null ? attValue.Trim() : "");

                    }
                    // The key is the incoming id and the value is the id in the original database,
                    // paired with true.
                    res.Add(this_id, new KeyValuePair<Int32, Boolean>(newId, true));
                }
                else if (existing && updateExisting)
                {
                    // Birthday is always written, so it is cleared when the incoming data leaves
                    // birthdate null. Every other field below is overwritten only when the
                    // incoming file has it.
                    original_fsdb.Competition_Participant_Set_attribute(this_id, "birthday",
                      birthdate == null ? "" : ((DateTime)birthdate).ToString("yyyy-MM-dd"));
                    if (hasCIVLId)
                    {
                        original_fsdb.Competition_Participant_Set_attribute(this_id, "CIVLID", civlId.ToString());
                    }
                    if (participant_attributes.ContainsKey("glider"))
                    {
                        original_fsdb.Competition_Participant_Set_attribute(this_id, "glider", participant_attributes["glider"]);
                    }
                    if (participant_attributes.ContainsKey("glider_main_colors"))
                    {
                        original_fsdb.Competition_Participant_Set_attribute(this_id, "glider_main_colors", participant_attributes["glider_main_colors"]);
                    }
                    if (participant_attributes.ContainsKey("fai_licence"))
                    {
                        original_fsdb.Competition_Participant_Set_attribute(this_id, "fai_licence", participant_attributes["fai_licence"]);
                    }
                    if (participant_attributes.ContainsKey("nat_code_3166_a3"))
                    {
                        original_fsdb.Competition_Participant_Set_attribute(this_id, "nat_code_3166_a3", participant_attributes["nat_code_3166_a3"]);
                    }
                    string code = CompParticipant.ResolveNationCode(participant_attributes, WelviTro.FsFsdb.Properties.Settings.Default.Nations);
                    // The IOC nation code is only written when it resolves to a non-empty code, so
                    // an unresolved nation keeps the stored one.
                    if (!string.IsNullOrEmpty(code))
                    {
                        original_fsdb.Competition_Participant_Set_attribute(this_id, "nat_code_ioc", code);
                    }
                    if (participant_attributes.ContainsKey("sponsor"))
                    {
                        original_fsdb.Competition_Participant_Set_attribute(this_id, "sponsor", participant_attributes["sponsor"]);
                    }
                    foreach (String attName in new_custom_attributes)
                    {
                        // newId is used here because it still holds the incoming id, while this_id
                        // may already be the original id after a CIVL match.
                        String attValue = new_fsdb.Competition_Participant_CustomAttribute_Get(newId, attName);
                        original_fsdb.Competition_Participant_Set_attribute(this_id, attName, attValue != null ? attValue.Trim() : "");

                    }
                    // The key is the incoming id and the value is the matched original id, paired
                    // with false.
                    res.Add(newId, new KeyValuePair<Int32, Boolean>(this_id, false));
                }
            }
            return res;
        }

        internal void ctr_copy_task_Click(object sender, EventArgs e)
        {
            try
            {
                ShowTaskDlg(TaskDlgAction.Copy);
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        private void ctr_participants_mi_DropDownOpening(object sender, EventArgs e)
        {
            // Edit, copy and delete need a selected row that is not the grid's empty row. Report
            // and glider consolidation only need at least one participant.
            ctr_participant_edit.Enabled = ctr_participant_copy.Enabled = ctr_participant_delete.Enabled
                = ctr_Participants.SelectedRows.Count > 0 && !_ph.SelectedEmptyRow;
            ctr_participant_report.Enabled = ctr_consolidate_gliders.Enabled = _ph.NoOfParticiants > 0;
        }

        private void ctr_FsFlight_mi_Click(object sender, EventArgs e)
        {
            try
            {
                // FsFlight.exe is expected next to the running executable. If it cannot be
                // started, Process.Start throws and the error goes to HandleException.
                String ExeDirPath = System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
                System.Diagnostics.Process.Start(ExeDirPath + System.IO.Path.DirectorySeparatorChar + "FsFlight.exe");
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        private void FrmXcCompetition_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void ctr_create_gps_dump_geo_wpt_file_from_fsdb_mi_Click(object sender, EventArgs e)
        {
            try
            {
                SaveFileDialog SaveGpsDumpGeoDialog = new SaveFileDialog();
                SaveGpsDumpGeoDialog.DefaultExt = "GpsDump geo.wpt";
                SaveGpsDumpGeoDialog.Filter = "GpsDump geo wpt file (*.GpsDump geo.wpt)|*.GpsDump geo.wpt";
                SaveGpsDumpGeoDialog.FilterIndex = 0;
                SaveGpsDumpGeoDialog.Title = "Filename of GpsDump geo wpt file";
                if (SaveGpsDumpGeoDialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }

                String gps_dump_filename = SaveGpsDumpGeoDialog.FileName;
                // The file content is built from the list that _fsdb.GetUniqueListOfTpsUsed
                // returns. The tools menu only enables this item when at least one task exists.
                String gps_dump_file_content = GeoUtil.CreateGpsDumpGeoFileContent(_fsdb.GetUniqueListOfTpsUsed());

                // ASCII encoding replaces every non-ASCII character with '?', and WriteAllText
                // overwrites any existing file of that name.
                File.WriteAllText(gps_dump_filename, gps_dump_file_content, Encoding.ASCII);
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        private void ctr_fs_help_on_the_web_mi_Click(object sender, EventArgs e)
        {
            // Opens the help site through the shell, so it shows in the default browser. This
            // handler has no try block.
            System.Diagnostics.Process.Start("http://help.sportsbody.example");
        }

        private void ctr_check_nyp_tracklogs2_mi_Click(object sender, EventArgs e)
        {
            try
            {
                // Errors from the tracklog check are reported through HandleException rather than
                // escaping the menu event.
                ctr_UcTasks.CheckTracklogs(false);
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        internal void SetStatusBarText(String text)
        {
            this.ctr_status_bar_label1.Text = text;
        }

        private void ctr_link_last_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Reopens the path stored as the last competition file in the user settings.
            OpenComp(Properties.Settings.Default.Last_competition_file);
        }

        private void ctr_link_new_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ctr_new_competition_Click(sender, e);
        }

        private void ctr_link_open_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // OpenComp is given null instead of a stored path.
            OpenComp(null);
        }

        private void ctr_close_Click(object sender, EventArgs e)
        {
            // Pending edits on the competition tab are checked first. Only then is the user asked
            // about unsaved database changes, and a true result from CancelOrSaveCompetitionDialog
            // aborts the close.
            if (_currentTab == FsTab.TabCompetition)
            {
                if (ctr_UcCompetition.HasUnsavedChanges() || ctr_UcCompetition.HasValidationErrors())
                    return;
            }
            if (!Comp_saved && CancelOrSaveCompetitionDialog())
                return;
            // Closing only drops the reference to the database and disables the close command.
            _fsdb = null;
            ctr_close.Enabled = false;
        }

        private void getSupportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the default mail client with a prefilled subject line.
            System.Diagnostics.Process.Start(new ProcessStartInfo("mailto:support@vendor.example?subject=FS support request"));
        }

        private void aboutFSToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AboutGaltaVo dialog = new AboutGaltaVo();
            // The about dialog is shown modally over this form.
            dialog.ShowDialog(this);
        }

        private void pictureBox2_Click(object sender, EventArgs e)
        {
            // The picture boxes and the website menu items open their pages through the shell in
            // the default browser.
            System.Diagnostics.Process.Start(new ProcessStartInfo("https://www.vendor.example/"));
        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start(new ProcessStartInfo("https://www.sportsbody.example/commission"));
        }

        private void norbeTraWebsiteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start(new ProcessStartInfo("https://www.sportsbody.example/commission"));
        }

        private void contactNORBETRACompetitionCoordinatorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the default mail client addressed to the competition contact.
            System.Diagnostics.Process.Start(new ProcessStartInfo("mailto:comps@sportsbody.example"));
        }

        internal void ctr_import_tasks_from_fsdb_Click(object sender, EventArgs e)
        {
            // Task import from another database is passed to ImportTasksFromAnotherFsdb.
            ImportTasksFromAnotherFsdb();
        }



        private void ctr_consolidate_gliders_Click(object sender, EventArgs e)
        {
            try
            {
                // The dialog edits a copy, so cancelling leaves _fsdb untouched.
                Fsdb fsdbCopy = Fsdb.Copy(_fsdb);
                FrmGliderNames glidersNamesDialog = new FrmGliderNames(ref fsdbCopy);
                if (glidersNamesDialog.ShowDialog(this) != DialogResult.OK)
                    return;
                _fsdb = fsdbCopy;
                // The change handler is attached to the new object, so its change notifications
                // reach this form.
                _fsdb.Fsdb_changed += _fsdb_Fsdb_changed;
                // Both views are bound again to the new object, because they were set up with the
                // old one.
                ctr_UcCompetition.Init(_fsdb);
                ctr_UcTasks.Init(_fsdb, 0);
                // The saved status and the participant grid are refreshed only when the copy
                // reports unsaved changes.
                if (!_fsdb.Xdoc_saved)
                {
                    SetFsdbSavedStatusInfo();
                    _ph.InitParticipantsGridView(_fsdb);
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Indices 0, 1 and 2 are the competition, participants and tasks tabs. Each case sets
            // up its view on first use, enables only its own menu and sets the status bar text.
            switch (tabControl.SelectedIndex)
            {
                case 0:
                    if (ctr_UcCompetition.NotInit)
                    {
                        ctr_UcCompetition.Init(_fsdb);
                    }
                    ctr_UcCompetition.Focus();

                    competitionToolStripMenuItem.Enabled = true;

                    ctr_participants_mi.Enabled = false;
                    ctr_tasks_mi.Enabled = false;
                    ctr_results_mi.Enabled = false;

                    SetStatusBarText("");

                    break;
                case 1:
                    if (_ph.NotInit)
                    {
                        _ph.InitParticipantsGridView(_fsdb);
                    }
                    ctr_Participants.Focus();

                    competitionToolStripMenuItem.Enabled = false;

                    ctr_participants_mi.Enabled = true;
                    ctr_tasks_mi.Enabled = false;
                    ctr_results_mi.Enabled = false;

                    SetStatusBarText(String.Format(_ph.StatusBarText));
                    break;
                case 2:
                    // The tasks view is rebuilt when it was never set up, when its participants
                    // are out of date, or when either TaskStateChanged flag is set. The flags are
                    // then cleared so the next visit only refreshes the selected task.
                    if (ctr_UcTasks.NotInit || !ctr_UcTasks.Participants_uptodate || ctr_UcCompetition.TaskStateChanged || _ph.TaskStateChanged)
                    {
                        ctr_UcTasks.Init(_fsdb, 0);
                        ctr_UcCompetition.TaskStateChanged = false;
                        _ph.TaskStateChanged = false;
                    }
                    else
                    {
                        ctr_UcTasks.RefreshSelectedTask();
                    }
                    if (!ctr_UcTasks.ContainsFocus)
                    {
                        ctr_UcTasks.Focus();
                    }

                    SetReportMenuLabels();

                    competitionToolStripMenuItem.Enabled = false;

                    ctr_participants_mi.Enabled = false;
                    ctr_tasks_mi.Enabled = true;
                    ctr_results_mi.Enabled = true;

                    SetStatusBarText(ctr_UcTasks.StatusBarText);

                    break;
            }

            // The cast relies on the FsTab values following the tab order. tabControl_Selecting
            // and ctr_close_Click read _currentTab to know which tab is shown.
            _currentTab = (FsTab)tabControl.SelectedIndex;
        }

        private void ctr_participant_add_Click(object sender, EventArgs e)
        {
            _ph.New_mi_Click(sender, e);
        }

        private void ctr_participant_edit_Click(object sender, EventArgs e)
        {
            _ph.Edit_mi_Click(sender, e);
        }

        private void ctr_participant_copy_Click(object sender, EventArgs e)
        {
            _ph.Copy_mi_Click(sender, e);
        }

        private void ctr_participant_delete_Click(object sender, EventArgs e)
        {
            _ph.Delete_mi_Click(sender, e);
        }

        private void ctr_participant_import_from_excel_Click(object sender, EventArgs e)
        {
            // The Excel workflow ends by closing this form, so the competition must be saved first
            // or its changes would be lost.
            if (!Comp_saved)
            {
                MessageBox.Show("Save the competition first.", Program.Name(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (MessageBox.Show(

                      "This will launch Excel with the template file, and exit from GaltaVo.\n\n" +
                      "Follow the instructions you see in Excel to complete the participant import, " +
                          "then re-open the competition in GaltaVo.\n\n" +
                      "Warning: This will overwrite any existing participants and task results from the current competition.\n\n" +
                      "Proceed?",
                  Program.Name(),
                  MessageBoxButtons.YesNo,
                  MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // Opens templates\Participants.xlt from the competition file's folder with its
                // associated program, then closes this form.
                System.Diagnostics.Process.Start(System.IO.Path.Combine(
                      System.IO.Path.Combine(System.IO.Path.GetDirectoryName(_fsdb.Fsdb_path), "templates"),
                      "Participants.xlt"));
                this.Close();
            }
        }

        private void ctr_tools_mi_DropDownOpening(object sender, EventArgs e)
        {
            // The GPS dump item needs a loaded competition with at least one task. The && test
            // stops GetTaskIds from being called on a null _fsdb.
            ctr_create_gps_dump_geo_wpt_file_from_fsdb_mi.Enabled = _fsdb != null && _fsdb.GetTaskIds().Length != 0;
            ctr_reports_xsl.Enabled = _fsdb != null;
        }

        private void tabControl_Selecting(object sender, TabControlCancelEventArgs e)
        {
            if (_currentTab == FsTab.TabCompetition)
            {
                if (e.TabPage != tabPageCompetition)
                {
                    // Leaving the competition tab is cancelled while its control has unsaved
                    // changes or validation errors. Selecting the competition tab itself is never
                    // blocked here.
                    e.Cancel = ctr_UcCompetition.HasUnsavedChanges() || ctr_UcCompetition.HasValidationErrors();
                }
            }
        }

        private void exportTemplateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            String path = "";
            // The dialog starts in the folder of the last competition file when the settings hold
            // one.
            if (WelviTro.FsFsdb.Properties.Settings.Default.Last_competition_file != null
                    && WelviTro.FsFsdb.Properties.Settings.Default.Last_competition_file.Length > 0)
            {
                path = WelviTro.FsFsdb.Properties.Settings.Default.Last_competition_file;
            }
            SaveFileDialog dialog = new SaveFileDialog()
            {
                Filter = "FS competition template files|*.fsct|All files|*.*",
                FilterIndex = 0,
                AddExtension = true,
                InitialDirectory = Path.GetDirectoryName(path)
            };
            if (dialog.ShowDialog(this) == DialogResult.Cancel)
            {
                return;
            }
            String filePath = dialog.FileName;
            // The template taken from the current database is written as indented JSON, replacing
            // any file already at that path.
            CompTemplate template = _fsdb.GetCompTemplate();
            String jsonString = JsonConvert.SerializeObject(template, Newtonsoft.Json.Formatting.Indented);
            File.WriteAllText(filePath, jsonString);
            String name = Path.GetFileName(filePath);
            MessageBox.Show("Success!\n\nThe template " + name + " has been created.", Program.Name());
        }

        private void importTemplateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            String path = "";
            if (WelviTro.FsFsdb.Properties.Settings.Default.Last_competition_file != null
                    && WelviTro.FsFsdb.Properties.Settings.Default.Last_competition_file.Length > 0)
            {
                path = WelviTro.FsFsdb.Properties.Settings.Default.Last_competition_file;
            }
            OpenFileDialog dialog = new OpenFileDialog()
            {
                Filter = "FS competition template files|*.fsct|All files|*.*",
                FilterIndex = 0,
                InitialDirectory = Path.GetDirectoryName(path)
            };
            if (dialog.ShowDialog(this) == DialogResult.Cancel)
            {
                return;
            }
            String filePath = dialog.FileName;
            String name = Path.GetFileName(filePath);
            if (MessageBox.Show("Importing " + name + " will overwrite the existing settings.\n\nContinue?", Program.Name(), MessageBoxButtons.YesNo) == DialogResult.No)
            {
                return;
            }
            // The categories and team definitions are read before the template is applied, so they
            // can be compared with the values read afterwards.
            SortedDictionary<String, CompCategory> oldCategories = _fsdb.GetCategories();
            SortedDictionary<String, CompTeamDefinition> oldTeamDefinitions = _fsdb.GetTeamDefinitions();
            Boolean existingResultsInvalidated = false;
            CompTemplate template = JsonConvert.DeserializeObject<CompTemplate>(File.ReadAllText(filePath));
            // A false result leaves only the failure message shown below.
            if (_fsdb.PutCompTemplate(template))
            {
                SortedDictionary<String, CompCategory> newCategories = _fsdb.GetCategories();
                SortedDictionary<String, CompTeamDefinition> newTeamDefinitions = _fsdb.GetTeamDefinitions();
                Boolean categoriesChanged = CategoriesChanged(oldCategories, newCategories);
                Boolean teamDefinitionsChanged = TeamDefsChanged(oldTeamDefinitions, newTeamDefinitions);
                // A change to categories or team definitions clears the competition results and
                // each task's results, and marks every task dirty. Setting TaskStateChanged makes
                // the next visit to the tasks tab rebuild it.
                if (categoriesChanged || teamDefinitionsChanged)
                {
                    _fsdb.RemoveAllCompetitionResults();
                    Int32[] taskIds = _fsdb.GetTaskIds();
                    for (int i = 0; i < taskIds.Length; ++i)
                    {
                        _fsdb.RemoveResultsFromTask(taskIds[i]);
                        _fsdb.SetTaskDirty(taskIds[i]);
                    }
                    ctr_UcCompetition.TaskStateChanged = true;
                    existingResultsInvalidated = true;
                }
                // The competition view is rebuilt after every accepted template, whether or not
                // results were cleared.
                ctr_UcCompetition.InitUI();
                if (existingResultsInvalidated)
                {
                    MessageBox.Show("Success!\n\nThe template " + name + " has been applied to this competition.\n\nDue to the changes to the categories or team definitions, you must re-score all the tasks.", Program.Name(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    MessageBox.Show("Success!\n\nThe template " + name + " has been applied to this competition.", Program.Name(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            else
            {
                MessageBox.Show("Failure!\n\nThe template " + name + " if too old for this version of GaltaVo.\n\nUse a more recent template, or configure the competition manually.", Program.Name(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Returns true when the counts differ. Otherwise every old key must exist in the new set
        /// with an equal ToString text, and equal counts with all old keys present means the key
        /// sets are the same. For example, old {A, B} against new {A, C} has equal counts, but B is
        /// missing, so the result is true. Only differences that show in ToString count.
        /// </summary>
        private Boolean CategoriesChanged(SortedDictionary<string, CompCategory> oldCats, SortedDictionary<string, CompCategory> newCats)
        {
            if (oldCats.Count != newCats.Count)
            {
                return true;
            }
            foreach (String key in oldCats.Keys)
            {
                if (!newCats.ContainsKey(key))
                {
                    return true;
                }
                if (!oldCats[key].ToString().Equals(newCats[key].ToString()))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Applies the same rule as CategoriesChanged to team definitions: the counts must match,
        /// and each key must be present with an equal ToString text.
        /// </summary>
        private Boolean TeamDefsChanged(SortedDictionary<string, CompTeamDefinition> oldDefs, SortedDictionary<string, CompTeamDefinition> newDefs)
        {
            if (oldDefs.Count != newDefs.Count)
            {
                return true;
            }
            foreach (String key in oldDefs.Keys)
            {
                if (!newDefs.ContainsKey(key))
                {
                    return true;
                }
                if (!oldDefs[key].ToString().Equals(newDefs[key].ToString()))
                {
                    return true;
                }
            }
            return false;
        }

        protected override void Dispose(bool disposing)
        {
            // The designer's components are disposed only on an explicit dispose, and base.Dispose
            // runs in both cases.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
