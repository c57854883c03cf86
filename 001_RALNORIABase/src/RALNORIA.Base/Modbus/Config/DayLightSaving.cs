/*
 * Maps one on/off flag to Modbus register 1006, directly after the clock registers at 1000–1005.
 * Read treats any nonzero low byte as enabled, and Write and WriteArray emit 1 or 0.
 */
using System.Collections.Generic;

namespace RALNORIA.Base.Modbus.Config
{
	public class DayLightSaving : ConfigChild
	{
		const int ADDRESS = 1006;

		public DayLightSaving() : base() { }

		public bool Enable { get; set; }

		internal override void Read(int baseAddress, byte[] data)
		{
			// With baseAddress 1000 this gives byte offset 12, so the flag is read from data[13].
			int i = ADDRESS - baseAddress;
			i *= 2;

			Enable = data[i + 1] != 0;
			i += 2;
		}
		internal override CommandWriteFunction6[] Write(byte netNumber)
		{
			List<CommandWriteFunction6> list = new List<CommandWriteFunction6>();
			ushort address = ADDRESS;

			list.Add(new CommandWriteFunction6(netNumber, address, (ushort)(Enable ? 1 : 0)));
			address++;

			return list.ToArray();
		}
		internal override void WriteArray(int baseAddress, ushort[] array)
		{
			int i = ADDRESS - baseAddress;

			array[i] = (ushort)(Enable ? 1 : 0);
			i++;
		}

		internal override bool SendSaveConfig { get { return true; } }
		internal override bool LoadSaveInFile { get { return true; } }

		public override bool EqualWith(ConfigChild cc)
		{
			if (cc == null)
				return false;

			if (cc.GetType() != typeof(DayLightSaving))
				return false;
			DayLightSaving tmp = cc as DayLightSaving;
			return
				tmp.Enable == Enable;
		}
	}
}
