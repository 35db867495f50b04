/*
 * Starts the rules studio window after copying any recognized command-line switches into its
 * connection settings and rule set name. Any exception thrown while building the window, applying
 * switches or running it is shown in a message box instead of ending the process silently.
 */
using System;
using System.Windows.Forms;
using GenericUtilities;
using StialRuntime;


namespace RulesStudio
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(String[] args)
        {
            // These two calls must come before any form is created, because
            // SetCompatibleTextRenderingDefault throws once a window exists.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            try
            {
                frmRuleStudio mainStudio = new frmRuleStudio();
                if (args.Length > 0)
                {
                    // Each argument is tested against the switches in turn, and the first match
                    // wins. Unrecognized arguments are ignored, and a repeated switch keeps its
                    // last value.
                    foreach (String arg in args)
                    {
                        if (Utilities.IsArgument(arg, "-type"))
                            mainStudio.ConnInfo.Server.Type = Utilities.GetArgument(arg, "-type");
                        else if (Utilities.IsArgument(arg, "-server"))
                            mainStudio.ConnInfo.Server.IpAddress = Utilities.GetArgument(arg, "-server");
                        else if (Utilities.IsArgument(arg, "-catalog"))
                            mainStudio.ConnInfo.Catalog = Utilities.GetArgument(arg, "-catalog");
                        else if (Utilities.IsArgument(arg, "-username"))
                            mainStudio.ConnInfo.Server.Username = Utilities.GetArgument(arg, "-username");
                        else if (Utilities.IsArgument(arg, "-password"))
                            mainStudio.ConnInfo.Server.Password = Utilities.GetArgument(arg, "-password");
                        else if (Utilities.IsArgument(arg, "-ruleset"))
                            mainStudio.RuleSetName = Utilities.GetArgument(arg, "-ruleset");
                    }
                }
                // Run shows the form and blocks until it closes, so all switch values are set
                // before the window first appears.
                Application.Run(mainStudio);
            }
            catch (Exception ex)
            {
                MessageBox.Show(String.Format("ERROR: {0}\r\nStack Trace:\r\n{1}", ex.Message, ex.StackTrace));
            }

        }
    }
}
