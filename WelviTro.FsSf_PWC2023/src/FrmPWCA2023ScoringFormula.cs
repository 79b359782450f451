/*
 * Scoring-formula dialog for this formula version; it passes parameters and version straight to
 * its base form.
 */
using System.Windows.Forms;

namespace WelviTro.FsSf_PWC2023
{
    internal class FrmPWCA2023ScoringFormula : FsSfPWCA.FrmPWCAScoringFormula
    {
        public FrmPWCA2023ScoringFormula(global::WelviTro.FsSfPWCA.PWCA_ScoringFormulaParameter sfg, string version) : base(sfg, version,true)
        {
        }
    }
}
