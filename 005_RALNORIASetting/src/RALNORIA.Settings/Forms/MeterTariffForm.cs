/*
 * Edits config.MeterTariff, which holds six time-of-day zones and a day-off setting. The zones are
 * two each for the Normal, Peak and Low groups. Each zone is a HourMinuteItem that can be
 * disabled, and its IsDisable flag is the inverse of the config's Enable flag.
 * UpdateConfigFromForm builds a new MeterTariff from all eight items. It widens hours and minutes
 * to ushort, and it reads the day-off function as enabled when its list position is 1.
 * UpdateFormFromConfig copies the section back, narrows hours and minutes to byte, and refreshes
 * the controls once at the end. Item positions 0 to 7 are fixed by the constructor, and both
 * methods use them.
 */
using System.Collections.Generic;
using System.Linq;
using RALNORIA.Base.Modbus.Config;
using RALNORIA.Settings.Items;
using RALNORIA.Settings.ItemsForm;

namespace RALNORIA.Settings.Forms
{
    public class MeterTariffForm : BasicForm, IChild
    {
        public MeterTariffForm()
        {
            SetItems(new BaseItem[]
            {
                new HourMinuteItem()
                {
                    Title = "Zone 1",
                    ItemIndex = 0,
                    GroupIndex = 0,
                    GroupTitle = "Normal",
                    SupportDisable = true,

                    Hour = 0,
                    Minute = 0,
                    IsDisable = false,
                },
                new HourMinuteItem()
                {
                    Title = "Zone 2",
                    ItemIndex = 1,
                    GroupIndex = 0,
                    GroupTitle = "",
                    SupportDisable = true,

                    Hour = 0,
                    Minute = 0,
                    IsDisable = false,
                },
                new HourMinuteItem()
                {
                    Title = "Zone 1",
                    ItemIndex = 2,
                    GroupIndex = 1,
                    GroupTitle = "Peak",
                    SupportDisable = true,
                
                    Hour = 0,
                    Minute = 0,
                    IsDisable = false,
                },
                new HourMinuteItem()
                {
                    Title = "Zone 2",
                    ItemIndex = 3,
                    GroupIndex = 1,
                    GroupTitle = "Peak",
                    SupportDisable = true,
                
                    Hour = 0,
                    Minute = 0,
                    IsDisable = false,
                },
                new HourMinuteItem()
                {
                    Title = "Zone 1",
                    ItemIndex = 4,
                    GroupIndex = 2,
                    GroupTitle = "Low",
                    SupportDisable = true,
                
                    Hour = 0,
                    Minute = 0,
                    IsDisable = false,
                },
                new HourMinuteItem()
                {
                    Title = "Zone 2",
                    ItemIndex = 5,
                    GroupIndex = 2,
                    GroupTitle = "Low",
                    SupportDisable = true,
                
                    Hour = 0,
                    Minute = 0,
                    IsDisable = false,
                },
                
                new ListItem()
                {
                    Title = "Function",
                    Dimension = "",
                    ItemIndex = 6, GroupIndex = 3, GroupTitle = "Off",
                    Items = GenerateList("Disable", "Enable"), Value = 0
                },

                new ListItem()
                {
                    Title = "Day",
                    Dimension = "",
                    ItemIndex = 7, GroupIndex = 3, GroupTitle = "Off",
                    Items = GenerateListFromEnum<MeterTariff.Day>(), Value = 0
                }
            });

            Text = "Meter Tariff";
        }

        private List<string> GenerateList(params string[] list)
        {
            return list.ToList();
        }
        
        public System.Windows.Forms.Form Form => this;
        
        public string Title => Text;
             
        public bool UpdateConfigFromForm(Config config)
        {
            // The entire tariff section is replaced, so a zone missing from the items would be
            // lost. All eight items are read every time.
            config.MeterTariff = new MeterTariff()
            {
                NormalZone1Enable = !((HourMinuteItem) items[0]).IsDisable,
                NormalZone1Hour = (ushort) ((HourMinuteItem) items[0]).Hour,
                NormalZone1Minute = (ushort) ((HourMinuteItem) items[0]).Minute,

                NormalZone2Enable = !((HourMinuteItem) items[1]).IsDisable,
                NormalZone2Hour = (ushort) ((HourMinuteItem) items[1]).Hour,
                NormalZone2Minute = (ushort) ((HourMinuteItem) items[1]).Minute,

                PeakZone1Enable = !((HourMinuteItem) items[2]).IsDisable,
                PeakZone1Hour = (ushort) ((HourMinuteItem) items[2]).Hour,
                PeakZone1Minute = (ushort) ((HourMinuteItem) items[2]).Minute,
                
                PeakZone2Enable = !((HourMinuteItem) items[3]).IsDisable,
                PeakZone2Hour = (ushort) ((HourMinuteItem) items[3]).Hour,
                PeakZone2Minute = (ushort) ((HourMinuteItem) items[3]).Minute,
                
                LowZone1Enable = !((HourMinuteItem) items[4]).IsDisable,
                LowZone1Hour = (ushort) ((HourMinuteItem) items[4]).Hour,
                LowZone1Minute = (ushort) ((HourMinuteItem) items[4]).Minute,
                
                LowZone2Enable = !((HourMinuteItem) items[5]).IsDisable,
                LowZone2Hour = (ushort) ((HourMinuteItem) items[5]).Hour,
                LowZone2Minute = (ushort) ((HourMinuteItem) items[5]).Minute,
                
                DayOffEnable = ((ListItem) items[6]).Value == 1,
                DayOffDay = (MeterTariff.Day) ((ListItem) items[7]).Value,           
            };

            // This always returns true, because nothing here checks the values.
            return true;
        }

        public bool UpdateFormFromConfig(Config config)
        {
            // When there is no MeterTariff section, the method returns false before any item
            // changes.
            if (!(config.MeterTariff is MeterTariff child))
            {
                return false;
            }

            ((HourMinuteItem) items[0]).IsDisable = !child.NormalZone1Enable;
            ((HourMinuteItem) items[0]).Hour = (byte) child.NormalZone1Hour;
            ((HourMinuteItem) items[0]).Minute = (byte) child.NormalZone1Minute;
            
            ((HourMinuteItem) items[1]).IsDisable = !child.NormalZone2Enable;
            ((HourMinuteItem) items[1]).Hour = (byte) child.NormalZone2Hour;
            ((HourMinuteItem) items[1]).Minute = (byte) child.NormalZone2Minute;
            
            ((HourMinuteItem) items[2]).IsDisable = !child.PeakZone1Enable;
            ((HourMinuteItem) items[2]).Hour = (byte) child.PeakZone1Hour;
            ((HourMinuteItem) items[2]).Minute = (byte) child.PeakZone1Minute;
            
            ((HourMinuteItem) items[3]).IsDisable = !child.PeakZone2Enable;
            ((HourMinuteItem) items[3]).Hour = (byte) child.PeakZone2Hour;
            ((HourMinuteItem) items[3]).Minute = (byte) child.PeakZone2Minute;
            
            ((HourMinuteItem) items[4]).IsDisable = !child.LowZone1Enable;
            ((HourMinuteItem) items[4]).Hour = (byte) child.LowZone1Hour;
            ((HourMinuteItem) items[4]).Minute = (byte) child.LowZone1Minute;

            ((HourMinuteItem) items[5]).IsDisable = !child.LowZone2Enable;
            ((HourMinuteItem) items[5]).Hour = (byte) child.LowZone2Hour;
            ((HourMinuteItem) items[5]).Minute = (byte) child.LowZone2Minute;

            ((ListItem) items[6]).Value = child.DayOffEnable ? 1 : 0;
            ((ListItem) items[7]).Value = (int) child.DayOffDay;
          
            // Controls are refreshed once, after all six zones and both day-off items have been
            // set.
            ShowValueInControls();
            return true;
        }
    }
}
