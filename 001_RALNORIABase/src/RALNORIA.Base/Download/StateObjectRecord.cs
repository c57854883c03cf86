/*
 * Shared by DownloadRecord.Start and its callbacks. It holds the socket, a 2048-byte chunk buffer,
 * the collected bytes, the header interpreter and the expected total, which starts at 1 before the
 * header.
 */
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;

using RALNORIA.Interpreter;

namespace RALNORIA.Base.Download
{
	internal class StateObjectRecord
	{
		internal const int BufferSize = 2048;

		internal Socket client;
		internal bool hasError;
		internal InterpreterRecord interpreter;
		internal byte[] buffer = new byte[BufferSize];
		internal List<byte> data = new List<byte>();
		internal int maxProgress = 1;

		internal ManualResetEvent connectDone = new ManualResetEvent(false);
		internal ManualResetEvent sendDone = new ManualResetEvent(false);
		internal ManualResetEvent receiveDone = new ManualResetEvent(false);
	}
}
