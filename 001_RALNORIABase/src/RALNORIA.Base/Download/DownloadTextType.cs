/*
 * Names five downloadable text items, each tagged with a source name, such as Meter.txt or a plain
 * title, and a display label.
 */
using SMAH1.Attributes;


namespace RALNORIA.Base.Download
{
    public enum DownloadTextType
    {
        [Descriptions("Sys Info", "Device Information")]
        SysInfo,

        [Descriptions("Meter.txt", "Meter")]
        Meter,

        [Descriptions("Demand.txt", "Demand")]
        Demand,

        [Descriptions("MinMax.txt", "Min/Max")]
        MinMax,

        [Descriptions("File List", "File List")]
        FileList,
    }

}
