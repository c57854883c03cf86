using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RALNORIA.Base.DnpMap;
using RALNORIA.DnpMap;
using RALNORIA.DnpMap.SubForm;
using SMAH1;
using Xunit;

namespace RALNORIA.Tests.DnpMap
{
    public class DnpMapTests
    {
        /// <summary>
        /// Position i in the enum order of AnalogInputField, turned into the point index that
        /// AnalogInputFieldInfo gives for it. Tests name points by position, so they don't depend
        /// on the index values.
        /// </summary>
        private static ushort AI(int i) => AnalogInputFieldInfo.Of(EnumInfoBase<AnalogInputField>.GetFields()[i]).Index;

        /// <summary>
        /// Builds one list per cell type with varied class, COS, scale and deadband settings. A
        /// reserve cell sits in the middle of the analog inputs, so a round trip must keep its
        /// position as well as its presence.
        /// </summary>
        private static Dictionary<CellType, Cell[]> Sample()
        {
            // Takes the first binary output field whose info allows pulse, so that PulseOn = true
            // is an allowed setting for this point. First throws if no field allows it.
            BinaryOutputField bo = EnumInfoBase<BinaryOutputField>.GetFields().First(f => BinaryOutputFieldInfo.Of(f).EnablePulse);
            return new Dictionary<CellType, Cell[]>
            {
                [CellType.AnalogInput] = new Cell[]
                {
                    new AnalogInputCell { Index = AI(3), Class = ClassType.Class02, COS = true, ScaleValue = ScaleValues._100, Deadband = 1.5m },
                    new AnalogInputCell { Index = Cell.RESERVE_INDEX },
                    new AnalogInputCell { Index = AI(0), Class = ClassType.Class0, ScaleValue = ScaleValues._0_01, Deadband = 20m },
                },
                [CellType.AnalogOutput] = new Cell[] { new AnalogOutputCell { Index = AnalogOutputFieldInfo.Of(EnumInfoBase<AnalogOutputField>.GetFields()[0]).Index } },
                [CellType.BinaryInput] = new Cell[] { new BinaryInputCell { Index = BinaryInputFieldInfo.Of(EnumInfoBase<BinaryInputField>.GetFields()[1]).Index, Class = ClassType.Class03, COS = true } },
                [CellType.BinaryOutput] = new Cell[] { new BinaryOutputCell { Index = BinaryOutputFieldInfo.Of(bo).Index, Class = ClassType.Class01, PulseOn = true, Trip = true, SBO = false } },
                [CellType.BinaryCounter] = new Cell[] { new BinaryCounterCell { Index = BinaryCounterFieldInfo.Of(EnumInfoBase<BinaryCounterField>.GetFields()[0]).Index, Class = ClassType.Class0, COS = true } },
            };
        }

        /// <summary>
        /// Concatenates the Save output of each cell in list order, so a difference in order fails
        /// a comparison just as a difference in settings does.
        /// </summary>
        private static byte[] Bytes(IEnumerable<Cell> cells)
        {
            var bytes = new List<byte>();
            foreach (var cell in cells)
                cell.Save(bytes);
            return bytes.ToArray();
        }

        /// <summary>
        /// Only the types present in Sample are compared; for each one, cells must give the same
        /// bytes as the sample list.
        /// </summary>
        private static void AssertSample(Func<CellType, Cell[]> cells)
        {
            foreach (var item in Sample())
                Assert.Equal(Bytes(item.Value), Bytes(cells(item.Key)));
        }

        [Fact]
        public void SubFormMovesGiveTheCellsInGridOrder()
        {
            using (var form = new AIForm())
            {
                // Grid after each move: [a], then [b, a], then row 1 (a) back to row 0 giving [a,
                // b], then [a, b, Reserve], then row 1 (b) removed, leaving [a, Reserve], where a
                // is the list's first field.
                int count = EnumInfoBase<AnalogInputField>.GetFields().Count;
                form.MoveLbx2Dgv(0, -1);          // a appended
                form.MoveLbx2Dgv(0, 0);           // b before a
                form.MoveDgv2Dgv(1, 0);           // a back to the top
                form.MoveLbx2Dgv(count - 2, -1);  // "Reserve", the list's last item
                form.MoveDgv2Lbx(1, -1);          // b back to the list

                Assert.Equal(new[] { AI(0), (ushort)Cell.RESERVE_INDEX }, form.GetSelected().Select(c => c.Index));
            }
        }

        [Fact]
        public void MapFileKeepsEveryPointInOrderWithItsSettings()
        {
            var file = Path.GetTempFileName();
            var sample = Sample();
            // SetMap reads the list for each type through the function it is given, and Save on
            // the gathered map returns true when the file is written.
            using (var first = new MainForm())
            {
                first.SetMap(t => sample[t]);
                Assert.True(first.GetMap().Save(file));
            }
            using (var second = new MainForm())
            {
                // The loaded map goes through a second form's grids before GetMap, so this checks
                // the round trip through the grids as well as through the file.
                var loaded = LoadSaveDnpFile.Load(file);
                second.SetMap(t => loaded[t]);
                var map = second.GetMap();
                AssertSample(t => map[t]);
            }

            File.WriteAllText(file, "not a map");
            // Load gives null for a file that isn't a map rather than throwing.
            Assert.Null(LoadSaveDnpFile.Load(file));
        }

        [Fact]
        public void OpenInAFreshWindowGreysTheFlagsABinaryOutputDoesNotAllow()
        {
            using (var form = new MainForm())
            {
                // The form is shown and DoEvents is run so that layout and the tab switch take
                // effect before the grid sizes and cell states are read.
                form.Show();
                var sample = Sample();
                form.SetMap(t => sample[t]);
                var tc = (TabControl)form.Controls.Find("tc", true)[0];
                tc.SelectedIndex = 3;
                Application.DoEvents();

                // Every tab's grid must end inside its page, so no grid overflows to the right.
                foreach (TabPage page in tc.TabPages)
                    Assert.True(page.Controls.Find("dgv", true)[0].Right <= page.ClientSize.Width, page.Text);
                // the sample's point allows Pulse On (column 3), not Latch On .. Trip (4-7)
                var dgv = (DataGridView)tc.TabPages[3].Controls.Find("dgv", true)[0];
                Assert.False(dgv.Rows[0].Cells[3].ReadOnly);
                Assert.True(dgv.Rows[0].Cells[4].ReadOnly);
            }
        }

        [Fact]
        public void MapSentToTheDeviceIsLoadedBack()
        {
            using (var meter = new MeterRun("7123456"))
            {
                var dc = meter.Info.BuildConnection();
                var send = new LoadSendDevice();
                foreach (var item in Sample())
                    send[item.Key] = item.Value;
                var steps = new List<int>();
                send.Progress += (s, e) => steps.Add(e.Step);

                // The wrong password comes first, so the second Send also shows that a refused
                // send doesn't stop the next one on the same connection from going through.
                send.Send(dc, 1, 4321);
                Assert.Equal("Password incorrect.", send.ErrorMessage);
                send.Send(dc, 1, MeterRun.Password);
                Assert.Equal(string.Empty, send.ErrorMessage);
                Assert.NotEmpty(steps);

                var load = new LoadSendDevice();
                load.Load(dc, 1);
                Assert.Equal(string.Empty, load.ErrorMessage);
                AssertSample(t => load[t]);
                // The connection is left closed once Load has finished.
                Assert.False(dc.IsOpen);
            }
        }

        [Fact]
        public void MeterWithoutDnp3IsRefused()
        {
            using (var meter = new MeterRun("1234567"))
            {
                var load = new LoadSendDevice();
                load.Load(meter.Info.BuildConnection(), 1);
                Assert.Equal("DNP3 is not supported.", load.ErrorMessage);
            }
        }

        [Fact]
        public void MoreThanTheMaximumOfATypeIsNotSent()
        {
            var send = new LoadSendDevice();
            int max = CellType.BinaryInput.Info().MaxCount;
            // One more binary input than the type's MaxCount allows; Send must refuse the whole
            // set with a message naming the type.
            send[CellType.BinaryInput] = Enumerable.Range(0, max + 1).Select(_ => (Cell)new BinaryInputCell()).ToArray();
            using (var meter = new MeterRun())
                send.Send(meter.Info.BuildConnection(), 1, MeterRun.Password);
            Assert.StartsWith("The amount of  'Binary Input' is too large.", send.ErrorMessage);
        }

        [Fact]
        public void CellLayoutHoldsIndexScaleFlagsAndDeadband()
        {
            var ai = new AnalogInputCell { Index = 0x0102, Class = ClassType.Class03, COS = true, SBO = false, ScaleValue = ScaleValues._0_1, Deadband = 2.5m };
            var bytes = new List<byte>();
            ai.Save(bytes);
            // index (big-endian), scale (signed), flag: class bits 0-1 + class-on bit 5, SBO bit 3, COS bit 6, deadband float
            Assert.Equal(new byte[] { 0x01, 0x02, 0xFF, 0x63, 0x40, 0x20, 0x00, 0x00 }, bytes);

            var bo = new BinaryOutputCell { PulseOn = true, LatchOff = true, Trip = true, Class = ClassType.None };
            bytes.Clear();
            bo.Save(bytes);
            // Binary Output keeps its output flags in the scale byte; SBO is on by default
            Assert.Equal(0x15, bytes[2]);
            // Only bit 3 (SBO) is set: class None gives no class bits and no class-on bit, and COS
            // is off.
            Assert.Equal(0x08, bytes[3]);

            var back = new BinaryOutputCell();
            back.Load(bytes.ToArray(), 0);
            Assert.True(back.PulseOn && back.LatchOff && back.Trip && back.SBO);
            Assert.False(back.LatchOn || back.Close || back.COS);
            Assert.Equal(ClassType.None, back.Class);

            var nan = new AnalogInputCell();
            // Index 0x0001, scale 0 and flag 0 are followed by 7F C0 00 00, a NaN as an IEEE
            // float; Load turns it into a deadband of 0.
            nan.Load(new byte[] { 0, 1, 0, 0, 0x7F, 0xC0, 0, 0 }, 0);
            Assert.Equal(0m, nan.Deadband);
        }
    }
}
