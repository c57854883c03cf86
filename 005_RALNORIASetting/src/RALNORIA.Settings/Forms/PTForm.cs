/*
 * Edits the primary and secondary turn counts of a Config's PT section through two whole-number
 * range items. The form's values are copied into a new PT object, and stored values are copied
 * back into the items before the controls are refreshed. Both update methods use item positions 0
 * and 1, so these must stay in step with the order passed to SetItems.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using RALNORIA.Base.Modbus.Config;
using RALNORIA.Settings.Items;
using RALNORIA.Settings.ItemsForm;

namespace RALNORIA.Settings.Forms
{
    public class PTForm : BasicForm, IChild
    {
        public PTForm()
        {
            base.SetItems(
                new RangeItem()
                {
                    Title = "Primary Turn",
                    Dimension = "",
                    ItemIndex = 0,
                    GroupIndex = 0,
                    GroupTitle = "",
                    Minimum = 100,
                    Maximum = 400000,
                    Step = 1,
                    DecimalPlace = 0,
                    SupportDisable = false,
                    Value = 500,
                },
                new RangeItem()
                {
                    Title = "Secondary Turn",
                    Dimension = "",
                    ItemIndex = 1,
                    GroupIndex = 0,
                    GroupTitle = "",
                    Minimum = 100,
                    Maximum = 200,
                    Step = 1,
                    DecimalPlace = 0,
                    SupportDisable = false,
                    Value = 100,
                }
            );

            Text = "PT";
        }

        private List<string> GenerateList(params string[] list) => list.ToList();

        public Form Form => this;

        public string Title => Text;

        public bool UpdateConfigFromForm(Config config)
        {
            // The configured bounds are 100–400000 for the primary turn and 100–200 for the
            // secondary turn, so the values cast to ulong are positive whole numbers.
            config.PT = new PT()
            {
                PrimaryTurn = (ulong)((RangeItem)items[0]).Value,
                SecondaryTurn = (ulong)((RangeItem)items[1]).Value,
            };

            return true;
        }

        public bool UpdateFormFromConfig(Config config)
        {
            // If the PT section is absent, both items keep their values and false is returned.
            // Otherwise the ulong counts are narrowed to int, which holds every value up to the
            // 400000 maximum set above.
            if (config.PT == null)
            {
                return false;
            }

            ((RangeItem)items[0]).Value = (int)config.PT.PrimaryTurn;
            ((RangeItem)items[1]).Value = (int)config.PT.SecondaryTurn;

            // Called only after both values are written, so the refresh shows the loaded pair
            // together.
            ShowValueInControls();

            return true;
        }
    }
}
