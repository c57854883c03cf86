/*
 * Edits config.MaxDemand with four drop-down lists: demand type, window time, sliding time and
 * reset mode. The choices in the sliding-time list are not fixed. They are rebuilt from a
 * description of the selected WindowTime enum field, split on spaces. The description picked
 * depends on whether the demand type is SlidingWindows. UpdateValues rebuilds the list when item 0
 * or item 1 is passed to it, and UpdateFormFromConfig rebuilds it before restoring the saved
 * sliding time.
 */
using System.Collections.Generic;
using System.Linq;
using RALNORIA.Base.Modbus.Config;
using RALNORIA.Settings.Items;
using RALNORIA.Settings.ItemsForm;

namespace RALNORIA.Settings.Forms
{
    public class MaxDemandForm : BasicForm, IChild
    {
        public MaxDemandForm()
        {
            SetItems(new BaseItem[]
            {
                new ListItem()
                {
                    Title = "Demand Type",
                    Dimension = "",
                    ItemIndex = 0, GroupIndex = 0, GroupTitle = "",
                    Items = GenerateListFromEnum<MaxDemand.DemandType>(), Value = 0
                },
                
                new ListItem()
                {
                    Title = "Window Time",
                    Dimension = "minute",
                    ItemIndex = 1, GroupIndex = 0, GroupTitle = "",
                    Items = GenerateListFromEnum<MaxDemand.WindowTime>(), Value = 0
                },
                
                new ListItem()
                {
                    Title = "Sliding Time",
                    Dimension = "minute",
                    ItemIndex = 2, GroupIndex = 0, GroupTitle = "",
                    Items = SMAH1.EnumInfoBase<MaxDemand.WindowTime>.GetFieldDescription(0, 1).Split(' ').ToList(), Value = 0
                },
                
                new ListItem()
                {
                    Title = "Reset Mode",
                    Dimension = "",
                    ItemIndex = 3, GroupIndex = 0, GroupTitle = "",
                    Items = GenerateListFromEnum<MaxDemand.Reset>(), Value = 0
                }
            });

            Text = "Max Demand";
        }

        private List<string> GenerateList(params string[] list)
        {
            return list.ToList();
        }

        /// <summary>
        /// Only indices 0 (demand type) and 1 (window time) affect the sliding-time choices. Any
        /// other index does nothing here.
        /// </summary>
        protected override void UpdateValues(int itemIndex)
        {
            if (itemIndex == 0 || itemIndex == 1)
            {
                UpdateSlidingTime((MaxDemand.WindowTime) ((ListItem) items[1]).Value ,(MaxDemand.DemandType) ((ListItem) items[0]).Value);
            }
        }

        /// <summary>
        /// The window time is read from items[1] itself, so items[1] must already hold the wanted
        /// value before this runs.
        /// </summary>
        private void UpdateSlidingTime(MaxDemand.WindowTime windowTimeMinute, MaxDemand.DemandType type)
        {
            var slidingItem = (ListItem) items[2];
            // The second argument is 1 for SlidingWindows and 0 for any other demand type, and it
            // picks which description of the field is split into choices.
            var list = SMAH1.EnumInfoBase<MaxDemand.WindowTime>.GetFieldDescription((MaxDemand.WindowTime)
                (ushort) ((ListItem) items[1]).Value,
                type == MaxDemand.DemandType.SlidingWindows ? 1 : 0).Split(' ').ToList();
            
            // The list is cleared and refilled in place, so the same Items list object stays
            // attached to the item.
            slidingItem.Items.Clear();
            slidingItem.Items.AddRange(list);
            // Item 2 is passed to UpdateItems after its choices change.
            UpdateItems(2);
        }

        public System.Windows.Forms.Form Form => this;
        
        public string Title => Text;
             
        public bool UpdateConfigFromForm(Config config)
        {
            config.MaxDemand = new MaxDemand()
            {
                Type = (MaxDemand.DemandType) ((ListItem) items[0]).Value,
                WindowTimeMinute = (MaxDemand.WindowTime) ((ListItem) items[1]).Value,
                SlidingTimeMinute = (ushort) ((ListItem) items[2]).Value,
                ResetMode = (MaxDemand.Reset) ((ListItem) items[3]).Value
            };

            return true;
        }

        public bool UpdateFormFromConfig(Config config)
        {
            if (!(config.MaxDemand is MaxDemand child))
            {
                return false;
            }

            ((ListItem) items[0]).Value = (int) child.Type;
            ((ListItem) items[1]).Value = (int) child.WindowTimeMinute;
            ((ListItem) items[3]).Value = (int) child.ResetMode;
            UpdateSlidingTime(child.WindowTimeMinute, child.Type);

            // A saved sliding time is restored only for SlidingWindows. For other types, items[2]
            // keeps the Value it already had while its choice list is rebuilt.
            if (child.Type == MaxDemand.DemandType.SlidingWindows)
            {
                ((ListItem) items[2]).Value = child.SlidingTimeMinute;
            }
            
            // This is called once, after the rebuilt list and every value are in place.
            ShowValueInControls();
            return true;
        }
    }
}
