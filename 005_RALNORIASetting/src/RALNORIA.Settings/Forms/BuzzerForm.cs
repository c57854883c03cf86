using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using RALNORIA.Base.Modbus.Config;
using RALNORIA.Settings.Items;
using RALNORIA.Settings.ItemsForm;

namespace RALNORIA.Settings.Forms
{
    /// <summary>
    /// Single list item whose position encodes the flag: 0 = Disable, 1 = Enable.
    /// </summary>
    public class BuzzerForm : BasicForm, IChild
    {
        public BuzzerForm()
        {
            base.SetItems(
                new ListItem()
                {
                    Title = "Buzzer",
                    Dimension = "",
                    ItemIndex = 0,
                    GroupIndex = 0,
                    GroupTitle = "",
                    Items = GenerateList("Disable", "Enable"),
                    Value = 0,
                }
            );

            Text = "Buzzer";
        }

        private List<string> GenerateList(params string[] list) => list.ToList();

        public Form Form => this;

        public string Title => Text;

        public bool UpdateConfigFromForm(Config config)
        {
            // Any list index other than 1 is stored as disabled.
            config.Buzzer = new Buzzer()
            {
                Enable = ((ListItem)items[0]).Value == 1,
            };

            return true;
        }

        public bool UpdateFormFromConfig(Config config)
        {
            // With no Buzzer section, the controls are left unchanged.
            if (config.Buzzer == null)
            {
                return false;
            }

            ((ListItem)items[0]).Value = config.Buzzer.Enable ? 1 : 0;

            ShowValueInControls();

            return true;
        }
    }
}
