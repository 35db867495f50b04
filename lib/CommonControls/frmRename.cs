/*
 * Renames an item and edits its description. Load labels the fields with ItemTypeName and fills
 * both name boxes with OldName, so the user edits from the current name. OK checks the trimmed new
 * name with _checkNewName, shows any reason in lblError and keeps the dialog open. Only a name
 * that passes sets NewName and Description and closes with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CommonControls
{
    /// <summary>
    /// Asks for a new name for an item (ItemTypeName, e.g. "Test Case", names its kind) and lets
    /// its description be edited. OK closes the dialog only for a proper symbol name other than
    /// OldName; after OK read NewName (trimmed) and Description.
    /// </summary>
    public class frmRename : Form
    {
        private string _oldName = String.Empty;
        private string _newName = String.Empty;
        private string _itemTypeName = String.Empty;
        private string _description = String.Empty;

        private Label lblOldName;
        private TextBox txtOldName;
        private Label lblNewName;
        private TextBox txtNewName;
        private Label lblDescription;
        private TextBox txtDescription;
        private Label lblError;
        private Button btnOK;
        private Button btnCancel;

        public frmRename()
        {
            InitializeComponent();
        }

        public string OldName
        {
            get { return _oldName; }
            set { _oldName = value; }
        }

        public string NewName
        {
            get { return _newName; }
            set { _newName = value; }
        }

        public string ItemTypeName
        {
            get { return _itemTypeName; }
            set { _itemTypeName = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// Why name cannot be the new name; empty when it can.
        /// </summary>
        private string _checkNewName(string name)
        {
            // Checked before the symbol rules, so an unchanged name reports this message instead.
            // The comparison is exact and case-sensitive, so 'foo' renamed to 'Foo' counts as a
            // new name.
            if (name == _oldName)
            {
                return "The new name is the same as the old one";
            }

            // Same rules and messages as for a new item, e.g. an empty box gives "Test Case name
            // is missing".
            return frmNew.CheckName(_itemTypeName, name);
        }

        private void frmRename_Load(object sender, EventArgs e)
        {
            Text = String.Format("Rename {0}", _itemTypeName);
            lblOldName.Text = String.Format("Old {0} Name:", _itemTypeName);
            lblNewName.Text = String.Format("New {0} Name:", _itemTypeName);
            txtOldName.Text = _oldName;
            // The new-name box starts with the old name, so pressing OK straight away hits the
            // same-name error.
            txtNewName.Text = _oldName;
            txtDescription.Text = _description;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            lblError.Text = _checkNewName(txtNewName.Text.Trim());
            if (lblError.Text.Length > 0)
            {
                return;
            }

            // NewName is stored trimmed, as it was checked, while the description is kept exactly
            // as typed.
            _newName = txtNewName.Text.Trim();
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
            this.lblOldName = new Label();
            this.txtOldName = new TextBox();
            this.lblNewName = new Label();
            this.txtNewName = new TextBox();
            this.lblDescription = new Label();
            this.txtDescription = new TextBox();
            this.lblError = new Label();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            //
            // lblOldName
            //
            this.lblOldName.AutoSize = true;
            this.lblOldName.Location = new Point(12, 12);
            this.lblOldName.Name = "lblOldName";
            this.lblOldName.Size = new Size(58, 13);
            this.lblOldName.TabIndex = 5;
            this.lblOldName.Text = "Old Name:";
            //
            // txtOldName
            //
            this.txtOldName.Location = new Point(15, 28);
            this.txtOldName.Name = "txtOldName";
            this.txtOldName.ReadOnly = true;
            this.txtOldName.Size = new Size(282, 20);
            this.txtOldName.TabIndex = 6;
            this.txtOldName.TabStop = false;
            //
            // lblNewName
            //
            this.lblNewName.AutoSize = true;
            this.lblNewName.Location = new Point(12, 59);
            this.lblNewName.Name = "lblNewName";
            this.lblNewName.Size = new Size(63, 13);
            this.lblNewName.TabIndex = 7;
            this.lblNewName.Text = "New Name:";
            //
            // txtNewName
            //
            this.txtNewName.Location = new Point(15, 75);
            this.txtNewName.Name = "txtNewName";
            this.txtNewName.Size = new Size(282, 20);
            this.txtNewName.TabIndex = 0;
            //
            // lblDescription
            //
            this.lblDescription.AutoSize = true;
            this.lblDescription.Location = new Point(12, 106);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new Size(63, 13);
            this.lblDescription.TabIndex = 8;
            this.lblDescription.Text = "Description:";
            //
            // txtDescription
            //
            this.txtDescription.Location = new Point(15, 122);
            this.txtDescription.Multiline = true;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.ScrollBars = ScrollBars.Vertical;
            this.txtDescription.Size = new Size(282, 86);
            this.txtDescription.TabIndex = 1;
            //
            // lblError
            //
            this.lblError.ForeColor = Color.Red;
            this.lblError.Location = new Point(12, 215);
            this.lblError.Name = "lblError";
            this.lblError.Size = new Size(285, 30);
            this.lblError.TabIndex = 9;
            //
            // btnOK
            //
            this.btnOK.Location = new Point(141, 251);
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
            this.btnCancel.Location = new Point(222, 251);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            //
            // frmRename
            //
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(313, 286);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblError);
            this.Controls.Add(this.txtDescription);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.txtNewName);
            this.Controls.Add(this.lblNewName);
            this.Controls.Add(this.txtOldName);
            this.Controls.Add(this.lblOldName);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRename";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Rename";
            this.Load += new EventHandler(this.frmRename_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
