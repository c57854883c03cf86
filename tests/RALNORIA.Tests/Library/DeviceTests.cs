using System;
using System.Linq;
using RALNORIA.Base;
using RALNORIA.Base.Modbus;
using RALNORIA.Base.Modbus.Config;
using RALNORIA.Base.Modbus.Online;
using Xunit;

namespace RALNORIA.Tests.Library
{
    public class DeviceTests
    {
        [Fact]
        public void SerialIsReadFromTheMeter()
        {
            using (var meter = new MeterRun("9876543"))
            {
                var dc = meter.Info.BuildConnection();
                dc.Open();
                var serial = new Serial(1);
                Assert.True(serial.Read(dc));
                dc.Close();
                Assert.Equal("9876543", serial.Value);
            }
        }

        [Fact]
        public void MeasurementAndHarmonicGiveTheRegistersFloats()
        {
            using (var meter = new MeterRun())
            {
                var dc = meter.Info.BuildConnection();
                dc.Open();
                Assert.Equal(ResultType.Ok, new CommandWriteFunction6(1, 1051, MeterRun.Password).Excute(dc).Item1.Type);
                var measured = new[] { 230.5f, 231.25f, 229.75f }.SelectMany(BigEndian.GetBytes).ToArray();
                Assert.Equal(ResultType.Ok, new CommandWriteFunction16(1, 40000, measured).Excute(dc).Item1.Type);
                var harmonics = Enumerable.Range(1, 40).Select(i => i * 0.5f).SelectMany(BigEndian.GetBytes).ToArray();
                Assert.Equal(ResultType.Ok, new CommandWriteFunction16(1, 40120, harmonics).Excute(dc).Item1.Type);

                var measurement = new Measurement(1);
                Assert.True(measurement.Read(dc));
                var harmonic = new Harmonic(1, HarmonicType.AmplitudeVa);
                Assert.True(harmonic.Read(dc));
                dc.Close();

                Assert.Equal(230.5f, measurement[Measurement.Field.PhaseVoltageA]);
                Assert.Equal(229.75f, measurement[Measurement.Field.PhaseVoltageC]);
                Assert.Equal(0.5f, harmonic[1]);
                Assert.Equal(20f, harmonic[40]);
                Assert.Equal(0f, harmonic[41]);
            }
        }
    }
}
