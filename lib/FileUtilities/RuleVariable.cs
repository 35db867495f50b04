namespace FileUtilities
{
    /// <summary>
    /// A symbol of a rule as one test case (or the rule itself, with no test case) holds it.
    /// </summary>
    public class RuleVariable
    {
        private RuleDetail _rule;
        private RuleSymbol _symbol;
        private RuleTestCase _testCase;

        public RuleVariable(RuleDetail rule, RuleSymbol symbol, RuleTestCase testCase)
        {
            _rule = rule;
            _symbol = symbol;
            _testCase = testCase;
        }

        public RuleDetail Rule
        {
            get { return _rule; }
        }

        public RuleSymbol Symbol
        {
            get { return _symbol; }
        }

        public RuleTestCase TestCase
        {
            get { return _testCase; }
        }
    }
}
