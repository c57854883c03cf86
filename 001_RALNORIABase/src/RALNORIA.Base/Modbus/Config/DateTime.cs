/*
 * Mirrors a device clock kept in six Modbus registers from 1000: hour, minute, second, two-digit
 * year, month, day. Read unpacks them from a byte buffer, Write and WriteArray emit them back, and
 * Value converts them to and from System.DateTime in the calendar IsGregorian selects.
 */
using System;
using System.Collections.Generic;

namespace RALNORIA.Base.Modbus.Config
{
	public class DateTime : ConfigChild
	{
		const int ADDRESS = 1000;

		/// <summary>
		/// Day and month default to 1 so Value is valid from the start: with IsGregorian false and
		/// Year 0 it yields Persian 1400/01/01 00:00:00.
		/// </summary>
		public DateTime() : base()
		{
			Second = 0;
			Minute = 0;
			Hour = 0;
			Day = 1;
			Month = 1;
			Year = 0;
			IsGregorian = false;
		}

		internal ushort Second { get; set; }
		internal ushort Minute { get; set; }
		internal ushort Hour { get; set; }
		internal ushort Day { get; set; }
		internal ushort Month { get; set; }
		internal ushort Year { get; set; }
		public bool IsGregorian { get; set; }
		public System.DateTime Value
		{
			get
			{
				int y = Year;
				// Two-digit years expand by calendar: Gregorian 24 gives 2024; Persian values
				// above 80 go to the 1300s and the rest to the 1400s, so 99 gives 1399 and 3 gives
				// 1403.
				if (IsGregorian)
				{
					y = Year + 2000;
					return new System.DateTime(y, Month, Day, Hour, Minute, Second, new System.Globalization.GregorianCalendar());
				}
				else
				{
					if (Year > 80)
						y = Year + 1300;
					else
						y = Year + 1400;
					// An impossible date in the chosen calendar, such as month 13, makes this
					// constructor throw.
					return new System.DateTime(y, Month, Day, Hour, Minute, Second, new System.Globalization.PersianCalendar());
				}
			}
			set
			{
				if (IsGregorian)
				{
					// Only the year modulo 100 is kept, so 2024 stores 24, which the getter
					// expands back.
					Year = (ushort)(value.Year % 100);
					Month = (ushort)value.Month;
					Day = (ushort)value.Day;

				}
				else
				{
					SMAH1.Persian.Date pd = new SMAH1.Persian.Date(value);
					Year = (ushort)(pd.Year % 100);
					Month = (ushort)pd.Month;
					Day = (ushort)pd.DayOfMonth;
				}

				Hour = (ushort)value.Hour;
				Minute = (ushort)value.Minute;
				Second = (ushort)value.Second;
			}
		}

		internal override void Read(int baseAddress, byte[] data)
		{
			int i = ADDRESS - baseAddress;
			i *= 2;

			// Only the low byte of each register is taken, at i + 1, because the buffer holds two
			// bytes per register.
			Hour = data[i + 1];
			i += 2;
			Minute = data[i + 1];
			i += 2;
			Second = data[i + 1];
			i += 2;
			Year = data[i + 1];
			i += 2;
			Month = data[i + 1];
			i += 2;
			Day = data[i + 1];
			i += 2;

			try
			{
				// Reading Value here only validates the fields: if it throws, the catch resets
				// them to 2000-01-01 00:00:00 through the setter, in whichever calendar
				// IsGregorian selects.
				System.DateTime dt = Value;
			}
			catch
			{
				Value = new System.DateTime(2000, 1, 1, 0, 0, 0, new System.Globalization.GregorianCalendar());
			}
		}
		internal override CommandWriteFunction6[] Write(byte netNumber)
		{
			List<CommandWriteFunction6> list = new List<CommandWriteFunction6>();
			ushort address = ADDRESS;

			list.Add(new CommandWriteFunction6(netNumber, address, Hour));
			address++;
			list.Add(new CommandWriteFunction6(netNumber, address, Minute));
			address++;
			list.Add(new CommandWriteFunction6(netNumber, address, Second));
			address++;
			list.Add(new CommandWriteFunction6(netNumber, address, Year));
			address++;
			list.Add(new CommandWriteFunction6(netNumber, address, Month));
			address++;
			list.Add(new CommandWriteFunction6(netNumber, address, Day));
			address++;

			return list.ToArray();
		}
		internal override void WriteArray(int baseAddress, ushort[] array)
		{
			// Not doubled, unlike Read, because the array has one element per register.
			int i = ADDRESS - baseAddress;

			array[i] = Hour;
			i++;
			array[i] = Minute;
			i++;
			array[i] = Second;
			i++;
			array[i] = Year;
			i++;
			array[i] = Month;
			i++;
			array[i] = Day;
			i++;
		}

		internal override bool SendSaveConfig { get { return false; } }
		internal override bool LoadSaveInFile { get { return false; } }

		public override bool EqualWith(ConfigChild cc)
		{
			if (cc == null)
				return false;

			if (cc.GetType() != typeof(DateTime))
				return false;
			DateTime tmp = cc as DateTime;
			// IsGregorian is not compared, so equal register fields compare equal even under
			// different calendars.
			return
				tmp.Second == Second &&
				tmp.Minute == Minute &&
				tmp.Hour == Hour &&
				tmp.Day == Day &&
				tmp.Month == Month &&
				tmp.Year == Year;
		}
	}
}
