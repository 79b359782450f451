/*
 * Defines a scoring formula variant whose parameter set keeps the PWCA base defaults except for
 * two bonus settings. PWC2025Legacy passes this parameter object to the protected
 * PwcScoringFormula constructor, so everything else is shared with the regular formula.
 */
using System.Xml;
using WelviTro.FsSfPWCA;
using System.Windows.Forms;

namespace WelviTro.FsSf_PWC2025
{
    public class PWC2025Legacy : PwcScoringFormula
    {
        public PWC2025Legacy(bool useTracklogFilter, bool useLegacyLandingDetection, bool ignoreMissingTracklogpointsInsideFirstTurnpoint, bool writeTimeDistanceGraphToFile, PWC2025LegacyScoringFormulaParameter sfg) : base(useTracklogFilter, useLegacyLandingDetection, ignoreMissingTracklogpointsInsideFirstTurnpoint, writeTimeDistanceGraphToFile, sfg)
        {
        }
    }

    public class PWC2025LegacyScoringFormulaParameter : PWCA_ScoringFormulaParameter
    {
        public PWC2025LegacyScoringFormulaParameter(XmlElement xe_t) : base(xe_t)
        {
        }

        protected override void InitDefaults()
        {
            // Base defaults are applied first, so only the whole-track bonus flag and Bonus_GR
            // (set to 4) differ from the parent parameter set.
            base.InitDefaults();
            Bonus_for_whole_track = true;
            Bonus_GR = 4;
        }
    }
}
