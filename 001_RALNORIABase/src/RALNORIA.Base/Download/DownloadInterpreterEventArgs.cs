/*
 * Event data that carries one InterpreterRecord from a download.
 */
using System;
using RALNORIA.Interpreter;

namespace RALNORIA.Base.Download
{
    public class DownloadInterpreterEventArgs : EventArgs
    {
        public InterpreterRecord Data { get; internal set; }
    }
}
