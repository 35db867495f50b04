/*
 * Shows a month calendar and, when InludeTime is set, a time spinner, both seeded from Date when
 * the form loads. The form is placed at Position, since StartPosition is Manual. OK rebuilds Date
 * from the picked day plus, when InludeTime is set, the spinner's time. Cancel leaves Date as it
 * was.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CommonControls
{
    /// <summary>
    /// Picks a date, and with InludeTime also a time of day, starting from Date. The dialog opens
    /// with its top-left corner at Position (a screen point). After OK read Date; without
    /// InludeTime it is the picked day at midnight.
    /// </summary>
    public class frmCalendar : Form
    {
        private Point _position;
        private bool _inludeTime;
        /// <summary>
        /// Defaults to the moment the form is created, so an unset Date opens on today.
        /// </summary>
        private DateTime _date = DateTime.Now;

        private MonthCalendar calDate;
        private DateTimePicker dtpTime;
        private Button btnOK;
        private Button btnCancel;

        public frmCalendar()
        {
            InitializeComponent();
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

        private void frmCalendar_Load(object sender, EventArgs e)
        {
            Location = _position;
            calDate.SetDate(_date);
            dtpTime.Value = _date;
            dtpTime.Visible = _inludeTime;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The time is dropped and added back only with InludeTime, e.g. 5 March with a time of
            // 14:30:00 gives 5 March 14:30:00, or 5 March 00:00 without InludeTime.
            _date = calDate.SelectionStart.Date;
            if (_inludeTime)
            {
                _date = _date.Add(dtpTime.Value.TimeOfDay);
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            this.calDate = new MonthCalendar();
            this.dtpTime = new DateTimePicker();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            //
            // calDate
            //
            this.calDate.Location = new Point(9, 9);
            this.calDate.MaxSelectionCount = 1;
            this.calDate.Name = "calDate";
            this.calDate.TabIndex = 0;
            //
            // dtpTime
            //
            this.dtpTime.CustomFormat = "HH:mm:ss";
            this.dtpTime.Format = DateTimePickerFormat.Custom;
            this.dtpTime.Location = new Point(9, 180);
            this.dtpTime.Name = "dtpTime";
            this.dtpTime.ShowUpDown = true;
            this.dtpTime.Size = new Size(90, 20);
            this.dtpTime.TabIndex = 1;
            //
            // btnOK
            //
            this.btnOK.Location = new Point(9, 209);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            //
            // btnCancel
            //
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(90, 209);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            //
            // frmCalendar
            //
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(245, 241);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.dtpTime);
            this.Controls.Add(this.calDate);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "frmCalendar";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Select Date";
            this.Load += new EventHandler(this.frmCalendar_Load);
            this.ResumeLayout(false);
        }
    }
}
