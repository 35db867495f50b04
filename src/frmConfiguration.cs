using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GenericUtilities;
using FileUtilities;

namespace RulesStudio
{
    public class frmConfiguration : Form
    {
        private ConnectionInfo _connInfo;
        private string _optimization;
        private bool _duplicatesAllowed;

        public frmConfiguration()
        {
        }

        public ConnectionInfo ConnInfo
        {
            get { return _connInfo; }
            set { _connInfo = value; }
        }

        public string Optimization
        {
            get { return _optimization; }
            set { _optimization = value; }
        }

        public bool DuplicatesAllowed
        {
            get { return _duplicatesAllowed; }
            set { _duplicatesAllowed = value; }
        }
    }
}
