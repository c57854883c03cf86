/*
 * Describes a binary output cell with an index, class, COS flag, SBO flag and five command flags
 * (pulse, latch on or off, close, trip), plus copy, compare and byte-level save and load.
 */
using System.Collections.Generic;

namespace RALNORIA.Base.DnpMap
{
    public interface IBinaryOutputCell
    {
        ushort Index { get; set; }

        ClassType Class { get; set; }

        bool PulseOn { get; set; }

        bool LatchOn { get; set; }

        bool LatchOff { get; set; }

        bool Close { get; set; }

        bool Trip { get; set; }

        bool SBO { get; set; }

        bool COS { get; set; }

        void CopyFrom(IBinaryOutputCell src);

        bool IsEqual(IBinaryOutputCell src);

        void Save(List<byte> lst);

        void Load(byte[] data, int start);
    }
}
