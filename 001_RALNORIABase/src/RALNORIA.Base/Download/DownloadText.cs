/*
 * Downloads a text reply for the chosen DownloadTextType. The command is "Action=" plus the type's
 * first enum description, sent as ASCII. Start blocks on sendDone and receiveDone while socket
 * callbacks append chunks until the end marker appears or the socket returns no data. The bytes
 * are then decoded as UTF-8, stripped of the trailing marker and published as Result. There is no
 * header, so progress reports carry -1 as the total.
 */
using System;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;

using SMAH1;

namespace RALNORIA.Base.Download
{
	public class DownloadText : IDownloadable
	{
		private string command = string.Empty;
		/// <summary>
		/// Set by Cancel and checked only after the waits in Start and at the top of
		/// ReceiveCallback.
		/// </summary>
		private bool cancel = false;

		public DownloadTextType Type { get; private set; }
		public Connection Connection { get; private set; }
		public string Result { get; private set; }

		public event EventHandler<DownloadStateEventArgs> DownloadState;
		protected void OnDownloadState(RALNORIA.Base.Download.DownloadState state, int cnt, int max)
		{
			if (DownloadState != null)
			{
				var args = new DownloadStateEventArgs()
				{
					State = state,
					ReceiveCount = cnt,
					ReceiveMaxCount = max,
				};
				DownloadState(this, args);
			}
		}

		public event EventHandler<DownloadErrorEventArgs> DownloadError;
		protected void OnDownloadError(RALNORIA.Base.Download.DownloadState state, Exception exp)
		{
			if (DownloadError != null)
			{
				var args = new DownloadErrorEventArgs()
				{
					State = state,
					Exception = exp,
				};
				DownloadError(this, args);
			}
		}

		public event EventHandler<DownloadDataEventArgs> DownloadFinal;
		public event EventHandler<EventArgs> DownloadFinish;
		protected void OnDownloadFinal(string data)
		{
			Result = data;

			if (DownloadFinal != null)
			{
				var args = new DownloadDataEventArgs()
				{
					Data = data,
				};
				DownloadFinal(this, args);
			}
			if (DownloadFinish != null)
			{
				DownloadFinish(this, EventArgs.Empty);
			}
		}

		public DownloadText(Connection connection, DownloadTextType type)
		{
			Connection = connection;
			if (connection == null) throw new ArgumentNullException("connection");
			SetType(type);
		}

		/// <summary>
		/// Rebuilds the command, so a change takes effect at the next Start.
		/// </summary>
		public void SetType(DownloadTextType type)
		{
			Type = type;
			command = "Action=" + EnumInfoBase<DownloadTextType>.GetFieldDescription(type, 0);
		}

		public void Start()
		{
			if (Connection == null || !Connection.IsOpen) throw new Exception("Connection not open!");
			// Reset to empty so a failed run leaves no earlier text.
			Result = string.Empty;
			cancel = false;

			try
			{
				var state = new StateObjectText();
				state.client = Connection.Client;

				// Send
				OnDownloadState(RALNORIA.Base.Download.DownloadState.Sending, -1, -1);
				Send(state, command);

				// Wait
				state.sendDone.WaitOne();
				if (cancel) throw new Exception("Download canceled.");

				// Receive
				if (!state.hasError)
				{
					OnDownloadState(RALNORIA.Base.Download.DownloadState.Receiving, 0, 1);
					Receive(state);

					// Wait
					state.receiveDone.WaitOne();
				}
				if (cancel) throw new Exception("Download canceled.");

				// Interpreter
				if (!state.hasError)
				{
					OnDownloadState(RALNORIA.Base.Download.DownloadState.Interpreter, -1, -1);
					string data = null;
					try
					{
						// Trailing CR and LF characters are stripped first, then a closing
						// "\r\nEnd" is cut off. For bytes "a\r\nb\r\nEnd\r\n", the trim leaves
						// "a\r\nb\r\nEnd" and the cut leaves "a\r\nb".
						data = Encoding.UTF8.GetString(state.data.ToArray());
						data = data.TrimEnd("\r\n".ToCharArray());
						if (data.EndsWith("\r\nEnd"))
						{
							data = data.Substring(0, data.Length - 5);
						}
						OnDownloadFinal(data);
					}
					catch (Exception exp)
					{
						OnDownloadError(RALNORIA.Base.Download.DownloadState.Interpreter, exp);
					}
				}
			}
			catch (Exception exp)
			{
				OnDownloadError(RALNORIA.Base.Download.DownloadState.Unexpected, exp);
			}
		}

		public void Cancel()
		{
			cancel = true;
		}

		/// <summary>
		/// The first receive waits up to the connection timeout. On expiry it records the error and
		/// sets receiveDone, and a later completion returns early on hasError.
		/// </summary>
		private void Receive(StateObjectText state)
		{
			try
			{
				var result = state.client.BeginReceive(
					state.buffer, 0, StateObjectText.BufferSize, SocketFlags.None,
					new AsyncCallback(ReceiveCallback), state);

				// Timeout
				if (!result.AsyncWaitHandle.WaitOne(Connection.TimeoutInMillisecond))
				{
					state.hasError = true;
					OnDownloadError(RALNORIA.Base.Download.DownloadState.Receiving, new Exception("Response timeout."));
					state.receiveDone.Set();
				}

			}
			catch (Exception exp)
			{
				state.hasError = true;
				OnDownloadError(RALNORIA.Base.Download.DownloadState.Receiving, exp);
				state.receiveDone.Set();
			}
		}

		/// <summary>
		/// Per chunk: it appends the bytes, looks for the end marker and reports progress. It then
		/// either starts and waits on the next receive, or signals receiveDone. A zero-byte read
		/// also ends the receive.
		/// </summary>
		private void ReceiveCallback(IAsyncResult ar)
		{
			int bytesRead;
			StateObjectText state = null;
			try
			{
				// Read data from the remote device.
				state = (StateObjectText)ar.AsyncState;
				var client = state.client;

				if (cancel) throw new Exception("Download canceled.");
				// Once the marker has been found, any later completion is ignored.
				if (state.hasError || state.detectEnd) return;

				bytesRead = client.EndReceive(ar);
				var done = true;

				if (bytesRead > 0)
				{
					done = false;

					// There  might be more data, so store the data received so far.
					for (int i = 0; i < bytesRead; i++)
					{
						state.data.Add(state.buffer[i]);
					}

					// The search starts END.Length bytes before the new chunk, so a marker split
					// across two chunks is still found. With 100 bytes held after a 30-byte chunk,
					// it starts at 63. A marker anywhere after that point counts, and bytes after
					// it stay in the data.
					state.detectEnd = state.data.IndexOf(END, Math.Max(0, state.data.Count - bytesRead - END.Length)) != -1;
					OnDownloadState(RALNORIA.Base.Download.DownloadState.Receiving, state.data.Count, -1);

					if (!state.detectEnd)
					{
						var t = client.BeginReceive(
							state.buffer, 0, StateObjectText.BufferSize, SocketFlags.None,
							new AsyncCallback(ReceiveCallback), state);
						// Timeout
						if (!t.AsyncWaitHandle.WaitOne(Connection.TimeoutInMillisecond))
						{
							state.hasError = true;
							OnDownloadError(RALNORIA.Base.Download.DownloadState.Receiving, new Exception("Response timeout."));
							state.receiveDone.Set();
						}
					}
					else
					{
						done = true;
					}
				}

				if (done)
				{
					OnDownloadState(RALNORIA.Base.Download.DownloadState.Received, state.data.Count, -1);
					state.receiveDone.Set();
				}
			}
			catch (Exception exp)
			{
				if (state != null) state.hasError = true;
				OnDownloadError(RALNORIA.Base.Download.DownloadState.Receiving, exp);
				if (state != null) state.receiveDone.Set();
			}
		}

		private void Send(StateObjectText state, string data)
		{
			byte[] byteData = Encoding.ASCII.GetBytes(data);
			state.client.BeginSend(byteData, 0, byteData.Length, 0, new AsyncCallback(SendCallback), state);
		}

		/// <summary>
		/// Sets sendDone on both outcomes so Start can continue.
		/// </summary>
		private void SendCallback(IAsyncResult ar)
		{
			StateObjectText state = null;
			try
			{
				// Retrieve the socket from the state object.
				state = (StateObjectText)ar.AsyncState;

				// Complete sending the data to the remote device.
				state.client.EndSend(ar);
				OnDownloadState(RALNORIA.Base.Download.DownloadState.Sent, -1, -1);

				state.sendDone.Set();
			}
			catch (Exception e)
			{
				if (state != null) state.hasError = true;
				OnDownloadError(RALNORIA.Base.Download.DownloadState.Sending, e);
				state.sendDone.Set();
			}
		}

		/// <summary>
		/// Seven bytes long; this length sets how far back ReceiveCallback starts its search.
		/// </summary>
		private static byte[] END = new byte[] { 0x0d, 0x0a, 0x45, 0x6e, 0x64, 0x0d, 0x0a };	// "\r\nEnd\r\n"
	}
}
