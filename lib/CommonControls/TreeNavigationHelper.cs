using System;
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

        public void SaveItem()
        {
            throw new NotImplementedException();
        }

        public bool RemoveItemWithConfirmation(string itemTypeTitle, string[] messages)
        {
            throw new NotImplementedException();
        }

        public bool CheckItemPersistence(GenericItem item)
        {
            throw new NotImplementedException();
        }
    }
}
