/*
 * Byte-valued class choices with None at 0, so Class0 is 1 and Class03 is 4.
 */
using System.ComponentModel;


namespace RALNORIA.Base.DnpMap
{
    public enum ClassType : byte
    {
        [Description("None")]
        None,

        [Description("Class 0")]
        Class0,

        [Description("Class 1")]
        Class01,

        [Description("Class 2")]
        Class02,

        [Description("Class 3")]
        Class03,
    }
}
