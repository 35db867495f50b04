/*
 * Collects a new item's name and description. Load fills the caption and the name label from
 * Title, and the boxes from ItemName and Description. OK checks the trimmed name with CheckName
 * and writes any reason into lblError, and the dialog stays open while that text is not empty.
 * CheckName is also used by the rename dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GenericUtilities;

namespace CommonControls
{
    /// <summary>
    /// Asks for the name and description of a new item. Title names the kind of item ("Rule" makes
    /// the caption "New Rule"). OK closes the dialog only for a proper symbol name; after OK read
    /// ItemName (trimmed) and Description.
    /// </summary>
    public class frmNew : Form
    {
        private string _title = String.Empty;
        private string _itemName = String.Empty;
        private string _description = String.Empty;

        private Label lblName;
        private TextBox txtName;
        private Label lblDescription;
        private TextBox txtDescription;
        private Label lblError;
        private Button btnOK;
        private Button btnCancel;

        public frmNew()
        {
            InitializeComponent();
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

        /// <summary>
        /// Why name cannot name an item of the kind itemTypeName; empty when it can. Names hold
        /// only letters, digits and '_'.
        /// </summary>
        internal static string CheckName(string itemTypeName, string name)
        {
            // The empty case is checked first so it gets its own message, e.g. Title "Rule" with a
            // blank box gives "Rule name is missing".
            if (name.Length == 0)
            {
                return String.Format("{0} name is missing", itemTypeName);
            }

            if (!Utilities.IsProperSymbolName(name, false))
            {
                return String.Format("{0} name can include only alphanumeric and underscore ('_') characters", itemTypeName);
            }

            return String.Empty;
        }

        private void frmNew_Load(object sender, EventArgs e)
        {
            Text = String.Format("New {0}", _title);
            lblName.Text = String.Format("{0} Name:", _title);
            txtName.Text = _itemName;
            txtDescription.Text = _description;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The trimmed text is checked, so ' Foo ' passes as 'Foo' and a box holding only
            // spaces reports the name as missing.
            lblError.Text = CheckName(_title, txtName.Text.Trim());
            if (lblError.Text.Length > 0)
            {
                return;
            }

            // The values are stored only after the check passes, so a failed attempt or Cancel
            // leaves ItemName and Description as the caller set them.
            _itemName = txtName.Text.Trim();
            _description = txtDescription.Text;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void InitializeComponent()
        {
            this.lblName = new Label();
            this.txtName = new TextBox();
            this.lblDescription = new Label();
            this.txtDescription = new TextBox();
            this.lblError = new Label();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            //
            // lblName
            //
            this.lblName.AutoSize = true;
            this.lblName.Location = new Point(12, 12);
            this.lblName.Name = "lblName";
            this.lblName.Size = new Size(38, 13);
            this.lblName.TabIndex = 4;
            this.lblName.Text = "Name:";
            //
            // txtName
            //
            this.txtName.Location = new Point(15, 28);
            this.txtName.Name = "txtName";
            this.txtName.Size = new Size(282, 20);
            this.txtName.TabIndex = 0;
            //
            // lblDescription
            //
            this.lblDescription.AutoSize = true;
            this.lblDescription.Location = new Point(12, 59);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new Size(63, 13);
            this.lblDescription.TabIndex = 5;
            this.lblDescription.Text = "Description:";
            //
            // txtDescription
            //
            this.txtDescription.Location = new Point(15, 75);
            this.txtDescription.Multiline = true;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.ScrollBars = ScrollBars.Vertical;
            this.txtDescription.Size = new Size(282, 86);
            this.txtDescription.TabIndex = 1;
            //
            // lblError
            //
            this.lblError.ForeColor = Color.Red;
            this.lblError.Location = new Point(12, 168);
            this.lblError.Name = "lblError";
            this.lblError.Size = new Size(285, 30);
            this.lblError.TabIndex = 6;
            //
            // btnOK
            //
            this.btnOK.Location = new Point(141, 204);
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
            this.btnCancel.Location = new Point(222, 204);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            //
            // frmNew
            //
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(313, 239);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblError);
            this.Controls.Add(this.txtDescription);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblName);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmNew";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "New";
            this.Load += new EventHandler(this.frmNew_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
