/*
 * Stores the nominal frequency choice as one enum index in register 1252, read from the low byte
 * and written back by Write and WriteArray; EqualWith matches only another Frequency with the same
 * Type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace RALNORIA.Base.Modbus.Config
{
	public class Frequency : ConfigChild
	{
		const int ADDRESS = 1252;

		public Frequency() : base() { }

		/// <summary>
		/// _50Hz is stored as 0 and _60Hz as 1, not as the numbers 50 or 60.
		/// </summary>
		public enum FrequencyType : ushort
		{
			[Description("50 Hz")]
			_50Hz,
			[Description("60 Hz")]
			_60Hz,
		}

		public FrequencyType Type { get; set; }

		internal override void Read(int baseAddress, byte[] data)
		{
			// With baseAddress 1252 the offset is 0, so the value comes from data[1].
			int i = ADDRESS - baseAddress;
			i *= 2;

			Type = (FrequencyType)data[i + 1];
			i += 2;
		}
		internal override CommandWriteFunction6[] Write(byte netNumber)
		{
			List<CommandWriteFunction6> list = new List<CommandWriteFunction6>();
			ushort address = ADDRESS;

			list.Add(new CommandWriteFunction6(netNumber, address, (ushort)Type));
			address++;

			return list.ToArray();
		}
		internal override void WriteArray(int baseAddress, ushort[] array)
		{
			int i = ADDRESS - baseAddress;

			array[i] = (ushort)Type;
			i++;
		}

		internal override bool SendSaveConfig { get { return true; } }
		internal override bool LoadSaveInFile { get { return true; } }

		public override bool EqualWith(ConfigChild cc)
		{
			if (cc == null)
				return false;

			if (cc.GetType() != typeof(Frequency))
				return false;
			Frequency tmp = cc as Frequency;
			return
				tmp.Type == Type;
		}
	}
}
