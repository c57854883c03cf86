/*
 * Pairs a header name with an ExportType that exporters use to choose cell formatting; a null or
 * empty name throws ArgumentNullException.
 */
using System;

namespace RALNORIA.Base.Download.ExportData
{
    public class ExportColumn
    {
        public string Name { get; protected set; }
        public ExportType Type { get; protected set; }

        public ExportColumn(string name, ExportType type)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }
            this.Name = name;
            this.Type = type;
        }
    }
}
