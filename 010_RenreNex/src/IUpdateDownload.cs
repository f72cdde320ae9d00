using System;

namespace RenreNex
{
	/// <summary>
	/// One instance covers a single file. Subscribers should attach before Start so they see
	/// DownloadStarted. The flags separate a finished download from a successful one: a canceled or
	/// failed download can finish without succeeding.
	/// </summary>
	public interface IUpdateDownload
	{
		// Notifies all event subscribers that download of the update file started.
		event EventHandler<StartedDownloadEventArgs> DownloadStarted;
		// Notifies all event subscribers that download progress has been changed.
		event EventHandler<DownloadProgressEventArgs> DownloadProgressChange;
		// Notifies all event subscribers that download of the update file finished.
		event EventHandler<FinishedDownloadEventArgs> DownloadFinished;
		// Indicates whether download of update is in progress.
		bool IsDownloadInProgress { get; }
		// Indicates whether download of update has finished.
		bool HasDownloadFinished { get; }
		// Indicates whether download of update was cponpleted successfully.
		bool WasDownloadSuccessful { get; }
		// Indicates whether download of update was canceled.
		bool WasDownloadCanceled { get; }
		// Cancels current download of update.
		void Cancel();
		// Starts download of update file - downloads update file to destination path.
		void Start(string destinationPath);
	}
}
