/*
 * Builds the WiFi settings page from fifteen items in four groups: general switches and type,
 * access point, station, and port. UpdateConfigFromForm reads every item by position into a fresh
 * Wifi object, and UpdateFormFromConfig does the reverse, then refreshes the controls. Both
 * methods pass address text through NormalizeIP, so stored and displayed addresses carry no
 * leading zeros in any octet. Positions 0–14 are hard-coded in both methods and must match the
 * order given to SetItems.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Linq;

using RALNORIA.Base.Modbus.Config;
using RALNORIA.Settings.Items;
using RALNORIA.Settings.ItemsForm;

namespace RALNORIA.Settings.Forms
{
    public class WifiForm : BasicForm, IChild
    {
        public WifiForm()
        {
            Regex patternIP = new Regex("^([0-9]|[0-9][0-9]|[0-1][0-9][0-9]|2[0-4][0-9]|25[0-5])(\\.([0-9]|[0-9][0-9]|[0-1][0-9][0-9]|2[0-4][0-9]|25[0-5])){3}$");

            // Positions 0–2 hold the general settings, 3–7 the access point group (GroupIndex 1),
            // 8–13 the station group (GroupIndex 2), and 14 the port. SSID patterns accept 1 to 10
            // characters and password patterns 1 to 13, drawn from letters, digits, space and a
            // fixed punctuation set. Every TextItem starts empty with AcceptEmpty set. The port
            // range 0–65535 matches ushort exactly, so the cast made on save cannot lose data.
            base.SetItems(
                new ListItem()
                {
                    Title = "Function",
                    Dimension = "",
                    ItemIndex = 0,
                    GroupIndex = 0,
                    GroupTitle = "",
                    Items = GenerateList("Disable", "Enable"),
                    Value = 0,
                },
                new ListItem()
                {
                    Title = "Auto Power Off",
                    Dimension = "",
                    ItemIndex = 1,
                    GroupIndex = 0,
                    GroupTitle = "",
                    Items = GenerateList("Disable", "Enable"),
                    Value = 0,
                },
                new ListItem()
                {
                    Title = "Type",
                    Dimension = "",
                    ItemIndex = 2,
                    GroupIndex = 0,
                    GroupTitle = "",
                    Items = GenerateListFromEnum<Wifi.WifiType>(),
                    Value = 0,
                },
                new TextItem()
                {
                    Title = "SSID",
                    Dimension = "",
                    ItemIndex = 3,
                    GroupIndex = 1,
                    GroupTitle = "Accesspoint",
                    Pattern = new Regex("^[abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789 \\!#%&'\\(\\)\\*,-\\.:;<=>\\?\\^_`\\{\\}|~\\\\@]{1,10}$"),
                    AcceptEmpty = true,
                    Value = string.Empty,
                },
                new ListItem()
                {
                    Title = "Encryption",
                    Dimension = "",
                    ItemIndex = 4,
                    GroupIndex = 1,
                    GroupTitle = "Accesspoint",
                    Items = GenerateListFromEnum<Wifi.APEncryption>(),
                    Value = 0,
                },
                new TextItem()
                {
                    Title = "Password",
                    Dimension = "",
                    ItemIndex = 5,
                    GroupIndex = 1,
                    GroupTitle = "Accesspoint",
                    Pattern = new Regex("^[abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789 \\!#%&'\\(\\)\\*,-\\.:;<=>\\?\\^_`\\{\\}|~\\\\@]{1,13}$"),
                    AcceptEmpty = true,
                    Value = string.Empty,
                },
                new TextItem()
                {
                    Title = "IP",
                    Dimension = "",
                    ItemIndex = 6,
                    GroupIndex = 1,
                    GroupTitle = "Accesspoint",
                    Pattern = patternIP,
                    Normalizer = NormalizeIP,
                    AcceptEmpty = true,
                    Value = string.Empty,
                },
                new ListItem()
                {
                    Title = "Hidden SSID",
                    Dimension = "",
                    ItemIndex = 7,
                    GroupIndex = 1,
                    GroupTitle = "Accesspoint",
                    Items = GenerateList("Disable", "Enable"),
                    Value = 0,
                },
                new TextItem()
                {
                    Title = "SSID",
                    Dimension = "",
                    ItemIndex = 8,
                    GroupIndex = 2,
                    GroupTitle = "Station",
                    Pattern = new Regex("^[abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789 \\!#%&'\\(\\)\\*,-\\.:;<=>\\?\\^_`\\{\\}|~\\\\@]{1,10}$"),
                    AcceptEmpty = true,
                    Value = string.Empty,
                },
                new TextItem()
                {
                    Title = "Password",
                    Dimension = "",
                    ItemIndex = 9,
                    GroupIndex = 2,
                    GroupTitle = "Station",
                    Pattern = new Regex("^[abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789 \\!#%&'\\(\\)\\*,-\\.:;<=>\\?\\^_`\\{\\}|~\\\\@]{1,13}$"),
                    AcceptEmpty = true,
                    Value = string.Empty,
                },
                new TextItem()
                {
                    Title = "IP",
                    Dimension = "",
                    ItemIndex = 10,
                    GroupIndex = 2,
                    GroupTitle = "Station",
                    Pattern = patternIP,
                    Normalizer = NormalizeIP,
                    AcceptEmpty = true,
                    Value = string.Empty,
                },
                new TextItem()
                {
                    Title = "Subnet Mask",
                    Dimension = "",
                    ItemIndex = 11,
                    GroupIndex = 2,
                    GroupTitle = "Station",
                    Pattern = patternIP,
                    Normalizer = NormalizeIP,
                    AcceptEmpty = true,
                    Value = string.Empty,
                },
                new TextItem()
                {
                    Title = "Gateway",
                    Dimension = "",
                    ItemIndex = 12,
                    GroupIndex = 2,
                    GroupTitle = "Station",
                    Pattern = patternIP,
                    Normalizer = NormalizeIP,
                    AcceptEmpty = true,
                    Value = string.Empty,
                },
                new ListItem()
                {
                    Title = "DHCP",
                    Dimension = "",
                    ItemIndex = 13,
                    GroupIndex = 2,
                    GroupTitle = "Station",
                    Items = GenerateList("Disable", "Enable"),
                    Value = 0,
                },
                new RangeItem()
                {
                    Title = "Port",
                    Dimension = "",
                    ItemIndex = 14,
                    GroupIndex = 3,
                    GroupTitle = "",
                    Minimum = 0,
                    Maximum = 65535,
                    Step = 1,
                    DecimalPlace = 0,
                    SupportDisable = false,
                    Value = 502,
                }
            );

            Text = "WiFi";
        }

        /// <summary>
        /// Wraps the given strings as a list. In the Disable/Enable lists this puts Enable at
        /// position 1, which the update methods treat as true.
        /// </summary>
        private List<string> GenerateList(params string[] list) => list.ToList();

        private string NormalizeIP(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            // Expects at least four dot-separated numeric parts, which any text matching patternIP
            // has. Fewer parts throw IndexOutOfRangeException, an empty or non-numeric part throws
            // FormatException, and any parts after the fourth are dropped.
            var parts = value.Split('.');
            return $"{int.Parse(parts[0])}.{int.Parse(parts[1])}.{int.Parse(parts[2])}.{int.Parse(parts[3])}";
        }

        /// <summary>
        /// Form returns the instance itself, and Title reuses the "WiFi" caption set in the
        /// constructor.
        /// </summary>
        public Form Form => this;

        public string Title => Text;

        /// <summary>
        /// Each call replaces config.Wifi with a new object, so any Wifi member not set below takes
        /// its initial value instead of keeping the previous one. The method always returns true
        /// and does no checking of its own.
        /// </summary>
        public bool UpdateConfigFromForm(Config config)
        {
            // Disable/Enable lists become true only at position 1. Type and encryption are cast
            // from their list positions, so those positions must equal the enum values. The four
            // address fields are normalized before storing, and the port is narrowed to ushort.
            config.Wifi = new Wifi()
            {
                Enable = ((ListItem)items[0]).Value == 1,
                AutoPowerOffEnable = ((ListItem)items[1]).Value == 1,
                Type = (Wifi.WifiType)((ListItem)items[2]).Value,
                
                AccesspointSSID = ((TextItem)items[3]).Value,
                AccesspointEncryption = (Wifi.APEncryption)((ListItem)items[4]).Value,
                AccesspointPassword = ((TextItem)items[5]).Value,
                AccesspointIP = NormalizeIP(((TextItem)items[6]).Value),
                AccesspointHiddenSSID = ((ListItem)items[7]).Value == 1,

                StationSSID = ((TextItem)items[8]).Value,
                StationPassword = ((TextItem)items[9]).Value,
                StationIP = NormalizeIP(((TextItem)items[10]).Value),
                StationSubnetMask = NormalizeIP(((TextItem)items[11]).Value),
                StationGateway = NormalizeIP(((TextItem)items[12]).Value),
                StationDhcpEnable = ((ListItem)items[13]).Value == 1,

                Port = (ushort)((RangeItem)items[14]).Value,
            };

            return true;
        }

        public bool UpdateFormFromConfig(Config config)
        {
            // If there is no Wifi section, every item keeps its current value and false is
            // returned.
            if (config.Wifi == null)
            {
                return false;
            }

            ((ListItem)items[0]).Value = config.Wifi.Enable ? 1 : 0;
            ((ListItem)items[1]).Value = config.Wifi.AutoPowerOffEnable ? 1 : 0;
            ((ListItem)items[2]).Value = (int)config.Wifi.Type;

            ((TextItem)items[3]).Value = config.Wifi.AccesspointSSID;
            ((ListItem)items[4]).Value = (int)config.Wifi.AccesspointEncryption;
            ((TextItem)items[5]).Value = config.Wifi.AccesspointPassword;
            ((TextItem)items[6]).Value = NormalizeIP(config.Wifi.AccesspointIP);
            ((ListItem)items[7]).Value = config.Wifi.AccesspointHiddenSSID ? 1 : 0;
            
            ((TextItem)items[8]).Value = config.Wifi.StationSSID;
            ((TextItem)items[9]).Value = config.Wifi.StationPassword;
            ((TextItem)items[10]).Value = NormalizeIP(config.Wifi.StationIP);
            ((TextItem)items[11]).Value = NormalizeIP(config.Wifi.StationSubnetMask);
            ((TextItem)items[12]).Value = NormalizeIP(config.Wifi.StationGateway);
            ((ListItem)items[13]).Value = config.Wifi.StationDhcpEnable ? 1 : 0;


            ((RangeItem)items[14]).Value = config.Wifi.Port;

            // Runs once, only after all fifteen values have been assigned.
            ShowValueInControls();

            return true;
        }
    }
}
