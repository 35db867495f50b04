using System;
using System.Windows.Forms;
using GenericUtilities;
using FileUtilities;

namespace CommonControls
{
    /// <summary>
    /// Keeps the rule and the folder in focus of a CustomTree and saves, removes and checks them.
    /// </summary>
    public class TreeNavigationHelper
    {
        private EventNotification _itemSelectedEvent;
        private EventNotification _extraUpdatesForRuleEvent;
        private CustomTree _tree;
        private RulesDB _rulesDB;
        private RuleDetail _itemInFocus;
        private GenericItem _folderInFocus;

        public TreeNavigationHelper()
        {
        }

        public EventNotification ItemSelectedEvent
        {
            get { return _itemSelectedEvent; }
            set { _itemSelectedEvent = value; }
        }

        public EventNotification ExtraUpdatesForRuleEvent
        {
            get { return _extraUpdatesForRuleEvent; }
            set { _extraUpdatesForRuleEvent = value; }
        }

        public CustomTree Tree
        {
            get { return _tree; }
            set { _tree = value; }
        }

        public RulesDB RulesDB
        {
            get { return _rulesDB; }
            set { _rulesDB = value; }
        }

        public RuleDetail ItemInFocus
        {
            get { return _itemInFocus; }
            set { _itemInFocus = value; }
        }

        public GenericItem FolderInFocus
        {
            get { return _folderInFocus; }
            set { _folderInFocus = value; }
        }

        /// <summary>
        /// Saves the rule in focus, else the folder in focus (a new folder, and the new folders
        /// above the item, are inserted first). A removed item, once confirmed and saved, leaves
        /// the tree and its rule set; any other saved item takes its state as the saved one.
        /// </summary>
        public void SaveItem()
        {
            GenericItem item = _itemInFocus != null ? _itemInFocus : _folderInFocus;
            if (item == null || item.IsRootType)
            {
                return;
            }

            if (item.Removed && !CheckItemPersistence(item))
            {
                return;
            }

            if (!_saveNewFolders(item.Parent) || !_save(item))
            {
                frmViewItems dlg = new frmViewItems();
                dlg.Items = _rulesDB.Errors;
                dlg.ShowDialog();
                return;
            }

            TreeNode node = (TreeNode)item.Tag;
            if (item.Removed)
            {
                _itemInFocus = null;
                _folderInFocus = null;
                if (item.ItemType == GenericItem.ItemTypes.rule)
                {
                    item.Database.RemoveItem(item.ItemID);
                }
                else
                {
                    item.Database.RemoveFolder(item.ItemID);
                }

                TreeNode parentNode = node.Parent;
                node.Remove();
                _tree.BaseTree.SelectedNode = parentNode;
                return;
            }

            item.ResetItemProperties();
            _tree.AdjustNodeView(item);
            if (item.ItemType == GenericItem.ItemTypes.rule && _extraUpdatesForRuleEvent != null)
            {
                _extraUpdatesForRuleEvent(null, item);
            }
        }

        /// <summary>
        /// Asks for the removal mark of the rule or folder in focus with CommonControls.frmRemove
        /// (messages are its two lines); on OK marks it removed and selects it again.
        /// </summary>
        public bool RemoveItemWithConfirmation(string itemTypeTitle, string[] messages)
        {
            GenericItem item = _itemInFocus != null ? _itemInFocus : _folderInFocus;
            if (item == null || item.IsRootType)
            {
                return false;
            }

            frmRemove dlg = new frmRemove();
            dlg.RuleName = item.ItemName;
            dlg.Line1 = messages.Length > 0 ? messages[0] : String.Empty;
            dlg.Line2 = messages.Length > 1 ? messages[1] : String.Empty;
            dlg.NameTitle = itemTypeTitle;
            if (dlg.ShowDialog() != DialogResult.OK)
            {
                return false;
            }

            item.Removed = true;
            _tree.AdjustNodeView(item);
            if (_itemSelectedEvent != null)
            {
                _itemSelectedEvent(null, item.Tag);
            }

            return true;
        }

        /// <summary>
        /// Asks whether the removal of the item is to be saved.
        /// </summary>
        public bool CheckItemPersistence(GenericItem item)
        {
            return MessageBox.Show(String.Format("{0} [{1}] is marked as removed.\r\nDo you wish to save its removal?", item.TypeName, item.ItemName),
                                   "Confirming", MessageBoxButtons.YesNo) == DialogResult.Yes;
        }

        private bool _save(GenericItem item)
        {
            if (item.ItemType == GenericItem.ItemTypes.rule)
            {
                return _rulesDB.SaveRule((RuleDetail)item);
            }

            return item.NewItem ? _rulesDB.SaveNewFolder(item) : _rulesDB.SaveFolder(item);
        }

        /// <summary>
        /// Inserts folder and the folders above it that are still new, topmost first.
        /// </summary>
        private bool _saveNewFolders(GenericItem folder)
        {
            if (folder == null || !folder.NewItem)
            {
                return true;
            }

            if (!_saveNewFolders(folder.Parent) || !_rulesDB.SaveNewFolder(folder))
            {
                return false;
            }

            folder.ResetItemProperties();
            _tree.AdjustNodeView(folder);
            return true;
        }
    }
}
