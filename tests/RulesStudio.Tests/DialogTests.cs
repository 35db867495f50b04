/*
 * Each test shows a dialog with Show, types into its named controls with _type, presses OK with
 * _clickOK and then checks the refusal text, DialogResult and the dialog's output properties. The
 * change-password test also needs a database user and the minimum-length user symbol set before
 * the dialog opens.
 */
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
            // Find also searches nested controls. Indexing [0] throws when no control has that
            // name, so a renamed control makes the test fail at once.
            form.Controls.Find(box, true)[0].Text = text;
        }

        /// <summary>
        /// Clicks OK and returns the refusal the dialog shows; empty when it took the input.
        /// </summary>
        private static string _clickOK(Form form)
        {
            // The label is fetched before the click and read after it, so the returned text is
            // whatever the OK handler left there. An accepted input is expected to leave it empty.
            Control error = form.Controls.Find("lblError", true)[0];
            ((Button)form.Controls.Find("btnOK", true)[0]).PerformClick();
            return error.Text;
        }

        [Fact]
        public void ChangePasswordTakesOnlyMatchingLongEnoughPasswords()
        {
            RulesDB rules = TestDatabase.Connect();
            // This creates a fresh user whose password is "old". The security profile is loaded
            // before FindUser is asked, and the minimum length of 3 is set before the dialog
            // opens.
            string name = TestDatabase.NewUser(rules, "old", "login_to_rules_studio");
            rules.LoadSecurityProfile(false, false, "", "", null);
            UserProfile user = rules.FindUser(name, "old");
            Utilities.SetUserSymbol("RS_MinimumPasswordLength", "3");
            using (frmChangePassword dlg = new frmChangePassword())
            {
                dlg.User = user;
                dlg.Show();
                _type(dlg, "txtNewPassword", "secret");
                // The two entries differ only in the case of one letter, so the match is expected
                // to be case-sensitive.
                _type(dlg, "txtConfirmPassword", "secreT");
                Assert.Contains("differ", _clickOK(dlg));
                // Two characters is one short of the minimum of 3.
                _type(dlg, "txtNewPassword", "ab");
                _type(dlg, "txtConfirmPassword", "ab");
                Assert.Contains("at least 3", _clickOK(dlg));
                Assert.NotEqual(DialogResult.OK, dlg.DialogResult);
                // After both refusals, the same user object is still found under the old password.
                Assert.Same(user, rules.FindUser(name, "old"));

                // Exactly 3 characters is accepted, so the minimum is expected to be inclusive.
                _type(dlg, "txtNewPassword", "n3w");
                _type(dlg, "txtConfirmPassword", "n3w");
                Assert.Equal("", _clickOK(dlg));
                Assert.Equal(DialogResult.OK, dlg.DialogResult);
            }
            // The same instance is now found under the new password, so the dialog changed the
            // user object it was given.
            Assert.Same(user, rules.FindUser(name, "n3w"));
        }

        [Fact]
        public void NameDialogsRefuseImproperNames()
        {
            using (frmNew dlg = new frmNew())
            {
                dlg.Title = "Rule";
                dlg.Show();
                // Title "Rule" gives the caption "New Rule", and the refusal messages below use
                // the same word.
                Assert.Equal("New Rule", dlg.Text);
                // A name made only of spaces is refused as missing, so the name is trimmed before
                // it is checked.
                _type(dlg, "txtName", "  ");
                Assert.Equal("Rule name is missing", _clickOK(dlg));
                // A space inside the name is refused as not alphanumeric.
                _type(dlg, "txtName", "my rule");
                Assert.Contains("alphanumeric", _clickOK(dlg));
                Assert.NotEqual(DialogResult.OK, dlg.DialogResult);
                // The surrounding spaces are trimmed, and the underscore and digit are accepted,
                // as ItemName shows.
                _type(dlg, "txtName", " my_rule1 ");
                Assert.Equal("", _clickOK(dlg));
                Assert.Equal("my_rule1", dlg.ItemName);
            }

            using (frmRename dlg = new frmRename())
            {
                dlg.OldName = "case1";
                dlg.ItemTypeName = "Test Case";
                dlg.Show();
                // With nothing typed, OK is expected to be refused with a message about the name
                // being the same as OldName.
                Assert.Contains("same", _clickOK(dlg));
                // A hyphen is refused like a space.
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
            // Each flag value runs on a fresh dialog, with the flag set before the date and before
            // Show.
            foreach (bool includeTime in new bool[] { true, false })
            {
                using (frmCalendar dlg = new frmCalendar())
                {
                    dlg.InludeTime = includeTime;
                    dlg.Date = when;
                    dlg.Show();
                    ((Button)dlg.Controls.Find("btnOK", true)[0]).PerformClick();
                    // With the flag off, only the date part at midnight is expected back; with it
                    // on, the full time is kept.
                    Assert.Equal(includeTime ? when : when.Date, dlg.Date);
                }
            }
        }

        [Fact]
        public void ViewItemsCollectsAddedItems()
        {
            // This dialog is never shown. AddItem alone is expected to join the item name and the
            // message with ": ".
            frmViewItems dlg = new frmViewItems();
            dlg.AddItem("rule1", "save failed");
            Assert.Equal(new[] { "rule1: save failed" }, dlg.Items);
        }
    }
}
