/*
 * A dialog that edits one competition task. It works on deep copies of the task definition, task
 * state and score formula XML elements, fills its controls from them in Init, and on OK builds
 * fresh FsTaskDefinition and FsTaskState elements from the controls. Each editable control's Tag
 * keeps its starting value, and ctr_SaveTask_Click compares the current value with that Tag to set
 * the change flags that callers read. Turnpoints are picked from a waypoint list loaded from a
 * .wpt file. Nearly every edit calls UpdateTurnpointList, which rebuilds a definition to show leg
 * distances and, when a flight window is attached, pushes the task to it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using WelviTro.FsFlight;
using WelviTro.FsFsdb;
using WelviTro.FsGeo;
using WelviTro.QuaraVo;
using WelviTro.FsUiElements;
using WelviTro.IfSfInterface;

namespace WelviTro.GaltaVo {
  /*--------------------------------------------------------------------*/
  internal class FrmTask: FrmForm {

    /// <summary>
    /// The numeric values match the order of the items in ctr_task_type ("Race", "Elapsed time",
    /// "Open distance"), because TypeOfTask casts the combo box SelectedIndex straight to this
    /// enum.
    /// </summary>
    private enum TaskType : byte {
      Race = 0,
      Elapsed = 1,
      Open = 2,
    }

    /// <summary>
    /// One row of the turnpoint list box, which shows it through ToString. Info holds the display
    /// text that UpdateTurnpointList rewrites with row number, distance and SS/ES marker. Because
    /// this is a struct, a changed Info only shows once the entry is stored back into the list.
    /// </summary>
    private struct TpListEntry {
      private Turnpoint _tp;
      public string Info;
      public Turnpoint Tp { get { return _tp; } }
      internal TpListEntry(Turnpoint tp) { _tp = tp; Info = tp.ToString(); }
      public override string ToString() {
        // Info is null only for a default-constructed entry, which then falls back to the
        // turnpoint's own text.
        if (Info == null) Info = Tp.ToString();
        return Info;
      }
    }

    /*--------------------------------------------------------------------*/
    private class AddStartGateDlg: FrmDlg {
      /// <summary>
      /// Time-of-day bounds that a gate must fall within, taken from the SS turnpoint's open and
      /// close times.
      /// </summary>
      private TimeSpan _ts_sg_min;
      private TimeSpan _ts_sg_max;
      private TextBox _tb = new TextBox();
      internal string StartGate { get { return _tb.Text; } }

      /// <summary>
      /// Validates the bounds and the proposed value, then shows itself modally, so the caller
      /// reads StartGate right after construction. Throws ApplicationException when a bound cannot
      /// be parsed or when the initial value lies outside them. TimeSpan.TryParse reads "13:30" as
      /// 13 hours 30 minutes.
      /// </summary>
      internal AddStartGateDlg(string initial_value, string min_value, string max_value) {
        TimeSpan ts_min;
        if (!TimeSpan.TryParse(min_value, out ts_min))
          throw new ApplicationException("AddStartGateDlg: '" + min_value + "' must be on the form 'hh:mm'");
        _ts_sg_min = ts_min;
        TimeSpan ts_max;
        if (!TimeSpan.TryParse(max_value, out ts_max))
          throw new ApplicationException("AddStartGateDlg: '" + max_value + "' must be on the form 'hh:mm'");
        _ts_sg_max = ts_max;
        TimeSpan ts_initial;
        // A null or empty initial value skips the range check, and the text box starts empty.
        if (initial_value != null && initial_value != "") {
          if (!TimeSpan.TryParse(initial_value, out ts_initial))
            throw new ApplicationException("AddStartGateDlg: '" + initial_value + "' must be on the form 'hh:mm'");
          if (ts_initial < ts_min || ts_initial > ts_max)
            throw new ApplicationException("AddStartGateDlg: '" + initial_value + "' must be inside the open/close times of the SS tp");
        }
        Text = "Add Startgate";
        Label lbl = new Label();
        lbl.AutoSize = true;
        lbl.Location = new Point(10, 5);
        lbl.Text = "Time (hh:mm):";
        Controls.Add(lbl);
        _tb.MaxLength = 5;
        _tb.Text = initial_value;
        _tb.Location = new Point(lbl.Left + lbl.Width + 2, lbl.Top);
        _tb.Size = new Size(40, 20);
        Controls.Add(_tb);
        ctr_ok.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        ctr_cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        // The dialog is sized from the text box's right and bottom edges plus room for the
        // OK/Cancel buttons, which are anchored bottom-right so they follow the resize.
        Size = new Size(_tb.Left + _tb.Width + 20, _tb.Top + _tb.Height + ctr_ok.Height + 50);
        FormClosing += new FormClosingEventHandler(_dlg_FormClosing);
        ActiveControl = _tb;
        ShowDialog();
      } // end AddStartGateDlg

      /// <summary>
      /// Validation runs only when closing with OK. Setting e.Cancel keeps the dialog open so the
      /// user can correct the entry. Any other close clears the text, so StartGate returns "" and
      /// AddStartGate treats that as "no gate".
      /// </summary>
      private void _dlg_FormClosing(object sender, FormClosingEventArgs e) {
        if (DialogResult == DialogResult.OK) {
          TimeSpan ts;
          if (!TimeSpan.TryParse(_tb.Text, out ts)) {
            e.Cancel = true;
            MessageBox.Show("Time must be on the form 'hh:mm')");
            return;
          }
          // For example, with bounds 12:00 and 18:00, an entry of 11:45 or 18:30 is refused, while
          // 18:00 itself is accepted.
          if (ts < _ts_sg_min || ts > _ts_sg_max) {
            e.Cancel = true;
            MessageBox.Show("Startgate must be inside the open/close times of the SS tp");
            return;
          }
        }
        else {
          _tb.Text = "";
        }
      } // end _dlg_FormClosing
    }

    /// <summary>
    /// Working copies made in Init. On OK, ctr_SaveTask_Click replaces the definition and state
    /// copies with newly built elements. Callers read the results through the Xe_ properties.
    /// </summary>
    private XmlElement _xe_FsScoreFormula;
    private XmlElement _xe_FsTaskDefinition;
    private XmlElement _xe_FsTaskState;
    /// <summary>
    /// These four flags are written only by ctr_SaveTask_Click. They stay false when the dialog is
    /// cancelled.
    /// </summary>
    private bool _task_changed;
    private bool _task_def_changed;
    private bool _task_state_changed;
    private bool _score_formula_changed;
    /// <summary>
    /// A single turnpoint-properties dialog reused for every add and edit. AddTurnpoint reads its
    /// radius, so the last radius entered becomes the default for the next turnpoint.
    /// </summary>
    private FrmSetTpProperties _dlg_tpp;
    /// <summary>
    /// Optional flight window that UpdateTurnpointList keeps in step with the task. Set to null
    /// when that window closes.
    /// </summary>
    private FrmFsFlight _frm_fs_flight;
    private ScoreFormulaParameter _sfp;
    /// <summary>
    /// Passed on to the scoring-formula editor. It stays 0 when a constructor without this argument
    /// is used.
    /// </summary>
    private int _fai_sanctioning;
    private string _waypoints_file;
    /// <summary>
    /// The waypoints file whose waypoints are listed, or null.
    /// </summary>
    internal string WaypointsFile { get { return _waypoints_file; } }
    /// <summary>
    /// Resolved from the formula id. It stays null while no formula id is set.
    /// </summary>
    private ISf _scoring_formula;

    private IContainer components;
    private ListBox ctr_WayPointsList;
    private ListBox ctr_TurnPointsList;
    private Button ctr_TurnPointsList_MoveUp;
    private Button ctr_TurnPointsList_MoveDown;
    private Label ctr_WayPointsList_lbl;
    private Label ctr_TurnPointsList_lbl;
    private Label ctr_TaskId_lbl;
    private ListBox ctr_Task_start_gates;
    private Label ctr_Task_start_gates_lbl;
    private NumericUpDown ctr_TaskId;
    private ToolTip ctr_ToolTip;
    private Label ctr_SS_lbl;
    private NumericUpDown ctr_SS;
    private NumericUpDown ctr_ES;
    private Label ctr_ES_lbl;
    private GroupBox ctr_TaskType;
    private NumericUpDown ctr_UtcOffset;
    private Label ctr_UtcOffset_lbl;
    private DateTimePicker ctr_TaskDate;
    private Label ctr_TaskDate_lbl;
    private ContextMenuStrip ctr_waypoints_menu;
    private ToolStripMenuItem ctr_to_add_turnpoint;
    private ContextMenuStrip ctr_turnpoints_menu;
    private ToolStripMenuItem ctr_edit_turnpoint;
    private ToolStripMenuItem ctr_delete_turnpoint;
    private ContextMenuStrip ctr_startgates_menu;
    private ToolStripMenuItem ctr_add_startgate;
    private ToolStripMenuItem ctr_delete_startgate;
    private HelpProvider ctr_help_provider;
    private CheckBox ctr_goal_line;
    private Button ctr_open_wpt_file;
    private ComboBox ctr_task_type;
    private Label ctr_task_name_lbl;
    private TextBox ctr_task_name;
    private CheckBox ctr_open_dist_on_heading;
    private Button ctr_scoring_formula;
    private Label ctr_heading_point_lat_lbl;
    private TextBox ctr_heading_point_lat;
    private TextBox ctr_heading_point_lon;
    private Label ctr_heading_point_lon_lbl;
    private Label ctr_max_time_en_route_lbl;
    private TextBox ctr_max_time_en_route;
    private Label ctr_max_time_en_route_from_tp_no_lbl;
    private NumericUpDown ctr_max_time_en_route_from_tp_no;
    private CheckBox ctr_groundstart;
    private GroupBox ctr_TaskState;
    private RadioButton ctr_taskstate_cancelled;
    private RadioButton ctr_taskstate_stopped;
    private RadioButton ctr_taskstate_regular;
    private Label ctr_stop_time_lbl;
    private Label label1;
    internal NumericUpDown ctr_score_back_time;
    internal DateTimePicker ctr_stop_time;
    private TextBox ctr_cancel_reason;
    private Button ctr_WayPointsList_AddToTurnpoints;
    private Button ctr_TurnPointsList_Remove;
    private Button ctr_Task_start_gates_Remove;
    private Button ctr_Task_start_gates_Add;
    private SplitContainer ctr_waypoint_task_splitContainer;
    private Button ctr_ok;
    private Button ctr_Cancel;

    internal XmlElement Xe_FsScoreFormula { get { return _xe_FsScoreFormula; } }
    internal XmlElement Xe_FsTaskDefinition { get { return _xe_FsTaskDefinition; } }
    internal XmlElement Xe_FsTaskState { get { return _xe_FsTaskState; } }
    internal string TaskName { get { return ctr_task_name.Text.Trim(); } }
    internal bool Task_changed { get { return _task_changed; } }
    internal bool Task_def_changed { get { return _task_def_changed; } }
    internal bool Task_state_changed { get { return _task_state_changed; } }
    internal bool Score_formula_changed { get { return _score_formula_changed; } }
    /// <summary>
    /// Task state, id and name changes do not make the dialog dirty. Only definition and
    /// score-formula changes do.
    /// </summary>
    internal bool IsDirty { get { return Task_def_changed || Score_formula_changed; } }
    private TaskType TypeOfTask { get { return (TaskType)ctr_task_type.SelectedIndex; } }
    private double UtcOffset { get { return (double)ctr_UtcOffset.Value; } }
    /// <summary>
    /// Init copies the caller's value in only as its last step, so the score-back-time lookup
    /// inside Init sees this initial true.
    /// </summary>
    private bool _is_pg_comp = true;
    private bool _score_back_time_enabled = true;
    /// <summary>
    /// short.MinValue means "no altitude". The same sentinel is used for Turnpoint.Altitude and
    /// Geopoint.GpsAltitude.
    /// </summary>
    private short _goal_altitude = short.MinValue;

    /*--------------------------------------------------------------------*/
    public FrmTask(Time task_date, XmlElement xe_FsScoreFormula,
                   int task_id, string task_name, XmlElement xe_FsTaskDefinition,
                   bool is_pg_comp, ref FrmFsFlight frm_fs_flight) {
      InitializeComponent();
      _frm_fs_flight = frm_fs_flight;
      // Passing null as the task state makes Init create a new empty FsTaskState element.
      Init(task_date, xe_FsScoreFormula, task_id, task_name, xe_FsTaskDefinition, null, is_pg_comp);
    }
    /*--------------------------------------------------------------------*/
    /// <summary>
    /// Opens with the waypoints of waypoints_file, when it exists; the sanctioning goes to the
    /// scoring formula.
    /// </summary>
    internal FrmTask(Time task_date, XmlElement xe_FsScoreFormula,
                   int task_id, string task_name, string waypoints_file, XmlElement xe_FsTaskDefinition, XmlElement xe_FsTaskState,
                   bool is_pg_comp, int fai_sanctioning, ref FrmFsFlight frm_fs_flight)
      : this(task_date, xe_FsScoreFormula, task_id, task_name, xe_FsTaskDefinition, xe_FsTaskState, is_pg_comp, ref frm_fs_flight) {
      // Runs after the chained constructor, so Init has already filled the controls.
      _fai_sanctioning = fai_sanctioning;
      // Only this constructor subscribes. When the flight window closes, the reference is dropped
      // so that later list updates are not pushed to a closed form.
      if (_frm_fs_flight != null) _frm_fs_flight.FormClosed += Frm_fs_flight_FormClosed;
      // A missing or empty path, or a file that does not exist, leaves the waypoint list empty and
      // WaypointsFile null.
      if (!string.IsNullOrEmpty(waypoints_file) && File.Exists(waypoints_file)) GetWpts(waypoints_file);
    }
    /*--------------------------------------------------------------------*/
    internal FrmTask(Time task_date, XmlElement xe_FsScoreFormula,
                   int task_id, string task_name, XmlElement xe_FsTaskDefinition, XmlElement xe_FsTaskState,
                   bool is_pg_comp, ref FrmFsFlight frm_fs_flight) {
      InitializeComponent();
      _frm_fs_flight = frm_fs_flight;
      // This overload does not subscribe to the flight window's FormClosed event, nor does it load
      // a waypoints file.
      Init(task_date, xe_FsScoreFormula, task_id, task_name, xe_FsTaskDefinition, xe_FsTaskState, is_pg_comp);
    }

    /// <summary>
    /// Copies the inputs, fills every control and records its starting value in Tag, infers the
    /// task type, and only then attaches the change handlers, so the initial filling does not fire
    /// them. Throws ApplicationException when the definition or score formula is null.
    /// </summary>
    private void Init(Time task_date, XmlElement xe_FsScoreFormula,
                      int task_id, string task_name, XmlElement xe_FsTaskDefinition, XmlElement xe_FsTaskState,
                      bool is_pg_comp) {
      string xpath = "";
      short short_temp;
      // task_definition
      if (xe_FsTaskDefinition == null)
        throw new ApplicationException("FrmTask: Init() - xe_FsTaskDefinition cannot be null");
      // The clones mean that cancelling the dialog leaves the caller's XML untouched.
      _xe_FsTaskDefinition = xe_FsTaskDefinition.CloneNode(true) as XmlElement; // work with a clone ...
      // state
      if (xe_FsTaskState == null)
        xe_FsTaskState = xe_FsTaskDefinition.OwnerDocument.CreateElement("FsTaskState"); // Make new empty element
      // When no state was given, a new empty FsTaskState element created in the definition's
      // document is cloned here instead.
      _xe_FsTaskState = xe_FsTaskState.CloneNode(true) as XmlElement; // work with a clone ...
      // scoring formula
      if (xe_FsScoreFormula == null)
        throw new ApplicationException("FrmTask: Init() - xe_FsScoreFormula cannot be null");
      _xe_FsScoreFormula = xe_FsScoreFormula.CloneNode(true) as XmlElement; // work with a clone ...
      _sfp = new ScoreFormulaParameter(_xe_FsScoreFormula, true);
      // task date, utc offset etc
      ctr_TaskDate.Value = task_date.Local_time;
      // Storing the starting value in Tag is the pattern used throughout. ctr_SaveTask_Click
      // compares each control with its Tag to decide what changed.
      ctr_TaskDate.Tag = ctr_TaskDate.Value;
      ctr_UtcOffset.Value = (decimal)task_date.Utc_offset;
      ctr_UtcOffset.Tag = ctr_UtcOffset.Value;
      ctr_scoring_formula.AutoSize = true;
      string scoring_id = _xe_FsScoreFormula.GetAttribute("id");
      // An empty id means no formula has been chosen. CheckValues refuses to save in that case.
      if (scoring_id.Length > 0) {
        ctr_scoring_formula.Text = "&Edit/change '" + scoring_id + "' scoring formula ...";
      }
      else {
        ctr_scoring_formula.Text = "S&et scoring formula ...";
      }
      // This button's Tag is a bool change flag: false here, set true by ctr_scoring_formula_Click
      // when the edited formula differs.
      ctr_scoring_formula.Tag = _score_formula_changed;
      ctr_TaskId.Value = task_id;
      ctr_TaskId.Tag = ctr_TaskId.Value;
      ctr_task_name.Text = task_name;
      ctr_task_name.Tag = ctr_task_name.Text;
      string ss_str = _xe_FsTaskDefinition.GetAttribute("ss");
      string es_str = _xe_FsTaskDefinition.GetAttribute("es");
      decimal ss_es;
      // Open tasks have no ss/es attributes. The parse then fails, the out value is 0, and the
      // control's Tag stays null; ctr_SaveTask_Click counts a null Tag as a change. The parsed
      // numbers also drive the task-type choice below.
      if (decimal.TryParse(ss_str, out ss_es)) { ctr_SS.Value = ss_es; ctr_SS.Tag = ctr_SS.Value; }
      decimal es_es;
      if (decimal.TryParse(es_str, out es_es)) { ctr_ES.Value = es_es; ctr_ES.Tag = ctr_ES.Value; }
      // The goal altitude is taken out of the copy and kept in _goal_altitude. The state element's
      // attribute, read further down, overrides it.
      if (Util.ParseShort(_xe_FsTaskDefinition.GetAttribute("goal_altitude"), out short_temp)) {
        _goal_altitude = short_temp;
        _xe_FsTaskDefinition.RemoveAttribute("goal_altitude");
      }
      // start gates
      xpath = "FsStartGate";
      XmlNodeList nl_sg = _xe_FsTaskDefinition.SelectNodes(xpath);
      bool has_start_gates = nl_sg.Count > 0;
      // Gates whose open time cannot be parsed are skipped, and a time equal to one already listed
      // (CompareTo == 0) is not added twice.
      foreach (XmlElement xe_sg in nl_sg) {
	Time to;
        if (Time.ParseTime(xe_sg.GetAttribute("open"), false, out to)) {
          bool same = false;
          foreach (Time t in ctr_Task_start_gates.Items) {
            if (t.CompareTo(to)==0) { same=true; break; } 
          }
          if (!same) { ctr_Task_start_gates.Items.Add(to); }
	}
      }
      // false means "gates unchanged". AddStartGate and DeleteStartGate set it to true.
      ctr_Task_start_gates.Tag = false;
      // turnpoints
      xpath = "FsTurnpoint";
      XmlNodeList nl_tp = _xe_FsTaskDefinition.SelectNodes(xpath);
      bool has_tps = nl_tp.Count > 0;
      // After the loop this holds the last turnpoint. It is used for the goal altitude below.
      Turnpoint tp = null;
      foreach (XmlElement xe_tp in nl_tp) {
        GeoUtil.PositionType pt;
        tp = new Turnpoint(xe_tp.OuterXml, out pt);
        ctr_TurnPointsList.Items.Add(new TpListEntry(tp));
      }
      ctr_TurnPointsList.Tag = false;
      // task type
      bool open_task = false;
      // The task type is inferred from the data. No turnpoints gives Race. SS and ES both above 0
      // give Race when start gates exist and Elapsed otherwise. Anything else is Open. For
      // example, ss=2, es=5 and no FsStartGate elements select Elapsed. This matches
      // CreateNewFsTaskDefinition, which writes ss/es only for Race and Elapsed and gates only for
      // Race.
      if (!has_tps) // no turnpoints yet
        ctr_task_type.SelectedIndex = (int)TaskType.Race;
      else if (ss_es > 0 && es_es > 0) { // race or elapsed
        if (has_start_gates) // race
          ctr_task_type.SelectedIndex = (int)TaskType.Race;
        else // elapsed
          ctr_task_type.SelectedIndex = (int)TaskType.Elapsed;
      }
      else { // open distance task
        ctr_task_type.SelectedIndex = (int)TaskType.Open;
        open_task = true;
      }
      ctr_task_type.Tag = ctr_task_type.SelectedIndex;
      // goal
      bool goal_line = !open_task && _xe_FsTaskDefinition.GetAttribute("goal").ToUpper() == "LINE";
      ctr_goal_line.Checked = goal_line;
      ctr_goal_line.Tag = ctr_goal_line.Checked;
      // ground start
      bool gfs=false;
      Util.ParseBool(_xe_FsTaskDefinition.GetAttribute("groundstart"),out gfs);
      ctr_groundstart.Checked = gfs;
      ctr_groundstart.Tag = ctr_groundstart.Checked;
      // open distance on a heading
      xpath = "FsHeadingpoint";
      // When an FsHeadingpoint element exists, heading mode is checked and its lat/lon text
      // becomes the Tag. Without one, the lat/lon Tags stay null, which ctr_SaveTask_Click counts
      // as a change if heading mode is later switched on.
      XmlElement xe_hp = _xe_FsTaskDefinition.SelectSingleNode(xpath) as XmlElement;
      ctr_open_dist_on_heading.Tag = false;
      if (xe_hp != null) {
        ctr_open_dist_on_heading.Checked = true;
        ctr_open_dist_on_heading.Tag = ctr_open_dist_on_heading.Checked;
        string lat = xe_hp.GetAttribute("lat");
        ctr_heading_point_lat.Text = lat;
        ctr_heading_point_lat.Tag = ctr_heading_point_lat.Text;
        string lon = xe_hp.GetAttribute("lon");
        ctr_heading_point_lon.Text = lon;
        ctr_heading_point_lon.Tag = ctr_heading_point_lon.Text;
      }
      // max time en route
      ctr_max_time_en_route.Text = "";
      ctr_max_time_en_route_from_tp_no.Value = 0;
      string max_time_en_route = _xe_FsTaskDefinition.GetAttribute("max_time_en_route");
      string max_time_en_route_from_tp_no = _xe_FsTaskDefinition.GetAttribute("max_time_en_route_from_tp_no");
      DateTime dt_temp;
      int int_temp;
      // Both attributes must parse for either to be shown. For example, "01:30" and "2" show as
      // "01:30" from turnpoint 2; if only one parses, the fields stay empty and 0.
      if (DateTime.TryParse(max_time_en_route, out dt_temp) &&
          int.TryParse(max_time_en_route_from_tp_no, out int_temp)) {
        ctr_max_time_en_route.Text = dt_temp.ToString("HH:mm");
        ctr_max_time_en_route_from_tp_no.Value = int_temp;
      }
      // The Tags hold the normalised text and value actually shown, so an untouched field compares
      // equal on save.
      ctr_max_time_en_route.Tag = ctr_max_time_en_route.Text;
      ctr_max_time_en_route_from_tp_no.Tag = ctr_max_time_en_route_from_tp_no.Value;
      // State
      FsTaskState fts = new FsTaskState(_xe_FsTaskState);
      ctr_taskstate_stopped.Checked = fts.IsStopped;
      ctr_taskstate_cancelled.Checked = fts.IsCancelled;
      ctr_taskstate_regular.Checked = fts.IsRegular;
      ctr_taskstate_regular.Tag = ctr_taskstate_regular.Checked;
      ctr_taskstate_stopped.Tag = ctr_taskstate_stopped.Checked;
      ctr_taskstate_cancelled.Tag = ctr_taskstate_cancelled.Checked;
      // The Tag defaults to "00:00", and the picker is set to midnight, which shows as "00:00" in
      // its "HH:mm" format. An unset stop time then does not count as a change.
      ctr_stop_time.Tag = "00:00";
      // Value.Date moves the picker to midnight of its current date.
      ctr_stop_time.Value = ctr_stop_time.Value.Date;
      // With a stored stop time, the Tag is its text in the picker's "HH:mm" format, because
      // ctr_SaveTask_Click compares ctr_stop_time.Text against it.
      if (fts.TaskStopAnnouncementTime != null) {
        ctr_stop_time.Value = fts.TaskStopAnnouncementTime.Local_time;
        ctr_stop_time.Tag = fts.TaskStopAnnouncementTime.Local_time.ToString(ctr_stop_time.CustomFormat);
      }
      // Without a formula id the score back time keeps the control's default. When the formula
      // forces a positive score back time for the current gates, that value is used and the field
      // is locked.
      if (scoring_id.Length > 0) {
        _scoring_formula = ScoringFormulaFactory.GetSf(scoring_id, xe_FsScoreFormula);
        int forced_sbt = _scoring_formula.GetForcedScoreBackTime(_is_pg_comp, ctr_Task_start_gates.Items);
        if (forced_sbt > 0) {
          _score_back_time_enabled = false;
          ctr_score_back_time.Value = forced_sbt;
        }
        else {
          _score_back_time_enabled = true;
          ctr_score_back_time.Value = fts.ScoreBackTime;
        }
      }
      // The Tag is taken after any forced value is applied, so a forced value does not count as a
      // user change.
      ctr_score_back_time.Tag = ctr_score_back_time.Value;
      ctr_cancel_reason.Text = fts.CancelReason;
      ctr_cancel_reason.Tag = ctr_cancel_reason.Text;
      // An altitude stored on the state element takes precedence over the one read from the
      // definition.
      if (Util.ParseShort(_xe_FsTaskState.GetAttribute("goal_altitude"), out short_temp)) {
        _goal_altitude = short_temp;
        _xe_FsTaskState.RemoveAttribute("goal_altitude");
      }

      // Update the last turnpoint and those at the same position with the goal altitude
      if ( tp != null && tp.Altitude == short.MinValue && _goal_altitude != short.MinValue ) {
        tp.Altitude = _goal_altitude;
        foreach (TpListEntry tpLE in ctr_TurnPointsList.Items ) {
          if (GeoUtil.IsSamePosition(tp.Geopoint, tpLE.Tp.Geopoint)) {
            tpLE.Tp.Altitude = _goal_altitude;
          }
        }
        ctr_TurnPointsList.Tag = true;
      }
      // From here on, _goal_altitude mirrors the last turnpoint's altitude. CheckValues relies on
      // it for stopped tasks that use an altitude bonus.
      if ( tp != null ) {
        _goal_altitude = tp.Altitude;
      }
      // Visibility and the list text are set before any handler is attached.
      SetVisibleAndEditableStateForAllControls();
      UpdateTurnpointList();
      _dlg_tpp = new FrmSetTpProperties();
      // events
      ctr_TaskDate.ValueChanged += new EventHandler(ctr_TaskDate_ValueChanged);
      ctr_UtcOffset.ValueChanged += new EventHandler(ctr_UtcOffset_ValueChanged);
      ctr_SS.ValueChanged += new EventHandler(ctr_SS_ValueChanged);
      ctr_ES.ValueChanged += new EventHandler(ctr_ES_ValueChanged);
      ctr_task_type.SelectedIndexChanged += new EventHandler(ctr_task_type_SelectedIndexChanged);
      ctr_goal_line.CheckedChanged += new EventHandler(ctr_goal_line_CheckedChanged);
      ctr_groundstart.CheckedChanged += new EventHandler(ctr_groundstart_CheckedChanged);
      ctr_open_dist_on_heading.CheckedChanged += new EventHandler(ctr_open_dist_on_heading_CheckedChanged);
      ctr_heading_point_lat.Validated += new EventHandler(ctr_heading_point_lat_Validated);
      ctr_heading_point_lon.Validated += new EventHandler(ctr_heading_point_lon_Validated);
      ctr_taskstate_stopped.CheckedChanged += new EventHandler(ctr_taskstate_stopped_CheckedChanged);
      ctr_taskstate_cancelled.CheckedChanged += new EventHandler(ctr_taskstate_cancelled_CheckedChanged);
      // other
      _is_pg_comp = is_pg_comp;

    } // end Init
    /*--------------------------------------------------------------------*/
    private void GetWpts(string path) {
      // The first line decides the format: "$FormatGEO" selects the geographic reader, and
      // anything else is read as UTM.
      string[] lines = File.ReadAllLines(path);
      string[] lines_skipped = null;
      ctr_WayPointsList.Items.Clear();
      bool geo_format = (lines[0].Trim() == "$FormatGEO");
      List<Geopoint> wps = null;
      if (geo_format) 
        wps = GeoUtil.ReadWptLinesGpsDumpGeoFormat(lines, out lines_skipped);
      else 
        wps = GeoUtil.ReadWptLinesGpsDumpUtmFormat(lines, out lines_skipped);
      for (int idx = 0; idx < wps.Count; idx++) {
        Geopoint wp = wps[idx];
        ctr_WayPointsList.Items.Add(wp);
      }
      // Sorting is switched on after filling, which orders the waypoints by their display text.
      ctr_WayPointsList.Sorted = true;

      // Lines the reader could not turn into waypoints are reported in one message box; the
      // waypoints that did parse are still listed.
      if (lines_skipped != null && lines_skipped.Length > 0) {
        StringBuilder sb = new StringBuilder();
        foreach (string s in lines_skipped)
          sb.AppendLine(s);
        MessageBox.Show("The following lines in the wpt file could not be parsed into waypoints:\r\n" + sb.ToString());
      }
      ctr_WayPointsList_lbl.Text = "&Waypoints (" + Path.GetFileName(path) + ")";
      // This path is what WaypointsFile returns.
      _waypoints_file = path;

    } // end GetWpts()
    /*--------------------------------------------------------------------*/
    private void DeleteStartGate() {
      // Acts only when exactly one gate is selected.
      if (ctr_Task_start_gates.SelectedIndices.Count == 1) {
	// While an SS turnpoint is set, the first listed gate is kept equal to the SS open time by
	// UpdateStartGates, so only later gates can be deleted. With SS at 0, any gate may go.
	if (ctr_SS.Value == 0 || ctr_Task_start_gates.SelectedIndex>0) {
	  ctr_Task_start_gates.Items.Remove(ctr_Task_start_gates.SelectedItem);
          ctr_Task_start_gates.Tag = true;
          // update score_back_time
          int forced_sbt = _scoring_formula.GetForcedScoreBackTime( _is_pg_comp, ctr_Task_start_gates.Items );
          if ( forced_sbt > 0 ) {
            ctr_score_back_time.Value = forced_sbt;
            ctr_score_back_time.Tag = ctr_score_back_time.Value;
          }
	}
	else { MessageBox.Show("The first start gate is defined through the SS turnpoint opening time and can't be deleted."); }
      }
    } // end DeleteStartGate
    /*--------------------------------------------------------------------*/
    private void AddStartGate() {
      // Proposes a gate time, asks for one bounded by the SS turnpoint's open and close times, and
      // adds it unless an equal gate is already listed.
      string start_gate;
      string open_tp;
      string close_tp;
      int ss = (int)ctr_SS.Value;
      // SS is 1-based, and 0 means no speed section. A gate cannot be bounded without one.
      if (ss == 0) { MessageBox.Show("Add some tps and set speedsection first"); return; }
      TpListEntry tple = (TpListEntry)ctr_TurnPointsList.Items[ss - 1];
      open_tp = tple.Tp.Open.Local_time.ToString("HH:mm", DateTimeFormatInfo.InvariantInfo);
      tple = (TpListEntry)ctr_TurnPointsList.Items[ss - 1];
      close_tp = tple.Tp.Close.Local_time.ToString("HH:mm", DateTimeFormatInfo.InvariantInfo);
      // The proposal is the SS open time, or the last listed gate when gates already exist.
      start_gate = open_tp;
      if (ctr_Task_start_gates.Items.Count > 0) {
	Time st = ctr_Task_start_gates.Items[ctr_Task_start_gates.Items.Count-1] as Time;
	start_gate = st.Local_time.ToString("HH:mm", DateTimeFormatInfo.InvariantInfo);
      }
      AddStartGateDlg dlg = new AddStartGateDlg(start_gate, open_tp, close_tp);
      // An empty string means the dialog was cancelled, because its FormClosing handler clears the
      // text.
      if (dlg.StartGate == "") return;
      start_gate = dlg.StartGate;
      if (start_gate == null || start_gate == "") return;
      TimeSpan ts = TimeSpan.Parse(start_gate);
      // The entered time of day is added as minutes to the task date picker's value. For example,
      // "13:30" adds 810 minutes. The gate uses the current UTC offset.
      Time stg = new Time(ctr_TaskDate.Value.AddMinutes(ts.TotalMinutes), UtcOffset);
      bool same = false;
      foreach (Time t in ctr_Task_start_gates.Items) {
	if (t.CompareTo(stg)==0) { same=true; break; } 
      }
      if (!same) {
	ctr_Task_start_gates.Items.Add(stg);
        ctr_Task_start_gates.Tag = true;
        // update score_back_time
        int forced_sbt = _scoring_formula.GetForcedScoreBackTime( _is_pg_comp, ctr_Task_start_gates.Items );
        if ( forced_sbt > 0 ) {
          ctr_score_back_time.Value = forced_sbt;
          ctr_score_back_time.Tag = ctr_score_back_time.Value;
        }
      }
    } // end AddStartGate
    /*--------------------------------------------------------------------*/
    private void SetVisibleAndEditableStateForAllControls() {
      // Groundstart starts hidden and is shown only for Elapsed tasks. Race shows SS/ES, start
      // gates and goal line. Elapsed shows the same without gates. Open shows the heading
      // checkbox, plus the lat/lon fields only while it is checked.
      ctr_groundstart.Visible = false;
      switch (TypeOfTask) {
        case TaskType.Race: 
          ctr_SS_lbl.Visible = true; ctr_SS.Visible = true; 
          ctr_ES_lbl.Visible = true; ctr_ES.Visible = true; 
	  ctr_Task_start_gates_lbl.Visible = true; ctr_Task_start_gates.Visible = true;
          ctr_goal_line.Visible = true; 
	  ctr_Task_start_gates_Add.Visible = true; ctr_Task_start_gates_Remove.Visible = true;
          ctr_open_dist_on_heading.Visible = false; 
          ctr_heading_point_lat.Visible = false; ctr_heading_point_lat_lbl.Visible = false;
          ctr_heading_point_lon.Visible = false; ctr_heading_point_lon_lbl.Visible = false;
          break;
        case TaskType.Elapsed: 
          ctr_SS_lbl.Visible = true; ctr_SS.Visible = true; 
          ctr_ES_lbl.Visible = true; ctr_ES.Visible = true; 
	  ctr_Task_start_gates_lbl.Visible = false; ctr_Task_start_gates.Visible = false;
          ctr_goal_line.Visible = true;
          ctr_groundstart.Visible = true;
	  ctr_Task_start_gates_Add.Visible = false; ctr_Task_start_gates_Remove.Visible = false;
          ctr_open_dist_on_heading.Visible = false; 
          ctr_heading_point_lat.Visible = false; ctr_heading_point_lat_lbl.Visible = false;
          ctr_heading_point_lon.Visible = false; ctr_heading_point_lon_lbl.Visible = false;
          break;
        case TaskType.Open: 
          ctr_open_dist_on_heading.Visible = true;
          ctr_heading_point_lat.Visible = ctr_open_dist_on_heading.Checked; ctr_heading_point_lat_lbl.Visible = ctr_open_dist_on_heading.Checked;
          ctr_heading_point_lon.Visible = ctr_open_dist_on_heading.Checked; ctr_heading_point_lon_lbl.Visible = ctr_open_dist_on_heading.Checked;
          ctr_SS_lbl.Visible = false; ctr_SS.Visible = false; 
          ctr_ES_lbl.Visible = false; ctr_ES.Visible = false; 
	  ctr_Task_start_gates_lbl.Visible = false; ctr_Task_start_gates.Visible = false;
          ctr_goal_line.Visible = false;
	  ctr_Task_start_gates_Add.Visible = false; ctr_Task_start_gates_Remove.Visible = false;
          break;
      }
      // Stop time and score back time are editable only for a stopped task. Score back time is
      // also locked while the formula forces it. The cancel reason is editable only for a
      // cancelled task.
      if (ctr_taskstate_stopped.Checked) {
        ctr_stop_time.Enabled = true;
        ctr_score_back_time.Enabled = _score_back_time_enabled;
      }
      else {
        ctr_stop_time.Enabled = false;
        ctr_score_back_time.Enabled = false;
      }
      if (ctr_taskstate_cancelled.Checked) {
        ctr_cancel_reason.Enabled = true;
      }
      else {
        ctr_cancel_reason.Enabled = false;
      }

    } // end SetVisibleAndEditableStateForAllControls
    /*--------------------------------------------------------------------*/
    private void UpdateStartGatesWithChangedTaskDate() {
      // Rebuilds every gate on the newly picked date, keeping its local hour, minute and second
      // and using the current UTC offset. For example, a 13:30 gate stays 13:30 on the new day.
      // The list is cleared and refilled because the stored items are replaced.
      if ( ctr_Task_start_gates.Items.Count == 0 ) return;
      List<Time> sg_list = new List<Time>();
      foreach (Time t in ctr_Task_start_gates.Items) {
	Time nt = new Time(new DateTime(ctr_TaskDate.Value.Year, ctr_TaskDate.Value.Month, ctr_TaskDate.Value.Day,
						t.Local_time.Hour, t.Local_time.Minute, t.Local_time.Second),
					UtcOffset);
	sg_list.Add(nt);
      }
      ctr_Task_start_gates.Items.Clear();
      foreach (Time t in sg_list) {
	ctr_Task_start_gates.Items.Add(t);
      }
    } // end UpdateStartGatesWithChangedTaskDate
    /*--------------------------------------------------------------------*/
    private void UpdateTurnpointList() {
      // Builds a definition from the current controls, asks FsTaskDefinition for the distance at
      // each turnpoint, and rewrites each entry's text. It then hands the task to the flight
      // window, if one is attached. Almost every edit handler calls this.
      // CreateNewFsTaskDefinition also normalises the listed turnpoints' open and close times.
      XmlElement xe_ftd = CreateNewFsTaskDefinition();
      ListBox lbx = ctr_TurnPointsList;
      if (lbx.Items.Count == 0) return;
      int ss = (int)ctr_SS.Value;
      int es = (int)ctr_ES.Value;
      List<Turnpoint> tp_list = new List<Turnpoint>();
      foreach (TpListEntry tple in lbx.Items)
        tp_list.Add(tple.Tp);
      // No task state is passed, because only the distances are needed here.
      FsTaskDefinition ftd = FsTaskDefinition.Create(xe_ftd, (XmlElement)null);
      bool open_dist_only_task = (TypeOfTask == FrmTask.TaskType.Open);
      double[] td = ftd.TaskDistances;
      for (int idx = 0; idx < tp_list.Count; idx++) {
        TpListEntry tple = (TpListEntry)lbx.Items[idx];
        // td holds metres per turnpoint. For example, 12345 m shows as "    12.3km" after the
        // two-character row number. td is empty while there is no route (ES not set): no distance.
        string km = (idx < td.Length) ? string.Format("{0:#0.0}km", td[idx] / 1000) : "";
        string tpdist = (idx + 1).ToString().PadLeft(2) + " " + km.PadLeft(8);
        string desc_tp = "";
        // SS/ES markers are left out for open tasks. ss and es are 1-based, so row idx matches ss
        // - 1.
        if (idx == ss - 1 && !(open_dist_only_task)) desc_tp = " SS ";
        else if (idx == es - 1 && !(open_dist_only_task)) desc_tp = " ES ";
        else desc_tp = "    ";
        tple.Info = tpdist + desc_tp + tp_list[idx].ToString((GeoUtil.PositionType)FsFsdb.Properties.Settings.Default.Position_type);
        // Storing the entry back is what makes the new Info text appear, because TpListEntry is a
        // struct copy.
        lbx.Items[idx] = tple;
      }
      if ( _frm_fs_flight != null ) {
        // The definition is wrapped in an FsTask element from the same document. AppendChild moves
        // xe_ftd into the wrapper.
        XmlElement xe_ftd1 = xe_ftd.OwnerDocument.CreateElement("FsTask");
        xe_ftd1.AppendChild(xe_ftd);
        _frm_fs_flight.UpdateTask(FsTask.Use(xe_ftd1));
      }
    } // end UpdateTurnpointList
    /*--------------------------------------------------------------------*/
    private void MoveTurnpoint(bool down) {
      // Swaps the positions and radii of two neighbouring turnpoints, while the open/close times
      // stay with the list slots. For example, with A (10:00–18:00) in row 1 and B (11:00–19:00)
      // in row 2, moving B up gives B 10:00–18:00 in row 1 and A 11:00–19:00 in row 2.
      ListBox lbx = ctr_TurnPointsList;
      int tp_idx = lbx.SelectedIndex;
      int swap_idx = down ? tp_idx + 1 : tp_idx - 1;
      // Moving up from the top or down from the bottom does nothing.
      if (swap_idx < 0 || swap_idx == lbx.Items.Count) return;
      Turnpoint tp;
      tp = ((TpListEntry)lbx.Items[swap_idx]).Tp;
      Turnpoint swap_tp;
      swap_tp = ((TpListEntry)lbx.Items[tp_idx]).Tp;
      swap_tp = new Turnpoint(swap_tp.Geopoint, tp.Open, tp.Close, swap_tp.Radius);
      tp = new Turnpoint(tp.Geopoint, ((TpListEntry)lbx.Items[tp_idx]).Tp.Open, ((TpListEntry)lbx.Items[tp_idx]).Tp.Close, tp.Radius);
      lbx.Items[swap_idx] = new TpListEntry(swap_tp);
      lbx.Items[tp_idx] = new TpListEntry(tp);
      // The selection follows the moved turnpoint, so repeated clicks keep moving it.
      ctr_TurnPointsList.SelectedIndex = swap_idx;
      ctr_TurnPointsList.Tag = true;
      UpdateTurnpointList();
    } // end MoveTurnpoint
    /*--------------------------------------------------------------------*/
    private bool CheckValues() {
      // Checks run in a fixed order; the first failure shows its message and returns false, so the
      // user sees one problem at a time.
      if (_xe_FsScoreFormula.GetAttribute("id").Length == 0) { 
	MessageBox.Show("Scoring formula is not set."); return false;
      }
      if (ctr_TurnPointsList.Items.Count < 1) {
        MessageBox.Show("As for now, you need at least a single turnpoint to define a task." +
          "\r\nEven for open distance you must say where to start from." +
          "\r\nOne could imagine a open distance task: fly from anywhere to anywhere in a given periode." +
          "\r\nThis is not handled by FS right now, maybe in the future ...");
        return false;
      }
      string max_time_en_route = ctr_max_time_en_route.Text;
      DateTime dt_temp;
      if (max_time_en_route.Length > 0) {
        if (!DateTime.TryParse(max_time_en_route, out dt_temp)) { 
	  MessageBox.Show("Max time en route field must be empty or a value on the form hh:mm."); return false;
	}
        // The "from turnpoint" number must be between 1 and the number of turnpoints whenever a
        // max time en route is given.
        if (ctr_max_time_en_route_from_tp_no.Value == 0 ||
          ctr_max_time_en_route_from_tp_no.Value > ctr_TurnPointsList.Items.Count) { 
	  MessageBox.Show("When you've set max time en route you must also select which turnpoint to start time en route from.");
	  return false;
	}
      }
      // ctr_stop_time.Text is the picker's display text in its "HH:mm" format.
      string stop_time = ctr_stop_time.Text;
      if (stop_time.Length > 0 && !DateTime.TryParse(stop_time, out dt_temp)) { 
	MessageBox.Show("Stop time field must be empty or a value on the form hh:mm."); return false;
      }
      if (ctr_taskstate_stopped.Checked) {
        if (ctr_stop_time.Text.Length < 5) {
	  MessageBox.Show("For stopped tasks, a stop time must be given (hh:mm)."); return false;
        }
        // if bonus_gr > 0 in scoringformula and _goalalt == NO_HEIGHT stop scoring
        if (_goal_altitude == short.MinValue) {
          double altbon = 0;
          if (_xe_FsScoreFormula.HasAttribute("bonus_gr") &&
            Util.ParseDouble(_xe_FsScoreFormula.GetAttribute("bonus_gr"), out altbon) &&
            altbon != 0
          ) {
            MessageBox.Show("For stopped tasks, when altitude bonus is being used (set in scoring formula)," +
              " be sure to use waypoints where altitude is set.");
            return false;
          }
        }
      }
      if (TypeOfTask == TaskType.Race || TypeOfTask == TaskType.Elapsed) {
        if (ctr_TurnPointsList.Items.Count < 2) {
	  MessageBox.Show("Race and Elapsed must have at least two turnpoints."); return false;
	}
	if (ctr_SS.Value == 0) { 
	  MessageBox.Show("No speedsection is set. Race and Elapsed time tasks must have one. Set Start and end of speedsection."); return false;
	}
      }
      if (TypeOfTask == TaskType.Race && ctr_Task_start_gates.Items.Count == 0) { 
        MessageBox.Show("With Race you need at least one startgate. Note: If you allow jump the gun, the gate should be some time later than the SS turnpoint open time."); 
        return false; 
      }
      if (TypeOfTask == TaskType.Open && ctr_open_dist_on_heading.Checked) {
        string lon = ctr_heading_point_lon.Text;
        string lat = ctr_heading_point_lat.Text;
        string p_err = null;
        // Only ApplicationException from the coordinate parser is turned into a message; its text
        // is shown to the user.
        try { GeoUtil.ParseCoo(lon, lat, null, null); } catch (ApplicationException ex) { p_err = ex.Message; }
        if (p_err != null && p_err.Length > 0) {
          MessageBox.Show("Open distance on a heading need some valid coordinates.\r\n" + p_err);
          return false;
        }
      }
      // A stopped Elapsed task, or a stopped Race task with more than one gate, needs a max time
      // en route before saving.
      if ( ctr_taskstate_stopped.Checked ) {
        if ( TypeOfTask == TaskType.Elapsed ||
             ( TypeOfTask == TaskType.Race && ctr_Task_start_gates.Items.Count>1 ) 
           ) {
          if ( ctr_max_time_en_route.Text==null || ctr_max_time_en_route.Text.Length == 0 ) {
            string m = "Stopped Elapsed tasks or Race tasks with multiple start gates require some special treatment:"+
              "\r\n1. Set the task to 'regular'"+
              "\r\n2. Determine the last pilot's start time by scoring the task normally."+
              "\r\n3. Calculate the flight time window: Task stop time ({0}) - last pilot's start time"+
              "\r\n4. Come back here, set the task to stopped, and enter the the flight time window in the field 'Max time (hh:mm) en route'"+
              "\r\n5. Set the turnpoint index underneath the 'Max time en route...' field to the same as the '{1}' ({2})" +
              "\r\n6. Check again all tracks and re-score the task"+
              "\r\nWe appologize for this inconvenience. We will try to make this easier in a future release of FS.";
            
            // The time in the message is the stop time minus the score back time in minutes. For
            // example, a stop at 15:30 with 5 minutes gives 15:25. {1} and {2} name the SS field
            // and its current value.
            Time time_task_stopped = new Time( ctr_stop_time.Value - new TimeSpan( 0, (int)ctr_score_back_time.Value, 0 ) );
            MessageBox.Show( String.Format( m, time_task_stopped.ToTimeString(), "Start of Speedsection TP (SS):", ctr_SS.Value.ToString() ) );
            return false;
          }
        }
      }
      return true;
    } // end CheckValues
    /*--------------------------------------------------------------------*/
    private void SetCoo(XmlElement xe, Geopoint gp, GeoUtil.PositionType pt) {
      // In UTM mode the zone number and letter go into utm_zone, the northing into lat and the
      // easting into lon. Otherwise any utm_zone attribute is removed, and degrees are written in
      // the chosen format, with commas replaced by dots so the decimal separator does not depend
      // on culture.
      if (pt == GeoUtil.PositionType.utm) {
        double easting = 0, northing = 0;
        byte utm_zone = 0;
        char utm_later_desig;
        GeoUtil.DegToUtm(gp.Deg_lon, gp.Deg_lat, out easting, out northing, ref utm_zone, out utm_later_desig);
        xe.SetAttribute("utm_zone", utm_zone.ToString() + utm_later_desig.ToString());
        xe.SetAttribute("lat", GeoUtil.ConvertCoord(northing, pt));
        xe.SetAttribute("lon", GeoUtil.ConvertCoord(easting, pt));
      }
      else {
        if (xe.HasAttribute("utm_zone"))
          xe.RemoveAttribute("utm_zone");
        xe.SetAttribute("lat", GeoUtil.ConvertCoord(gp.Deg_lat, pt).Replace(",", "."));
        xe.SetAttribute("lon", GeoUtil.ConvertCoord(gp.Deg_lon, pt).Replace(",", "."));
      }
      // Altitude is written only when one is set.
      if (gp.GpsAltitude != short.MinValue) { xe.SetAttribute("altitude", gp.GpsAltitude.ToString()); }
    } // end SetCoo
    /*--------------------------------------------------------------------*/
    private void AddTurnpoint(Geopoint wp) {
      // Defaults for a new turnpoint. The first one gets 12:00–20:00 on the task date; each later
      // one copies the open and close times of the current last turnpoint. Index -1 tells
      // SetTurnpoint to append.
      Time open_dt;
      Time close_dt;
      int radius = (int)_dlg_tpp.ctr_TpRadius.Value;
      Turnpoint tp;
      if (ctr_TurnPointsList.Items.Count == 0) {
        open_dt = new Time(DateTime.Parse(ctr_TaskDate.Value.ToString("yyyy-MM-dd 12:00:00")), UtcOffset);
        close_dt = new Time(DateTime.Parse(ctr_TaskDate.Value.ToString("yyyy-MM-dd 20:00:00")), UtcOffset);
      }
      else {
        tp = ((TpListEntry)ctr_TurnPointsList.Items[ctr_TurnPointsList.Items.Count - 1]).Tp;
        close_dt = tp.Close;
        open_dt = tp.Open;
      }
      SetTurnpoint(wp, radius, open_dt, close_dt, -1);
    } // end AddTurnpoint
    /*--------------------------------------------------------------------*/
    private void AddTurnpointFromWaypointList() {
      // Adds only when exactly one waypoint is selected.
      if (ctr_WayPointsList.SelectedIndices.Count != 1) return;
      AddTurnpoint((Geopoint)ctr_WayPointsList.SelectedItem);
      if (ctr_TurnPointsList.Items.Count == 0) { // first tp
        MessageBox.Show("Set the open and close times for this tp and the next one added will initially get same.\r\nNote: In general only the take off turnpoint should have an early close time.\r\nThe rest of the tps should close no earlier than the end of speedsection (ES) turnpoint.\r\nIf ES tp is before the last turnpoint (normally the landingfield) the last turnpoint should close\r\na bit later than the ES tp in order to give the pilots a chance to fly safely to landing.");
     }
    } // end AddTurnpointFromWaypointList
    /*--------------------------------------------------------------------*/
    private void EditTurnpoint() {
      // Opens the properties dialog filled with the selected turnpoint and replaces it in place.
      // The first gate is then kept equal to the SS open time, in case the SS turnpoint's times
      // changed.
      if (ctr_TurnPointsList.SelectedIndices.Count != 1) return;
      Turnpoint tp = ((TpListEntry)ctr_TurnPointsList.SelectedItem).Tp;
      SetTurnpoint(tp.Geopoint, tp.Radius, tp.Open, tp.Close, ctr_TurnPointsList.SelectedIndex);
      UpdateStartGates();
    } // end EditTurnpoint
    /*--------------------------------------------------------------------*/
    private void SetTurnpoint(Geopoint gp, int radius, Time open, Time close, int tp_list_idx) {
      // Shows the properties dialog and stores the result, either appended or in place. The
      // opening values are never earlier than a lower bound. The bound is midnight of the task
      // date for the first turnpoint, or when the list is empty. Otherwise it is the previous
      // turnpoint's open/close: the current last one when adding, or the one above the selection
      // when editing.
      ListBox lbx = ctr_TurnPointsList;
      FrmSetTpProperties dlg = _dlg_tpp;
      int tp_cnt = lbx.Items.Count;
      // An index that is negative or past the end means "append".
      bool add_wp = (tp_list_idx >= tp_cnt || tp_list_idx < 0);
      DateTime lo_open, lo_close;
      if (lbx.Items.Count == 0 || tp_list_idx == 0) {
        Time tm = new Time(DateTime.Parse(ctr_TaskDate.Value.ToString("yyyy-MM-dd 00:00:00")), UtcOffset);
        lo_open = tm.Local_time;
        lo_close = tm.Local_time;
      }
      else {
        Turnpoint prev_tp = null;
        if (add_wp) {
          TpListEntry tple = (TpListEntry)lbx.Items[ctr_TurnPointsList.Items.Count - 1];
          prev_tp = tple.Tp;
        }
        else {
          prev_tp = ((TpListEntry)lbx.Items[ctr_TurnPointsList.SelectedIndex - 1]).Tp;
        }
        lo_open = prev_tp.Open.Local_time;
        lo_close = prev_tp.Close.Local_time;
      }
      dlg.ctr_TpRadius.Value = radius;
      // An unset altitude is shown as 0, and whatever the dialog holds on OK becomes the
      // geopoint's altitude.
      dlg.ctr_altitude.Value = (gp.GpsAltitude == short.MinValue) ? 0 : gp.GpsAltitude;
      // For example, when the previous turnpoint opens at 12:00, an 11:00 open time is raised to
      // 12:00 in the dialog.
      if (open.Local_time < lo_open) {
        dlg.ctr_TpOpen.Value = lo_open;
      }
      else {
        dlg.ctr_TpOpen.Value = open.Local_time;
      }
      if (close.Local_time < lo_close) {
        dlg.ctr_TpClose.Value = lo_close;
      }
      else {
        dlg.ctr_TpClose.Value = close.Local_time;
      }
      dlg.ctr_TpRadius.Select();
      // Cancel leaves the list and its Tag unchanged.
      if (dlg.ShowDialog(this) == DialogResult.Cancel) return;
      radius = (int)dlg.ctr_TpRadius.Value;
      gp.GpsAltitude = (short)dlg.ctr_altitude.Value;
      // The dialog's local times are turned into Time values using the current UTC offset.
      open = new Time(dlg.ctr_TpOpen.Value, UtcOffset);
      close = new Time(dlg.ctr_TpClose.Value, UtcOffset);
      Turnpoint tp = new Turnpoint(gp, open, close, radius);
      if (add_wp) lbx.Items.Add(new TpListEntry(tp));
      else lbx.Items[tp_list_idx] = new TpListEntry(tp);
      ctr_TurnPointsList.Tag = true;
      UpdateTurnpointList();
    } // end SetTurnpoint
    /*--------------------------------------------------------------------*/
    private void DeleteTurnpoint() {
      if (ctr_TurnPointsList.SelectedItem == null) return;
      int idx_sel = ctr_TurnPointsList.SelectedIndex;
      ctr_TurnPointsList.Items.Remove(ctr_TurnPointsList.SelectedItem);
      // After deleting the last row, the selection moves to the new last row. On an empty list it
      // becomes -1.
      if (idx_sel == ctr_TurnPointsList.Items.Count) idx_sel--;
      ctr_TurnPointsList.SelectedIndex = idx_sel;
      // ES is pulled back inside the list. For example, with 4 turnpoints and ES=4, deleting one
      // calls SetES(3), which also keeps SS below ES.
      if (ctr_ES.Value > ctr_TurnPointsList.Items.Count) {
        SetES(ctr_TurnPointsList.Items.Count);
      }
      ctr_TurnPointsList.Tag = true;
      UpdateTurnpointList();
    } // end DeleteTurnpoint
    /*--------------------------------------------------------------------*/
    private void SetSS(int no) {
      // The handlers are detached so that writing SS and ES here does not re-enter this code. SS
      // is clamped to 1..count-1, and ES is moved past SS when needed. With 5 turnpoints, SS=7
      // becomes 4 and ES=3 becomes 5. With one turnpoint, both become 0.
      ctr_SS.ValueChanged -= new EventHandler(ctr_SS_ValueChanged);
      ctr_ES.ValueChanged -= new EventHandler(ctr_ES_ValueChanged);
      int es = (int)ctr_ES.Value;
      int tp_cnt = ctr_TurnPointsList.Items.Count;
      if (no < 1) { no = 1; }
      else if (no > tp_cnt - 1) { no = tp_cnt - 1; }
      if (no == 0) { es = 0; }
      else if (es <= no) { es = no + 1; }
      ctr_SS.Value = no;
      ctr_ES.Value = es;
      ctr_SS.ValueChanged += new EventHandler(ctr_SS_ValueChanged);
      ctr_ES.ValueChanged += new EventHandler(ctr_ES_ValueChanged);
    } // end SetSS
    /*--------------------------------------------------------------------*/
    private void SetES(int no) {
      // The handlers are detached for the same reason as in SetSS. ES is clamped to 2..count, and
      // SS is moved below ES when needed. With 3 turnpoints, ES=1 becomes 2 and SS=2 becomes 1.
      // With one turnpoint, ES is 1 and SS is 0.
      ctr_SS.ValueChanged -= new EventHandler(ctr_SS_ValueChanged);
      ctr_ES.ValueChanged -= new EventHandler(ctr_ES_ValueChanged);
      int ss = (int)ctr_SS.Value;
      int tp_cnt = ctr_TurnPointsList.Items.Count;
      if (no < 2) { no = 2; }
      else if (no > tp_cnt) { no = tp_cnt; }
      if (no == 0) { ss = 0; }
      else if (ss >= no) { ss = no - 1; }
      ctr_SS.Value = ss;
      ctr_ES.Value = no;
      ctr_SS.ValueChanged += new EventHandler(ctr_SS_ValueChanged);
      ctr_ES.ValueChanged += new EventHandler(ctr_ES_ValueChanged);
    } // end SetES
    /*--------------------------------------------------------------------*/
    private void FrmTask_Load(object sender, EventArgs e) {
      SuspendLayout();
      // read app defaults
      FsFsdb.Properties.Settings settings = FsFsdb.Properties.Settings.Default;
      // Empty saved values are skipped, and any error while restoring the bounds is swallowed so
      // the form still opens.
      try {
        if (!settings.FrmTask_Location.IsEmpty)
          Location = settings.FrmTask_Location;
        if (!settings.FrmTask_ClientSize.IsEmpty)
          ClientSize = settings.FrmTask_ClientSize;
      }
      catch { }
      WindowState = settings.FrmTask_WindowState;
      ResumeLayout();
    } // end Frm_load
    /*--------------------------------------------------------------------*/
    private void FrmTask_FormClosed(object sender, FormClosedEventArgs e) {
      FsFsdb.Properties.Settings settings = FsFsdb.Properties.Settings.Default;
      settings.FrmTask_WindowState = this.WindowState;
      // Location and size are saved only in the Normal state, so maximised bounds are not stored
      // as the restore size.
      if (this.WindowState == FormWindowState.Normal) {
        settings.FrmTask_Location = this.Location;
        settings.FrmTask_ClientSize = this.ClientSize;
      }
      settings.Save();
    } // end FrmTask_FormClosed
    /*--------------------------------------------------------------------*/
    private void ctr_SaveTask_Click(object sender, System.EventArgs e) {
      // Validates, rebuilds the definition and state elements from the controls, sets the four
      // change flags, and closes with OK. When validation fails or an exception is handled, the
      // form stays open and the flags are unchanged.
      bool task_def = false, task_state = false, task=false, score_formula=false;
      try {
        if (CheckValues() == false) return;
        task = task || (ctr_TaskId.Value != (decimal)ctr_TaskId.Tag);
        int task_id = (int)ctr_TaskId.Value;
        task = task || (ctr_task_name.Text.Trim() != (ctr_task_name.Tag as string).Trim());
        string task_name = ctr_task_name.Text.Trim();
        // The score-formula flag comes from the button Tag set by ctr_scoring_formula_Click.
        score_formula = (bool)ctr_scoring_formula.Tag;
        // task_definition
        _xe_FsTaskDefinition = CreateNewFsTaskDefinition();
        // Task state fields also count as definition changes here.
        task_def = task_def || !(ctr_taskstate_regular.Checked == (bool)ctr_taskstate_regular.Tag);
        task_def = task_def || !(ctr_taskstate_stopped.Checked == (bool)ctr_taskstate_stopped.Tag);
        task_def = task_def || !(ctr_taskstate_cancelled.Checked == (bool)ctr_taskstate_cancelled.Tag);
        task_def = task_def || (ctr_stop_time.Text != (string)ctr_stop_time.Tag);
        task_def = task_def || (ctr_score_back_time.Value != (decimal)ctr_score_back_time.Tag);
        task_def = task_def || (ctr_cancel_reason.Text != (string)ctr_cancel_reason.Tag);
        task_def = task_def || !(ctr_task_type.SelectedIndex == (int)ctr_task_type.Tag);
        task_def = task_def || (ctr_max_time_en_route.Text != (string)ctr_max_time_en_route.Tag);
        task_def = task_def || (ctr_max_time_en_route_from_tp_no.Value != (decimal)ctr_max_time_en_route_from_tp_no.Tag);
        if (TypeOfTask == TaskType.Race || TypeOfTask == TaskType.Elapsed) {
          // SS/ES, goal line and groundstart matter only for Race and Elapsed. A null Tag, meaning
          // no ss/es attribute at load, counts as changed.
          task_def = task_def || ctr_SS.Tag == null || ctr_SS.Value != (decimal)ctr_SS.Tag;
          task_def = task_def || ctr_ES.Tag == null || ctr_ES.Value != (decimal)ctr_ES.Tag;
          task_def = task_def || !(ctr_goal_line.Checked == (bool)ctr_goal_line.Tag);
          task_def = task_def || !(ctr_groundstart.Checked == (bool)ctr_groundstart.Tag);
        }
        // The list Tag is true after any add, edit, move or delete, or after the goal altitude was
        // applied in Init.
        task_def = task_def || ((bool)ctr_TurnPointsList.Tag);
        if (TypeOfTask == TaskType.Open) {
          task_def = task_def || !(ctr_open_dist_on_heading.Checked == (bool)ctr_open_dist_on_heading.Tag);
          if (ctr_open_dist_on_heading.Checked) {
            task_def = task_def || ctr_heading_point_lon.Tag == null || ctr_heading_point_lon.Text != (string)ctr_heading_point_lon.Tag;
            task_def = task_def || ctr_heading_point_lat.Tag == null || ctr_heading_point_lat.Text != (string)ctr_heading_point_lat.Tag;
          }
        }
        // Gate changes count only for Race tasks, the only type whose gates are saved.
        if (TypeOfTask == TaskType.Race)
          task_def = task_def || ((bool)ctr_Task_start_gates.Tag);
	// Date and UTC offset changes always count, because they shift every turnpoint and gate time.
	task_def = task_def || (DateTime)ctr_TaskDate.Tag != ctr_TaskDate.Value;
	task_def = task_def || (decimal)ctr_UtcOffset.Tag != ctr_UtcOffset.Value;
        // state
        _xe_FsTaskState = CreateNewFsTaskState();
        task_state = task_state || !(ctr_taskstate_regular.Checked == (bool)ctr_taskstate_regular.Tag);
        task_state = task_state || !(ctr_taskstate_stopped.Checked == (bool)ctr_taskstate_stopped.Tag);
        task_state = task_state || !(ctr_taskstate_cancelled.Checked == (bool)ctr_taskstate_cancelled.Tag);
        task_state = task_state || (ctr_stop_time.Text != (string)ctr_stop_time.Tag);
        task_state = task_state || (ctr_score_back_time.Value != (decimal)ctr_score_back_time.Tag);
        task_state = task_state || (ctr_cancel_reason.Text != (string)ctr_cancel_reason.Tag);
        // flags
        task = task || task_def || score_formula || task_state;
        _task_changed = task;
        _task_def_changed = task_def;
        _task_state_changed = task_state;
        _score_formula_changed = score_formula;
        this.DialogResult = DialogResult.OK;
      }
      catch (Exception ex) {
        FrmXcCompetition.HandleException(ex);
      }
    } // end ctr_SaveTask_Click
    /*--------------------------------------------------------------------*/
    private void ctr_TurnPointsList_MoveUp_Click(object sender, EventArgs e) {
      try {
        MoveTurnpoint(false);
      }
      catch (Exception ex) {
        FrmXcCompetition.HandleException(ex);
      }
    } // end ctr_TurnPointsList_MoveUp_Click
    /*--------------------------------------------------------------------*/
    private void ctr_TurnPointsList_MoveDown_Click(object sender, EventArgs e) {
      try {
        MoveTurnpoint(true);
      }
      catch (Exception ex) {
        FrmXcCompetition.HandleException(ex);
      }
    } // end ctr_TurnPointsList_MoveDown_Click
    /*--------------------------------------------------------------------*/
    private void ctr_SS_ValueChanged(object sender, EventArgs e) {
      try {
        // SetSS clamps the new value. The list text is then refreshed, and the first gate is reset
        // to the open time of the new SS turnpoint.
        SetSS((int)ctr_SS.Value);
        UpdateTurnpointList();
	UpdateStartGates();
      }
      catch (Exception ex) {
        FrmXcCompetition.HandleException(ex);
      }
    } // end ctr_SS_ValueChanged
    /*--------------------------------------------------------------------*/
    private void ctr_ES_ValueChanged(object sender, EventArgs e) {
      try {
        // ES changes only clamp and refresh the list. Gates depend on SS alone.
        SetES((int)ctr_ES.Value);
        UpdateTurnpointList();
      }
      catch (Exception ex) {
        FrmXcCompetition.HandleException(ex);
      }
    } // end ctr_ES_ValueChanged
    /*--------------------------------------------------------------------*/
    private void ctr_TaskDate_ValueChanged(object sender, EventArgs e) {
      try {
	// Gates are moved to the new date first, so the refreshed task uses them.
	UpdateStartGatesWithChangedTaskDate();
        UpdateTurnpointList();
      }
      catch (Exception ex) {
        FrmXcCompetition.HandleException(ex);
      }
    } // end ctr_TaskDate_ValueChanged
    /*--------------------------------------------------------------------*/
    private void ctr_UtcOffset_ValueChanged(object sender, EventArgs e) {
      try {
        UpdateTurnpointList();
        UpdateStartGatesWithChangedTaskDate();
      }
      catch (Exception ex) {
        FrmXcCompetition.HandleException(ex);
      }
    } // end ctr_UtcOffset_ValueChanged
    /*--------------------------------------------------------------------*/
    private void ctr_add_turnpoint_Click(object sender, EventArgs e) {
      try {
        AddTurnpointFromWaypointList();
      }
      catch (Exception ex) {
        FrmXcCompetition.HandleException(ex);
      }
    } // end ctr_add_waypoint_Click
    /*--------------------------------------------------------------------*/
    private void ctr_WayPointsList_KeyDown(object sender, KeyEventArgs e) {
      try {
        if (e.KeyCode == Keys.Enter) AddTurnpointFromWaypointList();
      }
      catch (Exception ex) {
        FrmXcCompetition.HandleException(ex);
      }
    } // end ctr_WayPointsList_KeyDown
    /*--------------------------------------------------------------------*/
    private void ctr_WayPointsList_DoubleClick(object sender, EventArgs e) {
      try {
        AddTurnpointFromWaypointList();
      }
      catch (Exception ex) {
        FrmXcCompetition.HandleException(ex);
      }
    } // end ctr_WayPointsList_DoubleClick
    /*--------------------------------------------------------------------*/
    private void ctr_edit_turnpoint_Click(object sender, EventArgs e) {
      try {
        EditTurnpoint();
      }
      catch (Exception ex) {
        FrmXcCompetition.HandleException(ex);
      }
    } // end ctr_edit_turnpoint_Click
    /*--------------------------------------------------------------------*/
    private void ctr_TurnPointsList_KeyDown(object sender, KeyEventArgs e) {
      try {
        if (e.KeyCode == Keys.Enter) EditTurnpoint();
      }
      catch (Exception ex) {
        FrmXcCompetition.HandleException(ex);
      }
    } // end ctr_TurnPointsList_KeyDown
    /*--------------------------------------------------------------------*/
    private void ctr_TurnPointsList_DoubleClick(object sender, EventArgs e) {
      try {
        EditTurnpoint();
      }
      catch (Exception ex) {
        FrmXcCompetition.HandleException(ex);
      }
    } // end ctr_TurnPointsList_DoubleClick
    /*--------------------------------------------------------------------*/
    private void ctr_delete_turnpoint_Click(object sender, EventArgs e) {
      try {
        DeleteTurnpoint();
      }
      catch (Exception ex) {
        FrmXcCompetition.HandleException(ex);
      }
    } // end ctr_delete_turnpoint_Click
    /*--------------------------------------------------------------------*/
    private void ctr_add_startgate_Click(object sender, EventArgs e) {
      try {
	AddStartGate();
      }
      catch (Exception ex) {
        FrmXcCompetition.HandleException(ex);
      }
    } // end ctr_add_startgate_Click
    /*--------------------------------------------------------------------*/
    private void ctr_delete_startgate_Click(object sender, EventArgs e) {
      try {
	DeleteStartGate();
      }
      catch (Exception ex) {
        FrmXcCompetition.HandleException(ex);
      }
    } // end ctr_delete_startgate_Click
    /*--------------------------------------------------------------------*/
    private void ctr_help_Click(object sender, EventArgs e) {
      MessageBox.Show("Click on the ? in the title-bar, then on the field you need info about. Probably not much to find yet ... sorry ...");
    }
    /*--------------------------------------------------------------------*/
    private void ctr_task_type_SelectedIndexChanged(object sender, EventArgs e) {
      try {
        SetVisibleAndEditableStateForAllControls();
        UpdateTurnpointList();
      }
      catch (Exception ex) {
        FrmXcCompetition.HandleException(ex);
      }
    }
    /*--------------------------------------------------------------------*/
    private void ctr_taskstate_stopped_CheckedChanged(object sender, EventArgs e) {
      try {
        SetVisibleAndEditableStateForAllControls();
        UpdateTurnpointList();
      }
      catch (Exception ex) {
        FrmXcCompetition.HandleException(ex);
      }
    }
    /*--------------------------------------------------------------------*/
    private void ctr_taskstate_cancelled_CheckedChanged(object sender, EventArgs e) {
      try {
        SetVisibleAndEditableStateForAllControls();
        UpdateTurnpointList();
      }
      catch (Exception ex) {
        FrmXcCompetition.HandleException(ex);
      }
    }
    /*--------------------------------------------------------------------*/
    private void NumericUpDownEnterEvent(Object sender, EventArgs e) {
      // If the numericUpDown ctr then select all
      if (sender.GetType() == typeof(NumericUpDown)) {
        ((NumericUpDown)sender).Select(0, 20);
      }
    }
    /*--------------------------------------------------------------------*/
    private void ctr_open_dist_on_heading_CheckedChanged(object sender, EventArgs e) {
      try {
        SetVisibleAndEditableStateForAllControls();
        UpdateTurnpointList();
      }
      catch (Exception ex) {
        FrmXcCompetition.HandleException(ex);
      }
    }
    /*--------------------------------------------------------------------*/
    private void ctr_heading_point_lon_Validated(object sender, EventArgs e) {
      try {
        UpdateTurnpointList();
      }
      catch (Exception ex) {
        FrmXcCompetition.HandleException(ex);
      }
    }
    /*--------------------------------------------------------------------*/
    private void ctr_heading_point_lat_Validated(object sender, EventArgs e) {
      try {
        UpdateTurnpointList();
      }
      catch (Exception ex) {
        FrmXcCompetition.HandleException(ex);
      }
    }
    /*--------------------------------------------------------------------*/
    private void ctr_goal_line_CheckedChanged(object sender, EventArgs e) {
      try {
        UpdateTurnpointList();
      }
      catch (Exception ex) {
        FrmXcCompetition.HandleException(ex);
      }
    }
    /*--------------------------------------------------------------------*/
    private void ctr_groundstart_CheckedChanged(object sender, EventArgs e) {
      try {
        // Setting SS to 1 fires ctr_SS_ValueChanged, which clamps it and resets the first gate.
        // This happens on both checking and unchecking.
        ctr_SS.Value = 1;
        UpdateTurnpointList();
      }
      catch (Exception ex) {
        FrmXcCompetition.HandleException(ex);
      }
    }
    /*--------------------------------------------------------------------*/
    private void ctr_scoring_formula_Click(object sender, EventArgs e) {
      try {
        // The editor returns an element. An identical OuterXml counts as no change and leaves the
        // Tag and score back time alone.
        XmlElement xe_sf = FrmCompetition.EditScoreFormula(_xe_FsScoreFormula, _fai_sanctioning, _is_pg_comp);
        if (xe_sf.OuterXml != _xe_FsScoreFormula.OuterXml) {
          ctr_scoring_formula.Tag = true;
          _xe_FsScoreFormula = xe_sf;
          string scoring_id = _xe_FsScoreFormula.GetAttribute("id");
          if (scoring_id.Length > 0) {
            ctr_scoring_formula.Text = "&Edit/change '" + scoring_id + "' scoring formula ...";
            // A new formula is resolved and asked again for a forced score back time. A positive
            // value is applied and locks the field; otherwise the current value stays and becomes
            // editable. The Tag follows so this is not seen as a user edit.
            _scoring_formula = ScoringFormulaFactory.GetSf(scoring_id, xe_sf);
            int forced_sbt = _scoring_formula.GetForcedScoreBackTime( _is_pg_comp, ctr_Task_start_gates.Items );
            if ( forced_sbt > 0 ) {
              _score_back_time_enabled = false;
              ctr_score_back_time.Value = forced_sbt;
            }
            else
              _score_back_time_enabled = true;
            ctr_score_back_time.Tag = ctr_score_back_time.Value;
            SetVisibleAndEditableStateForAllControls();
          }
          else {
            // With the id cleared, the button returns to its "set" text, and CheckValues will
            // refuse to save.
            ctr_scoring_formula.Text = "S&et scoring formula ...";
          }
        }
      }
      catch (Exception ex) {
        FrmXcCompetition.HandleException(ex);
      }
    } // end ctr_scoring_formula_Click
    /*--------------------------------------------------------------------*/
    private void ctr_openWaypointsFileMenuItem_Click(object sender, EventArgs e) {
      try {
        // The starting folder is that of the last waypoints file, or, when none was used, that of
        // the last competition file.
        OpenFileDialog openFileDialog = new OpenFileDialog();
        openFileDialog.FileName = FsFsdb.Properties.Settings.Default.Last_wpt_file;
        string dir = "";
        if ( FsFsdb.Properties.Settings.Default.Last_competition_file != "" )
          dir = Path.GetDirectoryName( FsFsdb.Properties.Settings.Default.Last_competition_file );
        if (openFileDialog.FileName.Length > 0)
          openFileDialog.InitialDirectory = Path.GetDirectoryName(openFileDialog.FileName);
        else
          openFileDialog.InitialDirectory = dir;
        openFileDialog.Filter = "GpsDump \"Geographical\" or \"UTM\" waypoint file (*.wpt)|*.wpt|All files (*.*)|*.*";
        if (openFileDialog.ShowDialog(this) != DialogResult.OK) return;
        GetWpts(openFileDialog.FileName);
        // The path is remembered only after the file has been read; GetWpts errors reach the catch
        // first.
        FsFsdb.Properties.Settings.Default.Last_wpt_file = openFileDialog.FileName;
        FsFsdb.Properties.Settings.Default.Save();
      }
      catch (Exception ex) {
        FrmXcCompetition.HandleException(ex);
      }
    } // end ctr_openWaypointsFileMenuItem_Click
    /*--------------------------------------------------------------------*/
    private void Frm_fs_flight_FormClosed(object sender, FormClosedEventArgs e) {
      // Once cleared, UpdateTurnpointList no longer pushes tasks to the closed window.
      _frm_fs_flight = null;
    } // end Frm_fs_flight_FormClosed

    /*--------------------------------------------------------------------*/
    private XmlElement CreateNewFsTaskState() {
      // Builds a fresh state element from the radio buttons, score back time and cancel reason.
      DateTime tm_td = ctr_TaskDate.Value;
      double utc_offset = (double)ctr_UtcOffset.Value;
      XmlElement xe_ts = _xe_FsTaskState.OwnerDocument.CreateElement("FsTaskState");
      if (ctr_taskstate_regular.Checked)
        xe_ts.SetAttribute("task_state", "REGULAR");
      else if (ctr_taskstate_stopped.Checked)
        xe_ts.SetAttribute("task_state", "STOPPED");
      else if (ctr_taskstate_cancelled.Checked)
        xe_ts.SetAttribute("task_state", "CANCELLED");
      xe_ts.SetAttribute("score_back_time", ctr_score_back_time.Value.ToString());
      xe_ts.SetAttribute("cancel_reason", ctr_cancel_reason.Text);
      DateTime stop_time;
      // The stop time combines the task date with the picker's hour and minute, using the current
      // UTC offset; for example, a picker showing 15:30 gives 15:30 on the task day.
      if (DateTime.TryParse(ctr_stop_time.Text, out stop_time)) {
	Time st = new Time(new DateTime(tm_td.Year, tm_td.Month, tm_td.Day,stop_time.Hour,stop_time.Minute,0),utc_offset);
        xe_ts.SetAttribute("stop_time", st.ToString());
      }
      return xe_ts;
    } // end CreateNewFsTaskState
    /*--------------------------------------------------------------------*/
    private XmlElement CreateNewFsTaskDefinition() {
      // Builds a fresh definition element from the controls. The listed Turnpoint objects are
      // updated in place: each one's open and close times are moved onto the task date with the
      // current UTC offset.
      XmlElement xe_td = _xe_FsTaskDefinition.OwnerDocument.CreateElement("FsTaskDefinition");
      DateTime tm_td = ctr_TaskDate.Value;
      double utc_offset = (double)ctr_UtcOffset.Value;
      // Max time en route is written only when both the time and the turnpoint number are set.
      if (ctr_max_time_en_route.Text.Length > 0 && ctr_max_time_en_route_from_tp_no.Value > 0) {
        xe_td.SetAttribute("max_time_en_route", ctr_max_time_en_route.Text);
        xe_td.SetAttribute("max_time_en_route_from_tp_no", ctr_max_time_en_route_from_tp_no.Value.ToString());
      }
      // ss, es, goal and groundstart are written only for Race and Elapsed. Init reads their
      // absence as an open task.
      if (TypeOfTask == TaskType.Race || TypeOfTask == TaskType.Elapsed) {
        xe_td.SetAttribute("ss", ctr_SS.Value.ToString());
        xe_td.SetAttribute("es", ctr_ES.Value.ToString());
        xe_td.SetAttribute("goal", ctr_goal_line.Checked ? "LINE" : "CIRCLE");
        xe_td.SetAttribute("groundstart", ctr_groundstart.Checked ? "1" : "0");
      }
      GeoUtil.PositionType pt = (GeoUtil.PositionType)FsFsdb.Properties.Settings.Default.Position_type;
      Turnpoint last_tp = null;
      foreach (TpListEntry tple in ctr_TurnPointsList.Items) {
        Turnpoint tp = tple.Tp;
        tp.Open = new Time(new DateTime(tm_td.Year, tm_td.Month, tm_td.Day,
                                        tp.Open.Local_time.Hour, tp.Open.Local_time.Minute, tp.Open.Local_time.Second),
                           utc_offset);
        tp.Close = new Time(new DateTime(tm_td.Year, tm_td.Month, tm_td.Day,
                                        tp.Close.Local_time.Hour, tp.Close.Local_time.Minute, tp.Close.Local_time.Second),
                           utc_offset);
        XmlElement xe_tp = xe_td.OwnerDocument.CreateElement("FsTurnpoint");
        string s = tp.Geopoint.Name;
        // A waypoint without a name is written with an empty id.
        if (s == null) s = "";
        xe_tp.SetAttribute("id", s);
        SetCoo(xe_tp, tp.Geopoint, pt);
        xe_tp.SetAttribute("radius", tp.Radius.ToString());
        // Open and close times are never earlier than the previous turnpoint's, compared in UTC.
        // For example, when the previous turnpoint opens at 12:00, an 11:00 open time becomes
        // 12:00.
        if (last_tp != null) {
          if (last_tp.Open.Utc_time > tp.Open.Utc_time) tp.Open = last_tp.Open;
          if (last_tp.Close.Utc_time > tp.Close.Utc_time) tp.Close = last_tp.Close;
        }
        xe_tp.SetAttribute("open", tp.Open.ToString());
        xe_tp.SetAttribute("close", tp.Close.ToString());
        xe_td.AppendChild(xe_tp);
        last_tp = tp;
      }
      if (TypeOfTask == TaskType.Open && ctr_open_dist_on_heading.Checked) {
        string lon = ctr_heading_point_lon.Text;
        string lat = ctr_heading_point_lat.Text;
        // The heading point is written only when both coordinates are filled in. A value the
        // parser rejects throws from here.
        if (lon.Length > 0 && lat.Length > 0) {
          Geopoint gp_heading = GeoUtil.ParseCoo(lon, lat, null, null);
          XmlElement xe_hp = xe_td.OwnerDocument.CreateElement("FsHeadingpoint");
          SetCoo(xe_hp, gp_heading, pt);
          xe_td.AppendChild(xe_hp);
        }
      }
      // Gates are written only for Race tasks. Init reads their absence, alongside ss/es, as an
      // Elapsed task.
      if (TypeOfTask == TaskType.Race)
        foreach (Time startgate in ctr_Task_start_gates.Items) {
	  XmlElement xe_sg = xe_td.OwnerDocument.CreateElement("FsStartGate");
	  xe_sg.SetAttribute("open", startgate.ToString());
	  xe_td.AppendChild(xe_sg);
	}
      return xe_td;
    } // end CreateNewFsTaskDefinition
    /*--------------------------------------------------------------------*/
    private void ctr_waypoint_task_splitContainer_Layout(object sender, LayoutEventArgs e) {
      // The panel minimum sizes are applied on each layout of the split container.
      ctr_waypoint_task_splitContainer.Panel1MinSize=125;
      ctr_waypoint_task_splitContainer.Panel2MinSize=300;
    } // end ctr_waypoint_task_splitContainer_Layout
    /*--------------------------------------------------------------------*/
    private void ctr_Task_start_gates_Format(object sender, ListControlConvertEventArgs e) {
      // Gates are stored as Time values but shown as their local time in "HH:mm" form.
      Time t = (Time)e.ListItem;
      e.Value = t.Local_time.ToString("HH:mm", DateTimeFormatInfo.InvariantInfo);
    } // end ctr_Task_start_gates_Format
    /*--------------------------------------------------------------------*/
    private void UpdateStartGates( ) 
    {
       // Without SS there is nothing to sync. Otherwise the first listed gate is set to the SS
       // turnpoint's open time, or added when the list is empty. This runs for every task type.
       if ( ctr_SS.Value == 0 ) return;
       Time sg = ((TpListEntry)ctr_TurnPointsList.Items[(int)ctr_SS.Value-1]).Tp.Open;
       if ( ctr_Task_start_gates.Items.Count > 0 ) 
        ctr_Task_start_gates.Items[0] = sg;
       else
        ctr_Task_start_gates.Items.Add( sg );
    } // end UpdateStartGates
    /*--------------------------------------------------------------------*/
    protected override void Dispose(bool disposing) {
      // Frees the components created by InitializeComponent, such as the tool tip and context
      // menus.
      if (disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    } // end Dispose
    /*--------------------------------------------------------------------*/
    private void InitializeComponent() {
      components = new Container();
      ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmTask));
      ctr_WayPointsList = new ListBox();
      ctr_waypoints_menu = new ContextMenuStrip(components);
      ctr_to_add_turnpoint = new ToolStripMenuItem();
      ctr_TurnPointsList = new ListBox();
      ctr_turnpoints_menu = new ContextMenuStrip(components);
      ctr_edit_turnpoint = new ToolStripMenuItem();
      ctr_delete_turnpoint = new ToolStripMenuItem();
      ctr_TurnPointsList_MoveUp = new Button();
      ctr_TurnPointsList_MoveDown = new Button();
      ctr_WayPointsList_lbl = new Label();
      ctr_TurnPointsList_lbl = new Label();
      ctr_TaskId_lbl = new Label();
      ctr_Task_start_gates = new ListBox();
      ctr_startgates_menu = new ContextMenuStrip(components);
      ctr_add_startgate = new ToolStripMenuItem();
      ctr_delete_startgate = new ToolStripMenuItem();
      ctr_Task_start_gates_lbl = new Label();
      ctr_TaskId = new NumericUpDown();
      ctr_ToolTip = new ToolTip(components);
      ctr_UtcOffset = new NumericUpDown();
      ctr_goal_line = new CheckBox();
      ctr_task_name_lbl = new Label();
      ctr_task_name = new TextBox();
      ctr_open_dist_on_heading = new CheckBox();
      ctr_max_time_en_route = new TextBox();
      ctr_groundstart = new CheckBox();
      ctr_score_back_time = new NumericUpDown();
      ctr_cancel_reason = new TextBox();
      ctr_open_wpt_file = new Button();
      ctr_SS_lbl = new Label();
      ctr_SS = new NumericUpDown();
      ctr_ES = new NumericUpDown();
      ctr_ES_lbl = new Label();
      ctr_TaskType = new GroupBox();
      ctr_Task_start_gates_Remove = new Button();
      ctr_Task_start_gates_Add = new Button();
      ctr_heading_point_lon = new TextBox();
      ctr_heading_point_lon_lbl = new Label();
      ctr_heading_point_lat = new TextBox();
      ctr_heading_point_lat_lbl = new Label();
      ctr_task_type = new ComboBox();
      ctr_UtcOffset_lbl = new Label();
      ctr_TaskDate = new DateTimePicker();
      ctr_TaskDate_lbl = new Label();
      ctr_help_provider = new HelpProvider();
      ctr_scoring_formula = new Button();
      ctr_max_time_en_route_lbl = new Label();
      ctr_max_time_en_route_from_tp_no_lbl = new Label();
      ctr_max_time_en_route_from_tp_no = new NumericUpDown();
      ctr_TaskState = new GroupBox();
      ctr_stop_time = new DateTimePicker();
      label1 = new Label();
      ctr_stop_time_lbl = new Label();
      ctr_taskstate_cancelled = new RadioButton();
      ctr_taskstate_stopped = new RadioButton();
      ctr_taskstate_regular = new RadioButton();
      ctr_WayPointsList_AddToTurnpoints = new Button();
      ctr_TurnPointsList_Remove = new Button();
      ctr_waypoint_task_splitContainer = new SplitContainer();
      ctr_ok = new Button();
      ctr_Cancel = new Button();
      ctr_waypoints_menu.SuspendLayout();
      ctr_turnpoints_menu.SuspendLayout();
      ctr_startgates_menu.SuspendLayout();
      ((ISupportInitialize)ctr_TaskId).BeginInit();
      ((ISupportInitialize)ctr_UtcOffset).BeginInit();
      ((ISupportInitialize)ctr_score_back_time).BeginInit();
      ((ISupportInitialize)ctr_SS).BeginInit();
      ((ISupportInitialize)ctr_ES).BeginInit();
      ctr_TaskType.SuspendLayout();
      ((ISupportInitialize)ctr_max_time_en_route_from_tp_no).BeginInit();
      ctr_TaskState.SuspendLayout();
      ctr_waypoint_task_splitContainer.Panel1.SuspendLayout();
      ctr_waypoint_task_splitContainer.Panel2.SuspendLayout();
      ctr_waypoint_task_splitContainer.SuspendLayout();
      SuspendLayout();
      // ctr_WayPointsList
      ctr_WayPointsList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      ctr_WayPointsList.ContextMenuStrip = ctr_waypoints_menu;
      ctr_WayPointsList.Font = new Font("Courier New", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      ctr_WayPointsList.FormattingEnabled = true;
      ctr_WayPointsList.HorizontalScrollbar = true;
      ctr_WayPointsList.ItemHeight = 24;
      ctr_WayPointsList.Location = new Point(3, 17);
      ctr_WayPointsList.Name = "ctr_WayPointsList";
      ctr_WayPointsList.Size = new Size(275, 196);
      ctr_WayPointsList.TabIndex = 10;
      ctr_WayPointsList.DoubleClick += new EventHandler(ctr_WayPointsList_DoubleClick);
      ctr_WayPointsList.KeyDown += new KeyEventHandler(ctr_WayPointsList_KeyDown);
      // ctr_waypoints_menu
      ctr_waypoints_menu.Items.AddRange(new ToolStripItem[] { ctr_to_add_turnpoint });
      ctr_waypoints_menu.Name = "ctr_waypoints_menu";
      ctr_waypoints_menu.Size = new Size(355, 40);
      // ctr_to_add_turnpoint
      ctr_to_add_turnpoint.Name = "ctr_to_add_turnpoint";
      ctr_to_add_turnpoint.ShortcutKeyDisplayString = "Enter";
      ctr_to_add_turnpoint.Size = new Size(354, 36);
      ctr_to_add_turnpoint.Text = "Add to Turnpoints";
      ctr_to_add_turnpoint.Click += new EventHandler(ctr_add_turnpoint_Click);
      // ctr_TurnPointsList
      ctr_TurnPointsList.AllowDrop = true;
      ctr_TurnPointsList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      ctr_TurnPointsList.ContextMenuStrip = ctr_turnpoints_menu;
      ctr_TurnPointsList.Font = new Font("Courier New", 8.25F);
      ctr_TurnPointsList.FormattingEnabled = true;
      ctr_TurnPointsList.HorizontalScrollbar = true;
      ctr_TurnPointsList.ItemHeight = 24;
      ctr_TurnPointsList.Location = new Point(3, 17);
      ctr_TurnPointsList.Name = "ctr_TurnPointsList";
      ctr_TurnPointsList.Size = new Size(556, 196);
      ctr_TurnPointsList.TabIndex = 13;
      ctr_TurnPointsList.DoubleClick += new EventHandler(ctr_TurnPointsList_DoubleClick);
      ctr_TurnPointsList.KeyDown += new KeyEventHandler(ctr_TurnPointsList_KeyDown);
      // ctr_turnpoints_menu
      ctr_turnpoints_menu.Items.AddRange(new ToolStripItem[] { ctr_edit_turnpoint, ctr_delete_turnpoint });
      ctr_turnpoints_menu.Name = "ctr_Waypoints_menu";
      ctr_turnpoints_menu.Size = new Size(324, 76);
      // ctr_edit_turnpoint
      ctr_edit_turnpoint.Name = "ctr_edit_turnpoint";
      ctr_edit_turnpoint.ShortcutKeyDisplayString = "Enter";
      ctr_edit_turnpoint.Size = new Size(323, 36);
      ctr_edit_turnpoint.Text = "Edit Turnpoint";
      ctr_edit_turnpoint.Click += new EventHandler(ctr_edit_turnpoint_Click);
      // ctr_delete_turnpoint
      ctr_delete_turnpoint.Name = "ctr_delete_turnpoint";
      ctr_delete_turnpoint.ShortcutKeys = Keys.Delete;
      ctr_delete_turnpoint.Size = new Size(323, 36);
      ctr_delete_turnpoint.Text = "Delete Turnpoint";
      ctr_delete_turnpoint.Click += new EventHandler(ctr_delete_turnpoint_Click);
      // ctr_TurnPointsList_MoveUp
      ctr_TurnPointsList_MoveUp.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      ctr_TurnPointsList_MoveUp.Location = new Point(6, 231);
      ctr_TurnPointsList_MoveUp.Name = "ctr_TurnPointsList_MoveUp";
      ctr_TurnPointsList_MoveUp.Size = new Size(44, 23);
      ctr_TurnPointsList_MoveUp.TabIndex = 14;
      ctr_TurnPointsList_MoveUp.Text = "Up";
      ctr_ToolTip.SetToolTip(ctr_TurnPointsList_MoveUp, "move turnpoint up");
      ctr_TurnPointsList_MoveUp.UseVisualStyleBackColor = true;
      ctr_TurnPointsList_MoveUp.Click += new EventHandler(ctr_TurnPointsList_MoveUp_Click);
      // ctr_TurnPointsList_MoveDown
      ctr_TurnPointsList_MoveDown.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      ctr_TurnPointsList_MoveDown.Location = new Point(56, 231);
      ctr_TurnPointsList_MoveDown.Name = "ctr_TurnPointsList_MoveDown";
      ctr_TurnPointsList_MoveDown.Size = new Size(44, 23);
      ctr_TurnPointsList_MoveDown.TabIndex = 15;
      ctr_TurnPointsList_MoveDown.Text = "Down";
      ctr_ToolTip.SetToolTip(ctr_TurnPointsList_MoveDown, "move turnpoint down");
      ctr_TurnPointsList_MoveDown.UseVisualStyleBackColor = true;
      ctr_TurnPointsList_MoveDown.Click += new EventHandler(ctr_TurnPointsList_MoveDown_Click);
      // ctr_WayPointsList_lbl
      ctr_help_provider.SetHelpString(ctr_WayPointsList_lbl, resources.GetString("ctr_WayPointsList_lbl.HelpString"));
      ctr_WayPointsList_lbl.Location = new Point(3, 3);
      ctr_WayPointsList_lbl.Name = "ctr_WayPointsList_lbl";
      ctr_help_provider.SetShowHelp(ctr_WayPointsList_lbl, true);
      ctr_WayPointsList_lbl.Size = new Size(268, 13);
      ctr_WayPointsList_lbl.TabIndex = 9;
      ctr_WayPointsList_lbl.Text = "&Waypoints";
      ctr_ToolTip.SetToolTip(ctr_WayPointsList_lbl, resources.GetString("ctr_WayPointsList_lbl.ToolTip"));
      // ctr_TurnPointsList_lbl
      ctr_TurnPointsList_lbl.AutoSize = true;
      ctr_help_provider.SetHelpString(ctr_TurnPointsList_lbl, resources.GetString("ctr_TurnPointsList_lbl.HelpString"));
      ctr_TurnPointsList_lbl.Location = new Point(3, 3);
      ctr_TurnPointsList_lbl.Name = "ctr_TurnPointsList_lbl";
      ctr_help_provider.SetShowHelp(ctr_TurnPointsList_lbl, true);
      ctr_TurnPointsList_lbl.Size = new Size(84, 13);
      ctr_TurnPointsList_lbl.TabIndex = 12;
      ctr_TurnPointsList_lbl.Text = "&Task Turnpoints";
      ctr_ToolTip.SetToolTip(ctr_TurnPointsList_lbl, resources.GetString("ctr_TurnPointsList_lbl.ToolTip"));
      // ctr_TaskId_lbl
      ctr_TaskId_lbl.AutoSize = true;
      ctr_TaskId_lbl.Location = new Point(3, 9);
      ctr_TaskId_lbl.Name = "ctr_TaskId_lbl";
      ctr_TaskId_lbl.Size = new Size(19, 13);
      ctr_TaskId_lbl.TabIndex = 0;
      ctr_TaskId_lbl.Text = "Id:";
      // ctr_Task_start_gates
      ctr_Task_start_gates.ContextMenuStrip = ctr_startgates_menu;
      ctr_Task_start_gates.FormattingEnabled = true;
      ctr_help_provider.SetHelpString(ctr_Task_start_gates, "");
      ctr_Task_start_gates.Location = new Point(11, 124);
      ctr_Task_start_gates.Name = "ctr_Task_start_gates";
      ctr_help_provider.SetShowHelp(ctr_Task_start_gates, true);
      ctr_Task_start_gates.Size = new Size(200, 69);
      ctr_Task_start_gates.Sorted = true;
      ctr_Task_start_gates.TabIndex = 9;
      ctr_Task_start_gates.Format += new ListControlConvertEventHandler(ctr_Task_start_gates_Format);
      // ctr_startgates_menu
      ctr_startgates_menu.Items.AddRange(new ToolStripItem[] { ctr_add_startgate, ctr_delete_startgate });
      ctr_startgates_menu.Name = "ctr_Waypoints_menu";
      ctr_startgates_menu.Size = new Size(315, 76);
      // ctr_add_startgate
      ctr_add_startgate.Name = "ctr_add_startgate";
      ctr_add_startgate.ShortcutKeyDisplayString = "";
      ctr_add_startgate.ShortcutKeys = Keys.Insert;
      ctr_add_startgate.Size = new Size(314, 36);
      ctr_add_startgate.Text = "Add Startgate";
      ctr_add_startgate.Click += new EventHandler(ctr_add_startgate_Click);
      // ctr_delete_startgate
      ctr_delete_startgate.Name = "ctr_delete_startgate";
      ctr_delete_startgate.ShortcutKeys = Keys.Delete;
      ctr_delete_startgate.Size = new Size(314, 36);
      ctr_delete_startgate.Text = "Delete Startgate";
      ctr_delete_startgate.Click += new EventHandler(ctr_delete_startgate_Click);
      // ctr_Task_start_gates_lbl
      ctr_Task_start_gates_lbl.AutoSize = true;
      ctr_Task_start_gates_lbl.Location = new Point(8, 108);
      ctr_Task_start_gates_lbl.Name = "ctr_Task_start_gates_lbl";
      ctr_Task_start_gates_lbl.Size = new Size(64, 13);
      ctr_Task_start_gates_lbl.TabIndex = 7;
      ctr_Task_start_gates_lbl.Text = "Startgate(s):";
      // ctr_TaskId
      ctr_TaskId.Enabled = false;
      ctr_TaskId.Location = new Point(36, 6);
      ctr_TaskId.Maximum = new decimal(new int[] { 999, 0, 0, 0 });
      ctr_TaskId.Name = "ctr_TaskId";
      ctr_TaskId.ReadOnly = true;
      ctr_TaskId.Size = new Size(44, 20);
      ctr_TaskId.TabIndex = 1;
      // ctr_ToolTip
      ctr_ToolTip.AutoPopDelay = 10000;
      ctr_ToolTip.InitialDelay = 500;
      ctr_ToolTip.ReshowDelay = 50;
      // ctr_UtcOffset
      ctr_UtcOffset.DecimalPlaces = 1;
      ctr_help_provider.SetHelpString(ctr_UtcOffset, resources.GetString("ctr_UtcOffset.HelpString"));
      ctr_UtcOffset.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
      ctr_UtcOffset.Location = new Point(219, 32);
      ctr_UtcOffset.Maximum = new decimal(new int[] { 13, 0, 0, 0 });
      ctr_UtcOffset.Minimum = new decimal(new int[] { 13, 0, 0, int.MinValue });
      ctr_UtcOffset.Name = "ctr_UtcOffset";
      ctr_help_provider.SetShowHelp(ctr_UtcOffset, true);
      ctr_UtcOffset.Size = new Size(50, 20);
      ctr_UtcOffset.TabIndex = 2;
      ctr_ToolTip.SetToolTip(ctr_UtcOffset, resources.GetString("ctr_UtcOffset.ToolTip"));
      ctr_UtcOffset.Enter += new EventHandler(NumericUpDownEnterEvent);
      // ctr_goal_line
      ctr_goal_line.AutoSize = true;
      ctr_help_provider.SetHelpString(ctr_goal_line, "If checked, last tp will be a line with length double the radius given (instead of the normal circle).");
      ctr_goal_line.Location = new Point(84, 42);
      ctr_goal_line.Name = "ctr_goal_line";
      ctr_help_provider.SetShowHelp(ctr_goal_line, true);
      ctr_goal_line.Size = new Size(80, 27);
      ctr_goal_line.TabIndex = 2;
      ctr_goal_line.Text = "Goal-line";
      ctr_ToolTip.SetToolTip(ctr_goal_line, "If checked, last tp will be a line with length double the radius given (instead of the normal circle).");
      ctr_goal_line.UseVisualStyleBackColor = true;
      // ctr_task_name_lbl
      ctr_task_name_lbl.AutoSize = true;
      ctr_help_provider.SetHelpString(ctr_task_name_lbl, "Optional. Id, task distance and date is normally shown in reports. If you create a test task (or just feel like naming the task) do so ...");
      ctr_task_name_lbl.Location = new Point(125, 11);
      ctr_task_name_lbl.Name = "ctr_task_name_lbl";
      ctr_help_provider.SetShowHelp(ctr_task_name_lbl, true);
      ctr_task_name_lbl.Size = new Size(38, 13);
      ctr_task_name_lbl.TabIndex = 2;
      ctr_task_name_lbl.Text = "Name:";
      ctr_ToolTip.SetToolTip(ctr_task_name_lbl, "Optional. Id, task distance and date is normally shown in reports. If you create a test task (or just feel like naming the task) do so ...");
      // ctr_task_name
      ctr_help_provider.SetHelpString(ctr_task_name, "Optional. Id, task distance and date is normally shown in reports. If you create a test task (or just feel like naming the task) do so ...");
      ctr_task_name.Location = new Point(219, 7);
      ctr_task_name.Name = "ctr_task_name";
      ctr_help_provider.SetShowHelp(ctr_task_name, true);
      ctr_task_name.Size = new Size(136, 20);
      ctr_task_name.TabIndex = 0;
      ctr_ToolTip.SetToolTip(ctr_task_name, "Optional. Id, task distance and date is normally shown in reports. If you create a test task (or just feel like naming the task) do so ...");
      // ctr_open_dist_on_heading
      ctr_open_dist_on_heading.AutoSize = true;
      ctr_help_provider.SetHelpString(ctr_open_dist_on_heading, resources.GetString("ctr_open_dist_on_heading.HelpString"));
      ctr_open_dist_on_heading.Location = new Point(11, 42);
      ctr_open_dist_on_heading.Name = "ctr_open_dist_on_heading";
      ctr_help_provider.SetShowHelp(ctr_open_dist_on_heading, true);
      ctr_open_dist_on_heading.Size = new Size(79, 27);
      ctr_open_dist_on_heading.TabIndex = 1;
      ctr_open_dist_on_heading.Text = "Heading";
      ctr_ToolTip.SetToolTip(ctr_open_dist_on_heading, resources.GetString("ctr_open_dist_on_heading.ToolTip"));
      ctr_open_dist_on_heading.UseVisualStyleBackColor = true;
      // ctr_max_time_en_route
      ctr_max_time_en_route.Location = new Point(219, 63);
      ctr_max_time_en_route.Name = "ctr_max_time_en_route";
      ctr_max_time_en_route.Size = new Size(42, 20);
      ctr_max_time_en_route.TabIndex = 3;
      ctr_ToolTip.SetToolTip(ctr_max_time_en_route, resources.GetString("ctr_max_time_en_route.ToolTip"));
      // ctr_groundstart
      ctr_groundstart.AutoSize = true;
      ctr_help_provider.SetHelpString(ctr_groundstart, "If checked, last tp will be a line with length double the radius given (instead of the normal circle).");
      ctr_groundstart.Location = new Point(160, 41);
      ctr_groundstart.Name = "ctr_groundstart";
      ctr_help_provider.SetShowHelp(ctr_groundstart, true);
      ctr_groundstart.Size = new Size(94, 27);
      ctr_groundstart.TabIndex = 3;
      ctr_groundstart.Text = "Groundstart";
      ctr_ToolTip.SetToolTip(ctr_groundstart, "If checked, last tp will be a line with length double the radius given (instead of the normal circle).");
      ctr_groundstart.UseVisualStyleBackColor = true;
      // ctr_score_back_time
      ctr_score_back_time.Increment = new decimal(new int[] { 5, 0, 0, 0 });
      ctr_score_back_time.Location = new Point(156, 94);
      ctr_score_back_time.Maximum = new decimal(new int[] { 30, 0, 0, 0 });
      ctr_score_back_time.Name = "ctr_score_back_time";
      ctr_score_back_time.Size = new Size(52, 20);
      ctr_score_back_time.TabIndex = 5;
      ctr_score_back_time.TextAlign = HorizontalAlignment.Right;
      ctr_score_back_time.ThousandsSeparator = true;
      ctr_ToolTip.SetToolTip(ctr_score_back_time, resources.GetString("ctr_score_back_time.ToolTip"));
      // ctr_cancel_reason
      ctr_help_provider.SetHelpString(ctr_cancel_reason, "Optional. Id, task distance and date is normally shown in reports. If you create a test task (or just feel like naming the task) do so ...");
      ctr_cancel_reason.Location = new Point(83, 117);
      ctr_cancel_reason.Name = "ctr_cancel_reason";
      ctr_help_provider.SetShowHelp(ctr_cancel_reason, true);
      ctr_cancel_reason.Size = new Size(125, 20);
      ctr_cancel_reason.TabIndex = 6;
      ctr_ToolTip.SetToolTip(ctr_cancel_reason, "Reason why task was cancelled.");
      // ctr_open_wpt_file
      ctr_open_wpt_file.AutoSize = true;
      ctr_help_provider.SetHelpString(ctr_open_wpt_file, "");
      ctr_open_wpt_file.Location = new Point(3, 189);
      ctr_open_wpt_file.Name = "ctr_open_wpt_file";
      ctr_help_provider.SetShowHelp(ctr_open_wpt_file, true);
      ctr_open_wpt_file.Size = new Size(120, 23);
      ctr_open_wpt_file.TabIndex = 8;
      ctr_open_wpt_file.Text = "O&pen waypoints file";
      ctr_open_wpt_file.UseVisualStyleBackColor = true;
      ctr_open_wpt_file.Click += new EventHandler(ctr_openWaypointsFileMenuItem_Click);
      // ctr_SS_lbl
      ctr_SS_lbl.AutoSize = true;
      ctr_SS_lbl.Location = new Point(8, 66);
      ctr_SS_lbl.Name = "ctr_SS_lbl";
      ctr_SS_lbl.Size = new Size(152, 13);
      ctr_SS_lbl.TabIndex = 3;
      ctr_SS_lbl.Text = "Start of Speedsection TP (SS):";
      // ctr_SS
      ctr_SS.Location = new Point(172, 64);
      ctr_SS.Maximum = new decimal(new int[] { 998, 0, 0, 0 });
      ctr_SS.Name = "ctr_SS";
      ctr_SS.Size = new Size(39, 20);
      ctr_SS.TabIndex = 4;
      ctr_SS.Enter += new EventHandler(NumericUpDownEnterEvent);
      // ctr_ES
      ctr_ES.Location = new Point(172, 87);
      ctr_ES.Maximum = new decimal(new int[] { 999, 0, 0, 0 });
      ctr_ES.Name = "ctr_ES";
      ctr_ES.Size = new Size(39, 20);
      ctr_ES.TabIndex = 5;
      ctr_ES.Enter += new EventHandler(NumericUpDownEnterEvent);
      // ctr_ES_lbl
      ctr_ES_lbl.AutoSize = true;
      ctr_ES_lbl.Location = new Point(8, 89);
      ctr_ES_lbl.Name = "ctr_ES_lbl";
      ctr_ES_lbl.Size = new Size(149, 13);
      ctr_ES_lbl.TabIndex = 5;
      ctr_ES_lbl.Text = "End of Speedsection TP (ES):";
      // ctr_TaskType
      ctr_TaskType.Controls.Add(ctr_Task_start_gates_Remove);
      ctr_TaskType.Controls.Add(ctr_Task_start_gates_Add);
      ctr_TaskType.Controls.Add(ctr_groundstart);
      ctr_TaskType.Controls.Add(ctr_heading_point_lon);
      ctr_TaskType.Controls.Add(ctr_heading_point_lon_lbl);
      ctr_TaskType.Controls.Add(ctr_heading_point_lat);
      ctr_TaskType.Controls.Add(ctr_heading_point_lat_lbl);
      ctr_TaskType.Controls.Add(ctr_open_dist_on_heading);
      ctr_TaskType.Controls.Add(ctr_task_type);
      ctr_TaskType.Controls.Add(ctr_goal_line);
      ctr_TaskType.Controls.Add(ctr_Task_start_gates);
      ctr_TaskType.Controls.Add(ctr_ES);
      ctr_TaskType.Controls.Add(ctr_Task_start_gates_lbl);
      ctr_TaskType.Controls.Add(ctr_ES_lbl);
      ctr_TaskType.Controls.Add(ctr_SS);
      ctr_TaskType.Controls.Add(ctr_SS_lbl);
      ctr_TaskType.Location = new Point(370, 4);
      ctr_TaskType.Name = "ctr_TaskType";
      ctr_TaskType.Size = new Size(243, 207);
      ctr_TaskType.TabIndex = 6;
      ctr_TaskType.TabStop = false;
      ctr_TaskType.Text = "T&ask type";
      // ctr_Task_start_gates_Remove
      ctr_Task_start_gates_Remove.Location = new Point(216, 170);
      ctr_Task_start_gates_Remove.Name = "ctr_Task_start_gates_Remove";
      ctr_Task_start_gates_Remove.Size = new Size(20, 23);
      ctr_Task_start_gates_Remove.TabIndex = 11;
      ctr_Task_start_gates_Remove.Text = "-";
      ctr_Task_start_gates_Remove.UseVisualStyleBackColor = true;
      ctr_Task_start_gates_Remove.Click += new EventHandler(ctr_delete_startgate_Click);
      // ctr_Task_start_gates_Add
      ctr_Task_start_gates_Add.Location = new Point(216, 124);
      ctr_Task_start_gates_Add.Name = "ctr_Task_start_gates_Add";
      ctr_Task_start_gates_Add.Size = new Size(20, 23);
      ctr_Task_start_gates_Add.TabIndex = 10;
      ctr_Task_start_gates_Add.Text = "+";
      ctr_Task_start_gates_Add.UseVisualStyleBackColor = true;
      ctr_Task_start_gates_Add.Click += new EventHandler(ctr_add_startgate_Click);
      // ctr_heading_point_lon
      ctr_heading_point_lon.Location = new Point(31, 86);
      ctr_heading_point_lon.Name = "ctr_heading_point_lon";
      ctr_heading_point_lon.Size = new Size(100, 20);
      ctr_heading_point_lon.TabIndex = 8;
      // ctr_heading_point_lon_lbl
      ctr_heading_point_lon_lbl.AutoSize = true;
      ctr_heading_point_lon_lbl.Location = new Point(8, 89);
      ctr_heading_point_lon_lbl.Name = "ctr_heading_point_lon_lbl";
      ctr_heading_point_lon_lbl.Size = new Size(25, 13);
      ctr_heading_point_lon_lbl.TabIndex = 11;
      ctr_heading_point_lon_lbl.Text = "Lon";
      // ctr_heading_point_lat
      ctr_heading_point_lat.Location = new Point(31, 63);
      ctr_heading_point_lat.Name = "ctr_heading_point_lat";
      ctr_heading_point_lat.Size = new Size(100, 20);
      ctr_heading_point_lat.TabIndex = 7;
      // ctr_heading_point_lat_lbl
      ctr_heading_point_lat_lbl.AutoSize = true;
      ctr_heading_point_lat_lbl.Location = new Point(8, 66);
      ctr_heading_point_lat_lbl.Name = "ctr_heading_point_lat_lbl";
      ctr_heading_point_lat_lbl.Size = new Size(22, 13);
      ctr_heading_point_lat_lbl.TabIndex = 9;
      ctr_heading_point_lat_lbl.Text = "Lat";
      // ctr_task_type
      ctr_task_type.AutoCompleteMode = AutoCompleteMode.Suggest;
      ctr_task_type.AutoCompleteSource = AutoCompleteSource.ListItems;
      ctr_task_type.DropDownStyle = ComboBoxStyle.DropDownList;
      ctr_task_type.FormattingEnabled = true;
      ctr_task_type.Items.AddRange(new object[] { "Race", "Elapsed time", "Open distance" });
      ctr_task_type.Location = new Point(6, 15);
      ctr_task_type.MaxDropDownItems = 3;
      ctr_task_type.Name = "ctr_task_type";
      ctr_task_type.Size = new Size(205, 21);
      ctr_task_type.TabIndex = 0;
      // ctr_UtcOffset_lbl
      ctr_UtcOffset_lbl.AutoSize = true;
      ctr_UtcOffset_lbl.Location = new Point(125, 36);
      ctr_UtcOffset_lbl.Name = "ctr_UtcOffset_lbl";
      ctr_UtcOffset_lbl.Size = new Size(61, 13);
      ctr_UtcOffset_lbl.TabIndex = 6;
      ctr_UtcOffset_lbl.Text = "UTC offset:";
      // ctr_TaskDate
      ctr_TaskDate.CustomFormat = "yyyy-MM-dd";
      ctr_TaskDate.Format = DateTimePickerFormat.Custom;
      ctr_TaskDate.Location = new Point(36, 32);
      ctr_TaskDate.Name = "ctr_TaskDate";
      ctr_TaskDate.Size = new Size(82, 20);
      ctr_TaskDate.TabIndex = 1;
      // ctr_TaskDate_lbl
      ctr_TaskDate_lbl.AutoSize = true;
      ctr_TaskDate_lbl.Location = new Point(3, 36);
      ctr_TaskDate_lbl.Name = "ctr_TaskDate_lbl";
      ctr_TaskDate_lbl.Size = new Size(33, 13);
      ctr_TaskDate_lbl.TabIndex = 4;
      ctr_TaskDate_lbl.Text = "Date:";
      // ctr_scoring_formula
      ctr_scoring_formula.Location = new Point(3, 121);
      ctr_scoring_formula.Name = "ctr_scoring_formula";
      ctr_scoring_formula.Size = new Size(120, 23);
      ctr_scoring_formula.TabIndex = 5;
      ctr_scoring_formula.Text = "&Edit scoring formula";
      ctr_scoring_formula.UseVisualStyleBackColor = true;
      ctr_scoring_formula.Click += new EventHandler(ctr_scoring_formula_Click);
      // ctr_max_time_en_route_lbl
      ctr_max_time_en_route_lbl.AutoSize = true;
      ctr_max_time_en_route_lbl.Location = new Point(125, 60);
      ctr_max_time_en_route_lbl.Name = "ctr_max_time_en_route_lbl";
      ctr_max_time_en_route_lbl.Size = new Size(92, 13);
      ctr_max_time_en_route_lbl.TabIndex = 8;
      ctr_max_time_en_route_lbl.Text = "Max time (hh:mm) ";
      // ctr_max_time_en_route_from_tp_no_lbl
      ctr_max_time_en_route_from_tp_no_lbl.Location = new Point(126, 73);
      ctr_max_time_en_route_from_tp_no_lbl.Name = "ctr_max_time_en_route_from_tp_no_lbl";
      ctr_max_time_en_route_from_tp_no_lbl.Size = new Size(88, 40);
      ctr_max_time_en_route_from_tp_no_lbl.TabIndex = 10;
      ctr_max_time_en_route_from_tp_no_lbl.Text = "en route from first crossing of turnpoint no:";
      // ctr_max_time_en_route_from_tp_no
      ctr_max_time_en_route_from_tp_no.Location = new Point(220, 89);
      ctr_max_time_en_route_from_tp_no.Maximum = new decimal(new int[] { 999, 0, 0, 0 });
      ctr_max_time_en_route_from_tp_no.Name = "ctr_max_time_en_route_from_tp_no";
      ctr_max_time_en_route_from_tp_no.Size = new Size(39, 20);
      ctr_max_time_en_route_from_tp_no.TabIndex = 4;
      ctr_max_time_en_route_from_tp_no.Enter += new EventHandler(NumericUpDownEnterEvent);
      // ctr_TaskState
      ctr_TaskState.Controls.Add(ctr_cancel_reason);
      ctr_TaskState.Controls.Add(ctr_stop_time);
      ctr_TaskState.Controls.Add(ctr_score_back_time);
      ctr_TaskState.Controls.Add(label1);
      ctr_TaskState.Controls.Add(ctr_stop_time_lbl);
      ctr_TaskState.Controls.Add(ctr_taskstate_cancelled);
      ctr_TaskState.Controls.Add(ctr_taskstate_stopped);
      ctr_TaskState.Controls.Add(ctr_taskstate_regular);
      ctr_TaskState.Location = new Point(619, 4);
      ctr_TaskState.Name = "ctr_TaskState";
      ctr_TaskState.Size = new Size(232, 206);
      ctr_TaskState.TabIndex = 7;
      ctr_TaskState.TabStop = false;
      ctr_TaskState.Text = "Task state";
      // ctr_stop_time
      ctr_stop_time.CustomFormat = "HH:mm";
      ctr_stop_time.Format = DateTimePickerFormat.Custom;
      ctr_stop_time.Location = new Point(156, 68);
      ctr_stop_time.Name = "ctr_stop_time";
      ctr_stop_time.ShowUpDown = true;
      ctr_stop_time.Size = new Size(52, 20);
      ctr_stop_time.TabIndex = 4;
      // label1
      label1.AutoSize = true;
      label1.Location = new Point(32, 96);
      label1.Name = "label1";
      label1.Size = new Size(115, 13);
      label1.TabIndex = 7;
      label1.Text = "Score back time (min.):";
      // ctr_stop_time_lbl
      ctr_stop_time_lbl.AutoSize = true;
      ctr_stop_time_lbl.Location = new Point(32, 74);
      ctr_stop_time_lbl.Name = "ctr_stop_time_lbl";
      ctr_stop_time_lbl.Size = new Size(94, 13);
      ctr_stop_time_lbl.TabIndex = 5;
      ctr_stop_time_lbl.Text = "Stop time (hh:mm):";
      // ctr_taskstate_cancelled
      ctr_taskstate_cancelled.AutoSize = true;
      ctr_taskstate_cancelled.Location = new Point(14, 118);
      ctr_taskstate_cancelled.Name = "ctr_taskstate_cancelled";
      ctr_taskstate_cancelled.Size = new Size(84, 26);
      ctr_taskstate_cancelled.TabIndex = 2;
      ctr_taskstate_cancelled.Text = "cancelled";
      ctr_taskstate_cancelled.UseVisualStyleBackColor = true;
      // ctr_taskstate_stopped
      ctr_taskstate_stopped.AutoSize = true;
      ctr_taskstate_stopped.Location = new Point(14, 48);
      ctr_taskstate_stopped.Name = "ctr_taskstate_stopped";
      ctr_taskstate_stopped.Size = new Size(76, 26);
      ctr_taskstate_stopped.TabIndex = 1;
      ctr_taskstate_stopped.Text = "stopped";
      ctr_taskstate_stopped.UseVisualStyleBackColor = true;
      // ctr_taskstate_regular
      ctr_taskstate_regular.AutoSize = true;
      ctr_taskstate_regular.Checked = true;
      ctr_taskstate_regular.Location = new Point(14, 22);
      ctr_taskstate_regular.Name = "ctr_taskstate_regular";
      ctr_taskstate_regular.Size = new Size(70, 26);
      ctr_taskstate_regular.TabIndex = 0;
      ctr_taskstate_regular.TabStop = true;
      ctr_taskstate_regular.Text = "regular";
      ctr_taskstate_regular.UseVisualStyleBackColor = true;
      // ctr_WayPointsList_AddToTurnpoints
      ctr_WayPointsList_AddToTurnpoints.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      ctr_WayPointsList_AddToTurnpoints.Location = new Point(6, 231);
      ctr_WayPointsList_AddToTurnpoints.Name = "ctr_WayPointsList_AddToTurnpoints";
      ctr_WayPointsList_AddToTurnpoints.Size = new Size(100, 23);
      ctr_WayPointsList_AddToTurnpoints.TabIndex = 11;
      ctr_WayPointsList_AddToTurnpoints.Text = "Add to Turnpoints";
      ctr_WayPointsList_AddToTurnpoints.UseVisualStyleBackColor = true;
      ctr_WayPointsList_AddToTurnpoints.Click += new EventHandler(ctr_add_turnpoint_Click);
      // ctr_TurnPointsList_Remove
      ctr_TurnPointsList_Remove.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      ctr_TurnPointsList_Remove.Location = new Point(106, 231);
      ctr_TurnPointsList_Remove.Name = "ctr_TurnPointsList_Remove";
      ctr_TurnPointsList_Remove.Size = new Size(55, 23);
      ctr_TurnPointsList_Remove.TabIndex = 16;
      ctr_TurnPointsList_Remove.Text = "Remove";
      ctr_TurnPointsList_Remove.UseVisualStyleBackColor = true;
      ctr_TurnPointsList_Remove.Click += new EventHandler(ctr_delete_turnpoint_Click);
      // ctr_waypoint_task_splitContainer
      ctr_waypoint_task_splitContainer.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      ctr_waypoint_task_splitContainer.Location = new Point(3, 217);
      ctr_waypoint_task_splitContainer.Name = "ctr_waypoint_task_splitContainer";
      ctr_waypoint_task_splitContainer.Panel1.Controls.Add(ctr_WayPointsList);
      ctr_waypoint_task_splitContainer.Panel1.Controls.Add(ctr_WayPointsList_AddToTurnpoints);
      ctr_waypoint_task_splitContainer.Panel1.Controls.Add(ctr_WayPointsList_lbl);
      ctr_waypoint_task_splitContainer.Panel2.Controls.Add(ctr_TurnPointsList);
      ctr_waypoint_task_splitContainer.Panel2.Controls.Add(ctr_TurnPointsList_MoveUp);
      ctr_waypoint_task_splitContainer.Panel2.Controls.Add(ctr_TurnPointsList_MoveDown);
      ctr_waypoint_task_splitContainer.Panel2.Controls.Add(ctr_TurnPointsList_Remove);
      ctr_waypoint_task_splitContainer.Panel2.Controls.Add(ctr_TurnPointsList_lbl);
      ctr_waypoint_task_splitContainer.Size = new Size(848, 257);
      ctr_waypoint_task_splitContainer.SplitterDistance = 281;
      ctr_waypoint_task_splitContainer.TabIndex = 19;
      ctr_waypoint_task_splitContainer.Layout += new LayoutEventHandler(ctr_waypoint_task_splitContainer_Layout);
      // ctr_ok
      ctr_ok.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      ctr_ok.Location = new Point(748, 482);
      ctr_ok.Name = "ctr_ok";
      ctr_ok.Size = new Size(48, 23);
      ctr_ok.TabIndex = 21;
      ctr_ok.Text = "&Ok";
      ctr_ok.UseVisualStyleBackColor = true;
      ctr_ok.Click += new EventHandler(ctr_SaveTask_Click);
      // ctr_Cancel
      ctr_Cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      ctr_Cancel.DialogResult = DialogResult.Cancel;
      ctr_Cancel.Location = new Point(802, 482);
      ctr_Cancel.Name = "ctr_Cancel";
      ctr_Cancel.Size = new Size(48, 23);
      ctr_Cancel.TabIndex = 20;
      ctr_Cancel.Text = "&Cancel";
      ctr_Cancel.UseVisualStyleBackColor = true;
      // FrmTask
      AutoScaleDimensions = new SizeF(6F, 13F);
      AutoScaleMode = AutoScaleMode.Font;
      AutoSize = true;
      ClientSize = new Size(858, 512);
      Controls.Add(ctr_ok);
      Controls.Add(ctr_Cancel);
      Controls.Add(ctr_waypoint_task_splitContainer);
      Controls.Add(ctr_TaskState);
      Controls.Add(ctr_max_time_en_route_from_tp_no);
      Controls.Add(ctr_max_time_en_route_from_tp_no_lbl);
      Controls.Add(ctr_max_time_en_route);
      Controls.Add(ctr_max_time_en_route_lbl);
      Controls.Add(ctr_task_name);
      Controls.Add(ctr_task_name_lbl);
      Controls.Add(ctr_TaskId);
      Controls.Add(ctr_TaskDate);
      Controls.Add(ctr_TaskType);
      Controls.Add(ctr_TaskId_lbl);
      Controls.Add(ctr_scoring_formula);
      Controls.Add(ctr_TaskDate_lbl);
      Controls.Add(ctr_UtcOffset_lbl);
      Controls.Add(ctr_UtcOffset);
      Controls.Add(ctr_open_wpt_file);
      FormBorderStyle = FormBorderStyle.FixedDialog;
      HelpButton = true;
      Margin = new Padding(6, 6, 6, 6);
      MaximizeBox = false;
      MinimizeBox = false;
      MinimumSize = new Size(871, 476);
      Name = "FrmTask";
      ShowInTaskbar = false;
      SizeGripStyle = SizeGripStyle.Show;
      StartPosition = FormStartPosition.CenterParent;
      Text = "Task Definition";
      FormClosed += new FormClosedEventHandler(FrmTask_FormClosed);
      Load += new EventHandler(FrmTask_Load);
      ctr_waypoints_menu.ResumeLayout(false);
      ctr_turnpoints_menu.ResumeLayout(false);
      ctr_startgates_menu.ResumeLayout(false);
      ((ISupportInitialize)ctr_TaskId).EndInit();
      ((ISupportInitialize)ctr_UtcOffset).EndInit();
      ((ISupportInitialize)ctr_score_back_time).EndInit();
      ((ISupportInitialize)ctr_SS).EndInit();
      ((ISupportInitialize)ctr_ES).EndInit();
      ctr_TaskType.ResumeLayout(false);
      ctr_TaskType.PerformLayout();
      ((ISupportInitialize)ctr_max_time_en_route_from_tp_no).EndInit();
      ctr_TaskState.ResumeLayout(false);
      ctr_TaskState.PerformLayout();
      ctr_waypoint_task_splitContainer.Panel1.ResumeLayout(false);
      ctr_waypoint_task_splitContainer.Panel2.ResumeLayout(false);
      ctr_waypoint_task_splitContainer.Panel2.PerformLayout();
      ctr_waypoint_task_splitContainer.ResumeLayout(false);
      ResumeLayout(false);
      PerformLayout();
    } // end InitializeComponent
    /*--------------------------------------------------------------------*/
  }
} // end namespace
