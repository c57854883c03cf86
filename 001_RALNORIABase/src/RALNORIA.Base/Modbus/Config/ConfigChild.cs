using System.Linq;

namespace RALNORIA.Base.Modbus.Config
{
    /// <summary>
    /// Each child maps to a fixed block of holding registers. Read takes a byte image starting at
    /// register baseAddress. WriteArray fills a register array indexed from the same base, so both
    /// must cover the child's whole block.
    /// </summary>
    public abstract class ConfigChild
    {
        /// <summary>
        /// Read from data.
        /// </summary>
        /// <param name="baseAddress"></param>
        /// <param name="data"></param>
        internal abstract void Read(int baseAddress, byte[] data);
        /// <summary>
        /// Get commands for write.
        /// </summary>
        /// <param name="netNumber"></param>
        /// <returns></returns>
        internal abstract CommandWriteFunction6[] Write(byte netNumber);
        /// <summary>
        /// For write file.
        /// </summary>
        /// <param name="baseAddress"></param>
        /// <param name="array"></param>
        internal abstract void WriteArray(int baseAddress, ushort[] array);

        /// <summary>
        /// True if this need to send save config when set.
        /// </summary>
        internal abstract bool SendSaveConfig { get; }
        /// <summary>
        /// True if this is used to save config to file.
        /// </summary>
        internal abstract bool LoadSaveInFile { get; }
        /// <summary>
        /// Is the same?
        /// </summary>
        /// <param name="cfg"></param>
        /// <returns></returns>
        public abstract bool EqualWith(ConfigChild cfg);
    }
}
