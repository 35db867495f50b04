/*
 * Tests the frmMaintenance form in its manage-rules, purge and event-log modes, and the
 * frmConfiguration dialog, against the test database reached through TestDatabase.Connect. Each
 * test creates its own rule set or event text under a random name. It then works through the
 * form's controls or private fields and reconnects to check what was stored. Of the helpers, _find
 * returns null when no rule set has the name, while _control and _node throw when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using CommonControls;
using GenericUtilities;
using FileUtilities;

namespace RulesStudio.Tests
{
    /// <summary>
    /// The Maintenance menu: manage rule sets, new rule set, purge, event log,
    /// configuration.
    /// </summary>
    public class MaintenanceTests
    {
        private static string _newName()
        {
            // Twelve hex digits of a new GUID (format "N" has no dashes), so names from repeated
            // runs do not meet in the shared database.
            return "rs_" + Guid.NewGuid().ToString("N").Substring(0, 12);
        }

        private static GenericItemDatabase _find(RulesDB rules, string name)
        {
            // A linear scan of the loaded rule sets by name. It gives null when none matches,
            // which the purge test asserts against.
            return rules.Databases.Values.FirstOrDefault(db => db.RuleSetInfo.Name == name);
        }

        private static T _control<T>(Control parent, string name) where T : Control
        {
            // Searches all descendants, because searchAllChildren is true, and takes the first
            // match. It throws IndexOutOfRangeException when there is no match and
            // InvalidCastException when the type differs.
            return (T)parent.Controls.Find(name, true)[0];
        }

        private static TreeNode _node(TreeView tree, string text)
        {
            // Looks only at root nodes, where rule sets sit. First throws
            // InvalidOperationException if no root has this text.
            return tree.Nodes.Cast<TreeNode>().First(node => node.Text == text);
        }

        [Fact]
        public void ManageRulesSavesEditedProperties()
        {
            RulesDB rules = TestDatabase.Connect();
            string name = _newName();
            // The third argument comes back as RuleSetInfo.Protected, as the next test shows. It
            // starts false here so the grid edit below can turn it on.
            Assert.True(rules.SaveRuleSet(name, "before", false));

            using (frmMaintenance frm = new frmMaintenance(null, frmMaintenance.MaintenanceActions.manageRules))
            {
                frm.Rules = rules;
                frm.Show();
                CustomTreeEx tree = TestDatabase.Field<CustomTreeEx>(frm, "customTreeEx1");
                TreeView tv = _control<TreeView>(tree, "tvItems");
                DataGridView grid = _control<DataGridView>(tree, "gridProperties");
                // Save starts disabled and is checked again after the grid edits.
                Assert.False(TestDatabase.Field<ToolStripItem>(frm, "btnSave").Enabled);

                tv.SelectedNode = _node(tv, name);
                // Row 1 is taken as the description and row 2 as the protected flag, as the
                // asserts after reconnecting show. The test depends on that row order of the
                // property grid.
                grid.Rows[1].Cells[1].Value = "after";
                grid.Rows[2].Cells[1].Value = true;

                Assert.True(TestDatabase.Field<ToolStripItem>(frm, "btnSave").Enabled);
                // Instead of clicking Save, the form's own RulesDB copy is saved directly. The
                // result is then read through a fresh connection.
                Assert.True(TestDatabase.Field<RulesDB>(frm, "_localRulesDB").SaveChanges());
                frm.Close();
            }

            RulesDB again = TestDatabase.Connect();
            GenericItemDatabase db = _find(again, name);
            Assert.Equal("after", db.RuleSetInfo.Description);
            Assert.True(db.RuleSetInfo.Protected);

            // A root name with spaces makes SaveChanges fail, and the first error quotes the bad
            // name.
            db.RootItem.ItemName = "not a symbol";
            Assert.False(again.SaveChanges());
            Assert.Contains("not a symbol", again.Errors[0]);
        }

        [Fact]
        public void NewRuleSetIsInTheMainTreeAndItsNameIsUnique()
        {
            RulesDB rules = TestDatabase.Connect();
            string name = _newName();

            // Creating the rule set also creates a root item whose ItemID equals the rule set ID
            // and which carries the given description.
            Assert.True(rules.SaveRuleSet(name, "new one", true));

            GenericItemDatabase db = _find(TestDatabase.Connect(), name);
            Assert.Equal("new one", db.RootItem.Description);
            Assert.True(db.RuleSetInfo.Protected);
            Assert.Equal(db.RuleSetInfo.ID, db.RootItem.ItemID);

            // A second save under the same name fails and leaves errors on the same RulesDB.
            Assert.False(rules.SaveRuleSet(name, "again", false));
            Assert.NotEmpty(rules.Errors);
        }

        /// <summary>
        /// A rule set holding a removed folder F with a rule R1, a removed rule R2 that R3
        /// overrides, and R3. Checking the rule set selects F and R2; purging them takes R1 along.
        /// </summary>
        [Fact]
        public void PurgeDeletesTheCheckedItemsForGood()
        {
            RulesDB rules = TestDatabase.Connect();
            string name = _newName();
            Assert.True(rules.SaveRuleSet(name, "", false));
            // The ID of the new rule set, read through a fresh connection. The rows inserted below
            // use it as rule_set_id and as the parent of F, R2 and R3.
            string root = _find(TestDatabase.Connect(), name).RuleSetInfo.ID;
            string[] ids = { name + "F", name + "R1", name + "R2", name + "R3" };
            // The rows go in with raw SQL so the removed flags can be set directly: F and R2 are
            // removed, R1 is live inside F, and R3 is live and overrides R2.
            rules.DB.Execute("INSERT INTO folders (id, rule_set_id, parent_id, name, removed) VALUES (@f, @rs, @rs, 'F', true)", "@f", ids[0], "@rs", root);
            rules.DB.Execute("INSERT INTO rules (id, rule_set_id, folder_id, name, removed) VALUES (@r1, @rs, @f, 'R1', false), " +
                             "(@r2, @rs, @rs, 'R2', true), (@r3, @rs, @rs, 'R3', false)",
                             "@r1", ids[1], "@r2", ids[2], "@r3", ids[3], "@rs", root, "@f", ids[0]);
            rules.DB.Execute("INSERT INTO overrides (requester_id, target_id) VALUES (@r3, @r2)", "@r3", ids[3], "@r2", ids[2]);

            using (frmMaintenance frm = new frmMaintenance(null, frmMaintenance.MaintenanceActions.purge))
            {
                frm.Rules = rules;
                frm.Show();
                TreeView tv = _control<TreeView>(TestDatabase.Field<CustomTreeEx>(frm, "customTreeEx2"), "tvItems");
                // Checking the rule set node selects its removed items, F and R2, which makes the
                // count of 2.
                _node(tv, name).Checked = true;
                List<GenericItem> selected = TestDatabase.Field<List<GenericItem>>(frm, "_selectedItems");
                Assert.Equal(2, selected.Count);
                Assert.True(TestDatabase.Field<ToolStripItem>(frm, "btnSave").Enabled);

                RulesDB local = TestDatabase.Field<RulesDB>(frm, "_localRulesDB");
                // A user holding only purge_folders cannot purge R2, which is a rule, so Purge
                // returns false and the first error names R2.
                local.CurrentUser = new UserProfile("only_folders", "");
                local.CurrentUser.Rights["purge_folders"] = rules.Rights["purge_folders"];
                Assert.False(local.Purge(selected));
                Assert.Contains("R2", local.Errors[0]);

                local.CurrentUser = rules.CurrentUser;
                // With the original user the same selection purges, giving two messages for the
                // two selected items.
                Assert.True(local.Purge(selected));
                Assert.Equal(2, local.Messages.Count);
                frm.Close();
            }

            // Collects whatever is left of the four IDs as rules, as folders, or as override
            // targets they request. Only R3's rule row may remain, so R1 went with F, and the
            // R3-to-R2 override went with R2.
            DataTable left = rules.DB.Query("SELECT id FROM rules WHERE id = ANY(@ids) UNION ALL SELECT id FROM folders WHERE id = ANY(@ids) " +
                                            "UNION ALL SELECT target_id FROM overrides WHERE requester_id = ANY(@ids)", "@ids", ids);
            Assert.Equal(ids[3], left.Rows.Cast<DataRow>().Single()[0]);
            // The rule set itself is not purged.
            Assert.NotNull(_find(TestDatabase.Connect(), name));
        }

        [Fact]
        public void EventLogListsTheEntriesOfTheRange()
        {
            RulesDB rules = TestDatabase.Connect();
            string text = _newName();
            rules.LogEvent("TEST", text);
            // The stored timestamp is read back so the range can be set to that exact second.
            DateTime created = (DateTime)rules.DB.Query("SELECT created FROM event_log WHERE event_text = @t", "@t", text).Rows[0][0];
            // Month-first, 24-hour text to the second: the form the boxes and the grid's Created
            // column are compared in.
            string second = created.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture);

            using (frmRuleStudio studio = new frmRuleStudio())
            using (frmMaintenance frm = new frmMaintenance(studio, frmMaintenance.MaintenanceActions.viewEventLog))
            {
                // The studio that owns the form gets the same connection.
                studio.RulesDB.DbConnection = rules.DbConnection;
                frm.Rules = rules;
                frm.Show();
                DataGridView grid = TestDatabase.Field<DataGridView>(frm, "gridEventLog");
                TestDatabase.Field<TextBox>(frm, "txtViewFromDate").Text = second;
                TestDatabase.Field<TextBox>(frm, "txtViewToDate").Text = second;

                // Each picker, reopened under a day-first culture, starts at the date its box
                // holds and writes it back month-first, as the grid shows the dates.
                CultureInfo culture = CultureInfo.CurrentCulture;
                // The thread's culture is saved above and restored in finally, so later tests on
                // this thread keep their culture even if a click throws.
                CultureInfo.CurrentCulture = new CultureInfo("de-DE");
                List<DateTime> opened = new List<DateTime>();
                try
                {
                    // Answer runs the two clicks. Its handler gets each calendar they open,
                    // records the date it starts at, and accepts that date with OK.
                    TestDatabase.Answer(() =>
                    {
                        TestDatabase.Field<Button>(frm, "btnViewFromDate").PerformClick();
                        TestDatabase.Field<Button>(frm, "btnViewToDate").PerformClick();
                    }, calendar =>
                    {
                        opened.Add(((frmCalendar)calendar).Date);
                        ((Button)calendar.Controls.Find("btnOK", true)[0]).PerformClick();
                    });
                    // GO queries the range now in the boxes and fills the grid.
                    TestDatabase.Field<Button>(frm, "btnViewGO").PerformClick();
                }
                finally
                {
                    CultureInfo.CurrentCulture = culture;
                }

                Assert.Equal(new[] { second, second }, opened.ConvertAll(date => date.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture)));
                Assert.Equal(second, TestDatabase.Field<TextBox>(frm, "txtViewFromDate").Text);
                Assert.Equal(second, TestDatabase.Field<TextBox>(frm, "txtViewToDate").Text);

                // From and To are the same second, and the entry logged in that second is still
                // listed with its type and time.
                Assert.Contains(grid.Rows.Cast<DataGridViewRow>(), row => (string)row.Cells["gridColEventDetails"].Value == text &&
                                (string)row.Cells["gridColEventType"].Value == "TEST" && (string)row.Cells["gridColCreated"].Value == second);
                frm.Close();
            }

            // A range starting one second later leaves the entry out. An empty bound leaves that
            // side open, as the next call shows.
            Assert.Empty(rules.GetEventLog(created.AddSeconds(1).ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture), "")
                               .Select("EventText = '" + text + "'"));
            Assert.Single(rules.GetEventLog("", second).Select("EventText = '" + text + "'"));
            // Text that is not a date gives null and leaves IsError set on the connection.
            Assert.Null(rules.GetEventLog("yesterday", ""));
            Assert.True(rules.DB.IsError);
        }

        [Fact]
        public void ConfigurationShowsTheConnectionAndEditsTheEngineSettings()
        {
            using (frmConfiguration dlg = new frmConfiguration())
            {
                // Values set before Show fill the dialog, and the edits made to its controls are
                // read back through the same properties after OK.
                dlg.ConnInfo = TestDatabase.ConnInfo();
                dlg.Optimization = "ON";
                dlg.Show();
                Assert.Equal(TestDatabase.Catalog, _control<TextBox>(dlg, "txtCatalog").Text);
                _control<ComboBox>(dlg, "cboOptimization").Text = "OFF";
                _control<CheckBox>(dlg, "chkDuplicatesAllowed").Checked = true;
                _control<Button>(dlg, "btnOK").PerformClick();

                Assert.Equal("OFF", dlg.Optimization);
                Assert.True(dlg.DuplicatesAllowed);
            }
        }
    }
}
