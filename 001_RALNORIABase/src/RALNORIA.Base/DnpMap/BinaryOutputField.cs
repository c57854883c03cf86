/*
 * Lists eighteen binary output points, each tagged with its number as text, a label and a two-word
 * state list: one physical output at 0, logical outputs 1 to 15, and two reset commands at 16 and
 * 17.
 */
using SMAH1.Attributes;


namespace RALNORIA.Base.DnpMap
{
    public enum BinaryOutputField
    {
        /// <summary>
        /// Outputs 0 to 15 list their states as False then True, while the two reset members at the
        /// end list True first.
        /// </summary>
        [Descriptions("0", "Physical", "False True")]
        BinaryOutput0,

        [Descriptions("1", "Logical 1", "False True")]
        BinaryOutput1,
        
        [Descriptions("2", "Logical 2", "False True")]
        BinaryOutput2,

        [Descriptions("3", "Logical 3", "False True")]
        BinaryOutput3,

        [Descriptions("4", "Logical 4", "False True")]
        BinaryOutput4,

        [Descriptions("5", "Logical 5", "False True")]
        BinaryOutput5,

        [Descriptions("6", "Logical 6", "False True")]
        BinaryOutput6,

        [Descriptions("7", "Logical 7", "False True")]
        BinaryOutput7,
        
        [Descriptions("8", "Logical 8", "False True")]
        BinaryOutput8,

        [Descriptions("9", "Logical 9", "False True")]
        BinaryOutput9,

        [Descriptions("10", "Logical 10", "False True")]
        BinaryOutput10,
        
        [Descriptions("11", "Logical 11", "False True")]
        BinaryOutput11,
        
        [Descriptions("12", "Logical 12", "False True")]
        BinaryOutput12,
        
        [Descriptions("13", "Logical 13", "False True")]
        BinaryOutput13,
        
        [Descriptions("14", "Logical 14", "False True")]
        BinaryOutput14,
        
        [Descriptions("15", "Logical 15", "False True")]
        BinaryOutput15,

        /// <summary>
        /// Implicit values continue from BinaryOutput15, so ResetDemand is 16 and ResetMinMax is
        /// 17, which matches their first attribute strings.
        /// </summary>
        [Descriptions("16", "Reset Demand", "True False")]
        ResetDemand,

        [Descriptions("17", "Reset Min/Max", "True False")]
        ResetMinMax,
    }
}
