/*
 * Holds the current-transformer settings that occupy five consecutive holding registers starting
 * at 1007: phase primary, neutral primary, secondary selection, neutral measurement mode and the
 * polarity correction flag. Read decodes them from a big-endian register dump positioned by a base
 * address. Write turns each value into its own CommandWriteFunction6, and WriteArray places them
 * into a register-indexed image used for files. All three walk the same five registers in the same
 * order, so adding or moving a field means changing all three together.
 */
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using RALNORIA.Base.Modbus.Config;

namespace RALNORIA.Base.Modbus.Config
{
    public class CT : ConfigChild
    {
        /// <summary>
        /// Each member's numeric value is the code stored in the register, and the Description
        /// holds the secondary rating shown for it, so _1 is code 0 and _5 is code 1.
        /// </summary>
        public enum Secondary : ushort
        {
            [Description("1")]
            _1 = 0,
            [Description("5")]
            _5 = 1,
        }
        public enum NeutralMeasure : ushort
        {
            [Description("Core Ballance")]
            CoreBallance = 0,
            [Description("Auxillary CT")]
            AuxillaryCT = 1,
        }

        /// <summary>
        /// First of the five registers this child owns, 1007 through 1011; every offset below is
        /// taken relative to it.
        /// </summary>
        private const int ADDRESS = 1007;

        /// <summary>
        /// 相线一次侧
        /// 范围 5-5000 
        /// 分辨率 1
        /// 默认 500
        /// </summary>
        private ushort _phasePrimaryTurn;
        /// <summary>
        /// 零线一次侧
        /// 范围 5-5000 
        /// 分辨率 1
        /// 默认 100
        /// </summary>
        private ushort _neutralPrimaryTurn;

        /// <summary>
        /// Fills the documented defaults: 500 and 100 for the primaries, the code-1 secondary and
        /// the code-0 neutral mode, with polarity correction left false.
        /// </summary>
        public CT()
        {
            _phasePrimaryTurn = 500;
            _neutralPrimaryTurn = 100;
            SecondaryTurn = Secondary._5;
            NeutralMeasurement = NeutralMeasure.CoreBallance;
        }

        /// <summary>
        /// 相线一次侧
        /// 范围 5-5000 
        /// 分辨率 1
        /// 默认 500
        /// </summary>
        public ushort PhasePrimaryTurn
        {
            get => _phasePrimaryTurn;
            set
            {
                // A value outside 5..5000 is dropped without an exception, so assigning 6000 or 0
                // keeps whatever value was there before.
                if (value >= 5 && value <= 5000)
                {
                    _phasePrimaryTurn = value;
                }
            }
        }
        /// <summary>
        /// 零线一次侧
        /// 范围 5-5000 
        /// 分辨率 1
        /// 默认 100
        /// </summary>
        public ushort NeutralPrimaryTurn
        {
            get => _neutralPrimaryTurn;
            set
            {
                if (value >= 5 && value <= 5000)
                {
                    _neutralPrimaryTurn = value;
                }
            }
        }
        /// <summary>
        /// 二次侧
        /// </summary>
        public Secondary SecondaryTurn { get; set; }
        /// <summary>
        /// 零线测量
        /// </summary>
        public NeutralMeasure NeutralMeasurement { get; set; }
        /// <summary>
        /// 电流的极性校正
        /// 默认 关闭
        /// </summary>
        public bool PolarityCorrectionEnable { get; set; }

        internal override void Read(int baseAddress, byte[] data)
        {
            // The data buffer holds bytes while the addresses count registers, so the register
            // offset is doubled: with baseAddress 1000, (1007 - 1000) * 2 = 14, so the phase
            // primary is read from bytes 14 and 15.
            int address = ADDRESS - baseAddress;
            address *= 2;
            // Assigns the backing fields directly, so a value read from the device or a file is
            // kept even when it falls outside the 5..5000 range that the setters enforce.
            _phasePrimaryTurn = BigEndian.ToUInt16(data, address);
            address += 2;
            _neutralPrimaryTurn = BigEndian.ToUInt16(data, address);
            address += 2;
            // Only the low byte of each register (the second byte in big-endian order) is used for
            // the two enums and the flag. The cast does not check the value, so an unlisted code
            // becomes an unnamed enum value.
            SecondaryTurn = (Secondary)data[address + 1];
            address += 2;
            NeutralMeasurement = (NeutralMeasure)data[address + 1];
            address += 2;
            PolarityCorrectionEnable = data[address + 1] != 0;
            address += 2;
        }
        internal override CommandWriteFunction6[] Write(byte netNumber)
        {
            List<CommandWriteFunction6> commands = new List<CommandWriteFunction6>();

            // Register addresses rise in the same order that Read uses, one single-register write
            // for each of the five values.
            ushort add = ADDRESS;
            commands.Add(new CommandWriteFunction6(netNumber, add, _phasePrimaryTurn));
            add++;
            commands.Add(new CommandWriteFunction6(netNumber, add, _neutralPrimaryTurn));
            add++;
            commands.Add(new CommandWriteFunction6(netNumber, add, (ushort)SecondaryTurn));
            add++;
            commands.Add(new CommandWriteFunction6(netNumber, add, (ushort)NeutralMeasurement));
            add++;
            commands.Add(new CommandWriteFunction6(netNumber, add, (ushort)(PolarityCorrectionEnable ? 1 : 0)));
            add++;

            return commands.ToArray();
        }
        internal override void WriteArray(int baseAddress, ushort[] array)
        {
            // Unlike Read, the array here is indexed by register rather than by byte. With
            // baseAddress 1000 it fills indices 7 to 11, so the array must be at least 12 long.
            int add = ADDRESS - baseAddress;
            array[add] = _phasePrimaryTurn;
            add++;
            array[add] = _neutralPrimaryTurn;
            add++;
            array[add] = (ushort)SecondaryTurn;
            add++;
            array[add] = (ushort)NeutralMeasurement;
            add++;
            array[add] = (ushort)(PolarityCorrectionEnable ? 1 : 0);
            add++;
        }

        /// <summary>
        /// Both flags are true: Config.WriteToDevice appends a save command when this child is
        /// written, and the file save and load include these registers.
        /// </summary>
        internal override bool SendSaveConfig => true;
        internal override bool LoadSaveInFile => true;

        /// <summary>
        /// Requires the exact CT type, so an instance of a derived class never counts as equal.
        /// Otherwise it compares all five values through their public properties.
        /// </summary>
        public override bool EqualWith(ConfigChild cc)
        {
            if (cc == null)
            {
                return false;
            }
            if (cc.GetType() != typeof(CT))
            {
                return false;
            }
            CT c = cc as CT;
            return c.PhasePrimaryTurn == this.PhasePrimaryTurn
                && c.NeutralPrimaryTurn == this.NeutralPrimaryTurn
                && c.SecondaryTurn == this.SecondaryTurn
                && c.NeutralMeasurement == this.NeutralMeasurement
                && c.PolarityCorrectionEnable == this.PolarityCorrectionEnable;
        }
    }
}
