/*
 * Keeps application settings as string key/value pairs in one lazily created shared instance, and
 * persists them as an XML file in the application's base directory. Load merges the file into
 * memory, Get and Set work only on memory, and Save rewrites the whole file from memory. Changes
 * are therefore lost unless Save follows Set, and stored values are invisible to Get until Load
 * has run.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.IO;
using MelvaNor.TurboXPTools.Extensions;

namespace MelvaNor.TurboXPTools
{
    public class Settings
    {
        private Dictionary<string, string> SettingDictionary;
        private static Settings instance;

        private Settings()
        {
            this.SettingDictionary = new Dictionary<string, string>();
            this.FileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, SETTINGS_FILE);
        }

        private const string SETTINGS_FILE = "TurboXpTools.config";

        #region Instance Related Methods

        private string FileName { get; set; }

        /// <summary>
        /// A missing key yields an empty string rather than throwing, so callers test the result
        /// with string.IsNullOrEmpty.
        /// </summary>
        private string GetSetting(string key)
        {
            if(!this.SettingDictionary.ContainsKey(key))
            {
                return string.Empty;
            }
            else
            {
                return this.SettingDictionary[key];
            }
        }

        private void SetSetting(string key, string value)
        {
            this.SettingDictionary[key] = value;
        }

        /// <summary>
        /// A missing or empty file leaves the dictionary as it is. Otherwise each child of the root
        /// overwrites the entry with the same key, with underscores in element names turned back
        /// into spaces, and keys absent from the file keep their current values.
        /// </summary>
        private void LoadSettings()
        {
            if(!File.Exists(this.FileName))
            {
                return;
            }
            XElement root;
            using(StreamReader reader = new StreamReader(this.FileName))
            {
                string fileData = reader.ReadToEnd();
                if(string.IsNullOrEmpty(fileData))
                {
                    return;
                }
                root = XElement.Parse(fileData);
            }
            foreach(var element in root.Elements())
            {
                this.SettingDictionary[element.Name.ToString().DirtyKey()] = element.Value;
            }
        }

        /// <summary>
        /// Writes a Settings root with one child per entry, keys passed through CleanKey, and
        /// overwrites the file rather than appending.
        /// </summary>
        private void SaveSettings()
        {
            XDocument doc = new XDocument();
            XElement root = new XElement("Settings");
            doc.Add(root);
            foreach(var key in this.SettingDictionary)
            {
                root.Add(new XElement(key.Key.CleanKey(), key.Value));
            }
            using(StreamWriter writer = new StreamWriter(this.FileName, false))
            {
                writer.Write(doc.ToString());
            }
        }
        #endregion

        #region Static Methods

        private static Settings Instance
        {
            get
            {
                if(instance == null)
                {
                    instance = new Settings();
                }
                return instance;
            }
        }

        public static void Load()
        {
            Settings.Instance.LoadSettings();
        }

        public static void Save()
        {
            Settings.Instance.SaveSettings();
        }

        public static string Get(string key)
        {
            return Settings.Instance.GetSetting(key);
        }

        public static void Set(string key, string value)
        {
            Settings.Instance.SetSetting(key, value);
        }

        #endregion

    }
}
