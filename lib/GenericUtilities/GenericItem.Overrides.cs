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

        public bool OverridesChanged
        {
            get { return _overridesChanged; }
        }

        public void AddItemThatOverrides(GenericItem item)
        {
            throw new NotImplementedException();
        }

        public void AddItemToOverride(GenericItem item)
        {
            throw new NotImplementedException();
        }

        public GenericItem FindItemThatOverrides(string itemId)
        {
            throw new NotImplementedException();
        }

        private void _resetOverrides()
        {
            _overridesChanged = false;
        }
    }
}
