using System;


namespace RALNORIA.Base.Download
{
    public partial interface IDownloadable
    {
        /// <summary>
        /// رخداد وضعیت دانلود (برقراری ارتباط با واحد)
        /// </summary>
        event EventHandler<DownloadStateEventArgs> DownloadState;

        /// <summary>
        /// رخداد خطا در هنگام دانلود (مانند قطع ارتباط)
        /// </summary>
        event EventHandler<DownloadErrorEventArgs> DownloadError;

        /// <summary>
        /// رخداد پایان دانلود اطلاعات
        /// </summary>
        event EventHandler<EventArgs> DownloadFinish;


        /// <summary>
        /// Progress, errors and completion are reported only through the events, so subscribe to
        /// them before calling Start.
        /// </summary>
        void Start();

        void Cancel();
    }
}
