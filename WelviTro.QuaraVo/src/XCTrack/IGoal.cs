/*
 * Defines the goal section of a task: type, deadline and finish altitude.
 */
using System;

namespace WelviTro.QuaraVo.XCTrack
{
	public interface IGoal
	{
		string Type { get; set; }
		DateTime Deadline { get; set; }
		int FinishAltitude { get; set; }
	}
}
