/*
 * Models one point of a point map as a fixed 8-byte record: a 16-bit index, a scale byte, a flag
 * byte and a big-endian float deadband. The flag byte packs the class, SBO in bit 3 and COS in bit
 * 6. The scale byte holds either a scale value or, for types whose info says so, control bits.
 * Save, Load, CopyFromCell and IsEqualCell all branch on IsScaleFlag, so they write, read, copy or
 * compare only the scale field that is in use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SMAH1;

namespace RALNORIA.Base.DnpMap
{
	public abstract class Cell
	{
		/// <summary>
		/// Matches the layout Save writes and Load reads: 2 bytes for the index, 1 for scale, 1 for
		/// flag and 4 for the deadband.
		/// </summary>
		public const int CELL_LENGTH = 8;
		public const int RESERVE_INDEX = 32000;

		public UInt16 Index { get; set; }

		public byte Flag { get; set; }

		public decimal Deadband { get; set; }

		public bool IsScaleFlag { get; private set; }

		public ScaleValues ScaleValue { get; set; }

		public byte ScaleFlag { get; set; }

		public CellType Type { get; protected set; }

		protected internal Cell(CellType type)
		{
			Type = type;
			IsScaleFlag = type.Info().IsScaleFlag;
			ScaleValue = ScaleValues._1;
			ScaleFlag = 0;

			Erase();
		}

		/// <summary>
		/// Resets to defaults: index 0, deadband 65535, no class, COS off and SBO on. This leaves
		/// Flag at 0x08 and ScaleFlag at 0.
		/// </summary>
		protected void Erase()
		{
			Index = 0;
			Deadband = UInt16.MaxValue;
			ScaleValue = ScaleValues._1;
			ScaleFlag = 0;

			Flag = 0;
			Class = ClassType.None;
			COS = false;
			SBO = true;

			PulseOn = false;
			LatchOn = false;
			LatchOff = false;
			Close = false;
			Trip = false;
		}

		private bool GetBitFlag(int index)
		{
			if (index > 7 || index < 0) throw new ArgumentException("index");
			return ((Flag & (1 << index)) >> index) == 1;
		}

		private void SetBitFlag(int index, bool value)
		{
			if (index > 7 || index < 0) throw new ArgumentException("index");
			if (value)
			{
				Flag = (byte)(Flag | (1 << index));
			}
			else
			{
				Flag = (byte)(Flag & ~(1 << index));
			}
		}

		private bool GetBitScale(int index)
		{
			if (index > 7 || index < 0) throw new ArgumentException("index");
			return ((ScaleFlag & (1 << index)) >> index) == 1;
		}

		private void SetBitScale(int index, bool value)
		{
			if (index > 7 || index < 0) throw new ArgumentException("index");
			if (value)
			{
				ScaleFlag = (byte)(ScaleFlag | (1 << index));
			}
			else
			{
				ScaleFlag = (byte)(ScaleFlag & ~(1 << index));
			}
		}

		/// <summary>
		/// Bit 5 says whether a class is assigned, and only then do bits 0-1 name it. So Flag 0x22
		/// reads as Class02, while 0x02 reads as None.
		/// </summary>
		public ClassType Class
		{
			get
			{
				var rc = ClassType.None;
				if (GetBitFlag(5))
				{
					switch (Flag & 0x3)
					{
						case 0x00: rc = ClassType.Class0; break;
						case 0x01: rc = ClassType.Class01; break;
						case 0x02: rc = ClassType.Class02; break;
						case 0x03: rc = ClassType.Class03; break;
					}
				}
				return rc;
			}
			set
			{
				var bit = false;
				byte cls = 0;
				switch (value)
				{
					case ClassType.None: bit = false; cls = 0x00; break;
					case ClassType.Class0: bit = true; cls = 0x00; break;
					case ClassType.Class01: bit = true; cls = 0x01; break;
					case ClassType.Class02: bit = true; cls = 0x02; break;
					case ClassType.Class03: bit = true; cls = 0x03; break;
				}
				// The two class bits are cleared first so the OR can't mix the old and new
				// numbers. None, and any value not listed, clears both bits and bit 5.
				Flag = (byte)(Flag & (~(byte)0x03));
				Flag = (byte)(Flag | (cls & 0x03));
				SetBitFlag(5, bit);
			}
		}

		public bool COS
		{
			get { return GetBitFlag(6); }
			set { SetBitFlag(6, value); }
		}

		public bool SBO
		{
			get { return GetBitFlag(3); }
			set { SetBitFlag(3, value); }
		}

		public bool PulseOn
		{
			get { return GetBitScale(0); }
			set { SetBitScale(0, value); }
		}

		public bool LatchOn
		{
			get { return GetBitScale(1); }
			set { SetBitScale(1, value); }
		}

		public bool LatchOff
		{
			get { return GetBitScale(2); }
			set { SetBitScale(2, value); }
		}

		public bool Close
		{
			get { return GetBitScale(3); }
			set { SetBitScale(3, value); }
		}

		public bool Trip
		{
			get { return GetBitScale(4); }
			set { SetBitScale(4, value); }
		}

		public virtual void Save(List<byte> lst)
		{
			// Types with IsScaleFlag write their control bits; the others write the numeric code
			// of the scale value.
			byte scale = IsScaleFlag ? ScaleFlag : (byte)ScaleValue;
			lst.AddRange(BigEndian.GetBytes(Index));
			lst.Add(scale);
			lst.Add(Flag);
			// The deadband goes out as a 4-byte float, so any decimal precision beyond a float is
			// lost on a round trip.
			lst.AddRange(BigEndian.GetBytes((float)Deadband));
		}

		/// <summary>
		/// Reads the layout Save writes, starting at start, so data must hold at least start + 8
		/// bytes.
		/// </summary>
		public virtual void Load(byte[] data, int start)
		{
			Index = BigEndian.ToUInt16(data, start);
			var scale = data[start + 2];
			Flag = data[start + 3];
			var dead = BigEndian.ToFloat32(data, start + 4);
			// A NaN or infinite float can't be converted to decimal, so it is stored as 0.
			Deadband = (float.IsNaN(dead) || float.IsInfinity(dead)) ? 0M : (decimal)dead;
			ScaleFlag = IsScaleFlag ? scale : (byte)0;
			// The scale byte is read as signed, so 0xFF becomes -1. For scale-flag types, the
			// unused ScaleValue is set to the enum's 0 value.
			ScaleValue = (ScaleValues)(IsScaleFlag ? 0 : (int)(sbyte)scale);
		}

		public override string ToString()
		{
			return string.Format("Index: {0}", Index);
		}

		/// <summary>
		/// Requires the same Type and copies only the scale field that type uses; copying Flag also
		/// brings over class, COS and SBO.
		/// </summary>
		protected void CopyFromCell(Cell src)
		{
			if (Type != src.Type) throw new ArgumentException("Mistake type.");

			Index = src.Index;
			if (IsScaleFlag) ScaleFlag = src.ScaleFlag;
			else ScaleValue = src.ScaleValue;
			Deadband = src.Deadband;
			Flag = src.Flag;
		}

		/// <summary>
		/// A different Type throws rather than returning false, and the scale field the type
		/// doesn't use is ignored.
		/// </summary>
		protected bool IsEqualCell(Cell src)
		{
			if (Type != src.Type) throw new ArgumentException("Mistake type.");

			if (Index != src.Index) return false;
			if (IsScaleFlag && (ScaleFlag != src.ScaleFlag)) return false;
			if (!IsScaleFlag && (ScaleValue != src.ScaleValue)) return false;
			if (Deadband != src.Deadband) return false;
			if (Flag != src.Flag) return false;

			return true;
		}

		/// <summary>
		/// Reserve Indexを利用中か取得する
		/// </summary>
		public bool IsReserve
		{
			get { return Index == RESERVE_INDEX; }
		}
	}

	#region CellTypeInfo
	public class CellTypeInfo
	{
		/// <summary>
		/// Parses the enum field's descriptions: entry 0 is the title, entry 1 is the tab-separated
		/// max count, start object index and count address, and entry 2 is the IsScaleFlag text.
		/// For example, "100\t1\t16" gives 100, 1 and 16. Malformed text makes the Parse calls
		/// throw.
		/// </summary>
		internal CellTypeInfo(CellType fld)
		{
			Field = fld;

			Title = EnumInfoBase<CellType>.GetFieldDescription(fld, 0);
			var tmp = EnumInfoBase<CellType>.GetFieldDescription(fld, 1).Split('\t');
			MaxCount = ushort.Parse(tmp[0]);
			StartObjectIndex = ushort.Parse(tmp[1]);
			CountAddress = byte.Parse(tmp[2]);
			IsScaleFlag = bool.Parse(EnumInfoBase<CellType>.GetFieldDescription(fld, 2));
		}

		/// <summary>
		/// セルタイプ定義
		/// </summary>
		public CellType Field { get; protected set; }
		/// <summary>
		/// 名称
		/// </summary>
		public string Title { get; protected set; }
		/// <summary>
		/// 最大数
		/// </summary>
		public ushort MaxCount { get; protected set; }
		/// <summary>
		/// オブジェクトグループにおけるインデックスの開始番号
		/// </summary>
		public ushort StartObjectIndex { get; protected set; }
		/// <summary>
		/// Index Raw Address
		/// </summary>
		public byte CountAddress { get; protected set; }
		/// <summary>
		/// Scale or Flag
		/// </summary>
		public bool IsScaleFlag { get; set; }
	}
	#endregion
}
