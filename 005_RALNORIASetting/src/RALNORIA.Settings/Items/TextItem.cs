/*
 * A free-text setting checked against an optional Pattern, with an optional Normalizer applied to
 * non-empty input after editing.
 */
namespace RALNORIA.Settings.Items
{
    using System.Text.RegularExpressions;

    public class TextItem : BaseItem
    {
        public delegate string NormalizeFunction(string input);

        public Regex Pattern { get; set; }

        public bool AcceptEmpty { get; set; }

        public string Value { get; set; }

        public NormalizeFunction Normalizer { get; set; }
    }
}
