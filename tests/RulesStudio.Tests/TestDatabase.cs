using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GenericUtilities;
using FileUtilities;
using Xunit;

// Windows Forms under Mono wants one thread at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RulesStudio.Tests
{
    /// <summary>
    /// The test database: the catalog named by RULES_DB ("rules" when unset) on this machine,
    /// loaded by db/setup.sh.
    /// </summary>
    public static class TestDatabase
    {
        public static string Catalog
        {
            get { return Environment.GetEnvironmentVariable("RULES_DB") ?? "rules"; }
        }

        public static ConnectionInfo ConnInfo()
        {
            ConnectionInfo connInfo = new ConnectionInfo(null);
            connInfo.Catalog = Catalog;
            return connInfo;
        }

        /// <summary>
        /// A RulesDB connected and logged in as the user, its rule sets loaded, the way
        /// frmRuleStudio_Load does it (the login handler answers in place of the dialog). Tests
        /// that need the test cases call RefreshTestCases.
        /// </summary>
        public static RulesDB Connect(string username = "admin", string password = "admin")
        {
            RulesDB rules = new RulesDB(true);
            rules.ModuleName = "X-ruleStudio";
            rules.ConnInfo = ConnInfo();
            rules.AuthenticationEvent = (cmd, data) =>
            {
                rules.CurrentUser = rules.FindUser(username, password);
                return (int)Utilities.AuthenticationResult.Authenticated;
            };
            Assert.True(rules.ConnectToDatabase());
            rules.RefreshDatabases(false, false);
            return rules;
        }

        /// <summary>
        /// Adds a user with this password holding these rights and every rule set; returns its
        /// name.
        /// </summary>
        public static string NewUser(RulesDB rules, string password, params string[] rights)
        {
            string name = "user_" + Guid.NewGuid().ToString("N").Substring(0, 12);
            Assert.Equal(1, rules.DB.Execute("INSERT INTO users (name, password) VALUES (@n, @p)", "@n", name, "@p", RulesDB.HashPassword(password)));
            foreach (string right in rights)
            {
                rules.DB.Execute("INSERT INTO user_rights (user_name, right_name) VALUES (@n, @r)", "@n", name, "@r", right);
            }

            rules.DB.Execute("INSERT INTO user_rule_sets (user_name, rule_set_id) SELECT @n, id FROM rule_sets", "@n", name);
            return name;
        }

        /// <summary>
        /// Runs open, which shows a modal dialog or message box, and hands each modal form that
        /// shows meanwhile to answer, which closes it.
        /// </summary>
        public static void Answer(System.Action open, Action<Form> answer)
        {
            using (Timer timer = new Timer())
            {
                timer.Interval = 100;
                timer.Tick += (sender, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(form => form.Modal).ToList())
                    {
                        answer(form);
                    }
                };
                timer.Start();
                open();
            }
        }

        /// <summary>
        /// A private control of a form.
        /// </summary>
        public static T Field<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }
    }
}
