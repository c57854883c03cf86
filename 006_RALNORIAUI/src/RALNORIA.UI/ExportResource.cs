/*
 * Exposes the assembly's embedded refresh and about images as public static properties.
 */
using System.Drawing;

namespace RALNORIA.UI
{
    public static class ExportResource
    {
        public static Image Refresh { get { return RALNORIA.UI.Properties.Resources.refresh; } }
        public static Image About { get { return RALNORIA.UI.Properties.Resources.about; } }
    }
}
