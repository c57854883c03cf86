/*
 * Event data that carries downloaded content as a string.
 */
using System;

namespace RALNORIA.Base.Download
{
    public class DownloadDataEventArgs : EventArgs
    {
        public string Data { get; internal set; }
    }
}
