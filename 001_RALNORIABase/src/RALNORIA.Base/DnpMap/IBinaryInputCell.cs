/*
 * Describes a binary input cell with an index, class and COS flag that copies, compares, appends
 * its bytes, or loads from an array offset.
 */
using System.Collections.Generic;

namespace RALNORIA.Base.DnpMap
{
    public interface IBinaryInputCell
    {
        ushort Index { get; set; }

        ClassType Class { get; set; }

        bool COS { get; set; }

        void CopyFrom(IBinaryInputCell src);

        bool IsEqual(IBinaryInputCell src);

        void Save(List<byte> lst);

        void Load(byte[] data, int start);
    }
}
