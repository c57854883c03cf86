/*
 * Builds a settings page for one digital-output section of type T and copies its six values
 * between the on-screen items and that section's entry in a Config. The constructor creates a
 * temporary T only to read its title, unit, limits and decimal places, so both threshold items
 * follow T's own range. UpdateConfigFromForm replaces the config entry keyed by typeof(T) with a
 * new T built from the items. UpdateFormFromConfig reads that entry back into the items and then
 * refreshes the controls. Both methods depend on items[0] to items[5] keeping the order set in the
 * constructor.
 */
using System.Collections.Generic;
using System.Linq;
using RALNORIA.Base.Modbus.Config;
using RALNORIA.Settings.Items;
using RALNORIA.Settings.ItemsForm;

namespace RALNORIA.Settings.Forms
{
    public class DigitalOutputBaseForm<T> : BasicForm, IChild where T : DigitalOutputBase, new()
    {
        public DigitalOutputBaseForm()
        {
            // This instance is only read for its metadata (Dimension, Minimum, Maximum,
            // DecimalPlace, Title) and is not kept.
            var child = new T();
            
            SetItems(new BaseItem[6]
            {
                new ListItem()
                {
                    Title = "Function",
                    Dimension = "",
                    ItemIndex = 0, GroupIndex = 0, GroupTitle = "",
                    Items = GenerateList("Disable", "Enable"), Value = 0
                },
                
                new RangeItem(){Title = "Digital Output", Dimension = "", ItemIndex = 1, GroupIndex = 0, GroupTitle = "", Minimum = 0, Maximum = 15, Step = 1, DecimalPlace = 0, SupportDisable = false, Value = 0},

                new RangeItem(){ Title = "Value", Dimension = child.Dimension, ItemIndex = 2, GroupIndex = 1, GroupTitle = "Pickup", Minimum = child.Minimum, Maximum = child.Maximum, Step = 1, DecimalPlace = child.DecimalPlace, SupportDisable = false, Value = child.Minimum},
                
                new RangeItem(){Title = "Delay", Dimension = "second", ItemIndex = 3, GroupIndex = 1, GroupTitle = "Pickup", Minimum = 0, Maximum = 254, Step = 1, DecimalPlace = 0, SupportDisable = false, Value = 0},

                new RangeItem(){ Title = "Value", Dimension = child.Dimension, ItemIndex = 4, GroupIndex = 2, GroupTitle = "Dropout", Minimum = child.Minimum, Maximum = child.Maximum, Step = 1, DecimalPlace = child.DecimalPlace, SupportDisable = false, Value = child.Minimum},
                
                new RangeItem(){Title = "Delay", Dimension = "second", ItemIndex = 5, GroupIndex = 2, GroupTitle = "Dropout", Minimum = 0, Maximum = 254, Step = 1, DecimalPlace = 0, SupportDisable = false, Value = 0},
            });

            Text = child.Title;
        }

        private List<string> GenerateList(params string[] list)
        {
            return list.ToList();
        }
        
        public System.Windows.Forms.Form Form => this;
        
        public string Title => Text;
             
        public bool UpdateConfigFromForm(Config config)
        {
            // A new T is built, and each range value is cast to ushort. For example, a pickup
            // delay of 30 becomes PickupDelay 30.
            var child = new T()
            {
                Enable = ((ListItem)items[0]).Value == 1, 
                DigitalOutput = (ushort)((RangeItem) items[1]).Value, 
                PickupValue  = (ushort)((RangeItem) items[2]).Value, 
                PickupDelay = (ushort)((RangeItem) items[3]).Value, 
                DropoutValue = (ushort)((RangeItem) items[4]).Value, 
                DropoutDelay = (ushort)((RangeItem) items[5]).Value,
            };
            // The entry for this type is replaced as a whole rather than merged with the previous
            // one.
            config[typeof(T)] = child;

            return true;
        }

        public bool UpdateFormFromConfig(Config config)
        {
            // The entry is read by the same type key that UpdateConfigFromForm writes. When it is
            // null or not a DigitalOutputBase, the method returns false and the items are left
            // unchanged.
            if (!(config[typeof(T)] is DigitalOutputBase child))
            {
                return false;
            }

            ((ListItem) items[0]).Value = child.Enable ? 1 : 0;
            ((RangeItem) items[1]).Value = child.DigitalOutput;
            ((RangeItem) items[2]).Value = child.PickupValue;
            ((RangeItem) items[3]).Value = child.PickupDelay;
            ((RangeItem) items[4]).Value = child.DropoutValue;
            ((RangeItem) items[5]).Value = child.DropoutDelay;
            
            // This is called once, after all six items have been set, so the controls show a
            // complete set of values.
            ShowValueInControls();
            return true;
        }
    }
}
