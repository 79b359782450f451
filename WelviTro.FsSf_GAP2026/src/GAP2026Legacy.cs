/*
 * Legacy variant of the 2026 engine with its matching parameter class. The engine allows goal
 * after ESS in stopped tasks and applies no elevated-goal penalty. It picks a cached leading
 * calculator by competition type and writes the sanctioning-based radius tolerance into the task
 * XML. The parameter class supplies the defaults and the tolerance rule the engine reads.
 */
using WelviTro.FsFsdb;
using WelviTro.FsSfGAP2;
using WelviTro.IfSfInterface;
using System.Xml;

namespace WelviTro.FsSf_GAP2026
{
    public class GAP2026Legacy : ScoringEngine
    {
        public GAP2026Legacy(bool useTracklogFilter, bool useLegacyLandingDetection, bool ignoreMissingTracklogpointsInsideFirstTurnpoint, bool writeTimeDistanceGraphToFile,
            GAP2026LegacyScoringFormulaParameter sfg)
            : base(useTracklogFilter, useLegacyLandingDetection, ignoreMissingTracklogpointsInsideFirstTurnpoint, writeTimeDistanceGraphToFile, sfg)
        {
            // Set after the base constructor so it overrides whatever the base assigned.
            _allow_goal_if_ess_in_stopped_task = true;
        }

        public override void ChangeFaiSanctioning(XmlElement xe_sf, int fai_sanctioning)
        {
            decimal trt = _scoreFormulaParameter.GetTurnpointRadiusTolerance(fai_sanctioning);
            // The XPath starts at the document root, so every turnpoint_radius_tolerance attribute
            // in the whole owning document is rewritten, not only those under xe_sf.
            XmlNodeList xml_tp_rt = xe_sf.OwnerDocument.SelectNodes("//@turnpoint_radius_tolerance");
            foreach (XmlNode n in xml_tp_rt)
            {
                n.Value = trt.ToString();
            }
        }
        public override ILeadingCalculator GetLeadingCalculator()
        {
            // The calculator is created once and cached, so a later change to IsPgComp does not
            // switch it.
            if (_leadingCalculator == null)
            {
                if (_scoreFormulaParameter.IsPgComp)
                {
                    _leadingCalculator = new FsSfGAP2.LeadingCalculator.LeadingCalculatorPwc2019();
                }
                else
                {
                    _leadingCalculator = new FsSfGAP2.LeadingCalculator.LeadingCalculatorPwc2012();
                }
            }
            return _leadingCalculator;
        }

        /// <summary>
        /// Left empty, so no elevated-goal penalty is applied; this matches SupportsElevatedGoal
        /// returning false.
        /// </summary>
        protected override void ApplyElevatedGoalPenalty(FsTaskDefinition task_definition, Gap.Task t, Participant[] ps)
        {
        }
        protected override double AvailableTimeStoppedTask(FsTaskState task_state, Gap.FsTaskScoreParams sp, Participant[] ps)
        {
            if (sp.No_of_pilots_reaching_goal > 0)
            {
                // This is the hours from the last finisher's start to the task stop. For example,
                // a start at 13:00 and a stop at 15:30 give 2.5.
                return (task_state.TaskStopTime.Utc_time - sp.Last_finisher_start_time.Utc_time).TotalHours;
            }
            else
            {
                // Without any pilot in goal, no time is available.
                return (double)0;
            }
        }
    }
    public class GAP2026LegacyScoringFormulaParameter : ScoreFormulaParameter
    {
        public GAP2026LegacyScoringFormulaParameter(XmlElement xe_t) : base(xe_t)
        {
        }

        protected override void InitDefaults()
        {
            // Base defaults load first and the values below then replace them.
            base.InitDefaults();
            Turnpoint_radius_tolerance = 0.001M;
            Number_of_decimals_competition_results = 0;
            Bonus_for_whole_track = true;
            if (_is_pg_comp)
            {
                // Only paragliding competitions get this value; otherwise the base default
                // remains.
                Bonus_GR = 4;
            }
        }
        public override bool SupportsElevatedGoal
        {
            get
            {
                return false;
            }
        }
        public override bool SupportsTurnpointAltitudeLimits
        {
            get
            {
                return false;
            }
        }
        public override decimal GetTurnpointRadiusTolerance(int fai_sanctioning)
        {
            // Sanctioning value 1 gives 0.001; every other value, including 0 or negative, gives
            // 0.002.
            decimal trt = 0.002M;
            if (fai_sanctioning == 1) { trt = 0.001M; }
            return trt;
        }
    }
}
