/*
 * Defines a whole task: type, version, earth model, a list of turnpoints, and the takeoff, Sss and
 * goal sections.
 */
using System;
using System.Collections.Generic;

namespace WelviTro.QuaraVo.XCTrack
{
	public interface ITask
	{
		string Type { get; set; }
		int Version { get; set; }
		string EarthModel { get; set; }
		IList<ITurnpoint> Turnpoints { get; set; }
		ITakeoff Takeoff { get; set; }
		ISss Sss { get; set; }
		IGoal Goal { get; set; }
	}
}
