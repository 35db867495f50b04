using System;
using GenericUtilities;
using FileUtilities;
using Xunit;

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
        /// A RulesDB connected and logged in as the user, its rule sets and test cases loaded, the
        /// way frmRuleStudio_Load does it (the login handler answers in place of the dialog).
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
            rules.RefreshTestCases();
            return rules;
        }
    }
}
