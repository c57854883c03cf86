using System.ComponentModel;


namespace RALNORIA.Base.Modbus
{
    public enum ResultType
    {
        /// <summary>
        /// فعالیت های جاری بدون مشکل
        /// </summary>
        [Description("OK")]
        Ok,

        /// <summary>
        /// مشکلی در فعالیت های جاری وجود دارد
        /// </summary>
        [Description("Error")]
        Error = 1,

        /// <summary>
        /// مشکلی در برقراری ایتباط وجود دارد
        /// </summary>
        [Description("Connection Error")]
        ConnectionError = 10,

        /// <summary>
        /// NotResponse, FormatError, InterpretAnswerError and ResponseError follow ConnectionError
        /// and take 11 to 14. Inserting a member before them renumbers them.
        /// </summary>
        [Description("Not Response")]
        NotResponse,

        [Description("Format Error")]
        FormatError,

        [Description("Interpret Answer Error")]
        InterpretAnswerError,

        /// <summary>
        /// سند های پاسخ برقراری ارتباط با واحد به درستی دریافت نشده
        /// </summary>
        [Description("Response Error")]
        ResponseError,

        [Description("Unknown Error")]
        UnknownError = 100,
    }
}
