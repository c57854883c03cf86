/*
 * Progress report for one download stage; senders pass -1 for counts that don't apply.
 */
using System;

namespace RALNORIA.Base.Download
{
	public class DownloadStateEventArgs : EventArgs
	{
		public DownloadState State { get; internal set; }

		public int ReceiveCount { get; internal set; }

		public int ReceiveMaxCount { get; internal set; }
	}
}
