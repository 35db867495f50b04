namespace FileUtilities
{
    /// <summary>
    /// One checked value of a test case run: what was expected, what came, and the verdict.
    /// </summary>
    public class RuleTestCaseResult
    {
        private RuleDetail _rule;
        private RuleTestCase _testCase;
        private RuleVariable _variable;
        private string _expected;
        private string _actual;
        private bool _passed;
        private string _message;

        public RuleTestCaseResult(RuleDetail rule, RuleTestCase testCase, RuleVariable variable, string expected, string actual, bool passed, string message)
        {
            _rule = rule;
            _testCase = testCase;
            _variable = variable;
            _expected = expected;
            _actual = actual;
            _passed = passed;
            _message = message;
        }

        public bool Passed
        {
            get { return _passed; }
        }
    }
}
