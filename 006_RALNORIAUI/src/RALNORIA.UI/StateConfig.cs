using System.Drawing;

namespace RALNORIA.UI
{
    public class StateConfig
    {
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public string Text { get; set; }
    }
}
