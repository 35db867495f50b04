using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GenericUtilities;
using FileUtilities;

namespace CommonControls
{
    /// <summary>
    /// The rule tree: one root node per rule set, its folders and rules under it (each node's Tag
    /// holds its GenericItem, each item's Tag its node), a context menu built from the custom
    /// commands, and the keys for new folder, cut, copy, paste, restore, find and save.
    /// </summary>
    public class CustomTree : UserControl
    {
        private TreeView _tree;
        private TreeNode _activeNode;
        private TreeNode _cutNode;
        private EventNotification _adjustItemEvent;
        private EventNotification _clientSearchEvent;
        private EventNotification _clientTextEvent;
        private EventNotification _getNextIdEvent;
        private EventNotification _itemCheckedEvent;
        private EventNotification _itemSelectedEvent;
        private bool _allowSelection;
        private bool _debugging;
        private bool _folderControlEnabled = true;
        private bool _readOnly;
        private bool _useImages;
        private bool _visibleProperties;
        private int _imageIndex;
        private int _selectedImageIndex;
        private List<CustomCommand> _commands = new List<CustomCommand>();
        private TreeNode _copyNode;
        private string _findText;

        public CustomTree()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this._tree = new TreeView();
            this.SuspendLayout();
            // 
            // _tree
            // 
            this._tree.Dock = DockStyle.Fill;
            this._tree.HideSelection = false;
            this._tree.Name = "_tree";
            this._tree.TabIndex = 0;
            this._tree.DrawMode = TreeViewDrawMode.OwnerDrawText;
            this._tree.DrawNode += new DrawTreeNodeEventHandler(this._tree_DrawNode);
            this._tree.AfterSelect += new TreeViewEventHandler(this._tree_AfterSelect);
            this._tree.NodeMouseClick += new TreeNodeMouseClickEventHandler(this._tree_NodeMouseClick);
            // 
            // CustomTree
            // 
            this.Controls.Add(this._tree);
            this.Name = "CustomTree";
            this.ResumeLayout(false);
        }

        public TreeView BaseTree
        {
            get { return _tree; }
        }

        public TreeNode ActiveNode
        {
            get { return _activeNode; }
            set { _activeNode = value; }
        }

        /// <summary>
        /// The node cut and waiting to be pasted, or null.
        /// </summary>
        public TreeNode CutNode
        {
            get { return _cutNode; }
            set { _cutNode = value; }
        }

        public EventNotification AdjustItemEvent
        {
            get { return _adjustItemEvent; }
            set { _adjustItemEvent = value; }
        }

        public EventNotification ClientSearchEvent
        {
            get { return _clientSearchEvent; }
            set { _clientSearchEvent = value; }
        }

        public EventNotification ClientTextEvent
        {
            get { return _clientTextEvent; }
            set { _clientTextEvent = value; }
        }

        public EventNotification GetNextIdEvent
        {
            get { return _getNextIdEvent; }
            set { _getNextIdEvent = value; }
        }

        public EventNotification ItemCheckedEvent
        {
            get { return _itemCheckedEvent; }
            set { _itemCheckedEvent = value; }
        }

        public EventNotification ItemSelectedEvent
        {
            get { return _itemSelectedEvent; }
            set { _itemSelectedEvent = value; }
        }

        public bool AllowSelection
        {
            get { return _allowSelection; }
            set { _allowSelection = value; }
        }

        public bool Debugging
        {
            get { return _debugging; }
            set { _debugging = value; }
        }

        public bool FolderControlEnabled
        {
            get { return _folderControlEnabled; }
            set { _folderControlEnabled = value; }
        }

        public bool ReadOnly
        {
            get { return _readOnly; }
            set { _readOnly = value; }
        }

        public bool UseImages
        {
            get { return _useImages; }
            set { _useImages = value; }
        }

        public bool VisibleProperties
        {
            get { return _visibleProperties; }
            set { _visibleProperties = value; }
        }

        public int ImageIndex
        {
            get { return _imageIndex; }
            set { _imageIndex = value; }
        }

        public int SelectedImageIndex
        {
            get { return _selectedImageIndex; }
            set { _selectedImageIndex = value; }
        }

        public void AddCustomCommand(CustomCommand command)
        {
            _commands.Add(command);
        }

        /// <summary>
        /// Shows the item's state on its node (see _showState) and raises AdjustItemEvent with it.
        /// </summary>
        public void AdjustNodeView(GenericItem item)
        {
            TreeNode node = item.Tag as TreeNode;
            if (node != null)
            {
                _showState(node, item);
            }

            if (_adjustItemEvent != null)
            {
                _adjustItemEvent(null, item);
            }
        }

        /// <summary>
        /// Empties the tree and forgets the node to paste and the text to find.
        /// </summary>
        public void Clear(object arg)
        {
            _tree.Nodes.Clear();
            _cutNode = null;
            _copyNode = null;
            _findText = null;
        }

        /// <summary>
        /// Builds the tree again from the rule sets: a root node for each, its folders then its
        /// rules by name.
        /// </summary>
        public void LoadItems(Dictionary<string, GenericItemDatabase> databases)
        {
            _tree.BeginUpdate();
            Clear(null);
            foreach (GenericItemDatabase db in databases.Values)
            {
                TreeNode root = _addWithState(null, db.RootItem);
                _addChildren(root, db.RootItem);
                root.Expand();
            }

            _tree.EndUpdate();
        }

        /// <summary>
        /// Shows every node's state again (after Save All).
        /// </summary>
        public void ResetItems()
        {
            foreach (TreeNode node in _allNodes())
            {
                _showState(node, (GenericItem)node.Tag);
            }
        }

        /// <summary>
        /// Adds a node for item under parent (a root node when parent is null); the node and the
        /// item's Tag point at each other.
        /// </summary>
        public TreeNode Add(TreeNode parent, string text, GenericItem item)
        {
            TreeNode node = new TreeNode(text);
            node.Tag = item;
            item.Tag = node;
            if (parent == null)
            {
                _tree.Nodes.Add(node);
            }
            else
            {
                parent.Nodes.Add(node);
            }

            return node;
        }

        /// <summary>
        /// The tree's keys: Ctrl+X/C/V cut, copy and paste, Ctrl+R restore, Ctrl+F, F3, Shift+F3
        /// find, Ctrl+S and Ctrl+Shift+S save, Esc cancels the find and the CMD_ESC command, and
        /// Alt+letter runs the custom command of key ALT_letter.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            return ProcessKey(keyData) || base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Does what the key does on the tree, for the selected node; false for a key the tree
        /// does not handle.
        /// </summary>
        public bool ProcessKey(Keys keyData)
        {
            TreeNode node = _tree.SelectedNode;
            switch (keyData)
            {
                case Keys.Control | Keys.X:
                    _cutOrCopy(node, true);
                    return true;
                case Keys.Control | Keys.C:
                    _cutOrCopy(node, false);
                    return true;
                case Keys.Control | Keys.V:
                    _paste(node);
                    return true;
                case Keys.Control | Keys.R:
                    _restore(node);
                    return true;
                case Keys.Control | Keys.F:
                    using (frmFind dlg = new frmFind())
                    {
                        dlg.FindText = _findText;
                        if (dlg.ShowDialog() == DialogResult.OK)
                        {
                            _findText = dlg.FindText;
                            _findAndReport(true);
                        }
                    }

                    return true;
                case Keys.F3:
                    _findAndReport(true);
                    return true;
                case Keys.Shift | Keys.F3:
                    _findAndReport(false);
                    return true;
                case Keys.Control | Keys.S:
                    _raiseText("save_item", node);
                    return true;
                case Keys.Control | Keys.Shift | Keys.S:
                    _raiseText("save_all_items", null);
                    return true;
                case Keys.Escape:
                    _findText = null;
                    _runCommand("CMD_ESC", node);
                    return true;
            }

            return (keyData & Keys.Modifiers) == Keys.Alt && _runCommand("ALT_" + (keyData & Keys.KeyCode), node);
        }

        /// <summary>
        /// Draws a node's text, with the underline and the strike-out of its font drawn as lines
        /// (the pending override requester, removed items), which the tree's own drawing leaves
        /// out under Mono.
        /// </summary>
        private void _tree_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            Font font = e.Node.NodeFont != null ? e.Node.NodeFont : _tree.Font;
            bool selected = (e.State & TreeNodeStates.Selected) != 0;
            Color color = selected ? SystemColors.HighlightText : e.Node.ForeColor.IsEmpty ? _tree.ForeColor : e.Node.ForeColor;
            Rectangle bounds = e.Bounds;
            using (Brush back = new SolidBrush(selected ? SystemColors.Highlight : _tree.BackColor))
            using (Pen pen = new Pen(color))
            {
                e.Graphics.FillRectangle(back, bounds);
                TextRenderer.DrawText(e.Graphics, e.Node.Text, font, bounds, color, TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding);
                int right = bounds.Left + Math.Min(bounds.Width, TextRenderer.MeasureText(e.Node.Text, font, bounds.Size, TextFormatFlags.NoPadding).Width);
                if (font.Underline)
                {
                    e.Graphics.DrawLine(pen, bounds.Left, bounds.Bottom - 2, right, bounds.Bottom - 2);
                }

                if (font.Strikeout)
                {
                    e.Graphics.DrawLine(pen, bounds.Left, bounds.Top + bounds.Height / 2, right, bounds.Top + bounds.Height / 2);
                }
            }
        }

        private void _tree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node != null && e.Node.Tag != null && _itemSelectedEvent != null)
            {
                _itemSelectedEvent(null, e.Node);
            }
        }

        /// <summary>
        /// A right click selects the node and opens its context menu: New Folder on a folder or a
        /// root, then each custom command whose condition gives a text for the node's item. The
        /// menu's Tag is the node.
        /// </summary>
        private void _tree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button != MouseButtons.Right || e.Node.Tag == null)
            {
                return;
            }

            _tree.SelectedNode = e.Node;
            _activeNode = e.Node;
            GenericItem item = (GenericItem)e.Node.Tag;
            ContextMenu menu = new ContextMenu();
            menu.Tag = e.Node;
            if (_folderControlEnabled && !_readOnly && (item.ItemType == GenericItem.ItemTypes.folder || item.IsRootType))
            {
                menu.MenuItems.Add("New Folder", new EventHandler(_newFolder_Click));
            }

            foreach (CustomCommand command in _commands)
            {
                string text = _condition(command, item) as string;
                if (!String.IsNullOrEmpty(text) && command.Click != null)
                {
                    menu.MenuItems.Add(text, command.Click);
                }
            }

            if (menu.MenuItems.Count > 0)
            {
                menu.Show(_tree, e.Location);
            }
        }

        /// <summary>
        /// Asks a name and a description (CommonControls.frmNew) and adds a new folder, its ID from
        /// GetNextIdEvent, under the folder or root the menu was opened on. Save All inserts it.
        /// </summary>
        private void _newFolder_Click(object sender, EventArgs e)
        {
            TreeNode node = (TreeNode)((MenuItem)sender).Parent.Tag;
            GenericItem parent = (GenericItem)node.Tag;
            frmNew dlg = new frmNew();
            dlg.Title = "Folder";
            if (dlg.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            if (_nameTaken(parent, dlg.ItemName, false))
            {
                MessageBox.Show(String.Format("ERROR: a folder named [{0}] already exists", dlg.ItemName));
                return;
            }

            GenericItem folder = new GenericItem();
            folder.ItemID = (string)_getNextIdEvent(null, null);
            folder.ItemName = dlg.ItemName;
            folder.Description = dlg.Description;
            folder.ItemType = GenericItem.ItemTypes.folder;
            folder.NewItem = true;
            _addItem(node, folder);
        }

        /// <summary>
        /// Puts item under the folder of node, in the rule set and in the tree, and selects it.
        /// </summary>
        private void _addItem(TreeNode node, GenericItem item)
        {
            GenericItem parent = (GenericItem)node.Tag;
            parent.AddChild(item);
            parent.Database.AddItem(item.ItemID, item, item.ItemType != GenericItem.ItemTypes.rule);
            _tree.SelectedNode = Add(node, item.ItemName, item);
            AdjustNodeView(item);
        }

        /// <summary>
        /// Ctrl+X keeps a rule or folder as CutNode; Ctrl+C keeps a rule to copy.
        /// </summary>
        private void _cutOrCopy(TreeNode node, bool cut)
        {
            if (node == null || ((GenericItem)node.Tag).IsRootType)
            {
                return;
            }

            if (cut)
            {
                _cutNode = node;
                _copyNode = null;
            }
            else if (((GenericItem)node.Tag).ItemType == GenericItem.ItemTypes.rule)
            {
                _copyNode = node;
                _cutNode = null;
            }
        }

        /// <summary>
        /// Pastes into the folder of node (the rule's folder when node is a rule), within the same
        /// rule set: the cut item moves there (marked changed); a copied rule comes as a new rule
        /// with a new ID, the same script and a free name.
        /// </summary>
        private void _paste(TreeNode node)
        {
            TreeNode sourceNode = _cutNode != null ? _cutNode : _copyNode;
            if (node == null || sourceNode == null)
            {
                return;
            }

            if (((GenericItem)node.Tag).ItemType == GenericItem.ItemTypes.rule)
            {
                node = node.Parent;
            }

            GenericItem target = (GenericItem)node.Tag;
            GenericItem source = (GenericItem)sourceNode.Tag;
            if (target.RootItem != source.RootItem)
            {
                return;
            }

            if (sourceNode == _copyNode)
            {
                string name = source.ItemName;
                for (int n = 2; _nameTaken(target, name, true); n++)
                {
                    name = String.Format("{0}_{1}", source.ItemName, n);
                }

                RuleDetail rule = new RuleDetail((string)_getNextIdEvent(null, null), target.RootItem.ItemID, name, source.ScriptText);
                rule.NewItem = true;
                rule.Description = source.Description;
                rule.DataType = source.DataType;
                _addItem(node, rule);
                return;
            }

            if (target == source.Parent)
            {
                return;
            }

            for (GenericItem folder = target; folder != null; folder = folder.Parent)
            {
                if (folder == source)
                {
                    return;
                }
            }

            if (_nameTaken(target, source.ItemName, source.ItemType == GenericItem.ItemTypes.rule))
            {
                MessageBox.Show(String.Format("ERROR: a {0} named [{1}] already exists", source.TypeName.ToLower(), source.ItemName));
                return;
            }

            target.AddChild(source);
            source.Changed = true;
            sourceNode.Remove();
            node.Nodes.Add(sourceNode);
            _cutNode = null;
            _tree.SelectedNode = sourceNode;
            AdjustNodeView(source);
        }

        /// <summary>
        /// Ctrl+R: takes the removal mark away from the node's rule or folder and selects it again.
        /// </summary>
        private void _restore(TreeNode node)
        {
            if (node == null)
            {
                return;
            }

            GenericItem item = (GenericItem)node.Tag;
            if (item.IsRootType || !item.Removed)
            {
                return;
            }

            item.Removed = false;
            item.Restored = true;
            AdjustNodeView(item);
            if (_itemSelectedEvent != null)
            {
                _itemSelectedEvent(null, node);
            }
        }

        private void _findAndReport(bool forward)
        {
            if (!String.IsNullOrEmpty(_findText) && !_find(forward))
            {
                MessageBox.Show(String.Format("[{0}] was not found", _findText));
            }
        }

        /// <summary>
        /// Selects the next (or previous) rule after the selected node, wrapping around, that
        /// ClientSearchEvent finds the text in; false when none does.
        /// </summary>
        private bool _find(bool forward)
        {
            List<TreeNode> nodes = _allNodes();
            int start = nodes.IndexOf(_tree.SelectedNode);
            if (start < 0)
            {
                start = forward ? -1 : nodes.Count;
            }

            for (int i = 1; i <= nodes.Count; i++)
            {
                TreeNode node = nodes[((start + (forward ? i : -i)) % nodes.Count + nodes.Count) % nodes.Count];
                GenericItem item = (GenericItem)node.Tag;
                if (item.ItemType == GenericItem.ItemTypes.rule && (bool)_clientSearchEvent(_findText, item))
                {
                    _tree.SelectedNode = node;
                    node.EnsureVisible();
                    return true;
                }
            }

            return false;
        }

        private void _raiseText(string command, object data)
        {
            if (_clientTextEvent != null)
            {
                _clientTextEvent(command, data);
            }
        }

        /// <summary>
        /// Runs the custom command of this key on node, as its menu entry would (the sender is a
        /// MenuItem whose menu's Tag is the node), when its condition allows it there.
        /// </summary>
        private bool _runCommand(string key, TreeNode node)
        {
            CustomCommand command = _commands.Find(c => c.Key == key);
            if (command == null || command.Click == null || node == null || _condition(command, (GenericItem)node.Tag) == null)
            {
                return false;
            }

            ContextMenu menu = new ContextMenu();
            menu.Tag = node;
            command.Click(menu.MenuItems.Add(command.CommandText), EventArgs.Empty);
            return true;
        }

        /// <summary>
        /// What the command's condition answers for item (null when the command is not offered on
        /// the item's type).
        /// </summary>
        private object _condition(CustomCommand command, GenericItem item)
        {
            if (command.ItemTypes.Count > 0 && !command.ItemTypes.Contains(item.ItemType))
            {
                return null;
            }

            return command.Condition(command, item);
        }

        /// <summary>
        /// Removed items grey and struck through, new or changed ones blue, saved ones plain; the
        /// pending override requester (CMD_FIND) stays underlined.
        /// </summary>
        private void _showState(TreeNode node, GenericItem item)
        {
            FontStyle style = FontStyle.Regular;
            if (item.Removed || item.OriginalRemoved)
            {
                node.ForeColor = Color.Gray;
                style = FontStyle.Strikeout;
            }
            else
            {
                node.ForeColor = item.Changed || item.DescriptionChanged || item.OverridesChanged ? Color.Blue : _tree.ForeColor;
            }

            CustomCommand find = _commands.Find(c => c.Key == "CMD_FIND");
            if (find != null && find.Condition(find, item) == item)
            {
                style |= FontStyle.Underline;
            }

            node.NodeFont = new Font(_tree.Font, style);
        }

        private TreeNode _addWithState(TreeNode parent, GenericItem item)
        {
            TreeNode node = Add(parent, item.ItemName, item);
            _showState(node, item);
            return node;
        }

        private void _addChildren(TreeNode node, GenericItem folder)
        {
            foreach (GenericItem child in _sorted(folder.ChildFolders.Values))
            {
                _addChildren(_addWithState(node, child), child);
            }

            foreach (GenericItem child in _sorted(folder.ChildItems.Values))
            {
                _addWithState(node, child);
            }
        }

        private static List<GenericItem> _sorted(IEnumerable<GenericItem> items)
        {
            List<GenericItem> list = new List<GenericItem>(items);
            list.Sort((a, b) => String.Compare(a.ItemName, b.ItemName, StringComparison.OrdinalIgnoreCase));
            return list;
        }

        private static bool _nameTaken(GenericItem folder, string name, bool isRule)
        {
            if (isRule)
            {
                return folder.FindChildItemByName(name) != null;
            }

            foreach (GenericItem child in folder.ChildFolders.Values)
            {
                if (String.Equals(child.ItemName, name, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Every node, depth first in tree order.
        /// </summary>
        private List<TreeNode> _allNodes()
        {
            List<TreeNode> nodes = new List<TreeNode>();
            Stack<TreeNode> stack = new Stack<TreeNode>();
            for (int i = _tree.Nodes.Count - 1; i >= 0; i--)
            {
                stack.Push(_tree.Nodes[i]);
            }

            while (stack.Count > 0)
            {
                TreeNode node = stack.Pop();
                nodes.Add(node);
                for (int i = node.Nodes.Count - 1; i >= 0; i--)
                {
                    stack.Push(node.Nodes[i]);
                }
            }

            return nodes;
        }

        /// <summary>
        /// Asks the text to find (Ctrl+F).
        /// </summary>
        private class frmFind : Form
        {
            private Label lblFind;
            private TextBox txtFind;
            private Button btnOK;
            private Button btnCancel;

            public frmFind()
            {
                InitializeComponent();
            }

            public string FindText
            {
                get { return txtFind.Text; }
                set { txtFind.Text = value; }
            }

            private void InitializeComponent()
            {
                this.lblFind = new Label();
                this.txtFind = new TextBox();
                this.btnOK = new Button();
                this.btnCancel = new Button();
                this.SuspendLayout();
                // 
                // lblFind
                // 
                this.lblFind.AutoSize = true;
                this.lblFind.Location = new Point(12, 15);
                this.lblFind.Name = "lblFind";
                this.lblFind.Text = "Find:";
                // 
                // txtFind
                // 
                this.txtFind.Location = new Point(55, 12);
                this.txtFind.Name = "txtFind";
                this.txtFind.Size = new Size(257, 20);
                this.txtFind.TabIndex = 0;
                // 
                // btnOK
                // 
                this.btnOK.DialogResult = DialogResult.OK;
                this.btnOK.Location = new Point(156, 44);
                this.btnOK.Name = "btnOK";
                this.btnOK.Size = new Size(75, 23);
                this.btnOK.TabIndex = 1;
                this.btnOK.Text = "OK";
                // 
                // btnCancel
                // 
                this.btnCancel.DialogResult = DialogResult.Cancel;
                this.btnCancel.Location = new Point(237, 44);
                this.btnCancel.Name = "btnCancel";
                this.btnCancel.Size = new Size(75, 23);
                this.btnCancel.TabIndex = 2;
                this.btnCancel.Text = "Cancel";
                // 
                // frmFind
                // 
                this.AcceptButton = this.btnOK;
                this.CancelButton = this.btnCancel;
                this.ClientSize = new Size(324, 79);
                this.Controls.Add(this.lblFind);
                this.Controls.Add(this.txtFind);
                this.Controls.Add(this.btnOK);
                this.Controls.Add(this.btnCancel);
                this.FormBorderStyle = FormBorderStyle.FixedDialog;
                this.MaximizeBox = false;
                this.MinimizeBox = false;
                this.Name = "frmFind";
                this.ShowInTaskbar = false;
                this.StartPosition = FormStartPosition.CenterParent;
                this.Text = "Find";
                this.ResumeLayout(false);
                this.PerformLayout();
            }
        }
    }
}
