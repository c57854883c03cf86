/*
 * Models configurable digital output thresholds in Modbus registers. DigitalOutputBase owns one
 * six-register block (enable, pickup value, pickup delay, dropout value, dropout delay, output
 * number), and Read, Write and WriteArray all walk it in that order from Address. Each of the 33
 * subclasses only fixes the block start, a title, a unit and the Minimum..Maximum range; their
 * blocks sit six registers apart from 1054 up to 1251. DigitalOutputBasic stands apart, with two
 * option registers at 1052–1053.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace RALNORIA.Base.Modbus.Config
{
	public abstract class DigitalOutputBase : ConfigChild
	{
		/// <summary>
		/// First register of the block; Read, Write and WriteArray use it where the other types use
		/// a fixed ADDRESS constant.
		/// </summary>
		internal int Address { get; private set; }
		public string Title { get; private set; }
		public string Dimension { get; private set; }
		public ushort Minimum { get; private set; }
		public ushort Maximum { get; private set; }
		/// <summary>
		/// Not applied in this class: Minimum, Maximum and the register values all stay raw
		/// integers.
		/// </summary>
		public byte DecimalPlace { get; private set; }

		public bool Enable { get; set; }

		ushort _pickupValue;
		public ushort PickupValue
		{
			get
			{
				return _pickupValue;
			}
			set
			{
				// An out-of-range assignment is silently ignored and the old value stays; the
				// range is the subclass's Minimum..Maximum, e.g. 0–6000 for over current.
				if (value >= Minimum && value <= Maximum)
					_pickupValue = value;
			}
		}

		ushort _pickupDelay;
		public ushort PickupDelay
		{
			get
			{
				return _pickupDelay;
			}
			set
			{
				// Accepts 0–254 only, while the constructor starts both delays at 255, so 255 can
				// come from the constructor or Read but never from this setter.
				if (value >= 0 && value <= 254)
					_pickupDelay = value;
			}
		}

		ushort _dropoutValue;
		public ushort DropoutValue
		{
			get
			{
				return _dropoutValue;
			}
			set
			{
				if (value >= Minimum && value <= Maximum)
					_dropoutValue = value;
			}
		}

		ushort _dropoutDelay;
		public ushort DropoutDelay
		{
			get
			{
				return _dropoutDelay;
			}
			set
			{
				if (value >= 0 && value <= 254)
					_dropoutDelay = value;
			}
		}

		ushort _digitalOutput;
		public ushort DigitalOutput
		{
			get
			{
				return _digitalOutput;
			}
			set
			{
				// Accepts 0–15; any other value is ignored.
				if (value >= 0 && value <= 15)
					_digitalOutput = value;
			}
		}

		/// <summary>
		/// Defaults put pickup at Maximum and dropout at Minimum, the two ends of the allowed
		/// range, with both delays at 255 and output 0.
		/// </summary>
		internal DigitalOutputBase(int address, string title, string dimension,
			ushort minimum, ushort maximum, byte decimalPlace)
		{
			Address = address;
			Title = title;
			Dimension = dimension;
			Minimum = minimum;
			Maximum = maximum;
			DecimalPlace = decimalPlace;
			Enable = false;
			_pickupValue = maximum;
			_pickupDelay = 255;
			_dropoutValue = minimum;
			_dropoutDelay = 255;
			_digitalOutput = 0;
		}

		internal override void Read(int baseAddress, byte[] data)
		{
			// The word offset times two gives the byte offset; e.g. over current with baseAddress
			// 1000 gives (1054 - 1000) * 2 = 108.
			int i = Address - baseAddress;
			i *= 2;

			// Enable uses only the low byte, while the other five fields are decoded as full
			// 16-bit words.
			Enable = data[i + 1] != 0;
			i += 2;
			// The backing fields are written directly, skipping the setter checks, so device
			// values outside the ranges are kept as received.
			_pickupValue = BigEndian.ToUInt16(data, i);
			i += 2;
			_pickupDelay = BigEndian.ToUInt16(data, i);
			i += 2;
			_dropoutValue = BigEndian.ToUInt16(data, i);
			i += 2;
			_dropoutDelay = BigEndian.ToUInt16(data, i);
			i += 2;
			_digitalOutput = BigEndian.ToUInt16(data, i);
			i += 2;
		}
		internal override CommandWriteFunction6[] Write(byte netNumber)
		{
			List<CommandWriteFunction6> list = new List<CommandWriteFunction6>();
			// Six single-register writes, at Address through Address + 5, in the field order Read
			// uses.
			ushort address = (ushort)Address;

			list.Add(new CommandWriteFunction6(netNumber, address, (ushort)(Enable ? 1 : 0)));
			address++;
			list.Add(new CommandWriteFunction6(netNumber, address, _pickupValue));
			address++;
			list.Add(new CommandWriteFunction6(netNumber, address, _pickupDelay));
			address++;
			list.Add(new CommandWriteFunction6(netNumber, address, _dropoutValue));
			address++;
			list.Add(new CommandWriteFunction6(netNumber, address, _dropoutDelay));
			address++;
			list.Add(new CommandWriteFunction6(netNumber, address, _digitalOutput));
			address++;

			return list.ToArray();
		}
		internal override void WriteArray(int baseAddress, ushort[] array)
		{
			// One element per register here, so the offset is not doubled.
			int i = Address - baseAddress;

			array[i] = (ushort)(Enable ? 1 : 0);
			i++;
			array[i] = _pickupValue;
			i++;
			array[i] = _pickupDelay;
			i++;
			array[i] = _dropoutValue;
			i++;
			array[i] = _dropoutDelay;
			i++;
			array[i] = _digitalOutput;
			i++;
		}

		internal override bool SendSaveConfig { get { return true; } }
		internal override bool LoadSaveInFile { get { return true; } }
		public override bool EqualWith(ConfigChild cc)
		{
			if (cc == null)
				return false;

			// Comparing exact runtime types means two different subclasses never match, even with
			// identical settings.
			if (GetType() != cc.GetType())
				return false;
			// The type check above guarantees this cast succeeds.
			DigitalOutputBase tmp = cc as DigitalOutputBase;
			return
				tmp.Enable == Enable &&
				tmp.PickupValue == PickupValue &&
				tmp.PickupDelay == PickupDelay &&
				tmp.DropoutValue == DropoutValue &&
				tmp.DropoutDelay == DropoutDelay &&
				tmp.DigitalOutput == DigitalOutput;
		}
	}
	public class DigitalOutputOverCurrent : DigitalOutputBase
	{
		public DigitalOutputOverCurrent() : base(1054, "Over Current", "A",
			0, 6000, 0) { }
	}
	public class DigitalOutputUnderCurrent : DigitalOutputBase
	{
		public DigitalOutputUnderCurrent() : base(1060, "Under Current", "A",
			0, 6000, 0) { }
	}
	public class DigitalOutputOverPhaseVoltage : DigitalOutputBase
	{
		public DigitalOutputOverPhaseVoltage() : base(1066, "Over Phase Voltage", "V",
			0, 64000, 0) { }
	}
	public class DigitalOutputUnderPhaseVoltage : DigitalOutputBase
	{
		public DigitalOutputUnderPhaseVoltage() : base(1072, "Under Phase Voltage", "V",
			0, 64000, 0) { }
	}
	public class DigitalOutputOverLineVoltage : DigitalOutputBase
	{
		public DigitalOutputOverLineVoltage() : base(1078, "Over Line Voltage", "V",
			0, 64000, 0) { }
	}
	public class DigitalOutputUnderLineVoltage : DigitalOutputBase
	{
		public DigitalOutputUnderLineVoltage() : base(1084, "Under Line Voltage", "V",
			0, 64000, 0) { }
	}
	public class DigitalOutputOverActivePower : DigitalOutputBase
	{
		public DigitalOutputOverActivePower() : base(1090, "Over Active Power", "kW",
			0, 30000, 0) { }
	}
	public class DigitalOutputUnderActivePower : DigitalOutputBase
	{
		public DigitalOutputUnderActivePower() : base(1096, "Under Active Power", "kW",
			0, 30000, 0) { }
	}
	public class DigitalOutputOverReactivePower : DigitalOutputBase
	{
		public DigitalOutputOverReactivePower() : base(1102, "Over Reactive Power", "kVAR",
			0, 30000, 0) { }
	}
	public class DigitalOutputOverApparentPower : DigitalOutputBase
	{
		public DigitalOutputOverApparentPower() : base(1108, "Over Apparent Power", "kVA",
			0, 30000, 0) { }
	}
	public class DigitalOutputOverPhaseVoltageThd : DigitalOutputBase
	{
		/// <summary>
		/// The THD and TDD outputs have an empty unit and limits 0–200.
		/// </summary>
		public DigitalOutputOverPhaseVoltageThd() : base(1114, "Over Phase Voltage THD", "",
			0, 200, 0) { }
	}
	public class DigitalOutputOverLineVoltageThd : DigitalOutputBase
	{
		public DigitalOutputOverLineVoltageThd() : base(1120, "Over Line Voltage THD", "",
			0, 200, 0) { }
	}
	public class DigitalOutputOverCurrentThd : DigitalOutputBase
	{
		public DigitalOutputOverCurrentThd() : base(1126, "Over Current THD", "",
			0, 200, 0) { }
	}
	public class DigitalOutputOverTdd : DigitalOutputBase
	{
		public DigitalOutputOverTdd() : base(1132, "Over TDD", "",
			0, 200, 0) { }
	}
	/// <summary>
	/// Only the frequency, EPF, unbalance and KF outputs have a nonzero Minimum and a nonzero
	/// DecimalPlace; all others use 0 for both.
	/// </summary>
	public class DigitalOutputOverFrequency : DigitalOutputBase
	{
		public DigitalOutputOverFrequency() : base(1138, "Over Frequency", "Hz",
			4500, 6500, 2) { }
	}
	public class DigitalOutputUnderFrequency : DigitalOutputBase
	{
		public DigitalOutputUnderFrequency() : base(1144, "Under Frequency", "Hz",
			4500, 6500, 2) { }
	}
	public class DigitalOutputOverLastPiDemand : DigitalOutputBase
	{
		public DigitalOutputOverLastPiDemand() : base(1150, "Over Last Pi Demand", "kW",
			0, 30000, 0) { }
	}
	public class DigitalOutputOverPredictPiDemand : DigitalOutputBase
	{
		public DigitalOutputOverPredictPiDemand() : base(1156, "Over Predict Pi Demand", "kW",
			0, 30000, 0) { }
	}
	public class DigitalOutputOverLastPeDemand : DigitalOutputBase
	{
		public DigitalOutputOverLastPeDemand() : base(1162, "Over Last Pe Demand", "kW",
			0, 30000, 0) { }
	}
	public class DigitalOutputOverPredictPeDemand : DigitalOutputBase
	{
		public DigitalOutputOverPredictPeDemand() : base(1168, "Over Predict Pe Demand", "kW",
			0, 30000, 0) { }
	}
	public class DigitalOutputOverLastQlDemand : DigitalOutputBase
	{
		public DigitalOutputOverLastQlDemand() : base(1174, "Over Last Ql Demand", "kVAR",
			0, 30000, 0) { }
	}
	public class DigitalOutputOverPredictQlDemand : DigitalOutputBase
	{
		public DigitalOutputOverPredictQlDemand() : base(1180, "Over Predict Ql Demand", "kVAR",
			0, 30000, 0) { }
	}
	public class DigitalOutputOverLastQcDemand : DigitalOutputBase
	{
		public DigitalOutputOverLastQcDemand() : base(1186, "Over Last Qc Demand", "kVAR",
			0, 30000, 0) { }
	}
	public class DigitalOutputOverPredictQcDemand : DigitalOutputBase
	{
		public DigitalOutputOverPredictQcDemand() : base(1192, "Over Predict Qc Demand", "kVAR",
			0, 30000, 0) { }
	}
	public class DigitalOutputOverLastSDemand : DigitalOutputBase
	{
		public DigitalOutputOverLastSDemand() : base(1198, "Over Last S Demand", "kVA",
			0, 30000, 0) { }
	}
	public class DigitalOutputOverPredictSDemand : DigitalOutputBase
	{
		public DigitalOutputOverPredictSDemand() : base(1204, "Over Predict S Demand", "kVA",
			0, 30000, 0) { }
	}
	public class DigitalOutputOverTemperature : DigitalOutputBase
	{
		public DigitalOutputOverTemperature() : base(1210, "Over Temperature", "°C",
			0, 70, 0) { }
	}
	public class DigitalOutputOverEpfPPositive : DigitalOutputBase
	{
		public DigitalOutputOverEpfPPositive() : base(1216, "Over EPF (P>0)", "",
			100, 2000, 3) { }
	}
	public class DigitalOutputOverEpfPNegative : DigitalOutputBase
	{
		/// <summary>
		/// Its range 2100–4000 does not overlap the positive EPF range 100–2000.
		/// </summary>
		public DigitalOutputOverEpfPNegative() : base(1222, "Over EPF (P<0)", "",
			2100, 4000, 3) { }
	}
	public class DigitalOutputOverNeutralCurrent : DigitalOutputBase
	{
		public DigitalOutputOverNeutralCurrent() : base(1228, "Over Neutral Current", "A",
			0, 6000, 0) { }
	}
	public class DigitalOutputOverVoltageUnbalance : DigitalOutputBase
	{
		public DigitalOutputOverVoltageUnbalance() : base(1234, "Over Voltage Unbalance", "",
			1, 199, 2) { }
	}
	public class DigitalOutputOverCurrentUnbalance : DigitalOutputBase
	{
		public DigitalOutputOverCurrentUnbalance() : base(1240, "Over Current Unbalance", "",
			1, 199, 2) { }
	}
	/// <summary>
	/// Last block, 1246–1251; the next register, 1252, belongs to Frequency.
	/// </summary>
	public class DigitalOutputOverKf : DigitalOutputBase
	{
		public DigitalOutputOverKf() : base(1246, "Over KF", "",
			10, 99, 1) { }
	}
	/// <summary>
	/// Two registers at 1052–1053, just before the first threshold block at 1054.
	/// </summary>
	public class DigitalOutputBasic : ConfigChild
	{
		const int ADDRESS = 1052;

		public DigitalOutputBasic() : base() { }

		/// <summary>
		/// The register holds the option's index 0–2.
		/// </summary>
		public enum StateOptions : ushort
		{
			[Description("kWh")]
			kWh,
			[Description("kVARh")]
			kVARh,
			[Description("Alarm")]
			Alarm,
		}
		/// <summary>
		/// Stores index 0–3, so 1000 pulses is sent as 3; the Description gives the shown rate.
		/// </summary>
		public enum PluseRateOptions : ushort
		{
			[Description("1 P/k_h")]
			_1,
			[Description("10 P/k_h")]
			_10,
			[Description("100 P/k_h")]
			_100,
			[Description("1000 P/k_h")]
			_1000,
		}

		public StateOptions State { get; set; }
		public PluseRateOptions PluseRate { get; set; }

		internal override void Read(int baseAddress, byte[] data)
		{
			int i = ADDRESS - baseAddress;
			i *= 2;

			// Both casts take the raw low byte with no range check.
			State = (StateOptions)data[i + 1];
			i += 2;
			PluseRate = (PluseRateOptions)data[i + 1];
			i += 2;
		}
		internal override CommandWriteFunction6[] Write(byte netNumber)
		{
			List<CommandWriteFunction6> list = new List<CommandWriteFunction6>();
			ushort address = ADDRESS;

			list.Add(new CommandWriteFunction6(netNumber, address, (ushort)State));
			address++;
			list.Add(new CommandWriteFunction6(netNumber, address, (ushort)PluseRate));
			address++;

			return list.ToArray();
		}
		internal override void WriteArray(int baseAddress, ushort[] array)
		{
			int i = ADDRESS - baseAddress;

			array[i] = (ushort)State;
			i++;
			array[i] = (ushort)PluseRate;
			i++;
		}

		internal override bool SendSaveConfig { get { return true; } }
		internal override bool LoadSaveInFile { get { return true; } }

		public override bool EqualWith(ConfigChild cc)
		{
			if (cc == null)
				return false;

			// Exact type match, as in the other config types here.
			if (cc.GetType() != typeof(DigitalOutputBasic))
				return false;
			DigitalOutputBasic tmp = cc as DigitalOutputBasic;
			return
				tmp.State == State &&
				tmp.PluseRate == PluseRate;
		}
	}
}
