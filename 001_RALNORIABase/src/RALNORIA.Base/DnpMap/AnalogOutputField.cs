/*
 * Defines a fixed catalogue of settings as enum members, each tagged with a Descriptions attribute
 * that carries a decimal string and a readable label. The members fall into two parts: nine
 * general entries with strings 0 to 4 and 10 to 13, then 33 blocks of six entries whose strings
 * run from 1000 to 1325. Within each block the six entries appear in the same order: Function,
 * Pickup Value, Pickup Delay, Dropout Value, Dropout Delay and Do. The integer value of each
 * member comes only from its position, so the strings and the integers are two separate
 * numberings.
 */
using SMAH1.Attributes;

namespace RALNORIA.Base.DnpMap
{
    /// <summary>
    /// No member has an explicit value, so the compiler numbers them 0, 1, 2 and so on in order of
    /// declaration. Inserting, removing or reordering a member shifts the integer of every member
    /// after it. Renaming a member changes what ToString and Enum.Parse produce, because those use
    /// the identifier, not the attribute label.
    /// </summary>
    public enum AnalogOutputField
    {
        /// <summary>
        /// The first five members are the only ones whose integer matches their attribute string:
        /// PhaseSequence is 0 with "0", and DemandResetMode is 4 with "4".
        /// </summary>
        [Descriptions("0", "Phase Sequence")]
        PhaseSequence,
        [Descriptions("1", "Demand Function")]
        DemandFunction,
        [Descriptions("2", "Demand Window Time")]
        DemandWindowTime,
        [Descriptions("3", "Demand Sliding Time")]
        DemandSlidingTime,
        [Descriptions("4", "Demand Reset Mode")]
        DemandResetMode,
        /// <summary>
        /// The string jumps from "4" to "10" here, but the integer only moves from 4 to 5. From
        /// this member on, the integer and the first attribute string no longer agree, so a cast to
        /// int never yields "10" for MaxDemandCurrent.
        /// </summary>
        [Descriptions("10", "Max Demand Current")]
        MaxDemandCurrent,
        [Descriptions("11", "Min/Max Period")]
        MinMaxPeriod,
        [Descriptions("12", "Min/Max Reset Mode")]
        MinMaxResetMode,
        /// <summary>
        /// RecordPeriod is integer 8 with string "13". It closes the general group, which has nine
        /// members in all, with no gap in their integers.
        /// </summary>
        [Descriptions("13", "Record Period")]
        RecordPeriod,

        /// <summary>
        /// The block pattern starts here. OverCurrentFunction takes integer 9 and string "1000",
        /// and the next five members take strings 1001 to 1005 with integers 10 to 14. A block with
        /// index k (counting this one as 0) therefore starts at integer 9 + 6k and string 1000 +
        /// 10k.
        /// </summary>
        [Descriptions("1000", "Over Current Function")]
        OverCurrentFunction,
        /// <summary>
        /// The Pickup Value and Pickup Delay entries sit at offsets 1 and 2 inside each block. The
        /// Dropout Value and Dropout Delay entries sit at offsets 3 and 4. The string suffix always
        /// matches the offset, so "1002" is Pickup Delay in the block whose base is 1000.
        /// </summary>
        [Descriptions("1001", "Pickup Value Over Current")]
        PickupValueOverCurrent,
        [Descriptions("1002", "Pickup Delay Over Current")]
        PickupDelayOverCurrent,
        [Descriptions("1003", "Dropout Value Over Current")]
        DropoutValueOverCurrent,
        [Descriptions("1004", "Dropout Delay Over Current")]
        DropoutDelayOverCurrent,
        /// <summary>
        /// Each block ends with its Do entry at offset 5 (here "1005", integer 14). Suffixes 6 to 9
        /// are never used, so each base has four string values free. The integers, however, leave
        /// no gaps between blocks.
        /// </summary>
        [Descriptions("1005", "Do Over Current")]
        DoOverCurrent,

        /// <summary>
        /// This is the second block, k = 1. Following the rule, UnderCurrentFunction is integer 15
        /// with string "1010", and DoUnderCurrent ends it at integer 20 with "1015".
        /// </summary>
        [Descriptions("1010", "Under Current Function")]
        UnderCurrentFunction,
        [Descriptions("1011", "Pickup Value Under Current")]
        PickupValueUnderCurrent,
        [Descriptions("1012", "Pickup Delay Under Current")]
        PickupDelayUnderCurrent,
        [Descriptions("1013", "Dropout Value Under Current")]
        DropoutValueUnderCurrent,
        [Descriptions("1014", "Dropout Delay Under Current")]
        DropoutDelayUnderCurrent,
        [Descriptions("1015", "Do Under Current")]
        DoUnderCurrent,

        /// <summary>
        /// This block has k = 2, so OverPhaseVoltageFunction is integer 21 and "1020", and
        /// DoOverPhaseVoltage is integer 26 and "1025".
        /// </summary>
        [Descriptions("1020", "Over Phase Voltage Function")]
        OverPhaseVoltageFunction,
        [Descriptions("1021", "Pickup Value Over Phase Voltage")]
        PickupValueOverPhaseVoltage,
        [Descriptions("1022", "Pickup Delay Over Phase Voltage")]
        PickupDelayOverPhaseVoltage,
        [Descriptions("1023", "Dropout Value Over Phase Voltage")]
        DropoutValueOverPhaseVoltage,
        [Descriptions("1024", "Dropout Delay Over Phase Voltage")]
        DropoutDelayOverPhaseVoltage,
        [Descriptions("1025", "Do Over Phase Voltage")]
        DoOverPhaseVoltage,

        /// <summary>
        /// The under-phase-voltage block has k = 3, so it starts at integer 27 and "1030". Its Do
        /// label has a different spacing from the block before it, so match on the member or the
        /// string rather than the label text.
        /// </summary>
        [Descriptions("1030", "Under Phase Voltage Function")]
        UnderPhaseVoltageFunction,
        [Descriptions("1031", "Pickup Value Under Phase Voltage")]
        PickupValueUnderPhaseVoltage,
        [Descriptions("1032", "Pickup Delay Under Phase Voltage")]
        PickupDelayUnderPhaseVoltage,
        [Descriptions("1033", "Dropout Value Under Phase Voltage")]
        DropoutValueUnderPhaseVoltage,
        [Descriptions("1034", "Dropout Delay Under Phase Voltage")]
        DropoutDelayUnderPhaseVoltage,
        [Descriptions("1035", "Do  Under Phase Voltage")]
        DoUnderPhaseVoltage,

        /// <summary>
        /// The line-voltage blocks use k = 4 and k = 5. OverLineVoltageFunction is integer 33 with
        /// "1040", and UnderLineVoltageFunction is integer 39 with "1050".
        /// </summary>
        [Descriptions("1040", "Over Line Voltage Function")]
        OverLineVoltageFunction,
        [Descriptions("1041", "Pickup Value Over Line Voltage")]
        PickupValueOverLineVoltage,
        [Descriptions("1042", "Pickup Delay Over Line Voltage")]
        PickupDelayOverLineVoltage,
        [Descriptions("1043", "Dropout Value Over Line Voltage")]
        DropoutValueOverLineVoltage,
        [Descriptions("1044", "Dropout Delay Over Line Voltage")]
        DropoutDelayOverLineVoltage,
        [Descriptions("1045", "Do  Over Line Voltage")]
        DoOverLineVoltage,

        [Descriptions("1050", "Under Line Voltage Function")]
        UnderLineVoltageFunction,
        [Descriptions("1051", "Pickup Value Under Line Voltage")]
        PickupValueUnderLineVoltage,
        [Descriptions("1052", "Pickup Delay Under Line Voltage")]
        PickupDelayUnderLineVoltage,
        [Descriptions("1053", "Dropout Value Under Line Voltage")]
        DropoutValueUnderLineVoltage,
        [Descriptions("1054", "Dropout Delay Under Line Voltage")]
        DropoutDelayUnderLineVoltage,
        [Descriptions("1055", "Do  Under Line Voltage")]
        DoUnderLineVoltage,

        /// <summary>
        /// The five power blocks run from "1060" to "1090" (k = 6 to 9). OverActivePowerFunction is
        /// 9 + 6×6 = 45, and the apparent-power block starts at 9 + 6×9 = 63.
        /// </summary>
        [Descriptions("1060", "Over Active Power Function")]
        OverActivePowerFunction,
        [Descriptions("1061", "Pickup Value Over Active Power")]
        PickupValueOverActivePower,
        [Descriptions("1062", "Pickup Delay Over Active Power")]
        PickupDelayOverActivePower,
        [Descriptions("1063", "Dropout Value Over Active Power")]
        DropoutValueOverActivePower,
        /// <summary>
        /// Dropout Delay sits at offset 4 here, so DropoutDelayOverActivePower is 45 + 4 = 49 with
        /// "1064".
        /// </summary>
        [Descriptions("1064", "Dropout Delay  Over Active Power")]
        DropoutDelayOverActivePower,
        [Descriptions("1065", "Do Over Active Power")]
        DoOverActivePower,

        [Descriptions("1070", "Under Active Power Function")]
        UnderActivePowerFunction,
        [Descriptions("1071", "Pickup Value Under Active Power")]
        PickupValueUnderActivePower,
        [Descriptions("1072", "Pickup Delay Under Active Power")]
        PickupDelayUnderActivePower,
        [Descriptions("1073", "Dropout Value Under Active Power")]
        DropoutValueUnderActivePower,
        [Descriptions("1074", "Dropout Delay  Under Active Power")]
        DropoutDelayUnderActivePower,
        [Descriptions("1075", "Do Under Active Power")]
        DoUnderActivePower,

        [Descriptions("1080", "Over Reactive Power Function")]
        OverReactivePowerFunction,
        [Descriptions("1081", "Pickup Value Over Reactive Power")]
        PickupValueOverReactivePower,
        [Descriptions("1082", "Pickup Delay Over Reactive Power")]
        PickupDelayOverReactivePower,
        [Descriptions("1083", "Dropout Value Over Reactive Power")]
        DropoutValueOverReactivePower,
        [Descriptions("1084", "Dropout Delay  Over Reactive Power")]
        DropoutDelayOverReactivePower,
        [Descriptions("1085", "Do Over Reactive Power")]
        DoOverReactivePower,

        [Descriptions("1090", "Over Apparent Power Function")]
        OverApparentPowerFunction,
        [Descriptions("1091", "Pickup Value Over Apparent Power")]
        PickupValueOverApparentPower,
        [Descriptions("1092", "Pickup Delay Over Apparent Power")]
        PickupDelayOverApparentPower,
        [Descriptions("1093", "Dropout Value Over Apparent Power")]
        DropoutValueOverApparentPower,
        [Descriptions("1094", "Dropout Delay  Over Apparent Power")]
        DropoutDelayOverApparentPower,
        [Descriptions("1095", "Do Over Apparent Power")]
        DoOverApparentPower,

        /// <summary>
        /// The three THD blocks use bases 1100, 1110 and 1120 (k = 10 to 12).
        /// OverPhaseVoltageThdFunction is 9 + 60 = 69, and OverCurrentThdFunction is 9 + 72 = 81.
        /// </summary>
        [Descriptions("1100", "Over Phase Voltage THD Function")]
        OverPhaseVoltageThdFunction,
        [Descriptions("1101", "Pickup Value Over Phase Voltage THD")]
        PickupValueOverPhaseVoltageThd,
        [Descriptions("1102", "Pickup Delay Over Phase Voltage THD")]
        PickupDelayOverPhaseVoltageThd,
        [Descriptions("1103", "Dropout Value Over Phase Voltage THD")]
        DropoutValueOverPhaseVoltageThd,
        [Descriptions("1104", "Dropout Delay Over Phase Voltage THD")]
        DropoutDelayOverPhaseVoltageThd,
        [Descriptions("1105", "Do Over Phase Voltage THD")]
        DoOverPhaseVoltageThd,

        [Descriptions("1110", "Over Line Voltage THD Function")]
        OverLineVoltageThdFunction,
        [Descriptions("1111", "Pickup Value Over Line Voltage THD")]
        PickupValueOverLineVoltageThd,
        [Descriptions("1112", "Pickup Delay Over Line Voltage THD")]
        PickupDelayOverLineVoltageThd,
        [Descriptions("1113", "Dropout Value Over Line Voltage THD")]
        DropoutValueOverLineVoltageThd,
        [Descriptions("1114", "Dropout Delay Over Line Voltage THD")]
        DropoutDelayOverLineVoltageThd,
        [Descriptions("1115", "Do Over Line Voltage THD")]
        DoOverLineVoltageThd,

        [Descriptions("1120", "Over Current THD Function")]
        OverCurrentThdFunction,
        [Descriptions("1121", "Pickup Value Over Current THD")]
        PickupValueOverCurrentThd,
        [Descriptions("1122", "Pickup Delay Over Current THD")]
        PickupDelayOverCurrentThd,
        [Descriptions("1123", "Dropout Value Over Current THD")]
        DropoutValueOverCurrentThd,
        [Descriptions("1124", "Dropout Delay Over Current THD")]
        DropoutDelayOverCurrentThd,
        [Descriptions("1125", "Do Over Current THD")]
        DoOverCurrentThd,

        /// <summary>
        /// The TDD block has k = 13, so OverTddFunction is 9 + 78 = 87 with "1130", and DoOverTdd
        /// is 92 with "1135".
        /// </summary>
        [Descriptions("1130", "Over TDD Function")]
        OverTddFunction,
        [Descriptions("1131", "Pickup Value Over TDD")]
        PickupValueOverTdd,
        [Descriptions("1132", "Pickup Delay Over TDD")]
        PickupDelayOverTdd,
        [Descriptions("1133", "Dropout Value Over TDD")]
        DropoutValueOverTdd,
        [Descriptions("1134", "Dropout Delay Over TDD")]
        DropoutDelayOverTdd,
        [Descriptions("1135", "Do Over TDD")]
        DoOverTdd,

        /// <summary>
        /// The frequency blocks have k = 14 and 15. As a worked case, PickupDelayOverFrequency is 9
        /// + 6×14 + 2 = 95 with string "1142", and UnderFrequencyFunction is 99 with "1150".
        /// </summary>
        [Descriptions("1140", "Over Frequency Function")]
        OverFrequencyFunction,
        [Descriptions("1141", "Pickup Value Over Frequency")]
        PickupValueOverFrequency,
        [Descriptions("1142", "Pickup Delay Over Frequency")]
        PickupDelayOverFrequency,
        [Descriptions("1143", "Dropout Value Over Frequency")]
        DropoutValueOverFrequency,
        [Descriptions("1144", "Dropout Delay Over Frequency")]
        DropoutDelayOverFrequency,
        [Descriptions("1145", "Do Over Frequency")]
        DoOverFrequency,

        [Descriptions("1150", "Under Frequency Function")]
        UnderFrequencyFunction,
        [Descriptions("1151", "Pickup Value Under Frequency")]
        PickupValueUnderFrequency,
        [Descriptions("1152", "Pickup Delay Under Frequency")]
        PickupDelayUnderFrequency,
        [Descriptions("1153", "Dropout Value Under Frequency")]
        DropoutValueUnderFrequency,
        [Descriptions("1154", "Dropout Delay Under Frequency")]
        DropoutDelayUnderFrequency,
        [Descriptions("1155", "Do Under Frequency")]
        DoUnderFrequency,

        /// <summary>
        /// Ten demand blocks follow, with bases 1160 to 1250 (k = 16 to 25), alternating Last and
        /// Predict for Pi, Pe, Ql, Qc and S. OverLastPiDemandFunction is 9 + 96 = 105.
        /// </summary>
        [Descriptions("1160", "Over Last Pi Demand Function")]
        OverLastPiDemandFunction,
        [Descriptions("1161", "Pickup Value Over Last Pi Demand")]
        PickupValueOverLastPiDemand,
        [Descriptions("1162", "Pickup Delay Over Last Pi Demand")]
        PickupDelayOverLastPiDemand,
        [Descriptions("1163", "Dropout Value Over Last Pi Demand")]
        DropoutValueOverLastPiDemand,
        [Descriptions("1164", "Dropout Delay Over Last Pi Demand")]
        DropoutDelayOverLastPiDemand,
        [Descriptions("1165", "Do Over Last Pi Demand")]
        DoOverLastPiDemand,

        [Descriptions("1170", "Over Predict Pi Demand Function")]
        OverPredictPiDemandFunction,
        [Descriptions("1171", "Pickup Value Over Predict Pi Demand")]
        PickupValueOverPredictPiDemand,
        [Descriptions("1172", "Pickup Delay Over Predict Pi Demand")]
        PickupDelayOverPredictPiDemand,
        [Descriptions("1173", "Dropout Value Over Predict Pi Demand")]
        DropoutValueOverPredictPiDemand,
        [Descriptions("1174", "Dropout Delay Over Predict Pi Demand")]
        DropoutDelayOverPredictPiDemand,
        [Descriptions("1175", "Do Over Predict Pi Demand")]
        DoOverPredictPiDemand,

        [Descriptions("1180", "Over Last Pe Demand Function")]
        OverLastPeDemandFunction,
        [Descriptions("1181", "Pickup Value Over Last Pe Demand")]
        PickupValueOverLastPeDemand,
        [Descriptions("1182", "Pickup Delay Over Last Pe Demand")]
        PickupDelayOverLastPeDemand,
        [Descriptions("1183", "Dropout Value Over Last Pe Demand")]
        DropoutValueOverLastPeDemand,
        [Descriptions("1184", "Dropout Delay Over Last Pe Demand")]
        DropoutDelayOverLastPeDemand,
        [Descriptions("1185", "Do Over Last Pe Demand")]
        DoOverLastPeDemand,

        [Descriptions("1190", "Over Predict Pe Demand Function")]
        OverPredictPeDemandFunction,
        [Descriptions("1191", "Pickup Value Over Predict Pe Demand")]
        PickupValueOverPredictPeDemand,
        [Descriptions("1192", "Pickup Delay Over Predict Pe Demand")]
        PickupDelayOverPredictPeDemand,
        [Descriptions("1193", "Dropout Value Over Predict Pe Demand")]
        DropoutValueOverPredictPeDemand,
        [Descriptions("1194", "Dropout Delay Over Predict Pe Demand")]
        DropoutDelayOverPredictPeDemand,
        [Descriptions("1195", "Do Over Predict Pe Demand")]
        DoOverPredictPeDemand,

        /// <summary>
        /// The Ql pair has k = 20 and 21. OverLastQlDemandFunction is 9 + 120 = 129 with "1200",
        /// and OverPredictQlDemandFunction is 135 with "1210".
        /// </summary>
        [Descriptions("1200", "Over Last Ql Demand Function")]
        OverLastQlDemandFunction,
        [Descriptions("1201", "Pickup Value Over Last Ql Demand")]
        PickupValueOverLastQlDemand,
        [Descriptions("1202", "Pickup Delay Over Last Ql Demand")]
        PickupDelayOverLastQlDemand,
        [Descriptions("1203", "Dropout Value Over Last Ql Demand")]
        DropoutValueOverLastQlDemand,
        [Descriptions("1204", "Dropout Delay Over Last Ql Demand")]
        DropoutDelayOverLastQlDemand,
        [Descriptions("1205", "Do Over Last Ql Demand")]
        DoOverLastQlDemand,

        [Descriptions("1210", "Over Predict Ql Demand Function")]
        OverPredictQlDemandFunction,
        [Descriptions("1211", "Pickup Value Over Predict Ql Demand")]
        PickupValueOverPredictQlDemand,
        [Descriptions("1212", "Pickup Delay Over Predict Ql Demand")]
        PickupDelayOverPredictQlDemand,
        [Descriptions("1213", "Dropout Value Over Predict Ql Demand")]
        DropoutValueOverPredictQlDemand,
        [Descriptions("1214", "Dropout Delay Over Predict Ql Demand")]
        DropoutDelayOverPredictQlDemand,
        [Descriptions("1215", "Do Over Predict Ql Demand")]
        DoOverPredictQlDemand,

        [Descriptions("1220", "Over Last Qc Demand Function")]
        OverLastQcDemandFunction,
        [Descriptions("1221", "Pickup Value Over Last Qc Demand")]
        PickupValueOverLastQcDemand,
        [Descriptions("1222", "Pickup Delay Over Last Qc Demand")]
        PickupDelayOverLastQcDemand,
        [Descriptions("1223", "Dropout Value Over Last Qc Demand")]
        DropoutValueOverLastQcDemand,
        [Descriptions("1224", "Dropout Delay Over Last Qc Demand")]
        DropoutDelayOverLastQcDemand,
        [Descriptions("1225", "Do Over Last Qc Demand")]
        DoOverLastQcDemand,

        [Descriptions("1230", "Over Predict Qc Demand Function")]
        OverPredictQcDemandFunction,
        [Descriptions("1231", "Pickup Value Over Predict Qc Demand")]
        PickupValueOverPredictQcDemand,
        [Descriptions("1232", "Pickup Delay Over Predict Qc Demand")]
        PickupDelayOverPredictQcDemand,
        [Descriptions("1233", "Dropout Value Over Predict Qc Demand")]
        DropoutValueOverPredictQcDemand,
        [Descriptions("1234", "Dropout Delay Over Predict Qc Demand")]
        DropoutDelayOverPredictQcDemand,
        [Descriptions("1235", "Do Over Predict Qc Demand")]
        DoOverPredictQcDemand,

        /// <summary>
        /// The S pair closes the demand run. OverLastSDemandFunction is 9 + 6×24 = 153 with "1240",
        /// and DoOverPredictSDemand is 9 + 6×25 + 5 = 164 with "1255".
        /// </summary>
        [Descriptions("1240", "Over Last S Demand Function")]
        OverLastSDemandFunction,
        [Descriptions("1241", "Pickup Value Over Last S Demand")]
        PickupValueOverLastSDemand,
        [Descriptions("1242", "Pickup Delay Over Last S Demand")]
        PickupDelayOverLastSDemand,
        [Descriptions("1243", "Dropout Value Over Last S Demand")]
        DropoutValueOverLastSDemand,
        [Descriptions("1244", "Dropout Delay Over Last S Demand")]
        DropoutDelayOverLastSDemand,
        [Descriptions("1245", "Do Over Last S Demand")]
        DoOverLastSDemand,

        [Descriptions("1250", "Over Predict S Demand Function")]
        OverPredictSDemandFunction,
        [Descriptions("1251", "Pickup Value Over Predict S Demand")]
        PickupValueOverPredictSDemand,
        [Descriptions("1252", "Pickup Delay Over Predict S Demand")]
        PickupDelayOverPredictSDemand,
        [Descriptions("1253", "Dropout Value Over Predict S Demand")]
        DropoutValueOverPredictSDemand,
        [Descriptions("1254", "Dropout Delay Over Predict S Demand")]
        DropoutDelayOverPredictSDemand,
        [Descriptions("1255", "Do Over Predict S Demand")]
        DoOverPredictSDemand,

        /// <summary>
        /// The temperature block has k = 26, so OverTemperatureFunction is 165 with "1260", and
        /// DoOverTemperature is 170 with "1265".
        /// </summary>
        [Descriptions("1260", "Over Temperature Function")]
        OverTemperatureFunction,
        [Descriptions("1261", "Pickup Value Over Temperature")]
        PickupValueOverTemperature,
        [Descriptions("1262", "Pickup Delay Over Temperature")]
        PickupDelayOverTemperature,
        [Descriptions("1263", "Dropout Value Over Temperature")]
        DropoutValueOverTemperature,
        [Descriptions("1264", "Dropout Delay Over Temperature")]
        DropoutDelayOverTemperature,
        [Descriptions("1265", "Do Over Temperature")]
        DoOverTemperature,

        /// <summary>
        /// C# identifiers cannot contain the &gt; sign, so the label's "P&gt;0" becomes PGt0 in the
        /// member names. This block has k = 27 and starts at integer 171 with "1270".
        /// </summary>
        [Descriptions("1270", "Over EPF P>0 Function")]
        OverEpfPGt0Function,
        [Descriptions("1271", "Pickup Value Over EPF P>0")]
        PickupValueOverEpfPGt0,
        [Descriptions("1272", "Pickup Delay Over EPF P>0")]
        PickupDelayOverEpfPGt0,
        [Descriptions("1273", "Dropout Value Over EPF P>0")]
        DropoutValueOverEpfPGt0,
        [Descriptions("1274", "Dropout Delay Over EPF P>0")]
        DropoutDelayOverEpfPGt0,
        [Descriptions("1275", "Do Over EPF P>0")]
        DoOverEpfPGt0,

        /// <summary>
        /// The label's "P&lt;0" becomes PLt0 for the same reason. This block has k = 28, starting
        /// at integer 177 with "1280".
        /// </summary>
        [Descriptions("1280", "Over EPF P<0 Function")]
        OverEpfPLt0Function,
        [Descriptions("1281", "Pickup Value Over EPF P<0")]
        PickupValueOverEpfPLt0,
        [Descriptions("1282", "Pickup Delay Over EPF P<0")]
        PickupDelayOverEpfPLt0,
        [Descriptions("1283", "Dropout Value Over EPF P<0")]
        DropoutValueOverEpfPLt0,
        [Descriptions("1284", "Dropout Delay Over EPF P<0")]
        DropoutDelayOverEpfPLt0,
        [Descriptions("1285", "Do Over EPF P<0")]
        DoOverEpfPLt0,

        /// <summary>
        /// The neutral-current block has k = 29, so OverNeutralCurrentFunction is 9 + 174 = 183 and
        /// DoOverNeutralCurrent is 188.
        /// </summary>
        [Descriptions("1290", "Over Neutral Current Function")]
        OverNeutralCurrentFunction,
        [Descriptions("1291", "Pickup Value Over Neutral Current")]
        PickupValueOverNeutralCurrent,
        [Descriptions("1292", "Pickup Delay Over Neutral Current")]
        PickupDelayOverNeutralCurrent,
        [Descriptions("1293", "Dropout Value Over Neutral Current")]
        DropoutValueOverNeutralCurrent,
        [Descriptions("1294", "Dropout Delay Over Neutral Current")]
        DropoutDelayOverNeutralCurrent,
        [Descriptions("1295", "Do Over Neutral Current")]
        DoOverNeutralCurrent,

        /// <summary>
        /// The two unbalance blocks have k = 30 and 31. OverVoltageUnbalanceFunction is 189 with
        /// "1300", and OverCurrentUnbalanceFunction is 195 with "1310".
        /// </summary>
        [Descriptions("1300", "Over Voltage Unbalance Function")]
        OverVoltageUnbalanceFunction,
        [Descriptions("1301", "Pickup Value Over Voltage Unbalance")]
        PickupValueOverVoltageUnbalance,
        [Descriptions("1302", "Pickup Delay Over Voltage Unbalance")]
        PickupDelayOverVoltageUnbalance,
        [Descriptions("1303", "Dropout Value Over Voltage Unbalance")]
        DropoutValueOverVoltageUnbalance,
        [Descriptions("1304", "Dropout Delay Over Voltage Unbalance")]
        DropoutDelayOverVoltageUnbalance,
        [Descriptions("1305", "Do Over Voltage Unbalance")]
        DoOverVoltageUnbalance,

        [Descriptions("1310", "Over Current Unbalance Function")]
        OverCurrentUnbalanceFunction,
        [Descriptions("1311", "Pickup Value Over Current Unbalance")]
        PickupValueOverCurrentUnbalance,
        [Descriptions("1312", "Pickup Delay Over Current Unbalance")]
        PickupDelayOverCurrentUnbalance,
        [Descriptions("1313", "Dropout Value Over Current Unbalance")]
        DropoutValueOverCurrentUnbalance,
        [Descriptions("1314", "Dropout Delay Over Current Unbalance")]
        DropoutDelayOverCurrentUnbalance,
        [Descriptions("1315", "Do Over Current Unbalance")]
        DoOverCurrentUnbalance,

        /// <summary>
        /// The last block has k = 32, so OverKfFunction is 9 + 192 = 201 with "1320". DoOverKf is
        /// 206 with "1325", which makes 207 members in all. A block added after it keeps every
        /// existing integer, while any insertion earlier shifts all the integers that follow.
        /// </summary>
        [Descriptions("1320", "Over KF Function")]
        OverKfFunction,
        [Descriptions("1321", "Pickup Value Over KF")]
        PickupValueOverKf,
        [Descriptions("1322", "Pickup Delay Over KF")]
        PickupDelayOverKf,
        [Descriptions("1323", "Dropout Value Over KF")]
        DropoutValueOverKf,
        [Descriptions("1324", "Dropout Delay Over KF")]
        DropoutDelayOverKf,
        /// <summary>
        /// No two members share a first attribute string. A new entry should take an unused suffix,
        /// or a new base of 1330 or above, so that this stays true.
        /// </summary>
        [Descriptions("1325", "Do Over KF")]
        DoOverKf,
    }
}
