using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Microsoft.Win32;

namespace GenericUtilities
{
    /// <summary>
    /// The user's preferences (window size and place, last reference name...), kept in the
    /// registry under HKEY_CURRENT_USER\Software\MODULE. LoadXml reads defaults from
    /// UserPreferences.xml beside the program when the registry has none yet.
    /// </summary>
    public class UserPreferences
    {
        private Dictionary<string, string> _values = new Dictionary<string, string>();
        private string _moduleName = "RulesStudio";

        public string this[string key]
        {
            get
            {
                string value;
                return _values.TryGetValue(key, out value) ? value : null;
            }
            set { _values[key] = value; }
        }

        /// <summary>
        /// Loads the module's preferences from the registry; false when there are none.
        /// </summary>
        public bool Load(string moduleName)
        {
            _moduleName = moduleName;
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(_keyName()))
            {
                if (key == null)
                {
                    return false;
                }

                foreach (string name in key.GetValueNames())
                {
                    _values[name] = Convert.ToString(key.GetValue(name));
                }
            }

            return true;
        }

        /// <summary>
        /// Loads preferences from UserPreferences.xml (&lt;preferences&gt;&lt;preference name=".."
        /// value=".."/&gt;...) beside the program; false when there is no such file.
        /// </summary>
        public bool LoadXml()
        {
            string fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UserPreferences.xml");
            if (!File.Exists(fileName))
            {
                return false;
            }

            XmlDocument doc = new XmlDocument();
            doc.Load(fileName);
            foreach (XmlElement element in doc.SelectNodes("/preferences/preference"))
            {
                _values[element.GetAttribute("name")] = element.GetAttribute("value");
            }

            return true;
        }

        /// <summary>
        /// Writes every preference to the registry.
        /// </summary>
        public void Save()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(_keyName()))
            {
                foreach (KeyValuePair<string, string> pair in _values)
                {
                    key.SetValue(pair.Key, pair.Value ?? String.Empty);
                }
            }
        }

        private string _keyName()
        {
            return @"Software\" + _moduleName;
        }
    }
}
