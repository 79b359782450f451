/*
 * Parameter set for the legacy 2025 formula: it overrides some base defaults, and its turnpoint
 * radius tolerance depends on FAI sanctioning.
 */
using System.Xml;
using WelviTro.FsFsdb;

namespace WelviTro.FsSf_GAP2025;

public class GAP2025LegacyScoringFormulaParameter : ScoreFormulaParameter
{
    public GAP2025LegacyScoringFormulaParameter(XmlElement xe_t) : base(xe_t) { }

    protected override void InitDefaults()
    {
        // Base defaults run first so the assignments below replace them.
        base.InitDefaults();

        this.Turnpoint_radius_tolerance = GetTurnpointRadiusTolerance(this._fai_sanctioning);
        this.Number_of_decimals_competition_results = 0;
        this.Bonus_for_whole_track = true;
        if (this._is_pg_comp)
        {
            this.Bonus_GR = 4;
        }
    }


    public override decimal GetTurnpointRadiusTolerance(int fai_sanctioning)
    {
        // Returns 0.001 only when fai_sanctioning is exactly 1 and 0.002 for any other value;
        // ChangeFaiSanctioning in GAP2025Legacy reads it too.
        decimal tol = new(0.002);
        if (fai_sanctioning == 1)
        {
            tol = new(0.001);
        }
        return tol;
    }
}
