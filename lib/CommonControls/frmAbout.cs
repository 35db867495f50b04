using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GenericUtilities;
using FileUtilities;

namespace CommonControls
{
    public class frmAbout : Form
    {
        private string _title;
        private string _basePath;
        private string _fileName;
        private bool _allowResize;

        public frmAbout()
        {
        }

        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        public string BasePath
        {
            get { return _basePath; }
            set { _basePath = value; }
        }

        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }

        public bool AllowResize
        {
            get { return _allowResize; }
            set { _allowResize = value; }
        }
    }
}
