/*
 * Exercises the UI library: the connection form honouring its lock flags, ConnectionInfo equality
 * across serial and TCP kinds, and copies of the shared settings keeping separate custom values.
 */
using RALNORIA.UI;
using Xunit;

namespace RALNORIA.Tests.Library
{
    public class UiLibraryTests
    {
        [Fact]
        public void ConnectionFormKeepsBaudRateAndParityLockedWhenAsked()
        {
            using (var form = new ConnectionForm(new ConnectionInfo(), false, false) { SupportChangeBaudRate = false, SupportChangeParity = false })
            {
                form.Show();
                // Find searches nested controls too, so the combo boxes may sit inside containers.
                Assert.False(form.Controls.Find("cbxBaudRate", true)[0].Enabled);
                Assert.False(form.Controls.Find("cbxParity", true)[0].Enabled);
                form.Close();
            }
        }

        [Fact]
        public void ConnectionInfoOfAnotherKindIsNotEqualAndAnUnsetOneHashes()
        {
            var serial = new ConnectionInfo { NetIp = "127.0.0.1", NetPort = 502 };
            // Only IsTcp differs, and equality is checked in both directions.
            var tcp = new ConnectionInfo { IsTcp = true, NetIp = "127.0.0.1", NetPort = 502, SerialPort = serial.SerialPort };
            Assert.False(tcp.Equals(serial));
            Assert.False(serial.Equals(tcp));
            // Two default instances must give the same hash even with their fields unset.
            Assert.Equal(new ConnectionInfo().GetHashCode(), new ConnectionInfo().GetHashCode());
        }

        [Fact]
        public void ACopyOfTheSettingsHasItsOwnCustomValues()
        {
            // Instance is shared across tests, so the key is reset to empty at the end.
            var settings = RALNORIA.UI.Settings.Instance;
            settings["test"] = "original";
            var copy = settings.CreateCopy();
            copy["test"] = "copy";
            Assert.Equal("original", settings["test"]);

            // After CopyFrom, later changes to settings must not reach the copy.
            settings.CopyFrom(copy);
            settings["test"] = "changed";
            Assert.Equal("copy", copy["test"]);
            settings["test"] = "";
        }
    }
}
