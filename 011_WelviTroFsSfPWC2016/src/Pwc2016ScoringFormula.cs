using System.Xml;
using System.Windows.Forms;

using WelviTro.FsSfPWCA;
using WelviTro.IfSfInterface;
using WelviTro.FsTaskFlight;

namespace WelviTro.FsSf_PWC2016 {
    /// <summary>
    /// Scoring formula for PWC.
    /// </summary>
    public class Pwc2016ScoringFormula : WelviTro.FsSfPWCA.SfPWCA {
        /// <summary>
        /// Sets the shared version string once, before any instance exists, so the edit dialog
        /// shows "2016".
        /// </summary>
        static Pwc2016ScoringFormula() {
            C_Version = "2016";
        }
        /// <summary>
        /// A null element is passed on as null parameters rather than building an empty parameter
        /// object.
        /// </summary>
        public Pwc2016ScoringFormula( XmlElement xe_SfScoringFormula ) :
            base( xe_SfScoringFormula == null ? null : new PWCA_ScoringFormulaParameter( xe_SfScoringFormula, true ) ) {
        }
        /// <summary>
        /// Returns true only when the dialog closes with OK; any other result, including cancel,
        /// returns false.
        /// </summary>
        public bool EditScoreFormula( XmlElement xe_sf_clone, bool is_pg_comp ) {
            var frm = new FrmPWCA2016ScoringFormula( new PWCA_ScoringFormulaParameter( xe_sf_clone, true ), C_Version );
            var result = frm.ShowDialog();
            if ( result != DialogResult.OK ) {
                return false;
            }

            return true;
        }

        #region Explicit implementation of IfSfInterface
        /// <summary>
        /// The interface members are implemented explicitly and forward to the base class, so
        /// callers through ISf get the SfPWCA behaviour.
        /// </summary>
        bool ISf.ScoreTask( XmlElement xe, ref string score_comment ) {
            return base.ScoreTask( xe, ref score_comment );
        }

        FlightFactory ISf.GetFlightFactory() {
            return base.GetFlightFactory();
        }
        LcCalculator ISf.GetLcCalculator() {
            return base.GetLcCalculator();
        }

        #endregion Explicit implementation of IfSfInterface
    }
}
