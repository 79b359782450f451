/*
 * Shows and edits the competition-level settings of an Fsdb XML document in a modal dialog. The
 * constructor fills the controls from the FsCompetition attributes, or with defaults for a new
 * competition, and loads the scoring formula element and the categories. The user changes fields,
 * picks a formula through EditScoreFormula, edits categories and picks a waypoints file, all held
 * in the fields _fsdb, _xe_FsScoringFormula, categories_ and _waypointsFile. ctr_ok_Click checks
 * every input and only then writes the values back into the XML. Settings that change scoring
 * cause stored competition, team and task results to be removed so they are worked out again.
 */
namespace WelviTro.FsFsdb {
  using System;
  using System.Collections.Generic;  
  using System.ComponentModel;
  using System.Data;
  using System.Drawing;
  using System.Globalization;
  using System.IO;
  using System.Text;
  using System.Windows.Forms;
  using System.Xml;
  using WelviTro.FsGeo;
  using WelviTro.FsUiElements;
  using WelviTro.QuaraVo;
  using WelviTro.IfSfInterface;

  /// <summary>
  /// Modal dialog on FrmDlg whose OK handler either writes everything into _fsdb or sets
  /// DialogResult back to None to keep the dialog open.
  /// </summary>
  public class FrmCompetition : FrmDlg {
    /// <summary>
    /// One entry in the formula picker list, built from a formula DLL's file version info; ToString
    /// returns Id so the ListBox shows the Id, and FindIndex casts every list item to this type.
    /// </summary>
    internal struct SfInfo {
      internal string Id;
      internal string file_path;
      internal string Description;
      public override string ToString() {
        return Id;
      }
    }

    /// <summary>
    /// Document being edited; for a new competition it is the fresh Fsdb created in the constructor
    /// and handed back through the ref parameter.
    /// </summary>
    private Fsdb _fsdb;
    private Boolean _new;
    /// <summary>
    /// Formula element the competition will use; null until one is loaded or chosen, and
    /// ctr_ok_Click refuses to save while it is null.
    /// </summary>
    private XmlElement _xe_FsScoringFormula;
    /// <summary>
    /// Categories keyed by name in sorted order; ctr_categories_list mirrors the keys, and
    /// ctr_ok_Click writes all values back into the XML.
    /// </summary>
    private SortedDictionary<string, CompCategory> categories_;
    /// <summary>
    /// Waypoints file path as stored in the waypoints_file attribute; when chosen through the
    /// dialog it is made relative to the folder of the fsdb file.
    /// </summary>
    private string _waypointsFile;

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Label ctr_id_lbl;
    private System.Windows.Forms.TextBox ctr_id;
    private System.Windows.Forms.Label ctr_name_lbl;
    private System.Windows.Forms.TextBox ctr_name;
    private System.Windows.Forms.Label ctr_from_lbl;
    private System.Windows.Forms.Label ctr_to_lbl;
    private System.Windows.Forms.Label ctr_utc_offset_lbl;
    private System.Windows.Forms.TextBox ctr_location;
    private System.Windows.Forms.Label ctr_location_lbl;
    private System.Windows.Forms.TextBox ctr_notes;
    private System.Windows.Forms.Label ctr_comp_notes_lbl;
    private System.Windows.Forms.TextBox ctr_utc_offset;
    private System.Windows.Forms.TextBox ctr_from;
    private System.Windows.Forms.TextBox ctr_to;
    private System.Windows.Forms.Label ctr_scoring_formula_lbl;
    private System.Windows.Forms.Button ctr_select_scoring_formula;
    private System.Windows.Forms.ToolTip ctr_tool_tip;
    private System.Windows.Forms.RadioButton ctr_pg;
    private System.Windows.Forms.RadioButton ctr_hg;
    private System.Windows.Forms.Label ctr_Task_nom_launch2_lbl;
    private System.Windows.Forms.Label ctr_Task_nom_launch_lbl;
    private System.Windows.Forms.NumericUpDown ctr_discard_factor;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.ComboBox ctr_sanctioning;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.RadioButton ctr_rb_category_score;
    private System.Windows.Forms.RadioButton ctr_rb_category_filter;
    private System.Windows.Forms.Button ctr_remove_category;
    private System.Windows.Forms.Button ctr_add_category;
    private System.Windows.Forms.ListBox ctr_categories_list;
    private System.Windows.Forms.Label ctr_categories_lbl;
    private System.Windows.Forms.Button ctr_select_waypoints_file;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label lbl_waypoints_file;

    /// <summary>
    /// A null fsdb means a new competition; the ref parameter lets the caller receive the Fsdb
    /// created here.
    /// </summary>
    public FrmCompetition(ref  Fsdb fsdb) {
      this.InitializeComponent();


      this._new = fsdb == null;
      if (!this._new) {
        this._fsdb = fsdb;

        var dict = fsdb.GetCompAttributes();
        // Each missing attribute falls back to a default, so an empty attribute set still gives a
        // usable form.
        ctr_id.Text = dict.ContainsKey("id") ? dict["id"] : "0";
        ctr_name.Text = dict.ContainsKey("name") ? dict["name"] : "";
        ctr_location.Text = dict.ContainsKey("location") ? dict["location"] : "";
        ctr_from.Text = dict.ContainsKey("from") ? dict["from"] : "";
        ctr_to.Text = dict.ContainsKey("to") ? dict["to"] : "";
        ctr_notes.Text = dict.ContainsKey("notes") ? dict["notes"] : "";
        ctr_utc_offset.Text = dict.ContainsKey("utc_offset") ? dict["utc_offset"] : "";
        // Setting Checked fires the discipline handlers; for "pg" the discard factor is still 0
        // here, so ctr_pg_CheckedChanged sets it to 20, and the stored factor read below
        // overwrites that only when one is present.
        this.ctr_pg.Checked = dict.ContainsKey("discipline") ? dict["discipline"].Equals("pg") : false;
        this.ctr_hg.Checked = dict.ContainsKey("discipline") ? dict["discipline"].Equals("hg") : false;
        this.ctr_rb_category_filter.Checked = dict.ContainsKey("categories") ? dict["categories"].Equals("filter") : false;
        this.ctr_rb_category_score.Checked = dict.ContainsKey("categories") ? dict["categories"].Equals("score") : false;
        this._waypointsFile = dict.ContainsKey("waypoints_file") ? dict["waypoints_file"] : "";
        // Called for its label text; its result is not needed when loading.
        VerifyWaypointsFile(_waypointsFile);

        // Guarantees one category mode is selected, since ctr_ok_Click writes "score" whenever
        // filter is not checked.
        if ( !this.ctr_rb_category_filter.Checked && !this.ctr_rb_category_score.Checked) {
          this.ctr_rb_category_filter.Checked = true;
        }


        double factor = 0.0;
        // Stored values are fractions and the control shows percent, e.g. 0.2 becomes 20;
        // ftv_factor wins over discard_factor when both parse.
        if (dict.ContainsKey("ftv_factor") && Util.ParseDouble(dict["ftv_factor"], out factor)) {
          // Default in code below (if no value present) is 0.0
          ctr_discard_factor.Value = (decimal)factor * 100;
        } else if (dict.ContainsKey("discard_factor") && Util.ParseDouble(dict["discard_factor"], out factor)) {
          // New setting ftv_factor not present, use old setting named 'discard_factor', but give it a new interpretation
          ctr_discard_factor.Value = (decimal)factor * 100;
        }

        // Default in code below (if no 'fai_sanctioning' value present) is an index of 0/Unsanctioned
        int fai_sanctioning;
        // Combo items run Unsanctioned, Cat. 2, Cat. 1, so stored 1 maps to index 2 and stored 2
        // to index 1. The change handler fired here finds _xe_FsScoringFormula still null and does
        // nothing, because the formula is loaded only below.
        if (dict.ContainsKey("fai_sanctioning") && Util.ParseInt(dict["fai_sanctioning"], out fai_sanctioning)) {
          switch (fai_sanctioning) {
            case 1:
              ctr_sanctioning.SelectedIndex = 2;
              break;
            case 2:
              ctr_sanctioning.SelectedIndex = 1;
              break;
            default: // 0 
              ctr_sanctioning.SelectedIndex = 0;
              break;
          }
        } else {
          ctr_sanctioning.SelectedIndex = 0;
        }

        // The competition's own formula is preferred; otherwise the first FsTask formula in
        // document order is used as a starting point.
        string xpath = "Fs/FsCompetition/FsScoreFormula";
        _xe_FsScoringFormula = fsdb.Xdoc.SelectSingleNode(xpath) as XmlElement;
        if (_xe_FsScoringFormula == null) {
          xpath = "Fs/FsCompetition/FsTasks/FsTask/FsScoreFormula";
          _xe_FsScoringFormula = fsdb.Xdoc.SelectSingleNode(xpath) as XmlElement;
        }
        if (_xe_FsScoringFormula != null) {
          ctr_select_scoring_formula.AutoSize = true;
          string id = _xe_FsScoringFormula.GetAttribute("id");
          // The button caption shows the formula id only when the element carries a non-empty one.
          if (id.Length > 0) {
            this.ctr_select_scoring_formula.Text = "&Edit/change '" + id + "' scoring formula ...";
          }
        }
      } else {
        ctr_id.Text = "0";
        ctr_name.Text = "";
        ctr_location.Text = "";
        ctr_from.Text = DateTime.Now.ToString("yyyy-MM-dd");
        ctr_to.Text = DateTime.Now.ToString("yyyy-MM-dd");
        ctr_notes.Text = "";
        ctr_utc_offset.Text = "";
        this.ctr_select_scoring_formula.Text = "S&et scoring formula ...";
        this.ctr_pg.Checked = false;
        this.ctr_hg.Checked = false;
        this.ctr_rb_category_filter.Checked = true;
        this.ctr_rb_category_score.Checked = false;
        ctr_discard_factor.Value = 0;
        // Index 1 is "Cat. 2", matching the stored value 2 in ctr_ok_Click.
        ctr_sanctioning.SelectedIndex = 1; // Cat 2

        // Assigning to the ref parameter is what hands the new document back to the caller.
        fsdb = new Fsdb();
        this._fsdb = fsdb;
      }
      // Runs for both new and existing competitions, so categories_ is never null after
      // construction.
      categories_ = _fsdb.GetCategories();

      // The list box is Sorted, so it shows the names alphabetically whatever the insertion order.
      foreach (string cat_score in categories_.Keys) {
        ctr_categories_list.Items.Add(cat_score);
      }


      this.ctr_select_scoring_formula.AutoSize = true;
    }

    /// <summary>
    /// Checks the formula, the discipline and each field before any XML write, so bad input leaves
    /// the document untouched. A thrown ApplicationException ends up in the catch block, which
    /// shows its message and keeps the dialog open.
    /// </summary>
    private void ctr_ok_Click(object sender, System.EventArgs e) {
      // Stays true for the whole method, so each "changed |= formulaChanged" simply sets changed.
      bool formulaChanged = true;
      NumberFormatInfo nfi = NumberFormatInfo.InvariantInfo;

      try {
        // changed decides whether competition and team results are removed; categoriesChanged
        // decides whether task results are removed.
        bool changed = false;
        bool categoriesChanged = false;

        // Make sure scoring formula is selected
        if (_xe_FsScoringFormula == null) {
          MessageBox.Show("You must set a scoring formula."); 
          this.DialogResult = DialogResult.None; // DialogResult is set already when the OK button was clicked. I need to tell the form that it is wrong.
          return;
        }

        // get discipline selection 
        string discipline = "";
        if (this.ctr_pg.Checked) {
          discipline = "pg";
        } else if (this.ctr_hg.Checked) {
          discipline = "hg";
        } else {
          MessageBox.Show("You must select a discipline (Paragliding or Hang gliding).");
          this.DialogResult = DialogResult.None; // DialogResult is set already when the OK button was clicked. I need to tell the form that it is wrong.
          return;
        }

        // check for input errors ...
        int civl_comp_id = 0;
        DateTime dt;
        double utc_offset = 0;
        // The id must parse as an int; the default "0" passes.
        if (!Int32.TryParse(ctr_id.Text, out civl_comp_id)) {
          throw new ApplicationException("Id is required and must be a whole number");
        }
        if (ctr_name.Text.Length == 0) {
          throw new ApplicationException("A name would be nice (required actually)");
        }
        if (ctr_location.Text.Length == 0) {
          throw new ApplicationException("A location would be nice (required actually)");
        }
        if (!DateTime.TryParse(ctr_from.Text, out dt)) {
          throw new ApplicationException("From date ('" + ctr_from.Text + "') is not in correct format, should be yyyy-mm-dd");
        }
        // After this parse dt holds the To date, which the next check compares with the From date.
        if (!DateTime.TryParse(ctr_to.Text, out dt)) {
          throw new ApplicationException("To date ('" + ctr_to.Text + "') is not in correct format, should be yyyy-mm-dd");
        }
        if (dt < DateTime.Parse(ctr_from.Text)) {
          throw new ApplicationException("\"To\" date ('" + ctr_to.Text + "') must be same or later than \"From\" date ('" + ctr_from.Text + "') ");
        }
        // Fractional offsets pass, e.g. 5.5; the range -13 to 13 includes both ends.
        if (!Util.ParseDouble(ctr_utc_offset.Text, out utc_offset) || utc_offset < -13 || utc_offset > 13) {
          throw new ApplicationException("UTC offset ('" + ctr_utc_offset.Text + "') is not in correct format or is not a number between -13 & 13");
        }

        Dictionary<string, string> dict = _fsdb.GetCompAttributes();
        XmlElement xe_FsCompetition = _fsdb.XE_FsCompetition();
        string olddisc = xe_FsCompetition.GetAttribute("discipline");
        // Only warns when a stored discipline exists and differs; nothing else is changed because
        // of it.
        if (olddisc != null && olddisc != "" && olddisc != discipline) {
          MessageBox.Show("Changing the discipline (paragliding or hang gliding) on an existing competition does not affect the scoring."
                        + "\n\nDepending on the formula, you may have to adjust the settings in the scoring formula's advanced settings:"
                        + "\n-Once for each existing task (Right-click on task - Edit Task - Edit/Change scoring formula - Advanced Settings)"
                        + "\n- For the competition (File - Edit Competition details - Set Scoring Formula - Advanced Settings)"
                        , "Changing the Discipline", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        /////////////////////////////////////////////////
        // Write data into xml
        /////////////////////////////////////////////////
        xe_FsCompetition.SetAttribute("id", this.ctr_id.Text);
        xe_FsCompetition.SetAttribute("name", this.ctr_name.Text);
        xe_FsCompetition.SetAttribute("location", this.ctr_location.Text);
        // Reparsing and formatting stores dates as yyyy-MM-dd whatever format was typed.
        xe_FsCompetition.SetAttribute("from", System.DateTime.Parse(ctr_from.Text).ToString("yyyy-MM-dd"));
        xe_FsCompetition.SetAttribute("to", System.DateTime.Parse(ctr_to.Text).ToString("yyyy-MM-dd"));
        xe_FsCompetition.SetAttribute("utc_offset", ctr_utc_offset.Text);
        xe_FsCompetition.SetAttribute("discipline", discipline);
        xe_FsCompetition.SetAttribute("waypoints_file", _waypointsFile);

        // Percent back to a fraction (20 becomes 0.2), written with the invariant culture so the
        // decimal point does not depend on the locale.
        decimal factorPercent = this.ctr_discard_factor.Value / 100;
        string factor = factorPercent.ToString(nfi);
        xe_FsCompetition.SetAttribute("ftv_factor", factor);

        if (dict.ContainsKey("discard_factor")) {
          // The old discard_factor attribute counts as changed when its text differs from the new
          // factor, and is removed so only ftv_factor remains.
          changed |= !dict["discard_factor"].Equals(factor);
          xe_FsCompetition.RemoveAttribute("discard_factor");
        }
        if (dict.ContainsKey("ftv_factor")) {
          changed |= !dict["ftv_factor"].Equals(factor);
        }

        string categories = this.ctr_rb_category_filter.Checked ? "filter" : "score";
        // When the category mode is new or differs, every task result other than the "overall" one
        // is dropped, since those depend on the mode.
        if (!(dict.ContainsKey("categories")) || !dict["categories"].Equals(categories)) {

          // Remove all results for precategory tasks (all results for tasks that are ranked by category (except the ones for the pure task results, id="overall")
          XmlNodeList xn_Tasks_FsTaskResults_FsTaskResult = _fsdb.XE_FsTasks().SelectNodes(
                       "FsTask/FsTaskResults/FsTaskResult[@id != 'overall']");
          foreach (XmlNode xn in xn_Tasks_FsTaskResults_FsTaskResult) {
            xn.ParentNode.RemoveChild(xn);
          }

          changed |= formulaChanged;
        }
        xe_FsCompetition.SetAttribute("categories", categories);

        int fai_sanctioning;
        // Inverse of the constructor's mapping: index 1 stores 2 and index 2 stores 1.
        switch (this.ctr_sanctioning.SelectedIndex) {
          case 1:
            fai_sanctioning = 2; // "CAT 2"
            break;
          case 2:
            fai_sanctioning = 1; // "CAT 1"
            break;
          default:
            fai_sanctioning = 0; // "Unsanctioned"
            break;
        }
        xe_FsCompetition.SetAttribute("fai_sanctioning", fai_sanctioning.ToString());

        // Update task categories
        XmlElement xe_GaltaVoCategories = xe_FsCompetition.SelectSingleNode("GaltaVoCategories") as XmlElement;
        if (xe_GaltaVoCategories != null) {
          xe_FsCompetition.RemoveChild(xe_GaltaVoCategories);
        }
        foreach (CompCategory cat_score in categories_.Values) {
          // A category flagged Modified marks both the competition and the task results as stale.
          changed |= cat_score.Modified;
          categoriesChanged |= cat_score.Modified;
          cat_score.CreateXml(xe_FsCompetition);
        }


        XmlElement _xe_FsCompetitionNotes = xe_FsCompetition.SelectSingleNode("FsCompetitionNotes") as XmlElement;
        if (_xe_FsCompetitionNotes == null) {
          // InsertAfter with a null reference node inserts the new element as the first child.
          _xe_FsCompetitionNotes = xe_FsCompetition.InsertAfter(
                   xe_FsCompetition.OwnerDocument.CreateElement("FsCompetitionNotes"),
                   null) as XmlElement;
        }

        // RemoveAll drops attributes and children; the notes are then kept in a CDATA section so
        // markup characters in the text are stored as typed.
        _xe_FsCompetitionNotes.RemoveAll(); // Remove any existing content/"white space"
        _xe_FsCompetitionNotes.AppendChild(
                   _xe_FsCompetitionNotes.OwnerDocument.CreateCDataSection(this.ctr_notes.Text));

        // An existing competition formula is replaced by the edited element. Otherwise the formula
        // is inserted as first child, cloned when it still has a parent (such as a task) so that
        // parent keeps its own element.
        XmlElement xe_compFormula_old = xe_FsCompetition.SelectSingleNode("FsScoreFormula") as XmlElement;
        if (xe_compFormula_old != null) {
          if (xe_compFormula_old.GetHashCode() != this._xe_FsScoringFormula.GetHashCode()) {
            changed |= formulaChanged;
          }
          xe_FsCompetition.ReplaceChild(this._xe_FsScoringFormula, xe_compFormula_old);
        } else {
          xe_FsCompetition.InsertAfter(this._xe_FsScoringFormula.ParentNode != null ? this._xe_FsScoringFormula.CloneNode(true) : this._xe_FsScoringFormula, null);
        }

        XmlElement xe_compResults = xe_FsCompetition.SelectSingleNode("FsCompetitionResults") as XmlElement;
        // Stored competition and team results are removed only when changed is set.
        if (xe_compResults != null & changed) {
          xe_FsCompetition.RemoveChild(xe_compResults);
        }

        XmlElement xe_FsTeamResults = xe_FsCompetition.SelectSingleNode("FsTeamResults") as XmlElement;
        if (xe_FsTeamResults != null & changed) {
          xe_FsCompetition.RemoveChild(xe_FsTeamResults);
        }
        
        // Remove category results for all tasks, so the system will recalculate them
        if (categoriesChanged) {
          // Every task loses its stored results so they are worked out again with the new
          // categories.
          foreach (int task_id in _fsdb.GetTaskIds()) {
            _fsdb.RemoveResultsFromTask(task_id);
          }
        }
      } catch (Exception ex) {
        // The message shows in a box owned by this dialog; DialogResult None keeps it open so the
        // user can correct the input.
        MessageBox.Show(this, ex.Message, this.Text);
        this.DialogResult = DialogResult.None; // DialogResult is set already when the OK button was clicked. I need to tell the form that it is wrong.
      }
    }

    /// <summary>
    /// When From parses, To gets the same text if To is empty, or parses and is earlier; a To that
    /// does not parse is left as typed.
    /// </summary>
    private void ctr_from_Validated(object sender, System.EventArgs e) {
      DateTime f;
      DateTime t = DateTime.MaxValue;
      if (ctr_from.Text != "" && DateTime.TryParse(ctr_from.Text, out f)) {
        if (ctr_to.Text == "" || DateTime.TryParse(ctr_to.Text, out t) && t < f) {
          ctr_to.Text = ctr_from.Text;
        }
      }
    }

    /// <summary>
    /// A discipline is required first because it is passed to EditScoreFormula as is_pg_comp.
    /// </summary>
    private void ctr_select_scoring_formula_Click(object sender, System.EventArgs e) {
      if (!this.ctr_pg.Checked && !this.ctr_hg.Checked) {
        MessageBox.Show("You must select a discipline (Paragliding or Hang gliding) before selecting the scoring forumla.");
        this.DialogResult = DialogResult.None;
        return;
      }

      try {
      XmlElement xe_created = null;
      // With no formula yet, an empty FsScoreFormula element is created to edit. If it comes back
      // unchanged (picker cancelled or formula reported no change), the field is reset to null so
      // OK still demands a formula.
      if (this._xe_FsScoringFormula == null) {
        this._xe_FsScoringFormula = xe_created = this._fsdb.Xdoc.CreateElement("FsScoreFormula");
      } else {
        MessageBox.Show("Changes to the formula and its settings here will only affect new tasks you create afterwards."
                      + "\nTo change the scoring formula in existing tasks, you must right-click on each task - Edit Task - Edit/Change scoring formula"
                      );
      }

      // The sanctioning is passed on so the chosen formula can read it from the element.
      int fai_sanctioning = GetFaiSanctioning();

      // Reference equality with the passed element tells the caller nothing changed.
      this._xe_FsScoringFormula = EditScoreFormula(this._xe_FsScoringFormula, fai_sanctioning, ctr_pg.Checked);
      if (xe_created != null && this._xe_FsScoringFormula == xe_created) {
        this._xe_FsScoringFormula = null;
      }

      if (_xe_FsScoringFormula != null) {
        ctr_select_scoring_formula.AutoSize = true;
        string id = this._xe_FsScoringFormula.GetAttribute("id");
        if (id.Length > 0) {
          this.ctr_select_scoring_formula.Text = "&Edit/change '" + id + "' scoring formula ...";
        }
      }
      } catch (Exception ex) {
        FrmXcCompetition.HandleException(ex);
      }
    }

    /// <summary>
    /// Same index mapping as ctr_ok_Click; any other index, including -1, gives 0.
    /// </summary>
    private int GetFaiSanctioning() {
      int fai_sanctioning = 0;
      switch (this.ctr_sanctioning.SelectedIndex) {
        case 1:
          fai_sanctioning = 2; // "CAT 2"
          break;
        case 2:
          fai_sanctioning = 1; // "CAT 1"
          break;
      }
      return fai_sanctioning;
    }

    /// <summary>
    /// Lists every FsSf_*.dll in the application folder, lets the user pick one, and lets that
    /// formula edit a deep clone of the element. Returns the original element on cancel, with no
    /// selection, or when the formula's EditScoreFormula returns false; otherwise it returns the
    /// clone.
    /// </summary>
    internal static XmlElement EditScoreFormula(XmlElement xe_FsScoreFormula, int fai_sanctioning, bool is_pg_comp) {
      if (xe_FsScoreFormula == null) {
        throw new ApplicationException("FrmCompetition.EditScoreFormula(XmlElement xe_FsScoreFormula): xe_FsScoreFormula was null");
      }
      string current_id = xe_FsScoreFormula.GetAttribute("id");
      // Only the top folder of the startup path is searched.
      string[] scoringFormularDlls = Directory.GetFiles(Application.StartupPath, "FsSf_*.dll", SearchOption.TopDirectoryOnly);

      FrmScoringFormulas _frm_scoring_formulas = new FrmScoringFormulas();
      foreach (string dll in scoringFormularDlls) {
        SfInfo infoNew = new SfInfo();
        infoNew.file_path = dll;
        System.Diagnostics.FileVersionInfo ver = System.Diagnostics.FileVersionInfo.GetVersionInfo(dll);
        // The formula id comes from the DLL's FileDescription and the description from its
        // Comments.
        infoNew.Id = ver.FileDescription;
        infoNew.Description = ver.Comments;

        // Inserting at FindIndex keeps the list ordered by name, with newer years first within one
        // name.
        int ix = FindIndex(_frm_scoring_formulas.ctr_sf_list.Items, infoNew.Id);

        _frm_scoring_formulas.ctr_sf_list.Items.Insert(ix, infoNew);
      }

      // For an id already in the list, FindIndex returns that entry's own position. For an unknown
      // id it may point at a neighbour, or past the end, which selects the last entry.
      _frm_scoring_formulas.ctr_sf_list.SelectedIndex = Math.Min(FindIndex(_frm_scoring_formulas.ctr_sf_list.Items, current_id), _frm_scoring_formulas.ctr_sf_list.Items.Count - 1);

      // Focus goes to the list so it has the keyboard focus when the dialog opens.
      _frm_scoring_formulas.ctr_sf_list.Select(); // Have the focus when the dialog opens

      if (_frm_scoring_formulas.ShowDialog() != DialogResult.OK) {
        return xe_FsScoreFormula;
      }

      if (_frm_scoring_formulas.ctr_sf_list.SelectedIndex < 0) {
        return xe_FsScoreFormula;
      }

      SfInfo info = (SfInfo)_frm_scoring_formulas.ctr_sf_list.SelectedItem;
      XmlElement xe_FsScoreFormula_new = null;
      // The same formula keeps all attributes through the clone. A different formula keeps the
      // child nodes but resets the attributes to the new id plus the five nominal values copied
      // from the old element; any the old one lacks become empty attributes.
      if (xe_FsScoreFormula.GetAttribute("id").Equals(info.Id)) {
        // Same formula selected, so clone the formula as the competition is saved when the dialog is dismissed.
        xe_FsScoreFormula_new = xe_FsScoreFormula.CloneNode(true) as XmlElement;
      } else {
        xe_FsScoreFormula_new = xe_FsScoreFormula.CloneNode(true) as XmlElement;
        xe_FsScoreFormula_new.Attributes.RemoveAll();
        xe_FsScoreFormula_new.SetAttribute("id", info.Id);
        xe_FsScoreFormula_new.SetAttribute("min_dist", xe_FsScoreFormula.GetAttribute("min_dist"));
        xe_FsScoreFormula_new.SetAttribute("nom_dist", xe_FsScoreFormula.GetAttribute("nom_dist"));
        xe_FsScoreFormula_new.SetAttribute("nom_time", xe_FsScoreFormula.GetAttribute("nom_time"));
        xe_FsScoreFormula_new.SetAttribute("nom_launch", xe_FsScoreFormula.GetAttribute("nom_launch"));
        xe_FsScoreFormula_new.SetAttribute("nom_goal", xe_FsScoreFormula.GetAttribute("nom_goal"));
      }

      // Allow scoring formula to add its blips to the xml
      ISf isf = ScoringFormulaFactory.GetSf(info.Id, null, false, false, false);
      // The formula reads the sanctioning and the discipline from its element.
      xe_FsScoreFormula_new.SetAttribute("fai_sanctioning", fai_sanctioning.ToString());
      xe_FsScoreFormula_new.SetAttribute("is_pg_comp", is_pg_comp ? "1" : "0");
      bool formulaChanged = isf.EditScoreFormula(xe_FsScoreFormula_new);
      if (!formulaChanged) {
        return xe_FsScoreFormula;
      }

      return xe_FsScoreFormula_new;
    }

    /// <summary>
    /// Returns the insert position that keeps the list sorted by name, with newer years first
    /// within one name. Example: with items "Abc2015" and "Abc2010", "Abc2018" returns 0 since 2018
    /// &gt;= 2015, and "Abc2012" skips index 0 and returns 1. A name sorting after all items
    /// returns Count.
    /// </summary>
    private static int FindIndex(ListBox.ObjectCollection items, string id) {
      int newYear;
      string newName;
      GetNameAndYear(id, out newYear, out newName);

      for (Int32 ix = 0; ix < items.Count; ix++) {
        int existingYear;
        string existingName;
        GetNameAndYear(((SfInfo)items[ix]).Id, out existingYear, out existingName);

        // string.CompareTo uses culture-sensitive ordering.
        int compareResult = newName.CompareTo(existingName);
        if (compareResult < 0) { // Seems we found an item higher in the alphabet than the new item
          return ix;
        } else if (compareResult == 0) {
          // An id without a year goes before the first item with the same name.
          if (newYear > 0) { // if new year is >0, i.e. if the new item has a year in its id, and we found the same name for the existing item:
            if (newYear >= existingYear) { // and the year is more recent or same as the existing:
              return ix; // Insert before
            }
          } else {
            return ix; // Insert before
          }
        }
      }

      return items.Count;
    }

    /// <summary>
    /// Splits a trailing four-digit year off the id: "Xyz2014" gives name "Xyz" and year 2014. An
    /// id of four characters or fewer, or one whose last four characters do not parse, keeps the
    /// whole id as the name with year 0.
    /// </summary>
    private static void GetNameAndYear(string id, out int year, out string name) {
      year = 0;
      name = id;
      if (id.Length > 4 && int.TryParse(id.Substring(id.Length - 4), out year)) {// Number?
        name = id.Substring(0, id.Length - 4);
      }
    }

    /// <summary>
    /// Passes a new sanctioning to the current formula through its ChangeFaiSanctioning. It does
    /// nothing while no formula is loaded, as when the constructor sets the index.
    /// </summary>
    private void ctr_sanctioning_changed(object sender, EventArgs e) {
      if (this._xe_FsScoringFormula != null) {
        ISf isf = ScoringFormulaFactory.GetSf(this._xe_FsScoringFormula.GetAttribute("id"), this._xe_FsScoringFormula, false, false, false);
        int fai = this.GetFaiSanctioning();
        isf.ChangeFaiSanctioning(this._xe_FsScoringFormula, fai);
      }
    }

    private void ctr_hg_CheckedChanged(object sender, System.EventArgs e) {
      // Only the exact PG default of 20 is reset, so a value the user entered is kept; checking
      // one radio button unchecks the other, so only the newly checked one passes its test.
      if (ctr_hg.Checked && ctr_discard_factor.Value == 20) {
        // if the user selects HG on a PG comp, change discard factor to 0 for them.
        ctr_discard_factor.Value = 0;
      } 
    }

    private void ctr_pg_CheckedChanged(object sender, System.EventArgs e) {
      // Mirrors ctr_hg_CheckedChanged: only the HG default of 0 is replaced.
      if (ctr_pg.Checked && ctr_discard_factor.Value == 0) {
        // if the user selects PG on a HG comp, change discard factor to 20 for them, as the default discard value is not 0.
        ctr_discard_factor.Value = 20;
      }
    }

    /// <summary>
    /// Needs participants in the first FsParticipants element. The new category gets the current
    /// category mode and discard factor as a fraction (20 becomes 0.2) and is stored only when its
    /// dialog ends with OK. A name already present makes categories_.Add throw, and the exception
    /// reaches HandleException.
    /// </summary>
    private void ctr_add_category_Click(object sender, EventArgs e) {
      try {
        string xpath = "Fs/FsCompetition/FsParticipants[1]/FsParticipant";
        if (_fsdb.Xdoc.SelectNodes(xpath).Count == 0) {
          MessageBox.Show("Before defining categories, you must add participants.", "FS - editing competition", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
          return;
        }

        var category = new CompCategory(ctr_rb_category_filter.Checked, (decimal)(int)ctr_discard_factor.Value / 100);
        var frmCat = new FrmCategory(categories_.Keys, category, _fsdb);
        frmCat.ShowDialog();
        if (frmCat.DialogResult == DialogResult.OK) {
          categories_.Add(category.Name, category);
          ctr_categories_list.Items.Add(category.Name);
        }
      } catch (Exception ex) {
        FrmXcCompetition.HandleException(ex);
      }
    }

    /// <summary>
    /// With nothing selected the key is null and SortedDictionary.Remove throws
    /// ArgumentNullException, which goes to HandleException.
    /// </summary>
    private void ctr_remove_category_Click(object sender, EventArgs e) {
      try {
        var task_score = (string)ctr_categories_list.SelectedItem;
        categories_.Remove(task_score);
        ctr_categories_list.Items.Remove(task_score);
      } catch (Exception ex) {
        FrmXcCompetition.HandleException(ex);
      }
    }

    /// <summary>
    /// Edits a category in place; because its dialog may rename it, the old key and list entry are
    /// removed and re-added under the current name.
    /// </summary>
    private void ctr_categories_list_DoubleClick(object sender, EventArgs e) {
      try {
        var name = (string)ctr_categories_list.SelectedItem;
        CompCategory category;
        if (!categories_.TryGetValue(name, out category)) { return; }
        var frmCategory = new FrmCategory(categories_.Keys, category, _fsdb);
        frmCategory.ShowDialog();
        if (frmCategory.DialogResult == DialogResult.OK) {
          categories_.Remove(name);
          categories_.Add(category.Name, category);
          ctr_categories_list.Items.Remove(name);
          ctr_categories_list.Items.Add(category.Name);
        }
      } catch (Exception ex) {
        FrmXcCompetition.HandleException(ex);
      }
    }

    /// <summary>
    /// The dialog starts in the folder of the last waypoints file, or else in the folder of the
    /// last competition file. A file is stored only when VerifyWaypointsFile returns true, yet it
    /// is remembered as the last file either way.
    /// </summary>
    private void ctr_select_waypoints_file_Click(object sender, EventArgs e) {
      try {
        OpenFileDialog ofd = new OpenFileDialog();
        ofd.FileName = WelviTro.FsFsdb.Properties.Settings.Default.Last_wpt_file;
        string strInitialDir = "";
        if (WelviTro.FsFsdb.Properties.Settings.Default.Last_competition_file != "") {
          strInitialDir = System.IO.Path.GetDirectoryName(WelviTro.FsFsdb.Properties.Settings.Default.Last_competition_file);
        }

        if (ofd.FileName.Length > 0) {
          ofd.InitialDirectory = Path.GetDirectoryName(ofd.FileName);
        } else {
          ofd.InitialDirectory = strInitialDir;
        }
        ofd.Filter = "GpsDump \"Geographical\" or \"UTM\" waypoint file (*.wpt)|*.wpt|All files (*.*)|*.*";
        if (ofd.ShowDialog(this) == DialogResult.OK) {
          if (VerifyWaypointsFile(ofd.FileName)) {
            _waypointsFile = Util.MakeAbsolutePathRelative(ofd.FileName, Path.GetDirectoryName(_fsdb.Fsdb_path));
          }
          WelviTro.FsFsdb.Properties.Settings.Default.Last_wpt_file = ofd.FileName;
          WelviTro.FsFsdb.Properties.Settings.Default.Save();
        }
      } catch (Exception ex) {
        FrmXcCompetition.HandleException(ex);
      }
    }

    /// <summary>
    /// Returns true for an empty path or a file that is not found, and false only when the file
    /// exists but yields no waypoints. A relative path is resolved against the fsdb folder. The
    /// first line picks the GEO or UTM reader, and the label shows the file name cut to 40
    /// characters with the waypoint count or a not-found note.
    /// </summary>
    private bool VerifyWaypointsFile(string path) {
      var supported = true;
      if (path != null && path.Length > 0) {
        if (!Path.IsPathRooted(path)) { // Make it an absolute path for testing
          path = Util.MakeRelativePathAbsolute(path, Path.GetDirectoryName(_fsdb.Fsdb_path));
        }

        if (File.Exists(path)) {
          string[] lines = File.ReadAllLines(path);
          string[] unprocessableLines = null;

          bool isGeoFormat = lines[0].Trim() == @"$FormatGEO";
          List<Geopoint> waypoints = null;
          if (isGeoFormat) {
            waypoints = GeoUtil.ReadWptLinesGpsDumpGeoFormat(lines, out unprocessableLines);
          } else {
            waypoints = GeoUtil.ReadWptLinesGpsDumpUtmFormat(lines, out unprocessableLines);
          }
          // Lines the reader could not use are listed to the user but do not make the file fail.
          if (unprocessableLines != null && unprocessableLines.Length > 0) {
            StringBuilder sb = new StringBuilder();
            foreach (string l in unprocessableLines)
            {
              sb.AppendLine(l);
            }
            MessageBox.Show("The following lines in the waypoints file could not be processed:\r\n" + sb.ToString());
          }
          this.lbl_waypoints_file.Text = Util.Truncate(Path.GetFileName(path), 40) + " (" + waypoints.Count + " waypoints)";
          supported = waypoints.Count > 0;
        }
        else {
          this.lbl_waypoints_file.Text = Util.Truncate(Path.GetFileName(path), 40) + " (not found on this computer)";
        }
      }
      return supported;
    }


    #region Windows Form Designer generated code
    #region Dispose
    /// <summary>
    /// Disposes the designer's component container, which owns the tool tip, then lets the base
    /// form clean up.
    /// </summary>
    protected override void Dispose( bool disposing ) {
    if ( disposing ) {
    if (components != null) {
    components.Dispose();
    }
    }
    base.Dispose( disposing );
    }
    #endregion

    /// <summary>
    /// Designer layout and event wiring; the sanctioning items' order fixes the index mapping used
    /// elsewhere, and the categories list is Sorted.
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      var resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmCompetition));
      this.ctr_id_lbl = new System.Windows.Forms.Label();
      this.ctr_id = new System.Windows.Forms.TextBox();
      this.ctr_name_lbl = new System.Windows.Forms.Label();
      this.ctr_name = new System.Windows.Forms.TextBox();
      this.ctr_from_lbl = new System.Windows.Forms.Label();
      this.ctr_to_lbl = new System.Windows.Forms.Label();
      this.ctr_utc_offset_lbl = new System.Windows.Forms.Label();
      this.ctr_location = new System.Windows.Forms.TextBox();
      this.ctr_location_lbl = new System.Windows.Forms.Label();
      this.ctr_notes = new System.Windows.Forms.TextBox();
      this.ctr_comp_notes_lbl = new System.Windows.Forms.Label();
      this.ctr_utc_offset = new System.Windows.Forms.TextBox();
      this.ctr_from = new System.Windows.Forms.TextBox();
      this.ctr_to = new System.Windows.Forms.TextBox();
      this.ctr_scoring_formula_lbl = new System.Windows.Forms.Label();
      this.ctr_select_scoring_formula = new System.Windows.Forms.Button();
      this.ctr_tool_tip = new System.Windows.Forms.ToolTip(this.components);
      this.ctr_sanctioning = new System.Windows.Forms.ComboBox();
      this.ctr_pg = new System.Windows.Forms.RadioButton();
      this.ctr_hg = new System.Windows.Forms.RadioButton();
      this.ctr_Task_nom_launch2_lbl = new System.Windows.Forms.Label();
      this.ctr_Task_nom_launch_lbl = new System.Windows.Forms.Label();
      this.ctr_discard_factor = new System.Windows.Forms.NumericUpDown();
      this.label1 = new System.Windows.Forms.Label();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.ctr_remove_category = new System.Windows.Forms.Button();
      this.ctr_rb_category_score = new System.Windows.Forms.RadioButton();
      this.ctr_add_category = new System.Windows.Forms.Button();
      this.ctr_rb_category_filter = new System.Windows.Forms.RadioButton();
      this.ctr_categories_list = new System.Windows.Forms.ListBox();
      this.ctr_categories_lbl = new System.Windows.Forms.Label();
      this.ctr_select_waypoints_file = new System.Windows.Forms.Button();
      this.label2 = new System.Windows.Forms.Label();
      this.lbl_waypoints_file = new System.Windows.Forms.Label();
      ((System.ComponentModel.ISupportInitialize)(this.ctr_discard_factor)).BeginInit();
      this.groupBox1.SuspendLayout();
      this.SuspendLayout();
      // 
      // ctr_ok
      // 
      this.ctr_ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.ctr_ok.Location = new System.Drawing.Point(421, 527);
      this.ctr_ok.Margin = new System.Windows.Forms.Padding(6);
      this.ctr_ok.TabIndex = 16;
      this.ctr_ok.Click += new System.EventHandler(this.ctr_ok_Click);
      // 
      // ctr_cancel
      // 
      this.ctr_cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.ctr_cancel.Location = new System.Drawing.Point(475, 527);
      this.ctr_cancel.Margin = new System.Windows.Forms.Padding(6);
      this.ctr_cancel.TabIndex = 17;
      // 
      // ctr_id_lbl
      // 
      this.ctr_id_lbl.AutoSize = true;
      this.ctr_id_lbl.Location = new System.Drawing.Point(265, 16);
      this.ctr_id_lbl.Name = "ctr_id_lbl";
      this.ctr_id_lbl.Size = new System.Drawing.Size(104, 13);
      this.ctr_id_lbl.TabIndex = 0;
      this.ctr_id_lbl.Text = "CIVL competition ID:";
      // 
      // ctr_id
      // 
      this.ctr_id.Location = new System.Drawing.Point(372, 12);
      this.ctr_id.MaxLength = 10;
      this.ctr_id.Name = "ctr_id";
      this.ctr_id.Size = new System.Drawing.Size(59, 20);
      this.ctr_id.TabIndex = 2;
      // 
      // ctr_name_lbl
      // 
      this.ctr_name_lbl.AutoSize = true;
      this.ctr_name_lbl.Location = new System.Drawing.Point(13, 74);
      this.ctr_name_lbl.Name = "ctr_name_lbl";
      this.ctr_name_lbl.Size = new System.Drawing.Size(254, 13);
      this.ctr_name_lbl.TabIndex = 2;
      this.ctr_name_lbl.Text = "N&ame (nice to have year and discipline in the name):";
      // 
      // ctr_name
      // 
      this.ctr_name.Location = new System.Drawing.Point(13, 90);
      this.ctr_name.MaxLength = 100;
      this.ctr_name.Name = "ctr_name";
      this.ctr_name.Size = new System.Drawing.Size(478, 20);
      this.ctr_name.TabIndex = 6;
      // 
      // ctr_from_lbl
      // 
      this.ctr_from_lbl.AutoSize = true;
      this.ctr_from_lbl.Location = new System.Drawing.Point(13, 159);
      this.ctr_from_lbl.Name = "ctr_from_lbl";
      this.ctr_from_lbl.Size = new System.Drawing.Size(96, 13);
      this.ctr_from_lbl.TabIndex = 6;
      this.ctr_from_lbl.Text = "&From (yyyy-mm-dd):";
      // 
      // ctr_to_lbl
      // 
      this.ctr_to_lbl.AutoSize = true;
      this.ctr_to_lbl.Location = new System.Drawing.Point(223, 161);
      this.ctr_to_lbl.Name = "ctr_to_lbl";
      this.ctr_to_lbl.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.ctr_to_lbl.Size = new System.Drawing.Size(86, 13);
      this.ctr_to_lbl.TabIndex = 8;
      this.ctr_to_lbl.Text = "&To (yyyy-mm-dd):";
      // 
      // ctr_utc_offset_lbl
      // 
      this.ctr_utc_offset_lbl.AutoSize = true;
      this.ctr_utc_offset_lbl.Location = new System.Drawing.Point(13, 189);
      this.ctr_utc_offset_lbl.Name = "ctr_utc_offset_lbl";
      this.ctr_utc_offset_lbl.Size = new System.Drawing.Size(234, 13);
      this.ctr_utc_offset_lbl.TabIndex = 10;
      this.ctr_utc_offset_lbl.Text = "Offset from &UTC at beginning of the competition:";
      this.ctr_tool_tip.SetToolTip(this.ctr_utc_offset_lbl, resources.GetString("ctr_utc_offset_lbl.ToolTip"));
      // 
      // ctr_location
      // 
      this.ctr_location.Location = new System.Drawing.Point(13, 130);
      this.ctr_location.MaxLength = 200;
      this.ctr_location.Name = "ctr_location";
      this.ctr_location.Size = new System.Drawing.Size(478, 20);
      this.ctr_location.TabIndex = 7;
      // 
      // ctr_location_lbl
      // 
      this.ctr_location_lbl.AutoSize = true;
      this.ctr_location_lbl.Location = new System.Drawing.Point(13, 114);
      this.ctr_location_lbl.Name = "ctr_location_lbl";
      this.ctr_location_lbl.Size = new System.Drawing.Size(145, 13);
      this.ctr_location_lbl.TabIndex = 4;
      this.ctr_location_lbl.Text = "&Location (place and country):";
      // 
      // ctr_notes
      // 
      this.ctr_notes.AcceptsReturn = true;
      this.ctr_notes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.ctr_notes.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.ctr_notes.Location = new System.Drawing.Point(13, 434);
      this.ctr_notes.MaxLength = 0;
      this.ctr_notes.Multiline = true;
      this.ctr_notes.Name = "ctr_notes";
      this.ctr_notes.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
      this.ctr_notes.Size = new System.Drawing.Size(505, 81);
      this.ctr_notes.TabIndex = 12;
      // 
      // ctr_comp_notes_lbl
      // 
      this.ctr_comp_notes_lbl.AutoSize = true;
      this.ctr_comp_notes_lbl.Location = new System.Drawing.Point(13, 417);
      this.ctr_comp_notes_lbl.Name = "ctr_comp_notes_lbl";
      this.ctr_comp_notes_lbl.Size = new System.Drawing.Size(38, 13);
      this.ctr_comp_notes_lbl.TabIndex = 14;
      this.ctr_comp_notes_lbl.Text = "&Notes:";
      // 
      // ctr_utc_offset
      // 
      this.ctr_utc_offset.Location = new System.Drawing.Point(253, 187);
      this.ctr_utc_offset.Name = "ctr_utc_offset";
      this.ctr_utc_offset.Size = new System.Drawing.Size(32, 20);
      this.ctr_utc_offset.TabIndex = 10;
      // 
      // ctr_from
      // 
      this.ctr_from.Location = new System.Drawing.Point(111, 157);
      this.ctr_from.Name = "ctr_from";
      this.ctr_from.Size = new System.Drawing.Size(88, 20);
      this.ctr_from.TabIndex = 8;
      this.ctr_from.Validated += new System.EventHandler(this.ctr_from_Validated);
      // 
      // ctr_to
      // 
      this.ctr_to.Location = new System.Drawing.Point(315, 156);
      this.ctr_to.Name = "ctr_to";
      this.ctr_to.Size = new System.Drawing.Size(88, 20);
      this.ctr_to.TabIndex = 9;
      // 
      // ctr_scoring_formula_lbl
      // 
      this.ctr_scoring_formula_lbl.AutoSize = true;
      this.ctr_scoring_formula_lbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.ctr_scoring_formula_lbl.Location = new System.Drawing.Point(13, 217);
      this.ctr_scoring_formula_lbl.Name = "ctr_scoring_formula_lbl";
      this.ctr_scoring_formula_lbl.Size = new System.Drawing.Size(103, 13);
      this.ctr_scoring_formula_lbl.TabIndex = 12;
      this.ctr_scoring_formula_lbl.Tag = "Scoring formula: ";
      this.ctr_scoring_formula_lbl.Text = "Scoring formula: ";
      // 
      // ctr_select_scoring_formula
      // 
      this.ctr_select_scoring_formula.Location = new System.Drawing.Point(119, 213);
      this.ctr_select_scoring_formula.Name = "ctr_select_scoring_formula";
      this.ctr_select_scoring_formula.Size = new System.Drawing.Size(120, 23);
      this.ctr_select_scoring_formula.TabIndex = 11;
      this.ctr_select_scoring_formula.Text = "&Set scoring formula";
      this.ctr_select_scoring_formula.UseVisualStyleBackColor = true;
      this.ctr_select_scoring_formula.Click += new System.EventHandler(this.ctr_select_scoring_formula_Click);
      // 
      // ctr_sanctioning
      // 
      this.ctr_sanctioning.FormattingEnabled = true;
      this.ctr_sanctioning.Items.AddRange(new object[] {
            "Unsanctioned",
            "Cat. 2",
            "Cat. 1"});
      this.ctr_sanctioning.Location = new System.Drawing.Point(99, 13);
      this.ctr_sanctioning.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
      this.ctr_sanctioning.Name = "ctr_sanctioning";
      this.ctr_sanctioning.Size = new System.Drawing.Size(100, 21);
      this.ctr_sanctioning.TabIndex = 1;
      this.ctr_tool_tip.SetToolTip(this.ctr_sanctioning, "FAI Category 1 events: World and continental championships\r\n\r\nFAI Category 2 even" +
        "ts: All other FAI sanctioned competitions");
      this.ctr_sanctioning.SelectedIndexChanged += new System.EventHandler(this.ctr_sanctioning_changed);
      // 
      // ctr_pg
      // 
      this.ctr_pg.AutoSize = true;
      this.ctr_pg.Location = new System.Drawing.Point(13, 44);
      this.ctr_pg.Name = "ctr_pg";
      this.ctr_pg.Size = new System.Drawing.Size(77, 17);
      this.ctr_pg.TabIndex = 3;
      this.ctr_pg.TabStop = true;
      this.ctr_pg.Text = "Paragliding";
      this.ctr_pg.UseVisualStyleBackColor = true;
      this.ctr_pg.CheckedChanged += new System.EventHandler(this.ctr_pg_CheckedChanged);
      // 
      // ctr_hg
      // 
      this.ctr_hg.AutoSize = true;
      this.ctr_hg.Location = new System.Drawing.Point(101, 44);
      this.ctr_hg.Name = "ctr_hg";
      this.ctr_hg.Size = new System.Drawing.Size(86, 17);
      this.ctr_hg.TabIndex = 4;
      this.ctr_hg.TabStop = true;
      this.ctr_hg.Text = "Hang Gliding";
      this.ctr_hg.UseVisualStyleBackColor = true;
      this.ctr_hg.CheckedChanged += new System.EventHandler(this.ctr_hg_CheckedChanged);
      // 
      // ctr_Task_nom_launch2_lbl
      // 
      this.ctr_Task_nom_launch2_lbl.AutoSize = true;
      this.ctr_Task_nom_launch2_lbl.Location = new System.Drawing.Point(435, 44);
      this.ctr_Task_nom_launch2_lbl.Name = "ctr_Task_nom_launch2_lbl";
      this.ctr_Task_nom_launch2_lbl.Size = new System.Drawing.Size(15, 13);
      this.ctr_Task_nom_launch2_lbl.TabIndex = 23;
      this.ctr_Task_nom_launch2_lbl.Text = "%";
      // 
      // ctr_Task_nom_launch_lbl
      // 
      this.ctr_Task_nom_launch_lbl.AutoSize = true;
      this.ctr_Task_nom_launch_lbl.Location = new System.Drawing.Point(290, 44);
      this.ctr_Task_nom_launch_lbl.Name = "ctr_Task_nom_launch_lbl";
      this.ctr_Task_nom_launch_lbl.Size = new System.Drawing.Size(76, 13);
      this.ctr_Task_nom_launch_lbl.TabIndex = 21;
      this.ctr_Task_nom_launch_lbl.Text = "Discard factor:";
      // 
      // ctr_discard_factor
      // 
      this.ctr_discard_factor.Location = new System.Drawing.Point(372, 42);
      this.ctr_discard_factor.Name = "ctr_discard_factor";
      this.ctr_discard_factor.Size = new System.Drawing.Size(57, 20);
      this.ctr_discard_factor.TabIndex = 5;
      this.ctr_discard_factor.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(13, 16);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(83, 13);
      this.label1.TabIndex = 24;
      this.label1.Text = "FAI sanctioning:";
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.ctr_remove_category);
      this.groupBox1.Controls.Add(this.ctr_rb_category_score);
      this.groupBox1.Controls.Add(this.ctr_add_category);
      this.groupBox1.Controls.Add(this.ctr_rb_category_filter);
      this.groupBox1.Controls.Add(this.ctr_categories_list);
      this.groupBox1.Controls.Add(this.ctr_categories_lbl);
      this.groupBox1.Location = new System.Drawing.Point(15, 275);
      this.groupBox1.Margin = new System.Windows.Forms.Padding(2);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Padding = new System.Windows.Forms.Padding(2);
      this.groupBox1.Size = new System.Drawing.Size(502, 140);
      this.groupBox1.TabIndex = 25;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "Category scoring";
      // 
      // ctr_remove_category
      // 
      this.ctr_remove_category.Location = new System.Drawing.Point(477, 112);
      this.ctr_remove_category.Name = "ctr_remove_category";
      this.ctr_remove_category.Size = new System.Drawing.Size(20, 23);
      this.ctr_remove_category.TabIndex = 29;
      this.ctr_remove_category.Text = "-";
      this.ctr_remove_category.UseVisualStyleBackColor = true;
      this.ctr_remove_category.Click += new System.EventHandler(this.ctr_remove_category_Click);
      // 
      // ctr_rb_category_score
      // 
      this.ctr_rb_category_score.AutoSize = true;
      this.ctr_rb_category_score.Location = new System.Drawing.Point(136, 17);
      this.ctr_rb_category_score.Margin = new System.Windows.Forms.Padding(2);
      this.ctr_rb_category_score.Name = "ctr_rb_category_score";
      this.ctr_rb_category_score.Size = new System.Drawing.Size(105, 17);
      this.ctr_rb_category_score.TabIndex = 1;
      this.ctr_rb_category_score.TabStop = true;
      this.ctr_rb_category_score.Text = "Separate scoring";
      this.ctr_rb_category_score.UseVisualStyleBackColor = true;
      // 
      // ctr_add_category
      // 
      this.ctr_add_category.Location = new System.Drawing.Point(477, 55);
      this.ctr_add_category.Name = "ctr_add_category";
      this.ctr_add_category.Size = new System.Drawing.Size(20, 23);
      this.ctr_add_category.TabIndex = 28;
      this.ctr_add_category.Text = "+";
      this.ctr_add_category.UseVisualStyleBackColor = true;
      this.ctr_add_category.Click += new System.EventHandler(this.ctr_add_category_Click);
      // 
      // ctr_rb_category_filter
      // 
      this.ctr_rb_category_filter.AutoSize = true;
      this.ctr_rb_category_filter.Location = new System.Drawing.Point(5, 17);
      this.ctr_rb_category_filter.Margin = new System.Windows.Forms.Padding(2);
      this.ctr_rb_category_filter.Name = "ctr_rb_category_filter";
      this.ctr_rb_category_filter.Size = new System.Drawing.Size(101, 17);
      this.ctr_rb_category_filter.TabIndex = 0;
      this.ctr_rb_category_filter.TabStop = true;
      this.ctr_rb_category_filter.Text = "Filter (traditional)";
      this.ctr_rb_category_filter.UseVisualStyleBackColor = true;
      // 
      // ctr_categories_list
      // 
      this.ctr_categories_list.FormattingEnabled = true;
      this.ctr_categories_list.Location = new System.Drawing.Point(5, 55);
      this.ctr_categories_list.Name = "ctr_categories_list";
      this.ctr_categories_list.Size = new System.Drawing.Size(469, 82);
      this.ctr_categories_list.Sorted = true;
      this.ctr_categories_list.TabIndex = 27;
      this.ctr_categories_list.DoubleClick += new System.EventHandler(this.ctr_categories_list_DoubleClick);
      // 
      // ctr_categories_lbl
      // 
      this.ctr_categories_lbl.AutoSize = true;
      this.ctr_categories_lbl.Location = new System.Drawing.Point(2, 40);
      this.ctr_categories_lbl.Name = "ctr_categories_lbl";
      this.ctr_categories_lbl.Size = new System.Drawing.Size(60, 13);
      this.ctr_categories_lbl.TabIndex = 26;
      this.ctr_categories_lbl.Text = "Categories:";
      // 
      // ctr_select_waypoints_file
      // 
      this.ctr_select_waypoints_file.Location = new System.Drawing.Point(119, 246);
      this.ctr_select_waypoints_file.Name = "ctr_select_waypoints_file";
      this.ctr_select_waypoints_file.Size = new System.Drawing.Size(120, 23);
      this.ctr_select_waypoints_file.TabIndex = 26;
      this.ctr_select_waypoints_file.Text = "Set &waypoints file";
      this.ctr_select_waypoints_file.UseVisualStyleBackColor = true;
      this.ctr_select_waypoints_file.Click += new System.EventHandler(this.ctr_select_waypoints_file_Click);
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label2.Location = new System.Drawing.Point(13, 250);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(91, 13);
      this.label2.TabIndex = 27;
      this.label2.Tag = "Waypoints file:";
      this.label2.Text = "Waypoints file:";
      // 
      // lbl_waypoints_file
      // 
      this.lbl_waypoints_file.AutoSize = true;
      this.lbl_waypoints_file.Location = new System.Drawing.Point(246, 251);
      this.lbl_waypoints_file.Name = "lbl_waypoints_file";
      this.lbl_waypoints_file.Size = new System.Drawing.Size(0, 13);
      this.lbl_waypoints_file.TabIndex = 28;
      // 
      // FrmCompetition
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.AutoSize = true;
      this.ClientSize = new System.Drawing.Size(536, 561);
      this.Controls.Add(this.lbl_waypoints_file);
      this.Controls.Add(this.ctr_select_waypoints_file);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.groupBox1);
      this.Controls.Add(this.ctr_sanctioning);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.ctr_Task_nom_launch2_lbl);
      this.Controls.Add(this.ctr_Task_nom_launch_lbl);
      this.Controls.Add(this.ctr_discard_factor);
      this.Controls.Add(this.ctr_hg);
      this.Controls.Add(this.ctr_pg);
      this.Controls.Add(this.ctr_select_scoring_formula);
      this.Controls.Add(this.ctr_scoring_formula_lbl);
      this.Controls.Add(this.ctr_to);
      this.Controls.Add(this.ctr_from);
      this.Controls.Add(this.ctr_utc_offset);
      this.Controls.Add(this.ctr_notes);
      this.Controls.Add(this.ctr_comp_notes_lbl);
      this.Controls.Add(this.ctr_location);
      this.Controls.Add(this.ctr_location_lbl);
      this.Controls.Add(this.ctr_utc_offset_lbl);
      this.Controls.Add(this.ctr_to_lbl);
      this.Controls.Add(this.ctr_from_lbl);
      this.Controls.Add(this.ctr_name);
      this.Controls.Add(this.ctr_name_lbl);
      this.Controls.Add(this.ctr_id);
      this.Controls.Add(this.ctr_id_lbl);
      this.Margin = new System.Windows.Forms.Padding(12);
      this.Name = "FrmCompetition";
      this.Text = "Competition Details";
      this.Controls.SetChildIndex(this.ctr_id_lbl, 0);
      this.Controls.SetChildIndex(this.ctr_id, 0);
      this.Controls.SetChildIndex(this.ctr_name_lbl, 0);
      this.Controls.SetChildIndex(this.ctr_name, 0);
      this.Controls.SetChildIndex(this.ctr_from_lbl, 0);
      this.Controls.SetChildIndex(this.ctr_to_lbl, 0);
      this.Controls.SetChildIndex(this.ctr_utc_offset_lbl, 0);
      this.Controls.SetChildIndex(this.ctr_location_lbl, 0);
      this.Controls.SetChildIndex(this.ctr_location, 0);
      this.Controls.SetChildIndex(this.ctr_comp_notes_lbl, 0);
      this.Controls.SetChildIndex(this.ctr_notes, 0);
      this.Controls.SetChildIndex(this.ctr_utc_offset, 0);
      this.Controls.SetChildIndex(this.ctr_from, 0);
      this.Controls.SetChildIndex(this.ctr_cancel, 0);
      this.Controls.SetChildIndex(this.ctr_ok, 0);
      this.Controls.SetChildIndex(this.ctr_to, 0);
      this.Controls.SetChildIndex(this.ctr_scoring_formula_lbl, 0);
      this.Controls.SetChildIndex(this.ctr_select_scoring_formula, 0);
      this.Controls.SetChildIndex(this.ctr_pg, 0);
      this.Controls.SetChildIndex(this.ctr_hg, 0);
      this.Controls.SetChildIndex(this.ctr_discard_factor, 0);
      this.Controls.SetChildIndex(this.ctr_Task_nom_launch_lbl, 0);
      this.Controls.SetChildIndex(this.ctr_Task_nom_launch2_lbl, 0);
      this.Controls.SetChildIndex(this.label1, 0);
      this.Controls.SetChildIndex(this.ctr_sanctioning, 0);
      this.Controls.SetChildIndex(this.groupBox1, 0);
      this.Controls.SetChildIndex(this.label2, 0);
      this.Controls.SetChildIndex(this.ctr_select_waypoints_file, 0);
      this.Controls.SetChildIndex(this.lbl_waypoints_file, 0);
      ((System.ComponentModel.ISupportInitialize)(this.ctr_discard_factor)).EndInit();
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion
  }

}
