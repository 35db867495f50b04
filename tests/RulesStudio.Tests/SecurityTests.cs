/*
 * Tests user, role and right maintenance through frmSecurity and frmManageItemWithRights, and the
 * RulesDB calls that store and check security profiles. The helpers open frmSecurity modeless,
 * pick a tab and row, and build the item dialog through the private _createDialog. They then
 * change text boxes and grid checks and click Save, running frmSecurity's private _saveChange and
 * _report as it does after an OK. Results are read back by reloading with LoadSecurityProfile or
 * by logging in again with TestDatabase.Connect and reading CurrentUser. All private handlers are
 * reached by reflection through _call.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using GenericUtilities;
using FileUtilities;
using Xunit;
using Action = RulesStudio.frmManageItemWithRights.ManageItemAction;

namespace RulesStudio.Tests
{
    /// <summary>
    /// frmSecurity and frmManageItemWithRights as the Security button uses them (shown modeless,
    /// Save clicked in code), and the RulesDB writes behind them.
    /// </summary>
    public class SecurityTests
    {
        /// <summary>
        /// Tab indexes of frmSecurity's tab control, which decide what gridItems lists.
        /// </summary>
        private const int Users = 0, Roles = 1, Rights = 2;

        [Fact]
        public void AddedRoleRightAndUserAreStoredAndTakeEffectAtLogIn()
        {
            string id = _id();
            RulesDB rules = TestDatabase.Connect();

            // Added with no Item, which Load allows: a checked right turns Save on, and Save
            // refuses the blank name in a message box.
            using (frmManageItemWithRights blank = new frmManageItemWithRights())
            {
                blank.ItemType = frmManageItemWithRights.ManageItemType.role;
                blank.Action = Action.add;
                blank.Rights = rules.Rights;
                blank.Show();
                // Calls the grid's click handler for column 0, row 0 with the left button, which
                // checks the first right and enables Save.
                _call(blank, "gridRights_CellMouseClick", null, new DataGridViewCellMouseEventArgs(0, 0, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
                Assert.True(TestDatabase.Field<ToolStripButton>(blank, "btnSave").Enabled);
                // The handler closes the message box the refused save shows, and the dialog result
                // stays other than OK.
                TestDatabase.Answer(() => _call(blank, "btnSave_Click", null, EventArgs.Empty), box => box.Close());
                Assert.NotEqual(DialogResult.OK, blank.DialogResult);
            }

            using (frmSecurity security = _open(rules))
            {
                // The new role gets two rights. _save asserts both the OK result and a successful
                // _saveChange.
                frmManageItemWithRights dlg = _dialog(security, Roles, Action.add, null);
                _set(dlg, "txtItemName", "role_" + id);
                _check(dlg, "gridRights", "login_to_rules_studio", "view_rules");
                _save(security, dlg, "pw");

                // A right can be added with only a name.
                dlg = _dialog(security, Rights, Action.add, null);
                _set(dlg, "txtItemName", "right_" + id);
                _save(security, dlg, "pw");

                dlg = _dialog(security, Users, Action.add, null);
                _set(dlg, "txtItemName", "user_" + id);
                _set(dlg, "txtItemDescription", "A tester");
                // Rows are matched on their column-1 name, so the role and right added above are
                // found in the user's grids.
                _check(dlg, "gridRoles", "role_" + id);
                _check(dlg, "gridRights", "right_" + id);
                _check(dlg, "gridRulesets", "Default");
                _save(security, dlg, "pw_" + id);
                Assert.True(security.ChangesCancelled);
            }

            // What btnSecurity_Click reloads.
            rules.LoadSecurityProfile(false, false, "", "", null);
            // The description typed into the dialog is in the reloaded profile.
            Assert.Equal("A tester", rules.FindUser("user_" + id, null).Description);

            // Logging in as the new user with the password given to _save. A right check listing
            // alternatives separated by '|' passes when any one is held, so create_rules alone
            // fails while create_rules or the new right passes.
            UserProfile user = TestDatabase.Connect("user_" + id, "pw_" + id).CurrentUser;
            Assert.True(user.NeedToChangePassword);
            Assert.False(user.CanChangePassword);
            Assert.True(user.HasAccessRight("login_to_rules_studio", false));
            Assert.True(user.HasAccessRight("create_rules|right_" + id, false));
            Assert.False(user.HasAccessRight("create_rules", false));
            Assert.Contains("Default", user.RuleSets.Values);
        }

        [Fact]
        public void EachButtonNeedsItsRight()
        {
            RulesDB rules = TestDatabase.Connect();
            // The clerk may log in and modify user profiles, and holds no other rights.
            string clerk = TestDatabase.NewUser(rules, "pw", "login_to_rules_studio", "modify_user_profiles");
            rules.LoadSecurityProfile(false, false, "", "", null);

            using (frmSecurity security = _open(TestDatabase.Connect(clerk, "pw")))
            {
                // With modify_user_profiles, Edit is on for users while Add, Remove and Reset
                // Password stay off. On roles, Edit is off and View is on.
                _select(security, Users, "admin");
                Assert.False(_button(security, "btnAdd").Enabled);
                Assert.True(_button(security, "btnEdit").Enabled);
                Assert.False(_button(security, "btnRemove").Enabled);
                Assert.False(_button(security, "btnResetPassword").Enabled);
                _select(security, Roles, "administrator");
                Assert.False(_button(security, "btnEdit").Enabled);
                Assert.True(_button(security, "btnView").Enabled);
            }

            using (frmSecurity security = _open(rules))
            {
                // Neither a core role nor the current user can be removed.
                _select(security, Roles, "administrator");
                Assert.True(_button(security, "btnAdd").Enabled);
                Assert.False(_button(security, "btnRemove").Enabled);
                _select(security, Users, "admin");
                Assert.False(_button(security, "btnRemove").Enabled);
                // A user other than the one logged in can be removed and have the password reset.
                _select(security, Users, clerk);
                Assert.True(_button(security, "btnRemove").Enabled);
                Assert.True(_button(security, "btnResetPassword").Enabled);
            }
        }

        [Fact]
        public void EditedThenRemovedUserIsRefusedUntilRestored()
        {
            RulesDB rules = TestDatabase.Connect();
            string name = TestDatabase.NewUser(rules, "pw", "login_to_rules_studio");
            rules.LoadSecurityProfile(false, false, "", "", null);
            using (frmSecurity security = _open(rules))
            {
                // The edited user already has Default checked, so _check unticks it, as the
                // DoesNotContain assert shows.
                frmManageItemWithRights dlg = _dialog(security, Users, Action.edit, name);
                _set(dlg, "txtItemDescription", "Edited");
                _check(dlg, "gridRulesets", "Default");
                TestDatabase.Field<CheckBox>(dlg, "chkWindowsAccount").Checked = true;
                _save(security, dlg, "pw");
                UserProfile user = rules.FindUser(name, null);
                Assert.Equal("Edited", user.Description);
                Assert.True(user.WindowsAccount);
                Assert.DoesNotContain("Default", user.RuleSets.Values);
                Assert.True(user.HasAccessRight("login_to_rules_studio", false));

                // After removal the user still logs in but no longer holds the login right.
                _save(security, _dialog(security, Users, Action.remove, name), "pw");
                Assert.False(TestDatabase.Connect(name, "pw").CurrentUser.HasAccessRight("login_to_rules_studio", false));

                dlg = _dialog(security, Users, Action.view, name);
                // A removed user can still be viewed: its status reads Removed and its
                // Windows-account flag is kept.
                Assert.Equal("Removed", dlg.ItemStatus);
                Assert.True(TestDatabase.Field<CheckBox>(dlg, "chkWindowsAccount").Checked);
                dlg.Close();
                Assert.True(_button(security, "btnRestore").Enabled);
                // Restore is enabled for the removed user and brings back the login right.
                _call(security, "btnRestore_Click", null, EventArgs.Empty);
                Assert.True(TestDatabase.Connect(name, "pw").CurrentUser.HasAccessRight("login_to_rules_studio", false));
            }
        }

        [Fact]
        public void ResetPasswordMustBeChangedAtNextLogIn()
        {
            RulesDB rules = TestDatabase.Connect();
            string name = TestDatabase.NewUser(rules, "pw", "login_to_rules_studio");
            rules.LoadSecurityProfile(false, false, "", "", null);
            // The temporary password replaces the old one, which no longer matches, and it must be
            // changed at the next login.
            Assert.True(rules.ResetPassword(rules.FindUser(name, null), "temp"));

            RulesDB asUser = TestDatabase.Connect(name, "temp");
            Assert.True(asUser.CurrentUser.NeedToChangePassword);
            Assert.Null(asUser.FindUser(name, "pw"));
        }

        [Fact]
        public void AFailedSaveChangesNothing()
        {
            string name = "bad_" + _id();
            RulesDB rules = TestDatabase.Connect();
            // Adding a profile under the existing name admin fails with errors.
            Assert.False(rules.SaveProfile(new UserProfile("admin", "again"), true));
            Assert.NotEmpty(rules.Errors);

            // The user row goes in, its unknown right does not: neither stays.
            UserProfile user = new UserProfile(name, "");
            user.Rights["no_such_right"] = new RightProfile("no_such_right", "");
            Assert.False(rules.SaveProfile(user, true));
            rules.LoadSecurityProfile(false, false, "", "", null);
            Assert.Null(rules.FindUser(name, null));
            // The admin row keeps its description after the failed attempts.
            Assert.Equal("Administrator", rules.FindUser("admin", null).Description);
        }

        private static string _id()
        {
            // Eight hex digits of a new GUID keep names apart between runs.
            return Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        private static frmSecurity _open(RulesDB rules)
        {
            frmSecurity security = new frmSecurity();
            security.Rules = rules;
            // Shown modeless, so the test keeps control after Show returns and the form's Load has
            // run.
            security.Show();
            return security;
        }

        private static void _select(frmSecurity security, int tab, string name)
        {
            TestDatabase.Field<TabControl>(security, "tabControl1").SelectedIndex = tab;
            DataGridView grid = TestDatabase.Field<DataGridView>(security, "gridItems");
            // Every row is compared, so the last row with the name becomes current. With no match,
            // the current cell is left as the tab change set it.
            foreach (DataGridViewRow row in grid.Rows)
            {
                if ((string)row.Cells[0].Value == name)
                {
                    grid.CurrentCell = row.Cells[0];
                }
            }
        }

        /// <summary>
        /// The item dialog as the button opens it, shown modeless (its Load runs).
        /// </summary>
        private static frmManageItemWithRights _dialog(frmSecurity security, int tab, Action action, string name)
        {
            _select(security, tab, name);
            // _createDialog takes only the action. The tab and current row picked above decide
            // which item it opens.
            frmManageItemWithRights dlg = (frmManageItemWithRights)_call(security, "_createDialog", action);
            dlg.Show();
            return dlg;
        }

        private static void _set(frmManageItemWithRights dlg, string textBox, string text)
        {
            TestDatabase.Field<TextBox>(dlg, textBox).Text = text;
        }

        /// <summary>
        /// Flips the check of the named rows.
        /// </summary>
        private static void _check(frmManageItemWithRights dlg, string gridName, params string[] names)
        {
            foreach (DataGridViewRow row in TestDatabase.Field<DataGridView>(dlg, gridName).Rows)
            {
                if (Array.IndexOf(names, (string)row.Cells[1].Value) >= 0)
                {
                    // This toggles rather than sets, so two calls on one row restore the check. A
                    // null cell value makes the unboxing cast throw.
                    row.Cells[0].Value = !(bool)row.Cells[0].Value;
                }
            }
        }

        /// <summary>
        /// Clicks Save (OK) and does what frmSecurity does after an OK.
        /// </summary>
        private static void _save(frmSecurity security, frmManageItemWithRights dlg, string password)
        {
            _call(dlg, "btnSave_Click", null, EventArgs.Empty);
            Assert.Equal(DialogResult.OK, dlg.DialogResult);
            // When _saveChange fails, the first RulesDB error becomes the assertion message.
            Assert.True((bool)_call(security, "_saveChange", dlg, password), security.Rules.Errors.Count > 0 ? security.Rules.Errors[0] : "");
            // Passing true to _report follows a successful save.
            _call(security, "_report", true);
        }

        private static ToolStripButton _button(frmSecurity security, string name)
        {
            return TestDatabase.Field<ToolStripButton>(security, name);
        }

        private static object _call(object target, string method, params object[] args)
        {
            // Looks up non-public instance methods on the runtime type only. An overloaded name
            // makes GetMethod throw AmbiguousMatchException.
            return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
        }
    }
}
