using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GenericUtilities;
using FileUtilities;

namespace CommonControls
{
    public class frmRemove : Form
    {
        private string _ruleName;
        private string _line1;
        private string _line2;
        private string _nameTitle;

        public frmRemove()
        {
        }

        public string RuleName
        {
            get { return _ruleName; }
            set { _ruleName = value; }
        }

        public string Line1
        {
            get { return _line1; }
            set { _line1 = value; }
        }

        public string Line2
        {
            get { return _line2; }
            set { _line2 = value; }
        }

        public string NameTitle
        {
            get { return _nameTitle; }
            set { _nameTitle = value; }
        }
    }
}
