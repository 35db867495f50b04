/*
 * Confirmation dialog that only displays text. Load copies Line1, NameTitle with a colon added,
 * RuleName and Line2 into labels and a read-only box. Both buttons carry DialogResult values, so
 * the caller reads OK or Cancel from the dialog result, and nothing is written back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CommonControls
{
    /// <summary>
    /// Asks to confirm a removal: Line1, then the item's name (RuleName) under the heading
    /// NameTitle, then Line2. OK confirms, Cancel declines.
    /// </summary>
    public class frmRemove : Form
    {
        private string _ruleName = String.Empty;
        private string _line1 = String.Empty;
        private string _line2 = String.Empty;
        private string _nameTitle = String.Empty;

        private Label lblLine1;
        private Label lblNameTitle;
        private TextBox txtName;
        private Label lblLine2;
        private Button btnOK;
        private Button btnCancel;

        public frmRemove()
        {
            InitializeComponent();
        }

        public string RuleName
        {
            get { return _ruleName; }
            set { _ruleName = value; }
        }

        public string Line1
        {
            get { return _line1; }
            set { _line1 = value; }
        }

        public string Line2
        {
            get { return _line2; }
            set { _line2 = value; }
        }

        public string NameTitle
        {
            get { return _nameTitle; }
            set { _nameTitle = value; }
        }

        private void frmRemove_Load(object sender, EventArgs e)
        {
            lblLine1.Text = _line1;
            // A colon is appended, so NameTitle is given without one, e.g. "Rule" shows as
            // "Rule:".
            lblNameTitle.Text = String.Format("{0}:", _nameTitle);
            // The designer makes this box read-only and out of the tab order, so the name can be
            // seen but not edited.
            txtName.Text = _ruleName;
            lblLine2.Text = _line2;
        }

        private void InitializeComponent()
        {
            this.lblLine1 = new Label();
            this.lblNameTitle = new Label();
            this.txtName = new TextBox();
            this.lblLine2 = new Label();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            //
            // lblLine1
            //
            this.lblLine1.Location = new Point(12, 12);
            this.lblLine1.Name = "lblLine1";
            this.lblLine1.Size = new Size(285, 17);
            this.lblLine1.TabIndex = 2;
            //
            // lblNameTitle
            //
            this.lblNameTitle.AutoSize = true;
            this.lblNameTitle.Location = new Point(12, 38);
            this.lblNameTitle.Name = "lblNameTitle";
            this.lblNameTitle.Size = new Size(38, 13);
            this.lblNameTitle.TabIndex = 3;
            this.lblNameTitle.Text = "Name:";
            //
            // txtName
            //
            this.txtName.Location = new Point(15, 54);
            this.txtName.Name = "txtName";
            this.txtName.ReadOnly = true;
            this.txtName.Size = new Size(282, 20);
            this.txtName.TabIndex = 4;
            this.txtName.TabStop = false;
            //
            // lblLine2
            //
            this.lblLine2.Location = new Point(12, 83);
            this.lblLine2.Name = "lblLine2";
            this.lblLine2.Size = new Size(285, 17);
            this.lblLine2.TabIndex = 5;
            //
            // btnOK
            //
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(141, 110);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            //
            // btnCancel
            //
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(222, 110);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            //
            // frmRemove
            //
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(313, 145);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblLine2);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblNameTitle);
            this.Controls.Add(this.lblLine1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRemove";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Confirm Removal";
            this.Load += new EventHandler(this.frmRemove_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
