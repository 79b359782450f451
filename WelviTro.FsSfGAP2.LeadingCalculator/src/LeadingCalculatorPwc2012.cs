/*
 * Weights progress by the drop in squared remaining distance to ESS and normalises by the squared
 * section length.
 */
using System;
using System.Collections.Generic;

using WelviTro.IfSfInterface;

namespace WelviTro.FsSfGAP2.LeadingCalculator
{
	public class LeadingCalculatorPwc2012 : 
        LeadingCalculatorClassic
    {
		public LeadingCalculatorPwc2012() : base() { }

		public override int CalculateIv(double speedSectionDistance, List<TimeDist> time_graph)
		{
			double iv_non_rounded = 0d;
            LastDeltaIv = 0d;
            for (int i = 1; i < time_graph.Count; i++)
            {
                // Each step adds (previous km to ESS)² − (current km to ESS)² times the later
                // point's time; e.g. 4000 m → 3000 m gives 16 − 9 = 7.
                double dist_before_square = Math.Pow(time_graph[i - 1].Dist2es / 1000, 2);
                double dist_after_square = Math.Pow(time_graph[i].Dist2es / 1000, 2);
                double deltaIv = dist_before_square - dist_after_square;
                LastDeltaIv += deltaIv;
                iv_non_rounded += deltaIv * time_graph[i].Time;
            }
            return (int)Math.Round(iv_non_rounded, 0);
		}

        public override int CalculateMissingIv(double speedSectionDistance, List<TimeDist> time_graph)
        {
            return CalculateIv(speedSectionDistance, time_graph);
        }

        public override double CalculateLc(double speedSectionDistance, int iv)
        {
            if (iv == 0)
                return 0;
            // Dividing by km² matches the squared units of the sum.
            return iv / (1800 * Math.Pow(speedSectionDistance / 1000, 2));
        }
    }
}
