using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GenericUtilities;
using FileUtilities;

namespace RulesStudio
{
    public class frmNewRuleSet : Form
    {
        private RulesDB _rules;
        private string _ruleSetName;
        private string _description;
        private bool _isProtected;

        public frmNewRuleSet()
        {
        }

        public RulesDB Rules
        {
            get { return _rules; }
            set { _rules = value; }
        }

        public string RuleSetName
        {
            get { return _ruleSetName; }
            set { _ruleSetName = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public bool IsProtected
        {
            get { return _isProtected; }
            set { _isProtected = value; }
        }
    }
}
