/*
 * Scoring-formula dialog for the 2016 formula whose Advanced button opens the 2016
 * advanced-settings dialog on the same parameter object.
 */
using System;
using System.Windows.Forms;
using WelviTro.FsSfGAP2;

namespace WelviTro.FsSf_GAP2016
{
	internal class FrmGAP2016ScoringFormula: FrmGAPScoringFormula
	{
		public FrmGAP2016ScoringFormula(WelviTro.FsFsdb.ScoreFormulaParameter sfg,string version, bool is_pg_comp)
			: base(sfg, version, is_pg_comp, true, false)
		{
		}

		protected override void ctr_advanced_Click(object sender, EventArgs e)
		{
			// This runs before the dialog is built, so the advanced form gets _sfg after this
			// step.
			SetFsScoreFormula();
			FrmGAPAdvancedSettings fs = new FrmGAP2016AdvancedSettings(this._sfg,this._version, _is_pg_comp);
			if (fs.ShowDialog() == DialogResult.OK)
			{
				// Parameters and UI are reloaded only on OK.
				InitParameter();
				InitUI();
			}
		}
	}
}
