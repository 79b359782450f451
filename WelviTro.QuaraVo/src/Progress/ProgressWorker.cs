/*
 * Runs a caller-supplied job on a BackgroundWorker while a modal progress form is shown, and lets
 * that job update the bar or ask the user questions. Job-side methods wrap each request in a
 * ProgressStatus and send it through ReportProgress, which raises Worker_ProgressChanged on the
 * thread that started the worker. The dialog requests then block the job on _fileDialogWait until
 * the UI side stores the answer in a field and sets the event. RunAsync returns only after the
 * form has closed and the job has finished.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace WelviTro.QuaraVo.Progress
{
	public class ProgressWorker : IDisposable
	{
		private readonly BackgroundWorker _worker;
		private readonly ProgressBar _progressBar;
		/// <summary>
		/// Written on the UI thread and read by the job once _fileDialogWait is set.
		/// </summary>
		private string _selectedPath;
		private bool _overwriteIsOk;
		/// <summary>
		/// Tracked so that a style change is applied only when it differs.
		/// </summary>
		private ProgressBarStyle _style;

		/// <summary>
		/// Shared by the error, file name and overwrite requests; each one resets it, posts its
		/// request and waits on it.
		/// </summary>
		private System.Threading.ManualResetEvent _fileDialogWait = new System.Threading.ManualResetEvent(false);
		private System.Threading.ManualResetEvent _workerCompletedEvent = new System.Threading.ManualResetEvent(false);

		public delegate void DoWorkEventHandler(ProgressWorker sender, DoWorkEventArgs e);
		public event DoWorkEventHandler DoWork;

		public ProgressWorker(string title, string text, ProgressBarStyle style = ProgressBarStyle.Marquee)
		{
			_worker = new BackgroundWorker
			{
				WorkerReportsProgress = true,
				WorkerSupportsCancellation = true
			};
			_style = style;

			_progressBar = new ProgressBar(title,text,_style);

			_worker.DoWork += Worker_DoWork;
			_worker.ProgressChanged += Worker_ProgressChanged;
			_worker.RunWorkerCompleted += Worker_RunWorkerCompleted;

			_progressBar.CancelRequested += ProgressForm_CancelRequested;
		}

		/// <summary>
		/// ShowDialog returns when Worker_RunWorkerCompleted closes the form. The wait then makes
		/// sure the completion event is set before the result, OK or Cancel, is read.
		/// </summary>
		public DialogResult RunAsync(object argument = null)
		{
			_workerCompletedEvent.Reset();
			_worker.RunWorkerAsync(argument);
			
			_progressBar.ShowDialog();
			_workerCompletedEvent.WaitOne();

			return _progressBar.DialogResult;
		}

		private void Worker_DoWork(object sender, DoWorkEventArgs e)
		{
			// Cancel only takes effect if the handler polls CancellationPending and sets e.Cancel,
			// which then shows up as e.Cancelled on completion.
			DoWork?.Invoke(this, e);

			_workerCompletedEvent.Set();
		}

		public bool CancellationPending
		{
			get { return _worker.CancellationPending;  }
		}

		private void Worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			var result = (ProgressStatus)e.UserState;

			switch (result.Command)
			{
				case ProgressCommand.UpdateProgress:
					// The first numeric update turns a marquee bar into a continuous one.
					if (_style != ProgressBarStyle.Continuous)
					{
						_style = ProgressBarStyle.Continuous;
						_progressBar.SetStyle(_style);
					}
					_progressBar.SetProgress(result.Percentage, result.ProgressText);
					break;
				case ProgressCommand.SwitchToMarquee:
					// If the bar is already a marquee, the request is ignored, including its text.
					if (_style != ProgressBarStyle.Marquee)
					{
						_style = ProgressBarStyle.Marquee;
						_progressBar.SetStyle(_style);
						_progressBar.SetProgress(0, result.ProgressText);
					}
					break;
				case ProgressCommand.ShowErrorMessageBox:
					MessageBox.Show(result.Message, result.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
					_fileDialogWait.Set();
					break;
				case ProgressCommand.AskForFileName:
					// Builds a filter for the initial file's extension only, e.g. "report.txt"
					// gives "(*.txt)|*.txt".
					var ext = Path.GetExtension(result.FilePath);
					var fileDialog = new SaveFileDialog()
					{
						InitialDirectory = Path.GetDirectoryName(result.FilePath),
						FileName = Path.GetFileName(result.FilePath),
						Filter = "(*" + (ext.StartsWith(".") ? "" : ".") + ext + ")|*" + (ext.StartsWith(".") ? "" : ".") + ext,
					};
					// A cancelled dialog yields an empty string, which AskForFileName returns to
					// the job.
					_selectedPath = (fileDialog.ShowDialog() == DialogResult.OK) ? fileDialog.FileName : "";
					_fileDialogWait.Set();
					break;
				case ProgressCommand.AskForOverwrite:
					var dr = MessageBox.Show(
						String.Format("{0} already exists.\nDo you want to replace it?", result.FilePath),
						result.MessageBoxTitle,
						MessageBoxButtons.YesNo,
						MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1,
						MessageBoxOptions.DefaultDesktopOnly);
					// The answer is true only if the user picks Yes.
					_overwriteIsOk = (dr == DialogResult.Yes);
					_fileDialogWait.Set();
					break;
			}
		}

		private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// The form closes first so that ShowDialog in RunAsync returns; the event is set on
			// each path, including before a job exception is rethrown.
			_progressBar.Close();
			if (e.Error != null)
			{
				_workerCompletedEvent.Set();
				throw e.Error;
			}
			if (e.Cancelled)
			{
				_progressBar.DialogResult = DialogResult.Cancel;
			}
			else
			{
				_progressBar.DialogResult = DialogResult.OK;
			}

			_workerCompletedEvent.Set();
		}

		private void ProgressForm_CancelRequested()
		{
			_worker.CancelAsync();
		}

		/// <summary>
		/// Called from the job; the handler reads the percentage from the status, not from the
		/// event argument.
		/// </summary>
		public void ReportProgress(int percentage, string progressText)
		{
			var res = new ProgressStatus()
			{
				Command = ProgressCommand.UpdateProgress,
				Percentage = percentage,
				ProgressText = progressText,
			};
			_worker.ReportProgress(percentage, res);
		}

		public void SwitchToMarquee()
		{
			var res = new ProgressStatus()
			{
				Command = ProgressCommand.SwitchToMarquee,
			};
			// No text is set here, so the marquee shows empty text.
			_worker.ReportProgress(0, res);
		}

		/// <summary>
		/// Blocks the job until the user closes the error box.
		/// </summary>
		public void ShowErrorMessageBox(string message, string title)
		{
			_fileDialogWait.Reset();
			var res = new ProgressStatus()
			{
				Command = ProgressCommand.ShowErrorMessageBox,
				Message = message,
				MessageBoxTitle = title
			};
			_worker.ReportProgress(0, res);
			_fileDialogWait.WaitOne();
		}

		public string AskForFileName(string initialPath)
		{
			// Cleared before posting, so a stale answer from an earlier request cannot be
			// returned.
			_selectedPath = "";
			_fileDialogWait.Reset();
			var res = new ProgressStatus()
			{
				Command = ProgressCommand.AskForFileName,
				FilePath = initialPath,
			};
			_worker.ReportProgress(0, res);
			_fileDialogWait.WaitOne();
			return _selectedPath;
		}

		public bool AskForOverwrite(string path)
		{
			_overwriteIsOk = false;
			_fileDialogWait.Reset();
			var res = new ProgressStatus()
			{
				Command = ProgressCommand.AskForOverwrite,
				FilePath = path,
			};
			_worker.ReportProgress(0, res);
			_fileDialogWait.WaitOne();
			return _overwriteIsOk;
		}

		#region IDisposable Members
		public void Dispose()
		{
			if (_worker != null)
			{
				_worker.Dispose();
			}
			if (_progressBar != null)
			{
				_progressBar.Dispose();
			}
		}
		#endregion
	}
}
