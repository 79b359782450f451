/*
 * Declares the leading calculations over a pilot's time-distance graph. CalculateIv and
 * CalculateMissingIv turn a speed section distance and a TimeDist list into an integer, and
 * CalculateLc turns that integer back into a double. The write and append methods store a graph at
 * a tracklog path, and WriteLeadingInfo stores the leading info in a folder.
 */
using System.Collections.Generic;
using WelviTro.QuaraVo;

namespace WelviTro.IfSfInterface
{
	/// <summary>
	/// Summary description for ILeadingCalculator.
	/// </summary>
	public interface ILeadingCalculator
	{
        int CalculateIv( double speedSectionDistance, List<TimeDist> timeDistanceGraph );
        int CalculateMissingIv( double speedSectionDistance, List<TimeDist> timeDistanceGraph );
        double CalculateLc( double speedSectionDistance, int iv );
        void WriteTimeDistanceGraphToFile( List<TimeDist> timeDistanceGraph, string tracklog_file_path );
        void AppendTimeDistanceGraphToFile( List<TimeDist> timeDistanceGraph, string tracklog_file_path );
        void WriteLeadingInfo( long firstStart, long lastPilot, double speedSectionDistance, string tracklog_folder_path );
        List<TimeDist> GetMissingPartOfTimeDist( double realDistance, double task_distance, Time startTime, Time finishedTaskTime, Time last_finish_time );
        double LastDeltaIv { get; }
	}
}
