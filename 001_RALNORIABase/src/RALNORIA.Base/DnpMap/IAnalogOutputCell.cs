/*
 * Describes an analog output cell that holds only an index and can copy, compare, save to a byte
 * list or load from an offset.
 */
using System.Collections.Generic;

namespace RALNORIA.Base.DnpMap
{
    public interface IAnalogOutputCell
    {
        ushort Index { get; set; }

        void CopyFrom(IAnalogOutputCell src);

        bool IsEqual(IAnalogOutputCell src);

        void Save(List<byte> lst);

        void Load(byte[] data, int start);

        bool IsReserve { get; }
    }
}
