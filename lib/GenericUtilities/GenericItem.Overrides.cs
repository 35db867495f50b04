using System;
using System.Collections.Generic;

namespace GenericUtilities
{
    /// <summary>
    /// Overrides: an item may be allowed to override another. Each side records the other.
    /// </summary>
    public partial class GenericItem
    {
        private Dictionary<string, GenericItem> _itemsThatOverride = new Dictionary<string, GenericItem>();
        private Dictionary<string, GenericItem> _itemsToOverride = new Dictionary<string, GenericItem>();
        private bool _overridesChanged;

        /// <summary>
        /// The items allowed to override this one, by ID.
        /// </summary>
        public Dictionary<string, GenericItem> ItemsThatOverride
        {
            get { return _itemsThatOverride; }
        }

        /// <summary>
        /// The items this one is allowed to override, by ID.
        /// </summary>
        public Dictionary<string, GenericItem> ItemsToOverride
        {
            get { return _itemsToOverride; }
        }

        /// <summary>
        /// True when an override was added or removed on this item since it was loaded or saved.
        /// </summary>
        public bool OverridesChanged
        {
            get { return _overridesChanged; }
        }

        /// <summary>
        /// Records that item may override this one.
        /// </summary>
        public void AddItemThatOverrides(GenericItem item)
        {
            _itemsThatOverride[item.ItemID] = item;
            _overridesChanged = true;
        }

        /// <summary>
        /// Records that this item may override item.
        /// </summary>
        public void AddItemToOverride(GenericItem item)
        {
            _itemsToOverride[item.ItemID] = item;
            _overridesChanged = true;
        }

        /// <summary>
        /// The item of this ID allowed to override this one, or null.
        /// </summary>
        public GenericItem FindItemThatOverrides(string itemId)
        {
            GenericItem item;
            _itemsThatOverride.TryGetValue(itemId, out item);
            return item;
        }

        /// <summary>
        /// Drops the override between this item and item, whichever way it goes, on both sides.
        /// </summary>
        public void RemoveOverride(GenericItem item)
        {
            _itemsThatOverride.Remove(item.ItemID);
            _itemsToOverride.Remove(item.ItemID);
            item._itemsThatOverride.Remove(ItemID);
            item._itemsToOverride.Remove(ItemID);
            _overridesChanged = true;
            item._overridesChanged = true;
        }

        private void _resetOverrides()
        {
            _overridesChanged = false;
        }
    }
}
