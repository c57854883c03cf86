namespace RALNORIA.Base.ModbusConnection.Com
{
    public enum BaudRateNumbers
    {
        /// <summary>
        /// 1200 بیت بر ثانیه
        /// </summary>
        _1200 = 1200,

        /// <summary>
        /// 2400 بیت بر ثانیه
        /// </summary>
        _2400 = 2400,

        /// <summary>
        /// 4800 بیت بر ثانیه
        /// </summary>
        _4800 = 4800,

        /// <summary>
        /// 9600 بیت بر ثانیه
        /// </summary>
        _9600 = 9600,

        /// <summary>
        /// 19200 بیت بر ثانیه
        /// </summary>
        _19200 = 19200,

        /// <summary>
        /// 38400 بیت بر ثانیه
        /// </summary>
        _38400 = 38400,

        /// <summary>
        /// MAX shares the value 38400 with _38400, so turning 38400 back into a name may give
        /// either member.
        /// </summary>
        MAX = 38400,

    }
}
