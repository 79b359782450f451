/*
 * Menu handlers for results and reports, each following the same order: pick a scored task or a
 * set of tasks, optionally a participant filter or a team definition, then a template and its
 * parameter values through ChooseTemplate, and finally hand a closure to RunReport. RunReport runs
 * that closure under a ProgressWorker with the document's event handlers switched off, and marks
 * the document unsaved afterwards. The Report*Result methods first create results in _fsdb through
 * Results. When asked to write, they build a file name and pass the report's own arguments to
 * WriteReport, which runs the XSL transform and writes HTML and/or PDF.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Xsl;
using HtmlRenderer.PdfSharp;
using PdfSharp;
using WelviTro.FsFsdb.Properties;
using WelviTro.FsUiElements;
using WelviTro.QuaraVo;
using WelviTro.QuaraVo.Progress;

namespace WelviTro.FsFsdb
{
    /// <summary>
    /// Results and reports: the results are created in the competition through the scoring
    /// formula (Results), then turned into a report by an XSL template with its parameters, and
    /// written as HTML and/or PDF where Get*ReportFileName says.
    /// </summary>
    internal partial class FrmXcCompetition : FrmForm
    {
        /// <summary>
        /// Template parameter whose value, when set, gives the report state used in file names; see
        /// State.
        /// </summary>
        private const string STATE_PARAM = "state";

        #region Results menu
        /// <summary>
        /// Unfiltered task result: passes true to check for updated default templates, remembers
        /// the chosen template and hands the work to ReportAllTaskResults.
        /// </summary>
        private void ctr_task_result_mi_Click(object sender, EventArgs e)
        {
            int task_id;
            // Stops here after ScoredTaskSelected has warned the user, when no task is selected or
            // the task is not scored.
            if (!ScoredTaskSelected(out task_id)) return;
            List<string> names;
            List<TextBox> values;
            string ext;
            string template = ChooseTemplate("Select a task result template", Settings.Default.Last_tkr_template,
                "Task result templates (*.tkr.xsl)|*.tkr.xsl", true, "task_template_file", out names, out values, out ext);
            // An empty path means the user cancelled either the template choice or its parameter
            // dialog.
            if (template.Length == 0) return;
            Settings.Default.Last_tkr_template = Path.GetFileName(template);
            RunReport("Task results", pw => ReportAllTaskResults(true, task_id, pw, template, names, values, ext));
        }

        /// <summary>
        /// The filter's ids, info and name become the participant list, result id and category name
        /// of a single ReportTaskResult call, with score_separately false.
        /// </summary>
        private void ctr_task_result_with_filter_mi_Click(object sender, EventArgs e)
        {
            int task_id;
            if (!ScoredTaskSelected(out task_id)) return;
            string filter_info, filter_name;
            List<int> ids = CompetitionParticipantFilter(out filter_info, out filter_name);
            // A null list means the filter dialog was cancelled.
            if (ids == null) return;
            List<string> names;
            List<TextBox> values;
            string ext;
            string template = ChooseTemplate("Select a task result template", Settings.Default.Last_tkr_template,
                "Task result templates (*.tkr.xsl)|*.tkr.xsl", false, "task_template_file", out names, out values, out ext);
            if (template.Length == 0) return;
            // The closure's bool is true only when a report file was written.
            RunReport("Task results", pw => ReportTaskResult(task_id, ids, filter_info, template, names, values, ext, false, filter_name, "", true, pw).Length > 0);
        }

        private void ctr_task_team_report_mi_Click(object sender, EventArgs e)
        {
            int task_id;
            if (!ScoredTaskSelected(out task_id)) return;
            FrmTeamReport dlg = new FrmTeamReport(_fsdb);
            if (dlg.ShowDialog(this) != DialogResult.OK) return;
            List<string> names;
            List<TextBox> values;
            string ext;
            string template = ChooseTemplate("Select a task team result template", Settings.Default.Last_ttr_template,
                "Task team result templates (*.ttr.xsl)|*.ttr.xsl", false, "task_team_template_file", out names, out values, out ext);
            if (template.Length == 0) return;
            Settings.Default.Last_ttr_template = Path.GetFileName(template);
            // task_only is true, so the single selected task id is the array's only element and
            // drives the task file name.
            RunReport("Task team results", pw => ReportTeamResult(dlg.TeamDefinition, true, false, new int[] { task_id }, template, ext, names, values, true, false, pw).Length > 0);
        }

        private void ctr_competition_result_mi_Click(object sender, EventArgs e)
        {
            int[] task_ids = SelectScoredTasks();
            if (task_ids == null) return;
            List<string> names;
            List<TextBox> values;
            string ext;
            string template = ChooseTemplate("Select a competition result template", Settings.Default.Last_cpr_template,
                "Competition result templates (*.cpr.xsl)|*.cpr.xsl", true, "comp_template_file", out names, out values, out ext);
            if (template.Length == 0) return;
            Settings.Default.Last_cpr_template = Path.GetFileName(template);
            string team_template = "", team_ext = "";
            List<string> team_names = null;
            List<TextBox> team_values = null;
            // A team template is asked for only when the competition has team definitions;
            // otherwise team_template stays empty and the team names and values stay null.
            if (_fsdb.GetTeamDefinitions().Count > 0)
            {
                team_template = GetReportTemplate("Select a competition team result template", Settings.Default.Last_ctr_template,
                    "Competition team result templates (*.ctr.xsl)|*.ctr.xsl", false, "comp_team_template_file");
                // Cancelling the team template or its parameters abandons the whole competition
                // report, not just the team part; the competition template's names and values are
                // handed to the team parameter dialog.
                if (team_template.Length == 0 || !DynamicXslParamDlg(team_template, out team_names, out team_values, out team_ext, names, values)) return;
                Settings.Default.Last_ctr_template = Path.GetFileName(team_template);
            }
            RunReport("Competition results", pw => ReportAllCompResults(true, task_ids, pw, template, names, values, ext, team_template, team_names, team_values, team_ext));
        }

        private void ctr_competition_result_with_filter_mi_Click(object sender, EventArgs e)
        {
            CompetitionReport(false);
        }

        private void ctr_competition_result_norm1000_mi_Click(object sender, EventArgs e)
        {
            CompetitionReport(true);
        }

        private void ctr_comp_team_report_mi_Click(object sender, EventArgs e)
        {
            int[] task_ids = SelectScoredTasks();
            if (task_ids == null) return;
            FrmTeamReport dlg = new FrmTeamReport(_fsdb);
            if (dlg.ShowDialog(this) != DialogResult.OK) return;
            List<string> names;
            List<TextBox> values;
            string ext;
            string template = ChooseTemplate("Select a competition team result template", Settings.Default.Last_ctr_template,
                "Competition team result templates (*.ctr.xsl)|*.ctr.xsl", false, "comp_team_template_file", out names, out values, out ext);
            if (template.Length == 0) return;
            Settings.Default.Last_ctr_template = Path.GetFileName(template);
            RunReport("Team results", pw => ReportTeamResult(dlg.TeamDefinition, false, false, task_ids, template, ext, names, values, true, false, pw).Length > 0);
        }

        /// <summary>
        /// A competition result for the participants of a filter, or the league result of all
        /// participants with each task normalised to 1000 points.
        /// </summary>
        private void CompetitionReport(bool normalize_1000)
        {
            int[] task_ids = SelectScoredTasks();
            if (task_ids == null) return;
            // In league mode no filter is asked for, so ids stays null, the category name is
            // League and the result id becomes league; otherwise the filter supplies all three.
            string filter_info = OVERALL, filter_name = normalize_1000 ? "League" : OVERALL_NAME;
            List<int> ids = null;
            if (!normalize_1000)
            {
                ids = CompetitionParticipantFilter(out filter_info, out filter_name);
                if (ids == null) return;
            }
            List<string> names;
            List<TextBox> values;
            string ext;
            string template = ChooseTemplate("Select a competition result template", normalize_1000 ? Settings.Default.Last_lgr_template : Settings.Default.Last_cpr_template,
                "Competition result templates (*.cpr.xsl)|*.cpr.xsl", false, "comp_template_file", out names, out values, out ext);
            if (template.Length == 0) return;
            // Only the league mode remembers its template here.
            if (normalize_1000) Settings.Default.Last_lgr_template = Path.GetFileName(template);
            string result_id = normalize_1000 ? "league" : filter_info;
            // The discard factor is the competition's ftv_factor in both modes.
            RunReport("Competition results", pw => ReportCompResult(task_ids, ids, result_id, filter_name, "", normalize_1000, CompDiscardFactor(),
                template, names, values, ext, true, pw).Length > 0);
        }
        #endregion Results menu

        #region Participant and custom reports
        private void ctr_participant_list_mi_Click(object sender, EventArgs e)
        {
            try
            {
                List<string> names;
                List<TextBox> values;
                string ext;
                string template = ChooseTemplate("Select a participant list template", Settings.Default.Last_ptl_template,
                    "Participant list templates (*.ptl.xsl)|*.ptl.xsl", false, null, out names, out values, out ext);
                if (template.Length == 0) return;
                Settings.Default.Last_ptl_template = Path.GetFileName(template);
                // Participant lists pass task id 0 and no category to the file name builder.
                string file = GetReportFileName(template, 0, ext.TrimStart('.'), "", null);
                if (file.Length == 0) return;
                // No report arguments are passed, so the template sees only the user's parameter
                // values.
                WriteReport(Results.ParticipantList(_fsdb), template, names, values, null, file);
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        /// <summary>
        /// Transforms the whole competition with any XSL template.
        /// </summary>
        private void ctr_reports_xsl_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog dlg = new OpenFileDialog { Filter = "XSL templates (*.xsl)|*.xsl|All files (*.*)|*.*", Title = "Select an XSL template" };
                dlg.InitialDirectory = GetDefaultReportTemplates(false);
                if (dlg.ShowDialog(this) != DialogResult.OK) return;
                List<string> names;
                List<TextBox> values;
                string ext;
                // Only the parameter dialog decides whether to go on; the extension it returns
                // sets the output file's extension.
                if (!DynamicXslParamDlg(dlg.FileName, out names, out values, out ext)) return;
                string file = GetReportFileName(dlg.FileName, 0, ext.TrimStart('.'), "", null);
                if (file.Length == 0) return;
                // The template is applied to the whole competition document, not to a generated
                // result.
                WriteReport(_fsdb.Xdoc, dlg.FileName, names, values, null, file);
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }
        #endregion Participant and custom reports

        #region Report writing
        /// <summary>
        /// Creates the task result resultId of the participants in filter and, when write_to_file,
        /// writes its report. A category scored separately (score_separately) is scored with its
        /// pilots alone and its result taken over from that scoring. Returns the report file
        /// written, or "".
        /// </summary>
        private string ReportTaskResult(int task_id, List<int> filter, string resultId, string template_file_name, List<string> param_names,
            List<TextBox> param_values, string file_extension, bool score_separately, string category_name, string filter_from_category,
            bool write_to_file, ProgressWorker progressWorker)
        {
            int version;
            if (score_separately)
            {
                // Score-separately path: a copy of the competition restricted to the filter is
                // made, the task's existing results are removed from the copy and the task is
                // scored again there, so the points depend only on these pilots.
                Fsdb category_fsdb = _fsdb.CloneWithFilter(filter);
                XmlElement xe_task = category_fsdb.XE_FsTask(task_id);
                category_fsdb.RemoveResultsFromTask(xe_task);
                // A failed or cancelled scoring ends the report with no file.
                if (!ScoreTask(category_fsdb, category_fsdb.XE_FsTask(task_id), progressWorker)) return "";
                // In the copy the result is built with a null filter, as the copy holds only the
                // filtered pilots; ImportTaskResults then brings result resultId into _fsdb.
                Results.TaskResult(category_fsdb, task_id, null, resultId, category_name, filter_from_category);
                _fsdb.ImportTaskResults(category_fsdb, task_id, resultId);
                // The version used in the file name and arguments comes from this call on _fsdb.
                version = Results.TaskResult(_fsdb, task_id, filter, resultId, category_name, filter_from_category);
            }
            else
            {
                version = Results.TaskResult(_fsdb, task_id, filter, resultId, category_name, filter_from_category);
            }
            // Results stay in the document even when no file is written; the empty return tells
            // callers that nothing was written.
            if (!write_to_file || string.IsNullOrEmpty(template_file_name)) return "";

            string file = GetTaskReportFileName(template_file_name, task_id, file_extension.TrimStart('.'), category_name, version, State(param_names, param_values), progressWorker);
            // An empty file name ends here without writing.
            if (file.Length == 0) return "";
            // These go to the template as XSL parameters and override any user parameter with the
            // same name in WriteReport; a null category or filter becomes an empty string.
            Dictionary<string, string> args = new Dictionary<string, string> {
                { "task_id", task_id.ToString() }, { "result_id", resultId }, { "category_name", category_name ?? "" },
                { "filter_from_category", filter_from_category ?? "" }, { "version", version.ToString() } };
            return WriteReport(_fsdb.Xdoc, template_file_name, param_names, param_values, args, file);
        }

        /// <summary>
        /// Creates the team result of the team definition for the task (task_only) or the tasks
        /// and, when write_to_file, writes its report. Returns the report file written, or "".
        /// </summary>
        private string ReportTeamResult(CompTeamDefinition teamDef, bool task_only, bool ommit_attribute_name, int[] task_ids, string template_file_name,
            string file_extension, List<string> param_names, List<TextBox> param_values, bool write_to_file, bool automatic, ProgressWorker progressWorker)
        {
            // Task ids are joined without spaces, e.g. {2, 5} gives "2,5", used both by
            // Results.TeamResult and as the tasks argument.
            string task_list = string.Join(",", task_ids.Select(i => i.ToString()).ToArray());
            int version = Results.TeamResult(_fsdb, task_only, task_ids, task_list, teamDef, ommit_attribute_name);
            if (!write_to_file || string.IsNullOrEmpty(template_file_name)) return "";

            string name = "Team " + teamDef.Name;
            // For a task team report only task_ids[0] is used, so the array must not be empty; the
            // category part of the file name is "Team " plus the definition name.
            string file = task_only
                ? GetTaskReportFileName(template_file_name, task_ids[0], file_extension.TrimStart('.'), name, version, State(param_names, param_values), progressWorker)
                : GetCompReportFileName(template_file_name, task_ids, file_extension.TrimStart('.'), name, version, State(param_names, param_values), progressWorker);
            if (file.Length == 0) return "";
            Dictionary<string, string> args = new Dictionary<string, string> {
                { "task_id", task_only ? task_ids[0].ToString() : "" }, { "tasks", task_list }, { "team_id", teamDef.DefinitionId },
                { "category_name", name }, { "version", version.ToString() } };
            return WriteReport(_fsdb.Xdoc, template_file_name, param_names, param_values, args, file);
        }

        /// <summary>
        /// Creates the competition result resultId of the tasks and, when write_to_file, writes
        /// its report. Returns the report file written, or "".
        /// </summary>
        private string ReportCompResult(int[] task_ids, List<int> filter, string resultId, string category_name, string filter_from_category,
            bool normalize_1000, decimal discard_factor, string template_file_name, List<string> param_names, List<TextBox> param_values,
            string file_extension, bool write_to_file, ProgressWorker progressWorker)
        {
            string task_list = string.Join(",", task_ids.Select(i => i.ToString()).ToArray());
            int version = Results.CompetitionResult(_fsdb, task_ids, task_list, filter, resultId, category_name, filter_from_category, -1, normalize_1000, discard_factor);
            if (!write_to_file || string.IsNullOrEmpty(template_file_name)) return "";

            string file = GetCompReportFileName(template_file_name, task_ids, file_extension.TrimStart('.'), category_name, version, State(param_names, param_values), progressWorker);
            if (file.Length == 0) return "";
            // top is fixed to all for every competition report.
            Dictionary<string, string> args = new Dictionary<string, string> {
                { "tasks", task_list }, { "result_id", resultId }, { "top", "all" }, { "category_name", category_name ?? "" },
                { "filter_from_category", filter_from_category ?? "" }, { "version", version.ToString() } };
            return WriteReport(_fsdb.Xdoc, template_file_name, param_names, param_values, args, file);
        }

        /// <summary>
        /// The competition results of the tasks: overall, then each category, then the teams.
        /// </summary>
        private bool ReportAllCompResults(bool write_to_file, int[] task_ids, ProgressWorker progressWorker, string template_file_name,
            List<string> param_names, List<TextBox> param_values, string file_extension,
            string team_template_file_name, List<string> team_param_names, List<TextBox> team_param_values, string team_file_extension)
        {
            SortedDictionary<string, CompCategory> categories = _fsdb.GetCategories();
            // One step for the overall result, one per category and one per team definition; e.g.
            // 3 categories and 2 teams give a total of 6, and the overall step reports 1 * 100 / 6
            // = 16 percent.
            int total = categories.Count + 1 + _fsdb.GetTeamDefinitions().Count;
            int current = 1;
            // Cancelling before this point returns false before any result is created; later
            // checks stop between categories, leaving the results already made in the document.
            if (progressWorker != null && progressWorker.CancellationPending) return false;
            // The overall result covers every competition participant, with the id strings parsed
            // to ints.
            List<int> all = _fsdb.Competition_Participants_Get_ids().Select(int.Parse).ToList();
            // last holds the most recent file written, whose folder is opened at the end.
            string last = ReportCompResult(task_ids, all, OVERALL, OVERALL_NAME, "", false, CompDiscardFactor(),
                template_file_name, param_names, param_values, file_extension, write_to_file, progressWorker);
            if (progressWorker != null) progressWorker.ReportProgress(current * 100 / total, $"Results {current} of {total}: Overall");

            foreach (CompCategory category in categories.Values)
            {
                if (progressWorker != null && progressWorker.CancellationPending) return false;
                current++;
                string filter_info;
                List<int> ids = FilterCategory(category, out filter_info);
                // Categories whose filter yields null or no pilots are skipped but still count as
                // a step, so the percentage keeps rising.
                if (ids != null && ids.Count > 0)
                {
                    string file = ReportCompResult(task_ids, ids, filter_info, category.Name, category.Filter_from_category, false, category.Discard_factor,
                        template_file_name, param_names, param_values, file_extension, write_to_file, progressWorker);
                    if (file.Length > 0) last = file;
                }
                if (progressWorker != null) progressWorker.ReportProgress(current * 100 / total, $"Results {current} of {total}: {category.Name}");
            }
            // Team results are made only when a progress worker is given; AutomaticTeamResults
            // continues the count from current.
            if (progressWorker != null)
            {
                string team = AutomaticTeamResults(write_to_file, false, progressWorker, current, total, team_template_file_name,
                    team_param_names, team_param_values, team_file_extension, task_ids);
                if (team.Length > 0) last = team;
            }
            // Explorer is opened once, on the folder of the last file written, and only when
            // something was written.
            if (write_to_file && last.Length > 0 && Settings.Default.OutputOpenExplorer)
            {
                System.Diagnostics.Process.Start("explorer.exe", Path.GetDirectoryName(last));
            }
            return true;
        }

        /// <summary>
        /// Transforms the document with the template, its parameters and the report's own
        /// arguments, and writes the report as HTML and/or PDF as the options say (HTML when
        /// neither is set); the report is opened when the options say so. Returns the file
        /// written last.
        /// </summary>
        private static string WriteReport(XmlDocument xdoc, string template_file_name, List<string> param_names, List<TextBox> param_values,
            Dictionary<string, string> args, string file)
        {
            // A new transform is loaded on each call, so edits to the template file take effect at
            // the next report.
            XslCompiledTransform xsl = new XslCompiledTransform();
            xsl.Load(template_file_name);
            XsltArgumentList xsl_args = new XsltArgumentList();
            if (args != null)
            {
                // All parameters are added with an empty namespace URI.
                foreach (KeyValuePair<string, string> a in args) xsl_args.AddParam(a.Key, "", a.Value);
            }
            for (int i = 0; param_names != null && i < param_names.Count; i++)
            {
                // A user parameter is skipped when the report's own arguments already use that
                // name, since XsltArgumentList.AddParam rejects a name added twice; e.g. a user
                // value for version never reaches the template.
                if (args == null || !args.ContainsKey(param_names[i])) xsl_args.AddParam(param_names[i], "", param_values[i].Text);
            }
            StringBuilder sb = new StringBuilder();
            using (StringWriter sw = new StringWriter(sb))
            {
                // The whole output is held in one string, so it can both be written as text and
                // rendered to PDF.
                xsl.Transform(xdoc, xsl_args, sw);
            }

            string written = "";
            // Only html output can become a PDF; any other output method is always written as
            // text.
            bool is_html = xsl.OutputSettings.OutputMethod == XmlOutputMethod.Html;
            // Text is written unless the output is HTML with only PDF chosen; e.g. an HTML
            // template with OutputHtml false and OutputPdf true yields only the PDF.
            if (!is_html || Settings.Default.OutputHtml || !Settings.Default.OutputPdf)
            {
                File.WriteAllText(file, sb.ToString(), Encoding.UTF8);
                written = file;
            }
            if (is_html && Settings.Default.OutputPdf)
            {
                // The PDF takes the text file's name with a .pdf extension and becomes the
                // returned file, even when the HTML was written too.
                written = Path.ChangeExtension(file, ".pdf");
                PdfGenerator.GeneratePdf(sb.ToString(), PageSize.A4).Save(written);
            }
            // written is never empty here, because every branch above writes either the text file
            // or the PDF; Process.Start opens it with its associated program.
            if (Settings.Default.OpenResultReports)
            {
                System.Diagnostics.Process.Start(written);
            }
            return written;
        }

        /// <summary>
        /// The report template, from the competition's settings or chosen by the user, and the
        /// values of its parameters; "" when the user cancels.
        /// </summary>
        private string ChooseTemplate(string msg, string last_template, string filter, bool check_for_updated_default_templates, string key_name,
            out List<string> names, out List<TextBox> values, out string ext)
        {
            // The outs are set first, so callers get null lists and an empty extension when the
            // template choice is cancelled before the parameter dialog runs.
            names = null;
            values = null;
            ext = "";
            string template = GetReportTemplate(msg, last_template, filter, check_for_updated_default_templates, key_name);
            return template.Length > 0 && DynamicXslParamDlg(template, out names, out values, out ext) ? template : "";
        }

        /// <summary>
        /// The report's state (such as "provisional") from the template parameter of that name.
        /// </summary>
        private static string State(List<string> param_names, List<TextBox> param_values)
        {
            // With no parameter names, no state parameter or an empty value the state is
            // "provisional"; a value such as "final" is used as it is.
            int i = param_names != null ? param_names.IndexOf(STATE_PARAM) : -1;
            return i >= 0 && param_values[i].Text.Length > 0 ? param_values[i].Text : "provisional";
        }

        private decimal CompDiscardFactor()
        {
            Dictionary<string, string> comp = _fsdb.GetCompAttributes();
            // A missing or unparsable ftv_factor gives 0, as TryParse leaves 0 on failure;
            // invariant culture means "0.2" reads as 0.2 on any system.
            decimal factor = 0;
            if (comp.ContainsKey("ftv_factor")) decimal.TryParse(comp["ftv_factor"], System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out factor);
            return factor;
        }

        /// <summary>
        /// The selected task, when it has been scored.
        /// </summary>
        private bool ScoredTaskSelected(out int task_id)
        {
            // Task id 0 stands for no selected task.
            task_id = ctr_UcTasks.SelectedTask != null ? ctr_UcTasks.SelectedTask.TaskId : 0;
            if (task_id == 0)
            {
                MessageBox.Show("Select a task first.", Program.Name(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            // A task counts as scored when at least one participant has an FsResult and its task
            // is not marked dirty, so any change after scoring requires scoring again.
            if (_fsdb.XE_FsTask(task_id).SelectNodes("FsParticipants/FsParticipant/FsResult").Count == 0 || ctr_UcTasks.SelectedTask.Fs_task.IsDirty)
            {
                MessageBox.Show("Score the task first (F3).", Program.Name(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        /// <summary>
        /// The scored tasks that the user picks, or null.
        /// </summary>
        private int[] SelectScoredTasks()
        {
            FrmTaskList dlg = new FrmTaskList(_fsdb, false, ctr_UcTasks.SelectedTask != null ? (int?)ctr_UcTasks.SelectedTask.TaskId : null);
            // An empty selection is treated like a cancel, so callers only have to check for null.
            if (dlg.ShowDialog(this) != DialogResult.OK || dlg.SelectedTasks.Length == 0) return null;
            return dlg.SelectedTasks;
        }

        /// <summary>
        /// Runs the report work with a progress window; the document's change events stay off
        /// while results are written.
        /// </summary>
        private void RunReport(string title, Func<ProgressWorker, bool> work)
        {
            try
            {
                // Event handlers are switched off before the worker starts and switched back on in
                // finally, even when the work throws.
                _fsdb.SetXmlDocumentEventHandlers(false);
                using (ProgressWorker pw = new ProgressWorker(title, "Creating results...", ProgressBarStyle.Continuous))
                {
                    Exception error = null;
                    pw.DoWork += (ProgressWorker sender, DoWorkEventArgs e) =>
                    {
                        // An exception from the work is captured and rethrown once RunAsync
                        // returns, so the catch below reports it.
                        try { work(sender); }
                        catch (Exception ex) { error = ex; }
                    };
                    pw.RunAsync(null);
                    if (error != null) throw error;
                }
                // The settings, including the remembered templates, are saved only when no
                // exception occurred.
                Settings.Default.Save();
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            finally
            {
                _fsdb.SetXmlDocumentEventHandlers(true);
                // The document is flagged as unsaved in every case, since results may have been
                // written into it.
                _fsdb.Xdoc_saved = false;
                SetFsdbSavedStatusInfo();
            }
        }
        #endregion Report writing
    }
}
