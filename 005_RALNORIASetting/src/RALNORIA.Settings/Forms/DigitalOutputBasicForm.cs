/*
 * Provides the basic digital-output page, with two drop-down lists whose choices come from the
 * state and pulse-rate enums of DigitalOutputBasic. UpdateConfigFromForm writes a new
 * DigitalOutputBasic into config.DigitalOutputBasic and always returns true. UpdateFormFromConfig
 * does the reverse and returns false when that section is absent.
 */
using System.Collections.Generic;
using System.Linq;
using RALNORIA.Base.Modbus.Config;
using RALNORIA.Settings.Items;
using RALNORIA.Settings.ItemsForm;

namespace RALNORIA.Settings.Forms
{
    public class DigitalOutputBasicForm : BasicForm, IChild
    {
        public DigitalOutputBasicForm()
        {
            SetItems(new BaseItem[]
            {
                new ListItem()
                {
                    Title = "Function",
                    Dimension = "",
                    ItemIndex = 0, GroupIndex = 0, GroupTitle = "",
                    Items = GenerateListFromEnum<DigitalOutputBasic.StateOptions>(), Value = 0
                },
                
                new ListItem()
                {
                    Title = "Pluse Rate",
                    Dimension = "",
                    ItemIndex = 1, GroupIndex = 0, GroupTitle = "",
                    Items = GenerateListFromEnum<DigitalOutputBasic.PluseRateOptions>(), Value = 0
                },
            });

            Text = "Digital Output";
        }

        private List<string> GenerateList(params string[] list)
        {
            return list.ToList();
        }
        
        public System.Windows.Forms.Form Form => this;
        
        public string Title => Text;
             
        public bool UpdateConfigFromForm(Config config)
        {
            // The whole section is replaced with a new object. Each selected list position is cast
            // straight to its enum value.
            config.DigitalOutputBasic = new DigitalOutputBasic()
            {
                State = (DigitalOutputBasic.StateOptions) ((ListItem) items[0]).Value,
                PluseRate = (DigitalOutputBasic.PluseRateOptions) ((ListItem) items[1]).Value
            };

            return true;
        }

        public bool UpdateFormFromConfig(Config config)
        {
            // A null section fails the pattern, so the form keeps its current values and reports
            // false.
            if (!(config.DigitalOutputBasic is DigitalOutputBasic child))
            {
                return false;
            }

            ((ListItem) items[0]).Value = (int) child.State;
            ((ListItem) items[1]).Value = (int) child.PluseRate;
            
            // Controls are refreshed only after both items have been set.
            ShowValueInControls();
            return true;
        }
    }
}
