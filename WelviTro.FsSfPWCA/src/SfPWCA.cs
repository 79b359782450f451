/*
 * Scores tasks for this ruleset on top of the Gap scorer, replacing how arrival and time points
 * are computed. It also changes how the formula parameters are adjusted and saved for each task.
 * Per-task setup uses the task definition to decide whether arrival points come from altitude
 * above goal. The write callback stores the parameters and places their XML in the task. Both
 * point calculations fill each participant's Result, and give everyone zero when no points of that
 * kind are available.
 */
using System;
using System.Xml;
using WelviTro.FsSfGAP2;

namespace WelviTro.FsSfPWCA
{
    public class SfPWCA : Gap
    {
        #region Variables
        private static TimeSpan C_Min_time_span_for_stopped_tasks = new TimeSpan(1, 0, 0);
        #endregion Variables

        #region Constructor/destuctor
        public SfPWCA(PWCA_ScoringFormulaParameter sfg)
            : base(sfg) // Call base class constructor
        {
        }

        public SfPWCA(bool useTracklogFilter, bool useLegacyLandingDetection, bool ignoreMissingTracklogpointsInsideFirstTurnpoint, bool writeTimeDistanceGraphToFile, PWCA_ScoringFormulaParameter sfg)
            : base(useTracklogFilter, useLegacyLandingDetection, ignoreMissingTracklogpointsInsideFirstTurnpoint, writeTimeDistanceGraphToFile, sfg)
        {
        }
        #endregion Constructor/destructor

        #region Method overrides

        /// <summary>
        /// Arrival points follow 1 - e^(-altitude/k), scaled so that altitude H earns exactly the
        /// available arrival points. Pilots higher than H earn slightly more, and lower pilots earn
        /// less.
        /// </summary>
        protected override void CalculateArrivalPoints(ref Task t, ref FsTaskScoreParams sp, FsFsdb.ScoreFormulaParameter sfg, Participant[] ps)
        {
            if (sp.Available_points_arrival > 0.0)
            {
                foreach (Participant p in ps)
                {
                    // Pilots at or below goal height get no arrival points.
                    if (p.Altitude_above_goal_at_ESS > 0)
                    {
                        double a = 6;
                        double H = 1500;
                        // k = 6*sqrt(1500) ≈ 232.4, and f(1500) ≈ 0.9984. Example: a pilot 232.4
                        // above goal gets f = 1 - 1/e ≈ 0.632, so about 63.3% of the available
                        // arrival points.
                        double k = a * Math.Sqrt(H);
                        // d depends only on the available points, although it is recomputed for
                        // each pilot.
                        double d = sp.Available_points_arrival / AltitudeArrivalPointsFormula(H, k);
                        p.Result.Arrival_points = d * AltitudeArrivalPointsFormula(p.Altitude_above_goal_at_ESS, k);
                    }
                    else
                        p.Result.Arrival_points = 0.0;
                }
            }
            else // No arrival points available
            {
                foreach (Participant p in ps)
                {
                    p.Result.Arrival_points = 0.0;
                }
            }
        }


        /// <summary>
        /// Time points are 1 - ((time - best)/sqrt(best))^(5/6), clamped at zero and then scaled by
        /// the available time points, with times in decimal hours.
        /// </summary>
        protected override void CalculateTimePoints(ref Task t, ref FsFsdb.FsTaskState task_state, ref FsTaskScoreParams sp, ref FsFsdb.ScoreFormulaParameter sfg, Participant[] ps)
        {
            if (sp.Available_points_time > 0.0) // Just for performance reasons, the result would still be set below.
            {
                // Correction for stopped tasks not being in goal.
                double tp_corr_part = 0.0;
                // In a stopped task where goal at ESS is allowed, every pilot's time fraction is
                // reduced by the same formula, applied to the time from the last start to the stop
                // and clamped at zero.
                if (task_state.IsStopped && _allow_goal_if_ess_in_stopped_task)
                {
                    double duration = (task_state.TaskStopTime.Utc_time - sp.Last_start_time.Utc_time).TotalHours;
                    tp_corr_part = 1.0 - Math.Pow((duration - sp.Best_time) / Math.Sqrt(sp.Best_time), 5.0 / 6.0);
                    if (tp_corr_part < 0.0)
                        tp_corr_part = 0.0;
                }
                sp.Time_points_stop_correction = tp_corr_part * sp.Available_points_time; // Save for display purposes.

                // Calculate time points for each participant.
                double tp;
                double xtime;
                foreach (Participant p in ps)
                {
                    tp = 0.0;
                    xtime = p.Result.Ss_Time_Dec_Hours;
                    // Pilots without a positive start-to-ESS time get zero.
                    if (xtime > 0.0)
                    {
                        // Example: best time 1.0 h and pilot time 1.25 h give (0.25/1)^(5/6) ≈
                        // 0.315, so tp ≈ 0.685, or about 274 points with 400 available.
                        tp = 1.0 - Math.Pow((xtime - sp.Best_time) / Math.Sqrt(sp.Best_time), 5.0 / 6.0);
                        if (tp < 0.0)
                            tp = 0.0;
                        // Subtracted after the zero clamp, so this step is not itself clamped.
                        tp -= tp_corr_part; // Correction for stopped tasks not being in goal.
                        tp *= sp.Available_points_time;
                        // Goal is judged by real distance reaching the exact task distance. Short
                        // of it, points are multiplied by Time_points_if_not_in_goal and the
                        // penalty flag is set.
                        if (p.RealDistance < t.DistanceExact)
                        { // Not in goal.
                            tp *= (double)sfg.Time_points_if_not_in_goal;
                            p.Result.Got_time_but_not_goal_penalty = true;
                        }
                    }
                    p.Result.Time_points = tp;
                }
            }
            else // No time points available
            {
                foreach (Participant p in ps)
                {
                    p.Result.Time_points = 0.0;
                }
            }
        }

        /// <summary>
        /// Rises from 0 at altitude 0 toward 1, reaching 1 - 1/e when altitude equals coefficient.
        /// </summary>
        static double AltitudeArrivalPointsFormula(double altitude, double coefficient)
        {
            return 1 - 1 / Math.Pow(Math.E, altitude / coefficient);
        }

        protected override void cb_modScoreFormulaParameters(ref FsFsdb.ScoreFormulaParameter sfg, ref FsFsdb.FsTaskDefinition task_definition)
        {
            // Altitude arrival scoring is on only when the ESS turnpoint number equals the
            // turnpoint count. The flag is reset otherwise, so one task's setting is not carried
            // into the next. The cast throws InvalidCastException if sfg is another type.
            if (task_definition.EsTpNo == task_definition.Turnpoints.Count) // PG closing numeric goal line scoring uses arrival_altitude scoring
                ((PWCA_ScoringFormulaParameter)sfg).Use_arrival_altitude_points = true;
            else
                ((PWCA_ScoringFormulaParameter)sfg).Use_arrival_altitude_points = false;
        }

        /// <summary>
        /// Store sfg and put its XmlElement into t.
        /// </summary>
        protected override void cb_writeDynamicScoreFormulaParameters(ref FsFsdb.ScoreFormulaParameter sfg, ref Task t)
        {
            ((PWCA_ScoringFormulaParameter)sfg).Store();

            // Store runs before sfg.XML is placed in the task. The first FsScoreFormula child is
            // replaced, or the element is appended when there is none.
            XmlElement xStandard = t.XML.SelectSingleNode("FsScoreFormula") as XmlElement;

            if (xStandard != null)
                t.XML.ReplaceChild(sfg.XML, xStandard);
            else
                t.XML.AppendChild(sfg.XML);
        }


        #endregion Method overrides
    }
}
