using System;
using System.Data;
using GenericUtilities;

namespace FileUtilities
{
    /// <summary>
    /// Test cases and their runs.
    /// </summary>
    public partial class RulesDB
    {
        public void RefreshTestCases()
        {
            throw new NotImplementedException();
        }

        public DataTable GetHistoryLog(RuleDetail rule)
        {
            throw new NotImplementedException();
        }

        public bool StoreTestCaseRun(RuleDetail rule, RuleTestCase testCase, DateTime started, DateTime finished, string notes)
        {
            throw new NotImplementedException();
        }
    }
}
