/*
 * A WinForms user control that edits the competition-level settings of an Fsdb document: identity,
 * dates, UTC offset, discipline, FAI sanctioning, discard factor, waypoint and result-template
 * files, scoring formula, categories and team definitions. Init first resets the controls with
 * EmptyFields and then loads the document's competition attributes into them with InitUI. Edits
 * from then on set DataHasChanged, which enables Save and Undo. SaveSettings validates the input
 * and writes the values back onto FsCompetition. It also copies sanctioning, discard factor and
 * discipline into the FsScoreFormula elements, and clears competition or task results when a
 * change affects scoring. Undo, and the "No" answer in HasUnsavedChanges, reload everything from
 * the document through Init, which discards pending edits and pending result removals.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Text;
using System.Globalization;
using System.Linq;
using System.Xml;

using WelviTro;
using WelviTro.FsFsdb.FsdbUtil;
using WelviTro.FsGeo;
using WelviTro.IfSfInterface;
using WelviTro.QuaraVo;


namespace WelviTro.FsFsdb
{
    public partial class UcCompetition : UserControl
    {
        /// <summary>
        /// Set to true when saving rewrites categories or team definitions, when it clears task
        /// results, and when it replaces task formulas. Nothing in this control sets it back to
        /// false.
        /// </summary>
        public bool TaskStateChanged { get; set; }

        /// <summary>
        /// Document being edited. It stays null until Init runs, which NotInit reports.
        /// </summary>
        private Fsdb _fsdb = null;
        /// <summary>
        /// Formula being edited. It can be the competition's own FsScoreFormula, a first task's
        /// FsScoreFormula read from the older layout, a detached element created for a new
        /// competition, or a detached copy returned by the formula editor.
        /// </summary>
        XmlElement _xe_FsScoringFormula = null;
        /// <summary>
        /// Categories keyed by name. ctr_categories_list shows each one's ToString text, and the
        /// handlers look an entry up again through the part of that text before the first ':'.
        /// </summary>
        private SortedDictionary<string, CompCategory> _categories;
        /// <summary>
        /// Team definitions keyed by name. They are kept in step with ctr_team_definitions_list in
        /// the same way as the categories.
        /// </summary>
        private SortedDictionary<string, CompTeamDefinition> _teamDefinitions;
        /// <summary>
        /// Backing field for DataHasChanged. Write it through that property so the Save and Undo
        /// buttons follow its value.
        /// </summary>
        private bool _hasUnsavedChanges = false;
        /// <summary>
        /// An empty string means no waypoints file. A file picked in the dialog is stored relative
        /// to the folder of the Fsdb file, and a relative value is resolved against Fsdb_path
        /// before it is checked.
        /// </summary>
        private string _waypointsFile = null;

        /// <summary>
        /// The four template paths follow the same rules as _waypointsFile: empty means none, and a
        /// dialog pick is stored relative to the Fsdb folder.
        /// </summary>
        private string _taskTemplateFile = null;
        private string _taskTeamTemplateFile = null;
        private string _compTemplateFile = null;
        private string _compTeamTemplateFile = null;

        /// <summary>
        /// Numbers stored in the fai_sanctioning attribute: Unsanctioned is 0, Category1 is 1 and
        /// Category2 is 2.
        /// </summary>
        private enum FaiSanctioning { Unsanctioned, Category1, Category2 }
        /// <summary>
        /// Positions in ctr_sanctioning, matching the designer's item order "Undefined",
        /// "Unsanctioned", "Cat. 2", "Cat. 1". The stored number and the combo index therefore
        /// differ: a stored 1 (Category1) selects index 3.
        /// </summary>
        private enum FaiSanctioningIndex { UndefinedIndex, UnsanctionedIndex, Category2Index, Category1Index }

        /// <summary>
        /// One scoring-formula plug-in found by EditScoreFormula. Id and Description come from the
        /// version resource of its FsSf_*.dll file.
        /// </summary>
        internal struct SfInfo
        {
            internal string Id;
            internal string file_path;
            internal string Description;

            /// <summary>
            /// The list box in FrmScoringFormulas shows each entry through ToString, so the user
            /// sees the Id.
            /// </summary>
            public override string ToString()
            {
                return Id;
            }
        }

        public UcCompetition()
        {
            // The UTC offset combo is filled here, once and before any Init, so that
            // SelectUtcOffset always has items to match against.
            InitializeComponent();
            PopulateUtcOffsetCombo();
        }

        // ----- competition-center UTC offset helpers -----
        private static string FormatUtcOffset(double v)
        {
            // The sign is handled separately, so hours and minutes are formatted from the absolute
            // value. For example, -3.5 gives neg true, abs 3.5, hrs 3 and mins 30, which formats
            // as "-03:30", and 5.75 formats as "05:45".
            bool neg = v < 0;
            double abs = Math.Abs(v);
            int hrs = (int)abs;
            // The fractional hour is rounded to whole minutes, so 0.75 of an hour becomes 45.
            int mins = (int)Math.Round((abs - hrs) * 60.0);
            return neg
                ? string.Format("-{0:D2}:{1:D2}", hrs, mins)
                : string.Format("{0:D2}:{1:D2}", hrs, mins);
        }

        /// <summary>
        /// The combo is owner-drawn because its items are raw double hours. Each item is shown as a
        /// ±hh:mm string while the item value stays numeric for saving.
        /// </summary>
        private void ctr_utc_offset_DrawItem(object sender, DrawItemEventArgs e)
        {
            // DrawItem can be raised with index -1, for example when nothing is selected, and
            // there is then no item to format.
            if (e.Index < 0) return;
            e.DrawBackground();
            // This cast depends on PopulateUtcOffsetCombo having added only boxed doubles.
            string display = FormatUtcOffset((double)ctr_utc_offset.Items[e.Index]);
            // The selected row is drawn with highlight text on the highlight background that
            // DrawBackground paints.
            var textColor = ((e.State & DrawItemState.Selected) != 0)
                ? SystemColors.HighlightText
                : SystemColors.ControlText;
            // The text is right-aligned so the hh:mm strings line up in the column.
            TextRenderer.DrawText(e.Graphics, display,
                e.Font ?? ctr_utc_offset.Font, e.Bounds, textColor,
                TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
            e.DrawFocusRectangle();
        }

        private void PopulateUtcOffsetCombo()
        {
            // UtcOffsets.ValidOffsets defines both the order and the full set of choices;
            // SaveSettings later writes the selected item back as a number.
            foreach (double v in UtcOffsets.ValidOffsets)
            {
                ctr_utc_offset.Items.Add(v);
            }
        }

        private void SelectUtcOffset(double v)
        {
            // A value that UtcOffsets.IsValid rejects falls back to 0.0. If no item matches the
            // target, the current selection is left unchanged.
            double target = UtcOffsets.IsValid(v) ? v : 0.0;
            foreach (object item in ctr_utc_offset.Items)
            {
                // The items are doubles, so they are compared with a tiny tolerance rather than
                // with ==.
                if (Math.Abs((double)item - target) < 1e-9)
                {
                    ctr_utc_offset.SelectedItem = item;
                    return;
                }
            }
        }

        /// <summary>
        /// True until Init has supplied a document; callers can check it before invoking anything
        /// that reads _fsdb.
        /// </summary>
        public bool NotInit
        {
            get { return _fsdb == null; }
        }

        // Determines if task results need to be removed after saving settings. This is needed e.g.
        // after changing the nomLaunchTime which has an influence on the results calculation.
        private bool RemoveTaskResults { get; set; }

        // Determines if the competition results need to be removed after saving settings.
        private bool RemoveCompResults { get; set; }

        /// <summary>
        /// The order matters. FixFsdb may drop a stale competition formula before InitUI looks for
        /// one, and EmptyFields resets every control so that attributes missing from this document
        /// do not keep the values of a previous load. DataHasChanged is cleared last because
        /// filling the controls fires their change events, which set it to true. Resetting the two
        /// Remove flags here also drops any result removal requested by unsaved deletions.
        /// </summary>
        public void Init(Fsdb fsdb)
        {
            _fsdb = fsdb;
            RemoveTaskResults = false;
            RemoveCompResults = false;
            FixFsdb();
            EmptyFields();
            InitUI();
            DataHasChanged = false;
        }

        public void InitUI()
        {
            // All values below come from the attribute dictionary. Missing keys leave defaults,
            // such as "0" for the id and now or tomorrow for the dates.
            Dictionary<string, string> comp_attributes = _fsdb.GetCompAttributes();

            ctr_id.Text = comp_attributes.ContainsKey("id") ? comp_attributes["id"] : "0";
            ctr_name.Text = comp_attributes.ContainsKey("name") ? comp_attributes["name"] : "";
            ctr_location.Text = comp_attributes.ContainsKey("location") ? comp_attributes["location"] : "";
            // From is assigned before To. Its ValueChanged handler moves ctr_dateTo.MinDate to the
            // stored start, so the To value is checked against the real start date. DateTime.Parse
            // throws on a malformed stored date.
            ctr_dateFrom.Value = comp_attributes.ContainsKey("from") ? DateTime.Parse(comp_attributes["from"])
                : DateTime.Now;
            ctr_dateTo.Value = comp_attributes.ContainsKey("to") ? DateTime.Parse(comp_attributes["to"])
                : DateTime.Now + TimeSpan.FromDays(1);
            ctr_notes.Text = comp_attributes.ContainsKey("notes") ? comp_attributes["notes"]
                : "";
            // Both the short codes pg and hg and the long names are accepted. An unknown or
            // missing discipline leaves both radio buttons unchecked, and ValidateSettings then
            // refuses to save.
            ctr_pg.Checked = comp_attributes.ContainsKey("discipline") ? comp_attributes["discipline"].Equals("pg") || comp_attributes["discipline"].Equals("paragliding") : false;
            ctr_hg.Checked = comp_attributes.ContainsKey("discipline") ? comp_attributes["discipline"].Equals("hg") || comp_attributes["discipline"].Equals("hanggliding") : false;
            // Category mode is "filter" or "score". If neither matches, the filter option is
            // forced on further down.
            ctr_rb_category_filter.Checked = comp_attributes.ContainsKey("categories") ? comp_attributes["categories"].Equals("filter") : false;
            ctr_rb_category_score.Checked = comp_attributes.ContainsKey("categories") ? comp_attributes["categories"].Equals("score") : false;

            double dblValue;
            // ftv_factor is preferred over the older discard_factor attribute. Each is a fraction
            // that is scaled to percent for the control, so 0.25 becomes 25. The up-down keeps its
            // default range of 0 to 100, and setting a value outside its range throws.
            if (comp_attributes.ContainsKey("ftv_factor") && Util.ParseDouble(comp_attributes["ftv_factor"], out dblValue))
            {
                ctr_discard_factor.Value = (decimal)dblValue * 100;
            }
            else if (comp_attributes.ContainsKey("discard_factor") && Util.ParseDouble(comp_attributes["discard_factor"], out dblValue))
            {
                ctr_discard_factor.Value = (decimal)dblValue * 100;
            }

            // A parsed offset that is not in the valid list selects 0.0 through SelectUtcOffset. A
            // missing or unparsable attribute keeps the 0.0 set by EmptyFields.
            if (comp_attributes.ContainsKey("utc_offset") && Util.ParseDouble(comp_attributes["utc_offset"], out dblValue))
            {
                SelectUtcOffset(dblValue);
            }

            if (comp_attributes.ContainsKey("fai_sanctioning") && Util.ParseInt(comp_attributes["fai_sanctioning"], out int iValue))
            {
                // Example: a stored "2" is Category2 and selects index 2 ("Cat. 2"), while a
                // stored "1" selects index 3 ("Cat. 1"). Any other number selects Undefined.
                switch ((FaiSanctioning)iValue)
                {
                    case FaiSanctioning.Unsanctioned:
                        ctr_sanctioning.SelectedIndex = (int)FaiSanctioningIndex.UnsanctionedIndex;
                        break;
                    case FaiSanctioning.Category1:
                        ctr_sanctioning.SelectedIndex = (int)FaiSanctioningIndex.Category1Index;
                        break;
                    case FaiSanctioning.Category2:
                        ctr_sanctioning.SelectedIndex = (int)FaiSanctioningIndex.Category2Index;
                        break;
                    default:
                        ctr_sanctioning.SelectedIndex = (int)FaiSanctioningIndex.UndefinedIndex;
                        break;
                }
            }
            else
            {
                ctr_sanctioning.SelectedIndex = (int)FaiSanctioningIndex.UndefinedIndex;
            }

            // VerifyWaypointsFile only updates the label and may show message boxes; its return
            // value is not used during loading.
            _waypointsFile = comp_attributes.ContainsKey("waypoints_file") ? comp_attributes["waypoints_file"]
                : "";
            VerifyWaypointsFile(_waypointsFile);

            ctr_resultsPrefix.Text = comp_attributes.ContainsKey("results_prefix") ? comp_attributes["results_prefix"]
                : "";

            // Each template path is loaded and its label filled. A path that cannot be found shows
            // "not found", while the stored path is kept.
            _taskTemplateFile = comp_attributes.ContainsKey("task_template_file") ? comp_attributes["task_template_file"]
                : "";
            VerifyTemplateFile(_taskTemplateFile, lbl_taskResultsTemplate);
            _taskTeamTemplateFile = comp_attributes.ContainsKey("task_team_template_file") ? comp_attributes["task_team_template_file"]
                : "";
            VerifyTemplateFile(_taskTeamTemplateFile, lbl_taskTeamResultsTemplate);
            _compTemplateFile = comp_attributes.ContainsKey("comp_template_file") ? comp_attributes["comp_template_file"]
                : "";
            VerifyTemplateFile(_compTemplateFile, lbl_compResultsTemplate);
            _compTeamTemplateFile = comp_attributes.ContainsKey("comp_team_template_file") ? comp_attributes["comp_team_template_file"]
                : "";
            VerifyTemplateFile(_compTeamTemplateFile, lbl_compTeamResultsTemplate);

            if (comp_attributes.ContainsKey("team_attribute"))
            {
                // Older documents store a single team definition as attributes on the competition
                // element. SaveSettings removes these attributes.
                CompTeamDefinition team = new CompTeamDefinition();
                team.AttributeName = comp_attributes["team_attribute"];
                if (comp_attributes.ContainsKey("team_first_to_count") && Util.ParseInt(comp_attributes["team_first_to_count"], out iValue))
                {
                    team.FirstToCount = iValue;
                }
                if (comp_attributes.ContainsKey("team_number_to_count") && Util.ParseInt(comp_attributes["team_number_to_count"], out iValue))
                {
                    team.NumberToCount = iValue;
                }

                team.Name = "Team";
                ctr_team_definitions_list.Items.Add(team.ToString());
            }

            if (!ctr_rb_category_filter.Checked && !ctr_rb_category_score.Checked)
            {
                ctr_rb_category_filter.Checked = true;
            }

            // Try to get formula at competition level
            // Version 2
            string xpath_formula = "Fs/FsCompetition/FsScoreFormula";
            // The current layout keeps the formula directly under FsCompetition. The fallback
            // reads the first task's formula from the older layout, so in that case
            // _xe_FsScoringFormula points into a task until SaveSettings places a copy under the
            // competition.
            _xe_FsScoringFormula = _fsdb.Xdoc.SelectSingleNode(xpath_formula) as XmlElement;

            if (_xe_FsScoringFormula == null)
            {
                // Try old version, versionId 1
                xpath_formula = "Fs/FsCompetition/FsTasks/FsTask/FsScoreFormula";
                _xe_FsScoringFormula = _fsdb.Xdoc.SelectSingleNode(xpath_formula) as XmlElement;
            }

            if (_xe_FsScoringFormula != null)
            {
                // A formula without an id is treated like no formula for the button caption.
                string formula_id = _xe_FsScoringFormula.GetAttribute("id");
                if (formula_id.Length > 0)
                {
                    ctr_select_scoring_formula.AutoSize = true;
                    ctr_select_scoring_formula.Text = "&Edit/change '" + formula_id + "' scoring formula ...";
                }
                else
                {
                    ctr_select_scoring_formula.AutoSize = false;
                    ctr_select_scoring_formula.Text = "S&et scoring formula ...";
                }
            }
            else
            {
                ctr_select_scoring_formula.AutoSize = false;
                ctr_select_scoring_formula.Text = "S&et scoring formula ...";
            }

            // This repeats the date-from handler's rule for the case where the From value was
            // assigned without changing, when its ValueChanged does not fire.
            ctr_dateTo.MinDate = ctr_dateFrom.Value;

            // The dictionaries come fresh from the document on every load. The list boxes are
            // rebuilt from them, so the list entries and the dictionary entries are created
            // together.
            _categories = _fsdb.GetCategories();
            ctr_categories_list.Items.Clear();
            foreach (string key in _categories.Keys)
            {
                ctr_categories_list.Items.Add(_categories[key].ToString());
            }

            _teamDefinitions = _fsdb.GetTeamDefinitions();
            ctr_team_definitions_list.Items.Clear();
            foreach (string key in _teamDefinitions.Keys)
            {
                ctr_team_definitions_list.Items.Add(_teamDefinitions[key].ToString());
            }

            // This runs last so that a PG Cat. 1 competition shows 25% and a locked control,
            // whatever factor was stored.
            EnforcePgCat1FtvRule();
        }

        private void FixFsdb()
        {
            // Only a competition without tasks is touched. If any key attribute is missing, or the
            // discipline uses the long "paragliding" or "hanggliding" names, the competition-level
            // formula is deleted. InitUI then finds none, and ValidateSettings demands a new
            // choice before saving.
            if (_fsdb.GetTaskIds().Length == 0)
            {
                string xpath_formula = "Fs/FsCompetition/FsScoreFormula";
                XmlElement xe_scoring_formula = _fsdb.Xdoc.SelectSingleNode(xpath_formula) as XmlElement;
                if (xe_scoring_formula != null)
                {
                    Dictionary<string, string> comp_attributes = _fsdb.GetCompAttributes();
                    // The key check runs first. When a key is missing, || short-circuits, so the
                    // "discipline" lookups below only run when that key exists.
                    if (!(comp_attributes.ContainsKey("fai_sanctioning")
                        && comp_attributes.ContainsKey("utc_offset")
                        && comp_attributes.ContainsKey("discipline")
                        && comp_attributes.ContainsKey("name")
                        && comp_attributes.ContainsKey("location")
                        && comp_attributes.ContainsKey("from")
                        && comp_attributes.ContainsKey("to")
                        && comp_attributes.ContainsKey("categories"))
                        || comp_attributes["discipline"].Equals("paragliding")
                        || comp_attributes["discipline"].Equals("hanggliding"))
                    {
                        xe_scoring_formula.ParentNode.RemoveChild(xe_scoring_formula);
                    }
                }
            }
        }

        private void EmptyFields()
        {
            // These values are the defaults for anything InitUI does not find in the document.
            // Each assignment may fire a change event, which Init cancels out by clearing
            // DataHasChanged at the end.
            ctr_id.Text = "0";
            ctr_name.Text = "";
            ctr_location.Text = "";
            ctr_dateFrom.Value = DateTime.Now;
            ctr_dateTo.Value = DateTime.Now + TimeSpan.FromDays(1);
            ctr_notes.Text = "";
            ctr_resultsPrefix.Text = "";
            SelectUtcOffset(0.0);
            ctr_select_scoring_formula.AutoSize = false;
            ctr_select_scoring_formula.Text = "S&et scoring formula ...";

            ctr_pg.Checked = false;
            ctr_hg.Checked = false;
            ctr_rb_category_filter.Checked = true;
            ctr_rb_category_score.Checked = false;

            ctr_resultsPrefix.Text = "";
            lbl_taskResultsTemplate.Text = "";
            lbl_taskTeamResultsTemplate.Text = "";
            lbl_compResultsTemplate.Text = "";
            lbl_compTeamResultsTemplate.Text = "";

            // Zero is the hang gliding default. Checking PG later raises it to 25 through
            // ctr_pg_CheckedChanged.
            ctr_discard_factor.Value = 0;
            ctr_sanctioning.SelectedIndex = (int)FaiSanctioningIndex.UndefinedIndex;
        }

        private void ctr_save_Click(object sender, EventArgs e)
        {
            // Failures are already reported by SaveSettings in a message box, so the returned flag
            // is not needed here.
            SaveSettings();
        }

        private bool SaveSettings()
        {
            // This is always true here, so any change of category mode below also requests removal
            // of competition results.
            bool competitionDisciplineChanged = true;
            NumberFormatInfo numberFormat = NumberFormatInfo.InvariantInfo;

            try
            {
                // Validation runs before anything is written. It throws ApplicationException on
                // the first problem, and it can also change the id text and the discard factor.
                ValidateSettings();

                // Create or update the competition settings

                Dictionary<string, string> comp_attributes = _fsdb.GetCompAttributes();
                // comp_attributes above holds the values from before this save; it is compared
                // with the new values to decide which results become stale.
                XmlElement xe_competition = _fsdb.XE_FsCompetition();
                xe_competition.SetAttribute("id", ctr_id.Text);
                xe_competition.SetAttribute("name", ctr_name.Text);
                xe_competition.SetAttribute("location", ctr_location.Text);
                // Dates are written in ISO form without the time, which DateTime.Parse in InitUI
                // reads back.
                xe_competition.SetAttribute("from", ctr_dateFrom.Value.ToString("yyyy-MM-dd"));
                xe_competition.SetAttribute("to", ctr_dateTo.Value.ToString("yyyy-MM-dd"));

                if (ctr_utc_offset.SelectedItem == null)
                {
                    throw new ApplicationException("UTC offset is not selected.");
                }

                // The invariant format keeps a dot as the decimal separator whatever the machine's
                // culture; -3.5 is written as "-3.5".
                xe_competition.SetAttribute("utc_offset", ((double)ctr_utc_offset.SelectedItem)
                    .ToString("G", numberFormat));
                xe_competition.SetAttribute("discipline", DisciplineString);
                xe_competition.SetAttribute("waypoints_file", _waypointsFile);
                xe_competition.SetAttribute("results_prefix", ctr_resultsPrefix.Text);
                xe_competition.SetAttribute("task_template_file", _taskTemplateFile);
                xe_competition.SetAttribute("task_team_template_file", _taskTeamTemplateFile);
                xe_competition.SetAttribute("comp_template_file", _compTemplateFile);
                xe_competition.SetAttribute("comp_team_template_file", _compTeamTemplateFile);

                // Old data, remove
                if (xe_competition.HasAttribute("team_attribute"))
                {
                    xe_competition.RemoveAttribute("team_attribute");
                }
                if (xe_competition.HasAttribute("team_first_to_count"))
                {
                    xe_competition.RemoveAttribute("team_first_to_count");
                }
                if (xe_competition.HasAttribute("team_number_to_count"))
                {
                    xe_competition.RemoveAttribute("team_number_to_count");
                }

                // The percent value is stored as a fraction. For example, 25 gives 0.25, written
                // as "0.25" with the invariant format. ftv_factor is always written, while the
                // older discard_factor is deleted.
                var discardFactor = ctr_discard_factor.Value / 100;
                string discardFactorValue = discardFactor.ToString("G", numberFormat);
                xe_competition.SetAttribute("ftv_factor", discardFactorValue);
                if (comp_attributes.ContainsKey("discard_factor"))
                {
                    // A change relative to either the old or the new attribute marks competition
                    // results for removal, because the discard factor affects them.
                    RemoveCompResults |= !comp_attributes["discard_factor"].Equals(discardFactorValue);
                    xe_competition.RemoveAttribute("discard_factor");
                }

                if (comp_attributes.ContainsKey("ftv_factor"))
                {
                    RemoveCompResults |= !comp_attributes["ftv_factor"].Equals(discardFactorValue);
                }

                // ValidateSettings has already rejected an Undefined selection, so this maps only
                // to the three stored values.
                int faiSanctioning = GetFaiSanctioning();
                
                if (!comp_attributes.ContainsKey("fai_sanctioning")
                    || !comp_attributes["fai_sanctioning"].Equals(faiSanctioning))
                {
                    // The plug-in for the formula's id is created and given the new sanctioning
                    // through ChangeFaiSanctioning. Then the sanctioning number is stored on the
                    // competition.
                    var sf = ScoringFormulaFactory.GetSf(_xe_FsScoringFormula.GetAttribute("id"),
                        _xe_FsScoringFormula, false, false, false, false, 0, true);
                        sf.ChangeFaiSanctioning(_xe_FsScoringFormula, faiSanctioning);

                    xe_competition.SetAttribute("fai_sanctioning", faiSanctioning.ToString());
                }

                // "1" marks a paragliding competition and "0" a hang gliding one, written in the
                // same form as in ctr_select_scoring_formula_Click.
                string isPgComp = DisciplineString.Equals("pg", StringComparison.OrdinalIgnoreCase) ? "1" : "0";

                // Set the FAI Sactioning and FTV factor for the Score Formula at competiton level
                _xe_FsScoringFormula.SetAttribute("fai_sanctioning", faiSanctioning.ToString());
                _xe_FsScoringFormula.SetAttribute("ftv_factor", discardFactorValue);
                _xe_FsScoringFormula.SetAttribute("is_pg_comp", isPgComp);

                // Set the FAI Sactioning and FTV factor for all the Score Formulas at task level
                foreach (XmlElement fs_score_formula in xe_competition.SelectNodes("//FsScoreFormula"))
                {
                    // "//" searches the whole document, so every task formula and the competition
                    // formula get the same three values. The explicit lines above still matter
                    // when _xe_FsScoringFormula is detached and not yet in the document.
                    fs_score_formula.SetAttribute("fai_sanctioning", faiSanctioning.ToString());
                    fs_score_formula.SetAttribute("ftv_factor", discardFactorValue);
                    fs_score_formula.SetAttribute("is_pg_comp", isPgComp);
                }

                // If we are switching from seperate scoring to filter, all the category tasks results
                // should be replaced by the month scoring.
                string isFilter = ctr_rb_category_filter.Checked ? "filter" : "score";
                // When the category mode changes, or was never stored, every per-category task
                // result is deleted and only the results with id 'overall' stay.
                if (!comp_attributes.ContainsKey("categories") || !comp_attributes["categories"].Equals(isFilter))
                {
                    XmlNodeList category_task_results = _fsdb.XE_FsTasks().SelectNodes("FsTask/FsTaskResults/FsTaskResult[@id != 'overall']");
                    foreach (XmlNode result in category_task_results)
                    {
                        result.ParentNode.RemoveChild(result);
                    }

                    RemoveCompResults |= competitionDisciplineChanged;
                }
                xe_competition.SetAttribute("categories", isFilter);

                // The categories element is removed and rebuilt from the dictionary on every save.
                // An empty dictionary therefore leaves no categories element.
                XmlElement xe_categories = xe_competition.SelectSingleNode("GaltaVoCategories") as XmlElement;
                if (xe_categories != null)
                {
                    xe_competition.RemoveChild(xe_categories);
                }

                // Categories are written in the order returned by TopologicalCategorySorter.Sort
                // rather than by name.
                foreach (var category in TopologicalCategorySorter.Sort(new List<CompCategory>(_categories.Values)))
                {
                    // Only a category flagged as Modified forces results to be cleared; an
                    // unmodified or newly added one is written again without that.
                    if (category.Modified)
                    {
                        // Only remove task results when modifying a category, not when adding a new one
                        RemoveCompResults = true;
                        RemoveTaskResults = true;
                    }

                    TaskStateChanged = true;
                    category.CreateXml(xe_competition);
                }

                // Create Team results definitions

                XmlElement xe_teams = xe_competition.SelectSingleNode("GaltaVoTeamDefinitions") as XmlElement;
                if (xe_teams != null)
                {
                    xe_competition.RemoveChild(xe_teams);
                }

                // Team definitions are rebuilt in the same way, in dictionary (name) order.
                foreach (var team_definition in _teamDefinitions.Values)
                {
                    if (team_definition.Modified)
                    {
                        // Only remove task results when modifying a category or a team, not when adding a new one
                        RemoveCompResults = true;
                        RemoveTaskResults = true;
                    }

                    TaskStateChanged = true;
                    team_definition.CreateXml(xe_competition);
                }

                // The message appears only when results will be cleared and at least one task is
                // not already marked Dirty.
                if (RemoveTaskResults && HasScoredTasks())
                {
                    MessageBox.Show("Due to the changes to the categories or team definitions, you must re-score all the tasks.",
                        Program.Name(),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                }

                XmlElement xe_comp_notes = xe_competition.SelectSingleNode("FsCompetitionNotes") as XmlElement;
                if (xe_comp_notes == null)
                {
                    // With a null reference node, InsertAfter puts the new notes element first
                    // among the competition's children.
                    xe_comp_notes = xe_competition.InsertAfter(xe_competition.OwnerDocument.CreateElement("FsCompetitionNotes"), null) as XmlElement;
                }
                // Old notes content is removed, and the text is stored as one CDATA section so
                // that any characters in the notes survive unescaped.
                xe_comp_notes.RemoveAll();
                xe_comp_notes.AppendChild(xe_comp_notes.OwnerDocument.CreateCDataSection(ctr_notes.Text));

                // Replace or add formula element

                XmlElement xe = xe_competition.SelectSingleNode("FsScoreFormula") as XmlElement;
                // Only attributes are compared. A different formula replaces the existing one,
                // clears competition results, and offers to update the task formulas. Otherwise
                // the formula goes first under the competition: a node already there is moved, a
                // node under a task is deep-copied, and a detached node is inserted as it is.
                if (xe != null && !FormulaAreEqual(xe, _xe_FsScoringFormula))
                {
                    RemoveCompResults = true;
                    xe_competition.ReplaceChild(_xe_FsScoringFormula, xe);
                    AdjustTaskScoringFormula();
                }
                else
                {
                    // A formula taken from the first task stays in that task; the competition gets a copy.
                    xe_competition.InsertAfter(_xe_FsScoringFormula.ParentNode != null && _xe_FsScoringFormula.ParentNode != xe_competition ? _xe_FsScoringFormula.CloneNode(true) : _xe_FsScoringFormula, null);
                }

                // Remove existing competition results and provisional stuff if necessary

                if (RemoveCompResults)
                {
                    // Competition results are removed once, and the flag is reset so a later save
                    // does not repeat this.
                    _fsdb.RemoveAllCompetitionResults();

                    RemoveCompResults = false;
                }

                if (RemoveTaskResults)
                {
                    foreach (int task_id in _fsdb.GetTaskIds())
                    {
                        // Each task loses its results and is marked dirty; the Dirty attribute is
                        // also what HasScoredTasks checks.
                        _fsdb.RemoveResultsFromTask(task_id);
                        
                        _fsdb.SetTaskDirty(task_id);
                    }

                    TaskStateChanged = true;

                    RemoveTaskResults = false;
                }

                // Signal success

                DataHasChanged = false;
                return true;
            }
            catch (Exception exception)
            {
                // Any exception, from validation or from the XML work, ends up here. Attributes
                // written before the failure are not undone.
                MessageBox.Show(exception.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        private bool HasScoredTasks()
        {
            // A task counts as scored when it has no Dirty attribute. The method stops at the
            // first such task, and it returns false when there are no tasks.
            int[] tasks = _fsdb.GetTaskIds();
            foreach ( int task in tasks)
            {
                XmlElement xe_task = _fsdb.XE_FsTask(task);
                if (!xe_task.HasAttribute("Dirty"))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Checks run in a fixed order, and the first failure throws ApplicationException with a
        /// message meant for the user. Side effects: a blank id is turned into "0", a discipline
        /// change can show a warning, and the PG Cat. 1 rule can reset the discard factor.
        /// </summary>
        private void ValidateSettings()
        {
            if (ctr_sanctioning.SelectedIndex == (int)FaiSanctioningIndex.UndefinedIndex)
            {
                throw new ApplicationException("You must set the FAI sanctioning.\n\nIf unsure, set it to 'unsanctioned'.");
            }

            if (ctr_id.Text == null || ctr_id.Text.Trim().Length == 0)
            {
                // A blank id becomes "0", which then passes the whole-number check below.
                ctr_id.Text = "0";
            }

            int id;
            // Only a string that int.TryParse accepts passes, so "12a" fails and " 12 " passes.
            if (!int.TryParse(ctr_id.Text, out id))
            {
                throw new ApplicationException("A Competition ID is required and must be a whole number.");
            }

            if (DisciplineString.Length == 0)
            {
                throw new ApplicationException("You must select a discipline (paragliding or hang-gliding).");
            }

            if (ctr_name.Text.Length == 0)
            {
                throw new ApplicationException("A name is required.");
            }

            if (ctr_location.Text.Length == 0)
            {
                throw new ApplicationException("A location is required.");
            }

            // Despite its name, this local holds the To date. Only dates are compared, so a
            // one-day competition with equal dates passes.
            DateTime from = ctr_dateTo.Value.Date;
            if (from.CompareTo(ctr_dateFrom.Value.Date) < 0)
            {
                throw new ApplicationException(string.Format(
                    "The \"To\" date ({0}) must be the same or later than the \"From\" date ({1}).",
                    ctr_dateTo.Value.ToShortDateString(), ctr_dateFrom.Value.ToShortDateString()));
            }

            // The text is prepared first so that the error message can show the rejected offset in
            // hh:mm form.
            string utcOffsetText = ctr_utc_offset.SelectedItem != null
                ? FormatUtcOffset((double)ctr_utc_offset.SelectedItem)
                : "(none)";
            if (ctr_utc_offset.SelectedItem == null
                || !UtcOffsets.IsValid((double)ctr_utc_offset.SelectedItem))
            {
                throw new ApplicationException(string.Format(
                    "UTC offset ({0}) is not a valid UTC offset value.", utcOffsetText));
            }

            if (_xe_FsScoringFormula == null)
            {
                throw new ApplicationException("You must set a scoring formula.");
            }

            // This compares the discipline already saved on the competition with the selected one.
            // Documents with no discipline or a long legacy name get no warning, and the warning
            // does not stop the save.
            string competitionDiscipline = _fsdb.XE_FsCompetition().GetAttribute("discipline");
            if (competitionDiscipline != null
                && competitionDiscipline != ""
                && competitionDiscipline != "hanggliding"
                && competitionDiscipline != "paragliding"
                && competitionDiscipline != DisciplineString)
            {
                MessageBox.Show("When changing the discipline (paragliding or hang-gliding)"
                    + " on an existing competition, make sure you also adjust the settings in"
                    + " the scoring formula's advanced settings accordingly:"
                    + "\nCompetition - Set Scoring Formula - Advanced Settings",
                    Program.Name(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // This is applied here as well, so the value that SaveSettings reads afterwards
            // already obeys the PG Cat. 1 rule.
            EnforcePgCat1FtvRule();
        }

        private string DisciplineString
        {
            // The discipline comes from the radio buttons: "pg", "hg", or an empty string when
            // neither is checked, which ValidateSettings rejects.
            get
            {
                string discipline;
                if (ctr_pg.Checked)
                {
                    discipline = "pg";
                }
                else if (ctr_hg.Checked)
                {
                    discipline = "hg";
                }
                else
                {
                    discipline = "";
                }
                return discipline;
            }
        }

        public bool HasUnsavedChanges()
        {
            // The return value means "stay here". Yes saves and returns true only if saving
            // failed. No reloads from the document, dropping the edits, and returns false. Cancel
            // returns true.
            if (DataHasChanged)
            {
                DialogResult result = MessageBox.Show("There are unsaved changes to the competition settings.\n\nDo you want to keep them?",
                    Program.Name(), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                if (result == DialogResult.Yes)
                {
                    return !SaveSettings();
                }
                else if (result == DialogResult.No)
                {
                    Init(_fsdb);
                    return false;
                }
                else
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// This is the same validation as in SaveSettings, without writing anything. It can still
        /// change the id text and the discard factor.
        /// </summary>
        public bool HasValidationErrors()
        {
            try
            {
                ValidateSettings();
                return false;
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return true;
            }
        }

        private void ctr_select_scoring_formula_Click(object sender, EventArgs e)
        {
            // A discipline is required first because is_pg_comp is written onto the formula before
            // the editor opens.
            if (!ctr_pg.Checked && !ctr_hg.Checked)
            {
                MessageBox.Show("You must select a discipline (paragliding or hang-gliding) before selecting the scoring forumla.",
                    Program.Name(),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return;
            }

            try
            {
                XmlElement xe_created = null;
                // When no formula exists yet, a detached element is created. xe_created remembers
                // it so that a cancelled dialog can be detected.
                if (_xe_FsScoringFormula == null)
                {
                    _xe_FsScoringFormula = xe_created = _fsdb.Xdoc.CreateElement("FsScoreFormula");
                }

                // The current sanctioning and discipline are put on the formula before editing, so
                // the plug-in editor sees them.
                _xe_FsScoringFormula.SetAttribute("fai_sanctioning", GetFaiSanctioning().ToString());
                _xe_FsScoringFormula.SetAttribute("is_pg_comp", DisciplineString.Equals("pg", StringComparison.OrdinalIgnoreCase) ? "1" : "0");

                // EditScoreFormula returns the element it was given when the user cancels or
                // nothing is selected; it returns a new element only when the edit was accepted.
                XmlElement xe_formula = EditScoreFormula(_xe_FsScoringFormula);
                // A cancelled pick for a new competition leaves no formula set.
                if (xe_created != null && xe_formula == xe_created)
                {
                    _xe_FsScoringFormula = null;
                }
                else if (xe_formula != null && !FormulaAreEqual(xe_formula, _xe_FsScoringFormula))
                {
                    // The edited copy replaces the working formula, but nothing is written into
                    // the document until SaveSettings runs.
                    _xe_FsScoringFormula = xe_formula;
                    DataHasChanged = true;
                    ctr_select_scoring_formula.AutoSize = true;

                    string formula_id = _xe_FsScoringFormula.GetAttribute("id");

                    if (formula_id.Length > 0)
                    {
                        ctr_select_scoring_formula.Text = "&Edit/change '" + formula_id + "' scoring formula ...";
                    }
                }
            }
            catch (Exception exception)
            {
                FrmXcCompetition.HandleException(exception);
            }
        }

        private bool FormulaAreEqual(XmlElement formula1, XmlElement formula2)
        {
            // Only attribute sets are compared. Child elements are ignored, so two formulas with
            // the same attributes but different children count as equal.
            if (formula1.Attributes.Count != formula2.Attributes.Count)
            {
                return false;
            }

            foreach (XmlAttribute attribute1 in formula1.Attributes)
            {
                string value1 = attribute1.Value;
                // GetAttribute returns an empty string for a missing name. With equal counts, a
                // name missing from formula2 therefore matches only an empty value in formula1.
                string value2 = formula2.GetAttribute(attribute1.Name);
                if (!value1.Equals(value2))
                {
                    return false;
                }
            }

            return true;
        }

        private void AdjustTaskScoringFormula()
        {
            // The question is asked only when tasks exist. With no tasks, the else branch runs and
            // does nothing.
            int[] task_ids = _fsdb.GetTaskIds();

            if (task_ids.Length > 0 && MessageBox.Show("The scoring formula changes will apply to all future tasks.\n\nDo you also want to apply those changes to all " + task_ids.Length + " existing tasks?\n\nThis will set all tasks to NYP and requires re-checking of tracklogs and re-scoring.", Program.Name(),
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                foreach (int task_id in task_ids)
                {
                    // The task id is formatted straight into the XPath, which is safe to do
                    // because it is an int.
                    XmlElement xe_task = _fsdb.XE_FsCompetition().SelectSingleNode(string.Format("FsTasks/FsTask[@id='{0}']", task_id)) as XmlElement;
                    if (xe_task != null)
                    {
                        XmlElement xe = xe_task.SelectSingleNode("FsScoreFormula") as XmlElement;
                        if (xe != null)
                        {
                            // Clone() makes a deep copy, so each task gets its own copy. The task
                            // is then set to NYP and marked dirty, which makes it ready to be
                            // scored again.
                            xe_task.ReplaceChild(_xe_FsScoringFormula.Clone(), xe);
                            _fsdb.Task_Set_All_NYP(task_id);
                            _fsdb.SetTaskDirty(task_id);
                            TaskStateChanged = true;
                        }
                    }
                }
                return;
            }
            else
            {
                // Not updating task features, but adding them if missing
                foreach (int task_id in task_ids)
                {
                    // After a "No", existing task formulas stay as they are, and only tasks with
                    // no formula get a copy.
                    XmlElement xe_task = _fsdb.XE_FsCompetition().SelectSingleNode(string.Format("FsTasks/FsTask[@id='{0}']", task_id)) as XmlElement;
                    if (xe_task != null)
                    {
                        XmlElement xe = xe_task.SelectSingleNode("FsScoreFormula") as XmlElement;
                        if (xe == null)
                        {
                            // Add the scoring formula formula to the task
                            xe_task.AppendChild(_xe_FsScoringFormula.Clone());
                        }
                    }
                }
            }
        }

        private int GetFaiSanctioning()
        {
            // Unsanctioned is the default, so the Undefined index also maps to 0.
            int fai_sanctioning = (int)FaiSanctioning.Unsanctioned;
            switch ((FaiSanctioningIndex)ctr_sanctioning.SelectedIndex)
            {
                case FaiSanctioningIndex.UnsanctionedIndex: fai_sanctioning = (int)FaiSanctioning.Unsanctioned; break;
                case FaiSanctioningIndex.Category1Index: fai_sanctioning = (int)FaiSanctioning.Category1; break;
                case FaiSanctioningIndex.Category2Index: fai_sanctioning = (int)FaiSanctioning.Category2; break;
            }

            return fai_sanctioning;
        }

        // Show the form for setting up a scoring formula
        internal static XmlElement EditScoreFormula(XmlElement xe_FsScoreFormula)
        {
            // This method is internal and static, so other forms can call it; it needs an existing
            // element to start from.
            if (xe_FsScoreFormula == null)
            {
                throw new ApplicationException("FrmCompetition.EditScoreFormula(XmlElement xe_FsScoreFormula): xe_FsScoreFormula was null");
            }

            string formula_id = xe_FsScoreFormula.GetAttribute("id");
            // The available formulas are the FsSf_*.dll files in the application folder. Each
            // file's FileDescription becomes the Id and its Comments the Description.
            string[] sf_dlls = Directory.GetFiles(Application.StartupPath, "FsSf_*.dll", SearchOption.TopDirectoryOnly);

            FrmScoringFormulas dlg_Scoring_formulas = new FrmScoringFormulas();

            // Prefill with the available scoring formulas
            foreach (string dll in sf_dlls)
            {
                SfInfo sfInfo = new SfInfo();
                sfInfo.file_path = dll;
                FileVersionInfo file_version_info = FileVersionInfo.GetVersionInfo(dll);
                sfInfo.Id = file_version_info.FileDescription;
                sfInfo.Description = file_version_info.Comments;

                // FindIndex returns a sorted insertion point, so the list ends up ordered by name,
                // with newer years before older ones.
                int index = FindIndex(dlg_Scoring_formulas.ctr_sf_list.Items, sfInfo.Id);
                dlg_Scoring_formulas.ctr_sf_list.Items.Insert(index, sfInfo);
            }

            // The current formula's id gives the position to select, clamped to the last entry.
            // With an empty list the result is -1, which selects nothing.
            dlg_Scoring_formulas.ctr_sf_list.SelectedIndex = Math.Min(FindIndex(dlg_Scoring_formulas.ctr_sf_list.Items, formula_id), dlg_Scoring_formulas.ctr_sf_list.Items.Count - 1);
            dlg_Scoring_formulas.ctr_sf_list.Select();

            if (dlg_Scoring_formulas.ShowDialog() != DialogResult.OK)
            {
                return xe_FsScoreFormula;
            }

            // Insert the new scoring formula here
            int sel_index = dlg_Scoring_formulas.ctr_sf_list.SelectedIndex;
            if (sel_index < 0)
            {
                return xe_FsScoreFormula;
            }

            SfInfo sf_info = (SfInfo)dlg_Scoring_formulas.ctr_sf_list.SelectedItem;
            XmlElement xe_edited_score_formula = null;

            // With the same plug-in, every attribute and child is kept in a deep copy. With a
            // different plug-in, the children are copied but the attributes are reset to the new
            // id plus the listed nominal values, discipline, sanctioning and discard factor.
            if (xe_FsScoreFormula.GetAttribute("id").Equals(sf_info.Id))
            {
                xe_edited_score_formula = xe_FsScoreFormula.CloneNode(true) as XmlElement;
            }
            else
            {
                xe_edited_score_formula = xe_FsScoreFormula.CloneNode(true) as XmlElement;
                xe_edited_score_formula.Attributes.RemoveAll();
                xe_edited_score_formula.SetAttribute("id", sf_info.Id);
                xe_edited_score_formula.SetAttribute("min_dist", xe_FsScoreFormula.GetAttribute("min_dist"));
                xe_edited_score_formula.SetAttribute("nom_dist", xe_FsScoreFormula.GetAttribute("nom_dist"));
                xe_edited_score_formula.SetAttribute("nom_time", xe_FsScoreFormula.GetAttribute("nom_time"));
                xe_edited_score_formula.SetAttribute("nom_launch", xe_FsScoreFormula.GetAttribute("nom_launch"));
                xe_edited_score_formula.SetAttribute("nom_goal", xe_FsScoreFormula.GetAttribute("nom_goal"));
                xe_edited_score_formula.SetAttribute("is_pg_comp", xe_FsScoreFormula.GetAttribute("is_pg_comp"));
                xe_edited_score_formula.SetAttribute("fai_sanctioning", xe_FsScoreFormula.GetAttribute("fai_sanctioning"));
                xe_edited_score_formula.SetAttribute("ftv_factor", xe_FsScoreFormula.GetAttribute("ftv_factor"));
            }

            // The plug-in edits the copy in place. A false result returns the untouched original,
            // which callers treat as a cancel.
            if (!ScoringFormulaFactory.GetSf(sf_info.Id, null, false, false, false, false, 0, true)
                .EditScoreFormula(xe_edited_score_formula))
            {
                return xe_FsScoreFormula;
            }
            
            return xe_edited_score_formula;
        }

        private static int FindIndex(ListBox.ObjectCollection items, string id)
        {
            // The target id is split into name and year, and the loop stops before the first item
            // that should follow it. Example: with the items [Abc2020, Abc2018], the id Abc2019
            // stops at index 1 (2019 < 2020, then 2019 >= 2018), so it is placed between them.
            int year;
            string name;
            GetNameAndYear(id, out year, out name);

            for (int i = 0; i < items.Count; i++)
            {
                SfInfo item = (SfInfo)items[i];
                int year2;
                string name2;
                GetNameAndYear(item.Id, out year2, out name2);
                // A smaller name goes before the item. On equal names, a larger or equal year goes
                // before the item, and an id without a year goes before the first item with that
                // name.
                int cmp_name = name.CompareTo(name2);
                if (cmp_name < 0)
                {
                    return i;
                }
                else if (cmp_name == 0)
                {
                    if (year > 0)
                    {
                        if (year >= year2)
                        {
                            return i;
                        }
                    }
                    else
                    {
                        return i;
                    }
                }
            }

            // No earlier position was found, so the id goes at the end.
            return items.Count;
        }

        static private void GetNameAndYear(string id, out int year, out string name)
        {
            // The last four characters are taken as a year only when the id is longer than four
            // characters and they parse as an int. For example, "Abc2018" gives the name "Abc" and
            // the year 2018, while "Abc" gives the name "Abc" and the year 0.
            year = 0;
            name = id;

            if (id.Length > 4)
            {
                if (int.TryParse(id.Substring(id.Length - 4), out year))
                {
                    name = id.Substring(0, id.Length - 4);
                }
            }
        }

        private void ctr_hg_CheckedChanged(object sender, EventArgs e)
        {
            // The 25% PG default is swapped for 0% only when the factor still holds exactly that
            // default; any other value the user set is kept.
            if (ctr_hg.Checked && ctr_discard_factor.Value == 25)
            {
                ctr_discard_factor.Value = 0;
            }
            DataHasChanged = true;
        }

        private void ctr_pg_CheckedChanged(object sender, EventArgs e)
        {
            // The rule is applied first, which unlocks the factor when PG is unchecked; then 0
            // becomes the PG default of 25.
            EnforcePgCat1FtvRule();
            if (ctr_pg.Checked && ctr_discard_factor.Value == 0)
            {
                ctr_discard_factor.Value = 25;
            }
            DataHasChanged = true;
        }

        private void ctr_add_category_Click(object sender, EventArgs e)
        {
            try
            {
                // Categories need participants in the first FsParticipants element, so the dialog
                // is not opened without them.
                string xpath_formula = "Fs/FsCompetition/FsParticipants[1]/FsParticipant";
                if (_fsdb.Xdoc.SelectNodes(xpath_formula).Count == 0)
                {
                    MessageBox.Show("Before you can define categories, you must add participants.",
                        Program.Name(),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                    return;
                }

                // The new category starts with the current mode and discard factor. The int cast
                // drops any fraction before dividing, so 25 becomes 0.25.
                CompCategory category = new CompCategory(ctr_rb_category_filter.Checked, (decimal)(int)ctr_discard_factor.Value / 100);
                FrmCategory dlg_category = new FrmCategory(_categories.Keys, category, _fsdb);
                if (dlg_category.ShowDialog() == DialogResult.OK)
                {
                    // Add throws if the name is already a key; the exception handler below reports
                    // it.
                    _categories.Add(category.Name, category);
                    ctr_categories_list.Items.Add(category.ToString());
                    DataHasChanged = true;
                }
            }
            catch (Exception exception)
            {
                FrmXcCompetition.HandleException(exception);
            }
        }

        private void ctr_remove_category_Click(object sender, EventArgs e)
        {
            try
            {
                string item = ctr_categories_list.SelectedItem as string;
                if (item != null)
                {
                    // The name is the list text before the first ':'. This relies on the
                    // category's ToString text starting with its name, so a name containing ':'
                    // would not be found.
                    string name = item.Split(':')[0];

                    List<string> categoriesFilterFrom = new List<string>();
                    // A category that another category uses as "Filter from" cannot be removed;
                    // all such dependants are listed in the warning.
                    foreach (var c in _categories.Values)
                    {
                        if (!String.IsNullOrEmpty(c.Filter_from_category) && c.Filter_from_category.Equals(name))
                        {
                            categoriesFilterFrom.Add(c.Name);
                        }
                    }
                    if (categoriesFilterFrom.Count > 0)
                    {
                        MessageBox.Show(string.Format(
                            "Can't remove category {0}, it is still used as\n\"Filter from\" by the following categories:\n{1}\n\nChange the \"Filter from\" settings of those categories first.",
                            name, string.Join("\n", categoriesFilterFrom.ToArray())),
                            Program.Name(),
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);

                    }
                    else
                    {

                        _categories.Remove(name);
                        ctr_categories_list.Items.Remove(item);
                        DataHasChanged = true;
                        // Removing a category requests that both competition and task results be
                        // cleared on the next save. Undo, or reloading through Init, drops that
                        // request.
                        RemoveCompResults = true;
                        RemoveTaskResults = true;

                        if (ctr_categories_list.Items.Count == 0)
                        {
                            ctr_remove_category.Enabled = false;
                            ctr_edit_category.Enabled = false;
                        }
                    }

                }
            }
            catch (Exception exception)
            {
                FrmXcCompetition.HandleException(exception);
            }
        }

        private void ctr_categories_list_DoubleClick(object sender, EventArgs e)
        {
            EditSelectedCategory();
        }

        private void EditSelectedCategory()
        {
            try
            {
                // A missing selection, or text whose name is no longer a key, ends the method
                // quietly.
                string item = ctr_categories_list.SelectedItem as string;
                string name = item?.Split(':')[0];
                CompCategory category;
                if (name == null || !_categories.TryGetValue(name, out category))
                {
                    return;
                }

                // The dialog edits the category object in place and receives the existing names.
                FrmCategory dlg_category = new FrmCategory(_categories.Keys, category, _fsdb);
                if (dlg_category.ShowDialog() == DialogResult.OK)
                {
                    // The entry is removed and added again under category.Name, because the dialog
                    // may have renamed it. The list text is replaced too, since the list is sorted
                    // and shows ToString.
                    _categories.Remove(name);
                    _categories.Add(category.Name, category);
                    ctr_categories_list.Items.Remove(item);
                    ctr_categories_list.Items.Add(category.ToString());
                    DataHasChanged = true;
                }
            }
            catch (Exception exception)
            {
                FrmXcCompetition.HandleException(exception);
            }
        }

        private void EditSelectedTeamDefinition()
        {
            try
            {
                // Team definitions are edited the same way as categories, including re-keying by
                // name after an OK.
                string item = ctr_team_definitions_list.SelectedItem as string;
                string name = item?.Split(':')[0];
                CompTeamDefinition team;
                if (name == null || !_teamDefinitions.TryGetValue(name, out team))
                {
                    return;
                }

                FrmTeamReport dlg_team = new FrmTeamReport(_teamDefinitions.Keys, team, _fsdb);
                if (dlg_team.ShowDialog() == DialogResult.OK)
                {
                    _teamDefinitions.Remove(name);
                    _teamDefinitions.Add(team.Name, team);
                    ctr_team_definitions_list.Items.Remove(item);
                    ctr_team_definitions_list.Items.Add(team.ToString());
                    DataHasChanged = true;
                }
            }
            catch (Exception exception)
            {
                FrmXcCompetition.HandleException(exception);
            }
        }

        private void ctr_select_waypoints_file_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog dlg = new OpenFileDialog();
                // The dialog opens in the folder of the current waypoints file when one is set,
                // and otherwise in the folder of the Fsdb file.
                if (_waypointsFile != null && _waypointsFile.Length > 0)
                {
                    dlg.FileName = Path.GetFileName(_waypointsFile);

                    dlg.InitialDirectory = Util.MakeRelativePathAbsolute(Path.GetDirectoryName(_waypointsFile), _fsdb.Fsdb_path);
                }
                else
                {
                    dlg.InitialDirectory = Path.GetDirectoryName(_fsdb.Fsdb_path);
                }
                dlg.Filter = "GpsDump \"Geographical\" or \"UTM\" waypoint file|*.wpt|All files|*.*";
                if (dlg.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }

                if (VerifyWaypointsFile(dlg.FileName))
                {
                    // The chosen absolute path is stored relative to the Fsdb folder. The value is
                    // marked changed only when that relative form differs from the current one.
                    string waypointsFile = Util.MakeAbsolutePathRelative(dlg.FileName, Path.GetDirectoryName(_fsdb.Fsdb_path));
                    if (!waypointsFile.Equals(_waypointsFile))
                    {
                        _waypointsFile = waypointsFile;
                        DataHasChanged = true;
                    }
                }
            }
            catch (Exception exception)
            {
                FrmXcCompetition.HandleException(exception);
            }
        }

        private bool VerifyWaypointsFile(string path)
        {
            bool result = true;

            if (path != null && path.Length > 0)
            {
                // A stored relative path is resolved against the Fsdb path before the file is
                // looked up.
                if (!Path.IsPathRooted(path))
                {
                    path = Util.MakeRelativePathAbsolute(path, _fsdb.Fsdb_path);
                }

                if (File.Exists(path))
                {
                    string[] lines = File.ReadAllLines(path);
                    string[] gpsDumpErrors = null;
                    // A first line of exactly "$FormatGEO", ignoring surrounding spaces, selects
                    // the geographic reader; anything else, including an empty file, is read as
                    // UTM.
                    bool geoFormat = lines.Length > 0 && lines[0].Trim() == "$FormatGEO";
                    List<Geopoint> waypoints = null;
                    if (geoFormat)
                    {
                        waypoints = GeoUtil.ReadWptLinesGpsDumpGeoFormat(lines, out gpsDumpErrors);
                    }
                    else
                    {
                        waypoints = GeoUtil.ReadWptLinesGpsDumpUtmFormat(lines, out gpsDumpErrors);
                    }
                    // Lines that the reader rejected are listed in one warning, while the
                    // waypoints it did read are still counted.
                    if (gpsDumpErrors != null && gpsDumpErrors.Length > 0)
                    {
                        StringBuilder sb = new StringBuilder();
                        foreach (string line in gpsDumpErrors)
                        {
                            sb.AppendLine(line);
                        }
                        MessageBox.Show("The following lines in the waypoints file could not be processed:\r\n" + sb.ToString(),
                            Program.Name(),
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);

                    }

                    if (waypoints.Count > 0)
                    {
                        // The label shows the file name cut to 40 characters plus the waypoint
                        // count. An empty result only warns and keeps the previous label text.
                        lbl_waypoints_file.Text = Util.Truncate(Path.GetFileName(path), 40) + " (" + waypoints.Count + " waypoints)";
                        result = true;
                    }
                    else
                    {
                        MessageBox.Show("No waypoints found in " + Path.GetFileName(path) + "!", Program.Name(),
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                else
                {
                    // A missing file is not an error. It may exist on the computer where the
                    // competition is scored, so only the label reports it.
                    lbl_waypoints_file.Text = Util.Truncate(Path.GetFileName(path), 40) + " (not found on this computer)";
                }
            }
            else
            {
                lbl_waypoints_file.Text = "";
            }

            return result;
        }

        private void ctr_undo_Click(object sender, EventArgs e)
        {
            // Undo is a full reload from the document, so every unsaved edit and every pending
            // result removal is discarded.
            Init(_fsdb);
        }

        private void competition_data_changed(object sender, EventArgs e)
        {
            DataHasChanged = true;
        }

        private bool DataHasChanged
        {
            get
            {
                return _hasUnsavedChanges;
            }
            // Save and Undo are enabled only while there are unsaved changes, so every change
            // handler goes through this setter.
            set
            {
                ctr_save.Enabled = value;
                ctr_undo.Enabled = value;
                _hasUnsavedChanges = value;
            }
        }

        private void ctr_categories_list_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Edit and Remove are usable only while an entry is selected.
            ctr_remove_category.Enabled = ctr_categories_list.SelectedItems.Count > 0;
            ctr_edit_category.Enabled = ctr_categories_list.SelectedItems.Count > 0;
        }

        private void competition_dateFrom_changed(object sender, EventArgs e)
        {
            // The To picker cannot go below From, which keeps the range valid while editing;
            // ValidateSettings checks it again by date.
            ctr_dateTo.MinDate = ctr_dateFrom.Value;
            DataHasChanged = true;
        }

        private void ctr_setTaskResultTemplate_Click(object sender, EventArgs e)
        {
            // The templates are stored relative to the Fsdb file's folder, so a document that has
            // never been saved has no folder to refer to.
            if (string.IsNullOrEmpty(_fsdb.Fsdb_path))
            {
                MessageBox.Show("You have to save your competition first before choosing the template files.",
                        Program.Name(),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                return;
            }

            try
            {
                OpenFileDialog dlg = new OpenFileDialog();
                // The dialog starts in a "templates" folder next to the Fsdb file, and only
                // *.tkr.xsl files are offered.
                dlg.InitialDirectory = Path.Combine(Path.GetDirectoryName(_fsdb.Fsdb_path), "templates");
                dlg.Filter = "Task results templates |*.tkr.xsl";
                if (dlg.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }

                if (VerifyTemplateFile(dlg.FileName, lbl_taskResultsTemplate))
                {
                    // The stored path is relative to the Fsdb folder, and it is changed only when
                    // it differs from the current value.
                    string template = Util.MakeAbsolutePathRelative(dlg.FileName, Path.GetDirectoryName(_fsdb.Fsdb_path));
                    if (!template.Equals(_taskTemplateFile))
                    {
                        _taskTemplateFile = template;
                        DataHasChanged = true;
                    }
                }
            }
            catch (Exception exception)
            {
                FrmXcCompetition.HandleException(exception);
            }
        }

        private void ctr_setTaskTeamResultTemplate_Click(object sender, EventArgs e)
        {
            // Same steps as for the task template, but for *.ttr.xsl files and the task team
            // template.
            if (string.IsNullOrEmpty(_fsdb.Fsdb_path))
            {
                MessageBox.Show("You have to save your competition first before choosing the template files.",
                        Program.Name(),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                return;
            }

            try
            {
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.InitialDirectory = Path.Combine(Path.GetDirectoryName(_fsdb.Fsdb_path), "templates");
                dlg.Filter = "Task team results templates |*.ttr.xsl";
                if (dlg.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }

                if (VerifyTemplateFile(dlg.FileName, lbl_taskTeamResultsTemplate))
                {
                    string template = Util.MakeAbsolutePathRelative(dlg.FileName, Path.GetDirectoryName(_fsdb.Fsdb_path));
                    if (!template.Equals(_taskTeamTemplateFile))
                    {
                        _taskTeamTemplateFile = template;
                        DataHasChanged = true;
                    }
                }
            }
            catch (Exception exception)
            {
                FrmXcCompetition.HandleException(exception);
            }
        }

        private void ctr_setCompResultTemplate_Click(object sender, EventArgs e)
        {
            // Same steps, for *.cpr.xsl competition result templates.
            if (string.IsNullOrEmpty(_fsdb.Fsdb_path))
            {
                MessageBox.Show("You have to save your competition first before choosing the template files.",
                        Program.Name(),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                return;
            }

            try
            {
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.InitialDirectory = Path.Combine(Path.GetDirectoryName(_fsdb.Fsdb_path), "templates");
                dlg.Filter = "Competition results templates |*.cpr.xsl";
                if (dlg.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }

                if (VerifyTemplateFile(dlg.FileName, lbl_compResultsTemplate))
                {
                    string template = Util.MakeAbsolutePathRelative(dlg.FileName, Path.GetDirectoryName(_fsdb.Fsdb_path));
                    if (!template.Equals(_compTemplateFile))
                    {
                        _compTemplateFile = template;
                        DataHasChanged = true;
                    }
                }
            }
            catch (Exception exception)
            {
                FrmXcCompetition.HandleException(exception);
            }
        }

        private void ctr_setCompTeamResultTemplate_Click(object sender, EventArgs e)
        {
            // Same steps, for *.ctr.xsl competition team result templates.
            if (string.IsNullOrEmpty(_fsdb.Fsdb_path))
            {
                MessageBox.Show("You have to save your competition first before choosing the template files.",
                        Program.Name(),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                return;
            }

            try
            {
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.InitialDirectory = Path.Combine(Path.GetDirectoryName(_fsdb.Fsdb_path), "templates");
                dlg.Filter = "Competition team results templates |*.ctr.xsl";
                if (dlg.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }

                if (VerifyTemplateFile(dlg.FileName, lbl_compTeamResultsTemplate))
                {
                    string template = Util.MakeAbsolutePathRelative(dlg.FileName, Path.GetDirectoryName(_fsdb.Fsdb_path));
                    if (!template.Equals(_compTeamTemplateFile))
                    {
                        _compTeamTemplateFile = template;
                        DataHasChanged = true;
                    }
                }
            }
            catch (Exception exception)
            {
                FrmXcCompetition.HandleException(exception);
            }
        }

        private bool VerifyTemplateFile(string path, Label label)
        {
            // Only existence is checked: the label shows the truncated file name, "not found", or
            // nothing for an empty path.
            bool result = true;

            if (path != null && path.Length > 0)
            {
                if (!Path.IsPathRooted(path))
                {
                    path = Util.MakeRelativePathAbsolute(path, _fsdb.Fsdb_path);
                }

                if (File.Exists(path))
                {
                    label.Text = Util.Truncate(Path.GetFileName(path), 40);
                    result = true;
                }
                else
                {
                    label.Text = "not found";
                }
            }
            else
            {
                label.Text = "";
            }

            return result;
        }

        private void ctr_setUtc_Click(object sender, EventArgs e)
        {
            // The offset of this computer for the current date, including any daylight saving in
            // effect now, is converted to hours and snapped to a valid value. For example, a
            // +05:30 zone gives 5.5 before snapping.
            TimeSpan tsUtcOffset = TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now);
            SelectUtcOffset(UtcOffsets.SnapToNearest(tsUtcOffset.TotalHours));
        }

        private void ctr_resetTemplates_Click(object sender, EventArgs e)
        {
            // All four templates are cleared together, and empty strings are saved for them.
            _taskTemplateFile = "";
            lbl_taskResultsTemplate.Text = "";
            _taskTeamTemplateFile = "";
            lbl_taskTeamResultsTemplate.Text = "";
            _compTemplateFile = "";
            lbl_compResultsTemplate.Text = "";
            _compTeamTemplateFile = "";
            lbl_compTeamResultsTemplate.Text = "";
            DataHasChanged = true;
        }

        private void ctr_categories_list_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter opens the editor for the selected category, and the key is marked handled.
            if (e.KeyCode == Keys.Return)
            {
                EditSelectedCategory();
                e.Handled = true;
            }
        }

        private void ctr_edit_category_Click(object sender, EventArgs e)
        {
            EditSelectedCategory();
        }

        private void ctr_teams_list_DoubleClick(object sender, EventArgs e)
        {
            EditSelectedTeamDefinition();
        }

        private void ctr_teams_list_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Edit and Remove for teams follow the selection, as for categories.
            ctr_remove_teams.Enabled = ctr_team_definitions_list.SelectedItems.Count > 0;
            ctr_edit_teams.Enabled = ctr_team_definitions_list.SelectedItems.Count > 0;
        }

        private void ctr_teams_list_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Enter opens the editor for the selected team definition, and the key is marked
                // handled.
                EditSelectedTeamDefinition();
                e.Handled = true;
            }
        }

        private void ctr_add_team_Click(object sender, EventArgs e)
        {
            try
            {
                // A new definition is added only when the dialog returns OK; Add throws on a name
                // that is already in use, which the handler reports.
                CompTeamDefinition team = new CompTeamDefinition();
                FrmTeamReport dlg_team = new FrmTeamReport(_teamDefinitions.Keys, team, _fsdb);
                if (dlg_team.ShowDialog() == DialogResult.OK)
                {
                    _teamDefinitions.Add(team.Name, team);
                    ctr_team_definitions_list.Items.Add(team.ToString());
                    DataHasChanged = true;
                }
            }
            catch (Exception exception)
            {
                FrmXcCompetition.HandleException(exception);
            }
        }

        private void ctr_edit_team_Click(object sender, EventArgs e)
        {
            EditSelectedTeamDefinition();
        }

        private void ctr_remove_team_Click(object sender, EventArgs e)
        {
            try
            {
                string item = ctr_team_definitions_list.SelectedItem as string;
                if (item != null)
                {
                    // The name is taken from the list text in the same way as for categories.
                    // Unlike categories, there is no dependency check, and removal requests that
                    // all results be cleared on the next save.
                    string name = item.Split(':')[0];
                    _teamDefinitions.Remove(name);
                    ctr_team_definitions_list.Items.Remove(item);
                    DataHasChanged = true;
                    RemoveCompResults = true;
                    RemoveTaskResults = true;

                    if (ctr_team_definitions_list.Items.Count == 0)
                    {
                        ctr_remove_teams.Enabled = false;
                        ctr_edit_teams.Enabled = false;
                    }
                }
            }
            catch (Exception exception)
            {
                FrmXcCompetition.HandleException(exception);
            }
        }

        private void EnforcePgCat1FtvRule()
        {
            // For PG competitions sanctioned as Cat1, the discard factor is
            // fixed at 25% and must not be editable.
            if (ctr_pg.Checked && ctr_sanctioning.SelectedIndex == (int)FaiSanctioningIndex.Category1Index)
            {
                // Setting the value raises ValueChanged, so applying the rule marks the data as
                // changed unless Init clears the flag afterwards.
                ctr_discard_factor.Value = 25;
                ctr_discard_factor.Enabled = false;
            }
            else
            {
                // Every other combination keeps the factor editable, without changing its value.
                ctr_discard_factor.Enabled = true;
            }
        }

        private void fai_sanctioning_changed(object sender, EventArgs e)
        {
            // The rule is checked every time the sanctioning changes, so picking Cat. 1 for a PG
            // competition fixes the factor at 25 at once.
            EnforcePgCat1FtvRule();
            DataHasChanged = true;
        }
    }
}
