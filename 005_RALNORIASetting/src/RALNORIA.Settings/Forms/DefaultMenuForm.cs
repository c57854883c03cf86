using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using RALNORIA.Base.Modbus.Config;
using RALNORIA.Settings.Items;
using RALNORIA.Settings.ItemsForm;

namespace RALNORIA.Settings.Forms
{
    public class DefaultMenuForm : BasicForm, IChild
    {
        /// <summary>
        /// Items 0 to 2 are Enable, Time and Delay. The per-flag fields start at this index, so
        /// field FIRST_MENU_ITEM + i belongs to menuItems[i].
        /// </summary>
        private const int FIRST_MENU_ITEM = 3;

        // one Disable/Enable field for each flag of DefaultMenu.ItemType
        private static readonly DefaultMenu.ItemType[] menuItems =
            SMAH1.EnumInfoBase<DefaultMenu.ItemType>.GetFields().Where(f => f != DefaultMenu.ItemType.None).ToArray();

        public DefaultMenuForm()
        {
            var list = new List<BaseItem>()
            {
                new ListItem()
                {
                    Title = "Default Menu",
                    Dimension = "",
                    ItemIndex = 0,
                    GroupIndex = 0,
                    GroupTitle = "",
                    Items = GenerateList("Disable", "Enable"),
                    Value = 0,
                },
                new ListItem()
                {
                    Title = "Time",
                    Dimension = "minute",
                    ItemIndex = 1,
                    GroupIndex = 0,
                    GroupTitle = "",
                    Items = GenerateListFromEnum<DefaultMenu.TimeType>(),
                    Value = 0,
                },
                new ListItem()
                {
                    Title = "Delay",
                    Dimension = "second",
                    ItemIndex = 2,
                    GroupIndex = 0,
                    GroupTitle = "",
                    Items = GenerateListFromEnum<DefaultMenu.DelayType>(),
                    Value = 0,
                },
            };
            // One field per flag, in menuItems order. Both update methods index by this same
            // order, so the two must stay in step.
            for (int i = 0; i < menuItems.Length; i++)
            {
                list.Add(new ListItem()
                {
                    Title = SMAH1.EnumInfoBase<DefaultMenu.ItemType>.GetFieldDescription(menuItems[i]),
                    Dimension = "",
                    ItemIndex = FIRST_MENU_ITEM + i,
                    GroupIndex = 1,
                    GroupTitle = "Items",
                    Items = GenerateList("Disable", "Enable"),
                    Value = 0,
                });
            }
            base.SetItems(list.ToArray());

            Text = "Default Menu";
        }

        private List<string> GenerateList(params string[] list) => list.ToList();

        public Form Form => this;

        public string Title => Text;

        public bool UpdateConfigFromForm(Config config)
        {
            // Starting from None means a form with every field disabled gives no flags. Each field
            // set to "Enable" ORs in its own flag.
            var menu = DefaultMenu.ItemType.None;
            for (int i = 0; i < menuItems.Length; i++)
            {
                if (((ListItem)items[FIRST_MENU_ITEM + i]).Value == 1)
                {
                    menu |= menuItems[i];
                }
            }

            // Time and Delay store the selected list index cast straight to the enum, so list
            // position i stands for enum value i.
            config.DefaultMenu = new DefaultMenu()
            {
                Enable = ((ListItem)items[0]).Value == 1,
                TimeMinute = (DefaultMenu.TimeType)((ListItem)items[1]).Value,
                DelaySecond = (DefaultMenu.DelayType)((ListItem)items[2]).Value,
                Items = menu,
            };

            return true;
        }

        public bool UpdateFormFromConfig(Config config)
        {
            // With no DefaultMenu section, the method returns false and leaves the controls
            // unchanged.
            if (config.DefaultMenu == null)
            {
                return false;
            }

            ((ListItem)items[0]).Value = config.DefaultMenu.Enable ? 1 : 0;
            ((ListItem)items[1]).Value = (int)config.DefaultMenu.TimeMinute;
            ((ListItem)items[2]).Value = (int)config.DefaultMenu.DelaySecond;
            // Each field shows only whether its own flag is set in Items.
            for (int i = 0; i < menuItems.Length; i++)
            {
                ((ListItem)items[FIRST_MENU_ITEM + i]).Value = config.DefaultMenu.Items.HasFlag(menuItems[i]) ? 1 : 0;
            }

            ShowValueInControls();

            return true;
        }
    }
}
