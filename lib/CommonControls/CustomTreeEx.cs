/*
 * Shows the rule sets in a tree beside a two-column property grid or, with AllowSelection, their
 * removed folders and rules under check boxes. LoadItems rebuilds the tree, selecting a node fills
 * the grid through _showProperties, and a grid edit is written into the shown item before
 * ValueChangeEvent is raised. The _updating flag is shared by these paths, so the control's own
 * changes to nodes and rows don't reach the handlers meant for the user. AllowSelection must be
 * set before LoadItems, which reads it to decide which nodes to build.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GenericUtilities;

namespace CommonControls
{
    /// <summary>
    /// The maintenance tree: the rule sets, each with its properties beside the tree (Name,
    /// Description and Protected, editable unless ReadOnly; an edit goes into the rule set's root
    /// item and raises ValueChangeEvent "property_changed"), or with AllowSelection the rule sets'
    /// removed rules and folders with check boxes (a change raises ItemSelectionChangedEvent
    /// "selection" with the List of checked GenericItems; checking a rule set checks all of its).
    /// </summary>
    public class CustomTreeEx : UserControl
    {
        private bool _allowSelection;
        private bool _readOnly;
        /// <summary>
        /// Set while the control itself fills the tree or grid or cascades checks; the check and
        /// cell handlers return at once while it is true.
        /// </summary>
        private bool _updating;
        /// <summary>
        /// The item whose properties the grid shows, or null after LoadItems; grid edits are
        /// written into it.
        /// </summary>
        private GenericItem _item;
        private EventNotification _itemSelectionChangedEvent;
        private EventNotification _valueChangeEvent;

        private SplitContainer splitContainer1;
        private TreeView tvItems;
        private DataGridView gridProperties;
        private DataGridViewTextBoxColumn gridColProperty;
        private DataGridViewTextBoxColumn gridColValue;

        public CustomTreeEx()
        {
            InitializeComponent();
        }

        public bool AllowSelection
        {
            get { return _allowSelection; }
            set
            {
                // Only switches the check boxes on or off; the filtering to removed items happens
                // at the next LoadItems.
                _allowSelection = value;
                tvItems.CheckBoxes = value;
            }
        }

        public bool ReadOnly
        {
            get { return _readOnly; }
            set { _readOnly = value; }
        }

        public EventNotification ItemSelectionChangedEvent
        {
            get { return _itemSelectionChangedEvent; }
            set { _itemSelectionChangedEvent = value; }
        }

        public EventNotification ValueChangeEvent
        {
            get { return _valueChangeEvent; }
            set { _valueChangeEvent = value; }
        }

        /// <summary>
        /// Shows the rule sets (with AllowSelection only those holding removed items, under them
        /// each removed folder and rule by its full path).
        /// </summary>
        public void LoadItems(Dictionary<string, GenericItemDatabase> databases)
        {
            _updating = true;
            tvItems.BeginUpdate();
            tvItems.Nodes.Clear();
            foreach (GenericItemDatabase db in databases.Values)
            {
                // Each root is built fully before it is added, so with AllowSelection a rule set
                // with no removed items is dropped just by skipping the Add.
                TreeNode root = new TreeNode(db.RootItem.ItemName);
                root.Tag = db.RootItem;
                if (_allowSelection)
                {
                    // Removed folders come first, then removed rules, each in the order the rule
                    // set's collections give them.
                    _addRemoved(root, db.Folders.Values);
                    _addRemoved(root, db.Items.Values);
                    if (root.Nodes.Count == 0)
                    {
                        continue;
                    }
                }

                tvItems.Nodes.Add(root);
            }

            tvItems.ExpandAll();
            tvItems.EndUpdate();
            _updating = false;
            // Empties the grid, since the item it showed no longer has a node.
            _showProperties(null);
        }

        private void _addRemoved(TreeNode root, IEnumerable<GenericItem> items)
        {
            foreach (GenericItem item in items)
            {
                if (item.Removed)
                {
                    // The text is the item's full path with its type name in brackets; the Tag
                    // keeps the item for the selection list.
                    TreeNode node = root.Nodes.Add(String.Format("{0} ({1})", item.ItemFullPath, item.TypeName));
                    node.Tag = item;
                }
            }
        }

        private void _showProperties(GenericItem item)
        {
            _updating = true;
            _item = item;
            gridProperties.Rows.Clear();
            if (item != null)
            {
                gridProperties.Rows.Add("Name", item.ItemName);
                gridProperties.Rows.Add("Description", item.Description);
                if (item.IsRootType)
                {
                    DataGridViewRow row = new DataGridViewRow();
                    row.Cells.Add(new DataGridViewTextBoxCell());
                    row.Cells.Add(new DataGridViewCheckBoxCell());
                    row.Cells[0].Value = "Protected";
                    row.Cells[1].Value = item.Protected;
                    gridProperties.Rows.Add(row);
                }
                else
                {
                    gridProperties.Rows.Add("Location", item.ItemPath);
                }

                // Only a rule set's root is editable, and never when ReadOnly; the Location row of
                // other items stays read-only.
                gridColValue.ReadOnly = _readOnly || !item.IsRootType;
            }

            _updating = false;
        }

        private void tvItems_AfterSelect(object sender, TreeViewEventArgs e)
        {
            _showProperties(e.Node.Tag as GenericItem);
        }

        private void tvItems_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (_updating)
            {
                return;
            }

            // Setting each child's Checked raises AfterCheck again; the flag stops those calls
            // from cascading further or each raising its own event, so one click gives one
            // selection event.
            _updating = true;
            foreach (TreeNode child in e.Node.Nodes)
            {
                child.Checked = e.Node.Checked;
            }

            _updating = false;

            // Only second-level nodes, the removed items, are collected; a checked root itself is
            // never in the list, and an empty list is still sent.
            List<GenericItem> selection = new List<GenericItem>();
            foreach (TreeNode root in tvItems.Nodes)
            {
                foreach (TreeNode node in root.Nodes)
                {
                    if (node.Checked)
                    {
                        selection.Add((GenericItem)node.Tag);
                    }
                }
            }

            if (_itemSelectionChangedEvent != null)
            {
                _itemSelectionChangedEvent("selection", selection);
            }
        }

        private void gridProperties_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // A check box's change reaches CellValueChanged only once committed.
            if (gridProperties.CurrentCell is DataGridViewCheckBoxCell)
            {
                gridProperties.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        private void gridProperties_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // A RowIndex below zero is the header row.
            if (_updating || _item == null || e.RowIndex < 0)
            {
                return;
            }

            // Column 1 holds the value; the property name in column 0 picks which field of the
            // item it goes into.
            object value = gridProperties.Rows[e.RowIndex].Cells[1].Value;
            switch ((string)gridProperties.Rows[e.RowIndex].Cells[0].Value)
            {
                case "Name":
                    // The name is trimmed, so "  Main " becomes "Main", and the selected node's
                    // text follows it.
                    _item.ItemName = Convert.ToString(value).Trim();
                    tvItems.SelectedNode.Text = _item.ItemName;
                    break;
                case "Description":
                    _item.Description = Convert.ToString(value);
                    break;
                case "Protected":
                    // Only a boxed true counts; null or false clears Protected.
                    _item.Protected = true.Equals(value);
                    break;
            }

            // Raised for every committed edit, even when the new value equals the old one.
            if (_valueChangeEvent != null)
            {
                _valueChangeEvent("property_changed", _item);
            }
        }

        private void InitializeComponent()
        {
            this.splitContainer1 = new SplitContainer();
            this.tvItems = new TreeView();
            this.gridProperties = new DataGridView();
            this.gridColProperty = new DataGridViewTextBoxColumn();
            this.gridColValue = new DataGridViewTextBoxColumn();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridProperties)).BeginInit();
            this.SuspendLayout();
            //
            // splitContainer1
            //
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Location = new Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.tvItems);
            this.splitContainer1.Panel2.Controls.Add(this.gridProperties);
            this.splitContainer1.Size = new Size(684, 449);
            this.splitContainer1.SplitterDistance = 300;
            this.splitContainer1.TabIndex = 0;
            //
            // tvItems
            //
            this.tvItems.Dock = DockStyle.Fill;
            this.tvItems.HideSelection = false;
            this.tvItems.Location = new Point(0, 0);
            this.tvItems.Name = "tvItems";
            this.tvItems.Size = new Size(300, 449);
            this.tvItems.TabIndex = 0;
            this.tvItems.AfterCheck += new TreeViewEventHandler(this.tvItems_AfterCheck);
            this.tvItems.AfterSelect += new TreeViewEventHandler(this.tvItems_AfterSelect);
            //
            // gridProperties
            //
            this.gridProperties.AllowUserToAddRows = false;
            this.gridProperties.AllowUserToDeleteRows = false;
            this.gridProperties.AllowUserToResizeRows = false;
            this.gridProperties.BackgroundColor = SystemColors.Window;
            this.gridProperties.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridProperties.Columns.AddRange(new DataGridViewColumn[] {
            this.gridColProperty,
            this.gridColValue});
            this.gridProperties.Dock = DockStyle.Fill;
            this.gridProperties.Location = new Point(0, 0);
            this.gridProperties.MultiSelect = false;
            this.gridProperties.Name = "gridProperties";
            this.gridProperties.RowHeadersVisible = false;
            this.gridProperties.Size = new Size(380, 449);
            this.gridProperties.TabIndex = 1;
            this.gridProperties.CellValueChanged += new DataGridViewCellEventHandler(this.gridProperties_CellValueChanged);
            this.gridProperties.CurrentCellDirtyStateChanged += new EventHandler(this.gridProperties_CurrentCellDirtyStateChanged);
            //
            // gridColProperty
            //
            this.gridColProperty.HeaderText = "Property";
            this.gridColProperty.Name = "gridColProperty";
            this.gridColProperty.ReadOnly = true;
            this.gridColProperty.Width = 100;
            //
            // gridColValue
            //
            this.gridColValue.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.gridColValue.HeaderText = "Value";
            this.gridColValue.Name = "gridColValue";
            //
            // CustomTreeEx
            //
            this.Controls.Add(this.splitContainer1);
            this.Name = "CustomTreeEx";
            this.Size = new Size(684, 449);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridProperties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
