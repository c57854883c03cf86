/*
 * Event data for a download failure: the download state and the exception.
 */
using System;

namespace RALNORIA.Base.Download
{
    public class DownloadErrorEventArgs : EventArgs
    {
        public DownloadState State { get; internal set; }

        public Exception Exception { get; internal set; }
    }
}
