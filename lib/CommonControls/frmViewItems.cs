/*
 * Shows message lines in a dialog. Callers fill Items, directly or through AddItem, and set Title
 * before showing it, because the Load handler copies the caption and the lines into the list box;
 * lines added afterwards do not appear. The Close button is both accept and cancel button, so
 * Enter and Escape also close the dialog.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CommonControls
{
    /// <summary>
    /// Lists messages, one a line: a list handed over in Items (for example RulesDB.Errors), or
    /// "name: text" lines added with AddItem. The caption is Title, "Errors" when it is not set.
    /// </summary>
    public class frmViewItems : Form
    {
        private List<string> _items = new List<string>();
        private string _title = "Errors";

        private ListBox lstItems;
        private Button btnClose;

        /// <summary>
        /// owner, when it is a form, owns the dialog.
        /// </summary>
        public frmViewItems(object owner = null)
        {
            InitializeComponent();
            // Any owner that is not a Form, null included, leaves the dialog without an owner.
            Owner = owner as Form;
        }

        /// <summary>
        /// Adds the line "name: text" to Items.
        /// </summary>
        public void AddItem(string name, string text)
        {
            _items.Add(String.Format("{0}: {1}", name, text));
        }

        public List<string> Items
        {
            get { return _items; }
            // Replaces the list that AddItem appends to, so lines added before this are dropped.
            set { _items = value; }
        }

        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        private void frmViewItems_Load(object sender, EventArgs e)
        {
            Text = _title;
            lstItems.Items.Clear();
            foreach (string item in _items)
            {
                lstItems.Items.Add(item);
            }
        }

        private void InitializeComponent()
        {
            this.lstItems = new ListBox();
            this.btnClose = new Button();
            this.SuspendLayout();
            //
            // lstItems
            //
            this.lstItems.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lstItems.FormattingEnabled = true;
            this.lstItems.HorizontalScrollbar = true;
            this.lstItems.IntegralHeight = false;
            this.lstItems.Location = new Point(12, 12);
            this.lstItems.Name = "lstItems";
            this.lstItems.Size = new Size(460, 208);
            this.lstItems.TabIndex = 0;
            //
            // btnClose
            //
            this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(397, 229);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            //
            // frmViewItems
            //
            this.AcceptButton = this.btnClose;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(484, 264);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lstItems);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(300, 200);
            this.Name = "frmViewItems";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Errors";
            this.Load += new EventHandler(this.frmViewItems_Load);
            this.ResumeLayout(false);
        }
    }
}
