/*
 * Gives each CellType value two helpers. Info returns a cached CellTypeInfo; the cache is built on
 * the first call, with one entry per enum field from SMAH1.EnumInfoBase, and reused afterwards.
 * FactoryCell returns a new empty cell subclass matching the value.
 */
using System;
using System.Collections.Generic;

namespace RALNORIA.Base.DnpMap
{
    public static class CellTypeInfoExtension
    {
        private static Dictionary<CellType, CellTypeInfo> dic = null;

        public static CellTypeInfo Info(this CellType fld)
        {
            if (dic == null)
            {
                var newDic = new Dictionary<CellType, CellTypeInfo>();
                foreach (var item in SMAH1.EnumInfoBase<CellType>.GetFields())
                {
                    newDic.Add(item, new CellTypeInfo(item));
                }
                // The table is published only once it is complete, so a caller never reads a
                // partly filled dictionary; concurrent first calls may each build one.
                dic = newDic;
            }
            return dic[fld];
        }

        public static Cell FactoryCell(this CellType fld)
        {
            Cell cell;
            switch (fld)
            {
                case CellType.BinaryInput:
                    cell = new BinaryInputCell();
                    break;
                case CellType.BinaryOutput:
                    cell = new BinaryOutputCell();
                    break;
                case CellType.AnalogInput:
                    cell = new AnalogInputCell();
                    break;
                case CellType.AnalogOutput:
                    cell = new AnalogOutputCell();
                    break;
                case CellType.BinaryCounter:
                    cell = new BinaryCounterCell();
                    break;
                default:
                    // Values outside the five handled cases, such as an integer cast to CellType,
                    // throw.
                    throw new Exception($"{fld} in CellType Not Support");
            }
            return cell;
        }
    }
}
