using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GenericUtilities;
using FileUtilities;

namespace CommonControls
{
    public class frmCalendar : Form
    {
        private Point _position;
        private bool _inludeTime;
        private DateTime _date;

        public frmCalendar()
        {
        }

        public Point Position
        {
            get { return _position; }
            set { _position = value; }
        }

        public bool InludeTime
        {
            get { return _inludeTime; }
            set { _inludeTime = value; }
        }

        public DateTime Date
        {
            get { return _date; }
            set { _date = value; }
        }
    }
}
