/*
 * Sbyte scale factors where each value is the power of ten in its description, so _0_01 = -2 gives
 * 10^-2 = 0.01 and _1000 = 3 gives 10^3.
 */
using System.ComponentModel;


namespace RALNORIA.Base.DnpMap
{
    public enum ScaleValues : sbyte
    {
        [Description("0.001")]
        _0_001 = -3,

        [Description("0.01")]
        _0_01 = -2,

        [Description("0.1")]
        _0_1 = -1,

        [Description("1")]
        _1 = 0,

        [Description("10")]
        _10 = 1,

        [Description("100")]
        _100 = 2,

        [Description("1000")]
        _1000 = 3,
    }
}
