/*
 * Edits the minimum distance and the nominal distance, time, launch and goal of a GAP formula in a
 * dialog built in code. It converts between the formula's units (hours, fractions) and the fields'
 * units (minutes, percent). The fields are written back into the passed formula and stored when
 * the dialog closes with OK. They are also written just before the advanced dialog opens. After
 * the advanced dialog is accepted, the fields are reloaded from the same formula object.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WelviTro.FsFsdb;
using WelviTro.FsUiElements;

namespace WelviTro.FsSfGAP2
{
    /// <summary>
    /// Edits the nominal values of a GAP formula; OK stores them in the formula element. The
    /// advanced settings open in their own dialog.
    /// </summary>
    public class FrmGAPScoringFormula : FrmDlg
    {
        private static string c_title = "GAP";
        protected ScoreFormulaParameter _sfg;
        protected string _version;
        protected bool _is_pg_comp;
        /// <summary>
        /// When false, the nominal launch field is shown but disabled.
        /// </summary>
        protected bool _use_nom_launch;
        protected bool _use_2011_quality_devaluation_factors;

        protected NumericUpDown ctr_Task_min_dist;
        protected NumericUpDown ctr_Task_nom_dist;
        protected NumericUpDown ctr_Task_nom_time;
        protected NumericUpDown ctr_Task_nom_launch;
        protected NumericUpDown ctr_Task_nom_goal;
        protected Button ctr_advanced;

        public FrmGAPScoringFormula(ScoreFormulaParameter sfg, string version, bool is_pg_comp, bool use_nom_launch = true, bool use_2011_quality_devaluation_factors = false)
        {
            InitializeComponent();
            _sfg = sfg;
            _version = version;
            _is_pg_comp = is_pg_comp;
            _use_nom_launch = use_nom_launch;
            _use_2011_quality_devaluation_factors = use_2011_quality_devaluation_factors;
            // Version "2" in a paragliding competition gives "GAP2 (paragliding)".
            this.Text = c_title + version + (is_pg_comp ? " (paragliding)" : " (hang gliding)");
            InitParameter();
            InitUI();
            this.FormClosing += new FormClosingEventHandler(FrmGAPScoringFormula_FormClosing);
        }

        /// <summary>
        /// Takes the discipline from the formula itself instead of a separate flag.
        /// </summary>
        public FrmGAPScoringFormula(ScoreFormulaParameter sfg, string version, bool use_nom_launch, bool use_2011_quality_devaluation_factors)
            : this(sfg, version, sfg.IsPgComp, use_nom_launch, use_2011_quality_devaluation_factors)
        {
        }

        /// <summary>
        /// The limits of the fields.
        /// </summary>
        protected void InitParameter()
        {
            // The maxima must be set before InitUI, because setting a NumericUpDown Value above
            // its Maximum throws.
            ctr_Task_min_dist.Maximum = 1000;
            ctr_Task_nom_dist.Maximum = 1000;
            ctr_Task_nom_time.Maximum = 24 * 60;
            ctr_Task_nom_launch.Maximum = 100;
            ctr_Task_nom_goal.Maximum = 100;
        }

        /// <summary>
        /// Fills the fields from the formula; without a nominal launch its field is disabled.
        /// </summary>
        protected void InitUI(bool init_all = true)
        {
            ctr_Task_min_dist.Value = _sfg.Min_dist;
            ctr_Task_nom_dist.Value = _sfg.Nom_dist;
            // Hours to whole minutes: 1.5 h shows as 90; rounding removes floating-point residue.
            ctr_Task_nom_time.Value = Math.Round(_sfg.Nom_time * 60);
            ctr_Task_nom_launch.Value = _sfg.Nom_launch * 100;
            ctr_Task_nom_goal.Value = _sfg.Nom_goal * 100;
            if (init_all)
            {
                // Only on the first fill; the refresh after the advanced dialog keeps the enabled
                // state as it is.
                ctr_Task_nom_launch.Enabled = _use_nom_launch;
            }
        }

        /// <summary>
        /// Writes the fields to the formula and stores it.
        /// </summary>
        protected virtual void SetFsScoreFormula()
        {
            _sfg.Min_dist = (int)ctr_Task_min_dist.Value;
            _sfg.Nom_dist = (int)ctr_Task_nom_dist.Value;
            // Minutes back to hours: 90 becomes 1.5.
            _sfg.Nom_time = ctr_Task_nom_time.Value / 60;
            _sfg.Nom_launch = ctr_Task_nom_launch.Value / 100;
            _sfg.Nom_goal = ctr_Task_nom_goal.Value / 100;
            _sfg.Store();
        }

        protected virtual void ctr_advanced_Click(object sender, EventArgs e)
        {
            // The advanced dialog edits and stores the same formula object, so the fields here are
            // written first and its Store includes the nominal values now on screen.
            SetFsScoreFormula();
            FrmGAPAdvancedSettings frm = new FrmGAPAdvancedSettings(_sfg, _version, _is_pg_comp);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                InitParameter();
                // Reloads the values only, leaving the nominal launch field's enabled state
                // untouched.
                InitUI(false);
            }
        }

        private void FrmGAPScoringFormula_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.DialogResult == DialogResult.OK)
            {
                SetFsScoreFormula();
            }
        }

        protected virtual void InitializeComponent()
        {
            this.SuspendLayout();
            ctr_Task_min_dist = Field("ctr_Task_min_dist", "Minimum distance (km):", 0, 0);
            ctr_Task_nom_dist = Field("ctr_Task_nom_dist", "Nominal distance (km):", 1, 0);
            ctr_Task_nom_time = Field("ctr_Task_nom_time", "Nominal time (min):", 2, 0);
            ctr_Task_nom_launch = Field("ctr_Task_nom_launch", "Nominal launch (%):", 3, 0);
            ctr_Task_nom_goal = Field("ctr_Task_nom_goal", "Nominal goal (%):", 4, 1);
            ctr_advanced = new Button { Name = "ctr_advanced", Text = "&Advanced...", Location = new Point(8, 142), Width = 90 };
            ctr_advanced.Click += new EventHandler(ctr_advanced_Click);
            this.Controls.Add(ctr_advanced);
            this.ctr_ok.Location = new Point(190, 142);
            this.ctr_cancel.Location = new Point(242, 142);
            this.ClientSize = new Size(300, 172);
            this.Name = "FrmGAPScoringFormula";
            this.ResumeLayout(false);
        }

        private NumericUpDown Field(string name, string label, int row, int decimals)
        {
            this.Controls.Add(new Label { Text = label, Location = new Point(8, 10 + row * 26), AutoSize = true });
            NumericUpDown n = new NumericUpDown { Name = name, Location = new Point(190, 8 + row * 26), Width = 100, DecimalPlaces = decimals };
            this.Controls.Add(n);
            return n;
        }
    }
}
