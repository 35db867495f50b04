using System;
using System.Collections.Generic;
using RulesStudio;

namespace FileUtilities
{
    /// <summary>
    /// Keeps one Rule per rule (by its ItemID) for compiling and running it.
    /// </summary>
    public class RulesEngine
    {
        private RulesDB _rulesDB;
        private bool _duplicatesAllowed;
        private Dictionary<string, Rule> _rules = new Dictionary<string, Rule>();

        public RulesEngine(object owner)
        {
        }

        public RulesDB RulesDB
        {
            get { return _rulesDB; }
            set { _rulesDB = value; }
        }

        /// <summary>
        /// Whether a rule may declare a symbol more than once (RE_DuplicatesAllowed, handed over
        /// by the debugger); read by each compile.
        /// </summary>
        public bool DuplicatesAllowed
        {
            get { return _duplicatesAllowed; }
            set { _duplicatesAllowed = value; }
        }

        /// <summary>
        /// Returns the Rule kept for the rule, made on first use. A scriptText that differs from
        /// the kept one replaces it, so the rule compiles again; null keeps the text as it is.
        /// </summary>
        public Rule FindRule(RuleDetail rule, string scriptText)
        {
            Rule found;
            if (!_rules.TryGetValue(rule.ItemID, out found))
            {
                found = new Rule(this, scriptText ?? rule.ScriptText);
                _rules[rule.ItemID] = found;
            }
            else if (scriptText != null)
            {
                found.ScriptText = scriptText;
            }

            return found;
        }
    }
}
