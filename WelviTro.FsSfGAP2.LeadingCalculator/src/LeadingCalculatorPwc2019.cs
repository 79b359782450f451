/*
 * Weights each covered distance step by a factor of the remaining fraction of the speed section,
 * so progress near start and end counts little.
 */
using System;
using System.Collections.Generic;

using WelviTro.IfSfInterface;

namespace WelviTro.FsSfGAP2.LeadingCalculator
{
    public class LeadingCalculatorPwc2019 :
        LeadingCalculatorClassic
    {
        public LeadingCalculatorPwc2019()
            : base() { }

        public override int CalculateIv(double speedSectionDistance, List<TimeDist> time_graph)
        {
            double iv_non_rounded = 0d;
            LastDeltaIv = 0d;
            for (int i = 1; i < time_graph.Count; i++)
            {
                // Fraction is the later point's Dist2es over section length; WeightRaising is 0 at
                // fraction 1 and near 1 at 0, WeightFalling is 0 at 0 and about 0.998 at 1, so
                // their product vanishes at both ends.
                double weight = Weight(time_graph[i].Dist2es / speedSectionDistance);
                double deltaIv = weight * (time_graph[i].Dist - time_graph[i - 1].Dist) / 1000;
                LastDeltaIv += deltaIv;
                iv_non_rounded += deltaIv * time_graph[i].Time;
            }
            return (int)Math.Round(iv_non_rounded, 0);
        }

        public override int CalculateMissingIv(double speedSectionDistance, List<TimeDist> time_graph)
        {
            double iv_non_rounded = 0d;
            for (int i = 1; i < time_graph.Count; i++)
            {
                // The missing part uses only the falling factor, taken at the earlier point, and
                // leaves LastDeltaIv unchanged.
                double weight_falling = WeightFalling(time_graph[i - 1].Dist2es / speedSectionDistance);
                iv_non_rounded += weight_falling * (time_graph[i].Dist - time_graph[i - 1].Dist) * time_graph[i].Time / 1000;
            }
            return (int)Math.Round(iv_non_rounded, 0);
        }

        private double WeightRaising(double left_to_do)
        {
            return Math.Pow(1 - Math.Pow(10, 9 * left_to_do - 9), 5);
        }

        private double WeightFalling(double left_to_do)
        {
            return Math.Pow(1 - Math.Pow(10, -3 * left_to_do), 2);
        }

        protected double Weight(double left_to_do)
        {
            return WeightRaising(left_to_do) * WeightFalling(left_to_do);
        }
    }
}
