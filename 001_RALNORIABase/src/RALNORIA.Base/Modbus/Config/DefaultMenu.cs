/*
 * Holds the default-menu settings in five Modbus registers from 1254: enable flag, time index, a
 * 32-bit item mask split over two registers, and delay index. Read, Write and WriteArray all walk
 * that same order, and EqualWith compares all four properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace RALNORIA.Base.Modbus.Config
{
	public class DefaultMenu : ConfigChild
	{
		const int ADDRESS = 1254;

		public DefaultMenu() : base() { }

		/// <summary>
		/// Values are positions 0–5, not minutes: the register holds the index, so _15 is sent as 3
		/// and the Description gives the shown text.
		/// </summary>
		public enum TimeType : ushort
		{
			[Description("2")]
			_2,
			[Description("5")]
			_5,
			[Description("10")]
			_10,
			[Description("15")]
			_15,
			[Description("20")]
			_20,
			[Description("30")]
			_30,
		}
		/// <summary>
		/// Each bit is one item whose Description is its label; the largest flag, _65536, is bit
		/// 16, so it lands in the second of the two mask registers.
		/// </summary>
		[Flags]
		public enum ItemType : ulong
		{
			[Description("None")]
			None = 0,
			[Description("Vph, Vu")]
			_1 = 1,
			[Description("Vli, Vu")]
			_2 = 2,
			[Description("I, Iu")]
			_4 = 4,
			[Description("Pt, Qt, St, Freq")]
			_8 = 8,
			[Description("Pph, Pt")]
			_16 = 16,
			[Description("Qph, Qt")]
			_32 = 32,
			[Description("Sph, St")]
			_64 = 64,
			[Description("PF, PFavg")]
			_128 = 128,
			[Description("dPF, dPFavg")]
			_256 = 256,
			[Description("PF, dPF")]
			_512 = 512,
			[Description("Vph, I, P, Q, PF, F")]
			_1024 = 1024,
			[Description("Vli, I, P, Q, PF, F")]
			_2048 = 2048,
			[Description("Vavg, THD-V")]
			_4096 = 4096,
			[Description("Iavg, Iu, In, THD-I")]
			_8192 = 8192,
			[Description("Iavg, Iu, In, TDD-I")]
			_16384 = 16384,
			[Description("V CF")]
			_32768 = 32768,
			[Description("I KF, I CF")]
			_65536 = 65536,
		}
		/// <summary>
		/// Like TimeType, the register holds the index 0–4, so _25 is sent as 3.
		/// </summary>
		public enum DelayType : ushort
		{
			[Description("10")]
			_10,
			[Description("15")]
			_15,
			[Description("20")]
			_20,
			[Description("25")]
			_25,
			[Description("30")]
			_30,
		}

		public bool Enable { get; set; }
		public TimeType TimeMinute { get; set; }
		public ItemType Items { get; set; }
		public DelayType DelaySecond { get; set; }

		internal override void Read(int baseAddress, byte[] data)
		{
			int i = ADDRESS - baseAddress;
			i *= 2;

			Enable = data[i + 1] != 0;
			i += 2;
			// The enum casts take the raw byte without a range check, so an unknown byte becomes
			// an undefined enum value.
			TimeMinute = (TimeType)data[i + 1];
			i += 2;
			// The low word sits at ADDRESS + 2 and the high word at ADDRESS + 3; e.g. words 1 then
			// 1 give 65537, which is _1 | _65536.
			Items = (ItemType)(BigEndian.ToUInt16(data, i + 2) * 65536ul + BigEndian.ToUInt16(data, i));
			i += 4;
			DelaySecond = (DelayType)data[i + 1];
			i += 2;
		}
		internal override CommandWriteFunction6[] Write(byte netNumber)
		{
			List<CommandWriteFunction6> list = new List<CommandWriteFunction6>();
			ushort address = ADDRESS;

			list.Add(new CommandWriteFunction6(netNumber, address, (ushort)(Enable ? 1 : 0)));
			address++;
			list.Add(new CommandWriteFunction6(netNumber, address, (ushort)TimeMinute));
			address++;
			// Low word first, matching Read: 65537 % 65536 = 1 goes to 1256 and 65537 / 65536 = 1
			// to 1257; bits above 31 are dropped by the ushort cast.
			list.Add(new CommandWriteFunction6(netNumber, address, (ushort)((ulong)Items % 65536ul)));
			address++;
			list.Add(new CommandWriteFunction6(netNumber, address, (ushort)((ulong)Items / 65536ul)));
			address++;
			list.Add(new CommandWriteFunction6(netNumber, address, (ushort)DelaySecond));
			address++;

			return list.ToArray();
		}
		internal override void WriteArray(int baseAddress, ushort[] array)
		{
			int i = ADDRESS - baseAddress;

			array[i] = (ushort)(Enable ? 1 : 0);
			i++;
			array[i] = (ushort)TimeMinute;
			i++;
			array[i] = (ushort)((ulong)Items % 65536ul);
			i++;
			array[i] = (ushort)((ulong)Items / 65536ul);
			i++;
			array[i] = (ushort)DelaySecond;
			i++;
		}

		internal override bool SendSaveConfig { get { return true; } }
		internal override bool LoadSaveInFile { get { return true; } }

		public override bool EqualWith(ConfigChild cc)
		{
			if (cc == null)
				return false;

			if (cc.GetType() != typeof(DefaultMenu))
				return false;
			DefaultMenu tmp = cc as DefaultMenu;
			return
				tmp.Enable == Enable &&
				tmp.TimeMinute == TimeMinute &&
				tmp.Items == Items &&
				tmp.DelaySecond == DelaySecond;
		}
	}
}
