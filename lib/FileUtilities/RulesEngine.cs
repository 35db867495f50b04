using System;
using System.Collections.Generic;
using RulesStudio;

namespace FileUtilities
{
    /// <summary>
    /// Keeps one compiled Rule per rule.
    /// </summary>
    public class RulesEngine
    {
        private RulesDB _rulesDB;

        public RulesEngine(object owner)
        {
        }

        public RulesDB RulesDB
        {
            get { return _rulesDB; }
            set { _rulesDB = value; }
        }

        public Rule FindRule(RuleDetail rule, string scriptText)
        {
            throw new NotImplementedException();
        }
    }
}
