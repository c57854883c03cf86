/*
 * Edits config.MinMax with two enum-backed lists, window time and reset mode. Enum values and list
 * positions are cast straight into each other when copying to and from the config.
 */
using System.Collections.Generic;
using System.Linq;
using RALNORIA.Base.Modbus.Config;
using RALNORIA.Settings.Items;
using RALNORIA.Settings.ItemsForm;

namespace RALNORIA.Settings.Forms
{
    public class MinMaxForm : BasicForm, IChild
    {
        public MinMaxForm()
        {
            SetItems(new BaseItem[]
            {
                new ListItem()
                {
                    Title = "Window Time",
                    Dimension = "minute",
                    ItemIndex = 0, GroupIndex = 0, GroupTitle = "",
                    Items = GenerateListFromEnum<MinMax.WindowTime>(), Value = 0
                },
                
                new ListItem()
                {
                    Title = "Reset Mode",
                    Dimension = "",
                    ItemIndex = 1, GroupIndex = 0, GroupTitle = "",
                    Items = GenerateListFromEnum<MinMax.Reset>(), Value = 0
                }
            });

            Text = "Min/Max";
        }

        private List<string> GenerateList(params string[] list)
        {
            return list.ToList();
        }
        
        public System.Windows.Forms.Form Form => this;
        
        public string Title => Text;
             
        public bool UpdateConfigFromForm(Config config)
        {
            config.MinMax = new MinMax()
            {
                WindowTimeMinute = (MinMax.WindowTime) ((ListItem) items[0]).Value,
                ResetMode = (MinMax.Reset) ((ListItem) items[1]).Value
            };
            
            return true;
        }

        public bool UpdateFormFromConfig(Config config)
        {
            // A null section makes the method return false and leaves both lists and their
            // controls unchanged.
            if (!(config.MinMax is MinMax child))
            {
                return false;
            }

            ((ListItem) items[0]).Value = (int) child.WindowTimeMinute;
            ((ListItem) items[1]).Value = (int)child.ResetMode;
            
            // This runs only after both values are set, so the controls show the loaded pair
            // together.
            ShowValueInControls();
            return true;
        }
    }
}
