/*
 * Lets the user pick the phase sequence type from a list generated from the PhaseSequenceType
 * enum. The choice is copied to and from the Config's PhaseSequence section.
 */
using System.Windows.Forms;

using RALNORIA.Base.Modbus.Config;
using RALNORIA.Settings.Items;
using RALNORIA.Settings.ItemsForm;

namespace RALNORIA.Settings.Forms
{
    public class PhaseSequenceForm : BasicForm, IChild
    {
        public PhaseSequenceForm()
        {
            base.SetItems(
                new ListItem()
                {
                    Title = "Function",
                    Dimension = "",
                    ItemIndex = 0,
                    GroupIndex = 0,
                    GroupTitle = "",
                    Items = GenerateListFromEnum<PhaseSequence.PhaseSequenceType>(),
                    Value = 0,
                }
            );

            Text = "Phase Sequence";
        }

        public Form Form => this;

        public string Title => Text;

        public bool UpdateConfigFromForm(Config config)
        {
            // The selected list position is cast straight to the enum. The mapping is correct only
            // while each list position equals the enum's numeric value.
            config.PhaseSequence = new PhaseSequence()
            {
                Type = (PhaseSequence.PhaseSequenceType)((ListItem)items[0]).Value,
            };

            return true;
        }

        public bool UpdateFormFromConfig(Config config)
        {
            // If the section is missing, false is returned and the item is left untouched.
            if (config.PhaseSequence == null)
            {
                return false;
            }

            ((ListItem)items[0]).Value = (ushort)config.PhaseSequence.Type;

            ShowValueInControls();

            return true;
        }
    }
}
