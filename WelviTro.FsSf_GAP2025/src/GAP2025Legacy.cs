/*
 * Scoring engine for the legacy 2025 parameter set, overriding three hooks of the base Gap. It
 * rewrites tolerance attributes, derives score-back time from start-gate spacing and lazily picks
 * a leading calculator by competition type.
 */
using System.Windows.Forms;
using WelviTro.FsFsdb;
using WelviTro.FsSfGAP2;
using WelviTro.FsSfGAP2.LeadingCalculator;
using WelviTro.QuaraVo;
using WelviTro.IfSfInterface;

namespace WelviTro.FsSf_GAP2025;

public class GAP2025Legacy : FsSfGAP2.Gap
{
    public GAP2025Legacy(bool useTracklogFilter, bool useLegacyLandingDetection, bool ignoreMissingTracklogpointsInsideFirstTurnpoint, bool writeTimeDistanceGraphToFile, GAP2025LegacyScoringFormulaParameter sfg)
        : base(useTracklogFilter, useLegacyLandingDetection, ignoreMissingTracklogpointsInsideFirstTurnpoint, writeTimeDistanceGraphToFile, sfg)
    { }


    public override void ChangeFaiSanctioning(System.Xml.XmlElement xe_sf, int fai_sanctioning)
    {
        decimal t = this._scoreFormulaParameter.GetTurnpointRadiusTolerance(fai_sanctioning);
        // The // path searched from the owner document matches every turnpoint_radius_tolerance
        // attribute in the whole document, not only those under xe_sf.
        foreach (System.Xml.XmlNode xe_ts in xe_sf.OwnerDocument.SelectNodes("//@turnpoint_radius_tolerance"))
        {
            xe_ts.Value = t.ToString();
        }
    }


    public override int GetForcedScoreBackTime(bool is_pg_comp, ListBox.ObjectCollection start_gates)
    {
        int score_back_time_min;
        // Gate spacing is used only for non-PG competitions with at least two gates. For example,
        // gates 1230 s apart give 1230 / 60 = 20 after the fraction is dropped; otherwise the
        // configured Score_back_time applies.
        if (!is_pg_comp && start_gates.Count > 1)
        {
            Time t0 = (Time)start_gates[0];
            Time t1 = (Time)start_gates[1];
            long sbt = (long)((t1.UtcTotalSeconds - t0.UtcTotalSeconds) / 60);
            score_back_time_min = (int)sbt;
        }
        else
        {
            score_back_time_min = this._scoreFormulaParameter.Score_back_time;
        }
        return score_back_time_min;
    }


    public override ILeadingCalculator GetLeadingCalculator()
    {
        // The calculator is created on the first call and cached, so the PG flag at that moment
        // decides which one is used.
        if (this._leadingCalculator == null)
        {
            if (this._scoreFormulaParameter.IsPgComp)
            {
                this._leadingCalculator = new LeadingCalculatorPwc2019();
            }
            else
            {
                this._leadingCalculator = new LeadingCalculatorPwc2012();
            }
        }
        return this._leadingCalculator;
    }
}
