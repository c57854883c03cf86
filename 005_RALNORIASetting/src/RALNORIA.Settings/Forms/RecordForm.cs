/*
 * Edits a Config's recording section with two list items: a Disable/Enable switch, and a window
 * time chosen from the Record.WindowTime enum and labelled in minutes. Saving builds a new Record
 * object from the items. Loading reads an existing Record back into the items, then refreshes the
 * controls.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using RALNORIA.Base.Modbus.Config;
using RALNORIA.Settings.Items;
using RALNORIA.Settings.ItemsForm;

namespace RALNORIA.Settings.Forms
{
    public class RecordForm : BasicForm, IChild
    {
        public RecordForm()
        {
            base.SetItems(
                new ListItem()
                {
                    Title = "Recording",
                    Dimension = "",
                    ItemIndex = 0,
                    GroupIndex = 0,
                    GroupTitle = "",
                    Items = GenerateList("Disable", "Enable"),
                    Value = 0,
                },
                new ListItem()
                {
                    Title = "Window Time",
                    Dimension = "minute",
                    ItemIndex = 1,
                    GroupIndex = 0,
                    GroupTitle = "",
                    Items = GenerateListFromEnum<Record.WindowTime>(),
                    Value = 0,
                }
            );

            Text = "Recording";
        }

        private List<string> GenerateList(params string[] list) => list.ToList();

        public Form Form => this;

        public string Title => Text;

        public bool UpdateConfigFromForm(Config config)
        {
            // Position 1 of the first list means enabled. The second list's position is cast
            // directly to WindowTime, so each position must equal the enum's numeric value.
            config.Record = new Record()
            {
                RecordingEnable = ((ListItem)items[0]).Value == 1,
                WindowTimeMinute = (Record.WindowTime)((ListItem)items[1]).Value,
            };

            return true;
        }

        public bool UpdateFormFromConfig(Config config)
        {
            // If the Record section is null, false is returned and both items stay unchanged.
            if (config.Record == null)
            {
                return false;
            }

            ((ListItem)items[0]).Value = config.Record.RecordingEnable ? 1 : 0;
            ((ListItem)items[1]).Value = (int)config.Record.WindowTimeMinute;

            ShowValueInControls();

            return true;
        }
    }
}
