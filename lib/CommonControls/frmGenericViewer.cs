using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GenericUtilities;
using FileUtilities;

namespace CommonControls
{
    public class frmGenericViewer : Form
    {
        private string _title;
        private string _data;

        public frmGenericViewer()
        {
        }

        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        public string Data
        {
            get { return _data; }
            set { _data = value; }
        }
    }
}
