using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GenericUtilities;
using FileUtilities;

namespace CommonControls
{
    public class frmNew : Form
    {
        private string _title;
        private string _itemName;
        private string _description;

        public frmNew()
        {
        }

        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        public string ItemName
        {
            get { return _itemName; }
            set { _itemName = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }
    }
}
