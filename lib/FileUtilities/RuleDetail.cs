using System;
using GenericUtilities;

namespace FileUtilities
{
    /// <summary>
    /// A rule: a GenericItem with a script, the place of the editor's cursor, and its test cases
    /// (RuleDetail.TestCases.cs).
    /// </summary>
    public partial class RuleDetail : GenericItem
    {
        private int _editorCursorPosition;

        public RuleDetail(string itemId, string rootId, string name, string scriptText)
        {
            ItemID = itemId;
            RootID = rootId;
            ItemName = name;
            ItemType = ItemTypes.rule;
            ScriptText = scriptText;
            OriginalScriptText = scriptText;
        }

        public int EditorCursorPosition
        {
            get { return _editorCursorPosition; }
            set { _editorCursorPosition = value; }
        }
    }
}
