/*
 * Labels six download states from Sending to Unexpected, each with a display Description, and
 * their values follow declaration order from 0 to 5.
 */
using System.ComponentModel;


namespace RALNORIA.Base.Download
{
    public enum DownloadState
    {
        [Description("Sending")]
        Sending,

        [Description("Sent")]
        Sent,

        [Description("Receiving")]
        Receiving,

        [Description("Received")]
        Received,

        [Description("Interpreter")]
        Interpreter,


        [Description("Unexpected")]
        Unexpected
    }
}
