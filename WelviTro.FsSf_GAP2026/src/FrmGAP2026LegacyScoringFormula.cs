/*
 * Scoring-formula dialog for the legacy 2026 variant. When form values are written back, it also
 * derives and stores a minimum stopped-task time. Its Advanced button opens the legacy advanced
 * dialog and reloads this form after OK.
 */
using WelviTro.FsSfGAP2;
using System;
using System.Windows.Forms;
using WelviTro.FsFsdb;

namespace WelviTro.FsSf_GAP2026
{
    public class FrmGAP2026LegacyScoringFormula : FrmGAPScoringFormula
    {
        protected override void InitializeComponent()
        {
            base.InitializeComponent();
            base.ResumeLayout(false);
        }

        public FrmGAP2026LegacyScoringFormula(GAP2026LegacyScoringFormulaParameter sfg, string version,
            bool use_nom_launch = true, bool use_2011_quality_devaluation_factors = false)
            : base(sfg, version, use_nom_launch, use_2011_quality_devaluation_factors)
        {
        }

        protected override void SetFsScoreFormula()
        {
            base.SetFsScoreFormula();
            decimal mt = _sfg.Nom_time * 60;
            // Takes half of Nom_time times 60, caps it at 60 and rounds half away from zero. For
            // example, Nom_time 1.25 gives 37.5, stored as 38, and Nom_time 3 gives 90, capped to
            // 60.
            _sfg.Min_time_for_valid_stopped_task = Convert.ToInt16(Math.Round(Math.Min(60, mt / 2.0M), 0, MidpointRounding.AwayFromZero));
            // Store comes after the derived value is set, so that value is included.
            _sfg.Store();
        }

        protected override void ctr_advanced_Click(object sender, EventArgs e)
        {
            SetFsScoreFormula();
            // The cast goes through object because _sfg is typed as the base parameter, and it
            // throws InvalidCastException if the instance is not the legacy type.
            FrmGAP2026LegacyAdvancedSettings frm = new FrmGAP2026LegacyAdvancedSettings((GAP2026LegacyScoringFormulaParameter)(object)_sfg, _version);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                InitParameter();
                InitUI(false);
            }
        }
    }
}
