/*
 * Carries one request from the background job to the UI thread; fields a request does not use stay
 * empty strings rather than null.
 */
using System;

namespace WelviTro.QuaraVo.Progress
{
	public class ProgressStatus
	{
		public int Percentage { get; set; }

		public ProgressCommand Command { get; set; }

		public string ProgressText { get; set; } = "";

		public string Message { get; set; } = "";

		public string FilePath { get; set; } = "";

		public string MessageBoxTitle { get; set; } = "";
	}
}
