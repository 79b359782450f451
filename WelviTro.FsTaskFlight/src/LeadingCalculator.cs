/*
 * Computes a pilot's leading coefficient from a time/distance graph along the speed section.
 * CalculateIv picks one of four summations by the configured calculation mode. Each summation adds
 * up distance progress multiplied by the time it was reached, and all but the PWCA2019
 * missing-part sum also store the sum without the time factor in LastDeltaIv. CalculateLc then
 * scales that integer by the speed section distance. For PWCA2023 a weight table is filled lazily,
 * and only CalculateIv fills it. GetMissingPartOfTimeDist builds a two-point graph for the unflown
 * part, and the Write/Append methods dump graphs and task figures to semicolon-separated text
 * files.
 */
using System;
using WelviTro.IfSfInterface;
using System.Collections.Generic;
using WelviTro.FsFsdb;
using System.IO;
using System.Text;
using System.Linq;
using WelviTro.QuaraVo;
using WelviTro.FsGeo;

namespace WelviTro.FsTaskFlight
{
	/// <summary>
	/// Holds one tracklog step (from and to indices and points), the crossing time and point, and
	/// whether the step enters or exits.
	/// </summary>
	public class Crossing
	{
		private int _tracklog_from_idx;
		public int Tracklog_from_idx {
			get { return _tracklog_from_idx; }
            set { _tracklog_from_idx = value; }
		}

        private int _tracklog_to_idx;
        public int Tracklog_to_idx
        {
            get { return _tracklog_to_idx; }
            set { _tracklog_to_idx = value; }
        }

        private QuaraVo.Time _time;
        public Time Time
        {
            get { return _time; }
            set { _time = value; }
        }

        private FsGeo.Geopoint _from;
        public FsGeo.Geopoint From
        {
            get { return _from; }
            set { _from = value; }
        }

        private FsGeo.Geopoint _to;
        public FsGeo.Geopoint To
        {
            get { return _to; }
            set { _to = value; }
        }

        private FsGeo.Geopoint _crossing_point;
        public FsGeo.Geopoint CrossingPoint
        {
            get { return _crossing_point; }
            set { _crossing_point = value; }
        }

        private bool _is_enter_crossing;
        public bool IsEnterCrossing
        {
            get { return _is_enter_crossing; }
            set { _is_enter_crossing = value; }
        }

        public override string ToString()
        {
            string enter_exit = "exit";
            if (IsEnterCrossing)
                enter_exit = "enter";
            // Both endpoint times are shifted by the crossing time's UTC offset in hours, so all
            // three times print in the same local offset.
            Time from_time = new Time(From.Time.Utc_time.AddHours(Time.Utc_offset));
            Time to_time = new Time(To.Time.Utc_time.AddHours(Time.Utc_offset));
            // Placeholders are out of order: crossing time, then from and to indices, then
            // enter/exit, then the from and to times.
            return String.Format("{0}: point {1} -> {3} ({5}, {2} -> {4})",
                Time.ToTimeString(), Tracklog_from_idx, from_time.ToTimeString(), Tracklog_to_idx, to_time.ToTimeString(), enter_exit);
        }
	}
    public class LeadingCalculator : WelviTro.IfSfInterface.ILeadingCalculator
    {
		public LeadingCalculator(ScoreFormulaParameter.LC_calculation lc_calculation)
		{
			_lc_calculation = lc_calculation;
		}

        /// <summary>
        /// A precision of 4 gives a weight table of 10^4 = 10000 entries.
        /// </summary>
        private static int LC_WEIGHT_MATRIX_PRECISION = 4;

        /// <summary>
        /// The weighted distance (km) summed by the last CalculateIv, without the time factor.
        /// </summary>
        public double LastDeltaIv { get; private set; }

		public virtual int CalculateIv(double speedSectionDistance, List<TimeDist> time_graph)
		{
			switch (_lc_calculation)
			{
				case ScoreFormulaParameter.LC_calculation.Legacy: return CalculateIv_Original(time_graph);
				case ScoreFormulaParameter.LC_calculation.DistanceSquared: return CalculateIv_DistanceSquared(time_graph);
				case ScoreFormulaParameter.LC_calculation.PWCA2019: return CalculateIv_PWCA2019(speedSectionDistance, time_graph);
                case ScoreFormulaParameter.LC_calculation.PWCA2023:
                    // Filled once per instance. Entry i holds Weight(i / 10000), so entry 2500 is
                    // the weight at 25% of the section left to fly.
                    if (_weight_list.Count == 0)
                    {
                        // initialize weight list
                        int entries = (int)Math.Pow(10, LC_WEIGHT_MATRIX_PRECISION);
                        for (int i = 0; i < entries; i++)
                        {
                            double percentage = (double)i / entries;
                            _weight_list.Add(Weight(percentage));
                        }
                    }
                    return CalculateIv_PWCA2023(speedSectionDistance, time_graph);
				default: return CalculateIv_Original(time_graph);
			}
		}

		/// <summary>
		/// Matches CalculateIv except for PWCA2019, which uses only the falling weight and leaves
		/// LastDeltaIv unchanged. PWCA2023 here assumes CalculateIv has already filled the weight
		/// table.
		/// </summary>
		public virtual int CalculateMissingIv(double speedSectionDistance, List<TimeDist> time_graph)
		{
			switch (_lc_calculation)
			{
				case ScoreFormulaParameter.LC_calculation.Legacy: return CalculateIv_Original(time_graph);
                case ScoreFormulaParameter.LC_calculation.DistanceSquared: return CalculateIv_DistanceSquared(time_graph);
				case ScoreFormulaParameter.LC_calculation.PWCA2019: return CalculateMissingIv_PWCA2019(speedSectionDistance, time_graph);
                case ScoreFormulaParameter.LC_calculation.PWCA2023: return CalculateIv_PWCA2023(speedSectionDistance, time_graph);
				default: return CalculateIv_Original(time_graph);
			}
		}

		public virtual double CalculateLc(double speedSectionDistance, int iv)
		{
			switch (_lc_calculation)
			{
				case ScoreFormulaParameter.LC_calculation.Legacy: return CalculateLc_Original(speedSectionDistance, iv);
                case ScoreFormulaParameter.LC_calculation.DistanceSquared: return CalculateLc_DistanceSquared(speedSectionDistance, iv);
                case ScoreFormulaParameter.LC_calculation.PWCA2019: return CalculateLc_PWCA2019(speedSectionDistance, iv);
                case ScoreFormulaParameter.LC_calculation.PWCA2023: return CalculateLc_PWCA2023(speedSectionDistance, iv);
				default: return CalculateLc_Original(speedSectionDistance, iv);
			}
		}

		/// <summary>
		/// Each distance gain in km is multiplied by the time of the later point. Example: (0 s, 0
		/// m), (100 s, 2000 m), (300 s, 5000 m) gives 2·100 + 3·300 = 1100, with LastDeltaIv = 5.
		/// The result is truncated to int.
		/// </summary>
		protected int CalculateIv_Original(List<TimeDist> time_graph)
		{
			double iv = 0;
			LastDeltaIv = 0;

            for (int idx = 1; idx < time_graph.Count; idx++)
			{
				LastDeltaIv += (time_graph[idx].Dist - time_graph[idx - 1].Dist) / 1000;
				iv += (time_graph[idx].Dist - time_graph[idx - 1].Dist) / 1000 * time_graph[idx].Time;
			}
            return (int)iv;
		}

		protected double CalculateLc_Original(double speedSectionDistance, int iv)
		{
			if (iv == 0)
				return 0;
			// Example: iv 1100 over a 5000 m section gives 1100 / (1800·5) ≈ 0.122. The double
			// divisor makes this a floating-point division.
			return iv / (1800 * (speedSectionDistance / 1000));
		}

		protected int CalculateIv_DistanceSquared(List<TimeDist> time_graph)
		{
			double iv = 0;
			LastDeltaIv = 0;

			for (int idx = 1; idx < time_graph.Count; idx++)
			{
				// Squares of the remaining distance in km. Going from 4 km to 3 km left adds 16 −
				// 9 = 7, and moving away from ESS adds a negative amount.
				double a2 = Math.Pow((time_graph[idx - 1].Dist2es / 1000), 2);
				double b2 = Math.Pow((time_graph[idx].Dist2es / 1000), 2);
				double d = a2 - b2;
				LastDeltaIv += d;

				iv += d * time_graph[idx].Time;
			}
            return (int)iv;
		}

		protected double CalculateLc_DistanceSquared(double speedSectionDistance, int iv)
		{
			if (iv == 0)
				return 0;
            // The squared section length in km matches the squared distances summed in the iv.
            return iv / (1800 * Math.Pow((speedSectionDistance / 1000), 2));
		}

        protected int CalculateIv_PWCA2019(double speedSectionDistance, List<TimeDist> time_graph)
        {
            double iv = 0;
            LastDeltaIv = 0;

            for (int idx = 1; idx < time_graph.Count; idx++)
            {
                // The weight uses the fraction of the section still left at the later point of
                // each step.
                double w = Weight((time_graph[idx].Dist2es / speedSectionDistance));
                LastDeltaIv += w * (time_graph[idx].Dist - time_graph[idx - 1].Dist) / 1000;
                iv += w * (time_graph[idx].Dist - time_graph[idx - 1].Dist) * time_graph[idx].Time / 1000;
            }
            return (int)iv;
        }

        protected int CalculateMissingIv_PWCA2019(double speedSectionDistance, List<TimeDist> time_graph)
        {
            double iv = 0;

            for (int idx = 1; idx < time_graph.Count; idx++)
            {
                // Uses the earlier point's remaining fraction and only the falling factor.
                double w = WeightFalling(time_graph[idx - 1].Dist2es / speedSectionDistance);
                iv += w * (time_graph[idx].Dist - time_graph[idx - 1].Dist) * time_graph[idx].Time / 1000;
            }
            return (int)iv;
        }

        protected double CalculateLc_PWCA2019(double speedSectionDistance, int iv)
        {
            if (iv == 0)
                return 0;
            return iv / (1800 * (speedSectionDistance / 1000));
        }

        private double WeightRaising(double left_to_do)
        {
            // At left_to_do = 1 the inner power is 10^0 = 1, so the weight is 0. At 0 it is about
            // (1 − 10^-9)^5 ≈ 1. Progress near the start therefore counts for almost nothing.
            return Math.Pow(1 - Math.Pow(10, 9 * left_to_do - 9), 5);
        }

        private double WeightFalling(double left_to_do)
        {
            // At left_to_do = 0 this is (1 − 1)^2 = 0. At 1 it is (1 − 0.001)^2 ≈ 0.998, so
            // progress right at ESS is weighted towards zero.
            return Math.Pow(1 - Math.Pow(10, -3 * left_to_do), 2);
        }

        private double Weight(double left_to_do)
        {
            // The product is zero at both ends of the section and near 1 in between.
            return WeightRaising(left_to_do) * WeightFalling(left_to_do);
        }

        /// <summary>
        /// Progress is counted in table cells. Each step sums the weights of the cells crossed
        /// since the lowest cell reached so far. Moving back towards the start earns nothing until
        /// that cell is passed again. Reads time_graph[0], so an empty graph throws.
        /// </summary>
        private int CalculateIv_PWCA2023(double speedSectionDistance, List<TimeDist> time_graph)
        {
            double iv = 0;
            LastDeltaIv = 0;
            int dim = LC_WEIGHT_MATRIX_PRECISION;
            int matrix_size = _weight_list.Count;
            // Width of one table cell in km. A 10000 m section gives 10 / 10000 = 0.001 km.
            double dist_interval = speedSectionDistance / 1000 / matrix_size;

            double percentage = Math.Round(time_graph[0].Dist2es / speedSectionDistance, dim);
            // The clamp maps a start at 100% or beyond (index 10000) to the last entry, 9999.
            // new_idx is not clamped because only smaller indices are used.
            int old_idx = Math.Min(_weight_list.Count-1, (int)(percentage * matrix_size));

            for (int idx = 1; idx < time_graph.Count; idx++)
            {
                percentage = Math.Round(time_graph[idx].Dist2es / speedSectionDistance, dim);
                int new_idx = (int)(percentage * matrix_size);

                if (new_idx < old_idx)
                {
                    // Example: going from 50% to 49.9% left moves the index from 5000 to 4990.
                    // That sums entries 5000 down to 4991, ten cells of 0.001 km each.
                    double w = WeightIntegral(old_idx, new_idx);
                    LastDeltaIv += w * dist_interval;
                    iv += w * time_graph[idx].Time * dist_interval;
                    old_idx = new_idx;
                }
            }
            // Rounded to the nearest integer, unlike the other modes, which truncate.
            return (int)Math.Round(iv, 0);
        }
        private double CalculateLc_PWCA2023(double speedSectionDistance, int iv)
        {
            return CalculateLc_PWCA2019(speedSectionDistance, iv);
        }

        /// <summary>
        /// Sums entries from start down to end + 1: start is included and end is excluded. start
        /// must be below the table size.
        /// </summary>
        private double WeightIntegral(int start, int end)
        {
            double sum = 0;

            for (int i = start; i > end; i--)
            {
                sum += _weight_list[i];
            }
            return sum;
        }

        private List<double> _weight_list = new List<double>();

        private FsFsdb.ScoreFormulaParameter.LC_calculation _lc_calculation;

		/// <summary>
		/// Distances are written in km. All rows but the last leave the comment column out, and the
		/// last row names whether the track reached ESS.
		/// </summary>
		public void WriteTimeDistanceGraphToFile(List<TimeDist> timeDistanceGraph, string filePath)
		{
			if(timeDistanceGraph != null && timeDistanceGraph.Count > 0)
			{
				StringBuilder lead_coeff_out = new StringBuilder();
                lead_coeff_out.Append("time [s];distance [km];distance2ess [km];baro alt;comment\r\n");

				for (int i = 0; i < timeDistanceGraph.Count - 1; i++)
				{
					lead_coeff_out.AppendFormat("{0};{1};{2};{3}\r\n",
						timeDistanceGraph[i].Time, timeDistanceGraph[i].Dist / 1000, timeDistanceGraph[i].Dist2es / 1000, timeDistanceGraph[i].Alt);
				}

				TimeDist e = timeDistanceGraph.Last();
                string no_name = "ESS";
				// A positive distance to ESS at the final point means the graph ended short of
				// ESS.
				if (e.Dist2es > 0)
                    no_name = "landed before ESS";
				lead_coeff_out.AppendFormat("{0};{1};{2};{3};{4}\r\n",
					e.Time, e.Dist / 1000, e.Dist2es / 1000, e.Alt, no_name);

				// Square brackets in the path become underscores before the suffix is added.
				// AppendTimeDistanceGraphToFile relies on the same name.
				File.WriteAllText(filePath.Replace('[', '_').Replace(']', '_') + ".timegraph.csv", lead_coeff_out.ToString());
			}
		}

        public void AppendTimeDistanceGraphToFile(List<TimeDist> timeDistanceGraph, string filePath)
        {
            // Appends only when the file written by WriteTimeDistanceGraphToFile already exists,
            // so that call must come first.
            if (timeDistanceGraph != null && timeDistanceGraph.Count > 0 && File.Exists(filePath.Replace('[', '_').Replace(']', '_') + ".timegraph.csv"))
            {
                StringBuilder lead_coeff_out = new StringBuilder();

                for (int i = 0; i < timeDistanceGraph.Count; i++)
                {
                    lead_coeff_out.AppendFormat("{0};{1};{2};{3};missing part\r\n",
                        timeDistanceGraph[i].Time, timeDistanceGraph[i].Dist / 1000, timeDistanceGraph[i].Dist2es / 1000, timeDistanceGraph[i].Alt);
                }

                File.AppendAllText(filePath.Replace('[', '_').Replace(']', '_') + ".timegraph.csv", lead_coeff_out.ToString());
            }
        }

		public void WriteLeadingInfo(long firstStart, long lastPilot, double speedSectionDistance, string tracklog_folder_path)
		{
            // Overwrites any earlier info file in the folder.
            string file_name = tracklog_folder_path + "//lc_info.txt";
            StringBuilder output = new StringBuilder();

            output.Append("first start [s];last pilot @ess [s];duration [s];ss distance [km]\r\n");
            output.Append(String.Format("{0};{1};{2};{3}\r\n", firstStart, lastPilot, lastPilot - firstStart, Math.Round(speedSectionDistance)));

            File.WriteAllText(file_name, output.ToString());
		}

		public List<TimeDist> GetMissingPartOfTimeDist(double flown_ss_distance, double ss_distance,
							Time startTime, Time finishedTaskTime, Time last_finish_time)
		{
			List<TimeDist> missing_part_of_time_dist = new List<TimeDist>();
			// Seconds from the start to the later of the two finish times. Both points share this
			// time, so the whole unflown distance is credited at that moment.
			double time = Math.Max(finishedTaskTime.UtcTotalSeconds, last_finish_time.UtcTotalSeconds) - startTime.UtcTotalSeconds;

			// With 60000 m flown of 80000 m and a time of 7200 s, the original sum adds 20 km ·
			// 7200 = 144000.
			TimeDist td1 = new TimeDist()
            {
				Dist = flown_ss_distance,
				Dist2es = ss_distance - flown_ss_distance,
				Time = time,
				Alt = 0
			};
			TimeDist td2 = new TimeDist()
			{
				Dist = ss_distance,
				Dist2es = 0,
				Time = time,
				Alt = 0
			};
			missing_part_of_time_dist.Add(td1);
			missing_part_of_time_dist.Add(td2);
			return missing_part_of_time_dist;
		}
    }
}
