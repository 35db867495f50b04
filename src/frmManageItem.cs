/*
 * Displays an item's name and description in a dialog that only closes and returns no edits.
 * Callers set the four properties before showing it. The Load handler copies them into the
 * controls and takes the caption from Title.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using FileUtilities;

namespace RulesStudio
{
    /// <summary>
    /// Shows an item's name and description under the caption Title. With Action view (the only
    /// action) both are read-only.
    /// </summary>
    public class frmManageItem : Form
    {
        /// <summary>
        /// With a single member, every Action value makes both boxes read-only.
        /// </summary>
        public enum ManageItemAction { view };

        private string _itemName = String.Empty;
        private string _description = String.Empty;
        /// <summary>
        /// An empty Title leaves the caption blank, because Load always replaces the "Properties"
        /// text.
        /// </summary>
        private string _title = String.Empty;
        private ManageItemAction _action = ManageItemAction.view;

        private Label lblName;
        private TextBox txtName;
        private Label lblDescription;
        private TextBox txtDescription;
        private Button btnClose;

        /// <summary>
        /// Viewing reads nothing from rules.
        /// </summary>
        public frmManageItem(RulesDB rules)
        {
            InitializeComponent();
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

        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        public ManageItemAction Action
        {
            get { return _action; }
            set { _action = value; }
        }

        private void frmManageItem_Load(object sender, EventArgs e)
        {
            Text = _title;
            txtName.Text = _itemName;
            txtDescription.Text = _description;
            // Read-only comes from comparing against view, so any further enum member would leave
            // both boxes editable.
            txtName.ReadOnly = _action == ManageItemAction.view;
            txtDescription.ReadOnly = _action == ManageItemAction.view;
        }

        /// <summary>
        /// Close is both the accept and the cancel button and carries DialogResult.Cancel, so Enter
        /// and Escape both close with Cancel; it also takes focus first.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblName = new Label();
            this.txtName = new TextBox();
            this.lblDescription = new Label();
            this.txtDescription = new TextBox();
            this.btnClose = new Button();
            this.SuspendLayout();
            //
            // lblName
            //
            this.lblName.AutoSize = true;
            this.lblName.Location = new Point(12, 12);
            this.lblName.Name = "lblName";
            this.lblName.Size = new Size(38, 13);
            this.lblName.TabIndex = 2;
            this.lblName.Text = "Name:";
            //
            // txtName
            //
            this.txtName.Location = new Point(15, 28);
            this.txtName.Name = "txtName";
            this.txtName.Size = new Size(282, 20);
            this.txtName.TabIndex = 3;
            //
            // lblDescription
            //
            this.lblDescription.AutoSize = true;
            this.lblDescription.Location = new Point(12, 59);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new Size(63, 13);
            this.lblDescription.TabIndex = 4;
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
            // btnClose
            //
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(222, 170);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            //
            // frmManageItem
            //
            this.AcceptButton = this.btnClose;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(313, 205);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.txtDescription);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblName);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmManageItem";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Properties";
            this.Load += new EventHandler(this.frmManageItem_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
