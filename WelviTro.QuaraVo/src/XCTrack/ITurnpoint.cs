/*
 * Defines a turnpoint as a waypoint plus a type and radius.
 */
using System;

namespace WelviTro.QuaraVo.XCTrack
{
	public interface ITurnpoint
	{
		string Type { get; set; }
		double Radius { get; set; }
		IWaypoint Waypoint { get; set; }
	}
}
