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
        private const int Users = 0, Roles = 1, Rights = 2;

        [Fact]
        public void AddedRoleRightAndUserAreStoredAndTakeEffectAtLogIn()
        {
            string id = _id();
            RulesDB rules = _connect();
            using (frmSecurity security = _open(rules))
            {
                frmManageItemWithRights dlg = _dialog(security, Roles, Action.add, null);
                _set(dlg, "txtItemName", "role_" + id);
                _check(dlg, "gridRights", "login_to_rules_studio", "view_rules");
                _save(security, dlg, "pw");

                dlg = _dialog(security, Rights, Action.add, null);
                _set(dlg, "txtItemName", "right_" + id);
                _save(security, dlg, "pw");

                dlg = _dialog(security, Users, Action.add, null);
                _set(dlg, "txtItemName", "user_" + id);
                _set(dlg, "txtItemDescription", "A tester");
                _check(dlg, "gridRoles", "role_" + id);
                _check(dlg, "gridRights", "right_" + id);
                _check(dlg, "gridRulesets", "Default");
                _save(security, dlg, "pw_" + id);
                Assert.True(security.ChangesCancelled);
            }

            // What btnSecurity_Click reloads.
            rules.LoadSecurityProfile(false, false, "", "", null);
            Assert.Equal("A tester", rules.FindUser("user_" + id, null).Description);

            UserProfile user = _connect("user_" + id, "pw_" + id).CurrentUser;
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
            string id = _id();
            RulesDB rules = _connect();
            _addUser(rules, "clerk_" + id, "login_to_rules_studio", "modify_user_profiles");

            using (frmSecurity security = _open(_connect("clerk_" + id, "pw")))
            {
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
                _select(security, Users, "clerk_" + id);
                Assert.True(_button(security, "btnRemove").Enabled);
                Assert.True(_button(security, "btnResetPassword").Enabled);
            }
        }

        [Fact]
        public void EditedThenRemovedUserIsRefusedUntilRestored()
        {
            string id = _id(), name = "gone_" + id;
            RulesDB rules = _connect();
            _addUser(rules, name, "login_to_rules_studio");
            using (frmSecurity security = _open(rules))
            {
                frmManageItemWithRights dlg = _dialog(security, Users, Action.edit, name);
                _set(dlg, "txtItemDescription", "Edited");
                _check(dlg, "gridRulesets", "Default");
                _save(security, dlg, "pw");
                UserProfile user = rules.FindUser(name, null);
                Assert.Equal("Edited", user.Description);
                Assert.Contains("Default", user.RuleSets.Values);
                Assert.True(user.HasAccessRight("login_to_rules_studio", false));

                _save(security, _dialog(security, Users, Action.remove, name), "pw");
                Assert.False(_connect(name, "pw").CurrentUser.HasAccessRight("login_to_rules_studio", false));

                dlg = _dialog(security, Users, Action.view, name);
                Assert.Equal("Removed", dlg.ItemStatus);
                Assert.True(_button(security, "btnRestore").Enabled);
                _call(security, "btnRestore_Click", null, EventArgs.Empty);
                Assert.True(_connect(name, "pw").CurrentUser.HasAccessRight("login_to_rules_studio", false));
            }
        }

        [Fact]
        public void ResetPasswordMustBeChangedAtNextLogIn()
        {
            string name = "reset_" + _id();
            RulesDB rules = _connect();
            _addUser(rules, name, "login_to_rules_studio");
            Assert.True(rules.ResetPassword(rules.FindUser(name, null), "temp"));

            RulesDB asUser = _connect(name, "temp");
            Assert.True(asUser.CurrentUser.NeedToChangePassword);
            Assert.Null(asUser.FindUser(name, "pw"));
            asUser.CurrentUser.Password = RulesDB.HashPassword("mine");
            Assert.True(asUser.ChangePassword(asUser.CurrentUser));
            Assert.False(_connect(name, "mine").CurrentUser.NeedToChangePassword);
        }

        [Fact]
        public void AFailedSaveChangesNothing()
        {
            string name = "bad_" + _id();
            RulesDB rules = _connect();
            Assert.False(rules.SaveProfile(new UserProfile("admin", "again"), true));
            Assert.NotEmpty(rules.Errors);

            // The user row goes in, its unknown right does not: neither stays.
            UserProfile user = new UserProfile(name, "");
            user.Rights["no_such_right"] = new RightProfile("no_such_right", "");
            Assert.False(rules.SaveProfile(user, true));
            rules.LoadSecurityProfile(false, false, "", "", null);
            Assert.Null(rules.FindUser(name, null));
            Assert.Equal("Administrator", rules.FindUser("admin", null).Description);
        }

        /// <summary>
        /// TestDatabase.Connect without the test cases (RefreshTestCases is not written yet).
        /// </summary>
        private static RulesDB _connect(string username = "admin", string password = "admin")
        {
            RulesDB rules = new RulesDB(true);
            rules.ConnInfo = TestDatabase.ConnInfo();
            rules.AuthenticationEvent = (cmd, data) =>
            {
                rules.CurrentUser = rules.FindUser(username, password);
                return (int)Utilities.AuthenticationResult.Authenticated;
            };
            Assert.True(rules.ConnectToDatabase());
            rules.RefreshDatabases(false, false);
            return rules;
        }

        private static string _id()
        {
            return Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        /// <summary>
        /// A user with password "pw" holding these rights directly.
        /// </summary>
        private static void _addUser(RulesDB rules, string name, params string[] rights)
        {
            UserProfile user = new UserProfile(name, "");
            user.Password = RulesDB.HashPassword("pw");
            foreach (string right in rights)
            {
                user.Rights[right] = rules.Rights[right];
            }

            Assert.True(rules.SaveProfile(user, true));
            rules.LoadSecurityProfile(false, false, "", "", null);
        }

        private static frmSecurity _open(RulesDB rules)
        {
            frmSecurity security = new frmSecurity();
            security.Rules = rules;
            security.Show();
            return security;
        }

        private static void _select(frmSecurity security, int tab, string name)
        {
            _field<TabControl>(security, "tabControl1").SelectedIndex = tab;
            DataGridView grid = _field<DataGridView>(security, "gridItems");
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
            frmManageItemWithRights dlg = (frmManageItemWithRights)_call(security, "_createDialog", action);
            dlg.Show();
            return dlg;
        }

        private static void _set(frmManageItemWithRights dlg, string textBox, string text)
        {
            _field<TextBox>(dlg, textBox).Text = text;
        }

        /// <summary>
        /// Flips the check of the named rows.
        /// </summary>
        private static void _check(frmManageItemWithRights dlg, string gridName, params string[] names)
        {
            foreach (DataGridViewRow row in _field<DataGridView>(dlg, gridName).Rows)
            {
                if (Array.IndexOf(names, (string)row.Cells[1].Value) >= 0)
                {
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
            Assert.True((bool)_call(security, "_saveChange", dlg, password), security.Rules.Errors.Count > 0 ? security.Rules.Errors[0] : "");
            _call(security, "_report", true);
        }

        private static ToolStripButton _button(frmSecurity security, string name)
        {
            return _field<ToolStripButton>(security, name);
        }

        private static T _field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        private static object _call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
        }
    }
}
