using System;

namespace RALNORIA.Base.Download
{
	public interface IDownloadable
	{
		Connection Connection { get; }

		event EventHandler<DownloadStateEventArgs> DownloadState;

		event EventHandler<DownloadErrorEventArgs> DownloadError;

		event EventHandler<EventArgs> DownloadFinish;

		void Start();

		void Cancel();
	}
}
