using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GenericUtilities;
using FileUtilities;

namespace RulesStudio
{
    public class frmManageItem : Form
    {
        public enum ManageItemAction { view };

        private string _itemName;
        private string _description;
        private string _title;
        private ManageItemAction _action;

        public frmManageItem(RulesDB rules)
        {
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

        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        public ManageItemAction Action
        {
            get { return _action; }
            set { _action = value; }
        }
    }
}
