/*
 * Fetches a PF file over an open connection. Start sends the ASCII command, then blocks on the
 * state object's sendDone and receiveDone while socket callbacks collect the reply. The receive
 * callback parses the header once it can and derives the expected byte total from it. It keeps
 * reading until that total is reached or the socket returns no data. Start then parses the whole
 * reply and publishes its joined lines as Result, reporting progress and failures through events.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

using RALNORIA.Interpreter;

namespace RALNORIA.Base.Download
{
	public class DownloadPF : IDownloadable
	{
		private const string command = "Action=PF.txt";
		/// <summary>
		/// Cancel sets this from another thread. It is checked only after each wait in Start and at
		/// the top of ReceiveCallback, so setting it does not wake a blocked wait.
		/// </summary>
		private bool cancel = false;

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

		public DownloadPF(Connection connection)
		{
			Connection = connection;
			if (connection == null) throw new ArgumentNullException("connection");
		}

		public void Start()
		{
			// A closed connection throws to the caller; failures after this point are reported
			// through DownloadError instead.
			if (Connection == null || !Connection.IsOpen) throw new Exception("Connection not open!");
			Result = string.Empty;
			cancel = false;

			try
			{
				var state = new StateObjectPF();
				state.client = Connection.Client;

				// Send
				OnDownloadState(RALNORIA.Base.Download.DownloadState.Sending, -1, -1);
				Send(state, command);

				// Wait
				state.sendDone.WaitOne();
				// A cancel during the send surfaces here as an exception, which is caught below
				// and reported as Unexpected.
				if (cancel) throw new Exception("Download canceled.");

				// Receive
				if (!state.hasError)
				{
					// Reports 0 of 1 because the real total is known only after the header is
					// parsed.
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
					// The interpreter loads from a path, so the full reply goes through a temp
					// file that is deleted whether parsing succeeds or fails.
					var tempFile = Path.GetTempFileName();
					try
					{
						File.WriteAllBytes(tempFile, state.data.ToArray());
						var interpreter = InterpreterPF.Load(tempFile, false);
						File.Delete(tempFile);
						OnDownloadFinal(string.Join(Environment.NewLine, interpreter.Lines));
					}
					catch
					{
						File.Delete(tempFile);
						OnDownloadError(RALNORIA.Base.Download.DownloadState.Interpreter, 
							new Exception("Interpreter failed."));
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

		private void Receive(StateObjectPF state)
		{
			try
			{
				// Each receive waits up to the connection timeout. On expiry it marks the error
				// and sets receiveDone so Start stops waiting; a later completion then finds
				// hasError and returns.
				var result = state.client.BeginReceive(
					state.buffer, 0, StateObjectPF.BufferSize, SocketFlags.None,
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
		/// Runs once per chunk: it appends the bytes, tries to parse the header and reports
		/// progress. It then either starts the next receive and waits on it, or signals
		/// receiveDone. A zero-byte read means the peer closed, which also ends the receive.
		/// </summary>
		private void ReceiveCallback(IAsyncResult ar)
		{
			StateObjectPF state = null;
			try
			{
				// Read data from the remote device.
				state = (StateObjectPF)ar.AsyncState;
				var client = state.client;

				if (cancel) throw new Exception("Download canceled.");
				if (state.hasError) return;

				int bytesRead = client.EndReceive(ar);
				var done = true;

				if (bytesRead > 0)
				{
					done = false;

					// There  might be more data, so store the data received so far.
					for (int i = 0; i < bytesRead; i++)
					{
						state.data.Add(state.buffer[i]);
					}

					// get header
					if (state.interpreter == null && state.data.Count > 20)
					{
						int cx = 0;
						int index = 0;
						// The loop stops with index one past the second LF, so the copied header
						// includes that LF.
						for (; index < state.data.Count && cx < 2; index++)
						{
							if (state.data[index] == 0x0a) cx++;
						}
						if (cx == 2)
						{
							var data = new byte[index];
							Array.Copy(state.data.ToArray(), 0, data, 0, index);
							var temp = Path.GetTempFileName();
							File.WriteAllBytes(temp, data);
							try
							{
								state.interpreter = InterpreterPF.Load(temp, true);
								// The expected total is the header plus all records: a 40-byte
								// header with 10 records of 16 bytes gives 40 + 160 = 200.
								state.maxProgress = data.Length + state.interpreter.RecordCount * state.interpreter.RecordLength;
							}
							catch
							{
								throw new Exception("Header format error.");
							}
							finally
							{
								File.Delete(temp);
							}
						}
						else if (state.data.Count > 60)
						{
							throw new Exception("Header not detected.");
						}
					}

					OnDownloadState(RALNORIA.Base.Download.DownloadState.Receiving, state.data.Count, state.maxProgress);

					// Keep reading while no header is known or while fewer bytes than the total
					// have arrived.
					if (state.interpreter == null || state.data.Count < state.maxProgress)
					{
						var t = client.BeginReceive(
							state.buffer, 0, StateObjectPF.BufferSize, SocketFlags.None,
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
					OnDownloadState(RALNORIA.Base.Download.DownloadState.Received, state.data.Count, state.maxProgress);
					state.receiveDone.Set();
				}
			}
			catch (Exception exp)
			{
				// Any failure, including a cancel, marks the state and releases Start so it can
				// report the failure and return.
				if (state != null) state.hasError = true;
				OnDownloadError(RALNORIA.Base.Download.DownloadState.Receiving, exp);
				if (state != null) state.receiveDone.Set();
			}
		}

		private void Send(StateObjectPF state, string data)
		{
			byte[] byteData = Encoding.ASCII.GetBytes(data);
			state.client.BeginSend(byteData, 0, byteData.Length, 0, new AsyncCallback(SendCallback), state);
		}

		/// <summary>
		/// Sets sendDone on both success and failure so the wait in Start can end.
		/// </summary>
		private void SendCallback(IAsyncResult ar)
		{
			StateObjectPF state = null;
			try
			{
				// Retrieve the socket from the state object.
				state = (StateObjectPF)ar.AsyncState;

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
	}
}
