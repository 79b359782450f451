/*
 * Replaces the per-step weight with a table of cumulative weights on a grid of 10^4 steps over the
 * remaining fraction, so each step's value is a difference of two entries times the step length.
 * The constructor builds the table once; the missing part reuses the same sum.
 */
using System;
using System.Collections.Generic;

using WelviTro.IfSfInterface;

namespace WelviTro.FsSfGAP2.LeadingCalculator
{
    public class LeadingCalculatorPwc2023 :
        LeadingCalculatorPwc2019
    {
        private static int LC_WEIGHT_MATRIX_PRECISION = 4;

        private List<double> _weight_list = new List<double>();

        public LeadingCalculatorPwc2023()
            : base()
        {
            CreateWeightList();
        }

        public override int CalculateIv(double speedSectionDistance,
            List<TimeDist> time_graph)
        {
            double iv_non_rounded = 0d;
            LastDeltaIv = 0d;

            int speedSectionDistanceInMeter_Precision = LC_WEIGHT_MATRIX_PRECISION;
            int weights_count = _weight_list.Count;
            double frac_0_001 = speedSectionDistance/1000/weights_count;

            double dist2es_frac = Math.Round(time_graph[0].Dist2es / speedSectionDistance, speedSectionDistanceInMeter_Precision);
            // Min keeps a start at fraction 1, index 10001, inside the table.
            int i_prev = Math.Min(_weight_list.Count - 1, (int)(dist2es_frac * weights_count));

            for (int i = 1; i < time_graph.Count; i++)
            {
                //remaining part of the speed section in 0.01% of total speedsection distance
                dist2es_frac = Math.Round(time_graph[i].Dist2es / speedSectionDistance, speedSectionDistanceInMeter_Precision);
                int i_recent = (int)(dist2es_frac * weights_count);

                // Only a drop in index counts, so moving away from ESS adds nothing and regained
                // distance is not counted twice; e.g. 5000 → 4990 adds ten grid weights times km
                // per step.
                if (i_recent < i_prev)
                {
                    double deltaIv_correction = (_weight_list[i_recent] - _weight_list[i_prev]) * frac_0_001;
                    LastDeltaIv += deltaIv_correction;
                    iv_non_rounded += deltaIv_correction * time_graph[i].Time; // in s
                    i_prev = i_recent;
                }
            }
            return (int)Math.Round(iv_non_rounded, 0);
        }


        private void CreateWeightList()
        {
            if (_weight_list.Count == 0)
            {
                // Sums Weight(i/p) from fraction 1 down, drops the last sum and reverses, leaving
                // p+1 entries where entry j sums Weight over fractions above j/p; entry p is 0.
                int p = (int)Math.Pow(10, LC_WEIGHT_MATRIX_PRECISION);
                _weight_list.Add(0);
                for (int i = p; i >= 0; i--)
                {
                    double frac = (double)(i)/(double)(p);
                    _weight_list.Add(_weight_list[p - i] + Weight(frac));
                }
                _weight_list.RemoveAt(_weight_list.Count - 1);
                _weight_list.Reverse();
            }
        }

        public override int CalculateMissingIv(double speedSectionDistance,
            List<TimeDist> time_graph)
        {
            return CalculateIv(speedSectionDistance, time_graph);
        }
    }
}
