/*
 * Edit dialog that hands the formula parameters, version text and a fixed true flag to the PWCA
 * form.
 */
using System.Windows.Forms;

using WelviTro.FsSfPWCA;

namespace WelviTro.FsSf_PWC2016 {
    internal class FrmPWCA2016ScoringFormula : FrmPWCAScoringFormula {
        public FrmPWCA2016ScoringFormula( PWCA_ScoringFormulaParameter sfg, string version )
            : base( sfg, version, true ) {
        }
    }
}
