/*
 * Stores the wiring scheme as one enum index in Modbus register 1253, between Frequency at 1252
 * and the default-menu block at 1254. Read takes the low byte, and Write and WriteArray send the
 * index back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace RALNORIA.Base.Modbus.Config
{
	public class ElectricalWiring : ConfigChild
	{
		const int ADDRESS = 1253;

		public ElectricalWiring() : base() { }

		/// <summary>
		/// Register values are 0–3 in declaration order, e.g. _3WireDelta2CT is 2; the Description
		/// is the display text.
		/// </summary>
		public enum ElectricalWiringType : ushort
		{
			[Description("4Wire-Wye")]
			_4WireWye,
			[Description("4Wire-Delta")]
			_4WireDelta,
			[Description("3Wire-Delta 2CT")]
			_3WireDelta2CT,
			[Description("3Wire-Delta 3CT")]
			_3WireDelta3CT,
		}

		public ElectricalWiringType Type { get; set; }

		internal override void Read(int baseAddress, byte[] data)
		{
			int i = ADDRESS - baseAddress;
			i *= 2;

			// No range check: a byte above 3 becomes an undefined enum value, which Write sends
			// back unchanged.
			Type = (ElectricalWiringType)data[i + 1];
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

			if (cc.GetType() != typeof(ElectricalWiring))
				return false;
			ElectricalWiring tmp = cc as ElectricalWiring;
			return
				tmp.Type == Type;
		}
	}
}
