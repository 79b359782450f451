using System.Xml;

namespace WelviTro.FsSf_GAP2016
{
    /// <summary>
    /// The entry of the plug-in: ScoringFormulaFactory creates the class named Sf with these
    /// seven arguments.
    /// </summary>
    public class Sf : GapScoringFormula
    {
        public Sf(bool useTracklogFilter, bool useLegacyLandingDetection, bool ignoreMissingTracklogpointsInsideFirstTurnpoint, bool writeTimeDistanceGraphToFile, XmlElement xe_SfScoringFormula, int fai_sanctioning, bool is_pg_comp)
            : base(xe_SfScoringFormula)
        {
        }
    }
}
