/*
 * Shared by DownloadText.Start and its callbacks. It holds the socket, a 2048-byte chunk buffer,
 * the collected bytes, the error flag and whether the end marker has been seen.
 */
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;

namespace RALNORIA.Base.Download
{
	internal class StateObjectText
	{
		internal const int BufferSize = 2048;

		internal Socket client;
		internal bool hasError;
		internal bool detectEnd;
		internal byte[] buffer = new byte[BufferSize];
		internal List<byte> data = new List<byte>();

		internal ManualResetEvent connectDone = new ManualResetEvent(false);
		internal ManualResetEvent sendDone = new ManualResetEvent(false);
		internal ManualResetEvent receiveDone = new ManualResetEvent(false);
	}
}
