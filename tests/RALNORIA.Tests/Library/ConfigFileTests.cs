/*
 * Writes a Config to a file, replaces byte 9 with 'X', and expects ReadFromFile to refuse it, so
 * that byte is checked when reading.
 */
using System.IO;
using RALNORIA.Base.Modbus.Config;
using Xunit;

namespace RALNORIA.Tests.Library
{
    public class ConfigFileTests
    {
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
