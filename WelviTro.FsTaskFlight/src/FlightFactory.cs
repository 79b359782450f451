/*
 * Creates the Flight objects used for scoring. Each call passes its task, tracklog and tolerance
 * arguments straight through and adds the goal-line control-zone setting fixed at construction.
 */
using WelviTro.FsFsdb;

namespace WelviTro.FsTaskFlight
{
    public class FlightFactory
    {
        protected bool _use_semi_circle_control_zone_for_goal_line;
        public FlightFactory(bool use_semi_circle_control_zone_for_goal_line)
        {
            _use_semi_circle_control_zone_for_goal_line = use_semi_circle_control_zone_for_goal_line;
        }
        /// <summary>
        /// Virtual, so a subclass can build Flights differently; LcCalculator obtains every Flight
        /// through this method.
        /// </summary>
        public virtual Flight GetFlight(FsTaskDefinition task_def, FsTaskState task_state, Tracklog tracklog, bool use_filter, bool do_not_check_first_tp, double tp_radius_error_margin, double jump_the_gun_max)
        {
            return new Flight(task_def, task_state, tracklog, use_filter, do_not_check_first_tp, tp_radius_error_margin, jump_the_gun_max, _use_semi_circle_control_zone_for_goal_line);
        }
    }
}
