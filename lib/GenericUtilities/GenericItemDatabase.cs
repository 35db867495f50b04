using System;
using System.Collections.Generic;

namespace GenericUtilities
{
    /// <summary>
    /// One rule set as loaded: its root folder, every folder and every rule by ID, and the rule
    /// set's own settings.
    /// </summary>
    public class GenericItemDatabase
    {
        public class RuleSetDetails
        {
            private string _id = String.Empty;
            private string _name = String.Empty;
            private string _description = String.Empty;
            private bool _protected;

            public string ID
            {
                get { return _id; }
                set { _id = value; }
            }

            public string Name
            {
                get { return _name; }
                set { _name = value; }
            }

            public string Description
            {
                get { return _description; }
                set { _description = value; }
            }

            public bool Protected
            {
                get { return _protected; }
                set { _protected = value; }
            }
        }

        private RuleSetDetails _ruleSetInfo = new RuleSetDetails();
        private GenericItem _rootItem;
        private Dictionary<string, GenericItem> _items = new Dictionary<string, GenericItem>();
        private Dictionary<string, GenericItem> _folders = new Dictionary<string, GenericItem>();

        public GenericItemDatabase(GenericItem rootItem)
        {
            _rootItem = rootItem;
            _rootItem.Database = this;
        }

        public RuleSetDetails RuleSetInfo
        {
            get { return _ruleSetInfo; }
        }

        public GenericItem RootItem
        {
            get { return _rootItem; }
        }

        /// <summary>
        /// Every rule of the rule set, by ID.
        /// </summary>
        public Dictionary<string, GenericItem> Items
        {
            get { return _items; }
        }

        /// <summary>
        /// Every folder of the rule set but the root, by ID.
        /// </summary>
        public Dictionary<string, GenericItem> Folders
        {
            get { return _folders; }
        }

        public void AddItem(string itemId, GenericItem item, bool isFolder)
        {
            item.Database = this;
            if (isFolder)
            {
                _folders[itemId] = item;
            }
            else
            {
                _items[itemId] = item;
            }
        }

        /// <summary>
        /// Drops the rule from the rule set and from its folder.
        /// </summary>
        public void RemoveItem(string itemId)
        {
            _removeFrom(_items, itemId);
        }

        /// <summary>
        /// Drops the folder, with every folder and rule under it, from the rule set, and the folder
        /// from its parent.
        /// </summary>
        public void RemoveFolder(string itemId)
        {
            GenericItem folder;
            if (_folders.TryGetValue(itemId, out folder))
            {
                _dropContents(folder);
                _removeFrom(_folders, itemId);
            }
        }

        private void _dropContents(GenericItem folder)
        {
            foreach (GenericItem child in folder.ChildItems.Values)
            {
                _items.Remove(child.ItemID);
            }

            foreach (GenericItem child in folder.ChildFolders.Values)
            {
                _dropContents(child);
                _folders.Remove(child.ItemID);
            }
        }

        private void _removeFrom(Dictionary<string, GenericItem> list, string itemId)
        {
            GenericItem item;
            if (list.TryGetValue(itemId, out item))
            {
                list.Remove(itemId);
                if (item.Parent != null)
                {
                    item.Parent.RemoveChild(item);
                }
            }
        }

        /// <summary>
        /// Sets ItemPath (the parent's full path) and ItemFullPath ("root\folder\name") of every
        /// folder and rule from where it stands now.
        /// </summary>
        public void RefreshFolderPaths()
        {
            _rootItem.ItemPath = String.Empty;
            _rootItem.ItemFullPath = _rootItem.ItemName;
            _refreshPaths(_rootItem);
        }

        private void _refreshPaths(GenericItem folder)
        {
            foreach (GenericItem child in folder.ChildItems.Values)
            {
                child.ItemPath = folder.ItemFullPath;
                child.ItemFullPath = folder.ItemFullPath + "\\" + child.ItemName;
            }

            foreach (GenericItem child in folder.ChildFolders.Values)
            {
                child.ItemPath = folder.ItemFullPath;
                child.ItemFullPath = folder.ItemFullPath + "\\" + child.ItemName;
                _refreshPaths(child);
            }
        }
    }
}
