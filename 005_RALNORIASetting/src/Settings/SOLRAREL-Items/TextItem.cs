namespace RALNORIA.Settings.Items
{
    using System.Text.RegularExpressions;

    public class TextItem : BaseItem
    {
        public delegate string NormazileFunction(string input);

        public Regex Pattern { get; set; }

        public bool AcceptEmpty { get; set; }

        public string Value { get; set; }

        public NormazileFunction Normaziler { get; set; }
    }
}
