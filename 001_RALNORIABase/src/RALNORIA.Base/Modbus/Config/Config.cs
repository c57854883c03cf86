/*
 * Keeps one ConfigChild per known settings type in a dictionary keyed by that type, and moves the
 * whole set between a device, the typed properties and a file. ReadFromDevice reads 0x0175
 * registers from address 1000 in blocks, then rebuilds every child from the combined byte dump.
 * WriteToDevice gathers each non-null child's single-register writes, puts a password write in
 * front of every ten of them, and may end with a save command. WriteToFile and ReadFromFile store
 * the same register image behind an ASCII header. The Progress event is raised before each device
 * request, and a handler can cancel the operation through CancelOperation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using RALNORIA.Base.ModbusConnection;

namespace RALNORIA.Base.Modbus.Config
{
    public class Config
    {
        /// <summary>
        /// Register where the configuration block starts, and the base address handed to every
        /// child, which reads its fields at an offset from it.
        /// </summary>
        private const int ADDRESS = 1000;

        /// <summary>
        /// Its keys are fixed by the constructor, and the indexer refuses any other type. A null
        /// value means the setting is not loaded, and null entries are skipped when writing to the
        /// device or a file.
        /// </summary>
        private Dictionary<Type, ConfigChild> dic;

        public event EventHandler<ProgressEventArgs> Progress;

        public byte NetNumber { get; private set; }

        /// <summary>
        /// NetNumber is sent with every request as the slave address. Every entry starts as null,
        /// so nothing can be written until the settings are read, loaded or assigned.
        /// </summary>
        public Config(byte netNumber)
        {
            NetNumber = netNumber;
            dic = new Dictionary<Type, ConfigChild>();
            // DateTime here names the config child type in this namespace, not System.DateTime,
            // because the enclosing namespace is searched before the using directives;
            // System.DateTime is written out in full where it is meant.
            dic.Add(typeof(DateTime), null);
            dic.Add(typeof(DayLightSaving), null);
            dic.Add(typeof(CT), null);
            dic.Add(typeof(PT), null);
            dic.Add(typeof(MaxDemand), null);
            dic.Add(typeof(MinMax), null);
            dic.Add(typeof(MaxDemandCurrent), null);
            dic.Add(typeof(Record), null);
            dic.Add(typeof(MeterTariff), null);
            dic.Add(typeof(Backlight), null);
            dic.Add(typeof(Buzzer), null);
            dic.Add(typeof(Modbus), null);
            dic.Add(typeof(DigitalOutputBasic), null);
            dic.Add(typeof(DigitalOutputOverCurrent), null);
            dic.Add(typeof(DigitalOutputUnderCurrent), null);
            dic.Add(typeof(DigitalOutputOverPhaseVoltage), null);
            dic.Add(typeof(DigitalOutputUnderPhaseVoltage), null);
            dic.Add(typeof(DigitalOutputOverLineVoltage), null);
            dic.Add(typeof(DigitalOutputUnderLineVoltage), null);
            dic.Add(typeof(DigitalOutputOverActivePower), null);
            dic.Add(typeof(DigitalOutputUnderActivePower), null);
            dic.Add(typeof(DigitalOutputOverReactivePower), null);
            dic.Add(typeof(DigitalOutputOverApparentPower), null);
            dic.Add(typeof(DigitalOutputOverPhaseVoltageThd), null);
            dic.Add(typeof(DigitalOutputOverLineVoltageThd), null);
            dic.Add(typeof(DigitalOutputOverCurrentThd), null);
            dic.Add(typeof(DigitalOutputOverTdd), null);
            dic.Add(typeof(DigitalOutputOverFrequency), null);
            dic.Add(typeof(DigitalOutputUnderFrequency), null);
            dic.Add(typeof(DigitalOutputOverLastPiDemand), null);
            dic.Add(typeof(DigitalOutputOverPredictPiDemand), null);
            dic.Add(typeof(DigitalOutputOverLastPeDemand), null);
            dic.Add(typeof(DigitalOutputOverPredictPeDemand), null);
            dic.Add(typeof(DigitalOutputOverLastQlDemand), null);
            dic.Add(typeof(DigitalOutputOverPredictQlDemand), null);
            dic.Add(typeof(DigitalOutputOverLastQcDemand), null);
            dic.Add(typeof(DigitalOutputOverPredictQcDemand), null);
            dic.Add(typeof(DigitalOutputOverLastSDemand), null);
            dic.Add(typeof(DigitalOutputOverPredictSDemand), null);
            dic.Add(typeof(DigitalOutputOverTemperature), null);
            dic.Add(typeof(DigitalOutputOverEpfPPositive), null);
            dic.Add(typeof(DigitalOutputOverEpfPNegative), null);
            dic.Add(typeof(DigitalOutputOverNeutralCurrent), null);
            dic.Add(typeof(DigitalOutputOverVoltageUnbalance), null);
            dic.Add(typeof(DigitalOutputOverCurrentUnbalance), null);
            dic.Add(typeof(DigitalOutputOverKf), null);
            dic.Add(typeof(Wifi), null);
            dic.Add(typeof(Frequency), null);
            dic.Add(typeof(ElectricalWiring), null);
            dic.Add(typeof(PhaseSequence), null);
            dic.Add(typeof(DefaultMenu), null);
        }

        /// <summary>
        /// Each caller builds a fresh ProgressEventArgs, raises it, and then checks CancelOperation
        /// on the same object to see whether a handler asked to stop.
        /// </summary>
        protected void OnProgress(ProgressEventArgs e)
        {
            Progress?.Invoke(this, e);
        }

        #region config
        /// <summary>
        /// Each typed property reads through 'as' and so returns null while the entry is unset.
        /// Assigning null clears the entry, and WriteToDevice and WriteToFile then skip that
        /// setting.
        /// </summary>
        public DateTime DateTime
        {
            get => dic[typeof(DateTime)] as DateTime;
            set => dic[typeof(DateTime)] = value;
        }
        public DayLightSaving DayLightSaving
        {
            get => dic[typeof(DayLightSaving)] as DayLightSaving;
            set => dic[typeof(DayLightSaving)] = value;
        }
        public CT CT
        {
            get => dic[typeof(CT)] as CT;
            set => dic[typeof(CT)] = value;
        }
        public PT PT
        {
            get => dic[typeof(PT)] as PT;
            set => dic[typeof(PT)] = value;
        }
        /// <summary>
        /// P Demand, Q Demand, S Demand
        /// </summary>
        public MaxDemand MaxDemand
        {
            get => dic[typeof(MaxDemand)] as MaxDemand;
            set => dic[typeof(MaxDemand)] = value;
        }
        /// <summary>
        /// MinMAx
        /// </summary>
        public MinMax MinMax
        {
            get => dic[typeof(MinMax)] as MinMax;
            set => dic[typeof(MinMax)] = value;
        }
        /// <summary>
        /// Current
        /// </summary>
        public MaxDemandCurrent MaxDemandCurrent
        {
            get => dic[typeof(MaxDemandCurrent)] as MaxDemandCurrent;
            set => dic[typeof(MaxDemandCurrent)] = value;
        }
        /// <summary>
        /// Saving
        /// </summary>
        public Record Record
        {
            get => dic[typeof(Record)] as Record;
            set => dic[typeof(Record)] = value;
        }
        public MeterTariff MeterTariff
        {
            get => dic[typeof(MeterTariff)] as MeterTariff;
            set => dic[typeof(MeterTariff)] = value;
        }
        public Backlight Backlight
        {
            get => dic[typeof(Backlight)] as Backlight;
            set => dic[typeof(Backlight)] = value;
        }
        public Buzzer Buzzer
        {
            get => dic[typeof(Buzzer)] as Buzzer;
            set => dic[typeof(Buzzer)] = value;
        }
        public Modbus Modbus
        {
            get => dic[typeof(Modbus)] as Modbus;
            set => dic[typeof(Modbus)] = value;
        }
        /// <summary>
        /// Basic Output
        /// </summary>
        public DigitalOutputBasic DigitalOutputBasic
        {
            get => dic[typeof(DigitalOutputBasic)] as DigitalOutputBasic;
            set => dic[typeof(DigitalOutputBasic)] = value;
        }
        /// <summary>
        /// Over Current
        /// </summary>
        public DigitalOutputOverCurrent DigitalOutputOverCurrent
        {
            get => dic[typeof(DigitalOutputOverCurrent)] as DigitalOutputOverCurrent;
            set => dic[typeof(DigitalOutputOverCurrent)] = value;
        }
        /// <summary>
        /// Under Current
        /// </summary>
        public DigitalOutputUnderCurrent DigitalOutputUnderCurrent
        {
            get => dic[typeof(DigitalOutputUnderCurrent)] as DigitalOutputUnderCurrent;
            set => dic[typeof(DigitalOutputUnderCurrent)] = value;
        }
        /// <summary>
        /// Over Phase Voltage
        /// </summary>
        public DigitalOutputOverPhaseVoltage DigitalOutputOverPhaseVoltage
        {
            get => dic[typeof(DigitalOutputOverPhaseVoltage)] as DigitalOutputOverPhaseVoltage;
            set => dic[typeof(DigitalOutputOverPhaseVoltage)] = value;
        }
        /// <summary>
        /// Under Phase Voltage
        /// </summary>
        public DigitalOutputUnderPhaseVoltage DigitalOutputUnderPhaseVoltage
        {
            get => dic[typeof(DigitalOutputUnderPhaseVoltage)] as DigitalOutputUnderPhaseVoltage;
            set => dic[typeof(DigitalOutputUnderPhaseVoltage)] = value;
        }
        /// <summary>
        /// Over Line Voltage
        /// </summary>
        public DigitalOutputOverLineVoltage DigitalOutputOverLineVoltage
        {
            get => dic[typeof(DigitalOutputOverLineVoltage)] as DigitalOutputOverLineVoltage;
            set => dic[typeof(DigitalOutputOverLineVoltage)] = value;
        }
        /// <summary>
        /// Under Line Voltage
        /// </summary>
        public DigitalOutputUnderLineVoltage DigitalOutputUnderLineVoltage
        {
            get => dic[typeof(DigitalOutputUnderLineVoltage)] as DigitalOutputUnderLineVoltage;
            set => dic[typeof(DigitalOutputUnderLineVoltage)] = value;
        }
        /// <summary>
        /// Over Power P
        /// </summary>
        public DigitalOutputOverActivePower DigitalOutputOverActivePower
        {
            get => dic[typeof(DigitalOutputOverActivePower)] as DigitalOutputOverActivePower;
            set => dic[typeof(DigitalOutputOverActivePower)] = value;
        }
        /// <summary>
        /// Under Power P
        /// </summary>
        public DigitalOutputUnderActivePower DigitalOutputUnderActivePower
        {
            get => dic[typeof(DigitalOutputUnderActivePower)] as DigitalOutputUnderActivePower;
            set => dic[typeof(DigitalOutputUnderActivePower)] = value;
        }
        /// <summary>
        /// Over Power Q1 Q2 Q3 Q4
        /// </summary>
        public DigitalOutputOverReactivePower DigitalOutputOverReactivePower
        {
            get => dic[typeof(DigitalOutputOverReactivePower)] as DigitalOutputOverReactivePower;
            set => dic[typeof(DigitalOutputOverReactivePower)] = value;
        }
        /// <summary>
        /// Over Power S
        /// </summary>
        public DigitalOutputOverApparentPower DigitalOutputOverApparentPower
        {
            get => dic[typeof(DigitalOutputOverApparentPower)] as DigitalOutputOverApparentPower;
            set => dic[typeof(DigitalOutputOverApparentPower)] = value;
        }
        /// <summary>
        /// Over Phase Voltage THD
        /// </summary>
        public DigitalOutputOverPhaseVoltageThd DigitalOutputOverPhaseVoltageThd
        {
            get => dic[typeof(DigitalOutputOverPhaseVoltageThd)] as DigitalOutputOverPhaseVoltageThd;
            set => dic[typeof(DigitalOutputOverPhaseVoltageThd)] = value;
        }
        /// <summary>
        /// Over Line Voltage THD
        /// </summary>
        public DigitalOutputOverLineVoltageThd DigitalOutputOverLineVoltageThd
        {
            get => dic[typeof(DigitalOutputOverLineVoltageThd)] as DigitalOutputOverLineVoltageThd;
            set => dic[typeof(DigitalOutputOverLineVoltageThd)] = value;
        }
        /// <summary>
        /// Over Current THD
        /// </summary>
        public DigitalOutputOverCurrentThd DigitalOutputOverCurrentThd
        {
            get => dic[typeof(DigitalOutputOverCurrentThd)] as DigitalOutputOverCurrentThd;
            set => dic[typeof(DigitalOutputOverCurrentThd)] = value;
        }
        /// <summary>
        /// Over TDD
        /// </summary>
        public DigitalOutputOverTdd DigitalOutputOverTdd
        {
            get => dic[typeof(DigitalOutputOverTdd)] as DigitalOutputOverTdd;
            set => dic[typeof(DigitalOutputOverTdd)] = value;
        }
        /// <summary>
        /// Over Frequency
        /// </summary>
        public DigitalOutputOverFrequency DigitalOutputOverFrequency
        {
            get => dic[typeof(DigitalOutputOverFrequency)] as DigitalOutputOverFrequency;
            set => dic[typeof(DigitalOutputOverFrequency)] = value;
        }
        /// <summary>
        /// Under Frequency
        /// </summary>
        public DigitalOutputUnderFrequency DigitalOutputUnderFrequency
        {
            get => dic[typeof(DigitalOutputUnderFrequency)] as DigitalOutputUnderFrequency;
            set => dic[typeof(DigitalOutputUnderFrequency)] = value;
        }
        /// <summary>
        /// Over Pi Demand
        /// </summary>
        public DigitalOutputOverLastPiDemand DigitalOutputOverLastPiDemand
        {
            get => dic[typeof(DigitalOutputOverLastPiDemand)] as DigitalOutputOverLastPiDemand;
            set => dic[typeof(DigitalOutputOverLastPiDemand)] = value;
        }
        /// <summary>
        /// Over Predict Pi Demand
        /// </summary>
        public DigitalOutputOverPredictPiDemand DigitalOutputOverPredictPiDemand
        {
            get => dic[typeof(DigitalOutputOverPredictPiDemand)] as DigitalOutputOverPredictPiDemand;
            set => dic[typeof(DigitalOutputOverPredictPiDemand)] = value;
        }
        /// <summary>
        /// Over Pe Demand
        /// </summary>
        public DigitalOutputOverLastPeDemand DigitalOutputOverLastPeDemand
        {
            get => dic[typeof(DigitalOutputOverLastPeDemand)] as DigitalOutputOverLastPeDemand;
            set => dic[typeof(DigitalOutputOverLastPeDemand)] = value;
        }
        /// <summary>
        /// Over Predict Pe Demand
        /// </summary>
        public DigitalOutputOverPredictPeDemand DigitalOutputOverPredictPeDemand
        {
            get => dic[typeof(DigitalOutputOverPredictPeDemand)] as DigitalOutputOverPredictPeDemand;
            set => dic[typeof(DigitalOutputOverPredictPeDemand)] = value;
        }
        /// <summary>
        /// Over Ql Demand
        /// </summary>
        public DigitalOutputOverLastQlDemand DigitalOutputOverLastQlDemand
        {
            get => dic[typeof(DigitalOutputOverLastQlDemand)] as DigitalOutputOverLastQlDemand;
            set => dic[typeof(DigitalOutputOverLastQlDemand)] = value;
        }
        /// <summary>
        /// Over Predict Ql Demand
        /// </summary>
        public DigitalOutputOverPredictQlDemand DigitalOutputOverPredictQlDemand
        {
            get => dic[typeof(DigitalOutputOverPredictQlDemand)] as DigitalOutputOverPredictQlDemand;
            set => dic[typeof(DigitalOutputOverPredictQlDemand)] = value;
        }
        /// <summary>
        /// Over Qc Demand
        /// </summary>
        public DigitalOutputOverLastQcDemand DigitalOutputOverLastQcDemand
        {
            get => dic[typeof(DigitalOutputOverLastQcDemand)] as DigitalOutputOverLastQcDemand;
            set => dic[typeof(DigitalOutputOverLastQcDemand)] = value;
        }
        /// <summary>
        /// Over Predict Qc Demand
        /// </summary>
        public DigitalOutputOverPredictQcDemand DigitalOutputOverPredictQcDemand
        {
            get => dic[typeof(DigitalOutputOverPredictQcDemand)] as DigitalOutputOverPredictQcDemand;
            set => dic[typeof(DigitalOutputOverPredictQcDemand)] = value;
        }
        /// <summary>
        /// Over S Demand
        /// </summary>
        public DigitalOutputOverLastSDemand DigitalOutputOverLastSDemand
        {
            get => dic[typeof(DigitalOutputOverLastSDemand)] as DigitalOutputOverLastSDemand;
            set => dic[typeof(DigitalOutputOverLastSDemand)] = value;
        }
        /// <summary>
        /// Over Predic tS Demand
        /// </summary>
        public DigitalOutputOverPredictSDemand DigitalOutputOverPredictSDemand
        {
            get => dic[typeof(DigitalOutputOverPredictSDemand)] as DigitalOutputOverPredictSDemand;
            set => dic[typeof(DigitalOutputOverPredictSDemand)] = value;
        }
        /// <summary>
        /// Over Temperature
        /// </summary>
        public DigitalOutputOverTemperature DigitalOutputOverTemperature
        {
            get => dic[typeof(DigitalOutputOverTemperature)] as DigitalOutputOverTemperature;
            set => dic[typeof(DigitalOutputOverTemperature)] = value;
        }
        /// <summary>
        /// Over Epf Positive
        /// </summary>
        public DigitalOutputOverEpfPPositive DigitalOutputOverEpfPPositive
        {
            get => dic[typeof(DigitalOutputOverEpfPPositive)] as DigitalOutputOverEpfPPositive;
            set => dic[typeof(DigitalOutputOverEpfPPositive)] = value;
        }
        /// <summary>
        /// Over Epf Negative
        /// </summary>
        public DigitalOutputOverEpfPNegative DigitalOutputOverEpfPNegative
        {
            get => dic[typeof(DigitalOutputOverEpfPNegative)] as DigitalOutputOverEpfPNegative;
            set => dic[typeof(DigitalOutputOverEpfPNegative)] = value;
        }
        /// <summary>
        /// Over Neutral Current
        /// </summary>
        public DigitalOutputOverNeutralCurrent DigitalOutputOverNeutralCurrent
        {
            get => dic[typeof(DigitalOutputOverNeutralCurrent)] as DigitalOutputOverNeutralCurrent;
            set => dic[typeof(DigitalOutputOverNeutralCurrent)] = value;
        }
        /// <summary>
        /// Over Voltage Unbalance
        /// </summary>
        public DigitalOutputOverVoltageUnbalance DigitalOutputOverVoltageUnbalance
        {
            get => dic[typeof(DigitalOutputOverVoltageUnbalance)] as DigitalOutputOverVoltageUnbalance;
            set => dic[typeof(DigitalOutputOverVoltageUnbalance)] = value;
        }
        /// <summary>
        /// Over Current Unbalance
        /// </summary>
        public DigitalOutputOverCurrentUnbalance DigitalOutputOverCurrentUnbalance
        {
            get => dic[typeof(DigitalOutputOverCurrentUnbalance)] as DigitalOutputOverCurrentUnbalance;
            set => dic[typeof(DigitalOutputOverCurrentUnbalance)] = value;
        }
        /// <summary>
        /// Over Kf
        /// </summary>
        public DigitalOutputOverKf DigitalOutputOverKf
        {
            get => dic[typeof(DigitalOutputOverKf)] as DigitalOutputOverKf;
            set => dic[typeof(DigitalOutputOverKf)] = value;
        }
        public Wifi Wifi
        {
            get => dic[typeof(Wifi)] as Wifi;
            set => dic[typeof(Wifi)] = value;
        }
        public Frequency Frequency
        {
            get => dic[typeof(Frequency)] as Frequency;
            set => dic[typeof(Frequency)] = value;
        }
        public ElectricalWiring ElectricalWiring
        {
            get => dic[typeof(ElectricalWiring)] as ElectricalWiring;
            set => dic[typeof(ElectricalWiring)] = value;
        }
        public PhaseSequence PhaseSequence
        {
            get => dic[typeof(PhaseSequence)] as PhaseSequence;
            set => dic[typeof(PhaseSequence)] = value;
        }
        /// <summary>
        /// Main menu default
        /// </summary>
        public DefaultMenu DefaultMenu
        {
            get => dic[typeof(DefaultMenu)] as DefaultMenu;
            set => dic[typeof(DefaultMenu)] = value;
        }
        #endregion

        /// <summary>
        /// Get or set config child.
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.IndexerName("Children")]
        public ConfigChild this[Type t]
        {
            get
            {
                // Reading or writing a type that the constructor did not register throws, rather
                // than quietly adding a new key.
                if (!dic.ContainsKey(t))
                {
                    throw new Exception("Configuration has not type '" + t +"'.");
                }
                return dic[t];
            }
            set
            {
                if (!dic.ContainsKey(t))
                {
                    throw new Exception("Configuration has not type '" + t + "'.");
                }
                // The value must be exactly of type t, so a derived class is rejected, while null
                // is allowed and clears the entry.
                if (value != null && value.GetType() != t)
                {
                    throw new Exception("'" + value.GetType() + "' is not of type '" + t + "'.");
                }
                dic[t] = value;
            }
        }

        /// <summary>
        /// To all ConfigChild types.
        /// </summary>
        /// <returns></returns>
        public Type[] GetAllConfigChildTypes()
        {
            // Returns a fresh array of the registered types, one for each entry, whatever its
            // value, so callers can loop over it even while entries are reassigned.
            return dic.Keys.ToArray();
        }

        /// <summary>
        /// 读
        /// </summary>
        /// <param name="dc"></param>
        /// <returns></returns>
        public bool ReadFromDevice(DeviceConnection dc)
        {
            var commandResults = new List<byte>();
            // 0x0175 is 373 registers in total. At 120 per request, progressCount = (373 + 119) /
            // 120 = 4, and the blocks read are 120, 120, 120 and 13.
            const int count = 0x0175;

            ProgressEventArgs e;

            int times = 0;
            int remain = count;
            int size = 120;

            int progressCount = (count + size - 1) / size;
            e = new ProgressEventArgs(progressCount, times, ProgressEventArgs.OperationType.Read);
            // Raised once with step 0 before any I/O, so a handler can cancel before the device is
            // touched.
            OnProgress(e);
            if (e.CancelOperation)
            {
                return false;
            }

            // calc is gregorian
            Serial serial = new Serial(NetNumber);
            // A serial whose first character is '7' or '9' marks the device as Gregorian. A failed
            // read or an empty value leaves the flag false.
            bool b = serial.Read(dc);
            bool isGregorian = false;
            if (b && !string.IsNullOrEmpty(serial.Value))
            {
                isGregorian = serial.Value[0] == '7'
                    || serial.Value[0] == '9';
            }

            int num = 0;
            while (remain > 0)
            {
                times++;

                // remain goes 373, 253, 133, 13 and then below zero, because it is reduced by size
                // rather than by the number actually read; the loop stops either way.
                int read = Math.Min(size, remain);
                e = new ProgressEventArgs(progressCount, times, ProgressEventArgs.OperationType.Read);
                OnProgress(e);
                if (e.CancelOperation)
                {
                    return false;
                }
                // The start address moves on by 120 each time (1000, 1120, 1240, 1360), and the
                // results are appended in that order, so the combined buffer is one continuous
                // dump from register 1000.
                CommandReadFunction3 command = new CommandReadFunction3(NetNumber, (ushort)(ADDRESS + num), (ushort)read);
                var (result, data) = command.Execute(dc);
                // A failed command or a reply whose length is not two bytes per register ends the
                // method with false. Parsing starts only after every block has been read, so the
                // existing entries stay unchanged.
                if (result.Type != ResultType.Ok || data.Length != read * 2)
                {
                    return false;
                }
                commandResults.AddRange(data);
                remain -= size;
                num += size;
            }

            // parse
            var dataAll = commandResults.ToArray();
            foreach (var t in GetAllConfigChildTypes())
            {
                // A new instance is created for every registered type, which needs a public
                // parameterless constructor, and replaces whatever entry was there. Each child
                // then decodes its own registers from the shared dump, using base 1000.
                var child = (ConfigChild)Activator.CreateInstance(t);
                // The calendar flag on the DateTime child is set before its Read is called on the
                // dump.
                if (child is DateTime)
                {
                    ((DateTime)child).IsGregorian = isGregorian;
                }
                this.dic[t] = child;

                child.Read(ADDRESS, dataAll);
            }

            return true;
        }
        /// <summary>
        /// 写
        /// </summary>
        /// <param name="dc"></param>
        /// <param name="password"></param>
        /// <param name="sendSaveConfigIfNeed"></param>
        /// <returns></returns>
        public Tuple<bool, string> WriteToDevice(DeviceConnection dc, ushort password, bool sendSaveConfigIfNeed = true)
        {
            ProgressEventArgs e;

            List<CommandWriteFunction6> commands = new List<CommandWriteFunction6>();

            // Password write to register 1051. This single instance is inserted many times into
            // the command list below.
            CommandWriteFunction6 commandWritePassword = new CommandWriteFunction6(NetNumber, 1051, password);

            // Write config
            bool bSendConfigSave = false;

            // calc is gregorian
            Serial serial = new Serial(NetNumber);
            bool b = serial.Read(dc);
            bool isGregorian = false;
            if (b && !string.IsNullOrEmpty(serial.Value))
            {
                isGregorian = serial.Value[0] == '7'
                    || serial.Value[0] == '9';
            }

            foreach (var t in GetAllConfigChildTypes())
            {
                ConfigChild ccChild = dic[t];
                if (ccChild != null)
                {
                    if (ccChild is DateTime dt)
                    {
                        // When the stored calendar flag differs from the device's, the value is
                        // taken out as a System.DateTime, the flag is switched, and the value is
                        // assigned back, so the commands built below follow the device's calendar.
                        if (dt.IsGregorian != isGregorian)
                        {
                            System.DateTime now = dt.Value;
                            dt.IsGregorian = isGregorian;
                            dt.Value = now;
                        }
                    }

                    // The writes follow the dictionary's key order. If any written child reports
                    // SendSaveConfig, a save command is requested.
                    commands.AddRange(ccChild.Write(NetNumber));
                    bSendConfigSave = bSendConfigSave || ccChild.SendSaveConfig;
                }
            }

            // Puts the password first and then at every 11th position, so each password is
            // followed by at most ten data writes. With 25 data writes the list becomes 26 after
            // index 0, then gets passwords at 11 and 22 for 28 entries, and stops when i reaches
            // 33. With no children set, only the password is sent.
            commands.Insert(0, commandWritePassword);
            for (int i = 11; i < commands.Count; i += 11)
            {
                commands.Insert(i, commandWritePassword);
            }
            if (bSendConfigSave && sendSaveConfigIfNeed)
            {
                // Register 1517 with 11111 is added last, only when some child asked for it and
                // the caller did not turn it off through sendSaveConfigIfNeed.
                commands.Add(new CommandWriteFunction6(NetNumber, 1517, 11111));
            }

            int num = 0;
            foreach (var t in commands)
            {
                num++;
                // Each command may be tried twice. Progress is raised on each attempt with the
                // same step number, so cancelling can also happen between a failure and its retry.
                for (int i = 0; i <= 1; i++) // send twice
                {
                    e = new ProgressEventArgs(commands.Count, num, ProgressEventArgs.OperationType.Write);
                    OnProgress(e);
                    if (e.CancelOperation)
                    {
                        return Tuple.Create(false, "Cancel operation.");
                    }
                    // Success ends the retry loop at once. The checks below run only after a
                    // non-Ok result.
                    var (result, _) = t.Execute(dc);
                    if (result.Type == ResultType.Ok)
                    {
                        break;
                    }
                    // A failed password write is not retried: an Error result is read as a wrong
                    // password, and any other failure as a failed write.
                    if (t.Address == 1051)
                    {
                        if (result.Type == ResultType.Error)
                        {
                            return Tuple.Create(false, "Password incorrect.");
                        }
                        else
                        {
                            return Tuple.Create(false, "Write password failed.");
                        }
                    }
                    // A failed save command is not retried either, and the data writes already
                    // sent before it stay on the device.
                    if (t.Address == 1517)
                    {
                        return Tuple.Create(false, "Save failed.");
                    }
                    // A data write fails only after its second attempt. Commands already sent are
                    // not undone, so the device may be left with part of the configuration.
                    if (i == 1)
                    {
                        return Tuple.Create(false, "Write some data failed.");
                    }
                }
            }
            // On success the message part of the tuple is null, and it carries text only on
            // failure.
            return Tuple.Create(true, (string)null);
        }
        /// <summary>
        /// 写值到文件
        /// </summary>
        /// <param name="filename"></param>
        public bool WriteToFile(string filename)
        {
            if (File.Exists(filename))
            {
                File.Delete(filename);
            }

            // Register image for addresses 1000 to 1372, indexed by address minus 1000. Registers
            // not filled by any child are written to the file as zero.
            ushort[] all = new ushort[0x0175];
            for (int i = 0; i < 0x0175; i++)
            {
                all[i] = 0;
            }
            foreach (var t in GetAllConfigChildTypes())
            {
                ConfigChild ccChild = dic[t];
                // Children that are null, or whose LoadSaveInFile is false, leave their registers
                // at zero in the file.
                if (ccChild != null && ccChild.LoadSaveInFile)
                {
                    ccChild.WriteArray(ADDRESS, all);
                }
            }

            using (BinaryWriter wr = new BinaryWriter(File.Open(filename, FileMode.Create)))
            {
                // File layout: the 11 ASCII header bytes, then 373 big-endian words (746 bytes),
                // for 757 bytes in total. ReadFromFile expects exactly this layout.
                wr.Write(Encoding.ASCII.GetBytes("RALNORIA-C0"));
                foreach (ushort t in all)
                {
                    wr.Write(BigEndian.GetBytes(t), 0, 2);
                }
            }

            return true;
        }
        public bool ReadFromFile(string filename)
        {
            byte[] allBytes = File.ReadAllBytes(filename);
            byte[] typeBytes = Encoding.ASCII.GetBytes("RALNORIA-C0");
            // The file must be at least 11 + 746 = 757 bytes long. Longer files are accepted and
            // any bytes after the image are ignored.
            if (allBytes.Length < typeBytes.Length + 0x0175 * 2)
            {
                return false;
            }
            if (allBytes[0] != typeBytes[0])
            {
                return false;
            }
            if (allBytes[1] != typeBytes[1])
            {
                return false;
            }
            // Any header byte that does not match returns false before a single entry is changed.
            for (int i = 0; i < typeBytes.Length; i++)
            {
                if (allBytes[i] != typeBytes[i])
                {
                    return false;
                }
            }

            // all
            byte[] all = new byte[0x0175 * 2];
            // The bytes are laid out like the ReadFromDevice dump, so each child decodes them with
            // the same Read and base address 1000.
            Array.Copy(allBytes, typeBytes.Length, all, 0, all.Length);

            foreach (var t in GetAllConfigChildTypes())
            {
                // Every registered type gets a fresh instance. Types whose LoadSaveInFile is false
                // are set to null, so values loaded for them earlier are dropped.
                ConfigChild ccChild = (ConfigChild)Activator.CreateInstance(t);
                if (ccChild != null)
                {
                    if (ccChild.LoadSaveInFile)
                    {
                        ccChild.Read(ADDRESS, all);
                    }
                    else
                    {
                        ccChild = null;
                    }
                    dic[t] = ccChild;
                }
            }

            // The DateTime entry is always cleared after loading, whatever its LoadSaveInFile, so
            // a WriteToDevice that follows skips it.
            DateTime = null;

            return true;
        }
    }
}
