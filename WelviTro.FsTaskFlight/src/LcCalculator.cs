/*
 * Computes a time-weighted lead value for one pilot's flight on a task. GetLcInfo must run first:
 * it parses every tracklog, builds a Flight for each through the FlightFactory, and gathers
 * fleet-wide figures in an LcInfo. Those figures are the earliest speed-section start, the latest
 * ES time or last fix (capped at task close) and the speed-section distance. GetLc then turns one
 * Flight into a graph of new-best distance made good against seconds since that earliest start.
 * CalculateTimeArea integrates that graph into a value normalised by the speed-section distance.
 * GetLc and CalculateTimeArea only read the LcInfo, so one LcInfo serves every pilot.
 */
using System;
using System.Collections.Generic;
using WelviTro.QuaraVo;
using System.IO;
using WelviTro.FsFsdb;
using WelviTro.FsGeo;

namespace WelviTro.FsTaskFlight
{
    public class LcCalculator
    {
        FlightFactory _flight_factory;
        /// <summary>
        /// When true, CalculateTimeArea weights squared remaining distances instead of linear
        /// distance steps; only the constructor sets it.
        /// </summary>
        bool _use_distance_squared_for_lc = false;

        public LcCalculator(FlightFactory flight_factory, bool use_distance_squared_for_lc)
        {
            // A null factory is rejected here with NullReferenceException instead of failing later
            // inside GetLcInfo.
            if (flight_factory == null) throw new NullReferenceException();
            _flight_factory = flight_factory;
            _use_distance_squared_for_lc = use_distance_squared_for_lc;
        }
        public FlightFactory FlightFactory { get { return _flight_factory; } }
        /// <summary>
        /// Each path is parsed and scored once. The returned LcInfo keeps the task definition, one
        /// cumulative task distance per turnpoint, and the start, end and distance figures that
        /// GetLc needs.
        /// </summary>
        public LcCalculator.LcInfo GetLcInfo(FsTaskDefinition td, FsTaskState task_state, List<string> tracklog_file_paths, bool use_tracklog_filter, bool do_not_check_first_tp, double tp_radius_error_margin, double jump_the_gun_max)
        {
            LcCalculator.LcInfo lc_info = new LcInfo();
            lc_info.Td = td;

            // Copies TaskDistances element by element, so TaskDistances must hold at least one
            // entry per turnpoint or this loop throws.
            lc_info.Dist_to_tps = new double[td.Turnpoints.Count];
            for (int i = 0; i < lc_info.Dist_to_tps.Length; i++)
            {
                lc_info.Dist_to_tps[i] = td.TaskDistances[i];
            }

            // Starting from the largest representable time means a task with no turnpoints that is
            // not stopped leaves LastPilot uncapped.
            long task_close_time = new Time(DateTime.MaxValue, 0d).UtcTotalSeconds;
            // EsTpNo is 1-based: with EsTpNo 3 the close of Turnpoints[2] is used. Values of 0 or
            // 1 fall back to the last turnpoint's close.
            if (td.EsTpNo > 1)
            {
                task_close_time = td.Turnpoints[td.EsTpNo - 1].Close.UtcTotalSeconds;
            }
            else if (td.Turnpoints.Count > 0)
            {
                task_close_time = td.Turnpoints[td.Turnpoints.Count - 1].Close.UtcTotalSeconds;
            }
            // A stopped task overrides both choices: its stop time becomes the close time.
            if (task_state.StateOfTask == FsTaskState.TaskState.Stopped)
            {
                task_close_time = task_state.TaskStopTime.UtcTotalSeconds;
            }

            // FirstStart starts at the close time and only moves down as earlier starts are found,
            // so with no starter it stays at the close time. LastPilot starts at 0 and only moves
            // up.
            lc_info.FirstStart = task_close_time;
            lc_info.LastPilot = 0;
            
            lc_info.SpeedSectionDistance = td.SpeedSectionDistance;

            // Best distance reached by any pilot; used below to replace or shrink
            // SpeedSectionDistance.
            double best_task_distance = 0;

            for (int tracklognr = 0; tracklognr < tracklog_file_paths.Count; tracklognr++)
            {
                // Reset per tracklog, so a pilot with no ES time and no fixes contributes 0, which
                // never raises LastPilot.
                long last_point_time = 0;

                string fnameLog = tracklog_file_paths[tracklognr];
                Tracklog tracklog = null;

                // An unreadable file, a parse error or an unknown extension all land in the catch,
                // and that path is skipped with no effect on the totals.
                try
                {
                    if (fnameLog.ToLower().EndsWith(".kml"))
                    {
                        string kml_log = File.ReadAllText(fnameLog);
                        tracklog = Tracklog.ParseKmlLog(kml_log);
                    }
                    else if (fnameLog.ToLower().EndsWith(".igc"))
                    {
                        string igc_log = File.ReadAllText(fnameLog);
                        tracklog = Tracklog.ParseIgcLog(igc_log);
                    }
                    else
                    {
                        throw new ApplicationException("Unknown file extention. Only know of .kml (GpsDump kml) and .igc. Sorry");
                    }
                }
                catch
                {
                    continue;
                }
                
                Flight flight = _flight_factory.GetFlight(td, task_state, tracklog, use_tracklog_filter, do_not_check_first_tp, tp_radius_error_margin, jump_the_gun_max);

                // Flights without a speed-section start leave FirstStart unchanged.
                if (flight.StartOfSpeedSectionTime != null && flight.StartOfSpeedSectionTime.UtcTotalSeconds < lc_info.FirstStart)
                {
                    lc_info.FirstStart = flight.StartOfSpeedSectionTime.UtcTotalSeconds;
                }

                // Pilots who reached ES count with their ES time; others count with the time of
                // their last fix, so a pilot still logging late extends LastPilot.
                if (flight.EndOfSpeedSectionTime != null)
                {
                    if (flight.EndOfSpeedSectionTime.UtcTotalSeconds > lc_info.LastPilot)
                        lc_info.LastPilot = flight.EndOfSpeedSectionTime.UtcTotalSeconds;
                }
                else
                {
                    if (tracklog.Points.Length > 0)
                    {
                        last_point_time = tracklog.Points[tracklog.Points.Length - 1].Time.UtcTotalSeconds;
                    }
                    if (last_point_time > lc_info.LastPilot)
                    {
                        lc_info.LastPilot = last_point_time;
                    }
                }

                // Race tasks compare the full flown distance; other task types compare the
                // speed-section distance.
                double current_task_distance = flight.SpeedSectionDistance;
                if (td.TypeOfTask == FsTaskDefinition.TaskType.Race) current_task_distance = flight.Distance;

                if (current_task_distance > best_task_distance)
                {
                    best_task_distance = current_task_distance;
                }

            }
            // LastPilot is capped at the close time; e.g. a close of 50400 s and a last fix at
            // 52000 s give 50400.
            if (lc_info.LastPilot > task_close_time)
            {
                lc_info.LastPilot = task_close_time;
            }
            // For races the best distance always replaces the speed-section distance. For a
            // stopped task it only shrinks it: a 60000 section with best 42000 becomes 42000,
            // while a best of 61000 leaves 60000.
            if (td.TypeOfTask == FsTaskDefinition.TaskType.Race ||
                (task_state.StateOfTask == FsTaskState.TaskState.Stopped &&
                best_task_distance < lc_info.SpeedSectionDistance))
                lc_info.SpeedSectionDistance = best_task_distance;

            return lc_info;
        }
        /// <summary>
        /// Returns the value from CalculateTimeArea, with iv set to the raw integral and time_graph
        /// to the points used. Early exits return 0 with iv 0 and time_graph null, except an empty
        /// graph, which returns 0 with an empty list.
        /// </summary>
        public double GetLc(LcCalculator.LcInfo lc_info, Flight flight, FsTaskState task_state, out double iv, out List<LcCalculator.TimeDist> time_graph)
        {
            time_graph = null;
            iv = 0;
            if (lc_info == null) return 0;
            if (flight == null) return 0;
            Flight.Crossing[] crossings = flight.Crossings;
            if (crossings == null || crossings.Length == 0)
            {
                return 0;
            }

            // in_goal only says whether the task defines an ES (EsTpNo > 0); whether this flight
            // reached it is checked against the crossings below.
            bool in_goal = lc_info.Td.EsTpNo > 0;

            // Converts the 1-based SS and ES numbers to indexes; a missing SS means index 0 and a
            // missing ES means the last turnpoint.
            int start_no_sp = lc_info.Td.SsTpNo - 1;
            if (start_no_sp < 0) start_no_sp = 0;
            int goal_no_sp = lc_info.Td.EsTpNo - 1;
            if (goal_no_sp < 0) goal_no_sp = lc_info.Td.Turnpoints.Count - 1;

            // Crossings are filled in order and end at the first null, so last_crossing_idx ends
            // as the index of the last turnpoint reached. It is -1 when the first entry is null
            // and Length-1 when none is null.
            int last_crossing_idx = 0;
            for (; last_crossing_idx < crossings.Length; last_crossing_idx++)
            {
                if (crossings[last_crossing_idx] == null)
                {
                    break;
                }
            }
            last_crossing_idx--;

            /////    -- remove first part of tracklog, from tp0 to sp start

            int start_tp_idx = -1;
            int goal_idx = -1;

            // A flight that never crossed the start scores 0. Otherwise the graph begins at the
            // fix where the start crossing ends.
            if (last_crossing_idx < start_no_sp) return 0;
            start_tp_idx = crossings[start_no_sp].Tracklog_to_idx;

            /////    -- remove last part of tracklog, from closing sp to esss/es
            
            ///// esss and es
            if (in_goal && last_crossing_idx >= goal_no_sp)
            {
                // A flight that crossed ES is cut at the fix where that crossing begins.
                goal_idx = crossings[goal_no_sp].Tracklog_from_idx;
            }
            ///// end of task
            else if (task_state.StateOfTask == FsTaskState.TaskState.Stopped)
            {
                // The stop time's local time is paired with the stop announcement's UTC offset.
                // goal_idx becomes the last fix not after that instant, scanning from the end of
                // the last crossing.
                QuaraVo.Time t = new QuaraVo.Time(task_state.TaskStopTime.Local_time, task_state.TaskStopAnnouncementTime.Utc_offset);
                for (int i = crossings[last_crossing_idx].Tracklog_to_idx; i < flight.Tracklog.Points.Length; i++)
                {
                    if (flight.Tracklog.Points[i].Time.Utc_time > t.Utc_time) break;
                    goal_idx = i;
                }
            }
            ///// max time
            else
            {
                // Otherwise the flight is cut at the last fix not later than the ES turnpoint's
                // close. If no fix qualifies, goal_idx stays -1, both loops below are skipped and
                // the result is 0.
                for (int i = crossings[last_crossing_idx].Tracklog_to_idx; i < flight.Tracklog.Points.Length; i++)
                {
                    if (flight.Tracklog.Points[i].Time.Utc_time > lc_info.Td.Turnpoints[goal_no_sp].Close.Utc_time) break;
                    goal_idx = i;
                }
            }

            ///// get distance in tracklog at tracklog-point-i to goal
            double[] dist_logpoint2goal = new double[flight.Tracklog.Points.Length];
            // dist_logpoint2goal[i] receives the distance made good at fix i. The array covers the
            // whole tracklog but is filled only from start_tp_idx to goal_idx.
            int current_tp_index = start_no_sp;
            double dist2ss_to_current = lc_info.Dist_to_tps[start_no_sp];
            List<Geopoint> path = null;

            double shortest_route = 0;
            double current_dist = 0;
            for (int i = start_tp_idx; i <= goal_idx; i++)
            {
                // current_tp_index advances by at most one per fix, once the fix index passes the
                // start of the current turnpoint's crossing. It never goes past ES or the last
                // turnpoint reached.
                if (current_tp_index < goal_no_sp && current_tp_index <= last_crossing_idx && i > crossings[current_tp_index].Tracklog_from_idx)
                {
                    current_tp_index++;
                }
                //////
                if (current_tp_index == last_crossing_idx && i > crossings[last_crossing_idx].Tracklog_from_idx)
                {
                    shortest_route = lc_info.Dist_to_tps[current_tp_index] - dist2ss_to_current;
                    Turnpoint tp = lc_info.Td.Turnpoints[current_tp_index];
                    double dist_to_distance_circle_from_inside = Math.Abs(GeoUtil.Distance(flight.Tracklog.Points[i], tp.Geopoint) - tp.Radius);
                    current_dist = shortest_route + dist_to_distance_circle_from_inside;
                }
                else
                {
                    // Otherwise progress is the speed-section distance minus the shortest route
                    // from the fix through the remaining turnpoints to ES; e.g. 50000 minus 32000
                    // gives 18000.
                    shortest_route = lc_info.Td.GetShortestRoute(flight.Tracklog.Points[i], current_tp_index, goal_no_sp).Distance;
                    current_dist = lc_info.Td.SpeedSectionDistance - shortest_route;
                }

                // Negative progress, when the remaining route is longer than the speed section, is
                // clamped to 0.
                if (current_dist < 0) current_dist = 0;
                dist_logpoint2goal[i] = current_dist;
            }
            /////// get the time
            LcCalculator.TimeDist log_point;
            double last_dist = 0;

            time_graph = new List<LcCalculator.TimeDist>();

            // Only fixes that beat the best distance so far enter the graph, so Dist strictly
            // increases. The fix at goal_idx itself is excluded, and Time counts seconds from the
            // fleet's FirstStart.
            for (int i = start_tp_idx; i < goal_idx; i++)
            {
                if (dist_logpoint2goal[i] > last_dist)
                {
                    log_point = new TimeDist();
                    log_point.Dist = dist_logpoint2goal[i];
                    log_point.Time = flight.Tracklog.Points[i].Time.UtcTotalSeconds - lc_info.FirstStart;
                    log_point.Dist2es = lc_info.SpeedSectionDistance - log_point.Dist;
                    time_graph.Add(log_point);
                    last_dist = dist_logpoint2goal[i];
                }
            }

            //////
            if (time_graph.Count == 0) return 0;
            // The closing point always adds the full speed-section distance. Its time is the
            // pilot's ES time if reached, else LastPilot, moved later if needed so times never go
            // backwards.
            log_point = new TimeDist();
            log_point.Dist = lc_info.SpeedSectionDistance;
            log_point.Dist2es = 0;
            if (flight.EndOfSpeedSectionTime != null) 
            {
                log_point.Time = flight.EndOfSpeedSectionTime.UtcTotalSeconds - lc_info.FirstStart;
            }
            else
            {
                log_point.Time = lc_info.LastPilot - lc_info.FirstStart;
                if (time_graph[time_graph.Count - 1].Time > log_point.Time)
                {
                    log_point.Time = time_graph[time_graph.Count - 1].Time;
                }
            }
            time_graph.Add(log_point);

            return CalculateTimeArea(lc_info, ref iv, time_graph);
        }
        /// <summary>
        /// Linear mode sums each distance step, scaled by 1/1000, times the seconds at which it was
        /// reached, then divides by 1800 times the scaled section distance. E.g. steps of 10000 at
        /// 600 s and 10000 at 1500 s on a 20000 section give iv 21000 and 21000/36000 = 0.583.
        /// </summary>
        protected virtual double CalculateTimeArea(LcCalculator.LcInfo lc_info, ref double iv, List<LcCalculator.TimeDist> time_graph)
        {
            double glidearea = 0;
            iv = 0;

            if (_use_distance_squared_for_lc == false)
            {
                double lastdist = 0;
                for (int i = 0; i < time_graph.Count; i++)
                {
                    iv += ((time_graph[i].Dist - lastdist) / 1000) * time_graph[i].Time;
                    lastdist = time_graph[i].Dist;
                }

                // A zero integral returns 0 before any division.
                if (iv == 0) return 0;
                glidearea = iv / ((1800) * (lc_info.SpeedSectionDistance / 1000));
            }
            else
            {
                double lastdist = 0;
                double dist;
                double area;
                // Squared mode works on remaining distance: from index 1, each step adds the drop
                // in squared scaled Dist2es times that point's time. The first graph point only
                // supplies the starting remaining distance, and the total is divided by 1800 times
                // the squared scaled section.
                for (int i = 1; i < time_graph.Count; i++)
                {
                    lastdist = Math.Pow(time_graph[i - 1].Dist2es / 1000, 2);
                    dist = Math.Pow(time_graph[i].Dist2es / 1000, 2);
                    area = lastdist - dist;
                    iv += area * time_graph[i].Time;
                }

                if (iv == 0) return 0;
                glidearea = iv / ((1800) * Math.Pow(lc_info.SpeedSectionDistance / 1000, 2));
            }

            return glidearea;
        }

        /////////////////////// Helper Classes ////////////////////////

        public class TimeDist
        {
            /// <summary>
            /// Seconds since LcInfo.FirstStart.
            /// </summary>
            public double Time;
            /// <summary>
            /// Distance made good along the speed section.
            /// </summary>
            public double Dist;
            /// <summary>
            /// Speed-section distance left after Dist; 0 on the closing point.
            /// </summary>
            public double Dist2es;
        }
        public class LcInfo
        {
            /// <summary>
            /// UtcTotalSeconds of the earliest speed-section start and of the latest ES time or
            /// last fix, capped at task close.
            /// </summary>
            public long FirstStart;
            public long LastPilot;
            public double SpeedSectionDistance;
            private double[] _dist_to_tps;
            public double[] Dist_to_tps { get { return _dist_to_tps; } set { _dist_to_tps = value; } }
            private FsTaskDefinition _td;
            /// <summary>
            /// Internal, so only this assembly supplies the task definition whose turnpoints and
            /// routes GetLc reads.
            /// </summary>
            internal FsTaskDefinition Td { get { return _td; } set { _td = value; } }
            /// <summary>
            /// The time window times the section distance, e.g. 3600 s × 50000 = 180000000.
            /// </summary>
            public double Area { get { return (double)(LastPilot - FirstStart) * SpeedSectionDistance; } }
            public override string ToString()
            {
                // Semicolon-separated: first start, last pilot, their difference and the section
                // distance.
                return string.Format("{0};{1};{2};{3}", new object[] { FirstStart, LastPilot, LastPilot - FirstStart, SpeedSectionDistance });
            }
        }
        
    }
}
