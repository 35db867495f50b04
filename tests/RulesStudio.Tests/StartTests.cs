/*
 * Tests the studio's start-up: the symbols and window preferences the main window's constructor
 * sets, and how command-line arguments are matched. It also covers the refusal of an installation
 * whose client_info.txt names another product, an unreachable database, password and right checks
 * at login, and password changes. The last test shows the main window opened for a user with few
 * rights. Most tests connect through TestDatabase and read private controls by field name.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using GenericUtilities;
using FileUtilities;

namespace RulesStudio.Tests
{
    /// <summary>
    /// Start, connect, log in, main window and change password.
    /// </summary>
    public class StartTests
    {
        [Fact]
        public void StartSetsSymbolsAndKeepsPreferences()
        {
            using (frmRuleStudio studio = new frmRuleStudio())
            {
                Assert.Equal("X-ruleStudio", Utilities.GetSystemSymbol("X_ProductName"));
                Assert.Equal("Evaluation", Utilities.GetSystemSymbol("X_Client"));
                Assert.Equal("sel-bg:Beige|sel-fg:Black", Utilities.GetUserSymbol("RS_GridSelectionColor"));

                UserPreferences preferences = new UserPreferences();
                Assert.True(preferences.Load("X-ruleStudio"));
                // Preferences saved under the product name hold the main window's height as text.
                Assert.Equal(studio.Height.ToString(), preferences["main_window_height"]);
            }
        }

        [Fact]
        public void ArgumentsAreMatchedByOptionName()
        {
            // The option name must match exactly up to '=', so -catalogue does not count as
            // -catalog.
            Assert.True(Utilities.IsArgument("-catalog=rules_a", "-catalog"));
            Assert.Equal("rules_a", Utilities.GetArgument("-catalog=rules_a", "-catalog"));
            Assert.False(Utilities.IsArgument("-catalogue=x", "-catalog"));
            Assert.False(Utilities.IsArgument("-verbose", "-server"));
            // An option with no '=' part gives an empty value.
            Assert.Equal(String.Empty, Utilities.GetArgument("-server", "-server"));
        }

        /// <summary>
        /// Builds the main window in a domain of its own whose settings point the help folder at
        /// a copy of client_info.txt naming another product.
        /// </summary>
        [Fact]
        public void WrongProductStopsTheStart()
        {
            // A temporary folder holds both the client_info.txt and the configuration file whose
            // helpFiles setting points at that folder.
            string helpDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(helpDir);
            File.WriteAllText(Path.Combine(helpDir, "client_info.txt"), "product=Other\nclient=X\ndate=01/01/2026\n");
            string config = Path.Combine(helpDir, "test.config");
            File.WriteAllText(config, "<?xml version=\"1.0\"?><configuration><appSettings><add key=\"helpFiles\" value=\"" + helpDir + "\"/></appSettings></configuration>");

            // The new domain loads assemblies from the test's base directory but reads the
            // temporary configuration, so only the help folder differs.
            AppDomainSetup setup = new AppDomainSetup();
            setup.ApplicationBase = AppDomain.CurrentDomain.BaseDirectory;
            setup.ConfigurationFile = config;
            AppDomain domain = AppDomain.CreateDomain("wrong-product", null, setup);
            try
            {
                // The window is built inside the other domain. The constructor's exception arrives
                // wrapped in TargetInvocationException, and its inner message is checked.
                TargetInvocationException ex = Assert.Throws<TargetInvocationException>(() =>
                    domain.CreateInstanceAndUnwrap(typeof(frmRuleStudio).Assembly.FullName, typeof(frmRuleStudio).FullName));
                Assert.Equal("Incorrect installation or data has been corrupted", ex.InnerException.Message);
            }
            finally
            {
                // Unloading in finally releases the domain even when an assertion fails.
                AppDomain.Unload(domain);
            }
        }

        [Fact]
        public void UnreachableDatabaseIsReported()
        {
            RulesDB rules = new RulesDB(true);
            rules.ConnInfo = TestDatabase.ConnInfo();
            rules.ConnInfo.Catalog = "no_such_catalog";
            // Any login attempt would throw, and CurrentUser stays null after the failed
            // connection.
            rules.AuthenticationEvent = (cmd, data) => { throw new InvalidOperationException("no login without a database"); };

            rules.ConnectToDatabase();

            Assert.Contains("no_such_catalog", rules.Errors[0]);
            Assert.Null(rules.CurrentUser);
        }

        [Fact]
        public void LoginChecksPasswordAndLoginRight()
        {
            RulesDB rules = TestDatabase.Connect();
            Assert.Equal("admin", rules.CurrentUser.Name);
            // A wrong password makes FindUser return null.
            Assert.Null(rules.FindUser("admin", "wrong"));

            string name = TestDatabase.NewUser(rules, "secret", "view_rules");
            rules.LoadSecurityProfile(false, false, "", "", null);
            UserProfile user = rules.FindUser(name, "secret");
            // A user lacking login_to_rules_studio is still found by password, but the login right
            // check fails. A check with '|' passes when any listed right is held.
            Assert.False(user.HasAccessRight("login_to_rules_studio", false));
            Assert.True(user.HasAccessRight("create_rules|view_rules", false));
            Assert.False(user.HasAccessRight("create_rules|modify_rules", false));
        }

        [Fact]
        public void ChangedPasswordIsNeededAtNextLogin()
        {
            RulesDB rules = TestDatabase.Connect();
            string name = TestDatabase.NewUser(rules, "old", "login_to_rules_studio");
            rules.LoadSecurityProfile(false, false, "", "", null);
            UserProfile user = rules.FindUser(name, "old");
            // The new password is hashed with RulesDB.HashPassword before ChangePassword stores
            // it. Only the new password logs in afterwards.
            user.Password = RulesDB.HashPassword("newer");

            Assert.True(rules.ChangePassword(user));

            RulesDB next = TestDatabase.Connect(name, "newer");
            Assert.Equal(name, next.CurrentUser.Name);
            Assert.Null(next.FindUser(name, "old"));
        }

        [Fact]
        public void MainWindowShowsUserRuleSetsAndRights()
        {
            RulesDB login = TestDatabase.Connect();
            string name = TestDatabase.NewUser(login, "pw", "login_to_rules_studio", "view_rules");
            login.LoadSecurityProfile(false, false, "", "", null);

            using (frmRuleStudio studio = new frmRuleStudio())
            {
                studio.ConnInfo.Catalog = TestDatabase.Catalog;
                // A user already logged in is taken without the login dialog.
                studio.RulesDB.CurrentUser = login.FindUser(name, "pw");
                studio.Show();

                // The title carries the user name. The create and security buttons are off for a
                // user with only login and view rights.
                Assert.Equal(String.Format("X-ruleStudio ({0})", name), studio.Text);
                Assert.False(TestDatabase.Field<ToolStripItem>(studio, "btnCreateNewRule").Enabled);
                Assert.False(TestDatabase.Field<ToolStripItem>(studio, "btnSecurity").Enabled);
                TreeView tree = TestDatabase.Field<CommonControls.CustomTree>(studio, "tvRules").BaseTree;
                // There is one top node per loaded rule-set database, and the first one is
                // selected.
                Assert.Equal(studio.RulesDB.Databases.Count, tree.Nodes.Count);
                Assert.Same(tree.Nodes[0], tree.SelectedNode);
                studio.Close();
            }
        }
    }
}
