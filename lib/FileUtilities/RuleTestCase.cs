using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace FileUtilities
{
    /// <summary>
    /// A test case of a rule: the parameter values it runs with (PARAMETERS), the results it
    /// expects (EXPECTED_RESULTS) and the results of its last run (ACTUAL_RESULTS). It keeps
    /// what it was when loaded or last saved, so that Changed tells what a save has to write.
    /// </summary>
    public class RuleTestCase
    {
        public enum TestCaseSymbols { PARAMETERS, EXPECTED_RESULTS, ACTUAL_RESULTS };

        private RuleDetail _rule;
        private string _id = String.Empty;
        private string _name;
        private string _description = String.Empty;
        private bool _renamed;
        private bool _removed;
        private bool _newCase;
        private bool _refreshed;
        private Dictionary<TestCaseSymbols, Dictionary<string, RuleVariable>> _variables = new Dictionary<TestCaseSymbols, Dictionary<string, RuleVariable>>();
        private string _savedDescription = String.Empty;
        private string _savedVariables = String.Empty;

        public RuleTestCase(RuleDetail rule, string name)
        {
            _rule = rule;
            _name = name;
            foreach (TestCaseSymbols kind in Enum.GetValues(typeof(TestCaseSymbols)))
            {
                _variables[kind] = new Dictionary<string, RuleVariable>();
            }
        }

        public RuleDetail Rule
        {
            get { return _rule; }
        }

        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value ?? String.Empty; }
        }

        public bool Renamed
        {
            get { return _renamed; }
            set { _renamed = value; }
        }

        public bool Removed
        {
            get { return _removed; }
            set { _removed = value; }
        }

        public bool NewCase
        {
            get { return _newCase; }
            set { _newCase = value; }
        }

        public bool Refreshed
        {
            get { return _refreshed; }
            set { _refreshed = value; }
        }

        /// <summary>
        /// True when the test case is new, renamed or removed, or its description, parameters or
        /// expected results differ from the saved ones (the results of a run are no change).
        /// </summary>
        public bool Changed
        {
            get { return _newCase || _renamed || _removed || _description != _savedDescription || Serialize(false) != _savedVariables; }
        }

        /// <summary>
        /// The name as the test case grid shows it: "[Name]" when removed, "Name *" when changed.
        /// </summary>
        public string FormattedName
        {
            get
            {
                if (_removed)
                {
                    return String.Format("[{0}]", _name);
                }

                return _name + (Changed ? " *" : String.Empty);
            }
        }

        public RuleVariable FindVariable(string name, TestCaseSymbols kind)
        {
            RuleVariable variable;
            return _variables[kind].TryGetValue(name, out variable) ? variable : null;
        }

        public Dictionary<string, RuleVariable> GetVariables(TestCaseSymbols kind)
        {
            return _variables[kind];
        }

        /// <summary>
        /// The variables as XML: the parameters and expected results, and with withResults the
        /// results of the last run too.
        /// </summary>
        public string Serialize(bool withResults)
        {
            StringBuilder data = new StringBuilder();
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.OmitXmlDeclaration = true;
            settings.NewLineHandling = NewLineHandling.Entitize;
            using (XmlWriter writer = XmlWriter.Create(data, settings))
            {
                writer.WriteStartElement("TestCase");
                foreach (TestCaseSymbols kind in _variables.Keys)
                {
                    if (kind == TestCaseSymbols.ACTUAL_RESULTS && !withResults)
                    {
                        continue;
                    }

                    foreach (RuleVariable variable in _variables[kind].Values)
                    {
                        RuleSymbol symbol = variable.Symbol;
                        writer.WriteStartElement("Variable");
                        writer.WriteAttributeString("kind", kind.ToString());
                        writer.WriteAttributeString("id", symbol.ID ?? String.Empty);
                        writer.WriteAttributeString("name", symbol.Name);
                        writer.WriteAttributeString("value", symbol.Value);
                        writer.WriteAttributeString("source", symbol.ExternalSourceName);
                        writer.WriteAttributeString("external", XmlConvert.ToString(symbol.External));
                        writer.WriteAttributeString("returnValue", XmlConvert.ToString(symbol.ReturnValue));
                        writer.WriteAttributeString("enabled", XmlConvert.ToString(symbol.Enabled));
                        writer.WriteAttributeString("passed", XmlConvert.ToString(symbol.Passed));
                        writer.WriteEndElement();
                    }
                }

                writer.WriteEndElement();
            }

            return data.ToString();
        }

        /// <summary>
        /// Replaces the variables with those of data (from Serialize). With withResults data holds
        /// the results of a run; without, the results are laid out empty from the expected ones.
        /// Throws on data that is not such XML.
        /// </summary>
        public void DeSerialize(string data, bool withResults)
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml(data);

            foreach (Dictionary<string, RuleVariable> variables in _variables.Values)
            {
                variables.Clear();
            }

            foreach (XmlElement element in document.DocumentElement.SelectNodes("Variable"))
            {
                TestCaseSymbols kind = (TestCaseSymbols)Enum.Parse(typeof(TestCaseSymbols), element.GetAttribute("kind"));
                RuleSymbol symbol = new RuleSymbol(element.GetAttribute("id"), element.GetAttribute("name"), element.GetAttribute("value"));
                symbol.ExternalSourceName = element.GetAttribute("source");
                symbol.External = XmlConvert.ToBoolean(element.GetAttribute("external"));
                symbol.ReturnValue = XmlConvert.ToBoolean(element.GetAttribute("returnValue"));
                symbol.Enabled = XmlConvert.ToBoolean(element.GetAttribute("enabled"));
                symbol.Passed = XmlConvert.ToBoolean(element.GetAttribute("passed"));
                _variables[kind][symbol.Name] = new RuleVariable(_rule, symbol, this);
            }

            if (!withResults)
            {
                foreach (RuleVariable variable in _variables[TestCaseSymbols.EXPECTED_RESULTS].Values)
                {
                    _variables[TestCaseSymbols.ACTUAL_RESULTS][variable.Symbol.Name] = new RuleVariable(_rule, variable.Symbol.Copy(String.Empty), this);
                }
            }
        }

        /// <summary>
        /// Takes the current state as the saved one: not new, not renamed, no change.
        /// </summary>
        public void ResetItemProperties()
        {
            _newCase = false;
            _renamed = false;
            _savedDescription = _description;
            _savedVariables = Serialize(false);
        }
    }
}
