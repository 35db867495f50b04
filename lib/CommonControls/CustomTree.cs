using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GenericUtilities;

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

        public void AdjustNodeView(GenericItem item)
        {
            throw new NotImplementedException();
        }

        public void Clear(object arg)
        {
            throw new NotImplementedException();
        }

        public void LoadItems(Dictionary<string, GenericItemDatabase> databases)
        {
            throw new NotImplementedException();
        }

        public void ResetItems()
        {
            throw new NotImplementedException();
        }

        public TreeNode Add(TreeNode parent, string text, GenericItem item)
        {
            throw new NotImplementedException();
        }
    }
}
