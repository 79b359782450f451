/*
 * Handles the report side of the competition window: it finds or copies report templates, asks for
 * template parameters, builds output file names, and runs the per-category and per-team result
 * reports. It also imports tasks from another competition database and reports exceptions.
 * Template selection starts in GetReportTemplate, which calls GetDefaultReportTemplates to make
 * sure the competition's own template folder exists and is filled. The DynamicXslParamDlg
 * overloads read the template's parameters and output method, and the file-name helpers turn that
 * into a target path. The import path runs FindMissingParticipants before MergeParticipants, then
 * rescores dirty tasks and calls CopyTasks inside a ProgressWorker while document events are
 * switched off. Several methods share the settings for the last results and competition files, and
 * the competition attributes such as results_prefix.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using WelviTro.FsFsdb.Properties;
using WelviTro.FsUiElements;
using WelviTro.QuaraVo;
using WelviTro.QuaraVo.Progress;
using WelviTro.FsGeo;
using System.Security.Policy;
using System.Runtime.Remoting.Lifetime;
using Newtonsoft.Json;

namespace WelviTro.FsFsdb
{
    partial class FrmXcCompetition : FrmForm
    {
        /// <summary>
        /// Returns the folder that template dialogs should open in. This is the program's own
        /// templates folder while the competition has no file on disk, or a templates folder beside
        /// the competition file once it has been saved. In the saved case, any .xsl or .xlt file
        /// missing from the competition folder is copied there. When the flag is set, existing
        /// copies that are older than the program's version are offered for overwrite in one Yes/No
        /// prompt. Copied files never replace existing ones unless the user agrees.
        /// </summary>
        private string GetDefaultReportTemplates(bool check_for_updated_default_templates)
        {
            // default report template folder from FS installation
            var default_templates_path = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.ExecutablePath),"templates");
            // Starts as the program folder so that the unsaved-competition branch returns it
            // unchanged.
            var templates_path = default_templates_path;
            // The competition file must exist on disk, not just have a path, because the local
            // folder is derived from its directory.
            if (File.Exists(_fsdb.Fsdb_path))
            {
                // competition specific report templates
                templates_path = Path.Combine(Path.GetDirectoryName(_fsdb.Fsdb_path), "templates");
                // CreateDirectory would also succeed on an existing folder; the check only skips
                // the call.
                if (!Directory.Exists(templates_path))
                {
                    Directory.CreateDirectory(templates_path);
                }
                // new_templates_detected drives the one-time information box after copying;
                // update_list gathers the program templates that are newer than their local
                // copies.
                var new_templates_detected = false;
                List<String> update_list = new List<string>();

                // copy .xsl and .xlt report templates to competition specific report template folder if they don't already exist there
                foreach (var file in Directory.GetFiles(default_templates_path, "*.xsl", System.IO.SearchOption.TopDirectoryOnly))
                {
                    // Destination keeps the same file name, so a local template with that name,
                    // edited or not, blocks the copy.
                    string destFile = Path.Combine(templates_path, Path.GetFileName(file));
                    if (!File.Exists(destFile))
                    {
                        new_templates_detected = true;
                        File.Copy(file, destFile);
                    }
                    else if (check_for_updated_default_templates)
                    {
                        // The one-second margin lets near-equal timestamps count as the same
                        // version. For example, a local time of 10:00:00.5 plus one second is
                        // 10:00:01.5, which is not earlier than a source time of 10:00:01.2, so
                        // that file is not offered.
                        if (File.GetLastWriteTimeUtc(destFile).AddSeconds(1) < File.GetLastWriteTimeUtc(file))
                        {
                            update_list.Add(file);
                        }
                    }
                }
                // Same copy and update rules as the .xsl loop, applied to .xlt templates.
                foreach (var file in Directory.GetFiles(default_templates_path, "*.xlt", System.IO.SearchOption.TopDirectoryOnly))
                {
                    string destFile = Path.Combine(templates_path, Path.GetFileName(file));
                    if (!File.Exists(destFile))
                    {
                        new_templates_detected = true;
                        File.Copy(file, destFile);
                    }
                    else if (check_for_updated_default_templates)
                    {
                        if (File.GetLastWriteTimeUtc(destFile).AddSeconds(1) < File.GetLastWriteTimeUtc(file))
                        {
                            update_list.Add(file);
                        }
                    }
                }

                // All outdated templates are listed in one prompt and either all replaced or none.
                if (update_list.Count > 0)
                {
                    string msg = "There is a newer version of the following template files:\n\n";
                    foreach(string file in update_list)
                    {
                        msg += "- " + Path.GetFileName(file) + "\n";
                    }
                    msg += "\nDo you want to update the templates in " + templates_path + "?\n\n(Note: if you have modified those files previously, you should rename them first. Do not modify the default report templates. Always work on a copy instead!)";
                    if (MessageBox.Show(msg, Program.Name(), MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        foreach(string src in update_list)
                        {
                            string dst = Path.Combine(templates_path, Path.GetFileName(src));
                            // Overwrite is allowed here only because the user answered Yes, which
                            // replaces any local edits in these files.
                            File.Copy(src, dst, true);
                        }
                    }
                }

                // Shown only when at least one file was newly copied, so the notice appears on
                // first use of a folder and after new program templates arrive.
                if (new_templates_detected)
                {
                    MessageBox.Show("Just copied standard report templates (.xsl) from the FS program folder\n(" + default_templates_path + ")\nto your competition folder\n(" + templates_path + ").\nIf you like to customize these (text and formatting etc...) for your competition, just make a copy of the .xsl file(s) and edit in a text editor (Notepad works fine, do not use WordPad or Write or Word).\n\nDO NOT MODIFY THE DEFAULT TEMPLATES!", Program.Name(),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                }
            }
            else
            {
                // Without a saved file there is no competition folder yet, so the program folder
                // path is kept and only this notice is shown.
                MessageBox.Show("Since the competition has not been saved to a file yet, the standard report templates (.xsl) in the FS program folder is used.\nAfter the competition has been saved these report templates will be copied to your competition folder.\nIf you like to customize these (text and formatting etc...) for your competition, just make a copy of the .xsl file(s) and edit in a text editor (Notepad works fine, do not use WordPad or Write or Word).\n\nDO NOT MODIFY THE DEFAULT TEMPLATES!", Program.Name(),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }
            return templates_path;
        }

        /// <summary>
        /// Returns a full template path, or an empty string when the user cancels the file dialog.
        /// If key_name names a non-empty competition attribute and that file exists, it is returned
        /// without any dialog. A configured path that cannot be found gives a warning and falls
        /// through to the normal dialog. The default_template name is preselected only when it
        /// exists in the local template folder.
        /// </summary>
        private string GetReportTemplate(string msg, string default_template, string filter, bool check_for_updated_default_templates, string key_name = null)
        {
            // Use the template configured in the competition attributes under
            // key_name if it exists, otherwise fall back to the standard
            // template selection.
            if (null != key_name)
            {
                var comp_attribs = _fsdb.GetCompAttributes();
                if (comp_attribs.ContainsKey(key_name) && comp_attribs[key_name].Length > 0)
                {
                    string file_name = comp_attribs[key_name];
                    // Configured template paths may be stored relative to the competition file;
                    // they are resolved against it before the existence check.
                    file_name = Util.MakeRelativePathAbsolute(file_name, _fsdb.Fsdb_path);
                    if (File.Exists(file_name))
                    {
                        return file_name;
                    }
                    else
                    {
                        MessageBox.Show(string.Format("The template file from the competition configuration was not found:\n\n{0}\n\nSelect a template.", file_name),
                            Program.Name(),
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                    }
                }
            }

            // Calling this here also makes sure the local folder is created and filled before the
            // dialog lists it.
            var local_template_folder = GetDefaultReportTemplates(check_for_updated_default_templates);
            // display file dialog with report templates from competition specific folder
            var dlg = new OpenFileDialog
            {
                Filter = filter,
                Title = msg,
                FilterIndex = 0,
                InitialDirectory = local_template_folder
            };

            // Setting FileName to a missing file would show a name the user cannot open, so it is
            // only set when the file is present.
            if (File.Exists(local_template_folder + System.IO.Path.DirectorySeparatorChar + default_template))
            {
                dlg.FileName = default_template;
            }

            if (dlg.ShowDialog() != DialogResult.OK)
            {
                // An empty string is the cancel signal that callers test for.
                return "";
            }
            var template_file_name = dlg.FileName;
            return template_file_name;
        }

        /// <summary>
        /// Builds the output path for a single-task report. When the competition has a non-empty
        /// results_prefix, files go to results\Txx beside the competition file with a fixed naming
        /// scheme and no save dialog. Otherwise the decision passes to GetReportFileName. The
        /// prefixed branch calls AskForOverwrite on progressWorker without a null check when the
        /// file exists.
        /// </summary>
        private string GetTaskReportFileName(string template_file_name, int task_id, string ext, string categoryName, int version, string state, ProgressWorker progressWorker)
        {
            var ccs = _fsdb.GetCompAttributes();
            // Check to see if we should prepend a standard naming convention
            if (ccs.ContainsKey("results_prefix") && ccs["results_prefix"].Length > 0)
            {
                // Create a standardized file name with task number and pilot category
                var output_path = Path.Combine(Path.GetDirectoryName(_fsdb.Fsdb_path), "results");
                // Task ids are zero-padded to two digits, so task 3 gets the subfolder T03 and
                // task 12 gets T12.
                output_path = Path.Combine(output_path, string.Format("T{0:D2}", task_id));
                // Creates both results and the task subfolder if they are missing; existing
                // folders are left as they are.
                Directory.CreateDirectory(output_path);
                // Both parts are sanitized before use because they become part of a file name.
                state = Util.SanitizeString(state);
                categoryName = Util.SanitizeString(categoryName);
                string file_name;
                // The state check ignores case here, so "Provisional" also drops the state suffix.
                // For example, prefix "XC", task 3, category "Open", version 2, state provisional
                // and ext "html" give XC_T03_Open_V02.html, and state "Official" gives
                // XC_T03_Open_V02_Official.html.
                if (state.ToLower().Equals("provisional"))
                {
                    file_name = string.Format("{0}_T{1:D2}_{2}_V{3:D2}.{4}", ccs["results_prefix"], task_id, categoryName, version, ext);
                }
                else
                {
                    file_name = string.Format("{0}_T{1:D2}_{2}_V{3:D2}_{4}.{5}", ccs["results_prefix"], task_id, categoryName, version, state, ext);
                }
                string full_name = Path.Combine(output_path, file_name);

                if (File.Exists(full_name))
                {
                    // An existing file is kept as the target only if the user agrees to overwrite;
                    // otherwise the empty string tells the caller to skip writing.
                    full_name = progressWorker.AskForOverwrite(full_name) ? full_name : "";
                }

                return full_name;
            }

            // Otherwise, keep the old naming convention
            return this.GetReportFileName(template_file_name, task_id, ext, categoryName, progressWorker);
        }

        /// <summary>
        /// Competition-wide version of the file-name builder. With a results_prefix it writes
        /// straight into the results folder beside the competition file and puts no task part in
        /// the name. For example, prefix "XC", category "Open", version 1 and a non-provisional
        /// state "Final" give XC_Open_V01_Final.html with extension "html". Without the prefix it
        /// defers to GetReportFileName with task id 0, which leaves out the task date.
        /// </summary>
        private string GetCompReportFileName(string template_file_name, int[] task_ids, string file_extension, string category_name, int version, string state, ProgressWorker progressWorker)
        {
            var ccs = _fsdb.GetCompAttributes();
            if (ccs.ContainsKey("results_prefix") && ccs["results_prefix"].Length > 0)
            {
                // Create a standardized file name with pilot category
                var output_path = Path.Combine(Path.GetDirectoryName(_fsdb.Fsdb_path), "results");
                Directory.CreateDirectory(output_path);
                state = Util.SanitizeString(state);
                category_name = Util.SanitizeString(category_name);
                string file_name;
                // Unlike the task version, this comparison is case-sensitive, so only the exact
                // lower-case "provisional" drops the state suffix.
                if (state.Equals("provisional"))
                {
                    file_name = string.Format("{0}_{1}_V{2:00}.{3}", ccs["results_prefix"], category_name, version, file_extension);
                }
                else
                {
                    file_name = string.Format("{0}_{1}_V{2:00}_{3}.{4}", ccs["results_prefix"], category_name, version, state, file_extension);
                }

                string full_name = Path.Combine(output_path, file_name);

                if (File.Exists(full_name))
                {
                    // With no progressWorker there is no way to ask, so an existing file leads to
                    // an empty string, which means skip.
                    full_name = progressWorker != null && (progressWorker.AskForOverwrite(full_name)) ? full_name : "";
                }

                return full_name;
            }

            return GetReportFileName(template_file_name, 0, file_extension, category_name, progressWorker);
        }

        /// <summary>
        /// Builds a suggested name from folder, template or WPRS base, task date, category, current
        /// time and extension. The user then confirms or changes it, in a save dialog when no
        /// progressWorker is given or through the worker otherwise. Returns an empty string on
        /// cancel. On success the chosen path is stored as the last results file, so the next
        /// suggestion starts in that folder.
        /// </summary>
        private string GetReportFileName(string template_file_name, int task_id, string ext, string categoryName = "", ProgressWorker progressWorker = null)
        {
            string result_file_path = "";
            // Check to see if we have a previous result file
            // If so, derive our result path from its path
            if (Properties.Settings.Default.Last_results_file != null && Properties.Settings.Default.Last_results_file.Length > 0)
            {
                // A trailing backslash is added by hand because the base name is appended by
                // string concatenation, not Path.Combine. With neither setting present, the
                // suggestion has no folder part.
                result_file_path = Path.GetDirectoryName(Properties.Settings.Default.Last_results_file) + "\\";
            }
            // Otherwise, base our result file path on the last competition file
            else if (Properties.Settings.Default.Last_competition_file != null && Properties.Settings.Default.Last_competition_file.Length > 0)
            {
                result_file_path = Path.GetDirectoryName(Properties.Settings.Default.Last_competition_file) + "\\";
            }

            //We also need the competition ID if this is a WPRS report
            if (template_file_name.Contains("WPRS") && template_file_name.Contains(".cpr"))
            {
                var xc_competition = _fsdb.XE_FsCompetition();
                var competition_id = xc_competition.GetAttribute("id");
                var competition_name = xc_competition.GetAttribute("name");
                // WPRS .cpr templates get a name from the competition's id and name attributes
                // instead of the template file name.
                result_file_path += "WPRS_" + competition_id + "_" + competition_name;
            }
            else
            {
                // Two extensions are stripped, so "ranking.en.xsl" becomes "ranking" and
                // "task.xsl" becomes "task".
                result_file_path += Path.GetFileNameWithoutExtension(Path.GetFileNameWithoutExtension(template_file_name));
            }

            // Task id 0 is what the competition-wide caller passes, so no date is added for it. An
            // unknown id also adds nothing.
            if (task_id > 0)
            {
                var task = this.ctr_UcTasks.GetTask(task_id);
                if (task != null)
                {
                    result_file_path += "_" + task.TaskOpen.Local_time.ToString("yyyy-MM-dd");
                }
            }
            if (!String.IsNullOrEmpty(categoryName))
            {
                categoryName = Util.SanitizeString(categoryName);
                result_file_path += "_" + categoryName;
            }

            // The local time stamp to the minute keeps repeated runs from proposing the same name,
            // unless they fall in the same minute.
            result_file_path += "_(" + DateTime.Now.ToString("yyyyMMdd-HHmm") + ")";

            // XSL output method "text" is mapped to a normal "txt" file extension. Extensions
            // given with or without a leading dot both end up with exactly one dot.
            if (ext == "text")
            {
                ext = "txt";
            }

            result_file_path += (ext.StartsWith(".") ? "" : ".") + ext;
            // ask for the result file name
            var ok = false;
            if (progressWorker == null)
            {
                var save_dlg = new SaveFileDialog { InitialDirectory = Path.GetDirectoryName(result_file_path), FileName = Path.GetFileName(result_file_path), Filter = "(*" + (ext.StartsWith(".") ? "" : ".") + ext + ")|*" + (ext.StartsWith(".") ? "" : ".") + ext };
                ok = (save_dlg.ShowDialog() != DialogResult.OK);
                result_file_path = save_dlg.FileName;
            }
            else
            {
                result_file_path = progressWorker.AskForFileName(result_file_path);
                ok = string.IsNullOrEmpty(result_file_path);
            }

            if (ok)
            {
                return "";
            }

            Properties.Settings.Default.Last_results_file = result_file_path;
            Properties.Settings.Default.Save();
            return result_file_path;
        }

        //First form of the function, this will parse out parameters and display the GUI, and return values in the lists
        private bool DynamicXslParamDlg(string template_file_name, out List<string> param_names,
            out List<TextBox> param_values, out string file_extension, List<string> existing_param_names = null, List<System.Windows.Forms.TextBox> existing_param_values = null)
        {
            try {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                // load and scan xsl template
                var xdoc_template = new XmlDocument();
                // Load throws on a missing file or invalid XML; the exception passes to the caller
                // after the finally block resets the cursor.
                xdoc_template.Load(template_file_name);

                // add namespace
                var xnsmgr = new XmlNamespaceManager(xdoc_template.NameTable);
                // The prefix must match the XSLT namespace URI, otherwise the xsl: paths below
                // would find nothing.
                xnsmgr.AddNamespace("xsl", "http://www.w3.org/1999/XSL/Transform");
                var output_method = (XmlAttribute)xdoc_template.SelectSingleNode("xsl:stylesheet/xsl:output/@method", xnsmgr);
                file_extension = ".html";
                if (output_method != null) { file_extension = output_method.Value; }
                var param_defs = xdoc_template.SelectNodes("xsl:stylesheet/xsl:param", xnsmgr);

                // new dialog for editing report parameters
                var dlg = new Form();
                int top = 10;
                dlg.Width = 500;
                param_values = new List<System.Windows.Forms.TextBox>();
                param_names = new List<string>();
                var needed_params = new List<XmlElement>();

                foreach (XmlElement param_def in param_defs)
                {
                    string name = param_def.GetAttribute("name");
                    // A name not in existing_param_names, or no list at all, gives -1 and the
                    // parameter is asked for. A name that is found reuses the text box at the same
                    // index.
                    int index = existing_param_names != null ? index = (existing_param_names.IndexOf(name)) : -1;
                    if (index == -1)
                    {
                        needed_params.Add(param_def);
                    }
                    else
                    {
                        // When names are supplied without values, a matched parameter is neither
                        // asked for nor returned.
                        if(existing_param_names != null && existing_param_values != null)
                        {
                            param_names.Add(name);
                            param_values.Add(existing_param_values[index]);
                        }
                    }
                }

                // Every parameter was already known, so no dialog is built or shown and the reused
                // boxes are returned.
                if (needed_params.Count == 0)
                {
                    return true;
                }

                var temp_values = new List<TextBox>();
                var temp_names = new List<string>();
                foreach (XmlElement param_def in needed_params )
                {
                    // A parameter with select="0" takes its value from that expression and is not
                    // offered for editing.
                    string select = param_def.GetAttribute("select");
                    // ignore params with select = "0"
                    if (select != null && select.Equals("0"))
                    {
                        continue;
                    }
                    var lab = new Label();
                    lab.Text = param_def.GetAttribute("name");
                    lab.Left = 10;
                    lab.Top = top;
                    lab.AutoSize = true;

                    var text = new TextBox();
                    text.Name = lab.Text;
                    // The text box starts with the parameter element's inner text, which is its
                    // default content in the template.
                    text.Text = param_def.InnerText.ToString();
                    text.Left = 250;
                    text.Top = top;
                    text.Width = 200;

                    dlg.Controls.Add(lab);
                    dlg.Controls.Add(text);
                    // Rows are 30 pixels apart from a start of 10. With three asked parameters,
                    // top ends at 100, the buttons sit at 100 and the form height is 170.
                    top += 30;
                    temp_values.Add(text);
                    temp_names.Add(lab.Text);

                }

                var ok_button = new Button();
                ok_button.Text = "OK";
                ok_button.Left = dlg.Width - 200;
                ok_button.Top = top;
                // AcceptButton and CancelButton let Enter and Escape close the dialog. Only the OK
                // button carries DialogResult.OK, so other ways of closing count as cancel.
                dlg.AcceptButton = ok_button;
                dlg.Controls.Add(ok_button);

                var cancel_button = new Button();
                cancel_button.Text = "Cancel";
                cancel_button.Left = dlg.Width - 100;
                cancel_button.Top = top;
                dlg.CancelButton = cancel_button;
                dlg.Controls.Add(cancel_button);

                dlg.Height = top + 70;
                ok_button.DialogResult = DialogResult.OK;
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

                // display params dlg
                if (temp_names.Count > 0)
                {
                    DialogResult dialog_result = dlg.ShowDialog();
                    foreach (string name in temp_names)
                    {
                        param_names.Add(name);
                        // New parameters are added after the reused ones, so names and values stay
                        // in the same order by index for the caller.
                        param_values.Add(temp_values[temp_names.IndexOf(name)]);
                    }
                    return dialog_result == DialogResult.OK;
                }
                return true;
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        //Second form of the function, just uses the XMLDocument
        private bool DynamicXslParamDlg(XmlDocument xdoc_template, XmlNamespaceManager xnsmgr, out List<System.Windows.Forms.TextBox> param_values,
                                                        out List<string> param_names, List<string> existing_param_names = null, List<System.Windows.Forms.TextBox> existing_param_values = null)
        {
            // xnsmgr must already map the "xsl" prefix to the XSLT namespace, or no parameters are
            // found and the method returns true at once.
            var param_defs = xdoc_template.SelectNodes("xsl:stylesheet/xsl:param", xnsmgr);

            // new dialog for editing report parameters
            var dlg = new Form();
            int top = 10;
            dlg.Width = 500;
            param_values = new List<TextBox>();
            param_names = new List<string>();
            var needed_params = new List<XmlElement>();

            foreach (XmlElement param_def in param_defs)
            {
                string name = param_def.GetAttribute("name");
                // Index lookup and reuse follow the same rule as the first overload.
                int index = existing_param_names != null ? index = (existing_param_names.IndexOf(name)) : -1;
                if (index == -1)
                {
                    needed_params.Add(param_def);
                }
                else
                {
                    if(existing_param_names != null && existing_param_values != null)
                    {
                        param_names.Add(name);
                        param_values.Add(existing_param_values[index]);
                    }
                }
            }

            if (needed_params.Count == 0)
            {
                return true;
            }

            var temp_values = new List<TextBox>();
            var temp_names = new List<string>();
            foreach (XmlElement param_def in needed_params)
            {
                string select = param_def.GetAttribute("select");
                // ignore params with select = "0"
                if (select != null && select.Equals("0"))
                {
                    continue;
                }
                var lab = new Label();
                lab.Text = param_def.GetAttribute("name");
                lab.Left = 10;
                lab.Top = top;
                lab.AutoSize = true;

                var text = new TextBox();
                text.Name = lab.Text;
                text.Text = param_def.InnerText.ToString();
                text.Left = 250;
                text.Top = top;
                text.Width = 200;

                dlg.Controls.Add(lab);
                dlg.Controls.Add(text);
                top += 30;
                temp_values.Add(text);
                temp_names.Add(lab.Text);
            }

            var ok_button = new Button();
            ok_button.Text = "OK";
            ok_button.Left = dlg.Width - 200;
            ok_button.Top = top;
            dlg.AcceptButton = ok_button;
            dlg.Controls.Add(ok_button);

            var cancel_button = new Button();
            cancel_button.Text = "Cancel";
            cancel_button.Left = dlg.Width - 100;
            cancel_button.Top = top;
            dlg.CancelButton = cancel_button;
            dlg.Controls.Add(cancel_button);

            // Form height follows the number of rows: 70 pixels are added below the button row.
            dlg.Height = top + 70;
            ok_button.DialogResult = DialogResult.OK;

            // display params dlg
            if (temp_names.Count > 0)
            {
                var result = dlg.ShowDialog();
                foreach (string name in temp_names)
                {
                    param_names.Add(name);
                    param_values.Add(temp_values[temp_names.IndexOf(name)]);
                }
                // Values typed in the text boxes are read later by the caller through the returned
                // TextBox objects, not copied here.
                return result == DialogResult.OK;
            }
            return true;
        }

        /// <summary>
        /// Shows only panel p among the direct child controls of f whose exact type is Panel; a
        /// control of a derived type is left unchanged. When p is the main panel, the tools menu is
        /// also enabled and the tab control moves to the page whose index is tab's numeric value.
        /// </summary>
        private void SetPanelVisible(FrmXcCompetition f, Panel p, FsTab tab)
        {
            // configure visibility of panels in window f
            // show panel p, rest hidden
            foreach (Control c in f.Controls)
            {
                if (c.GetType() == typeof(Panel))
                {
                    c.Visible = c.Equals(p);
                }
            }
            // enable tools menu
            if (ctr_panel1.Equals(p))
            {
                ctr_tools_mi.Enabled = true;
                tabControl.SelectedIndex = (int)tab;
            }
        }


        /// <summary>
        /// Imports selected tasks from another competition file into this one, merging in any
        /// pilots the target lacks. It requires a saved competition and stops quietly on any
        /// cancelled dialog or empty selection. After copying it shows a summary, rebuilds the
        /// competition, task and participant views, and marks the document as changed. Errors
        /// anywhere are reported through HandleException, not rethrown.
        /// </summary>
        private void ImportTasksFromAnotherFsdb()
        {
            if (!Comp_saved)
            {
                MessageBox.Show("Save the competition first.", Program.Name(),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                return;
            }

            try
            {
                // open FSDB file
                var file_dialog = new OpenFileDialog
                {
                    Title = "Select FSDB file to import pilots and tasks from",
                    Filter = "FS database files (*.fsdb)|*.fsdb|All files (*.*)|*.*",
                    FilterIndex = 0
                };

                if (file_dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }

                // Paths inside the source file are relative to its folder, which is kept so
                // CopyTasks can make them absolute.
                var source_fsdb = Fsdb.Open(file_dialog.FileName);
                var fsdb_root_path = Path.GetDirectoryName(file_dialog.FileName);

                int[] selected_task_ids;
                if (source_fsdb.Xdoc.SelectNodes("//FsTasks/FsTask").Count > 0)
                {
                    // choose tasks to import from source fsdb
                    var select_dlg = new FrmTaskList(source_fsdb, false, null);
                    if (select_dlg.ShowDialog(this) != DialogResult.OK)
                    {
                        return;
                    }
                    selected_task_ids = select_dlg.SelectedTasks;
                    if (selected_task_ids.Length < 1)
                    {
                        return;
                    }
                }
                else
                {
                    MessageBox.Show("Competition has no tasks, nothing to import", Program.Name(),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                    return;
                }

                // figure out which participants from source will be missing in target
                var missing_participant_ids = FindMissingParticipants(_fsdb, source_fsdb);
                var missing_participant_count = missing_participant_ids.Count;

                // merge missing pilots
                var imported_participant_ids = MergeParticipants(_fsdb, source_fsdb, true);
                var imported_participant_count = imported_participant_ids.Count;

                // copy tasks
                try
                {
                    // don't trigger upFsdb_register_task_op *or* XmlDocChanged events in the following operations
                    _fsdb.SetXmlDocumentEventHandlers(false);

                    var progressWorker = new ProgressWorker("Importing task",
                        "Importing task...", ProgressBarStyle.Marquee);
                    try
                    {
                        progressWorker.DoWork += delegate
                        {
                            // Existing dirty tasks in the target are scored before new tasks are
                            // appended.
                            RescoreDirtyTasks(_fsdb, progressWorker);
                            CopyTasks(_fsdb, source_fsdb, selected_task_ids, imported_participant_ids, missing_participant_ids, fsdb_root_path);
                        };
                        progressWorker.RunAsync(null);
                    }
                    finally
                    {
                        if (progressWorker != null)
                        {
                            ((IDisposable)progressWorker).Dispose();
                        }
                    }
                }
                catch (Exception e2)
                {
                    HandleException(e2);
                }
                finally
                {
                    _fsdb.SetXmlDocumentEventHandlers(true);
                }

                string info_message = "FSDB task import complete\r\n";
                info_message += "Imported " + selected_task_ids.Length.ToString() + " task" + (selected_task_ids.Length == 1 ? "\r\n" : "s\r\n");
                info_message += "Imported " + imported_participant_ids.Count.ToString() + " participant" + (imported_participant_ids.Count == 1 ? "\r\n" : "s\r\n");
                info_message += "Participant conflicts:\r\n";
                int conflicts = 0;
                // A conflict is counted for an entry whose two ids differ and whose flag is true.
                foreach (var pid_imported in imported_participant_ids.Keys)
                {
                    int pid_open = imported_participant_ids[pid_imported].Key;
                    if (pid_open != pid_imported)
                    {
                        if (imported_participant_ids[pid_imported].Value)
                        {
                            conflicts++;
                            var destination_pilot_details = _fsdb.GetParticipantAttributes(pid_imported);
                            var source_pilot_details = _fsdb.GetParticipantAttributes(pid_open);
                            info_message += pid_open.ToString() + " " + source_pilot_details["name"] + " / " + pid_imported.ToString() + " " + destination_pilot_details["name"] + "\r\n";
                        }
                    }
                }
                info_message += "(" + conflicts.ToString() + ")";
                MessageBox.Show(info_message, Program.Name(),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);

                // Re-initialize UI (competition name, nbr of tasks and  nbr of pilots ) and update window title
                _ph.NotInit = false;
                // NotInit is cleared before each Init so the views reload from the changed
                // document.
                ctr_UcTasks.NotInit = false;
                ctr_UcCompetition.Init(_fsdb);
                ctr_UcTasks.Participants_uptodate = false;
                ctr_UcTasks.Init(_fsdb);
                _ph.InitParticipantsGridView(_fsdb);
                ctr_save_competition.Enabled = true;
                ctr_save_competition_as.Enabled = true;
                // set xml document changed flag
                _fsdb.Xdoc_saved = false;
                SetFsdbSavedStatusInfo();
            }
            catch (Exception e)
            {
                HandleException(e);
            }
        }

        /// <summary>
        /// Collects every task in fsdb whose Dirty attribute is exactly "1" and scores them in one
        /// ScoreTasks call, passing along the progress worker. A task without the attribute or with
        /// any other value is left as it is.
        /// </summary>
        private void RescoreDirtyTasks(Fsdb fsdb, ProgressWorker progressWorker)
        {
            int[] task_ids = fsdb.GetTaskIds();
            List<int> task_id_list = new List<int>();
            foreach (int task_id in task_ids)
            {
                var task_element = fsdb.XE_FsTask(task_id);
                if (task_element.HasAttribute("Dirty") && task_element.GetAttribute("Dirty").Equals("1"))
                {
                    task_id_list.Add(task_id);
                }
            }
            ScoreTasks(fsdb, task_id_list.ToArray(), true, null, true, progressWorker);
        }


        /// <summary>
        /// Appends copies of the selected source tasks to the target document with new ids and
        /// names, and with absolute waypoint and tracklog paths. In each copy, pilot ids are
        /// remapped through imported_participant_ids: the key is the source id and Value.Key the
        /// target id. Before that, in every existing target task, the flight data of merged pilots
        /// whose flag is true is cleared. The caller's missing_participant_ids list is changed
        /// here.
        /// </summary>
        private void CopyTasks(Fsdb target_fsdb, Fsdb source_fsdb, int[] selected_task_ids, Dictionary<int, KeyValuePair<int, bool>> imported_participant_ids, List<int> missing_participant_ids, string fsdb_root_path)
        {
            XmlDocument dest_xml_doc = target_fsdb.Xdoc;
            var destination_xe_tasks = target_fsdb.XE_FsTasks();

            int latest_task_id;

            // remove imported pilots from missing_participant_ids, these will be handled when copying tasks
            foreach (KeyValuePair<int, bool> kv in imported_participant_ids.Values)
            {
                // Pilots that the merge placed in the target are taken out of the missing list, so
                // only pilots absent from the target have their data cleared later.
                missing_participant_ids.Remove((int)kv.Key);
            }

            // clear flight data of imported pilots in the existing tasks of the destination fsdb
            latest_task_id = 0;
            int[] task_ids = target_fsdb.GetTaskIds();
            foreach (int task_id in task_ids)
            {
                foreach (KeyValuePair<int, bool> kv in imported_participant_ids.Values)
                {
                    if (kv.Value)
                    {
                        //the participant attributes already existed, so the data need to be removed
                        target_fsdb.Task_Participant_FlightData_Set_ABS(task_id, kv.Key, "");
                    }
                }
                // Tracks the highest existing task id so imported tasks get fresh ids. For
                // example, existing ids 1, 2 and 4 make two imported tasks 5 and 6.
                if (task_id > latest_task_id) { latest_task_id = task_id; }
            }

            // copy the selected tasks
            foreach (int xe in selected_task_ids)
            {
                // A selected id with no matching source task is skipped and uses up no new id.
                var source_task = source_fsdb.XE_FsTask(xe);
                if (source_task != null)
                {
                    // ImportNode with deep=true copies the whole task subtree into the target
                    // document, so the source document is not changed.
                    var import_task = dest_xml_doc.ImportNode(source_task, true) as XmlElement;
                    //set ids
                    import_task.SetAttribute("id", (++latest_task_id).ToString());
                    //set name
                    var stask_name = source_fsdb.XE_FsCompetition().GetAttribute("name") + " ";
                    if (source_task.HasAttribute("name") && source_task.GetAttribute("name").Length > 0)
                    {
                        stask_name += source_task.GetAttribute("name");
                    }
                    else
                    {
                        stask_name += "T" + source_task.GetAttribute("id");
                    }
                    // The name is the source competition name followed by the task name, or "T"
                    // plus the source task id when the task has no name. For example, source
                    // "Open" and an unnamed task 3 give "Open T3".
                    import_task.SetAttribute("name", stask_name);
                    //adjust paths
                    var waypoint_path = Path.Combine(fsdb_root_path, import_task.GetAttribute("waypoints_file"));
                    import_task.SetAttribute("waypoints_file", waypoint_path);
                    var tracklogpath = Path.Combine(fsdb_root_path, import_task.GetAttribute("tracklog_folder"));
                    import_task.SetAttribute("tracklog_folder", tracklogpath);
                    //add to task list
                    destination_xe_tasks.AppendChild(import_task);
                    // remap participant ids
                    var participants = target_fsdb.XE_FsParticipants(latest_task_id).SelectNodes("FsParticipant");
                    foreach (XmlElement participant in participants)
                    {
                        var source_pilot_id = int.Parse(participant.GetAttribute("id"));
                        // Participants with no entry in the map keep their source id.
                        if (imported_participant_ids.ContainsKey(source_pilot_id))
                        {
                            var destination_pilot_id = imported_participant_ids[source_pilot_id].Key;
                            participant.SetAttribute("id", destination_pilot_id.ToString());
                        }
                    }
                    // remove data for missing pilots
                    foreach (int missing_id in missing_participant_ids)
                    {
                        target_fsdb.Task_Participant_FlightData_Set_ABS(latest_task_id, missing_id, "");
                    }
                }
            }
        }

        /// <summary>
        /// Shows an exception's full text, including stack trace, in an error box, followed by its
        /// inner exception's text when there is one. Being static, it can be called without a form
        /// instance.
        /// </summary>
        public static void HandleException(Exception exception)
        {
            // prepare exception message and display dialog box
            string msg = exception.ToString();
            if (exception.InnerException != null)
            {
                msg += "\r\n" + exception.InnerException.ToString();
            }

            // replace any NUL characters in the message with a visible "\0"
            msg = msg.Replace("\0", "\\0");

            // Any NUL was replaced before this point because the native message box would stop
            // displaying the text at the first NUL.
            MessageBox.Show(msg, Program.Name(),
                MessageBoxButtons.OK,
                MessageBoxIcon.Error);
        }

        /// <summary>
        /// Writes or generates one result for the task for all participants, then one result for
        /// each category. Categories whose filter matches nobody are skipped but still count toward
        /// progress. progressWorker must not be null. Returns false when cancellation is seen
        /// before any run, and true after all runs. If writing to files and the OutputOpenExplorer
        /// setting is on, the folder of the last produced result is opened in Explorer.
        /// </summary>
        private bool ReportAllTaskResults(bool write_to_file, int task_id, ProgressWorker progressWorker,
            string template_file_name = "", List<string> param_names = null,
            List<TextBox> param_values = null, string file_extension = "")
        {
            // Get a list of categories
            var categories = this._fsdb.GetCategories();

            // Tally the total number of runs, with +1 for overall...
            var total = categories.Count + 1;
            // With three categories, total is 4, so progress moves through 25, 50, 75 and 100
            // percent.
            var current = 1;

            // Update the progress bar if possible.
            var progress = (int)((current * 100.0) / total);
            if (progressWorker.CancellationPending) return false;

            // The first run uses OVERALL as filter information and OVERALL_NAME as label, and
            // every competition participant id goes in.
            var filter_info = OVERALL;
            var passed_participants = new List<int>();

            //Get the overall results first
            foreach (var id in this._fsdb.Competition_Participants_Get_ids())
            {
                // Participant ids are stored as strings in the document and parsed here; a
                // non-numeric id throws.
                passed_participants.Add(Int32.Parse(id));
            }

            //Save off last returned result so we can open the file in Explorer if needed.
            string full_result_name = ReportTaskResult(task_id, passed_participants, filter_info, template_file_name,
                param_names, param_values, file_extension, false, OVERALL_NAME, "", write_to_file, progressWorker);
            progressWorker.ReportProgress(progress, $"Results {current} of {total}: Overall");

            foreach (var category in categories.Values)
            {
                if (progressWorker.CancellationPending) return false;
                current++;
                // FilterCategory may return null when the document has no participants at all,
                // which is handled the same as an empty list.
                passed_participants = FilterCategory(category, out filter_info);
                if (passed_participants != null && passed_participants.Count > 0)
                {
                    full_result_name = ReportTaskResult(task_id, passed_participants, filter_info, template_file_name,
                        param_names, param_values, file_extension, !category.Use_filter, category.Name, category.Filter_from_category, write_to_file, progressWorker);
                }
                progress = (int)((current * 100.0) / total);
                // Set the Status to be the current task being processed
                progressWorker.ReportProgress(progress, $"Results {current} of {total}: {category.Name}");
            }

            // full_result_name holds the last written path; an empty string means no file was
            // produced, so Explorer is not opened.
            if (write_to_file && full_result_name.Length > 0 && Properties.Settings.Default.OutputOpenExplorer)
            {
                var result_folder = Path.GetDirectoryName(full_result_name);
                System.Diagnostics.Process.Start("explorer.exe", result_folder);
            }
            return true;
        }

        /// <summary>
        /// Runs one team report per team definition and continues the caller's progress count, so
        /// count and total cover the whole batch. For example, count 4 and total 6 give 83 and 100
        /// percent for two teams. Returns the result of the last ReportTeamResult call, or an empty
        /// string when no teams are defined. Cancellation returns the last value obtained so far.
        /// </summary>
        private string AutomaticTeamResults(bool write_to_file, bool task_only, ProgressWorker progressWorker,
            int count, int total, string template_file_name, List<string> param_names, List<TextBox> param_values, string file_extension,
            int[] selected)
        {
            string return_value = "";
            // Team Results
            // Get the team definitions
            int progress;
            var team_definitions = this._fsdb.GetTeamDefinitions();
            if (team_definitions.Count == 0)
            {
                return "";
            }

            foreach (var team_def in team_definitions.Values)
            {
                // count is a local copy, so the caller's counter does not advance.
                if (progressWorker.CancellationPending) return return_value;
                count++;
                // Update the progress bar if possible.
                progress = (int)((count * 100.0) / total);

                progressWorker.ReportProgress(progress, $"Results {count} of {total}: Team {team_def.Name}");
                return_value = ReportTeamResult(team_def, task_only, false, selected, template_file_name,
                     file_extension, param_names, param_values, write_to_file, true, progressWorker);
            }
            return return_value;
        }


        /// <summary>
        /// Returns the participant ids that the category's selectors pass, combined by
        /// Util.ConsolidateFilteredIds. It returns null when the document has no participants in
        /// its first participant list. filter_info is built as readable text: with a source
        /// category "Open" and selectors A and B it reads "Open ranking where A and B", and without
        /// a source category it reads "A and B".
        /// </summary>
        private List<int> FilterCategory(CompCategory category, out string filter_info)
        {
            filter_info = "";
            List<int> passed_participants = null;
            // query fsdb for participants with the attribute
            XmlNodeList participant_elements =
                this._fsdb.Xdoc.SelectNodes(
                    "Fs/FsCompetition/FsParticipants[1]/FsParticipant");
            // filter_info is already set to an empty string, so callers get a defined out value
            // even on this early return.
            if (participant_elements.Count == 0)
            {
                return passed_participants;
            }

            if (!String.IsNullOrEmpty(category.Filter_from_category))
            {
                filter_info = category.Filter_from_category + " ranking where ";
            }

            var passes = new List<List<int>>();
            foreach (CompCategorySelector selector in category.Selectors)
            {
                // The test on a trailing space keeps " and " from following the word "where", so
                // only selectors after the first are joined with it.
                if (filter_info.Length > 0 && !filter_info.EndsWith(" "))
                {
                    filter_info += " and ";
                }
                filter_info += selector.ToString();
                // Each selector gives its own id list; combining them is left to
                // Util.ConsolidateFilteredIds, which also receives an empty list when the category
                // has no selectors.
                passes.Add(_fsdb.Filter_Participants_By_Attribute(selector));
            }
            return Util.ConsolidateFilteredIds(passes);

        }
    }
}
