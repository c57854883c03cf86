using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RALNORIA.Base.Modbus;
using RALNORIA.Base.Modbus.Config;
using RALNORIA.Settings.Forms;
using RALNORIA.Settings.ItemsForm;
using RALNORIA.Settings.OptionForms;
using RALNORIA.UI;
using Xunit;
using ConfigDateTime = RALNORIA.Base.Modbus.Config.DateTime;

namespace RALNORIA.Tests.Settings
{
    public class SettingsTests
    {
        /// <summary>
        /// New page instances on each call, so no state passes between reads.
        /// </summary>
        private static IChild[] NewPages() => new IChild[]
        {
            new DayLightSavingForm(), new CTForm(), new BacklightForm(), new BuzzerForm(), new DefaultMenuForm(),
            new DigitalOutputBaseForm<DigitalOutputOverCurrent>(),
        };

        private static Config Sample()
        {
            return new Config(1)
            {
                DayLightSaving = new DayLightSaving { Enable = true },
                CT = new CT { PhasePrimaryTurn = 1200, NeutralPrimaryTurn = 50, SecondaryTurn = CT.Secondary._1, NeutralMeasurement = CT.NeutralMeasure.AuxillaryCT, PolarityCorrectionEnable = true },
                Backlight = new Backlight { State = Backlight.StateType.Auto },
                Buzzer = new Buzzer { Enable = true },
                DefaultMenu = new DefaultMenu { Enable = true, TimeMinute = DefaultMenu.TimeType._15, DelaySecond = DefaultMenu.DelayType._25, Items = DefaultMenu.ItemType._2 | DefaultMenu.ItemType._65536 },
                DigitalOutputOverCurrent = new DigitalOutputOverCurrent { Enable = true, PickupValue = 120, DropoutValue = 90 },
            };
        }

        /// <summary>
        /// Each page reads the shown config and writes its own fields into a blank one, so only the
        /// fields the pages hold survive.
        /// </summary>
        private static Config FromPages(Config shown)
        {
            var result = new Config(1);
            foreach (var page in NewPages())
            {
                Assert.True(page.UpdateFormFromConfig(shown));
                page.UpdateConfigFromForm(result);
            }
            return result;
        }

        /// <summary>
        /// Only the six types the pages cover are compared.
        /// </summary>
        private static void AssertSample(Config config)
        {
            var sample = Sample();
            foreach (var t in new[] { typeof(DayLightSaving), typeof(CT), typeof(Backlight), typeof(Buzzer), typeof(DefaultMenu), typeof(DigitalOutputOverCurrent) })
                Assert.True(sample[t].EqualWith(config[t]), t.Name);
        }

        [Fact]
        public void PagesToFileAndBackKeepEveryField()
        {
            var file = Path.GetTempFileName();
            Assert.True(FromPages(Sample()).WriteToFile(file));

            var read = new Config(1);
            Assert.True(read.ReadFromFile(file));
            AssertSample(FromPages(read));
        }

        [Fact]
        public void DefaultResourceGivesThePageDefaults()
        {
            var assembly = typeof(RALNORIA.Settings.MainForm).Assembly;
            var data = assembly.ReadBinaryResource("cfg_default.bin");
            // The default resource is 757 bytes. Its CT equals a new CT, and the CT page keeps it
            // unchanged.
            Assert.Equal(757, data.Length);
            var file = Path.GetTempFileName();
            File.WriteAllBytes(file, data);

            var config = new Config(1);
            Assert.True(config.ReadFromFile(file));
            Assert.True(new CT().EqualWith(config.CT));
            Assert.True(FromPages(config).CT.EqualWith(config.CT));
        }

        [Fact]
        public void PagesToDeviceAndBack()
        {
            using (var meter = new MeterRun())
            {
                var dc = meter.Info.BuildConnection();
                dc.Open();
                // A wrong password gives false with the message. The right one then succeeds on
                // the same connection.
                Assert.Equal((false, "Password incorrect."), FromPages(Sample()).WriteToDevice(dc, 4321).ToValueTuple());
                Assert.True(FromPages(Sample()).WriteToDevice(dc, MeterRun.Password).Item1);
                var read = new Config(1);
                Assert.True(read.ReadFromDevice(dc));
                dc.Close();
                AssertSample(FromPages(read));
            }
        }

        [Theory]
        [InlineData("1234567", 3, 1, 1)]    // Persian 1403/01/01
        [InlineData("7123456", 24, 3, 20)]  // Gregorian
        public void DateTimeIsWrittenInTheMetersCalendar(string serial, int year, int month, int day)
        {
            using (var meter = new MeterRun(serial))
            {
                var dc = meter.Info.BuildConnection();
                dc.Open();
                var write = new Config(1) { DateTime = new ConfigDateTime { Value = new System.DateTime(2024, 3, 20, 13, 45, 30) } };
                Assert.True(write.WriteToDevice(dc, MeterRun.Password).Item1);
                // Registers 1000 to 1005 hold hour, minute, second, year, month and day, each as
                // one 16-bit big-endian value.
                var (result, data) = new CommandReadFunction3(1, 1000, 6).Execute(dc);
                var read = new Config(1);
                Assert.True(read.ReadFromDevice(dc));
                dc.Close();

                Assert.Equal(ResultType.Ok, result.Type);
                // The year holds its last two digits: 2024 gives 24, and Persian 1403 gives 3.
                // Both read back as the same date.
                Assert.Equal(new byte[] { 0, 13, 0, 45, 0, 30, 0, (byte)year, 0, (byte)month, 0, (byte)day }, data);
                Assert.Equal(new System.DateTime(2024, 3, 20, 13, 45, 30), read.DateTime.Value);
            }
        }

        [Fact]
        public void OptionDialogsGiveBackTheTypedValueWithinTheRange()
        {
            // 255 is over Maximum and is held at 254.
            var range = new RangeForm { Minimum = 0, Maximum = 254, Increment = 1, Value = 255 };
            Assert.Equal(254, range.Value);
            range.Value = 0;
            TypeInto(range, "nud", "7");
            Assert.Equal(7, range.Value);

            var hourMinute = new HourMinuteForm { HourValue = 0, MinuteValue = 0 };
            TypeInto(hourMinute, "nudHour", "7");
            // 99 minutes is held at 59.
            TypeInto(hourMinute, "nudMinute", "99");
            Assert.Equal((7, 59), (hourMinute.HourValue, hourMinute.MinuteValue));
        }

        private static void TypeInto(Form dialog, string name, string text)
        {
            var nud = (NumericUpDown)dialog.Controls.Find(name, true)[0];
            // Text goes into the inner TextBox, as a user would type it, and the dialog's value
            // must take it up.
            nud.Controls.OfType<TextBox>().Single().Text = text;
        }

        [Fact]
        public void DateTimeOfNoDayFallsBackToTheYear2000()
        {
            // A DateTime child read from all-zero registers is no valid date: it falls back to 2000-01-01.
            var child = new ConfigDateTime { IsGregorian = true };
            // Register address 1000 with 12 zero bytes.
            child.Read(1000, new byte[12]);
            Assert.Equal(new System.DateTime(2000, 1, 1), child.Value);
        }

        [Fact]
        public void EqualWithTellsWhatSaveToDeviceSkips()
        {
            Assert.True(new CT { PhasePrimaryTurn = 700 }.EqualWith(new CT { PhasePrimaryTurn = 700 }));
            Assert.False(new CT { PhasePrimaryTurn = 700 }.EqualWith(new CT()));
            // Null, and a child of another type, are not equal.
            Assert.False(new CT().EqualWith(null));
            Assert.False(new Buzzer().EqualWith(new DayLightSaving()));
            Assert.False(new ConfigDateTime { IsGregorian = true, Value = new System.DateTime(2024, 1, 1) }
                .EqualWith(new ConfigDateTime { IsGregorian = true, Value = new System.DateTime(2024, 1, 2) }));
        }
    }
}
