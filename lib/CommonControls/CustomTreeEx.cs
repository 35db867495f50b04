using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GenericUtilities;

namespace CommonControls
{
    /// <summary>
    /// The maintenance tree: the rule sets with their editable properties, or (AllowSelection) the
    /// removed rules and folders with check boxes.
    /// </summary>
    public class CustomTreeEx : UserControl
    {
        private bool _allowSelection;
        private bool _readOnly;
        private EventNotification _itemSelectionChangedEvent;
        private EventNotification _valueChangeEvent;

        public CustomTreeEx()
        {
        }

        public bool AllowSelection
        {
            get { return _allowSelection; }
            set { _allowSelection = value; }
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

        public void LoadItems(Dictionary<string, GenericItemDatabase> databases)
        {
            throw new NotImplementedException();
        }
    }
}
