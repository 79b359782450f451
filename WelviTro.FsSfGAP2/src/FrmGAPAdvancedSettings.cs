/*
 * Shows a GAP formula's point-part switches and limits in a dialog built in code. It fills the
 * controls from the formula object passed in. When the dialog closes with OK, it writes every
 * control back into that same object and stores it. The three preset buttons only refill the
 * controls from a newly built parameter set, so a preset takes effect only if the dialog is then
 * closed with OK. Cancelling leaves the formula untouched. Fields that depend on another setting
 * are enabled or disabled whenever that setting changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WelviTro.FsFsdb;
using WelviTro.FsUiElements;

namespace WelviTro.FsSfGAP2
{
    /// <summary>
    /// Edits which point parts a GAP formula gives and its other settings; the buttons fill in
    /// the defaults of paragliding, of hang gliding, or of the competition's discipline. OK
    /// stores them in the formula element.
    /// </summary>
    public class FrmGAPAdvancedSettings : FrmDlg
    {
        /// <summary>
        /// The formula being edited; the closing handler writes into this object directly, so the
        /// caller sees the new values on the instance it passed in.
        /// </summary>
        protected ScoreFormulaParameter _sfg;
        protected string _version;
        protected bool _is_pg_comp;

        protected CheckBox ctr_Task_use_distance_points;
        protected CheckBox ctr_Task_use_time_points;
        protected CheckBox ctr_Task_use_leading_points;
        protected CheckBox ctr_Task_use_arrival_position_points;
        protected CheckBox ctr_Task_use_arrival_time_points;
        protected CheckBox ctr_double_leading_weight;
        protected CheckBox ctr_use_proportional_lp_weight_if_nobody_in_goal;
        protected NumericUpDown ctr_Task_jump_the_gun_factor;
        protected NumericUpDown ctr_Task_jump_the_gun_max;
        protected NumericUpDown ctr_Task_time_points_if_not_in_goal;
        protected NumericUpDown ctr_Task_min_time_for_valid_stopped_task;
        protected NumericUpDown ctr_Task_bonus_gr;
        protected Button ctr_gap_official_btn;
        protected Button ctr_paragliding_settings;
        protected Button ctr_hanggliding_settings;

        public FrmGAPAdvancedSettings(ScoreFormulaParameter sfg, string version, bool is_pg_comp, bool show_all = false)
        {
            // The controls must exist before InitControls fills them, so the layout is built
            // first.
            InitializeComponent();
            _sfg = sfg;
            _version = version;
            _is_pg_comp = is_pg_comp;
            // With version "2" the title reads "GAP2 advanced settings".
            this.Text = "GAP" + version + " advanced settings";
            // Virtual, so a derived dialog can fill extra controls; the base only shows the
            // formula's current values.
            InitControls();
            // Saving runs on FormClosing instead of in a button handler, so every way of closing
            // passes the DialogResult check.
            this.FormClosing += new FormClosingEventHandler(FrmGAPAdvancedSettings_FormClosing);
        }

        protected virtual void InitControls()
        {
            Show(_sfg);
        }

        /// <summary>
        /// Copies a parameter set into the controls without touching _sfg; used for the initial
        /// fill and by each preset button.
        /// </summary>
        private void Show(ScoreFormulaParameter sfg)
        {
            ctr_Task_use_distance_points.Checked = sfg.Use_distance_points;
            ctr_Task_use_time_points.Checked = sfg.Use_time_points;
            ctr_Task_use_leading_points.Checked = sfg.Use_leading_points;
            ctr_Task_use_arrival_position_points.Checked = sfg.Use_arrival_position_points;
            ctr_Task_use_arrival_time_points.Checked = sfg.Use_arrival_time_points;
            ctr_double_leading_weight.Checked = sfg.Double_leading_weight;
            ctr_use_proportional_lp_weight_if_nobody_in_goal.Checked = sfg.Use_proportional_leading_weight_if_nobody_in_goal;
            ctr_Task_jump_the_gun_factor.Value = sfg.Jump_the_gun_factor;
            ctr_Task_jump_the_gun_max.Value = sfg.Jump_the_gun_max;
            // The formula keeps a fraction and the field shows percent: 0.2 appears as 20.
            ctr_Task_time_points_if_not_in_goal.Value = sfg.Time_points_if_not_in_goal * 100;
            ctr_Task_min_time_for_valid_stopped_task.Value = sfg.Min_time_for_valid_stopped_task;
            ctr_Task_bonus_gr.Value = sfg.Bonus_GR;
            // Setting a value equal to the current one raises no change event, so the enabled
            // states are refreshed explicitly here.
            recalc_displays();
        }

        /// <summary>
        /// Fields that only matter with another setting are enabled with it.
        /// </summary>
        protected void recalc_displays()
        {
            // The maximum only matters when there is a per-second factor; a factor of 0 disables
            // its field.
            ctr_Task_jump_the_gun_max.Enabled = ctr_Task_jump_the_gun_factor.Value > 0;
            ctr_Task_time_points_if_not_in_goal.Enabled = ctr_Task_use_time_points.Checked;
            ctr_double_leading_weight.Enabled = ctr_Task_use_leading_points.Checked;
            ctr_use_proportional_lp_weight_if_nobody_in_goal.Enabled = ctr_Task_use_leading_points.Checked;
        }

        protected virtual void ctr_gap_official_btn_Click(object sender, EventArgs e)
        {
            // Preset for the competition's own discipline: a parameter set built without an
            // element, using the formula's sanctioning and pg/hg flag.
            Show(new ScoreFormulaParameter(null, _sfg.Fai_sanctioning, _sfg.IsPgComp));
        }

        protected virtual void ctr_paragliding_settings_Click(object sender, EventArgs e)
        {
            // Same as the defaults button, but always with the paragliding values.
            Show(new ScoreFormulaParameter(null, _sfg.Fai_sanctioning, true));
        }

        protected virtual void ctr_hanggliding_settings_Click(object sender, EventArgs e)
        {
            // Same as the defaults button, but always with the hang gliding values.
            Show(new ScoreFormulaParameter(null, _sfg.Fai_sanctioning, false));
        }

        private void FrmGAPAdvancedSettings_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancel or closing the window discards everything shown, including any preset that
            // was loaded.
            if (this.DialogResult != DialogResult.OK) return;
            _sfg.Use_distance_points = ctr_Task_use_distance_points.Checked;
            _sfg.Use_time_points = ctr_Task_use_time_points.Checked;
            _sfg.Use_leading_points = ctr_Task_use_leading_points.Checked;
            _sfg.Use_arrival_position_points = ctr_Task_use_arrival_position_points.Checked;
            _sfg.Use_arrival_time_points = ctr_Task_use_arrival_time_points.Checked;
            _sfg.Double_leading_weight = ctr_double_leading_weight.Checked;
            _sfg.Use_proportional_leading_weight_if_nobody_in_goal = ctr_use_proportional_lp_weight_if_nobody_in_goal.Checked;
            // The number fields have no decimal places, so these casts drop nothing.
            _sfg.Jump_the_gun_factor = (int)ctr_Task_jump_the_gun_factor.Value;
            _sfg.Jump_the_gun_max = (int)ctr_Task_jump_the_gun_max.Value;
            // Percent back to a fraction: 20 becomes 0.2.
            _sfg.Time_points_if_not_in_goal = ctr_Task_time_points_if_not_in_goal.Value / 100;
            _sfg.Min_time_for_valid_stopped_task = (short)ctr_Task_min_time_for_valid_stopped_task.Value;
            _sfg.Bonus_GR = (int)ctr_Task_bonus_gr.Value;
            // Store runs only after every field is set, so the element receives one consistent
            // set.
            _sfg.Store();
        }

        /// <summary>
        /// Each setting takes one 26-pixel row in the order of the row counter. After 12 rows, y =
        /// 10 + 12 × 26 = 322, so OK and Cancel sit at 354 and the client height is 384.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            int row = 0;
            ctr_Task_use_distance_points = Check("ctr_Task_use_distance_points", "Distance points", row++);
            ctr_Task_use_time_points = Check("ctr_Task_use_time_points", "Time points", row++);
            ctr_Task_use_leading_points = Check("ctr_Task_use_leading_points", "Leading points", row++);
            ctr_Task_use_arrival_position_points = Check("ctr_Task_use_arrival_position_points", "Arrival points by position", row++);
            ctr_Task_use_arrival_time_points = Check("ctr_Task_use_arrival_time_points", "Arrival points by time", row++);
            ctr_double_leading_weight = Check("ctr_double_leading_weight", "Double leading weight", row++);
            ctr_use_proportional_lp_weight_if_nobody_in_goal = Check("ctr_use_proportional_lp_weight_if_nobody_in_goal", "Leading weight by distance if nobody in goal", row++);
            ctr_Task_jump_the_gun_factor = Number("ctr_Task_jump_the_gun_factor", "Jump the gun (points/s):", row++, 100);
            ctr_Task_jump_the_gun_max = Number("ctr_Task_jump_the_gun_max", "Jump the gun max (s):", row++, 3600);
            ctr_Task_time_points_if_not_in_goal = Number("ctr_Task_time_points_if_not_in_goal", "Time points at ESS, not in goal (%):", row++, 100);
            ctr_Task_min_time_for_valid_stopped_task = Number("ctr_Task_min_time_for_valid_stopped_task", "Min. time for a stopped task (min):", row++, 600);
            ctr_Task_bonus_gr = Number("ctr_Task_bonus_gr", "Glide ratio after a stop:", row++, 100);
            ctr_Task_jump_the_gun_factor.ValueChanged += delegate { recalc_displays(); };
            ctr_Task_use_time_points.CheckedChanged += delegate { recalc_displays(); };
            ctr_Task_use_leading_points.CheckedChanged += delegate { recalc_displays(); };
            int y = 10 + row * 26;
            ctr_gap_official_btn = Button("ctr_gap_official_btn", "&GAP defaults", 8, y, new EventHandler(ctr_gap_official_btn_Click));
            ctr_paragliding_settings = Button("ctr_paragliding_settings", "&Paragliding", 110, y, new EventHandler(ctr_paragliding_settings_Click));
            ctr_hanggliding_settings = Button("ctr_hanggliding_settings", "&Hang gliding", 212, y, new EventHandler(ctr_hanggliding_settings_Click));
            this.ctr_ok.Location = new Point(270, y + 32);
            this.ctr_cancel.Location = new Point(322, y + 32);
            this.ClientSize = new Size(380, y + 62);
            this.Name = "FrmGAPAdvancedSettings";
            this.ResumeLayout(false);
        }

        private CheckBox Check(string name, string text, int row)
        {
            // Row 3, for example, is placed at y = 8 + 3 × 26 = 86.
            CheckBox c = new CheckBox { Name = name, Text = text, Location = new Point(8, 8 + row * 26), AutoSize = true };
            this.Controls.Add(c);
            return c;
        }

        /// <summary>
        /// Only the maximum is set; the minimum stays at NumericUpDown's default of 0, so negative
        /// values cannot be entered.
        /// </summary>
        private NumericUpDown Number(string name, string label, int row, int max)
        {
            this.Controls.Add(new Label { Text = label, Location = new Point(8, 10 + row * 26), AutoSize = true });
            NumericUpDown n = new NumericUpDown { Name = name, Location = new Point(270, 8 + row * 26), Width = 100, Maximum = max };
            this.Controls.Add(n);
            return n;
        }

        private Button Button(string name, string text, int x, int y, EventHandler click)
        {
            // With a width of 96 and x positions 8, 110 and 212, the three buttons sit 6 pixels
            // apart.
            Button b = new Button { Name = name, Text = text, Location = new Point(x, y), Width = 96 };
            b.Click += click;
            this.Controls.Add(b);
            return b;
        }
    }
}
