/*
 * Drives the studio's Help features through its real forms and utilities, and checks what they
 * produce. The About and System Info checks read the rendered text box of a frmAbout opened with a
 * base path and file name. The rule and user counts come from rows added to the test database.
 * Help and RunProcess are checked through the processes they start. The Help test swaps
 * MONO_HELP_VIEWER for a shell script and restores it afterwards.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using CommonControls;
using GenericUtilities;
using FileUtilities;

namespace RulesStudio.Tests
{
    /// <summary>
    /// The Help menu and the rest of the toolbar: About, License, System Info, Register,
    /// the company site.
    /// </summary>
    public class HelpTests
    {
        /// <summary>
        /// Shows the About form for one page and returns the text its txtPage box holds; BasePath
        /// and FileName must be set before Show, which is when the text is read.
        /// </summary>
        private static string _page(string basePath, string fileName)
        {
            using (frmAbout dlg = new frmAbout())
            {
                dlg.BasePath = basePath;
                dlg.FileName = fileName;
                dlg.Show();
                string text = ((TextBox)dlg.Controls.Find("txtPage", true)[0]).Text;
                dlg.Close();
                return text;
            }
        }

        [Fact]
        public void AboutAndLicenseShowTheirPagesWithTheSymbolsFilledIn()
        {
            using (frmRuleStudio studio = new frmRuleStudio())
            {
                string about = _page(Utilities.GetSystemSymbol("X_HelpFilesRootPath"), "about.html");
                Assert.StartsWith("X-ruleStudio\r\n\r\nVersion 6.2.21-build 3", about);
                Assert.Contains("Licensed to: Evaluation\r\n", about);
                // No "X_" or "<" left means every symbol was replaced and the markup was stripped
                // from the text.
                Assert.DoesNotContain("X_", about);
                Assert.DoesNotContain("<", about);

                Assert.Contains("- You may not copy", _page(Utilities.GetSystemSymbol("X_HelpFilesRootPath"), "license.html"));
                // The start's licence check refuses, so the menu keeps offering to register.
                Assert.Equal("Register", TestDatabase.Field<ToolStripItem>(studio, "btnRegistration").Text);
            }
        }

        /// <summary>
        /// Adds an active and a removed user, and an active and a removed rule; the page is found
        /// as the program finds it, from the program's folder src/bin/Debug.
        /// </summary>
        [Fact]
        public void SystemInfoCountsUsersAndRules()
        {
            RulesDB rules = TestDatabase.Connect();
            // The first of each pair of calls passes true and counts removed rows too, so two
            // inserted rows, one of them removed, add 2 to it and 1 to the other.
            Func<int[]> counts = () => new[] { rules.GetUsers(true, false, null).Rows.Count, rules.GetUsers(false, false, null).Rows.Count,
                                               rules.GetRules(true, null).Rows.Count, rules.GetRules(false, null).Rows.Count };
            int[] before = counts();
            // A fresh suffix keeps the names and ids unique across runs of the test against the
            // same database.
            string id = Guid.NewGuid().ToString("N");
            rules.DB.Execute("INSERT INTO users (name, removed) VALUES (@a, false), (@b, true)", "@a", "a" + id, "@b", "b" + id);
            rules.DB.Execute("INSERT INTO rules (id, rule_set_id, folder_id, name, removed) SELECT @a, id, id, 'A', false FROM rule_sets WHERE name = 'Default' " +
                             "UNION ALL SELECT @b, id, id, 'B', true FROM rule_sets WHERE name = 'Default'", "@a", "a" + id, "@b", "b" + id);

            int[] after = counts();
            // A removed rule left behind would make the main window ask to save it when closed.
            rules.DB.Execute("DELETE FROM rules WHERE id = @b", "@b", "b" + id);
            // For example, 3 users (2 active) before the inserts gives after = {5, 3, ...}.
            Assert.Equal(new[] { before[0] + 2, before[1] + 1, before[2] + 2, before[3] + 1 }, after);
            string[] symbols = { "RS_NumberOfAllUsers", "RS_NumberOfActiveUsers", "RS_NumberOfAllRules", "RS_NumberOfActiveRules" };
            // The counts become user symbols so the page renders the same numbers the database
            // returned.
            for (int i = 0; i < 4; i++)
            {
                Utilities.SetUserSymbol(symbols[i], after[i].ToString());
            }

            // Builds src/bin/Debug from the configured help folder; the page path then climbs two
            // levels back up to help.
            string programFolder = Path.Combine(Utilities.ConvertFilePath(Utilities.GetConfigString("helpFiles", null)), "..", "bin", "Debug");
            string page = _page(programFolder, "..\\..\\help\\system_info.html");
            Assert.Contains(String.Format("Users: {0} (active: {1})", after[0], after[1]), page);
            Assert.Contains(String.Format("Rules: {0} (active: {1})", after[2], after[3]), page);
        }

        /// <summary>
        /// Help > Help starts the viewer MONO_HELP_VIEWER names (here a script that writes down its
        /// argument) with the studio's help file, which is a CHM file.
        /// </summary>
        [Fact]
        public void HelpStartsTheViewerWithTheHelpFile()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string viewer = Path.Combine(dir, "viewer"), record = Path.Combine(dir, "argument");
            // Writing to a .tmp file and renaming it makes the record appear only once it is
            // complete, so the polling loop never reads half an argument.
            File.WriteAllText(viewer, String.Format("#!/bin/sh\nprintf %s \"$1\" > {0}.tmp && mv {0}.tmp {0}\n", record));
            Process.Start("chmod", "+x " + viewer).WaitForExit();

            string before = Environment.GetEnvironmentVariable("MONO_HELP_VIEWER");
            Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", viewer);
            try
            {
                using (frmRuleStudio studio = new frmRuleStudio())
                {
                    TestDatabase.Field<ToolStripItem>(studio, "btnHelp").PerformClick();
                }

                // Waits at most 100 × 100 ms, about ten seconds, for the script to run.
                for (int i = 0; i < 100 && !File.Exists(record); i++)
                {
                    Thread.Sleep(100);
                }
            }
            finally
            {
                // Restored even on failure, so later tests see the variable as it was.
                Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", before);
            }

            string chm = File.ReadAllText(record);
            Assert.Equal(Path.GetFullPath(Path.Combine(Utilities.GetSystemSymbol("X_HelpFilesRootPath"), "help_ruleStudio.chm")), Path.GetFullPath(chm));
            // The first four bytes must be the CHM header, so the path names a real help file.
            Assert.Equal("ITSF", Encoding.ASCII.GetString(File.ReadAllBytes(chm), 0, 4));
        }

        [Fact]
        public void RunProcessStartsWithoutWaitingAndPassesTheFileNames()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);

            DateTime start = DateTime.Now;
            // sleep runs for five seconds, so getting back in under four proves false does not
            // wait for the process.
            Assert.True(Utilities.RunProcess("sleep", "", false, new[] { "5" }));
            Assert.True((DateTime.Now - start).TotalSeconds < 4);

            Assert.True(Utilities.RunProcess("touch", "", true, new[] { Path.Combine(dir, "a"), "b", Path.Combine(dir, "c") }));
            // The files created show how the names reach the command line: dir/a and b end up as
            // one name joined by a comma, dir/c as another.
            Assert.True(File.Exists(Path.Combine(dir, "a,b")));
            Assert.True(File.Exists(Path.Combine(dir, "c")));

            // RunProcess tells the user what this returns; the test reads it without the message box.
            MethodInfo startProcess = typeof(Utilities).GetMethod("_startProcess", BindingFlags.NonPublic | BindingFlags.Static);
            Assert.NotNull(startProcess.Invoke(null, new object[] { "rundll32", "", false, new[] { "url.dll", "FileProtocolHandler", "https://example.org" } }));
        }
    }
}
