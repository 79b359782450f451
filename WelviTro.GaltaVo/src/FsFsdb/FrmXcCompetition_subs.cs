/*
 * Loads a competition database into the form, keeps the window title in step with unsaved changes,
 * creates or edits tasks through a task dialog, and scores tasks. OpenComp replaces the shared
 * _fsdb field, runs checkScoringFormula (which can prompt about unknown formulas and strip formula
 * elements), and only then initialises the child controls from it. ShowTaskDlg reads a task's XML
 * parts, hands them to FrmTask and writes the returned elements back, resetting pilots to NYP when
 * definition, state or formula change. ScoreTasks chooses which tasks to score and calls
 * ScoreTask, which runs AutomateStoppedTask before scoring a clone of the task element.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Drawing.Printing;
using WelviTro.QuaraVo;
using WelviTro.FsUiElements;
using WelviTro.FsFlight;
using WelviTro.IfSfInterface;
using WelviTro.QuaraVo.Progress;
using WelviTro.FsFsdb;
using WelviTro.GaltaVo;
using Newtonsoft.Json;


namespace WelviTro.FsFsdb
{
	/// <summary>
	/// Secondary form of FrmXcCompetition: Subs
	/// </summary>
    partial class FrmXcCompetition: WelviTro.FsUiElements.FrmForm
    {
        /// <summary>
        /// true if Competion is saved
        /// </summary>
        public bool Comp_saved
        {
            // With no database loaded there is nothing to lose, so the form counts as saved.
            get { return _fsdb == null ? true : _fsdb.Xdoc_saved; }
        }

        // Appends a '*' to the title if the competition has unsaved changes (_fsdb.Xdoc_saved == false)
        // This method can be used to adjust the window title on various places in code if needed to notify user.
        internal void SetFsdbSavedStatusInfo()
        {
            // The EndsWith check keeps repeated change events from stacking stars; nothing here
            // removes the star, so clearing it is left to code that resets Text.
            if (!Comp_saved && !this.Text.EndsWith(" *"))
            {
                this.Text = this.Text + " *";
            }
        }

		/// <summary>
		/// Open result XML document based on file path.  If file_path is null, open
		/// a file dialog to locate file.
		/// </summary>
		private bool OpenComp(string file_path)
		{
            // A null path means the user picks the file; the dialog opens on the last used
            // competition file when one is stored in settings.
            if (file_path == null)
            {
                OpenFileDialog ofd = new OpenFileDialog();
                if (Properties.Settings.Default.Last_competition_file != null &&
                    Properties.Settings.Default.Last_competition_file.Length > 0)
                {
                    ofd.FileName = Path.GetFileName(Properties.Settings.Default.Last_competition_file);
                    ofd.InitialDirectory = Path.GetDirectoryName(Properties.Settings.Default.Last_competition_file);
                }
                ofd.Filter = "FS database files (*.fsdb)|*.fsdb|All files (*.*)|*.*";
                ofd.FilterIndex = 0;
                if (ofd.ShowDialog(this) == DialogResult.Cancel)
                {
                    return false;
                }
                file_path = ofd.FileName;
            }

            // The current database is kept so it can be restored if the formula check below is
            // cancelled.
            Fsdb previous_fsdb = _fsdb;
            _fsdb = Fsdb.Open(file_path);
            // The handler is attached before the formula check, so the cancel path must detach it
            // again to avoid leaving a dead database wired to the title.
            _fsdb.Fsdb_changed += _fsdb_Fsdb_changed;

            // The close control is hidden once a competition is loaded through this path.
            ctr_close.Enabled = false;
            ctr_close.Visible = false;

            // A formula mismatch the user cancels drops the opened database, and the competition
            // shown before stays current.
            if (checkScoringFormula() == false)
            {
                _fsdb.Fsdb_changed -= _fsdb_Fsdb_changed;
                _fsdb = previous_fsdb;
                return false;
            }
            
            // The UI is initialised only after the formula check, so it never shows a database the
            // user declined.
            SetReportMenuLabels();
            _ph.NotInit = false;

            ctr_UcTasks.NotInit = false;
            ctr_UcCompetition.Init(_fsdb);
            ctr_UcTasks.Init(_fsdb, 0);
            _ph.InitParticipantsGridView(_fsdb);
            ctr_save_competition.Enabled = true;
            ctr_save_competition_as.Enabled = true;
            GetDefaultReportTemplates(true);

            // The title is rebuilt from the competition name, then gets a star if the load already
            // left unsaved changes, for example formula elements removed by checkScoringFormula.
            Text = CreateWindowTitle(_fsdb.GetCompAttributes()["name"]);
            SetFsdbSavedStatusInfo();

            // Opening a competition clears the remembered results file so the two settings don't
            // point at different competitions.
            Properties.Settings.Default.Last_competition_file = _fsdb.Fsdb_path;
            Properties.Settings.Default.Last_results_file = null;
            Properties.Settings.Default.Save();

            // A competition with tasks opens on the tasks tab; an empty one opens on the
            // competition tab so the user can set it up first.
            if (_fsdb.GetTaskIds().Length != 0)
            {
                SetPanelVisible(this, ctr_panel1, FsTab.TabTasks);
            }
            else
            {
                SetPanelVisible(this, ctr_panel1, FsTab.TabCompetition);
            }

            return true;
        }
        
        private void SetReportMenuLabels()
        {
            // The filter menu items are relabelled to talk about categories only when the
            // competition's categories attribute is exactly "score"; any other value or a missing
            // attribute gives the generic filter wording.
            if (_fsdb.GetCompAttributes().ContainsKey("categories")
                && _fsdb.GetCompAttributes()["categories"].Equals("score"))
            {
                ctr_task_result_with_filter_mi.Text = "T&ask results for category...";
                ctr_competition_result_with_filter_mi.Text = "C&ompetition results for category...";
            }
            else
            {
                ctr_task_result_with_filter_mi.Text = "T&ask results with filter...";
                ctr_competition_result_with_filter_mi.Text = "C&ompetition results with filter...";
            }
        }

        private bool checkScoringFormula()
        {
            // taskFound starts true so that, when no task formula fails, the removal step still
            // runs after the loop.
            bool competitionFound = false;
            bool taskFound = true;
            bool finalResult = true;
            bool noException;

            string formulaXPath = "Fs/FsCompetition/FsScoreFormula";
            string formulaId = null;

            XmlElement formulaElement = _fsdb.Xdoc.SelectSingleNode(formulaXPath) as XmlElement;

            // With no competition-level formula the check passes and task formulas are not
            // examined.
            if (formulaElement != null)
            {
                formulaId = formulaElement.GetAttribute("id");

                try
                {
                    // Only whether the factory throws matters; the returned formula object is
                    // discarded.
                    ScoringFormulaFactory.GetSf(formulaId, formulaElement, false, false, false, false, 0, true);
                    noException = true;
                }
                catch (Exception)
                {
                    // The task formulas are checked only after the user accepts a mismatch on the
                    // competition formula; if the competition formula loads, competitionFound
                    // stays false and the method returns true at once.
                    competitionFound = resolveCompetitionScoringFormulaMismatch(formulaId);
                    noException = competitionFound;
                }
            }
            else
            {
                competitionFound = false;
                noException = true;
            }

            if (competitionFound)
            {
                int[] task_ids = _fsdb.GetTaskIds();
                List<int> task_ids_to_remove = new List<int>();

                foreach (int task_id in task_ids)
                {
                    XmlElement task_xe_formula = _fsdb.XE_FsTask(task_id).SelectSingleNode("FsScoreFormula") as XmlElement;
                    if (task_xe_formula != null)
                    {
                        formulaId = task_xe_formula.GetAttribute("id");
                        
                        try
                        {
                            ScoringFormulaFactory.GetSf(formulaId, task_xe_formula, false, false, false, false, 0, true);
                        }
                        catch (Exception)
                        {
                            // OK queues the task's formula for removal; Cancel makes the whole
                            // check fail and stops asking about further tasks.
                            taskFound = resolveTaskScoringFormulaMismatch(task_id, formulaId);
                            if (taskFound)
                            {
                                task_ids_to_remove.Add(task_id);
                            }
                            else
                            {
                                finalResult = false;
                                break;
                            }
                        }
                    }
                }

                // After a break taskFound is false, so nothing is removed when the user cancels
                // partway; otherwise every queued task formula and the competition formula are
                // deleted from the document.
                if (taskFound)
                {
                    RemoveFsScoreFormulaFromTasks(task_ids_to_remove);
                    RemoveFsScoreFormulaFromCompetition();
                }
            }

            // Example: competition formula unknown, user clicks OK, one task formula unknown, user
            // clicks Cancel: noException is true but finalResult is false, so OpenComp rolls back.
            return finalResult && noException;
        }

        /// <summary>
        /// Only tasks still having an FsScoreFormula child are touched; missing elements are
        /// skipped silently.
        /// </summary>
        private void RemoveFsScoreFormulaFromTasks(List<int> task_ids_to_remove)
        {
            foreach (int task_id in task_ids_to_remove)
            {
                XmlElement task_xe_formula = _fsdb.XE_FsTask(task_id).SelectSingleNode("FsScoreFormula") as XmlElement;
                if (task_xe_formula != null)
                {
                    task_xe_formula.ParentNode.RemoveChild(task_xe_formula);
                }
            }
        }

        private void RemoveFsScoreFormulaFromCompetition()
        {
            string formulaXPath = "Fs/FsCompetition/FsScoreFormula";
            
            XmlElement formulaElement = _fsdb.Xdoc.SelectSingleNode(formulaXPath) as XmlElement;
            if (formulaElement != null)
            {
                formulaElement.ParentNode.RemoveChild(formulaElement);
            }
        }

        /// <summary>
        /// Returns true when the user chooses to continue loading despite the unknown competition
        /// formula.
        /// </summary>
        private bool resolveCompetitionScoringFormulaMismatch(string formula_id)
        {
            string message = "The competition " + _fsdb.GetCompAttributes()["name"] + " uses the scoring formula " + formula_id + ". ";
            message += "This formula cannot be found by GaltaVo " + Program.Version() + ".\n\nClick OK to pick the desired formula on the next screen, or click Cancel to abort loading this competition.\n\nTo install older formula versions, go to http://fs.example to download and install the FS Legacy Formula Pack.";

            return MessageBox.Show(message, Program.Name(), MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.OK;
        }

        private bool resolveTaskScoringFormulaMismatch(int task_id, string formula_id)
        {
            // Same prompt as for the competition, but naming the task id whose formula could not
            // be created.
            string message = "Task + " + task_id.ToString() + " of the competition " + _fsdb.GetCompAttributes()["name"] + " uses the scoring formula " + formula_id + ". ";
            message += "This formula cannot be found by GaltaVo " + Program.Version() + ".\n\nClick OK to pick the desired formula on the next screen, or click Cancel to abort loading this competition.\n\nTo install older formula versions, go to http://fs.example to download and install the FS Legacy Formula Pack.";

            return MessageBox.Show(message, Program.Name(), MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.OK;
        }

        /// <summary>
        /// Fires on any database change and only ever adds the unsaved marker to the title.
        /// </summary>
        private void _fsdb_Fsdb_changed(object sender, EventArgs e)
        {
            SetFsdbSavedStatusInfo();
        }
		
		/// <summary>
		/// Create a window title
		/// </summary>
        private static string CreateWindowTitle(string text)
        {
			// An empty or null name yields just program name and version.
			if(text == null || text.Length == 0)
			{
				return Program.Name() + " " + Program.Version();
			}
			// Long names keep the first two and last 65 characters around "...": an 80-character
			// name becomes 2 + 3 + 65 = 70 characters.
			return Program.Name() + " " + Program.Version() + " - "
				+ (text.Length > 65
				? text.Substring(0,2) + "..." + text.Substring(text.Length - 65)
				: text);
        }

		/// <summary>
		/// Invite user to enter task params.  If successful, create or update
		/// task xml element.  Create new track directory if necessary.
		/// </summary>
		/// <param name="tda">Create a new task, or modify or copy the selected task</param>
		private void ShowTaskDlg(TaskDlgAction tda)
		{
			// New creates a task from the competition's formula and fresh definition and state
			// elements; Edit and Copy read them from the selected task, and Copy then resets
			// task_id to 0 so the result is added as a new task.
			XmlNodeList xnl = null;
			string xp = null;
			string track_dir = null;
			Time open_dt = null;
			string task_name = null;
			Time task_date = null;
			int task_id = 0;
			string task_dlg_name = "";
			string waypoints_file_name = "";
			XmlElement xe_score_formula = null;
			XmlElement xe_task_defs = null;
			XmlElement xe_task_state = null;
            WelviTro.FsFlight.FrmFsFlight frm_fs_flight = ctr_UcTasks.Fs_flight_frm;
			XmlElement xe_task = null;
			XmlElement xe_competition =
                _fsdb.Xdoc.SelectSingleNode("//FsCompetition") as XmlElement;

			// An unparsable or out-of-range UTC offset falls back to 0 so the default task date is
			// still built.
			string utc_offset_str = xe_competition.GetAttribute("utc_offset");
			double utc_offset_dbl = 0;
			Util.ParseDouble(utc_offset_str, out utc_offset_dbl);
			if (!UtcOffsets.IsValid(utc_offset_dbl))
			{
				utc_offset_dbl = 0;
			}

			string discipline = xe_competition.GetAttribute("discipline");
			// A missing or empty discipline is treated as paragliding here.
			bool is_pg = (discipline == null || discipline.Length == 0) ? true : discipline.Equals("pg");

            string sanctioning_str = xe_competition.GetAttribute("fai_sanctioning");
            // A missing or non-numeric sanctioning value leaves sanctioning at 0.
            Int32.TryParse(sanctioning_str, out int sanctioning);

            if (tda == TaskDlgAction.New)
			{
				task_id = 0;
				task_dlg_name = "";
				waypoints_file_name = xe_competition.GetAttribute("waypoints_file");
				// Default date is today's local midnight, built by subtracting the time of day
				// from now.
				task_date = new Time(
					System.DateTime.Now - System.DateTime.Now.TimeOfDay,
					utc_offset_dbl);
				// A new task takes the competition's formula, or failing that the formula of the
				// first task found; with neither the dialog cannot be shown.
				xe_score_formula = xe_competition.SelectSingleNode("FsScoreFormula") as XmlElement;
				if(xe_score_formula == null)
				{
					xe_score_formula = xe_competition.SelectSingleNode("FsTasks/FsTask/FsScoreFormula") as XmlElement;
				}

				if(xe_score_formula == null)
				{
					throw new ApplicationException("Missing scoring formula for the" +
						" competition. Please edit competition details and" +
						" set scoring formula.");
				}
				// Empty definition and state elements are created in the same document so they can
				// later be appended to a task.
				xe_task_defs = xe_competition.OwnerDocument.CreateElement("FsTaskDefinition");
				xe_task_state = xe_competition.OwnerDocument.CreateElement("FsTaskState");
			}
			else
			{
				// Get xml element of brief task record
				if (ctr_UcTasks.ctr_task_list.SelectedIndex < 0)
				{
					// The action name is lowered into the message, for example "Select a task to
					// edit".
					throw new ApplicationException("Select a task to " + tda.ToString().ToLower());
				}
				task_id = ctr_UcTasks.SelectedTask.TaskId;
				// The XPath matches the task by its id attribute; duplicates or absence are
				// reported as errors before any editing.
				xp = @"FsTasks/FsTask[@id='" + task_id + @"']";
				xnl = xe_competition.SelectNodes(xp);
				if (xnl.Count > 1)
				{
					throw new ApplicationException(
						string.Format(@"Found more than one FsTask element in the fsdb file with id='{0}'." + "\r\n" +
							@"You can fix this by opening the fsdb file in a text editor and change the duplicate id.", task_id));
				}
				else if (xnl.Count == 0)
				{
					throw new ApplicationException(
						string.Format(@"Task with id='{0}' not found in fsdb. Something weird here. Shoot a programmer...", task_id));
				}
				xe_task = xnl[0] as XmlElement;
				// Clearing task_id here sends the confirmed dialog into the new-task branch, while
				// the dialog still starts from the selected task's elements.
				if (tda == TaskDlgAction.Copy)
				{
					task_id = 0;
				}

				// extract the task dlg name
				task_dlg_name = xe_task.GetAttribute("name");
				// A task without its own waypoints file inherits the competition's.
				waypoints_file_name = xe_task.GetAttribute("waypoints_file");
				if(waypoints_file_name == null || waypoints_file_name.Length == 0)
				{
					waypoints_file_name = xe_competition.GetAttribute("waypoints_file");
				}

				// Get score formula elements
				xp = @"FsScoreFormula";
				// Each of formula, definition and state must occur at most once under the task; a
				// missing one is replaced by a new empty element that is not yet attached.
				xnl = xe_task.SelectNodes(xp);
				if (xnl.Count > 1)
				{
					throw new ApplicationException(
						string.Format(@"Found more than one FsScoreFormula element under the FsTask element with id='{0}'." + "\r\n" +
							@"You can fix this by opening the fsdb file in a text editor and remove all but one.", task_id));
				}
				else if (xnl.Count == 0)
				{
					xe_score_formula = xe_task.OwnerDocument.CreateElement("FsScoreFormula");
				}
				else
				{
					xe_score_formula = xnl[0] as XmlElement;
				}

				// Get task def elements
				xp = @"FsTaskDefinition";
				xnl = xe_task.SelectNodes(xp);
				if (xnl.Count > 1)
				{
					throw new ApplicationException(
						string.Format(@"Found more than one FsTaskDefinition element under the FsTask element with id='{0}'." + "\r\n" +
							@"You can fix this by opening the fsdb file in a text editor and remove all but one.", task_id));
				}
				else if (xnl.Count == 0)
				{
					xe_task_defs = xe_task.OwnerDocument.CreateElement("FsTaskDefinition");
				}
				else
				{
					xe_task_defs = xnl[0] as XmlElement;
				}

				// Get task status elements
				xp = @"FsTaskState";
				xnl = xe_task.SelectNodes(xp);
				if (xnl.Count > 1)
				{
					throw new ApplicationException(
						string.Format(@"Found more than one FsTaskState element under the FsTask element with id='{0}'." + "\r\n" +
							@"You can fix this by opening the fsdb file in a text editor and remove all but one.", task_id));
				}
				else if (xnl.Count == 0)
				{
					xe_task_state = xe_task.OwnerDocument.CreateElement("FsTaskState");
				}
				else
				{
					xe_task_state = xnl[0] as XmlElement;
				}

				xp = @"FsTurnpoint";
				// The task date is taken from the first turnpoint's open time, stripped to
				// midnight and keeping that time's UTC offset; an unparsable open time falls back
				// to today.
				XmlElement xe_turnpoint = xe_task_defs.SelectSingleNode(xp) as XmlElement;
				if(xe_turnpoint != null)
				{
					if (Time.ParseTime(xe_turnpoint.GetAttribute("open"), false, out open_dt))
					{
						task_date = new Time(open_dt.Local_time -
							open_dt.Local_time.TimeOfDay,
							open_dt.Utc_offset);
					}
					else
					{
						task_date = new Time(
							System.DateTime.Now - System.DateTime.Now.TimeOfDay,
							utc_offset_dbl);
					}
				}
			}

			// Convert waypoints_file_name to absolute path if necessary
			waypoints_file_name = Util.MakeRelativePathAbsolute(waypoints_file_name, _fsdb.Fsdb_path);
			// Create task dlg
			FrmTask dlg_tsk = new FrmTask(task_date, xe_score_formula,
				task_id, task_dlg_name, waypoints_file_name, 
				xe_task_defs, xe_task_state, is_pg, sanctioning, ref frm_fs_flight);
			// On cancel the flight viewer is refreshed with the selected task's current data so it
			// drops anything previewed in the dialog.
			if(dlg_tsk.ShowDialog(this) != DialogResult.OK)
			{
				if (ctr_UcTasks.SelectedTask != null)
				{
					FsTask fs_task = ctr_UcTasks.SelectedTask.Fs_task;
					if (frm_fs_flight != null)
					{
						frm_fs_flight.UpdateTask(fs_task);
					}
				}
				ctr_UcTasks.ViewTracklogInFsFlight();
				SetStatusBarText(ctr_UcTasks.StatusBarText);
				return;
			}
			// A positive id means an existing task is edited; new tasks and copies have id 0 here.
			if (task_id > 0)
			{
				// If task def or task state was changed, then the
				// flight data must be invalidated.
				if (dlg_tsk.Task_def_changed || dlg_tsk.Task_state_changed || dlg_tsk.Score_formula_changed)
				{
					// The note dialog has only OK, so the early return only happens if the box is
					// closed without choosing OK.
					if(MessageBox.Show("Note\r\nSince the definition and/or state of the task has changed, status will be set to NYP (not yet processed)" +
						"\r\nfor all pilots having status DF or GOAL set as a result of checking tracklogs." +
						"\r\nAll other pilots (where status has been set directly) will keep their flight data." +
						"\r\n\r\nYou need to re-check all tracklogs and rescore the task." +
						"\r\nThis may alter task and competition results.",
						Program.Name(), MessageBoxButtons.OK, MessageBoxIcon.Exclamation) != DialogResult.OK)
					{
						return;
					}
				}

				// Each changed part replaces the existing child element, or is appended when the
				// task had none.
				if (dlg_tsk.Task_changed)
				{
					// update xml
					xe_task.SetAttribute("name", dlg_tsk.TaskName);
					xe_task.SetAttribute("waypoints_file",
						Util.MakeAbsolutePathRelative(dlg_tsk.WaypointsFile, Path.GetDirectoryName(_fsdb.Fsdb_path)));
					XmlElement xe = null;

					if (dlg_tsk.Score_formula_changed)
					{
						xe = xe_task.SelectSingleNode("FsScoreFormula") as XmlElement;
						if (xe != null)
						{
							xe_task.ReplaceChild(dlg_tsk.Xe_FsScoreFormula, xe);
						}
						else
						{
							xe_task.AppendChild(dlg_tsk.Xe_FsScoreFormula);
						}
					}
					if (dlg_tsk.Task_def_changed)
					{
						xe = xe_task.SelectSingleNode("FsTaskDefinition") as XmlElement;
						if (xe != null)
						{
							xe_task.ReplaceChild(dlg_tsk.Xe_FsTaskDefinition, xe);
						}
						else
						{
							xe_task.AppendChild(dlg_tsk.Xe_FsTaskDefinition);
						}
					}
					if (dlg_tsk.Task_state_changed)
					{
						xe = xe_task.SelectSingleNode("FsTaskState") as XmlElement;
						if (xe != null)
						{
							xe_task.ReplaceChild(dlg_tsk.Xe_FsTaskState, xe);
						}
						else
						{
							xe_task.AppendChild(dlg_tsk.Xe_FsTaskState);
						}
					}

					// Any change to formula, definition or state resets results derived from
					// tracklog checks via Task_Set_All_NYP.
					if(dlg_tsk.Score_formula_changed || dlg_tsk.Task_def_changed || dlg_tsk.Task_state_changed)
					{
						_fsdb.Task_Set_All_NYP(task_id);
					}

					// Dirty=1 marks the task for ScoreTasks' competition report step, which leaves
					// out dirty tasks.
					if (dlg_tsk.IsDirty)
					{
						xe_task.SetAttribute("Dirty", "1");
					}
				}
			}
			else
			{
				// Create a dir with all the tracks for this task
				xp = @"FsTasks";
				// The FsTasks container is created on demand for a competition with no tasks yet.
				XmlElement xe_tasks =
					 xe_competition.SelectSingleNode(xp) as XmlElement;
				if (xe_tasks == null)
				{
					xe_tasks = xe_competition.OwnerDocument.CreateElement("FsTasks");
					xe_competition.AppendChild(xe_tasks);
				}

				// Find the highest task_id in use
				xp = @"FsTask/@id";
				xnl = xe_tasks.SelectNodes(xp);
				int max_id = 0;
				// Non-numeric ids are ignored; example: ids 1, 2 and 5 give max_id 5 and the new
				// task id 6.
				foreach (object o in xnl)
				{
					if (int.TryParse(((XmlAttribute)o).Value, out task_id))
					{
						if (task_id > max_id)
						{
							max_id = task_id;
						}
					}
				}

				// Increment max_id to get a new task_id
				task_id = ++max_id;

				// The track folder is stored relative to the database directory; id 6 gives
				// "tracks\T06", id 123 gives "tracks\T123".
				string fsdb_dir = Path.GetDirectoryName(_fsdb.Fsdb_path);
				if (fsdb_dir != null && fsdb_dir.Length > 0)
				{
                    track_dir = string.Format(@"tracks\{0}", "T" + task_id.ToString().PadLeft(2, '0'));
                    Directory.CreateDirectory(Path.Combine(fsdb_dir, track_dir));
				}
				// New tasks start dirty so they are excluded from the competition report until
				// scored.
				xe_task = xe_tasks.OwnerDocument.CreateElement("FsTask");
				xe_tasks.AppendChild(xe_task);
				xe_task.SetAttribute("Dirty", "1");
				xe_task.SetAttribute("id", task_id.ToString());
				xe_task.SetAttribute("name", dlg_tsk.TaskName);
				xe_task.SetAttribute("waypoints_file",
					Util.MakeAbsolutePathRelative( dlg_tsk.WaypointsFile, Path.GetDirectoryName(_fsdb.Fsdb_path)));
				xe_task.SetAttribute("tracklog_folder", track_dir);
				// The dialog's elements are appended as returned, so the new task gets its
				// formula, definition and state in that order.
				xe_task.AppendChild(dlg_tsk.Xe_FsScoreFormula);
				xe_task.AppendChild(dlg_tsk.Xe_FsTaskDefinition);
				xe_task.AppendChild(dlg_tsk.Xe_FsTaskState);
				
				// Tell fs_flight_frm to start viewing this task
				if (frm_fs_flight != null)
				{
					frm_fs_flight.UpdateTask(FsTask.Use(xe_task));
				}
			}
			// Tell fs_flight_frm to view this task
			if (frm_fs_flight != null)
			{
				// The viewer is pointed at the task just saved, for edits and new tasks alike.
				frm_fs_flight.UpdateTask(FsTask.Use(xe_task));
			}

			// reset UI
			ctr_UcTasks.Init(_fsdb, task_id);

			// View tracklog for this task
			ctr_UcTasks.ViewTracklogInFsFlight();
			// The task list is rebuilt with the saved task selected before the status bar is
			// refreshed from it.
			SetStatusBarText(ctr_UcTasks.StatusBarText);
        }

        /// <summary>
        /// The task's formula, created with the competition's sanctioning and discipline and the
        /// tracklog options.
        /// </summary>
        internal static ISf TaskSf(Fsdb fsdb, XmlElement xe_form)
        {
			// Sanctioning stays 0 when the attribute is missing or not an integer.
			int fai_sanctioning = 0;
			Dictionary<string, string> comp_attributes = fsdb.GetCompAttributes();
			int dummy_int;

			if (comp_attributes.ContainsKey("fai_sanctioning") &&
				Util.ParseInt(comp_attributes["fai_sanctioning"], out dummy_int))
			{
				fai_sanctioning = dummy_int;
			}

			// Unlike ShowTaskDlg, a missing discipline attribute gives false here.
			bool isPg = comp_attributes.ContainsKey("discipline") &&
				comp_attributes["discipline"].Equals("pg");
			// The formula is built with the tracklog filter, landing detection, missing-point and
			// time-graph options from user settings.
			return ScoringFormulaFactory.GetSf(xe_form.GetAttribute("id"), xe_form,
				Properties.Settings.Default.UseTracklogFilter,
				Properties.Settings.Default.UseLegacyLandingDetection,
				Properties.Settings.Default.IgnoreMissingTracklogpointsInsideFirstTurnpoint,
				Properties.Settings.Default.CreateTimeGraphFile,
				fai_sanctioning, isPg);
        }

        private bool ScoreTask(Fsdb fsdb, XmlElement xe_task, WelviTro.QuaraVo.Progress.ProgressWorker progressWorker)
        {
			// The task must have an FsScoreFormula child; the cast is not guarded.
			ISf sf = TaskSf(fsdb, (XmlElement)xe_task.SelectSingleNode("FsScoreFormula"));

            // AutomateStoppedTask runs on the original element, so any max time en route it stores
            // is carried into the clone made below.
            if (!AutomateStoppedTask(fsdb, xe_task, sf, progressWorker, out string automateError))
			{
				if (!string.IsNullOrEmpty(automateError))
				{
					if (progressWorker != null)
						progressWorker.ShowErrorMessageBox(automateError, Program.Name());
					else
						MessageBox.Show(automateError, Program.Name(), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				return false;
			}

            // Score parameters are written to the original before cloning so the clone inherits
            // them.
            Fsdb.SetFsTaskScoreParams(xe_task);

            // Scoring works on a clone so a failed run leaves the stored task untouched.
            XmlElement xe_task_result = (XmlElement)xe_task.Clone(); // Work on a copy instead

			// A failed pre-score stops without showing a message from this method.
			bool bOK = sf.PreScoreTask(xe_task_result, progressWorker);
            string err_msg = "";

            if (bOK == true)
            {
              bOK = sf.ScoreTask(fsdb, xe_task_result, out err_msg, progressWorker);
            }
            else
            {
              return false;
            }

			// Errors go through the progress worker when one is running, otherwise a message box
			// is shown directly.
			if (!bOK)
			{
                if (progressWorker != null)
                    progressWorker.ShowErrorMessageBox(err_msg, Program.Name());
                else
                    MessageBox.Show(err_msg, Program.Name(), MessageBoxButtons.OK,
					MessageBoxIcon.Error);
			}
			else
			{
                // On success the clone loses its Dirty flag and takes the original's place in the
                // document.
                xe_task_result.RemoveAttribute("Dirty");
                xe_task.ParentNode.ReplaceChild(xe_task_result, xe_task);
            }
            return bOK;
		}

        /// <summary>
        /// Parses a time span from an MTER attribute; returns zero on empty or invalid input.
        /// </summary>
        private static TimeSpan ParseMter(string attr)
        {
            // Example: "01:30:00" yields 1.5 hours; null, empty or unparsable text gives zero so
            // comparisons treat it as unset.
            if (string.IsNullOrEmpty(attr)) return TimeSpan.Zero;
            if (!TimeSpan.TryParse(attr, out TimeSpan ts)) return TimeSpan.Zero;
            return ts;
        }

        /// <summary>
        /// If the task is stopped and is an elapsed-time task (or a race with several start gates),
        /// evaluates all participant tracklogs in parallel, computes MaxTimeEnRoute as
        /// (TaskStopTime – SS start time), stores it in fsdb and re-evaluates tracklogs whose
        /// cached MTER no longer matches.
        /// Returns false only on an unrecoverable error or user abort.
        /// </summary>
        private bool AutomateStoppedTask(Fsdb fsdb, XmlElement xe_task, ISf sf,
            WelviTro.QuaraVo.Progress.ProgressWorker progressWorker, out string errorMsg)
        {
            // errorMsg stays null on a false return caused by user abort, so callers show a
            // message only when it is set.
            errorMsg = null;

            FsTaskState prelimState = new FsTaskState((XmlElement)xe_task.SelectSingleNode("FsTaskState"));
            XmlElement xe_def = (XmlElement)xe_task.SelectSingleNode("FsTaskDefinition");
            FsTaskDefinition taskDef = FsTaskDefinition.Create(xe_def, sf.GetScoreFormulaParameter());
            int task_id = int.Parse(xe_task.GetAttribute("id"));

            bool taskIsStopped = prelimState.IsStopped;
            // Only time trials, and races with more than one start gate, are handled; e.g. a race
            // with one gate returns true untouched.
            bool hasElapsedTime = taskDef.TypeOfTask == FsTaskDefinition.TaskType.TimeTrial ||
                                  (taskDef.TypeOfTask == FsTaskDefinition.TaskType.Race &&
                                   taskDef.StartGates.Count > 1);
            if (!(taskIsStopped && hasElapsedTime)) return true;

            string track_path = fsdb.GetTaskPath(task_id);
            XmlNodeList participants = xe_task.SelectNodes("FsParticipants/FsParticipant");

            // Check whether any tracklog file exists before doing evaluation work.
            bool anyTrackFile = false;
            // Stops at the first participant with a tracklog file; without any file the task
            // cannot be scored.
            foreach (XmlElement p in participants)
            {
                int pid = int.Parse(p.GetAttribute("id"));
                if (Util.FindTracklogFilePaths(track_path, pid).Count > 0)
                {
                    anyTrackFile = true;
                    break;
                }
            }

            if (!anyTrackFile)
            {
                errorMsg = "No tracklogs have been processed. Please check tracklogs before scoring.";
                return false;
            }

            // The stored value is zero when the attribute is missing, which sends every unmatched
            // pilot to evaluation on a first run.
            TimeSpan stored_mter = ParseMter(xe_def.GetAttribute("max_time_en_route"));

            // Collect participants needing initial evaluation: no flight data or wrong MTER tag.
            List<int> toEval = new List<int>();
            foreach (XmlElement p in participants)
            {
                int pid = int.Parse(p.GetAttribute("id"));
                if (Util.FindTracklogFilePaths(track_path, pid).Count == 0) continue;
                XmlElement fd = (XmlElement)p.SelectSingleNode("FsFlightData");
                // Participants without a tracklog file are skipped; the rest are evaluated if they
                // lack flight data or their scored_with_mter differs from the stored value.
                if (fd == null || ParseMter(fd.GetAttribute("scored_with_mter")) != stored_mter)
                {
                    toEval.Add(pid);
                }
            }

            // Build initial participant requests.
            List<ParticipantEvalRequest> initialRequests = new List<ParticipantEvalRequest>();
            for (int i = 0; i < toEval.Count; i++)
            {
                int pid = toEval[i];
                XmlElement p = (XmlElement)xe_task.SelectSingleNode(
                    string.Format("FsParticipants/FsParticipant[@id='{0}']", pid));
                // Each request carries the participant's existing flight data note, or an empty
                // string when none is present.
                XmlElement fdn = p != null ? (XmlElement)p.SelectSingleNode("FsFlightDataNote") : null;
                string note = fdn != null ? fdn.GetAttribute("note") : "";
                initialRequests.Add(new ParticipantEvalRequest { ParticipantId = pid, Note = note });
            }

            // Run initial parallel evaluation (MTER = stored value, or zero on first run).
            ParallelTracklogEvaluator.Run(sf, task_id, track_path, taskDef, prelimState, fsdb,
                initialRequests, progressWorker, "Processing {0} of {1}",
                out List<string> initWarnings, out bool isInitAborted, out double initSecs, out int initWorkers, false);

            // An aborted run returns false with errorMsg still null.
            if (isInitAborted) return false;

            // Warnings are shown only when a progress worker is present.
            if (initWarnings.Count > 0 && progressWorker != null)
            {
                progressWorker.ShowErrorMessageBox(string.Join("\r\n", initWarnings.ToArray()), "GaltaVo");
            }

            // Find the latest SS start time among all evaluated participants.
            WelviTro.QuaraVo.Time latestSsStart = null;
            // All participants are scanned, not only those just evaluated, so cached flight data
            // also counts toward the latest start.
            XmlNodeList allParticipants = xe_task.SelectNodes("FsParticipants/FsParticipant");
            foreach (XmlElement p in allParticipants)
            {
                XmlElement fd = (XmlElement)p.SelectSingleNode("FsFlightData");
                if (fd == null) continue;
                string ts = fd.GetAttribute("started_ss");
                WelviTro.QuaraVo.Time t;
                if (!string.IsNullOrEmpty(ts) && WelviTro.QuaraVo.Time.ParseTime(ts, false, out t))
                {
                    // Comparison is on UTC time so differing offsets don't change which start is
                    // latest.
                    if (latestSsStart == null || t.Utc_time > latestSsStart.Utc_time)
                        latestSsStart = t;
                }
            }

            // With no parsable started_ss anywhere there is no anchor, and scoring proceeds with
            // the existing value.
            if (latestSsStart == null) return true; // Nobody scored; nothing to store.

            if (prelimState.TaskStopTime == null)
            {
                errorMsg = "Task stop time is not set. Cannot compute max time en route.";
                return false;
            }

            // Anchor = latest start gate at or before the latest pilot start
            WelviTro.QuaraVo.Time anchor = latestSsStart;
            // Example: gates 12:00, 12:30 and 13:00 and a latest start of 12:40 give anchor 12:30;
            // if no gate lies at or before that start, the start itself stays the anchor.
            foreach (WelviTro.QuaraVo.Time g in taskDef.StartGates)
            {
                if (g.Utc_time <= latestSsStart.Utc_time &&
                    (anchor == latestSsStart || g.Utc_time > anchor.Utc_time))
                    anchor = g;
            }

            // Example: stop at 15:00 with anchor 12:30 gives 02:30:00.
            TimeSpan computed_mter = prelimState.TaskStopTime.Utc_time - anchor.Utc_time;
            if (computed_mter <= TimeSpan.Zero)
            {
                errorMsg = "Computed max time en route is not positive. Check task stop time and pilot start times.";
                return false;
            }

            // An unchanged value needs no second pass; stored text is hours:minutes:seconds, so
            // 2.5 hours is written as "02:30:00".
            if (computed_mter == stored_mter) return true; // No change needed.

            // Store the computed MTER and the turnpoint it is measured from.
            xe_def.SetAttribute("max_time_en_route",
                string.Format("{0:00}:{1:00}:{2:00}", (int)computed_mter.TotalHours,
                              computed_mter.Minutes, computed_mter.Seconds));
            // The start-of-speed turnpoint number is stored as the point the limit is measured
            // from.
            xe_def.SetAttribute("max_time_en_route_from_tp_no", taskDef.SsTpNo.ToString());

            // Re-create task def with updated MTER and re-evaluate any participant whose cached
            // MTER does not match the new value.
            taskDef = FsTaskDefinition.Create(xe_def, sf.GetScoreFormulaParameter());

            // The definition is rebuilt first so the new value is in taskDef before the evaluator
            // starts any threads.
            XmlNodeList allParticipants2 = xe_task.SelectNodes("FsParticipants/FsParticipant");
            List<ParticipantEvalRequest> reEvalRequests = new List<ParticipantEvalRequest>();
            foreach (XmlElement p in allParticipants2)
            {
                int pid = int.Parse(p.GetAttribute("id"));
                if (Util.FindTracklogFilePaths(track_path, pid).Count == 0) continue;
                XmlElement fd = (XmlElement)p.SelectSingleNode("FsFlightData");
                // Participants already scored with the new value are skipped; those without flight
                // data are re-evaluated.
                if (fd != null && ParseMter(fd.GetAttribute("scored_with_mter")) == computed_mter) continue;
                XmlElement fdn = (XmlElement)p.SelectSingleNode("FsFlightDataNote");
                string note = fdn != null ? fdn.GetAttribute("note") : "";
                reEvalRequests.Add(new ParticipantEvalRequest { ParticipantId = pid, Note = note });
            }

            // Run re-evaluation with new MTER baked into taskDef before any threads start.
            ParallelTracklogEvaluator.Run(sf, task_id, track_path, taskDef, prelimState, fsdb,
                reEvalRequests, progressWorker, "Re-evaluating {0} of {1}",
                out List<string> rebaseWarnings, out bool isRebaseAborted, out double rebaseSecs, out int rebaseWorkers, false);

            // Again, abort returns false with errorMsg null.
            if (isRebaseAborted) return false;

            if (rebaseWarnings.Count > 0 && progressWorker != null)
            {
                progressWorker.ShowErrorMessageBox(string.Join("\r\n", rebaseWarnings.ToArray()), "GaltaVo");
            }

            return true;
        }
		
		/// <summary>
		/// Score each task and save result to xml document.  Score
		/// only tasks that do not currently have FsTaskResult elements.
        /// If resultId is specified, FsTaskResults in the competition result xml document will
        /// have a 'resultId' attribute with this value. A related empty FsTaskResult element 
        /// will be added to all tasks (where it does not already exist),
        /// representing the state of the task before scoring.
		/// </summary>
		private int ScoreTasks(Fsdb database, int[] task_ids, bool forceRescoreAll,
            string resultId, bool create_result_xml, WelviTro.QuaraVo.Progress.ProgressWorker progressWorker)
		{
			int num_scored = 0;
			// A null task list means every FsTask in the database, in document order; an id
			// attribute that is not an integer throws here.
			if (task_ids == null)
			{
                XmlElement xe_tasks =
                    database.XE_FsTasks();
                string xp = @"FsTask";
                XmlNodeList xnl =
                    xe_tasks.SelectNodes(xp);
                task_ids = new int[xnl.Count];
                for (int k = 0; k < xnl.Count; k++)
                {
                    task_ids[k] = Int32.Parse((xnl[k] as XmlElement).GetAttribute("id"));
                }
            }
            foreach (int task_id in task_ids)
            {
                XmlElement xe_task = database.XE_FsTask(task_id);
                // Without a resultId, forceRescoreAll decides; with one, only tasks lacking an
                // FsTaskResult of that id count as new.
                bool is_new = forceRescoreAll;
                if (!string.IsNullOrEmpty(resultId))
                {
                    // Set resultId.
                    // It is important to set resultId first, since then RemoveResultsFromTask()
                    // will remove possible empty resultIds.
                    xe_task.SetAttribute("resultId", resultId);
                    // Mark is_new=false If there is already a result with resultId
                    is_new = (xe_task.SelectSingleNode("FsTaskResults/FsTaskResult[@id='" + resultId + "']") == null);
                }
                // A task is also scored when no participant has an FsResult, even if it isn't new.
                if (is_new ||
                    xe_task.SelectNodes("FsParticipants/FsParticipant/FsResult").Count == 0)
                {
                    // Old results are removed before scoring so stale results don't mix with the
                    // new run.
                    database.RemoveResultsFromTask(xe_task);
                    Fsdb.SetFsTaskScoreParams(xe_task);
                    if (!ScoreTask(database, xe_task, progressWorker))
                    {
                        // A task that fails to score is skipped, including its per-task report,
                        // and is not counted.
                        continue;
                    }
                    ctr_UcTasks.StoreSelection();
                    ++num_scored;
                }
                // The per-task report is produced for every listed task that reached this point,
                // scored in this call or not.
                if (create_result_xml == true)
                {
                    ReportAllTaskResults(false, task_id, progressWorker, "", null, null, "");
                }
            }
            if (create_result_xml == true)
            {
                int[] all_task_ids = database.GetTaskIds();
                List<int> on_off_task_ids = new List<int>();
                foreach (int task_id in all_task_ids)
                {
                    XmlElement task_element = database.XE_FsTask(task_id);
                    // Tasks with Dirty=1 are left out of the competition report; a task that
                    // failed to score keeps that flag.
                    if (!task_element.HasAttribute("Dirty") || 
                        !task_element.GetAttribute("Dirty").Equals("1"))
                    {
                        on_off_task_ids.Add(task_id);
                    }
                }
                // With every task dirty no competition report is produced.
                if (on_off_task_ids.Count > 0)
                {
                    ReportAllCompResults(false, on_off_task_ids.ToArray(), progressWorker, "", null, null, "", "", null, null, "");
                }
            }

            return num_scored;
		}

        // Returns the ids of the participants selected in the participant filter dialog.
        // Returns null if the competition has no participants or the dialog is not confirmed.
        // filter_info and filter_name describe the chosen filter; they default to the overall result.
        private List<int> CompetitionParticipantFilter(out string filter_info,
                                                       out string filter_name)
        {
            // The overall filter values are returned unchanged when no filter is applied.
            filter_info = OVERALL;
            filter_name = OVERALL_NAME;
            List<int> category_ids = null;
            _fsdb.Competition_Participants_Get_ids();
            // Competition without a participant
            // -> Ignore filters
            if (_fsdb.Xdoc.SelectNodes("Fs/FsCompetition/FsParticipants[1]/FsParticipant").Count == 0)
            {
                // With no participants the null list means no filtering and the dialog is not
                // shown.
                return category_ids;
            }
            ParticipantFilterDialog category_dlg = new ParticipantFilterDialog(_fsdb);
            // Any result other than OK keeps the overall defaults and returns null.
            if (category_dlg.DoShow() == DialogResult.OK)
            {
                category_ids = category_dlg.GetFilteredIds();
                filter_info = category_dlg.GetFilterInfo();
                filter_name = category_dlg.GetFilterName();
            }
            return category_ids;
        }
	}
}
