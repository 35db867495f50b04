/*
 * Tests the rule tree and its navigator against the live test database. Each tree test calls
 * _open, which creates a rule set of its own with NewRuleSet and loads only that set with Load. It
 * then wires the tree's and the navigator's events to lists the assertions read, and loads the
 * nodes. Dispose drops the set again, so every test starts from fresh rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using GenericUtilities;
using FileUtilities;
using CommonControls;

namespace RulesStudio.Tests
{
    /// <summary>
    /// The rule tree: the tree and the navigator joined to RulesDB as frmRuleStudio joins
    /// them, on a rule set of the test's own (folders F1, F2; rules r1.. in F1).
    /// </summary>
    public class TreeTests : IDisposable
    {
        /// <summary>
        /// Set by _open, or by the system status test; Dispose drops its RuleSetName only when this
        /// is non-null.
        /// </summary>
        private RulesDB _rules;
        private CustomTree _tree = new CustomTree();
        private TreeNavigationHelper _navigator = new TreeNavigationHelper();
        /// <summary>
        /// Every value handed to the shared selection handler, by the tree or the navigator, in
        /// order; tests check the last entry.
        /// </summary>
        private List<object> _selected = new List<object>();
        /// <summary>
        /// The cmd strings the tree sends through ClientTextEvent, such as "save_item" for Ctrl+S.
        /// </summary>
        private List<string> _texts = new List<string>();

        /// <summary>
        /// Adds a rule set (root, F1, F2, a rule in F1 for each script) for admin; returns its name.
        /// </summary>
        public static string NewRuleSet(RulesDB rules, params string[] scripts)
        {
            // The ids are built in SQL from this uppercase GUID: the root folder reuses it, and F1
            // and F2 append their names, so F1's id is id || 'F1'. The set name keeps its first
            // eight characters.
            string id = Guid.NewGuid().ToString().ToUpper();
            string name = "set_" + id.Substring(0, 8);
            rules.DB.Execute("INSERT INTO rule_sets (id, name) VALUES (@id, @n); INSERT INTO user_rule_sets VALUES ('admin', @id); " +
                             "INSERT INTO folders (id, rule_set_id, parent_id, name) VALUES (@id, @id, NULL, @n), (@id || 'F1', @id, @id, 'F1'), (@id || 'F2', @id, @id, 'F2')",
                             "@id", id, "@n", name);
            // Script i becomes rule r(i+1), with id set id + name, in F1; scripts {"x", "y"} give
            // r1 and r2.
            for (int i = 0; i < scripts.Length; i++)
            {
                rules.DB.Execute("INSERT INTO rules (id, rule_set_id, folder_id, name, script) VALUES (@id || @n, @id, @id || 'F1', @n, @s)",
                                 "@id", id, "@n", "r" + (i + 1), "@s", scripts[i]);
            }

            return name;
        }

        /// <summary>
        /// Connects as admin and loads only this rule set.
        /// </summary>
        public static RulesDB Load(string ruleSetName)
        {
            // Connect loads every rule set; setting RuleSetName and refreshing again narrows the
            // load to this one set, which Find and Db rely on by taking the first database.
            RulesDB rules = TestDatabase.Connect();
            rules.RuleSetName = ruleSetName;
            Assert.True(rules.RefreshDatabases(false, false));
            return rules;
        }

        public void Dispose()
        {
            _tree.Dispose();
            if (_rules != null)
            {
                Drop(_rules, _rules.RuleSetName);
            }
        }

        /// <summary>
        /// Deletes the test's rule set with what it holds, so that no other test loads its removed
        /// items.
        /// </summary>
        public static void Drop(RulesDB rules, string ruleSetName)
        {
            // After the set row goes, the second statement deletes overrides whose requester and
            // target ids both match no remaining rule or folder.
            rules.DB.Execute("DELETE FROM rule_sets WHERE name = @n; DELETE FROM overrides o WHERE NOT EXISTS (SELECT 1 FROM rules WHERE id IN (o.requester_id, o.target_id)) " +
                             "AND NOT EXISTS (SELECT 1 FROM folders WHERE id IN (o.requester_id, o.target_id))", "@n", ruleSetName);
        }

        private void _open(params string[] scripts)
        {
            // The connection that creates the set is not the one kept in _rules; only the second
            // has just this set loaded.
            _rules = Load(NewRuleSet(TestDatabase.Connect(), scripts));
            // Tree and navigator share this handler, so a selection from either updates the focus.
            // ItemInFocus is null for folders, and FolderInFocus is set only for folders.
            EventNotification selected = (cmd, data) =>
            {
                _selected.Add(data);
                GenericItem item = (GenericItem)((TreeNode)data).Tag;
                _navigator.ItemInFocus = item as RuleDetail;
                _navigator.FolderInFocus = item.ItemType == GenericItem.ItemTypes.folder ? item : null;
                return true;
            };
            _tree.ItemSelectedEvent = selected;
            _tree.ClientTextEvent = (cmd, data) => { _texts.Add((string)cmd); return true; };
            // New ids take the same uppercase GUID form as the ids in NewRuleSet.
            _tree.GetNextIdEvent = (cmd, data) => Guid.NewGuid().ToString().ToUpper();
            // The search matches any rule whose script contains the text, ignoring case, so
            // "total" finds both "total = 1;" and "TOTAL = 3;".
            _tree.ClientSearchEvent = (cmd, data) => ((RuleDetail)data).ScriptText.IndexOf((string)cmd, StringComparison.OrdinalIgnoreCase) != -1;
            _navigator.ItemSelectedEvent = selected;
            _navigator.Tree = _tree;
            _navigator.RulesDB = _rules;
            // Gives the tree its window handle before the nodes are loaded and selected.
            _tree.CreateControl();
            _tree.LoadItems(_rules.Databases);
        }

        /// <summary>
        /// The loaded rule or folder of this name.
        /// </summary>
        public static GenericItem Find(RulesDB rules, string name)
        {
            // Rules and folders are searched together, and the first one with this name is
            // returned, or null when there is none.
            GenericItemDatabase db = new List<GenericItemDatabase>(rules.Databases.Values)[0];
            List<GenericItem> items = new List<GenericItem>(db.Items.Values);
            items.AddRange(db.Folders.Values);
            return items.Find(i => i.ItemName == name);
        }

        private GenericItemDatabase Db
        {
            get { return new List<GenericItemDatabase>(_rules.Databases.Values)[0]; }
        }

        private TreeNode _node(string name)
        {
            // An item's Tag holds its node, and the node's Tag holds the item; an unknown name
            // ends in a NullReferenceException.
            return (TreeNode)Find(_rules, name).Tag;
        }

        private GenericItem _item(string name)
        {
            return (GenericItem)_node(name).Tag;
        }

        private object _call(string method, params object[] args)
        {
            // Calls a private method of the tree by name; an exception it throws arrives wrapped
            // in a TargetInvocationException.
            return typeof(CustomTree).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(_tree, args);
        }

        private void _key(Keys keys)
        {
            _tree.ProcessKey(keys);
        }

        /// <summary>
        /// Counts log rows of this type whose text contains the id anywhere.
        /// </summary>
        private static int _logged(RulesDB rules, string eventType, string itemId)
        {
            return rules.DB.Query("SELECT 1 FROM event_log WHERE event_type = @t AND event_text LIKE @id", "@t", eventType, "@id", "%" + itemId + "%").Rows.Count;
        }

        [Fact]
        public void SelectingNodeRaisesItemSelectedWithTheNode()
        {
            _open("x");
            Assert.Equal(1, _tree.BaseTree.Nodes.Count);
            Assert.Equal(new[] { "F1", "F2" }, new[] { _tree.BaseTree.Nodes[0].Nodes[0].Text, _tree.BaseTree.Nodes[0].Nodes[1].Text });

            // Setting SelectedNode raises the tree's selection event, which reaches the shared
            // handler.
            _tree.BaseTree.SelectedNode = _node("r1");

            Assert.Same(_node("r1"), _selected[_selected.Count - 1]);
            Assert.Same(_item("r1"), _navigator.ItemInFocus);
        }

        [Fact]
        public void NewFolderWithNewRuleIsSavedAndThereAfterReload()
        {
            _open();
            GenericItem folder = new GenericItem();
            folder.ItemID = (string)_tree.GetNextIdEvent(null, null);
            folder.ItemName = "NewF";
            folder.ItemType = GenericItem.ItemTypes.folder;
            folder.NewItem = true;
            // Calls the tree's private _addItem to put the folder under F2.
            _call("_addItem", _node("F2"), folder);
            RuleDetail rule = new RuleDetail(Guid.NewGuid().ToString().ToUpper(), folder.RootItem.ItemID, "nr", "rule 'nr'\r\nwhen\r\nthen\r\n");
            rule.NewItem = true;
            folder.AddChild(rule);
            // The rule is attached to the folder and also registered in the database's item list,
            // the way the tree expects.
            folder.Database.AddItem(rule.ItemID, rule, false);
            _tree.BaseTree.SelectedNode = _tree.Add(_node("NewF"), "nr", rule);
            _tree.AdjustNodeView(rule);
            // Blue marks an unsaved node.
            Assert.Equal(Color.Blue, _node("nr").ForeColor);

            _navigator.SaveItem();

            Assert.False(folder.NewItem || rule.Changed);
            Assert.NotEqual(Color.Blue, _node("nr").ForeColor);
            // Loading again through a separate connection reads the saved rows, not the objects in
            // memory.
            GenericItem reloaded = Find(Load(Db.RootItem.ItemName), "nr");
            Assert.Equal("NewF", reloaded.Parent.ItemName);
            Assert.Equal("F2", reloaded.Parent.Parent.ItemName);
            Assert.Equal(rule.ScriptText, reloaded.ScriptText);
            // The folder and the rule are each logged exactly once.
            Assert.Equal(1, _logged(_rules, "FOLDER_CREATED", folder.ItemID));
            Assert.Equal(1, _logged(_rules, "RULE_CREATED", rule.ItemID));
        }

        [Fact]
        public void ChangedScriptSavedWithCtrlSRaisesVersion()
        {
            _open("a = 1;");
            RuleDetail rule = (RuleDetail)_item("r1");
            _tree.BaseTree.SelectedNode = _node("r1");
            GenericItem adjusted = null;
            _tree.AdjustItemEvent = (cmd, data) => { adjusted = (GenericItem)data; return true; };
            rule.ScriptText = "a = 2;";
            _tree.AdjustNodeView(rule);
            Assert.Same(rule, adjusted);
            Assert.Equal(Color.Blue, _node("r1").ForeColor);

            // These keys only report "save_item" and "save_all_items" to the client; SaveItem does
            // the actual save.
            _key(Keys.Control | Keys.S);
            _key(Keys.Control | Keys.Shift | Keys.S);
            Assert.Equal(new[] { "save_item", "save_all_items" }, _texts);
            _navigator.SaveItem();

            // One save of the changed script brings the version to 2.
            Assert.Equal(2, rule.Version);
            Assert.False(rule.Changed);
            // Saving again without a change keeps version 2, yet logs RULE_SAVED a second time,
            // hence the count of 2.
            _navigator.SaveItem();
            Assert.Equal(2, rule.Version);
            DataRow row = _rules.DB.Query("SELECT script, version FROM rules WHERE id = @id", "@id", rule.ItemID).Rows[0];
            Assert.Equal("a = 2;", row["script"]);
            Assert.Equal(2, row["version"]);
            Assert.Equal(2, _logged(_rules, "RULE_SAVED", rule.ItemID));
        }

        [Fact]
        public void RemovedRuleIsRestoredByCtrlRAndRemovedFolderTakesItsRules()
        {
            _open("x", "y");
            GenericItem rule = _item("r1");
            _tree.BaseTree.SelectedNode = _node("r1");
            rule.Removed = true;
            _tree.AdjustNodeView(rule);
            // A removed item is shown struck out.
            Assert.True(_node("r1").NodeFont.Strikeout);

            // Ctrl+R clears Removed, takes the strikeout away and raises the selection again.
            _key(Keys.Control | Keys.R);
            Assert.False(rule.Removed);
            Assert.False(_node("r1").NodeFont.Strikeout);
            Assert.Same(_node("r1"), _selected[_selected.Count - 1]);

            GenericItem folder = _item("F1");
            folder.Removed = true;
            Assert.True(_rules.SaveFolder(folder));
            // Once removed from the database in memory, the folder takes both of its rules with
            // it, while in the table both rules remain, flagged removed.
            Db.RemoveFolder(folder.ItemID);
            Assert.Equal(0, Db.Items.Count);
            Assert.Equal(2, _rules.DB.Query("SELECT 1 FROM rules WHERE folder_id = @id AND removed", "@id", folder.ItemID).Rows.Count);
            Assert.Equal(1, _logged(_rules, "FOLDER_REMOVED", folder.ItemID));
            // Item properties are reset before Removed is cleared and the folder is saved again,
            // which logs FOLDER_RESTORED.
            folder.ResetItemProperties();
            folder.Removed = false;
            Assert.True(_rules.SaveFolder(folder));
            Assert.Equal(1, _logged(_rules, "FOLDER_RESTORED", folder.ItemID));
        }

        [Fact]
        public void CutRuleMovesAndCopiedRuleIsANewRule()
        {
            _open("x");
            GenericItem rule = _item("r1");
            _tree.BaseTree.SelectedNode = _node("r1");
            // Ctrl+X only marks the node as cut; Ctrl+V on F2 moves it, clears CutNode and marks
            // the rule changed.
            _key(Keys.Control | Keys.X);
            Assert.Same(_node("r1"), _tree.CutNode);
            _tree.BaseTree.SelectedNode = _node("F2");
            _key(Keys.Control | Keys.V);

            Assert.Null(_tree.CutNode);
            Assert.Same(_node("F2"), _node("r1").Parent);
            Assert.True(rule.Changed);
            _navigator.SaveItem();
            // ItemFullPath shows the new folder only after the folder paths are refreshed; parts
            // are joined with backslashes.
            Db.RefreshFolderPaths();
            Assert.EndsWith("\\F2\\r1", rule.ItemFullPath);
            Assert.Equal("F2", Find(Load(Db.RootItem.ItemName), "r1").Parent.ItemName);

            _key(Keys.Control | Keys.C);
            _key(Keys.Control | Keys.V);
            // Because r1 is already in the folder, the pasted copy is named r1_2; it is a new item
            // with its own id.
            GenericItem copy = _item("r1_2");
            Assert.NotEqual(rule.ItemID, copy.ItemID);
            Assert.Equal(rule.ScriptText, copy.ScriptText);
            Assert.True(copy.NewItem);
            Assert.Same(_node("F2"), _node("r1_2").Parent);

            _tree.BaseTree.SelectedNode = _node("F1");
            _key(Keys.Control | Keys.X);
            _tree.BaseTree.SelectedNode = _node("F1");
            _key(Keys.Control | Keys.V);
            // Pasting a folder onto itself is refused, and the cut mark stays.
            Assert.NotNull(_tree.CutNode);
        }

        [Fact]
        public void FindSelectsMatchingRulesWrappingAround()
        {
            _open("total = 1;", "other = 2;", "TOTAL = 3;");
            // The search text is set directly, with no find dialog.
            typeof(CustomTree).GetField("_findText", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(_tree, "total");

            // F3 moves forward through r1 and r3, wrapping from r3 back to r1; Shift+F3 moves
            // backward from r1 to r3.
            _key(Keys.F3);
            Assert.Same(_node("r1"), _tree.BaseTree.SelectedNode);
            _key(Keys.F3);
            Assert.Same(_node("r3"), _tree.BaseTree.SelectedNode);
            _key(Keys.F3);
            Assert.Same(_node("r1"), _tree.BaseTree.SelectedNode);
            _key(Keys.Shift | Keys.F3);
            Assert.Same(_node("r3"), _tree.BaseTree.SelectedNode);

            typeof(CustomTree).GetField("_findText", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(_tree, "nowhere");
            // With no match, _find returns false, and neither Escape nor F3 moves the selection
            // from r3.
            Assert.False((bool)_call("_find", true));
            _key(Keys.Escape);
            _key(Keys.F3);
            Assert.Same(_node("r3"), _tree.BaseTree.SelectedNode);
        }

        [Fact]
        public void SystemStatusRecordsTheChange()
        {
            // This test needs only the connection, not a rule set of its own.
            _rules = TestDatabase.Connect();
            _rules.UpdateSystemStatus("CHANGED_RULES");
            DateTime first = (DateTime)_rules.DB.Query("SELECT modified FROM system_status WHERE status = 'CHANGED_RULES'").Rows[0][0];
            _rules.UpdateSystemStatus("CHANGED_RULES");

            Assert.Equal(0, _rules.Errors.Count);
            // A second update must leave a strictly later modified time.
            Assert.True((DateTime)_rules.DB.Query("SELECT modified FROM system_status WHERE status = 'CHANGED_RULES'").Rows[0][0] > first);
        }
    }
}
