using System;
using System.Collections.Generic;
using WelviTro.FsFsdb;
using WelviTro.FsGeo;
using WelviTro.FsTaskFlight;
using WelviTro.IfSfInterface;
using WelviTro.QuaraVo;

namespace WelviTro.FsSfGAP2
{
    /// <summary>
    /// Creates the flights of the tracklog evaluation engine with the evaluation options of the
    /// scoring formula.
    /// </summary>
    public class GapFlightFactory : IFlightFactory
    {
        private readonly bool _use_filter;
        private readonly bool _do_not_check_first_tp;
        private readonly ScoreFormulaParameter _sfp;

        public GapFlightFactory(bool use_filter, bool do_not_check_first_tp, ScoreFormulaParameter sfp)
        {
            _use_filter = use_filter;
            _do_not_check_first_tp = do_not_check_first_tp;
            _sfp = sfp;
        }

        public IFlight GetFlight(FsTaskDefinition task_def, FsTaskState task_state, ITracklog tracklog)
        {
            ScoreFormulaParameter sfp = _sfp ?? new ScoreFormulaParameter(task_def.GetScoreParameters());
            Flight flight = new Flight(task_def, task_state, (Tracklog)tracklog, _use_filter, _do_not_check_first_tp,
                (double)sfp.Turnpoint_radius_tolerance, sfp.Jump_the_gun_max, sfp.Use_semi_circle_control_zone_for_goal_line);
            return new GapFlight(task_def, flight);
        }
    }

    /// <summary>
    /// A pilot's flight with its progress along the speed section over time.
    /// </summary>
    public class GapFlight : IFlight
    {
        private readonly FsTaskDefinition _td;
        private double _flown_ss_distance;

        public GapFlight(FsTaskDefinition td, Flight flight)
        {
            _td = td;
            Flight = flight;
        }

        public Flight Flight { get; private set; }

        /// <summary>
        /// The speed section distance reached at each tracklog point from the start of the speed
        /// section on, where it grows: Time in seconds after firstStartTime, Dist from the start,
        /// Dist2es to the end of the speed section. It ends at ESS when the pilot reached it.
        /// </summary>
        public List<TimeDist> CalculateFlownDistanceAndTimeDistanceGraph(bool calculateDistance, bool createTimeDistanceGraph, Time firstStartTime = null)
        {
            List<TimeDist> graph = new List<TimeDist>();
            _flown_ss_distance = 0;
            Flight.Crossing[] crossings = Flight.Crossings;
            int ss_idx = Math.Max(0, _td.SsTpNo - 1);
            int es_idx = _td.EsTpNo - 1;
            if (crossings == null || es_idx < ss_idx || es_idx >= crossings.Length || crossings[ss_idx] == null)
            {
                return graph;
            }
            double ssd = _td.SpeedSectionDistance;
            long t0 = firstStartTime != null ? firstStartTime.UtcTotalSeconds : crossings[ss_idx].Time.UtcTotalSeconds;
            Geopoint[] points = Flight.Tracklog.Points;
            int end_idx = crossings[es_idx] != null ? crossings[es_idx].Tracklog_from_idx : points.Length - 1;
            graph.Add(new TimeDist { Time = crossings[ss_idx].Time.UtcTotalSeconds - t0, Dist = 0, Dist2es = ssd });
            int next_tp = ss_idx + 1;
            for (int i = crossings[ss_idx].Tracklog_to_idx; i <= end_idx && next_tp <= es_idx; i++)
            {
                while (next_tp < es_idx && crossings[next_tp] != null && crossings[next_tp].Tracklog_to_idx <= i)
                {
                    next_tp++;
                }
                double dist = ssd - _td.GetShortestRoute(points[i], next_tp, es_idx).Distance;
                if (dist > _flown_ss_distance)
                {
                    _flown_ss_distance = dist;
                    if (createTimeDistanceGraph)
                    {
                        graph.Add(new TimeDist { Time = points[i].Time.UtcTotalSeconds - t0, Dist = dist, Dist2es = ssd - dist, Alt = points[i].GpsAltitude });
                    }
                }
            }
            if (crossings[es_idx] != null)
            {
                _flown_ss_distance = ssd;
                graph.Add(new TimeDist { Time = crossings[es_idx].Time.UtcTotalSeconds - t0, Dist = ssd, Dist2es = 0 });
            }
            return graph;
        }

        public double GetFlownSsDistance()
        {
            return _flown_ss_distance;
        }
    }
}
