/*
 * Saves and loads the per-type cell arrays as one binary file. The file holds the ASCII signature,
 * the version tag, five little-endian ushort counts, then every cell's fixed CELL_LENGTH bytes,
 * grouped by type in the order CellTypeInfos returns. Save writes to a temporary file and swaps it
 * in. Load checks signature, version and exact length before rebuilding cells with FactoryCell.
 * Both report failure by return value, false or null, instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace RALNORIA.Base.DnpMap
{
    public class LoadSaveDnpFile
    {
        /// <summary>
        /// One array per CellType; the indexer replaces null with an empty array, so entries are
        /// never null.
        /// </summary>
        private Dictionary<CellType, Cell[]> dic;
        private static string Signature = "RALNORIA-DnpMap";
        private static string Version1 = "V1";

        /// <summary>
        /// This order fixes both the count order and the cell order in the file, and Load reads
        /// with the same list; reordering it would misread existing files.
        /// </summary>
        private static CellTypeInfo[] CellTypeInfos()
        {
            return new CellTypeInfo[]
            {
                CellType.AnalogInput.Info(), CellType.AnalogOutput.Info(), CellType.BinaryInput.Info(), CellType.BinaryOutput.Info(), CellType.BinaryCounter.Info()
            };
        }

        public LoadSaveDnpFile()
        {
            dic = new Dictionary<CellType, Cell[]>();
            foreach (var item in SMAH1.EnumInfoBase<CellType>.GetFields())
            {
                // Every enum field starts with an empty array, so the getter finds each defined
                // CellType.
                dic.Add(item, new Cell[0]);
            }
        }

        public Cell[] this[CellType index]
        {
            get { return dic[index]; }
            set
            {
                if (value == null)
                {
                    value = new Cell[0];
                }
                dic[index] = value;
            }
        }

        public bool Save(string filename)
        {
            var ctInfoList = CellTypeInfos();
            try
            {
                List<ushort> cellCountList = new List<ushort>();
                List<Cell> cellList = new List<Cell>();
                // Convert CellInfoList to list and calculate
                foreach (var ctInfo in ctInfoList)
                {
                    var list = this[ctInfo.Field];
                    cellCountList.Add((ushort)list.Length);
                    cellList.AddRange(list);
                }
                byte[] sigBytes = Encoding.ASCII.GetBytes(Signature);
                byte[] versionBytes = Encoding.ASCII.GetBytes(Version1);

                // Expected size is the 15 signature bytes, 2 version bytes, 2 per count and
                // CELL_LENGTH per cell; with five types and 3 cells in total that is 27 + 3 ×
                // CELL_LENGTH.
                var bytes = new List<byte>(cellCountList.Count * 2 + cellList.Count * Cell.CELL_LENGTH + sigBytes.Length + versionBytes.Length);

                bytes.AddRange(sigBytes);
                bytes.AddRange(versionBytes);

                foreach (ushort cell in cellCountList)
                {
                    bytes.AddRange(LittleEndian.GetBytes(cell));
                }

                foreach (var cell in cellList)
                {
                    cell.Save(bytes);
                }

                // Catches a Cell.Save that appends other than CELL_LENGTH bytes; the throw is
                // caught below, so Save returns false before any file is written.
                if (bytes.Count != cellCountList.Count * 2 + cellList.Count * Cell.CELL_LENGTH + sigBytes.Length + versionBytes.Length)
                {
                    throw new Exception("Something error (in save)!");
                }

                // Writing the full content to filename.tmp first means a failed write leaves the
                // existing file untouched; an error after that point still returns false.
                File.WriteAllBytes(filename + ".tmp", bytes.ToArray());
                if (File.Exists(filename))
                {
                    File.Delete(filename);
                }
                File.Move(filename + ".tmp", filename);
            }
            catch
            {
                return false;
            }
            return true;
        }

        public static LoadSaveDnpFile Load(string filename)
        {
            int bIndex = 0;
            LoadSaveDnpFile result = new LoadSaveDnpFile();

            var ctInfoList = CellTypeInfos();
            try
            {
                if (File.Exists(filename))
                {
                    var bytes = File.ReadAllBytes(filename);
                    byte[] sigBytes = Encoding.ASCII.GetBytes(Signature);
                    byte[] versionBytes = Encoding.ASCII.GetBytes(Version1);
                    List<ushort> cellCountList = new List<ushort>();
                    List<Cell> cellList = new List<Cell>();

                    for (int i = 0; i < sigBytes.Length; i++)
                    {
                        // A file shorter than the header makes bytes[bIndex] throw, which the
                        // catch turns into null.
                        if (sigBytes[i] != bytes[bIndex])
                        {
                            return null;
                        }
                        bIndex++;
                    }
                    for (int i = 0; i < versionBytes.Length; i++)
                    {
                        if (versionBytes[i] != bytes[bIndex])
                        {
                            return null;
                        }
                        bIndex++;
                    }

                    int cellCount = 0;
                    foreach (var ctInfo in ctInfoList)
                    {
                        // Calculate CellCount
                        cellCountList.Add(LittleEndian.ToUInt16(bytes, bIndex));
                        bIndex += 2;
                        cellCount += cellCountList[cellCountList.Count - 1];
                    }

                    // Rejects any file whose length differs from the header's prediction, so
                    // truncated or padded files fail before any cell is read.
                    if (bytes.Length != cellCountList.Count * 2 + cellCount * Cell.CELL_LENGTH + sigBytes.Length + versionBytes.Length)
                    {
                        throw new Exception("Something error (in load)!");
                    }

                    // Read Cell from bytes
                    for (int i = 0; i < ctInfoList.Length; i++)
                    {
                        var ctInfo = ctInfoList[i];
                        List<Cell> cells = new List<Cell>();
                        for (int j = 0; j < cellCountList[i]; j++)
                        {
                            // Each cell is created as the subclass for its type and reads
                            // CELL_LENGTH bytes starting at bIndex.
                            var cell = ctInfo.Field.FactoryCell();
                            cell.Load(bytes, bIndex);
                            cells.Add(cell);
                            bIndex += Cell.CELL_LENGTH;
                        }
                        // Types with a count of zero receive an empty array.
                        result[ctInfo.Field] = cells.ToArray();

                    }
                }
                else
                {
                    return null;
                }

            }
            catch
            {
                return null;
            }

            return result;
        }
    }
}
