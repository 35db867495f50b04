using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GenericUtilities;
using FileUtilities;

namespace RulesStudio
{
    public class frmViewEditOverrides : Form
    {
        public enum ViewEditOverrideTypes { target, requester };

        private GenericItem _item;
        private ViewEditOverrideTypes _showType;

        public frmViewEditOverrides()
        {
        }

        public GenericItem Item
        {
            get { return _item; }
            set { _item = value; }
        }

        public ViewEditOverrideTypes ShowType
        {
            get { return _showType; }
            set { _showType = value; }
        }
    }
}
