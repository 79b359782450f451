/*
 * Computes a pilot's leading value from a time and distance track. CalculateIv folds consecutive
 * track points into an integer sum of distance steps times elapsed time, and CalculateLc scales
 * that sum by the speed section length. Subclasses override these to change the formula but share
 * the file helpers. GetMissingPartOfTimeDist builds a two-point tail for the unflown remainder,
 * which CalculateMissingIv values and AppendTimeDistanceGraphToFile can add to an already written
 * graph file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

using WelviTro.IfSfInterface;

namespace WelviTro.FsSfGAP2.LeadingCalculator
{
	public class LeadingCalculatorClassic :
        ILeadingCalculator
	{
        /// <summary>
        /// Sum of the per-step distance weights from the latest CalculateIv call, without the time
        /// factor; reset at each call.
        /// </summary>
        public double LastDeltaIv { get; protected set; }
		public LeadingCalculatorClassic() { }

		/// <summary>
		/// Each step from point i-1 to i adds its distance in km times the time at point i; e.g.
		/// Dist 0, 1000, 3000 m at 0, 10, 20 s gives 1×10 + 2×20 = 50.
		/// </summary>
		virtual public int CalculateIv(double speedSectionDistance, List<TimeDist> time_graph)
		{	
            double iv_non_rounded = 0d;
            LastDeltaIv = 0d;
            for (int i = 1; i < time_graph.Count; i++)
            {
                double deltaIv = (time_graph[i].Dist - time_graph[i - 1].Dist) / 1000; // m i.o.t. km;
                LastDeltaIv += deltaIv;
                iv_non_rounded += deltaIv * time_graph[i].Time; // s
            }
            return (int)Math.Round(iv_non_rounded, 0);
		}

        virtual public int CalculateMissingIv(double speedSectionDistance, List<TimeDist> time_graph)
        {
            return CalculateIv(speedSectionDistance, time_graph);
        }

        /// <summary>
        /// E.g. iv 9000 over 5000 m gives 9000/(1800×5) = 1; the zero check returns 0 even for zero
        /// distance.
        /// </summary>
        virtual public double CalculateLc(double speedSectionDistance, int iv)
        {
            if (iv == 0)
                return 0;
            return iv / (1800 * (speedSectionDistance / 1000));
        }

		public void WriteTimeDistanceGraphToFile(
			List<TimeDist> timeDistanceGraph,
			string filePath)
		{
			if (timeDistanceGraph == null ||
				timeDistanceGraph.Count == 0)
				return;

            StringBuilder sb = new StringBuilder();
            sb.Append("time [s];distance [km];distance2ess [km];baro alt;comment\r\n");

            // Rows before the last write four fields; only the last gets the comment, ESS unless
            // distance to ESS remains.
            for (int i=0; i < timeDistanceGraph.Count - 1; i++)
                sb.AppendFormat("{0};{1};{2};{3}\r\n",
                    timeDistanceGraph[i].Time,
                    timeDistanceGraph[i].Dist / 1000,
                    timeDistanceGraph[i].Dist2es / 1000,
                    timeDistanceGraph[i].Alt);
            TimeDist td = timeDistanceGraph[timeDistanceGraph.Count - 1];
            string comment = "ESS";
            if (td.Dist2es > 0)
                comment = "landed before ESS";
            sb.AppendFormat("{0};{1};{2};{3};{4}\r\n",
                td.Time,
                td.Dist / 1000,
                td.Dist2es / 1000,
                td.Alt,
                comment);

            // Brackets become underscores and .timegraph.csv is appended; the append method must
            // build the same name.
            File.WriteAllText(filePath.Replace('[', '_').Replace(']', '_') + ".timegraph.csv", sb.ToString());
        }

        public void AppendTimeDistanceGraphToFile(
			List<TimeDist> timeDistanceGraph,
			string filePath)
		{
			if (timeDistanceGraph == null ||
				timeDistanceGraph.Count == 0)
				return;
            // Extends only an existing graph file, so the write method has to run first.
            if (!File.Exists(filePath.Replace('[', '_').Replace(']', '_') + ".timegraph.csv"))
                return;

            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < timeDistanceGraph.Count; i++)
                sb.AppendFormat("{0};{1};{2};{3};missing part\r\n",
                    timeDistanceGraph[i].Time,
                    timeDistanceGraph[i].Dist / 1000,
                    timeDistanceGraph[i].Dist2es / 1000,
                    timeDistanceGraph[i].Alt);
            File.AppendAllText(filePath.Replace('[', '_').Replace(']', '_') + ".timegraph.csv", sb.ToString());
        }

		public void WriteLeadingInfo(long firstStart, long lastPilot, double speedSectionDistance,
			string tracklog_folder_path)
		{
			string info_file_path = tracklog_folder_path + @"//lc_info.txt";

            StringBuilder sb = new StringBuilder();
            sb.Append("first start [s];last pilot @ess [s];duration [s];ss distance [km]\r\n");
            sb.Append(string.Format(
                "{0};{1};{2};{3}\r\n",
                firstStart, lastPilot, lastPilot - firstStart, 
                Math.Round(speedSectionDistance)));

            File.WriteAllText(info_file_path, sb.ToString());
		}

        /// <summary>
        /// Generates two TimeDists just as place holders.
        /// Between both the Missing Iv value wiil be calcualted
        /// </summary>
        public List<TimeDist> GetMissingPartOfTimeDist(
            double flown_ss_distance,
            double ss_distance,
            QuaraVo.Time startTime, 
            QuaraVo.Time finishedTaskTime, 
            QuaraVo.Time last_finish_time)
        {
            List<TimeDist> returnVal = new List<TimeDist>();
            // Both points share one time, the later finish minus startTime; e.g. start 1000 s,
            // finishes 4000 s and 4600 s give 3600 s.
            double missing_time = Math.Max(finishedTaskTime.UtcTotalSeconds, 
                last_finish_time.UtcTotalSeconds) - startTime.UtcTotalSeconds;

            // The pair spans flown_ss_distance to the full distance, so a CalculateIv-style sum
            // charges the whole remainder at that time.
            TimeDist firstMissing = new TimeDist
            {
                Dist = flown_ss_distance,
                Dist2es = (ss_distance - flown_ss_distance),
                Time = missing_time,
                Alt = 0
            };
            TimeDist lastMissing = new TimeDist
            {
                Dist = ss_distance,
                Dist2es = 0,
                Time = missing_time,
                Alt = 0
            };

            returnVal.Add(firstMissing);
            returnVal.Add(lastMissing);
            
            return returnVal;
        }
    }
}
