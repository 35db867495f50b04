using System;
using System.Windows.Forms;

namespace GenericUtilities
{
    /// <summary>
    /// A user: the rights it holds directly and through its roles, its rule sets, its password
    /// (kept as the SHA-256 hex of the text) and its account flags.
    /// </summary>
    public class UserProfile : GenericProfile
    {
        private string _password = String.Empty;
        private bool _canChangePassword = true;
        private bool _needToChangePassword;
        private bool _windowsAccount;
        private bool _removed;

        public UserProfile(string name, string description) : base(name, description)
        {
        }

        public override string ItemTypeName
        {
            get { return "User"; }
        }

        /// <summary>
        /// The SHA-256 hex of the user's password.
        /// </summary>
        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        public bool CanChangePassword
        {
            get { return _canChangePassword; }
            set { _canChangePassword = value; }
        }

        public bool NeedToChangePassword
        {
            get { return _needToChangePassword; }
            set { _needToChangePassword = value; }
        }

        public bool WindowsAccount
        {
            get { return _windowsAccount; }
            set { _windowsAccount = value; }
        }

        public bool Removed
        {
            get { return _removed; }
            set { _removed = value; }
        }

        /// <summary>
        /// True when the user holds any of the rights in rights ("a|b|c"), directly or through one
        /// of its roles. A removed user holds none. With tellUser, a refusal is explained to the
        /// user.
        /// </summary>
        public bool HasAccessRight(string rights, bool tellUser)
        {
            if (!_removed)
            {
                foreach (string right in rights.Split('|'))
                {
                    if (FindRight(right) != null)
                    {
                        return true;
                    }

                    foreach (RoleProfile role in Roles.Values)
                    {
                        if (role.FindRight(right) != null)
                        {
                            return true;
                        }
                    }
                }
            }

            if (tellUser)
            {
                MessageBox.Show(String.Format("User [{0}] does not have the access right [{1}]", Name, rights.Replace("|", " or ")), "Access Denied");
            }

            return false;
        }
    }
}
