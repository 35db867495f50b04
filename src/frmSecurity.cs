using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GenericUtilities;
using FileUtilities;

namespace RulesStudio
{
    public class frmSecurity : Form
    {
        private RulesDB _rules;
        private bool _changesCancelled;

        public frmSecurity()
        {
        }

        public RulesDB Rules
        {
            get { return _rules; }
            set { _rules = value; }
        }

        public bool ChangesCancelled
        {
            get { return _changesCancelled; }
            set { _changesCancelled = value; }
        }
    }
}
