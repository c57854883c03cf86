/*
 * Enumerates five cell kinds as byte values 0 to 4, each tagged with a name, three tab-separated
 * numbers whose last entry equals the member's value, and a flag that is True only for
 * BinaryOutput.
 */
using System;
using SMAH1.Attributes;


namespace RALNORIA.Base.DnpMap
{
    /// <summary>
    /// Cell Type, ابتدا سلول آنالوگ اینپوت
    /// </summary>
    public enum CellType : byte
    {
        [Descriptions("Analog Input", "592\t16\t0", "False")]
        AnalogInput = 0,
        
        [Descriptions("Binary Input", "48\t608\t1", "False")]
        BinaryInput,
        
        [Descriptions("Binary Output", "96\t656\t2", "True")]
        BinaryOutput,

        [Descriptions("Binary Counter", "48\t752\t3", "False")]
        BinaryCounter,

        [Descriptions("Analog Output", "208\t800\t4", "False")]
        AnalogOutput,
    }

}
