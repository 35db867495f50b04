using System;
using System.Collections.Generic;
using GenericUtilities;

namespace FileUtilities
{
    /// <summary>
    /// A rule's test cases and the variables its compiled script gives them. The program builds
    /// Variables from the compiled rule's symbols (AddVariable, which also gives the test case in
    /// focus the ones it lacks) and then lays them into the test case (RefreshTestCaseVariables),
    /// where a value the test case holds wins over the rule's.
    /// </summary>
    public partial class RuleDetail
    {
        private Dictionary<string, RuleTestCase> _testCases = new Dictionary<string, RuleTestCase>();
        private RuleTestCase _testCase;
        private Dictionary<string, RuleVariable> _variables = new Dictionary<string, RuleVariable>();
        private string _variablesScriptText;
        private bool _freshTestCaseVariables;

        /// <summary>
        /// The rule's test cases, by ID.
        /// </summary>
        public Dictionary<string, RuleTestCase> TestCases
        {
            get { return _testCases; }
        }

        /// <summary>
        /// The test case in focus.
        /// </summary>
        public RuleTestCase TestCase
        {
            get { return _testCase; }
            set { _testCase = value; }
        }

        /// <summary>
        /// The rule's variables as its compiled script gives them, by name.
        /// </summary>
        public Dictionary<string, RuleVariable> Variables
        {
            get { return _variables; }
        }

        /// <summary>
        /// True when the rule or one of its test cases has changes to save.
        /// </summary>
        public override bool Changed
        {
            get
            {
                if (base.Changed)
                {
                    return true;
                }

                foreach (RuleTestCase testCase in _testCases.Values)
                {
                    if (testCase.Changed)
                    {
                        return true;
                    }
                }

                return false;
            }
            set { base.Changed = value; }
        }

        /// <summary>
        /// True when the rule itself (not its test cases) is new or has changes to save.
        /// </summary>
        public bool RuleChanged
        {
            get { return NewItem || base.Changed; }
        }

        /// <summary>
        /// True when Variables were built for another script than the current one, when the test
        /// case in focus holds other parameters than Variables, or when the test case variables
        /// are to start afresh (ResetItemProperties("testCaseVariables")).
        /// </summary>
        public bool TestIfParametersChanged()
        {
            if (_freshTestCaseVariables || _variablesScriptText != ScriptText)
            {
                return true;
            }

            if (_testCase == null)
            {
                return false;
            }

            Dictionary<string, RuleVariable> parameters = _testCase.GetVariables(RuleTestCase.TestCaseSymbols.PARAMETERS);
            if (parameters.Count != _variables.Count)
            {
                return true;
            }

            foreach (RuleVariable variable in _variables.Values)
            {
                RuleVariable parameter;
                if (!parameters.TryGetValue(variable.Symbol.Name, out parameter) || parameter.Symbol.External != variable.Symbol.External)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Lays Variables into the test case in focus (with forceMove into every test case): each
        /// kind gets one variable per rule variable, in the rule's order, and loses those the rule
        /// no longer has. A variable the test case already holds keeps its Enabled box and data
        /// file, and with keepTestCaseValues its value when not empty; the others take the rule
        /// variable's value (results start empty).
        /// </summary>
        public void RefreshTestCaseVariables(bool keepTestCaseValues, bool forceMove)
        {
            List<RuleTestCase> testCases = new List<RuleTestCase>();
            if (forceMove)
            {
                testCases.AddRange(_testCases.Values);
            }
            else if (_testCase != null)
            {
                testCases.Add(_testCase);
            }

            foreach (RuleTestCase testCase in testCases)
            {
                foreach (RuleTestCase.TestCaseSymbols kind in Enum.GetValues(typeof(RuleTestCase.TestCaseSymbols)))
                {
                    Dictionary<string, RuleVariable> variables = testCase.GetVariables(kind);
                    List<RuleVariable> laid = new List<RuleVariable>();
                    foreach (RuleVariable ruleVariable in _variables.Values)
                    {
                        string value = kind == RuleTestCase.TestCaseSymbols.ACTUAL_RESULTS ? String.Empty : ruleVariable.Symbol.Value;
                        RuleVariable old;
                        if (variables.TryGetValue(ruleVariable.Symbol.Name, out old) && keepTestCaseValues && old.Symbol.Value.Length > 0)
                        {
                            value = old.Symbol.Value;
                        }

                        RuleSymbol symbol = ruleVariable.Symbol.Copy(value);
                        if (old != null)
                        {
                            symbol.Enabled = old.Symbol.Enabled;
                            symbol.Passed = old.Symbol.Passed;
                            symbol.ExternalSourceName = old.Symbol.ExternalSourceName;
                        }

                        laid.Add(new RuleVariable(this, symbol, testCase));
                    }

                    variables.Clear();
                    foreach (RuleVariable variable in laid)
                    {
                        variables[variable.Symbol.Name] = variable;
                    }
                }
            }
        }

        /// <summary>
        /// Adds a variable for symbol (a copy of it) to Variables and returns it; null when
        /// Variables already holds one of that name. The test case in focus gets an empty variable
        /// of each kind for it when it has none (all afresh after
        /// ResetItemProperties("testCaseVariables")).
        /// </summary>
        public RuleVariable AddVariable(RuleSymbol symbol)
        {
            if (_variables.ContainsKey(symbol.Name))
            {
                return null;
            }

            RuleVariable variable = new RuleVariable(this, symbol.Copy(symbol.Value), null);
            _variables[symbol.Name] = variable;
            _variablesScriptText = ScriptText;

            if (_testCase != null)
            {
                foreach (RuleTestCase.TestCaseSymbols kind in Enum.GetValues(typeof(RuleTestCase.TestCaseSymbols)))
                {
                    Dictionary<string, RuleVariable> variables = _testCase.GetVariables(kind);
                    if (_freshTestCaseVariables)
                    {
                        variables.Clear();
                    }

                    if (!variables.ContainsKey(symbol.Name))
                    {
                        variables[symbol.Name] = new RuleVariable(this, symbol.Copy(String.Empty), _testCase);
                    }
                }

                _freshTestCaseVariables = false;
            }

            return variable;
        }

        /// <summary>
        /// The test case of this name (case-insensitive), or null.
        /// </summary>
        public RuleTestCase FindTestCaseByName(string name)
        {
            foreach (RuleTestCase testCase in _testCases.Values)
            {
                if (String.Equals(testCase.Name, name, StringComparison.OrdinalIgnoreCase))
                {
                    return testCase;
                }
            }

            return null;
        }

        /// <summary>
        /// Adds a new test case with this name and ID; null when the name is taken.
        /// </summary>
        public RuleTestCase AddTestCase(string name, string id)
        {
            if (FindTestCaseByName(name) != null)
            {
                return null;
            }

            RuleTestCase testCase = new RuleTestCase(this, name);
            testCase.ID = id;
            _testCases[id] = testCase;
            return testCase;
        }

        /// <summary>
        /// Takes the current state as the saved one (see GenericItem): the test cases' changes too,
        /// and removed test cases are dropped. With "testCaseVariables" only marks the variables of
        /// the next test case laid out (a replaced one) to start afresh.
        /// </summary>
        public override void ResetItemProperties(string what = null)
        {
            if (what == "testCaseVariables")
            {
                _freshTestCaseVariables = true;
                return;
            }

            base.ResetItemProperties(what);

            List<RuleTestCase> testCases = new List<RuleTestCase>(_testCases.Values);
            foreach (RuleTestCase testCase in testCases)
            {
                if (testCase.Removed)
                {
                    _testCases.Remove(testCase.ID);
                    if (_testCase == testCase)
                    {
                        _testCase = null;
                    }
                }
                else
                {
                    testCase.ResetItemProperties();
                }
            }
        }
    }
}
