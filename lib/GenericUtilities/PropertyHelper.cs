using System;
using System.Collections.Generic;
using System.IO;

namespace GenericUtilities
{
    /// <summary>
    /// Name = value properties read from a text file, one a line; '#' starts a comment line.
    /// </summary>
    public class PropertyHelper
    {
        public class PropertyItem
        {
            private string _name;
            private object _value;

            public PropertyItem(string name, object value)
            {
                _name = name;
                _value = value;
            }

            public string Name
            {
                get { return _name; }
            }

            public object Value
            {
                get { return _value; }
            }
        }

        private Dictionary<string, PropertyItem> _items = new Dictionary<string, PropertyItem>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Reads the file's properties; false when the file can't be read.
        /// </summary>
        public bool LoadFromFile(string fileName)
        {
            _items.Clear();
            if (!File.Exists(fileName))
            {
                return false;
            }

            foreach (string line in File.ReadAllLines(fileName))
            {
                string text = line.Trim();
                int eq = text.IndexOf('=');
                if (text.StartsWith("#") || eq <= 0)
                {
                    continue;
                }

                string name = text.Substring(0, eq).Trim();
                _items[name] = new PropertyItem(name, text.Substring(eq + 1).Trim());
            }

            return true;
        }

        /// <summary>
        /// The named property; a property the file did not hold has a null Value.
        /// </summary>
        public PropertyItem this[string name]
        {
            get
            {
                PropertyItem item;
                return _items.TryGetValue(name, out item) ? item : new PropertyItem(name, null);
            }
        }
    }
}
