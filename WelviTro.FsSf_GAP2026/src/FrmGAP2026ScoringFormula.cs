/*
 * Scoring-formula dialog for the standard 2026 formula. It fixes the base flags to true and false
 * and routes the Advanced button to the 2026 advanced dialog, refreshing its fields after OK.
 */
using System;
using WelviTro.FsFsdb;
using WelviTro.FsSfGAP2;

namespace WelviTro.FsSf_GAP2026
{
    class FrmGAP2026ScoringFormula : FrmGAPScoringFormula
    {
        public FrmGAP2026ScoringFormula(ScoreFormulaParameter sfg, string version) : base(sfg, version, true, false)
        { }
        protected override void ctr_advanced_Click(object sender, EventArgs e)
        {
            // Runs before the dialog is built, so the shared _sfg carries this form's edits when
            // the advanced dialog reads it.
            SetFsScoreFormula();
            FrmGAP2026AdvancedSettings frm = new FrmGAP2026AdvancedSettings(_sfg, _version);
            if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                InitParameter();
                InitUI(false);
            }
        }
    }
}
