using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GenericUtilities;
using FileUtilities;

namespace RulesStudio
{
    public class frmChangePassword : Form
    {
        private UserProfile _user;

        public frmChangePassword()
        {
        }

        public UserProfile User
        {
            get { return _user; }
            set { _user = value; }
        }
    }
}
