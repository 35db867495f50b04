// STAND-IN for the licence server: it can't be reached from here, so this stand-in always answers
// "not registered" and the program runs as the purchase type asked for (Demo). No key, setting or
// date makes it answer otherwise.
using System.Windows.Forms;
using GenericUtilities;

namespace RulesStudio
{
    public static class LicenseChecker
    {
        /// <summary>
        /// Asks the licence server whether moduleName is registered. With tellUser, the user is
        /// told that the registration could not be confirmed.
        /// </summary>
        public static LicenseConfig CheckRegistration(string moduleName, Utilities.PurchaseType purchase, bool tellUser)
        {
            if (tellUser)
            {
                MessageBox.Show(string.Format("The registration of {0} could not be confirmed.\r\nThe product runs as {1}.", moduleName, purchase), "Registration");
            }

            return new LicenseConfig(false, purchase);
        }
    }
}
