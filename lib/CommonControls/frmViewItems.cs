using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GenericUtilities;
using FileUtilities;

namespace CommonControls
{
    public class frmViewItems : Form
    {
        private List<string> _items;
        private string _title;

        public frmViewItems(object owner = null)
        {
        }

        public void AddItem(string name, string text)
        {
            throw new NotImplementedException();
        }

        public List<string> Items
        {
            get { return _items; }
            set { _items = value; }
        }

        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }
    }
}
