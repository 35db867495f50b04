/*
 * Tests the override commands on the main window's rule tree: requesting an override, allowing it
 * on another item, cancelling, and viewing or removing the link in frmViewEditOverrides. xUnit
 * creates a new instance for each test. The constructor therefore builds a fresh frmRuleStudio and
 * a rule set from TreeTests.NewRuleSet and loads it into the tree, and Dispose drops the rule set
 * again. The private tree members _runCommand, _condition and _commands are reached by reflection,
 * so commands run as the menu and keys run them. Results are checked on the items and on their
 * nodes' font and color.
 */
using System;
using System.Collections.Generic;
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
    /// Overrides: the tree commands frmRuleStudio registers, run as the context menu
    /// and the keys run them, on a rule set of the test's own (F1 with rules r1, r2; F2).
    /// </summary>
    public class OverrideTests : IDisposable
    {
        /// <summary>
        /// Created with the instance, so each test has its own window.
        /// </summary>
        private frmRuleStudio _studio = new frmRuleStudio();
        private CustomTree _tree;
        private RulesDB _rules;
        private string _ruleSet;

        public OverrideTests()
        {
            _ruleSet = TreeTests.NewRuleSet(TestDatabase.Connect(), "a = 1;", "b = 2;");
            _rules = TreeTests.Load(_ruleSet);
            _studio.RulesDB.CurrentUser = _rules.CurrentUser;
            _tree = TestDatabase.Field<CustomTree>(_studio, "tvRules");
            // Creates the control's handle before items are loaded, since the window is not shown
            // in these tests.
            _tree.CreateControl();
            _tree.LoadItems(_rules.Databases);
        }

        public void Dispose()
        {
            _studio.Dispose();
            // Deletes the test's rule set after the window is disposed.
            TreeTests.Drop(_rules, _ruleSet);
        }

        private GenericItem _item(string name)
        {
            return TreeTests.Find(_rules, name);
        }

        private bool _run(string key, GenericItem item)
        {
            // Invokes the private dispatcher with the command key and the item's tree node
            // (item.Tag) and returns its bool. Reflection wraps any exception it throws in
            // TargetInvocationException.
            return (bool)typeof(CustomTree).GetMethod("_runCommand", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(_tree, new object[] { key, item.Tag });
        }

        /// <summary>
        /// The context menu's text for the command of this key on item, or null (not offered).
        /// </summary>
        private string _menuText(string key, GenericItem item)
        {
            // Find gives null when no command has this key, and that null is passed on to
            // _condition.
            CustomCommand command = TestDatabase.Field<List<CustomCommand>>(_tree, "_commands").Find(c => c.Key == key);
            return (string)typeof(CustomTree).GetMethod("_condition", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(_tree, new object[] { command, item });
        }

        private void _key(GenericItem folder, Keys keys)
        {
            // The selected node decides which item the key acts on, so it is set first.
            _tree.BaseTree.SelectedNode = (TreeNode)folder.Tag;
            _tree.ProcessKey(keys);
        }

        private static bool _underlined(GenericItem item)
        {
            // A pending override request shows as an underlined node font.
            return ((TreeNode)item.Tag).NodeFont.Underline;
        }

        [Fact]
        public void RequestAllowAndCancel()
        {
            GenericItem a = _item("r1"), b = _item("r2"), f = _item("F1");
            // r1 requests an override. Allowing on the requester itself is refused.
            Assert.True(_run("ALT_R", a));
            Assert.True(_underlined(a));
            Assert.False(_run("ALT_A", a));

            // A new request from F1 takes the place of r1's, so r1 loses its underline.
            _key(f, Keys.Alt | Keys.R);
            Assert.True(_underlined(f));
            Assert.False(_underlined(a));
            Assert.True(_run("ALT_A", b));

            // The allowed link is recorded on both sides. It marks both items changed, turns the
            // target's node blue and enables Save.
            Assert.Same(f, b.FindItemThatOverrides(f.ItemID));
            Assert.Same(b, f.ItemsToOverride[b.ItemID]);
            Assert.True(b.OverridesChanged && f.Changed);
            Assert.Equal(Color.Blue, ((TreeNode)b.Tag).ForeColor);
            Assert.True(TestDatabase.Field<ToolStripItem>(_studio, "btnSaveItem").Enabled);
            // After the allow no request is pending, so allowing on r1 fails.
            Assert.False(_run("ALT_A", a));

            _key(f, Keys.Alt | Keys.R);
            // b is already overridden by F1, so allowing F1's new request on it fails.
            Assert.False(_run("ALT_A", b));
            // Escape drops the pending request, taking its underline with it, and nothing can be
            // allowed afterwards.
            _key(f, Keys.Escape);
            Assert.False(_underlined(f));
            Assert.False(_run("ALT_A", a));
        }

        [Fact]
        public void OverridesMenuRequestsAndAllowsOnTheItemInFocus()
        {
            GenericItem a = _item("r1"), b = _item("r2");
            _tree.BaseTree.SelectedNode = (TreeNode)b.Tag;
            // The toolbar buttons act on the selected node: b requests and a allows, so b ends up
            // overriding a.
            TestDatabase.Field<ToolStripItem>(_studio, "btnRequestToOverride").PerformClick();
            _tree.BaseTree.SelectedNode = (TreeNode)a.Tag;
            TestDatabase.Field<ToolStripItem>(_studio, "btnAllowOverride").PerformClick();

            Assert.Same(b, a.FindItemThatOverrides(b.ItemID));
            Assert.Same(a, b.ItemsToOverride[a.ItemID]);
            Assert.True(TestDatabase.Field<ToolStripItem>(_studio, "btnSaveItem").Enabled);
        }

        [Fact]
        public void SavedOverrideIsReloadedAndRemovedFromBothSidesInViewEdit()
        {
            GenericItem a = _item("r1"), b = _item("r2");
            _run("ALT_R", a);
            _run("ALT_A", b);
            // The menu text depends on the item's side of the override. The target command is not
            // offered on b, the item being overridden.
            Assert.Equal("View/Edit Override Requester(s)", _menuText("ALT_V", b));
            Assert.Equal("View/Edit Override Target(s)", _menuText("ALT_T", a));
            Assert.Null(_menuText("ALT_T", b));
            // Saving the requester stores the link, and a new load of the rule set shows r1
            // overriding r2.
            Assert.True(_rules.SaveRule((RuleDetail)a));
            a.ResetItemProperties();
            b.ResetItemProperties();
            RulesDB reloaded = TreeTests.Load(_ruleSet);
            Assert.Same(TreeTests.Find(reloaded, "r2"), TreeTests.Find(reloaded, "r1").ItemsToOverride[b.ItemID]);

            using (frmViewEditOverrides dlg = new frmViewEditOverrides())
            {
                // Opened on b in target mode, the dialog lists r1, its requester. Removing that
                // entry and clicking OK clears the link on both items in memory.
                dlg.Item = b;
                dlg.ShowType = frmViewEditOverrides.ViewEditOverrideTypes.target;
                dlg.Show();
                ListView list = TestDatabase.Field<ListView>(dlg, "listItems");
                Assert.Equal("r1", list.Items[0].Text);
                list.Items[0].Selected = true;
                TestDatabase.Field<Button>(dlg, "btnRemove").PerformClick();
                TestDatabase.Field<Button>(dlg, "btnOK").PerformClick();
            }

            Assert.Empty(a.ItemsToOverride);
            Assert.Empty(b.ItemsThatOverride);
            Assert.True(a.OverridesChanged && b.OverridesChanged);
            Assert.Equal(Color.Blue, ((TreeNode)a.Tag).ForeColor);
            Assert.Null(_menuText("ALT_V", b));
            // Saving b alone is enough for the stored override to be gone on reload.
            Assert.True(_rules.SaveRule((RuleDetail)b));
            Assert.Empty(TreeTests.Find(TreeTests.Load(_ruleSet), "r1").ItemsToOverride);
        }
    }
}
