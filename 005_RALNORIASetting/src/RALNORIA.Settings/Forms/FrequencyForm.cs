/*
 * Provides a one-item page that edits config.Frequency. The chosen position in the list is cast to
 * Frequency.FrequencyType when saving, and cast back to an int when loading.
 */
using System.Collections.Generic;
using System.Linq;
using RALNORIA.Base.Modbus.Config;
using RALNORIA.Settings.Items;
using RALNORIA.Settings.ItemsForm;

namespace RALNORIA.Settings.Forms
{
    public class FrequencyForm : BasicForm, IChild
    {
        public FrequencyForm()
        {
            SetItems(new BaseItem[]
            {
                new ListItem()
                {
                    Title = "Type",
                    Dimension = "",
                    ItemIndex = 0, GroupIndex = 0, GroupTitle = "",
                    Items = GenerateListFromEnum<Frequency.FrequencyType>(), Value = 0
                }
            });

            Text = "Frequency";
        }

        private List<string> GenerateList(params string[] list)
        {
            return list.ToList();
        }
        
        public System.Windows.Forms.Form Form => this;
        
        public string Title => Text;
             
        public bool UpdateConfigFromForm(Config config)
        {
            // A fresh Frequency object replaces the old section; this method always returns true.
            config.Frequency = new Frequency()
            {
                Type = (Frequency.FrequencyType) ((ListItem) items[0]).Value
            };

            return true;
        }

        public bool UpdateFormFromConfig(Config config)
        {
            // A missing section returns false and leaves the form as it is.
            if (!(config.Frequency is Frequency child))
            {
                return false;
            }

            ((ListItem) items[0]).Value = (int) child.Type;
            
            ShowValueInControls();
            return true;
        }
    }
}
