using System;
using System.Collections.Generic;

namespace GenericUtilities
{
    /// <summary>
    /// A command the tree offers on a node's context menu and on a key. Condition is asked with
    /// (this command, the node's item) and answers the menu text, or null when the command does not
    /// apply; Click runs it. ItemTypes limits the nodes it is offered on (none given: every node).
    /// </summary>
    public class CustomCommand
    {
        private string _name;
        private string _key;
        private string _commandText;
        private EventHandler _click;
        private EventNotification _condition;
        private List<GenericItem.ItemTypes> _itemTypes;

        public CustomCommand(string name, string key, string commandText, EventHandler click, EventNotification condition, params GenericItem.ItemTypes[] itemTypes)
        {
            _name = name;
            _key = key;
            _commandText = commandText;
            _click = click;
            _condition = condition;
            _itemTypes = new List<GenericItem.ItemTypes>(itemTypes);
        }

        public string Name
        {
            get { return _name; }
        }

        public string Key
        {
            get { return _key; }
        }

        public string CommandText
        {
            get { return _commandText; }
        }

        public EventHandler Click
        {
            get { return _click; }
        }

        public EventNotification Condition
        {
            get { return _condition; }
        }

        public List<GenericItem.ItemTypes> ItemTypes
        {
            get { return _itemTypes; }
        }
    }
}
