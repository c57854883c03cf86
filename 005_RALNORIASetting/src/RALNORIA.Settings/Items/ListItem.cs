/*
 * A choice setting: Value is the selected index into Items.
 */
namespace RALNORIA.Settings.Items
{
    using System.Collections.Generic;

    public class ListItem : BaseItem
    {
        public List<string> Items { get; set; }

        public int Value { get; set; }
    }
}
