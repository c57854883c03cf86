/*
 * Edits config.Modbus, which holds a network number, a baud rate and a frame option. Saving
 * replaces the section with a new Modbus built from the three items. Loading copies the section
 * back and then refreshes the controls, or returns false when there is no section.
 */
using System.Collections.Generic;
using System.Linq;
using RALNORIA.Base.Modbus.Config;
using RALNORIA.Settings.Items;
using RALNORIA.Settings.ItemsForm;

namespace RALNORIA.Settings.Forms
{
    public class ModbusForm : BasicForm, IChild
    {
        public ModbusForm()
        {
            SetItems(new BaseItem[]
            {
                new RangeItem(){Title = "Net Number", Dimension = "", ItemIndex = 0, GroupIndex = 0, GroupTitle = "", Minimum = 1, Maximum = 127, Step = 1, DecimalPlace = 0, SupportDisable = false, Value = 1},
                
                new ListItem()
                {
                    Title = "Baud Rate",
                    Dimension = "",
                    ItemIndex = 1, GroupIndex = 0, GroupTitle = "",
                    Items = GenerateListFromEnum<Modbus.BaudRateNumbers>(), Value = 0
                },
                
                new ListItem()
                {
                    Title = "Frame",
                    Dimension = "",
                    ItemIndex = 2, GroupIndex = 0, GroupTitle = "",
                    Items = GenerateListFromEnum<Modbus.FrameOptions>(), Value = 0
                }
            });

            Text = "Modbus";
        }

        private List<string> GenerateList(params string[] list)
        {
            return list.ToList();
        }

        public System.Windows.Forms.Form Form => this;
        
        public string Title => Text;
             
        public bool UpdateConfigFromForm(Config config)
        {
            config.Modbus = new Modbus()
            {
                NetNumber = (ushort) ((RangeItem) items[0]).Value,
                BaudRate = (Modbus.BaudRateNumbers) ((ListItem) items[1]).Value,
                Frame = (Modbus.FrameOptions) ((ListItem) items[2]).Value
            };

            return true;
        }

        public bool UpdateFormFromConfig(Config config)
        {
            // When the section is null or of another type, this returns false and the items keep
            // their current values.
            if (!(config.Modbus is Modbus child))
            {
                return false;
            }

            ((RangeItem) items[0]).Value = child.NetNumber;
            ((ListItem) items[1]).Value = (int) child.BaudRate;
            ((ListItem) items[2]).Value = (int) child.Frame;
            
            ShowValueInControls();
            return true;
        }
    }
}
