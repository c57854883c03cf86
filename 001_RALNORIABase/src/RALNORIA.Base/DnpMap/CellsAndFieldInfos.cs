/*
 * Defines the five concrete cell kinds and a metadata class per field enum. Each cell class passes
 * its fixed CellType to the Cell base. It meets its interface by casting the argument to Cell and
 * delegating to the base CopyFromCell or IsEqualCell. Each field info class fills a static table
 * in its static constructor, one instance per enum field, and Of looks values up there.
 * FieldInfo's constructor parses the title and index from the field's descriptions, and
 * BinaryOutputFieldInfo also parses two flags.
 */
using System.Collections.Generic;


namespace RALNORIA.Base.DnpMap
{
    public class AnalogInputCell : Cell, IAnalogInputCell
    {
        public AnalogInputCell() : base(CellType.AnalogInput) { }

        public void CopyFrom(IAnalogInputCell src)
        {
            // The cast succeeds only when src derives from Cell; any other implementation of
            // IAnalogInputCell throws InvalidCastException. The same holds for every CopyFrom and
            // IsEqual below.
            CopyFromCell((Cell)src);
        }

        public bool IsEqual(IAnalogInputCell src)
        {
            return IsEqualCell((Cell)src);
        }
    }

    public class AnalogInputFieldInfo : FieldInfo<AnalogInputField>
    {
        private static Dictionary<AnalogInputField, AnalogInputFieldInfo> dic;

        /// <summary>
        /// Private, so instances exist only in the static table and Of hands out shared objects.
        /// </summary>
        private AnalogInputFieldInfo(AnalogInputField fld) : base(fld)
        {
        }

        /// <summary>
        /// Runs once before the type is first used, so Of always sees a filled table. If any
        /// field's descriptions fail to parse, the initializer throws and every later use of the
        /// class throws TypeInitializationException.
        /// </summary>
        static AnalogInputFieldInfo()
        {
            if (dic == null)
            {
                dic = new Dictionary<AnalogInputField, AnalogInputFieldInfo>();
                foreach (var item in SMAH1.EnumInfoBase<AnalogInputField>.GetFields())
                {
                    dic.Add(item, new AnalogInputFieldInfo(item));
                }
            }
        }

        public static AnalogInputFieldInfo Of(AnalogInputField fld)
        {
            // A value with no entry, such as a cast integer, throws KeyNotFoundException.
            return dic[fld];
        }
    }

    public class AnalogOutputCell : Cell, IAnalogOutputCell
    {

        public AnalogOutputCell() : base(CellType.AnalogOutput) { }


        public void CopyFrom(IAnalogOutputCell src)
        {
            CopyFromCell((Cell)src);
        }

        public bool IsEqual(IAnalogOutputCell src)
        {
            return IsEqualCell((Cell)src);
        }
    }

    public class AnalogOutputFieldInfo : FieldInfo<AnalogOutputField>
    {
        private static Dictionary<AnalogOutputField, AnalogOutputFieldInfo> dic;

        private AnalogOutputFieldInfo(AnalogOutputField fld) : base(fld)
        {
        }

        /// <summary>
        /// Same one-time table build as AnalogInputFieldInfo; a parse failure here makes the whole
        /// class unusable.
        /// </summary>
        static AnalogOutputFieldInfo()
        {
            if (dic == null)
            {
                dic = new Dictionary<AnalogOutputField, AnalogOutputFieldInfo>();
                foreach (var item in SMAH1.EnumInfoBase<AnalogOutputField>.GetFields())
                {
                    dic.Add(item, new AnalogOutputFieldInfo(item));
                }
            }
        }

        public static AnalogOutputFieldInfo Of(AnalogOutputField fld)
        {
            return dic[fld];
        }
    }

    public class BinaryCounterCell : Cell, IBinaryCounterCell
    {

        public BinaryCounterCell() : base(CellType.BinaryCounter) { }


        public void CopyFrom(IBinaryCounterCell src)
        {
            CopyFromCell((Cell)src);
        }

        public bool IsEqual(IBinaryCounterCell src)
        {
            return IsEqualCell((Cell)src);
        }
    }

    public class BinaryCounterFieldInfo : FieldInfo<BinaryCounterField>
    {
        private static Dictionary<BinaryCounterField, BinaryCounterFieldInfo> dic;

        private BinaryCounterFieldInfo(BinaryCounterField fld) : base(fld)
        {
        }

        static BinaryCounterFieldInfo()
        {
            if (dic == null)
            {
                dic = new Dictionary<BinaryCounterField, BinaryCounterFieldInfo>();
                foreach (var item in SMAH1.EnumInfoBase<BinaryCounterField>.GetFields())
                {
                    dic.Add(item, new BinaryCounterFieldInfo(item));
                }
            }
        }

        public static BinaryCounterFieldInfo Of(BinaryCounterField fld)
        {
            return dic[fld];
        }
    }

    public class BinaryInputCell : Cell, IBinaryInputCell
    {
        public BinaryInputCell() : base(CellType.BinaryInput) { }


        public void CopyFrom(IBinaryInputCell src)
        {
            CopyFromCell((Cell)src);
        }

        public bool IsEqual(IBinaryInputCell src)
        {
            return IsEqualCell((Cell)src);
        }
    }

    public class BinaryInputFieldInfo : FieldInfo<BinaryInputField>
    {
        private static Dictionary<BinaryInputField, BinaryInputFieldInfo> dic;

        private BinaryInputFieldInfo(BinaryInputField fld) : base(fld)
        {
        }

        static BinaryInputFieldInfo()
        {
            if (dic == null)
            {
                dic = new Dictionary<BinaryInputField, BinaryInputFieldInfo>();
                foreach (var item in SMAH1.EnumInfoBase<BinaryInputField>.GetFields())
                {
                    dic.Add(item, new BinaryInputFieldInfo(item));
                }
            }
        }

        public static BinaryInputFieldInfo Of(BinaryInputField fld)
        {
            return dic[fld];
        }
    }

    public class BinaryOutputCell : Cell, IBinaryOutputCell
    {
        public BinaryOutputCell() : base(CellType.BinaryOutput) { }


        public void CopyFrom(IBinaryOutputCell src)
        {
            CopyFromCell((Cell)src);
        }

        public bool IsEqual(IBinaryOutputCell src)
        {
            return IsEqualCell((Cell)src);
        }
    }

    public class BinaryOutputFieldInfo : FieldInfo<BinaryOutputField>
    {
        private static Dictionary<BinaryOutputField, BinaryOutputFieldInfo> dic;

        /// <summary>
        /// The base constructor has already set Field, Title and Index before the flags are parsed.
        /// </summary>
        private BinaryOutputFieldInfo(BinaryOutputField fld) : base(fld)
        {
            // Description part 2 must hold two space-separated words that bool.Parse accepts, in
            // the order pulse then latch: "True False" gives EnablePulse true and EnableLatch
            // false. A single word throws IndexOutOfRangeException and any other text throws
            // FormatException, both inside the static constructor.
            var fields = SMAH1.EnumInfoBase<BinaryOutputField>.GetFieldDescription(fld, 2).Split(' ');
            EnablePulse = bool.Parse(fields[0]);
            EnableLatch = bool.Parse(fields[1]);
        }

        public bool EnablePulse { get; protected set; }

        public bool EnableLatch { get; protected set; }


        /// <summary>
        /// Because each entry parses its flags while the table is built, one bad description stops
        /// every BinaryOutputField lookup, not only its own.
        /// </summary>
        static BinaryOutputFieldInfo()
        {
            if (dic == null)
            {
                dic = new Dictionary<BinaryOutputField, BinaryOutputFieldInfo>();
                foreach (var item in SMAH1.EnumInfoBase<BinaryOutputField>.GetFields())
                {
                    dic.Add(item, new BinaryOutputFieldInfo(item));
                }
            }
        }

        public static BinaryOutputFieldInfo Of(BinaryOutputField fld)
        {
            // Returns the shared instance, so all callers see the same flag values.
            return dic[fld];
        }
    }
}
