using System.IO;
using RALNORIA.Base.Modbus.Config;
using Xunit;
using Record = RALNORIA.Base.Modbus.Config.Record;

namespace RALNORIA.Tests.Library
{
    public class ConfigFileTests
    {
        [Fact]
        public void WriteToFileThenReadFromFileGivesTheChildrenBack()
        {
            var file = Path.GetTempFileName();
            var config = new Config(1)
            {
                PT = new PT { PrimaryTurn = 20000, SecondaryTurn = 110 },
                Record = new Record { RecordingEnable = true, WindowTimeMinute = Record.WindowTime._15 },
                Buzzer = new Buzzer { Enable = true },
            };
            Assert.True(config.WriteToFile(file));
            Assert.Equal(757, new FileInfo(file).Length);

            var loaded = new Config(1);
            Assert.True(loaded.ReadFromFile(file));

            Assert.Equal(20000UL, loaded.PT.PrimaryTurn);
            Assert.Equal(110UL, loaded.PT.SecondaryTurn);
            Assert.True(loaded.Record.RecordingEnable);
            Assert.Equal(Record.WindowTime._15, loaded.Record.WindowTimeMinute);
            Assert.True(loaded.Buzzer.Enable);
            Assert.True(loaded.PT.EqualWith(config.PT));
        }

        [Fact]
        public void FileWithAnotherHeaderIsRefused()
        {
            var file = Path.GetTempFileName();
            new Config(1).WriteToFile(file);
            var bytes = File.ReadAllBytes(file);
            bytes[9] = (byte)'X';
            File.WriteAllBytes(file, bytes);

            Assert.False(new Config(1).ReadFromFile(file));
        }
    }
}
