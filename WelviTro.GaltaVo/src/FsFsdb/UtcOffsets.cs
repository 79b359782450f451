/*
 * Keeps one ascending table of time zone offsets in hours, half and three-quarter hours included.
 * A value can be checked against the table with a 1e-9 tolerance, or snapped to the closest entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelviTro.FsFsdb
{
    /// <summary>
    /// The UTC offsets (hours) that time zones use.
    /// </summary>
    internal static class UtcOffsets
    {
        private static readonly double[] _offsets = {
            -12, -11, -10, -9.5, -9, -8, -7, -6, -5, -4, -3.5, -3, -2.5, -2, -1, 0,
            1, 2, 3, 3.5, 4, 4.5, 5, 5.5, 5.75, 6, 6.5, 7, 8, 8.75, 9, 9.5, 10, 10.5, 11, 12, 12.75, 13, 14 };

        public static IEnumerable<double> ValidOffsets
        {
            get { return _offsets; }
        }

        public static bool IsValid(double hours)
        {
            return _offsets.Any(o => Math.Abs(o - hours) < 1e-9);
        }

        public static double SnapToNearest(double hours)
        {
            // Ties keep table order: 3.25 gives 3.
            return _offsets.OrderBy(o => Math.Abs(o - hours)).First();
        }
    }
}
