/*
 * Defines the time window during which takeoff is open.
 */
using System;

namespace WelviTro.QuaraVo.XCTrack
{
	public interface ITakeoff
	{
		DateTime TimeOpen { get; set; }
		DateTime TimeClose { get; set; }
	}
}
