using System;

namespace FileUtilities
{
    /// <summary>
    /// A symbol of a rule as a test case holds it: its name and value, whether the rule reads it
    /// as a parameter (External), where its value comes from (ExternalSourceName, a data file),
    /// and, for an expected or actual result, whether it is checked (Enabled) and passed.
    /// </summary>
    public class RuleSymbol
    {
        private string _id;
        private string _name;
        private string _value;
        private bool _enabled = true;
        private bool _passed;
        private bool _external;
        private string _externalSourceName = String.Empty;
        private bool _returnValue;

        public RuleSymbol(string id, string name, string value)
        {
            _id = id;
            _name = name;
            _value = value ?? String.Empty;
        }

        public string ID
        {
            get { return _id; }
        }

        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// The value as text; null (a grid cell emptied by the user) is kept as "".
        /// </summary>
        public string Value
        {
            get { return _value; }
            set { _value = value ?? String.Empty; }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        public bool Passed
        {
            get { return _passed; }
            set { _passed = value; }
        }

        public bool External
        {
            get { return _external; }
            set { _external = value; }
        }

        public string ExternalSourceName
        {
            get { return _externalSourceName; }
            set { _externalSourceName = value ?? String.Empty; }
        }

        /// <summary>
        /// True for *RETURN*, the rule's return value.
        /// </summary>
        public bool ReturnValue
        {
            get { return _returnValue; }
            set { _returnValue = value; }
        }

        /// <summary>
        /// A new symbol of the same ID, name and kind (External, ReturnValue) holding value,
        /// enabled, with no data file.
        /// </summary>
        public RuleSymbol Copy(string value)
        {
            RuleSymbol symbol = new RuleSymbol(_id, _name, value);
            symbol._external = _external;
            symbol._returnValue = _returnValue;
            return symbol;
        }
    }
}
