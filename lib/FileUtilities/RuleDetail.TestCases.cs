using System;
using System.Collections.Generic;
using GenericUtilities;

namespace FileUtilities
{
    /// <summary>
    /// A rule's test cases and the variables its compiled script gives them.
    /// </summary>
    public partial class RuleDetail
    {
        private Dictionary<string, RuleTestCase> _testCases = new Dictionary<string, RuleTestCase>();
        private RuleTestCase _testCase;
        private Dictionary<string, RuleVariable> _variables = new Dictionary<string, RuleVariable>();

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

        public bool RuleChanged
        {
            get { throw new NotImplementedException(); }
        }

        public bool TestIfParametersChanged()
        {
            throw new NotImplementedException();
        }

        public void RefreshTestCaseVariables(bool keepTestCaseValues, bool forceMove)
        {
            throw new NotImplementedException();
        }

        public RuleVariable AddVariable(RuleSymbol symbol)
        {
            throw new NotImplementedException();
        }

        public RuleTestCase FindTestCaseByName(string name)
        {
            throw new NotImplementedException();
        }

        public RuleTestCase AddTestCase(string name, string id)
        {
            throw new NotImplementedException();
        }
    }
}
