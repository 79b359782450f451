/*
 * Lists the requests a background job can send to the UI thread.
 */
using System;

namespace WelviTro.QuaraVo.Progress
{
	public enum ProgressCommand
	{
		UpdateProgress,
		SwitchToMarquee,
		AskForFileName,
		AskForOverwrite,
		ShowErrorMessageBox,
	}
}
