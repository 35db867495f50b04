/*
 * Collects the outcome of running test cases for one item. Callers add entries to Result and
 * detail text to Report, then call RunSummary, which counts passes and failures and wraps the
 * details in a header and summary. Items and Folders hold child reports so reports can form a
 * tree.
 */
using System.Collections.Generic;
using System.Text;
using GenericUtilities;
using FileUtilities;

namespace RulesStudio
{
    public class TestCaseExecutionReport
    {
        public TestCaseExecutionReport(GenericItem item)
        {
            _item = item;
        }

        public StringBuilder Report { get { return _report; } }
        public StringBuilder Notes { get { return _notes; } }
        public List<RuleTestCaseResult> Result { get { return _result; } }
        public int Passed { get { return _passedCount; } }
        public int Failed { get { return _failedCount; } }
        public GenericItem Item { get { return _item; } }
        public List<TestCaseExecutionReport> Items { get { return _items; } }
        public List<TestCaseExecutionReport> Folders { get { return _folders; } }

        /// <summary>
        /// Counts are rebuilt from scratch on each call. For example, three results with two
        /// passing give Passed = 2 and Failed = 1.
        /// </summary>
        public void RunSummary()
        {
            _passedCount = 0;
            _failedCount = 0;
            foreach (RuleTestCaseResult result in _result)
            {
                if (result.Passed)
                    _passedCount++;
                else
                    _failedCount++;
            }

            StringBuilder sb = new StringBuilder();
            // Both counts are zero exactly when Result is empty. In that case any detail text
            // already in Report is discarded.
            if (Passed != 0 || Failed != 0)
            {
                sb.AppendFormat("Execution Report\r\n--------------------------\r\n{0} [{1}]:", _item.TypeName, _item.ItemName);
                sb.AppendFormat("\r\n\r\nSummary:\r\n  Passed = {0}\r\n  Failed = {1}\r\n", Passed, Failed);
                sb.AppendFormat("\r\nDetails:{0}", _report.ToString());
            }
            else
            {
                sb.AppendFormat("  No tests performed\r\n");
            }
            // Report now holds a new builder. A second call would wrap the earlier summary inside
            // a new Details section, and callers keeping the old builder will not see the summary.
            _report = sb;
        }

        /// <summary>
        /// This stays null if the constructor received null, and it is only dereferenced when
        /// results exist.
        /// </summary>
        private GenericItem _item = null;

        private StringBuilder _report = new StringBuilder();
        private StringBuilder _notes = new StringBuilder();
        private List<RuleTestCaseResult> _result = new List<RuleTestCaseResult>();
        private int _passedCount = 0;
        private int _failedCount = 0;
        private List<TestCaseExecutionReport> _folders = new List<TestCaseExecutionReport>();
        private List<TestCaseExecutionReport> _items = new List<TestCaseExecutionReport>();
    }
}
