namespace RALNORIA.Settings.OptionForms
{
    using System;
    using System.Windows.Forms;

    internal static class NumericUpDownExtension
    {
        /// <summary>
        /// The value typed, within the range. Under Mono a NumericUpDown misses the first edit after it wrote the text
        /// it already showed (as setting its range or value does), and its Value keeps the old one.
        /// </summary>
        public static decimal TypedValue(this NumericUpDown nud)
        {
            // Unparsable text falls back to Value; parsed text is clamped, so "500" with Maximum
            // 100 gives 100.
            return decimal.TryParse(nud.Text, out decimal value) ? Math.Max(nud.Minimum, Math.Min(nud.Maximum, value)) : nud.Value;
        }
    }
}
