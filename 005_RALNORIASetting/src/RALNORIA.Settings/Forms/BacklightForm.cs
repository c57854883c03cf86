using System.Windows.Forms;

using RALNORIA.Base.Modbus.Config;
using RALNORIA.Settings.Items;
using RALNORIA.Settings.ItemsForm;

namespace RALNORIA.Settings.Forms
{
    /// <summary>
    /// Single list item. items[0] is the backlight state, and the list index is stored as the
    /// enum's integer value.
    /// </summary>
    public class BacklightForm : BasicForm, IChild
    {
        public BacklightForm()
        {
            base.SetItems(
                new ListItem()
                {
                    Title = "Backlight",
                    Dimension = "",
                    ItemIndex = 0,
                    GroupIndex = 0,
                    GroupTitle = "",
                    Items = GenerateListFromEnum<Backlight.StateType>(),
                    Value = 0,
                }
            );

            Text = "Backlight";
        }

        public Form Form => this;

        public string Title => Text;

        /// <summary>
        /// Replaces the whole Backlight section of the config rather than editing it.
        /// </summary>
        public bool UpdateConfigFromForm(Config config)
        {
            config.Backlight = new Backlight()
            {
                State = (Backlight.StateType)((ListItem)items[0]).Value,
            };

            return true;
        }

        public bool UpdateFormFromConfig(Config config)
        {
            // With no Backlight section, the controls keep their current values and false is
            // returned.
            if (config.Backlight == null)
            {
                return false;
            }

            ((ListItem)items[0]).Value = (int)config.Backlight.State;

            ShowValueInControls();

            return true;
        }
    }
}
