using RALNORIA.Base.Download;
using Xunit;

namespace RALNORIA.Tests.Library
{
    public class DownloadTests
    {
        [Fact]
        public void AFileTheMeterDoesNotHaveEndsInAnError()
        {
            using (var meter = new MeterRun())
            {
                // The new meter's data folder is empty, so the record download must raise
                // DownloadError and leave Result null.
                var connection = new Connection();
                Assert.True(connection.Open("127.0.0.1", (ushort)meter.Server.DownloadPort));
                var record = new DownloadRecord(connection);
                DownloadErrorEventArgs error = null;
                record.DownloadError += (s, e) => error = e;
                record.Start();
                connection.Close();

                Assert.NotNull(error);
                Assert.Null(record.Result);
            }
        }
    }
}
