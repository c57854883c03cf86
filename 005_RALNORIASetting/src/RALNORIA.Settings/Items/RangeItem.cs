/*
 * A numeric setting kept as a scaled integer: with DecimalPlace 2, Value 1234 means 12.34.
 */
namespace RALNORIA.Settings.Items
{
    public class RangeItem : BaseItem
    {
        public int Minimum { get; set; }

        public int Maximum { get; set; }

        public int Step { get; set; }

        public int DecimalPlace { get; set; }

        public bool SupportDisable { get; set; }

        public int Value { get; set; }
    }
}
