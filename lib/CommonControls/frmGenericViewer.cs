/*
 * Shows Data read-only in a resizable, unwrapped monospace box, with Title as the caption. Both
 * are copied in when the form loads, so changes made afterwards don't show. Close returns Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CommonControls
{
    /// <summary>
    /// Shows a text (Data, for example a test case execution report) read-only in a monospace font,
    /// with Title as the caption.
    /// </summary>
    public class frmGenericViewer : Form
    {
        private string _title = String.Empty;
        private string _data = String.Empty;

        private TextBox txtData;
        private Button btnClose;

        public frmGenericViewer()
        {
            InitializeComponent();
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

        private void frmGenericViewer_Load(object sender, EventArgs e)
        {
            Text = _title;
            txtData.Text = _data;
            // Caret at the start, so the view opens at the top with nothing selected.
            txtData.Select(0, 0);
        }

        private void InitializeComponent()
        {
            this.txtData = new TextBox();
            this.btnClose = new Button();
            this.SuspendLayout();
            //
            // txtData
            //
            this.txtData.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtData.BackColor = SystemColors.Window;
            this.txtData.Font = new Font(FontFamily.GenericMonospace, 9F);
            this.txtData.Location = new Point(12, 12);
            this.txtData.Multiline = true;
            this.txtData.Name = "txtData";
            this.txtData.ReadOnly = true;
            this.txtData.ScrollBars = ScrollBars.Both;
            this.txtData.Size = new Size(560, 409);
            this.txtData.TabIndex = 1;
            this.txtData.WordWrap = false;
            //
            // btnClose
            //
            this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(497, 429);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            //
            // frmGenericViewer
            //
            this.AcceptButton = this.btnClose;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(584, 464);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.txtData);
            this.MinimizeBox = false;
            this.MinimumSize = new Size(300, 200);
            this.Name = "frmGenericViewer";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Load += new EventHandler(this.frmGenericViewer_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
