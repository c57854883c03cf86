/*
 * Describes an analog input cell with an index, class, COS flag, scale and deadband, which can
 * copy or compare another cell, append its bytes in Save and read them from an offset in Load.
 */
using System.Collections.Generic;


namespace RALNORIA.Base.DnpMap
{
    public interface IAnalogInputCell
    {
        ushort Index { get; set; }

        ClassType Class { get; set; }

        bool COS { get; set; }

        ScaleValues ScaleValue { get; set; }

        decimal Deadband { get; set; }

        void CopyFrom(IAnalogInputCell src);

        bool IsEqual(IAnalogInputCell src);

        void Save(List<byte> lst);

        void Load(byte[] data, int start);

        bool IsReserve { get; }
    }
}
