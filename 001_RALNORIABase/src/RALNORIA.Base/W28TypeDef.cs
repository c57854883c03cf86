/*
 * Describes the device models. Each Field value carries a title, tab-separated serial signs and a
 * harmonic count in its descriptions, and FieldInfo parses them. One table of FieldInfo is built
 * lazily under a lock on the first lookup. DetectTypeFromSerial matches the first digit of a
 * serial against those signs and falls back to RALNORIA10 whenever nothing fits.
 */
using System;
using System.Collections.ObjectModel;
using SMAH1;
using SMAH1.Attributes;
using RALNORIA.Base.Modbus;

namespace RALNORIA.Base
{
    public static class W28TypeDef
    {
        private static object lockObject = new object();

        public enum Field
        {
            /// <summary>
            /// The second description holds the serial signs, here single digits, and the third
            /// holds the harmonic count read by int.Parse.
            /// </summary>
            [Descriptions("RALNORIA10", "1", "0")] RALNORIA10,
            [Descriptions("RALNORIA11", "2", "0")] RALNORIA11,
            [Descriptions("RALNORIA12", "3", "0")] RALNORIA12,
            [Descriptions("RALNORIA20", "4", "15")] RALNORIA20,
            [Descriptions("RALNORIA21", "5", "15")] RALNORIA21,
            [Descriptions("RALNORIA30", "6", "31")] RALNORIA30,
            [Descriptions("RALNORIA35", "7", "31")] RALNORIA35,
            [Descriptions("RALNORIA40", "8", "40")] RALNORIA40,
            [Descriptions("RALNORIA45", "9", "40")] RALNORIA45,
        }

        public class FieldInfo
        {
            public FieldInfo(Field fld)
            {
                this.Field = fld;
                Title = EnumInfoBase<Field>.GetFieldDescription(fld, 0);
                // Splitting on tab lets one model list several signs; a description without tabs
                // gives one sign.
                SerialSigns = EnumInfoBase<Field>.GetFieldDescription(fld, 1).Split('\t');
                HarmonicCount = int.Parse(EnumInfoBase<Field>.GetFieldDescription(fld, 2));
            }

            public Field Field { get; protected set; }
            public string Title { get; protected set; }
            public string[] SerialSigns { get; protected set; }
            public int HarmonicCount { get; protected set; }

        }

        private static FieldInfo[] infos;

        /// <summary>
        /// The table is filled in the order GetFields returns and read by the enum's numeric value,
        /// so those two orders must agree.
        /// </summary>
        public static FieldInfo FieldInfoOf(Field fld)
        {
            CreateFieldInfo();
            return infos[(int)fld];
        }

        private static void CreateFieldInfo()
        {
            // Every lookup takes the lock, but only the first builds the table, so concurrent
            // first calls never build it twice.
            lock (lockObject)
            {
                if (infos == null)
                {
                    ReadOnlyCollection<Field> collect = EnumInfoBase<Field>.GetFields();

                    int n = collect.Count;
                    infos = new FieldInfo[n];

                    for (int i = 0; i < n; i++)
                    {
                        infos[i] = new FieldInfo(collect[i]);
                    }
                }
            }
        }


        public static Field DetectTypeFromSerial(string serial)
        {
            if (string.IsNullOrEmpty(serial)) return Field.RALNORIA10;

            serial = serial.ToUpper();

            if (serial.StartsWith("RALNORIA")) serial = serial.Substring(3);

            // Trimming digits from both ends leaves text whenever any non-digit is present, so
            // only all-digit serials go on; "612345" then matches sign 6 and returns RALNORIA30.
            if (string.IsNullOrEmpty(serial) || (serial.Trim("0123456789".ToCharArray()).Length != 0) || (serial.Length < 1)) return Field.RALNORIA10;

            var ft = serial[0].ToString();

            foreach (var v in EnumInfoBase<Field>.GetFields())
            {
                foreach (var v2 in FieldInfoOf(v).SerialSigns)
                {
                    if (string.Compare(v2, ft) == 0)
                        return v;
                }
            }

            return Field.RALNORIA10;
        }

    }
}
