using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GenericUtilities;
using FileUtilities;

namespace CommonControls
{
    public class frmRename : Form
    {
        private string _oldName;
        private string _newName;
        private string _itemTypeName;
        private string _description;

        public frmRename()
        {
        }

        public string OldName
        {
            get { return _oldName; }
            set { _oldName = value; }
        }

        public string NewName
        {
            get { return _newName; }
            set { _newName = value; }
        }

        public string ItemTypeName
        {
            get { return _itemTypeName; }
            set { _itemTypeName = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }
    }
}
