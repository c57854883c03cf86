/*
 * Keeps the application settings as one lazily loaded instance stored as XML in a per-user
 * application data folder. Load reads the file with XmlSerializer and falls back to defaults when
 * reading fails or the stored version tag differs; Save writes the current object back to the same
 * file. Free-form key/value pairs live in a private dictionary that is persisted through the
 * CustomData string. StringEncode turns that string into length-prefixed text, then into a
 * byte-masked Base64 string. A static flag shared by Instance, Load and Save makes them return
 * null or do nothing while another load or save is running.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Text;

using System.IO;
using System.Xml.Serialization;
using System.Reflection;

namespace RALNORIA.UI
{
    public class Settings
    {
        // instance
        #region Instance Info

        static Settings instance = null;
        /// <summary>
        /// File name appended to BaseStoreFolder by both Load and Save.
        /// </summary>
        static string file_name = "Settings.xml";
        /// <summary>
        /// Value stored under the custom key setting_version; Load discards a file whose stored
        /// value differs.
        /// </summary>
        static string version_signature = "RALNORIA-V1";

        /// <summary>
        /// Store behind the string indexer; XmlSerializer writes only public members, so this is
        /// persisted solely through the CustomData property.
        /// </summary>
        private Dictionary<string, string> customData = new Dictionary<string, string>();

        /// <summary>
        /// Cached folder paths, filled together by LoadSpecialFolder; an empty baseStoreFolder
        /// marks them as not yet computed.
        /// </summary>
        static string localApplicationDataFolder = "";
        static string commonApplicationDataFolder = "";
        static string applicationDataFolder = "";
        static string myDocumentsFolder = "";
        static string baseStoreFolder = "";

        /// <summary>
        /// Defaults for a fresh instance and for every failed load; properties not set here keep
        /// their type defaults (false or null).
        /// </summary>
        private Settings()
        {
            this.ConnectionPort = 502;
            this.ConnectionNetNumber = 1;
            this.ConnectionTimeout = 10;
            this.DownloadRecord = true;
            this.DownloadEvent = true;
            this.DownloadMeter = true;
            this.DownloadDemand = true;
            this.DownloadMinMax = true;
            this.DownloadSaveFolder = string.Empty;
            this.DownloadLoadFolder = string.Empty;
            
        }


        public static Settings Instance
        {
            get
            {
                // While a load or save is running, callers get null rather than an instance.
                if (doLoadOrSave)
                {
                    return null;
                }
                // The first access loads from disk; later reads return the cached object, so
                // changes made to the file afterwards are not picked up.
                if (instance == null)
                {
                    instance = Load();
                }
                return instance;
            }

        }

        /// <summary>
        /// Shared guard for Instance, Load and Save; set for the duration of a load or save and
        /// cleared afterwards.
        /// </summary>
        private static bool doLoadOrSave = false;

        public static string LocalApplicationDataFolder
        {
            get { LoadSpecialFolder(); return localApplicationDataFolder; }
        }
        public static string CommonApplicationDataFolder
        {
            get { LoadSpecialFolder(); return commonApplicationDataFolder; }
        }
        public static string ApplicationDataFolder
        {
            get { LoadSpecialFolder(); return applicationDataFolder; }
        }
        public static string MyDocumentsFolder
        {
            get { LoadSpecialFolder(); return myDocumentsFolder; }
        }
        public static string BaseStoreFolder
        {
            get { LoadSpecialFolder(); return baseStoreFolder; }
        }

        private static void LoadSpecialFolder()
        {
            // Does the setup once: after the first call baseStoreFolder is non-empty, so the paths
            // are not recomputed.
            if ( string.IsNullOrEmpty( baseStoreFolder ))
            {
                // Each path ends with a separator so callers can append file names directly, as
                // Load and Save do with file_name.
                localApplicationDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + Path.DirectorySeparatorChar;
                commonApplicationDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + Path.DirectorySeparatorChar;
                applicationDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + Path.DirectorySeparatorChar;
                myDocumentsFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + Path.DirectorySeparatorChar;
                // The store folder sits two levels below the roaming application data folder.
                baseStoreFolder = applicationDataFolder + "SelveRa" + Path.DirectorySeparatorChar + "RALNORIA" + Path.DirectorySeparatorChar;

                // Creates any listed folder that does not exist yet, including both levels of the
                // store folder, so opening the settings file for writing does not fail on a
                // missing directory.
                foreach (string folder in new string[] { localApplicationDataFolder, commonApplicationDataFolder, applicationDataFolder, myDocumentsFolder, baseStoreFolder })
                {
                    if (!Directory.Exists(folder))
                    {
                        Directory.CreateDirectory(folder);
                    }
                }
            }
        }

        #endregion

        // load & save
        #region Load & Save Settings

        public static Settings Load()
        {
            // Returns null instead of loading when another load or save is in progress.
            if (doLoadOrSave)
            {
                return null;
            }
            doLoadOrSave = true;

            Settings tmpSetting = null;

            try
            {
                XmlSerializer xs = new XmlSerializer(typeof(Settings));
                // A missing file, unreadable XML or any other exception lands in the catch block
                // below and yields defaults.
                using (StreamReader sr = new StreamReader(Settings.BaseStoreFolder + file_name))
                {
                    tmpSetting = (Settings)xs.Deserialize(sr);
                }
                // The version tag comes from custom data restored by the CustomData setter during
                // deserialization; a file without it reads as "" here and is replaced by defaults.
                if (String.Compare(tmpSetting["setting_version"], version_signature) != 0)
                {
                    tmpSetting = new Settings();
                    tmpSetting["setting_version"] = version_signature;
                }

            }
            catch 
            {
                tmpSetting = new Settings();
                tmpSetting["setting_version"] = version_signature;
            }

            // Reached on every path, because the catch above absorbs all exceptions.
            doLoadOrSave = false;
            return tmpSetting;
        }

        public void Save()
        {
            // Skips the write entirely while a load or save is running.
            if (doLoadOrSave)
            {
                return;
            }
            doLoadOrSave = true;

            try
            {
                XmlSerializer xs = new XmlSerializer(typeof(Settings));
                // StreamWriter replaces any existing file, so the whole object, including the
                // encoded CustomData string, is written each time.
                using (StreamWriter sw = new StreamWriter(Settings.BaseStoreFolder + file_name))
                {
                    xs.Serialize(sw, this);
                }
            }
            catch 
            {
  
            }

            // Write errors are ignored, and the guard is still reset so later saves can run.
            doLoadOrSave = false;
        }

        /// <summary>
        /// Copies every non-public instance field of the runtime type through reflection, which
        /// includes the backing fields of the auto-properties. That pass also copies the customData
        /// reference, so the dictionary is then replaced and refilled from the encoded CustomData
        /// string, giving the copy its own dictionary without empty-valued entries.
        /// </summary>
        public Settings CreateCopy()
        {
            Settings newSetting = new Settings();

            foreach (FieldInfo field in this.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
            {
                field.SetValue(newSetting, field.GetValue(this));
            }
            newSetting.customData = new Dictionary<string, string>();
            newSetting.CustomData = this.CustomData;

            return newSetting;
        }


        /// <summary>
        /// Runs the same reflection pass as CreateCopy, but copies from src into this instance.
        /// </summary>
        public void CopyFrom(Settings src)
        {
            foreach (FieldInfo field in this.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
            {
                field.SetValue(this, field.GetValue(src));
            }
            // Breaks the reference shared by the field loop; the next line then clears and
            // rebuilds the dictionary from the encoded form of src, so only non-empty values
            // survive.
            this.customData = new Dictionary<string, string>(src.customData);
            this.CustomData = src.CustomData;
        }


        /// <summary>
        /// Copies the seven connection values one to one; CopyTo below is its exact reverse.
        /// </summary>
        public void CopyFrom(ConnectionInfo src)
        {
            this.ConnectionIsTcp = src.IsTcp;
            this.ConnectionIP = src.NetIp;
            this.ConnectionPort = src.NetPort;
            this.ConnectionTimeout = src.NetTimeout;
            this.ConnectionNetNumber = src.NetNumber;
            this.ConnectionParity = src.Parity;
            this.ConnectionBaudRate = src.BaudRate;
        }

        public void CopyTo(ConnectionInfo tar)
        {
            tar.IsTcp = this.ConnectionIsTcp;
            tar.NetIp = this.ConnectionIP;
            tar.NetPort = this.ConnectionPort;
            tar.NetTimeout = this.ConnectionTimeout;
            tar.NetNumber = this.ConnectionNetNumber;
            tar.Parity = this.ConnectionParity;
            tar.BaudRate = this.ConnectionBaudRate;
        }

        #endregion

        // properties to save
        #region  Properties

        public bool ConnectionIsTcp { get; set; }
        public string ConnectionIP { get; set; }
        public UInt16 ConnectionPort { get; set; }
        public UInt16 ConnectionTimeout { get; set; }
        public byte ConnectionNetNumber { get; set; }
        public string ConnectionParity { get; set; }
        public string ConnectionBaudRate { get; set; }

        public bool DownloadRecord { get; set; }
        public bool DownloadEvent { get; set; }
        public bool DownloadMeter { get; set; }
        public bool DownloadDemand { get; set; }
        public bool DownloadMinMax { get; set; }
        public string DownloadSaveFolder { get; set; }
        public string DownloadLoadFolder { get; set; }

        public string CustomData
        {
            get
            {
                StringEncode SE = new StringEncode();
                foreach (KeyValuePair<string, string> item in customData)
                {
                    // Pairs with an empty value are not written, so setting a key to "" removes it
                    // after the next save and reload.
                    if (item.Value != "")
                    {
                        // Key and value are appended as two consecutive entries; the setter relies
                        // on this alternation.
                        SE.AddForSave(item.Key);
                        SE.AddForSave(item.Value);
                    }
                }
                return SE.GetSavedString();
            }
            set
            {
                StringEncode SE = new StringEncode();
                // The parse result is not checked: on a malformed string, any entries decoded
                // before the failure are still used.
                SE.LoadFrom(value);
                bool isKeyNotValue = true;
                string tmpKey = "";
                customData.Clear();
                // Seeds the empty key with a random number from 1000 to 9998. The getter writes
                // this pair with an empty key, and the loop below skips empty keys, so the pair is
                // seeded again rather than restored on each load.
                customData.Add("", (new Random()).Next(1000, 9999).ToString());
                foreach (string data in SE.ToArrayLoadedData())
                {
                    // Even positions are keys and odd positions are values; a trailing key without
                    // a value is ignored.
                    if (isKeyNotValue)
                    {
                        tmpKey = data;
                    }
                    else
                    {
                        if (tmpKey != "")
                        {
                            // Dictionary.Add throws if the same key appears twice in the decoded
                            // list.
                            customData.Add(tmpKey, data);
                        }
                    }
                    isKeyNotValue = !isKeyNotValue;
                }
            }
        }

        /// <summary>
        /// Missing keys read as "" rather than throwing; setting a key adds it or overwrites it.
        /// </summary>
        public string this[string key]
        {
            get
            {
                if (customData.ContainsKey(key))
                {
                    return customData[key];
                }
                else
                {
                    return "";
                }
            }
            set
            {
                if (customData.ContainsKey(key))
                {
                    customData[key] = value;
                }
                else
                {
                    customData.Add(key, value);
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// Packs a list of strings as length_value_ segments, then masks the result and encodes it as
    /// Base64. Saving uses AddForSave and then GetSavedString; loading uses LoadFrom and then
    /// ToArrayLoadedData.
    /// </summary>
    class StringEncode : IEnumerable
    {
        StringBuilder sb = new StringBuilder();
        List<string> lst = new List<string>();

        public void AddForSave(string value)
        {
            // Example: "abc" appends "3_abc_". The explicit length lets values contain digits or
            // underscores.
            sb.Append(string.Format("{0}_{1}_", value.Length, value));
        }

        public string GetSavedString()
        {
            return SimpleEncode(sb.ToString());
        }

        /// <summary>
        /// Returns false if decoding or parsing throws; items parsed before that point stay in the
        /// list.
        /// </summary>
        public bool LoadFrom(string mainData)
        {
            try
            {
                string decStr = SimpleDecode(mainData);

                // An empty decoded string leaves the list empty and still returns true.
                if (decStr.Length > 0)
                {
                    string tmpStr = "";
                    try
                    {
                        char[] decSeries = decStr.ToCharArray();
                        bool isNumberNotText = true;
                        bool isMakeText = false;
                        int idx = 0;
                        int tmpLength = 0;
                        int maxLength = 0;
                        // Single pass that switches between two modes. Trace for "2_ab_": '2'
                        // counts one digit; '_' ends the number, so maxLength is 2; 'a' and 'b'
                        // are collected; the next '_' arrives with tmpLength equal to maxLength
                        // and pushes "ab".
                        foreach (char chr in decSeries)
                        {
                            if (isNumberNotText)
                            {
                                if (chr >= '0' && chr <= '9')
                                {
                                    tmpLength++;
                                }
                                else
                                {
                                    // idx points at the first digit. The non-digit here is treated
                                    // as the separator and skipped. int.Parse throws if no digits
                                    // came before it, which makes LoadFrom return false.
                                    tmpStr = decStr.Substring(idx, tmpLength);
                                    idx += tmpLength;

                                    idx++;// jump '_'
                                    maxLength = int.Parse(tmpStr);
                                    isMakeText = true;
                                    isNumberNotText = false;
                                    tmpLength = 0;
                                    tmpStr = "";
                                }

                            }
                            else if (isMakeText)
                            {
                                idx++;
                                // The character after maxLength text characters is the closing
                                // separator and is consumed without being stored; a zero length,
                                // as in "0__", yields an empty item.
                                if (tmpLength != maxLength)
                                {
                                    tmpLength++;
                                    tmpStr += chr.ToString();
                                }
                                else
                                {
                                    isNumberNotText = true;
                                    isMakeText = false;
                                    tmpLength = 0;
                                    // An item is added only when its closing separator is seen, so
                                    // a final segment without its trailing '_' is dropped.
                                    lst.Add(tmpStr);
                                }
                            }

                        }
                    }
                    catch 
                    {
                        return false;
                    }
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        public string[] ToArrayLoadedData()
        {
            return lst.ToArray<string>();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            foreach (string item in lst)
            {
                yield return item;
            }
        }

        /// <summary>
        /// XORs all UTF-8 bytes together starting from 255, masks every byte with that result and
        /// appends the mask as the last byte. Example: "A" (0x41) gives mask 0xBE and masked byte
        /// 0xFF, so the output bytes are FF BE. An empty string still yields the single byte FF.
        /// </summary>
        static string SimpleEncode(string str)
        {
            byte[] temp = Encoding.UTF8.GetBytes(str);
            byte sum = 255;
            foreach (byte b in temp)
            {
                sum = (byte)(sum ^ b);
            }
            byte[] temp2 = new byte[temp.Length + 1];
            for (int i = 0; i < temp.Length; i++)
            {
                temp2[i] = (byte)(temp[i] ^ sum);
            }
            temp2[temp.Length] = sum;
            return Convert.ToBase64String(temp2);
        }

        /// <summary>
        /// Reverses SimpleEncode by reading the mask from the last byte. An empty input is returned
        /// unchanged, and invalid Base64 throws a FormatException, which LoadFrom catches.
        /// </summary>
        static string SimpleDecode(string str)
        {
            if (str.Length > 0)
            {
                byte[] temp = Convert.FromBase64String(str);
                byte sum = temp[temp.Length - 1];
                byte[] temp2 = new byte[temp.Length - 1];
                for (int i = 0; i < temp.Length - 1; i++)
                {
                    temp2[i] = (byte)(temp[i] ^ sum);
                }
                return Encoding.UTF8.GetString(temp2);
            }
            return str;
        }
    }
}
