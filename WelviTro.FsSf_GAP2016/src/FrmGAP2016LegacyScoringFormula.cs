/*
 * Scoring-formula dialog for the legacy 2016 parameters, built on the shared form with the fixed
 * flags false and true.
 */
using System.Windows.Forms;
using WelviTro.FsSfGAP2;

namespace WelviTro.FsSf_GAP2016
{
	public class FrmGAP2016LegacyScoringFormula : FrmGAPScoringFormula
	{
		public FrmGAP2016LegacyScoringFormula(GAP2016LegacyScoringFormulaParameter sfg, string version, bool is_pg_comp, bool use_nom_launch = true, bool use_2011_quality_devaluation_factors = false)
			: base(sfg, version, is_pg_comp, false, true)
		{
		}
	}
}
