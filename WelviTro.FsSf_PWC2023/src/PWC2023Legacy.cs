/*
 * Adjusts the shared PWCA scoring for a legacy variant. It changes how available points are split,
 * how the leading weight is derived, and when the goal ratio and the time-point cutoff are set,
 * and its parameter class changes two defaults.
 */
using WelviTro.FsFsdb;
using WelviTro.FsSfGAP2;
using WelviTro.FsSfPWCA;
using System;

namespace WelviTro.FsSf_PWC2023
{
    public class PWC2023Legacy : FsSfPWCA.SfPWCA
    {
        public PWC2023Legacy(bool useTracklogFilter, bool useLegacyLandingDetection, bool ignoreMissingTracklogpointsInsideFirstTurnpoint, bool writeTimeDistanceGraphToFile, PWC2023LegacyScoringFormulaParameter sfg) : base(useTracklogFilter, useLegacyLandingDetection, ignoreMissingTracklogpointsInsideFirstTurnpoint, writeTimeDistanceGraphToFile, sfg)
        {
        }

        protected override FsTaskScoreParams CalculateAvailablePoints(FsTaskScoreParams sp)
        {
            // Distance takes its weighted share of 1000, scaled by day quality, and arrival and
            // departure get nothing.
            sp.Available_points_distance = Math.Round(1000 * sp.Distance_weight * sp.Day_quality, 1);
            sp.Available_points_arrival = 0;
            sp.Available_points_departure = 0;
            sp.Available_points_leading = Math.Round((1000 * sp.Leading_weight + 50) * sp.Day_quality, 1);
            // Time gets the remainder. For example, with distance weight 0.5, leading weight 0.1
            // and day quality 0.8, distance is 400, leading is (100+50)*0.8=120, and time is
            // 800-400-120=280.
            sp.Available_points_time = Math.Round(1000 * sp.Day_quality, 1) - sp.Available_points_distance - sp.Available_points_leading;
            return sp;
        }

        protected override double CalculateLeadingWeight(FsTaskDefinition task_definition, ScoreFormulaParameter sfg, FsTaskScoreParams sp, double dummy_arr_weight)
        {
            // Only the incoming weight is used, scaled by 1.4, so 0.1 gives 0.14.
            return dummy_arr_weight * 1.4;
        }

        protected override void CalculateGoalRatio(ref FsTaskScoreParams sp, ScoreFormulaParameter sfg, Participant[] ps)
        {
            sp.GoalRatio = 0;
            // Without a positive best time and time points, the goal ratio stays 0 and the cutoff
            // is left alone. With a best time of 3600 the cutoff is 3660, and 10 of 40 pilots in
            // goal gives a ratio of 0.25.
            if (sp.Best_time > 0 && sfg.Use_time_points)
            {
                sp.Max_time_to_get_time_points = sp.Best_time + Math.Sqrt(sp.Best_time);
                sp.GoalRatio = sp.No_of_pilots_reaching_goal * 1.0 / sp.No_of_pilots_flying;
            }
        }
    }

    public class PWC2023LegacyScoringFormulaParameter : global::WelviTro.FsSfPWCA.PWCA_ScoringFormulaParameter
    {
        public PWC2023LegacyScoringFormulaParameter(System.Xml.XmlElement xe_t, int fai_sanctioning = 0, bool is_pg_comp = true) : base(xe_t, 0, is_pg_comp)
        {
        }

        protected override void InitDefaults()
        {
            base.InitDefaults();
            // Runs after the base defaults, so these two values replace them.
            base.Turnpoint_radius_tolerance = 0.005M;
            base.Use_leading_time_ratio = false;
        }
    }
}
