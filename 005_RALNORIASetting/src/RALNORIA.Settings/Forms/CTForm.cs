using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using RALNORIA.Base.Modbus.Config;
using RALNORIA.Settings.Items;
using RALNORIA.Settings.ItemsForm;

namespace RALNORIA.Settings.Forms
{
    /// <summary>
    /// items[] indexes follow the order given to SetItems. The casts in both update methods rely on
    /// that order and on each item's type.
    /// </summary>
    public class CTForm : BasicForm, IChild
    {
        public CTForm()
        {
            // Both primary turn ranges are 5..5000 with no decimals, so their values fit the
            // ushort casts below.
            base.SetItems(
                new RangeItem()
                {
                    Title = "Phase Primary Turn",
                    Dimension = "A",
                    ItemIndex = 0,
                    GroupIndex = 0,
                    GroupTitle = "",
                    Minimum = 5,
                    Maximum = 5000,
                    Step = 1,
                    DecimalPlace = 0,
                    SupportDisable = false,
                    Value = 500,
                },
                new RangeItem()
                {
                    Title = "Neutral Primary Turn",
                    Dimension = "A",
                    ItemIndex = 1,
                    GroupIndex = 0,
                    GroupTitle = "",
                    Minimum = 5,
                    Maximum = 5000,
                    Step = 1,
                    DecimalPlace = 0,
                    SupportDisable = false,
                    Value = 100,
                },
                new ListItem()
                {
                    Title = "Secondary Turn",
                    Dimension = "A",
                    ItemIndex = 2,
                    GroupIndex = 0,
                    GroupTitle = "",
                    Items = GenerateListFromEnum<CT.Secondary>(),
                    Value = (int)CT.Secondary._5,
                },
                new ListItem()
                {
                    Title = "Neutral Measurement",
                    Dimension = "",
                    ItemIndex = 3,
                    GroupIndex = 0,
                    GroupTitle = "",
                    Items = GenerateListFromEnum<CT.NeutralMeasure>(),
                    Value = 0,
                },
                new ListItem()
                {
                    Title = "Polarity Correction",
                    Dimension = "",
                    ItemIndex = 4,
                    GroupIndex = 0,
                    GroupTitle = "",
                    Items = GenerateList("Disable", "Enable"),
                    Value = 0,
                }
            );

            Text = "CT";
        }

        private List<string> GenerateList(params string[] list) => list.ToList();

        public Form Form => this;

        public string Title => Text;

        public bool UpdateConfigFromForm(Config config)
        {
            // Builds a new CT section, replacing any existing one in the config.
            config.CT = new CT()
            {
                PhasePrimaryTurn = (ushort)((RangeItem)items[0]).Value,
                NeutralPrimaryTurn = (ushort)((RangeItem)items[1]).Value,
                SecondaryTurn = (CT.Secondary)((ListItem)items[2]).Value,
                NeutralMeasurement = (CT.NeutralMeasure)((ListItem)items[3]).Value,
                PolarityCorrectionEnable = ((ListItem)items[4]).Value == 1,
            };

            return true;
        }

        public bool UpdateFormFromConfig(Config config)
        {
            // With no CT section, the controls keep their defaults and false is returned.
            if (config.CT == null)
            {
                return false;
            }

            ((RangeItem)items[0]).Value = config.CT.PhasePrimaryTurn;
            ((RangeItem)items[1]).Value = config.CT.NeutralPrimaryTurn;
            ((ListItem)items[2]).Value = (int)config.CT.SecondaryTurn;
            ((ListItem)items[3]).Value = (int)config.CT.NeutralMeasurement;
            ((ListItem)items[4]).Value = config.CT.PolarityCorrectionEnable ? 1 : 0;

            ShowValueInControls();

            return true;
        }
    }
}
