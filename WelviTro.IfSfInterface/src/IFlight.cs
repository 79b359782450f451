using System;
using System.Collections.Generic;
using WelviTro.FsFsdb;
using WelviTro.QuaraVo;

namespace WelviTro.IfSfInterface
{
    /// <summary>
    /// Calculates flown distances, ascend rates and speed section distance for a pilot in a specific task
    /// </summary>
    public interface IFlight
    {
        // Calculates the distance for all turnpoints the pilot have reached
        // and also calculates the speed section distance and the refined time/distance graph
        List<TimeDist> CalculateFlownDistanceAndTimeDistanceGraph( bool calculateDistance, bool createTimeDistanceGraph, Time firstStartTime = null );
        /// <summary>
        /// Speed section distance flown by the pilot.
        /// </summary>
        double GetFlownSsDistance( );
    }

    /// <summary>
    /// One point of a pilot's time/distance graph.
    /// </summary>
    public struct TimeDist
    {
        public double Time;
        public double Dist;
        /// <summary>
        /// Distance to the end of the speed section.
        /// </summary>
        public double Dist2es;
        public Int16 Alt;
    }

}
