/*
 * Replaces the PWCA time-point step with a legacy variant. Each pilot with a speed-section time
 * scores 1 − ((time − best)/√best)^(2/3), clipped at zero. For a stopped task, the same curve at
 * the effective task time is subtracted. The result is scaled by the available time points, and
 * pilots short of the task distance keep only a configured fraction. The parameter class only
 * forwards to its PWCA base.
 */
using System;
using WelviTro.FsTaskFlight;
using WelviTro.FsSfGAP2;
using WelviTro.FsSfPWCA;
using WelviTro.FsFsdb;

namespace WelviTro.FsSf_PWC2016 {
    public class PWC2016Legacy : SfPWCA {

        public PWC2016Legacy( PWC2016LegacyScoringFormulaParameter sfg )
            : base( sfg ) {
        }

        #region Calculate scores

        #region PWCA

        /// <summary>
        /// Sets Time_points on every participant and writes the stop correction into sp.
        /// </summary>
        protected override void CalculateTimePoints( ref Task t, ref FsTaskState task_state, ref FsTaskScoreParams sp, ref ScoreFormulaParameter sfg, Participant[] ps ) {
           
            if ( sp.Available_points_time > 0 ) {

                // Determination of time points and the correction for a stopped task
                double pt = 0;
                // Only stopped tasks with this setting get a correction; otherwise pt stays 0 and
                // nothing is subtracted.
                if ( task_state.IsStopped && this._allow_goal_if_ess_in_stopped_task ) {
                    // Counts hours from the last start to the stop so the value can be compared
                    // with Best_time.
                    double effective_task_time = ( task_state.TaskStopTime.Utc_time - sp.Last_start_time.Utc_time ).TotalHours;
                    // Example: best 1.0 h and effective 1.5 h give (0.5)^(2/3) ≈ 0.63, so pt ≈
                    // 0.37.
                    pt = 1.0 - Math.Pow( ( effective_task_time - sp.Best_time ) / Math.Sqrt( sp.Best_time ), 2.0 / 3.0 );
                    if ( pt < 0 ) {
                        pt = 0;
                    }
                }
                sp.Time_points_stop_correction = pt * sp.Available_points_time;
                double ptt;
                double dt;
                foreach ( Participant p in ps ) {
                    ptt = 0;
                    dt = p.Result.Ss_Time_Dec_Hours;
                    // A time of zero or less means no speed-section time, and the pilot keeps 0.
                    if ( dt > 0 ) {
                        ptt = 1.0 - Math.Pow( ( dt - sp.Best_time ) / Math.Sqrt( sp.Best_time ), 2.0 / 3.0 );
                        if ( ptt < 0 ) {
                            ptt = 0;
                        }
                        // Example: best 1.0 h and time 1.25 h give 1 − 0.397 ≈ 0.603; minus pt
                        // 0.37 leaves 0.233 of the available points.
                        ptt -= pt;
                        ptt *= sp.Available_points_time;
                        // GNA 2016
                        // 9.2.1.2.2 Penalty for speed points calculation
                        if ( p.RealDistance < t.DistanceExact ) {
                            // Below the exact task distance, only the configured fraction is kept
                            // and the pilot is flagged.
                            ptt *= (double)sfg.Time_points_if_not_in_goal;
                            p.Result.Got_time_but_not_goal_penalty = true;
                        }

                    }
                    p.Result.Time_points = ptt;
                }
            }
            else {
                // With no time points available, every participant is reset to zero.
                foreach ( Participant p in ps ) {
                    p.Result.Time_points = 0;
                }
            }
        }

        #endregion PWCA
        #endregion Calculate scores
    }

    public class PWC2016LegacyScoringFormulaParameter : PWCA_ScoringFormulaParameter {

        public PWC2016LegacyScoringFormulaParameter( System.Xml.XmlElement xe_t, bool is_pg_comp = true ) : base( xe_t, is_pg_comp ) { }

        protected override void InitDefaults() {
            base.InitDefaults();
        }

        protected override void Init() {
            base.Init();
        }
    }

}
