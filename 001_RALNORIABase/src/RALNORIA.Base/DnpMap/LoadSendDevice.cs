/*
 * Transfers the per-type cell arrays to and from a device over Modbus, with every register offset
 * relative to ADDRESS. Send checks each type's count against its limit and builds 64-register
 * blocks with BuildPartsForSend. It then reads the device serial to confirm DNP3 support, writes
 * the password, and writes each block. Load reads a header block for the counts and then each
 * type's cells block by block. Both open the connection only if it is closed, close only what they
 * opened, report steps through Progress, and signal failure through ErrorMessage rather than by
 * throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALNORIA.Base.Modbus;
using RALNORIA.Base.ModbusConnection;

namespace RALNORIA.Base.DnpMap
{
    public sealed class LoadSendDevice
    {
        /// <summary>
        /// Register base of the cell map; block offsets from BuildPartsForSend and Load are added
        /// to it, e.g. offset 64 becomes register 50064.
        /// </summary>
        private const ushort ADDRESS = 50000;
        private Dictionary<CellType, Cell[]> dic;
        /// <summary>
        /// Order in which type blocks are built and read; the header slot for each type comes from
        /// its CountAddress, not from its position here.
        /// </summary>
        private CellTypeInfo[] ctInfoList;

        /// <summary>
        /// Empty after a successful Send or Load; any failure leaves a message here.
        /// </summary>
        public string ErrorMessage { get; private set; }

        public LoadSendDevice()
        {
            dic = new Dictionary<CellType, Cell[]>();
            foreach (var item in SMAH1.EnumInfoBase<CellType>.GetFields())
            {
                dic.Add(item, new Cell[0]);
            }

            ctInfoList = new CellTypeInfo[]
            {
                CellType.AnalogInput.Info(), CellType.BinaryInput.Info(), CellType.BinaryOutput.Info(), CellType.BinaryCounter.Info(), CellType.AnalogOutput.Info()
            };
        }

        public Cell[] this[CellType index]
        {
            get { return dic[index]; }
            set
            {
                if (value == null)
                {
                    value = new Cell[0];
                }
                dic[index] = value;
            }
        }

        public void Send(DeviceConnection connection, byte netNumber, ushort password)
        {
            bool closeConnection = false;
            bool isDnpSupported = false;
            ErrorMessage = string.Empty;

            CommandWriteFunction6 cmdPassword = new CommandWriteFunction6(netNumber, 1051, password);

            Serial serial = new Serial(netNumber);

            try
            {
                // Check Upper Limit of Cell
                foreach (var ctInput in SMAH1.EnumInfoBase<CellType>.GetFields())
                {
                    var cellInfo = ctInput.Info();
                    // All limits are checked before the connection is touched, so an oversize type
                    // means nothing is written.
                    if (this[ctInput].Length > cellInfo.MaxCount)
                    {
                        throw new Exception($"The amount of  '{cellInfo.Title}' is too large. The maximum allowed number is {cellInfo.MaxCount}.");
                    }
                }
                
                var dicAddressAndByte = BuildPartsForSend();

                // Steps are open, serial, password, one per block and finish. With 4 blocks
                // stepCount is 7, the blocks report 3 to 6 as "Sending 1 of 4" to "Sending 4 of
                // 4", and finish reports 7. The password check reuses step 2.
                int stepCount = 3 + dicAddressAndByte.Keys.Count;
                OnSending(1, "Open", stepCount);
                if (!connection.IsOpen)
                {
                    connection.Open();
                    // Only a connection opened here is closed in finally; a caller's open
                    // connection stays open.
                    closeConnection = true;
                }

                OnSending(2, "Read serial", stepCount);
                if (serial.Read(connection))
                {
                    if (!String.IsNullOrEmpty(serial.Value))
                    {
                        // DNP3 support is judged by the serial's first character being '7' or '9';
                        // an empty serial or failed read leaves it false.
                        isDnpSupported = serial.Value[0] == '7' || serial.Value[0] == '9';
                    }
                }
                else
                {
                    ErrorMessage = "Reading serial failed.";
                }

                if (isDnpSupported)
                {
                    OnSending(2, "Check password", stepCount);
                    var (result, _) = cmdPassword.Execute(connection);
                    if (result.Type != ResultType.Ok)
                    {
                        // ResultType.Error means the device answered with an error, taken as a
                        // wrong password; any other non-Ok result is treated as a failed write.
                        if (result.Type == ResultType.Error)
                        {
                            ErrorMessage = "Password incorrect.";
                        }
                        else
                        {
                            ErrorMessage = "Write password failed.";
                        }
                    }
                    else
                    {
                        int now = 2;
                        foreach (var item in dicAddressAndByte)
                        {
                            now++;
                            OnSending(now, $"Sending {now - 2} of {stepCount - 3} ....", stepCount);

                            CommandWriteFunction16 cmdSend = new CommandWriteFunction16(netNumber, (ushort)(item.Key + ADDRESS), item.Value);

                            var (result2, _) = cmdSend.Execute(connection);
                            if (result2.Type != ResultType.Ok)
                            {
                                if (result2.Type == ResultType.Error)
                                {
                                    ErrorMessage = $"Writting to address '{item.Key}' has ERROR with code '{result2.ErrorCode}'.";
                                    // Stops at the first failed block; blocks already written stay
                                    // on the device.
                                    break;
                                }
                                else
                                {
                                    ErrorMessage = $"Writting to address '{item.Key}' failed.";
                                    break;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Keeps the serial read message when that is why support could not be
                    // confirmed.
                    if (String.IsNullOrEmpty(ErrorMessage))
                    {
                        ErrorMessage = "DNP3 is not supported.";
                    }
                }
                if (String.IsNullOrEmpty(ErrorMessage))
                {
                    OnSending(stepCount, "Finish", stepCount);
                }
            }
            catch (Exception err)
            {
                // Exceptions, including those from the limit check, opening and block building,
                // end up here instead of reaching the caller.
                ErrorMessage = err.Message;
            }
            finally
            {
                if (closeConnection)
                {
                    connection.Close();
                }
            }
        }

        /// <summary>
        /// Maps each register offset to the bytes of 16 cells. Offset 0 is a header whose first
        /// five cells are AnalogInputCell records carrying counts in Index and whose remaining 11
        /// are zero. Each type then gets consecutive blocks starting at StartObjectIndex × 4.
        /// </summary>
        private Dictionary<ushort, byte[]> BuildPartsForSend()
        {
            Dictionary<ushort, byte[]> result = new Dictionary<ushort, byte[]>();

            // One empty cell used to pad header and partial blocks to 16 cells.
            byte[] clear = Enumerable.Range(0, Cell.CELL_LENGTH).Select((_) => (byte)0).ToArray(); // all byte is 0

            List<byte> bytes = null;

            // Setup Header Info
            {
                Cell cell = new AnalogInputCell();
                bytes = new List<byte>();
                for (int i = 0; i < 5; i++)
                {
                    // Header slot i holds the count of the type whose CountAddress is i; if no
                    // type has that slot, FirstOrDefault gives null and the next line throws,
                    // which Send reports.
                    var ctInfo = ctInfoList.Where(a => i == a.CountAddress).FirstOrDefault();
                    // Only the count carries data; the other fields are set to fixed values so
                    // every header record is written the same way.
                    cell.Index = (ushort)this[ctInfo.Field].Length;
                    cell.Flag = 0;
                    cell.ScaleValue = ScaleValues._1;
                    cell.ScaleFlag = 0;
                    cell.Deadband = 0.0M;
                    cell.Save(bytes);
                }
                for (int i = 5; i < 16; i++)
                {
                    bytes.AddRange(clear);
                }
            }
            result.Add(0, bytes.ToArray());

            foreach (var ctInfo in ctInfoList)
            {
                Cell[] cells = this[ctInfo.Field];
                if (cells.Length != 0)
                {
                    // Each cell takes 4 registers, so a 16-cell block spans 64. With
                    // StartObjectIndex 10 and 20 cells, blocks go to offsets 40 (cells 0–15) and
                    // 104 (cells 16–19 plus 12 padding cells).
                    ushort address = (ushort)(ctInfo.StartObjectIndex * 4);
                    for (int cell = 0; cell < cells.Length; cell += 16)
                    {
                        bytes = new List<byte>();
                        for (int c = cell; c < cell + 16; c++)
                        {
                            if (c < cells.Length)
                            {
                                cells[c].Save(bytes);
                            }
                            else
                            {
                                bytes.AddRange(clear);
                            }
                        }
                        // Dictionary.Add throws if two types produce the same offset; Send catches
                        // it as an error.
                        result.Add(address, bytes.ToArray());
                        address += 64;
                    }
                }
            }

            // Adds 128 zero bytes at offset 4032 unless a type's blocks already start at that
            // exact offset, so that block is always written.
            if (!result.ContainsKey(4032))
            {
                result.Add(4032, Enumerable.Range(0, 128).Select((_) => (byte)0).ToArray());
            }

            return result;
        }

        /// <summary>
        /// Reverses Send. It reads the header at ADDRESS, takes each type's count from its slot,
        /// reads that many cells in 64-register blocks from StartObjectIndex × 4, and replaces the
        /// type's array.
        /// </summary>
        public void Load(DeviceConnection connection, byte netNumber)
        {
            bool closeConnection = false;
            Cell cell = new AnalogInputCell();
            ErrorMessage = string.Empty;
            try
            {
                const int BLOCK = 64;
                const int CELL_BLOCK = 16;
                // A placeholder for the open and serial steps, both reported as step 1; it is
                // replaced by 1 plus the total cell count once the header is read.
                int stepCount = 70;
                int step = 1;
                OnSending(step, "Open", stepCount);
                if (!connection.IsOpen)
                {
                    connection.Open();
                    closeConnection = true;
                }

                OnSending(step, "Read serial", stepCount);
                Serial serial = new Serial(netNumber);
                bool isDnpSupported = false;
                if (serial.Read(connection))
                {
                    if (!String.IsNullOrEmpty(serial.Value))
                    {
                        isDnpSupported = serial.Value[0] == '7' || serial.Value[0] == '9';
                    }
                }
                else
                {
                    ErrorMessage = "Reading serial failed.";
                }

                if (isDnpSupported)
                {
                    CommandReadFunction3 cmd = new CommandReadFunction3(netNumber, ADDRESS, BLOCK);
                    var (result, bytes) = cmd.Execute(connection);
                    if (result.Type != ResultType.Ok)
                    {
                        if (result.Type == ResultType.Error)
                        {
                            ErrorMessage =
                                $"Reading from address 0 has ERROR with code '{result.ErrorCode}'.";
                        }
                        else
                        {
                            ErrorMessage = "Reading from address 0 failed.";
                        }
                    }
                    else
                    {
                        List<ushort> cellCountList = new List<ushort>();

                        stepCount = 1;
                        foreach (var ctInfo in ctInfoList)
                        {
                            // Reuses one AnalogInputCell to decode each header slot at
                            // CountAddress × CELL_LENGTH, matching how BuildPartsForSend wrote
                            // them; Index carries the count.
                            cell.Load(bytes, ctInfo.CountAddress * Cell.CELL_LENGTH);
                            stepCount += cell.Index;
                            cellCountList.Add(cell.Index);
                        }

                        for (int i = 0; i < ctInfoList.Length; i++)
                        {
                            var infoType = ctInfoList[i];
                            var count = cellCountList[i];

                            var address = (ushort)(infoType.StartObjectIndex * 4);

                            List<byte> allBytes = new List<byte>();
                            int blockIndex = -1;
                            for (int firstCell = 0; firstCell < count; firstCell += CELL_BLOCK)
                            {
                                blockIndex++;
                                // Progress advances by the cells in this block. With 20 cells
                                // stepCount is 21, so the first block reports "Reading 16 of 20"
                                // at step 17 and the second "Reading 20 of 20" at 21.
                                step += Math.Min(CELL_BLOCK, count - firstCell);
                                OnSending(step, $"Reading {step - 1} of {stepCount - 1} ....", stepCount);

                                // blockIndex 1 with offset 40 reads from register 50000 + 64 + 40
                                // = 50104.
                                CommandReadFunction3 cmd1 = new CommandReadFunction3(netNumber, (ushort)(blockIndex * BLOCK + address + ADDRESS), BLOCK);
                                var (result1, bytes1) = cmd1.Execute(connection);

                                if (result1.Type != ResultType.Ok)
                                {
                                    if (result1.Type == ResultType.Error)
                                    {
                                        ErrorMessage =
                                            $"Reading from address {blockIndex * BLOCK + address} has ERROR with code '{result1.ErrorCode}'.";
                                        break;
                                    }
                                    else
                                    {
                                        ErrorMessage =
                                            $"Reading from address {blockIndex * BLOCK + address} failed.";
                                        break;
                                    }
                                }
                                else
                                {
                                    allBytes.AddRange(bytes1);
                                }
                            }

                            // After a failed read, types already read keep their new arrays, while
                            // this type and later types keep their previous ones.
                            if (!String.IsNullOrEmpty(ErrorMessage))
                            {
                                break;
                            }
                            List<Cell> cellList = new List<Cell>();
                            bytes = allBytes.ToArray();
                            // Only count cells are decoded; padding cells in the last block are
                            // ignored.
                            for (int j = 0; j < count; j++)
                            {
                                cell = infoType.Field.FactoryCell();
                                cell.Load(bytes, j * Cell.CELL_LENGTH);
                                cellList.Add(cell);
                            }
                            this[infoType.Field] = cellList.ToArray();

                        }
                    }
                }
                else
                {
                    if (String.IsNullOrEmpty(ErrorMessage))
                    {
                        ErrorMessage = "DNP3 is not supported.";
                    }
                }
            }
            catch (Exception err)
            {
                ErrorMessage = err.Message;
            }
            finally
            {
                if (closeConnection)
                {
                    connection.Close();
                }
            }
        }

        public event EventHandler<ProgressEventArgs> Progress;

        /// <summary>
        /// Raises Progress only when a handler is attached.
        /// </summary>
        private void OnSending(int step, string message, int stepCount)
        {
            if (Progress != null)
            {
                ProgressEventArgs e = new ProgressEventArgs(step, stepCount, message);
                Progress(this, e);
            }
        }

        /// <summary>
        /// Step runs from 1 to StepCount, though steps may repeat, as when open, serial and the
        /// password check share numbers.
        /// </summary>
        public class ProgressEventArgs : EventArgs
        {
            public int Step { get; protected set; }
            public int StepCount { get; protected set; }
            public string Message { get; protected set; }

            public ProgressEventArgs(int step, int stepCount, string message)
            {
                Step = step;
                StepCount = stepCount;
                Message = message;
            }
        }
    }
}
