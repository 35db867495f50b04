using System;
using System.Collections.Generic;

namespace GenericUtilities
{
    /// <summary>
    /// An item of a rule set: its root folder, a folder or a rule (FileUtilities.RuleDetail). It
    /// knows its parent, its children, its database and its tree node (Tag), and keeps what it was
    /// when loaded or last saved, so that Changed, DescriptionChanged and Removed tell what a save
    /// has to write.
    /// </summary>
    public partial class GenericItem
    {
        public enum ItemTypes { none, rootFolder, ruleSet, folder, rule };

        private bool _changed;
        private bool _changingState;
        private bool _core;
        private DateTime _created = DateTime.Now;
        private GenericItemDatabase _database;
        private string _dataType = "R";
        private string _dbParameters = String.Empty;
        private string _description = String.Empty;
        private string _originalDescription = String.Empty;
        private string _displayName = String.Empty;
        private bool _enabled = true;
        private string _itemFullPath = String.Empty;
        private string _itemID = String.Empty;
        private string _itemName = String.Empty;
        private string _itemPath = String.Empty;
        private ItemTypes _itemType = ItemTypes.none;
        private bool _itemWasPersisted;
        private DateTime _modified = DateTime.Now;
        private bool _newItem;
        private string _notes = String.Empty;
        private string _objectTypeName = String.Empty;
        private bool _originalRemoved;
        private string _parentID = String.Empty;
        private GenericItem _parent;
        private bool _protected;
        private bool _removed;
        private bool _replaceable;
        private bool _restored;
        private string _rootID = String.Empty;
        private string _scriptText = String.Empty;
        private string _originalScriptText = String.Empty;
        private object _tag;
        private int _version = 1;
        private Dictionary<string, GenericItem> _childItems = new Dictionary<string, GenericItem>();
        private Dictionary<string, GenericItem> _childFolders = new Dictionary<string, GenericItem>();

        public GenericItem()
        {
        }

        /// <summary>
        /// True when the item is new or was moved, or its script differs from the saved one. A
        /// folder's changed overrides count too, since Save All writes the folders that changed. A
        /// rule is also changed when one of its test cases changed.
        /// </summary>
        public virtual bool Changed
        {
            get { return _changed || _newItem || _scriptText != _originalScriptText || (_overridesChanged && _itemType != ItemTypes.rule); }
            set { _changed = value; }
        }

        public bool ChangingState
        {
            get { return _changingState; }
            set { _changingState = value; }
        }

        public bool Core
        {
            get { return _core; }
            set { _core = value; }
        }

        public DateTime Created
        {
            get { return _created; }
            set { _created = value; }
        }

        public GenericItemDatabase Database
        {
            get { return _database; }
            set { _database = value; }
        }

        /// <summary>
        /// "R" for the rule language's items, the only kind the designer debugs.
        /// </summary>
        public string DataType
        {
            get { return _dataType; }
            set { _dataType = value; }
        }

        public string DbParameters
        {
            get { return _dbParameters; }
            set { _dbParameters = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value ?? String.Empty; }
        }

        public bool DescriptionChanged
        {
            get { return _description != _originalDescription; }
        }

        public string DisplayName
        {
            get { return _displayName; }
            set { _displayName = value; }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        public bool IsRootType
        {
            get { return _itemType == ItemTypes.rootFolder || _itemType == ItemTypes.ruleSet; }
        }

        public string ItemFullPath
        {
            get { return _itemFullPath; }
            set { _itemFullPath = value; }
        }

        public string ItemID
        {
            get { return _itemID; }
            set { _itemID = value; }
        }

        public string ItemName
        {
            get { return _itemName; }
            set { _itemName = value; }
        }

        public string ItemPath
        {
            get { return _itemPath; }
            set { _itemPath = value; }
        }

        public ItemTypes ItemType
        {
            get { return _itemType; }
            set { _itemType = value; }
        }

        public bool ItemWasPersisted
        {
            get { return _itemWasPersisted; }
            set { _itemWasPersisted = value; }
        }

        public DateTime Modified
        {
            get { return _modified; }
            set { _modified = value; }
        }

        public bool NewItem
        {
            get { return _newItem; }
            set { _newItem = value; }
        }

        public string Notes
        {
            get { return _notes; }
            set { _notes = value; }
        }

        public string ObjectTypeName
        {
            get { return _objectTypeName; }
            set { _objectTypeName = value; }
        }

        /// <summary>
        /// The removal mark the item had when it was loaded.
        /// </summary>
        public bool OriginalRemoved
        {
            get { return _originalRemoved; }
            set { _originalRemoved = value; }
        }

        public string ParentID
        {
            get { return _parentID; }
            set { _parentID = value; }
        }

        public GenericItem Parent
        {
            get { return _parent; }
            set { _parent = value; }
        }

        public bool Protected
        {
            get { return _protected; }
            set { _protected = value; }
        }

        public bool Removed
        {
            get { return _removed; }
            set { _removed = value; }
        }

        public bool Replaceable
        {
            get { return _replaceable; }
            set { _replaceable = value; }
        }

        public bool Restored
        {
            get { return _restored; }
            set { _restored = value; }
        }

        public string RootID
        {
            get { return _rootID; }
            set { _rootID = value; }
        }

        /// <summary>
        /// The root folder of the item's rule set.
        /// </summary>
        public GenericItem RootItem
        {
            get
            {
                GenericItem item = this;
                while (!item.IsRootType && item._parent != null)
                {
                    item = item._parent;
                }

                return item;
            }
        }

        public string ScriptText
        {
            get { return _scriptText; }
            set { _scriptText = value ?? String.Empty; }
        }

        /// <summary>
        /// The script as loaded or last saved.
        /// </summary>
        public string OriginalScriptText
        {
            get { return _originalScriptText; }
            set { _originalScriptText = value ?? String.Empty; }
        }

        /// <summary>
        /// The item's tree node.
        /// </summary>
        public object Tag
        {
            get { return _tag; }
            set { _tag = value; }
        }

        public string TypeName
        {
            get
            {
                switch (_itemType)
                {
                    case ItemTypes.rule:
                        return "Rule";
                    case ItemTypes.folder:
                        return "Folder";
                    case ItemTypes.rootFolder:
                    case ItemTypes.ruleSet:
                        return "Rule Set";
                }

                return "Item";
            }
        }

        public int Version
        {
            get { return _version; }
            set { _version = value; }
        }

        /// <summary>
        /// The rules directly under this folder, by ID.
        /// </summary>
        public Dictionary<string, GenericItem> ChildItems
        {
            get { return _childItems; }
        }

        /// <summary>
        /// The folders directly under this folder, by ID.
        /// </summary>
        public Dictionary<string, GenericItem> ChildFolders
        {
            get { return _childFolders; }
        }

        /// <summary>
        /// Puts child under this folder: a rule among ChildItems, a folder among ChildFolders.
        /// </summary>
        public void AddChild(GenericItem child)
        {
            if (child._parent != null)
            {
                child._parent.RemoveChild(child);
            }

            if (child.ItemType == ItemTypes.rule)
            {
                _childItems[child.ItemID] = child;
            }
            else
            {
                _childFolders[child.ItemID] = child;
            }

            child._parent = this;
            child._parentID = _itemID;
            child._database = child._database ?? _database;
        }

        public void RemoveChild(GenericItem child)
        {
            _childItems.Remove(child.ItemID);
            _childFolders.Remove(child.ItemID);
            child._parent = null;
        }

        /// <summary>
        /// The rule directly under this folder with this name (case-insensitive), or null.
        /// </summary>
        public GenericItem FindChildItemByName(string name)
        {
            foreach (GenericItem item in _childItems.Values)
            {
                if (String.Equals(item.ItemName, name, StringComparison.OrdinalIgnoreCase))
                {
                    return item;
                }
            }

            return null;
        }

        /// <summary>
        /// Takes the current state as the saved one: nothing changed, nothing new, the removal mark
        /// as it stands.
        /// </summary>
        public virtual void ResetItemProperties(string what = null)
        {
            _changed = false;
            _newItem = false;
            _restored = false;
            _itemWasPersisted = true;
            _originalScriptText = _scriptText;
            _originalDescription = _description;
            _originalRemoved = _removed;
            _resetOverrides();
        }
    }
}
