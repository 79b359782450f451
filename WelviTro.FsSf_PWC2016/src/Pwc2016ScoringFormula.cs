/*
 * Exposes the PWCA formula with version 2016 through ISf. Construction builds PWCA parameters from
 * the formula XML. Scoring, flight factory and leading calculator calls go straight to the SfPWCA
 * base. Editing opens the 2016 dialog over a new parameter object and reports whether it was
 * accepted.
 */
using System.Xml;
using System.Windows.Forms;

using WelviTro.FsSfPWCA;
using WelviTro.IfSfInterface;
using WelviTro.FsTaskFlight;

namespace WelviTro.FsSf_PWC2016 {
    /// <summary>
    /// Scoring formula for PWC.
    /// </summary>
    public class Pwc2016ScoringFormula : WelviTro.FsSfPWCA.SfPWCA, ISf {
        /// <summary>
        /// Sets the shared version label before any instance exists; the edit dialog shows it.
        /// </summary>
        static Pwc2016ScoringFormula() {
            C_Version = "2016";
        }
        /// <summary>
        /// A null element hands null parameters to the base instead of parsing.
        /// </summary>
        public Pwc2016ScoringFormula( XmlElement xe_SfScoringFormula ) :
            base( xe_SfScoringFormula == null ? null : new PWCA_ScoringFormulaParameter( xe_SfScoringFormula, true ) ) {
        }
        /// <summary>
        /// Returns true only when the dialog closes with OK; any other result, including cancel,
        /// returns false.
        /// </summary>
        /// <summary>
        /// The discipline comes from the formula element.
        /// </summary>
        public bool EditScoreFormula( XmlElement xe_sf_clone ) {
            // Any attribute value other than "0", including an absent attribute, counts as
            // paragliding.
            return EditScoreFormula( xe_sf_clone, xe_sf_clone.GetAttribute( "is_pg_comp" ) != "0" );
        }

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
        /// These explicit members are reachable only through ISf and just forward to the base.
        /// </summary>
        bool ISf.ScoreTask( WelviTro.FsFsdb.Fsdb fsdb, XmlElement xe, out string score_comment, WelviTro.QuaraVo.Progress.ProgressWorker progressWorker ) {
            return base.ScoreTask( fsdb, xe, out score_comment, progressWorker );
        }

        IFlightFactory ISf.GetFlightFactory() {
            return base.GetFlightFactory();
        }
        ILeadingCalculator ISf.GetLeadingCalculator() {
            return base.GetLeadingCalculator();
        }

        #endregion Explicit implementation of IfSfInterface
    }
}
