/*
 * Lists the overrides linked to one item and lets the user drop some of them. Load picks
 * ItemsThatOverride or ItemsToOverride according to ShowType and lists each entry with its type,
 * keeping the item in the row's Tag. Remove only moves entries from the list into _removedItems.
 * OK then applies each removal to Item and asks the tree showing the other item to redraw its
 * node.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GenericUtilities;
using FileUtilities;

namespace RulesStudio
{
    /// <summary>
    /// Lists the overrides of Item: with ShowType target the items allowed to override it, with
    /// ShowType requester the items it may override. Entries removed here are dropped from both
    /// sides on OK, and the other items' nodes show their change.
    /// </summary>
    public class frmViewEditOverrides : Form
    {
        public enum ViewEditOverrideTypes { target, requester };

        private GenericItem _item;
        private ViewEditOverrideTypes _showType;
        /// <summary>
        /// Holds removals until OK. Nothing is written before btnOK_Click, so Cancel closes the
        /// form without applying them.
        /// </summary>
        private List<GenericItem> _removedItems = new List<GenericItem>();

        private Label lblItems;
        private ListView listItems;
        private ColumnHeader colName;
        private ColumnHeader colType;
        private Button btnRemove;
        private Button btnOK;
        private Button btnCancel;

        public frmViewEditOverrides()
        {
            InitializeComponent();
        }

        public GenericItem Item
        {
            get { return _item; }
            set { _item = value; }
        }

        public ViewEditOverrideTypes ShowType
        {
            get { return _showType; }
            set { _showType = value; }
        }

        private void frmViewEditOverrides_Load(object sender, EventArgs e)
        {
            Dictionary<string, GenericItem> items;
            // If the caller sets nothing, ShowType is target, the enum's first value.
            if (_showType == ViewEditOverrideTypes.target)
            {
                this.Text = "Override Requesters";
                lblItems.Text = String.Format("Items allowed to override [{0}]:", _item.ItemName);
                items = _item.ItemsThatOverride;
            }
            else
            {
                this.Text = "Override Targets";
                lblItems.Text = String.Format("Items [{0}] is allowed to override:", _item.ItemName);
                items = _item.ItemsToOverride;
            }

            foreach (GenericItem other in items.Values)
            {
                ListViewItem row = listItems.Items.Add(other.ItemName);
                row.SubItems.Add(other.TypeName);
                // Tag lets Remove and OK get the item back without a lookup by name.
                row.Tag = other;
            }
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem row in listItems.SelectedItems)
            {
                _removedItems.Add((GenericItem)row.Tag);
                row.Remove();
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // btnOK's DialogResult is OK, so the form closes after this handler has applied every
            // removal.
            foreach (GenericItem other in _removedItems)
            {
                // In both views RemoveOverride is called on Item, with the other item as its
                // argument.
                _item.RemoveOverride(other);
                TreeNode node = other.Tag as TreeNode;
                // The node's TreeView sits inside a CustomTree. An item with no node, or a node
                // not in a tree, is skipped without a redraw.
                CommonControls.CustomTree tree = node == null || node.TreeView == null ? null : node.TreeView.Parent as CommonControls.CustomTree;
                if (tree != null)
                {
                    tree.AdjustNodeView(other);
                }
            }
        }

        private void InitializeComponent()
        {
            this.lblItems = new Label();
            this.listItems = new ListView();
            this.colName = new ColumnHeader();
            this.colType = new ColumnHeader();
            this.btnRemove = new Button();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // lblItems
            // 
            this.lblItems.AutoSize = true;
            this.lblItems.Location = new Point(12, 9);
            this.lblItems.Name = "lblItems";
            this.lblItems.Size = new Size(35, 13);
            this.lblItems.TabIndex = 0;
            this.lblItems.Text = "Items:";
            // 
            // listItems
            // 
            this.listItems.Columns.AddRange(new ColumnHeader[] {
            this.colName,
            this.colType});
            this.listItems.FullRowSelect = true;
            this.listItems.HideSelection = false;
            this.listItems.Location = new Point(12, 28);
            this.listItems.Name = "listItems";
            this.listItems.Size = new Size(360, 180);
            this.listItems.TabIndex = 1;
            this.listItems.UseCompatibleStateImageBehavior = false;
            this.listItems.View = View.Details;
            // 
            // colName
            // 
            this.colName.Text = "Name";
            this.colName.Width = 240;
            // 
            // colType
            // 
            this.colType.Text = "Type";
            this.colType.Width = 100;
            // 
            // btnRemove
            // 
            this.btnRemove.Location = new Point(12, 218);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new Size(75, 23);
            this.btnRemove.TabIndex = 2;
            this.btnRemove.Text = "Remove";
            this.btnRemove.Click += new EventHandler(this.btnRemove_Click);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(216, 218);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(297, 218);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            // 
            // frmViewEditOverrides
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(384, 253);
            this.Controls.Add(this.lblItems);
            this.Controls.Add(this.listItems);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmViewEditOverrides";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Overrides";
            this.Load += new EventHandler(this.frmViewEditOverrides_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
