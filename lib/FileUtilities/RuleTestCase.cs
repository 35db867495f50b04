using System;
using System.Collections.Generic;

namespace FileUtilities
{
    /// <summary>
    /// A test case of a rule: the parameter values it runs with (PARAMETERS), the results it
    /// expects (EXPECTED_RESULTS) and the results of its last run (ACTUAL_RESULTS).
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

        public bool Changed
        {
            get { throw new NotImplementedException(); }
        }

        public string FormattedName
        {
            get { throw new NotImplementedException(); }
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

        public void DeSerialize(string data, bool flag)
        {
            throw new NotImplementedException();
        }
    }
}
