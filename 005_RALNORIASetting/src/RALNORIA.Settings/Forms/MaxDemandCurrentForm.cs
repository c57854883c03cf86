/*
 * Edits config.MaxDemandCurrent with two items: a calculation type chosen from an enum list, and a
 * fuse rating in amperes. Saving builds a new MaxDemandCurrent from the two items, and loading
 * copies the section back before refreshing the controls.
 */
using System.Collections.Generic;
using System.Linq;
using RALNORIA.Base.Modbus.Config;
using RALNORIA.Settings.Items;
using RALNORIA.Settings.ItemsForm;

namespace RALNORIA.Settings.Forms
{
    public class MaxDemandCurrentForm : BasicForm, IChild
    {
        public MaxDemandCurrentForm()
        {
            SetItems(new BaseItem[]
            {
                new ListItem()
                {
                    Title = "Calculation Type",
                    Dimension = "",
                    ItemIndex = 0, GroupIndex = 0, GroupTitle = "",
                    Items = GenerateListFromEnum<MaxDemandCurrent.Calculation>(), Value = 0
                },
                
                new RangeItem(){Title = "Fuse Rating", Dimension = "A", ItemIndex = 1, GroupIndex = 0, GroupTitle = "", Minimum = 5, Maximum = 6000, Step = 1, DecimalPlace = 0, SupportDisable = false, Value = 5},
            });

            Text = "Max Demand Current";
        }

        private List<string> GenerateList(params string[] list)
        {
            return list.ToList();
        }
        
        public System.Windows.Forms.Form Form => this;
        
        public string Title => Text;
             
        public bool UpdateConfigFromForm(Config config)
        {
            config.MaxDemandCurrent = new MaxDemandCurrent()
            {
                CalculationType = (MaxDemandCurrent.Calculation) ((ListItem) items[0]).Value,
                FuseRatingAmpere = (ushort) ((RangeItem) items[1]).Value,
            };

            return true;
        }

        public bool UpdateFormFromConfig(Config config)
        {
            // When the section is null or of another type, this returns false and no item changes.
            if (!(config.MaxDemandCurrent is MaxDemandCurrent child))
            {
                return false;
            }
            ((ListItem) items[0]).Value = (int) child.CalculationType;
            ((RangeItem) items[1]).Value = child.FuseRatingAmpere;
            
            ShowValueInControls();
            return true;
        }
    }
}
