/*
 * Defines the Sss section of a task: type, direction and a list of time gates.
 */
using System;
using System.Collections.Generic;

namespace WelviTro.QuaraVo.XCTrack
{
	public interface ISss
	{
		string Type { get; set; }
		string Direction { get; set; }
		IList<DateTime> TimeGates { get; set; }
	}
}
