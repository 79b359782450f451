using System.Xml;

namespace WelviTro.FsSf_GAP2025
{
    /// <summary>
    /// The entry of the plug-in: ScoringFormulaFactory creates the class named Sf with these
    /// seven arguments.
    /// </summary>
    public class Sf : Gap2025Scoring
    {
        public Sf(bool useTracklogFilter, bool useLegacyLandingDetection, bool ignoreMissingTracklogpointsInsideFirstTurnpoint, bool writeTimeDistanceGraphToFile, XmlElement xe_SfScoringFormula, int fai_sanctioning, bool is_pg_comp)
            : base(useTracklogFilter, useLegacyLandingDetection, ignoreMissingTracklogpointsInsideFirstTurnpoint, writeTimeDistanceGraphToFile, xe_SfScoringFormula)
        {
        }
    }
}
