using System;
using System.Windows.Forms;
using CommonControls;
using FileUtilities;
using GenericUtilities;
using Xunit;

namespace RulesStudio.Tests
{
    /// <summary>
    /// The dialogs' checks, driven through their controls on a modeless (Show) form: refusals are
    /// shown in the dialog, so none of these reaches a message box.
    /// </summary>
    public class DialogTests
    {
        private static void _type(Form form, string box, string text)
        {
            form.Controls.Find(box, true)[0].Text = text;
        }

        /// <summary>
        /// Clicks OK and returns the refusal the dialog shows; empty when it took the input.
        /// </summary>
        private static string _clickOK(Form form)
        {
            Control error = form.Controls.Find("lblError", true)[0];
            ((Button)form.Controls.Find("btnOK", true)[0]).PerformClick();
            return error.Text;
        }

        /// <summary>
        /// Connects and logs in with name and password as the studio's login handler does; null
        /// when the login is refused.
        /// </summary>
        private static RulesDB _logIn(string name, string password)
        {
            RulesDB rules = new RulesDB(true);
            rules.ModuleName = "X-ruleStudio";
            rules.ConnInfo = TestDatabase.ConnInfo();
            rules.AuthenticationEvent = (cmd, data) =>
            {
                rules.CurrentUser = rules.FindUser(name, password);
                return (int)Utilities.AuthenticationResult.Authenticated;
            };
            return rules.ConnectToDatabase() ? rules : null;
        }

        [Fact]
        public void ChangedPasswordIsStoredAndLogsIn()
        {
            string name = "u_" + Guid.NewGuid().ToString("N");
            RulesDB admin = _logIn("admin", "admin");
            Assert.Equal(1, admin.DB.Execute("INSERT INTO users (name, password, need_to_change_password) VALUES (@name, @password, true)",
                                             "@name", name, "@password", RulesDB.HashPassword("old")));
            try
            {
                RulesDB rules = _logIn(name, "old");
                Assert.True(rules.CurrentUser.NeedToChangePassword);
                Utilities.SetUserSymbol("RS_MinimumPasswordLength", "3");
                using (frmChangePassword dlg = new frmChangePassword())
                {
                    dlg.User = rules.CurrentUser;
                    dlg.Show();
                    _type(dlg, "txtNewPassword", "n3w");
                    _type(dlg, "txtConfirmPassword", "n3w");
                    Assert.Equal("", _clickOK(dlg));
                    Assert.Equal(DialogResult.OK, dlg.DialogResult);
                }
                Assert.True(rules.ChangePassword(rules.CurrentUser));

                Assert.Null(_logIn(name, "old"));
                Assert.False(_logIn(name, "n3w").CurrentUser.NeedToChangePassword);
            }
            finally
            {
                admin.DB.Execute("DELETE FROM users WHERE name = @name", "@name", name);
            }
        }

        [Fact]
        public void ChangePasswordRefusesMismatchedOrShortPasswords()
        {
            UserProfile user = new UserProfile("u_" + Guid.NewGuid().ToString("N"), "");
            user.Password = RulesDB.HashPassword("old");
            Utilities.SetUserSymbol("RS_MinimumPasswordLength", "3");
            using (frmChangePassword dlg = new frmChangePassword())
            {
                dlg.User = user;
                dlg.Show();
                _type(dlg, "txtNewPassword", "secret");
                _type(dlg, "txtConfirmPassword", "secreT");
                Assert.Contains("differ", _clickOK(dlg));
                _type(dlg, "txtNewPassword", "ab");
                _type(dlg, "txtConfirmPassword", "ab");
                Assert.Contains("at least 3", _clickOK(dlg));
                Assert.NotEqual(DialogResult.OK, dlg.DialogResult);
                Assert.Equal(RulesDB.HashPassword("old"), user.Password);
            }
        }

        [Fact]
        public void NameDialogsRefuseImproperNames()
        {
            using (frmNew dlg = new frmNew())
            {
                dlg.Title = "Rule";
                dlg.Show();
                Assert.Equal("New Rule", dlg.Text);
                _type(dlg, "txtName", "  ");
                Assert.Equal("Rule name is missing", _clickOK(dlg));
                _type(dlg, "txtName", "my rule");
                Assert.Contains("alphanumeric", _clickOK(dlg));
                Assert.NotEqual(DialogResult.OK, dlg.DialogResult);
                _type(dlg, "txtName", " my_rule1 ");
                Assert.Equal("", _clickOK(dlg));
                Assert.Equal("my_rule1", dlg.ItemName);
            }

            using (frmRename dlg = new frmRename())
            {
                dlg.OldName = "case1";
                dlg.ItemTypeName = "Test Case";
                dlg.Show();
                Assert.Contains("same", _clickOK(dlg));
                _type(dlg, "txtNewName", "case-2");
                Assert.Contains("alphanumeric", _clickOK(dlg));
                Assert.NotEqual(DialogResult.OK, dlg.DialogResult);
                _type(dlg, "txtNewName", "case2");
                Assert.Equal("", _clickOK(dlg));
                Assert.Equal("case2", dlg.NewName);
            }
        }

        [Fact]
        public void CalendarKeepsTheTimeOnlyWhenAskedTo()
        {
            DateTime when = new DateTime(2024, 2, 29, 13, 45, 10);
            foreach (bool includeTime in new bool[] { true, false })
            {
                using (frmCalendar dlg = new frmCalendar())
                {
                    dlg.InludeTime = includeTime;
                    dlg.Date = when;
                    dlg.Show();
                    ((Button)dlg.Controls.Find("btnOK", true)[0]).PerformClick();
                    Assert.Equal(includeTime ? when : when.Date, dlg.Date);
                }
            }
        }

        [Fact]
        public void ViewItemsCollectsAddedItems()
        {
            frmViewItems dlg = new frmViewItems();
            dlg.AddItem("rule1", "save failed");
            Assert.Equal(new[] { "rule1: save failed" }, dlg.Items);
        }
    }
}
