/*
 * A time-of-day setting stored as byte hour and minute, which can be switched off through
 * IsDisable; its Dimension always reads empty and ignores assignments.
 */
namespace RALNORIA.Settings.Items
{
    public class HourMinuteItem : BaseItem
    {
        public override string Dimension
        {
            get
            {
                return string.Empty;
            }

            set
            {
                base.Dimension = string.Empty;
            }
        }

        public bool SupportDisable { get; set; }

        public byte Hour { get; set; }

        public byte Minute { get; set; }

        public bool IsDisable { get; set; }
    }
}
