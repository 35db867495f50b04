using System;
using System.Collections.Generic;
using GenericUtilities;

namespace FileUtilities
{
    /// <summary>
    /// Security changes made in frmSecurity: users, roles and rights saved and removed, users
    /// restored and passwords reset. Each change is written in one transaction and logged.
    /// </summary>
    public partial class RulesDB
    {
        /// <summary>
        /// Stores a user with its description, CanChangePassword, WindowsAccount, roles, rights and
        /// rule sets (a new one with its Password and NeedToChangePassword too), a role with its
        /// rights, or a right. Adding a name that exists fails.
        /// </summary>
        public bool SaveProfile(GenericProfile item, bool isNew)
        {
            UserProfile user = item as UserProfile;
            string owner = user != null ? "user_name" : "role_name";
            string sql;
            if (user != null)
            {
                sql = isNew
                    ? "INSERT INTO users (name, description, can_change_password, windows_account, password, need_to_change_password) " +
                      "VALUES (@name, @description, @canChange, @windowsAccount, @password, @needChange)"
                    : "UPDATE users SET description = @description, can_change_password = @canChange, windows_account = @windowsAccount, " +
                      "modified = now() WHERE name = @name";
            }
            else
            {
                sql = String.Format(isNew ? "INSERT INTO {0} (name, description) VALUES (@name, @description)"
                                          : "UPDATE {0} SET description = @description WHERE name = @name",
                                    item is RoleProfile ? "roles" : "rights");
            }

            return _change(item, isNew ? "added" : "modified", () =>
                _db.Execute(sql, "@name", item.Name, "@description", item.Description,
                            "@canChange", user != null && user.CanChangePassword,
                            "@windowsAccount", user != null && user.WindowsAccount,
                            "@password", user == null ? String.Empty : user.Password,
                            "@needChange", user != null && user.NeedToChangePassword) >= 0
                && (item is RightProfile || _saveLinks(user != null ? "user_rights" : "role_rights", owner, "right_name", item.Name, item.Rights.Keys))
                && (user == null || (_saveLinks("user_roles", owner, "role_name", item.Name, item.Roles.Keys)
                                     && _saveLinks("user_rule_sets", owner, "rule_set_id", item.Name, item.RuleSets.Keys))));
        }

        /// <summary>
        /// A user is kept, marked removed (RestoreUser brings it back); a role or a right is deleted
        /// with its assignments.
        /// </summary>
        public bool RemoveProfile(GenericProfile item)
        {
            string sql = item is UserProfile
                ? "UPDATE users SET removed = true, modified = now() WHERE name = @name"
                : String.Format("DELETE FROM {0} WHERE name = @name", item is RoleProfile ? "roles" : "rights");
            return _change(item, "removed", () => _db.Execute(sql, "@name", item.Name) >= 0);
        }

        public bool RestoreUser(UserProfile user)
        {
            return _change(user, "restored", () =>
                _db.Execute("UPDATE users SET removed = false, modified = now() WHERE name = @name", "@name", user.Name) >= 0);
        }

        /// <summary>
        /// Gives the user this password, which the user must change at the next log-in.
        /// </summary>
        public bool ResetPassword(UserProfile user, string password)
        {
            string hash = HashPassword(password);
            if (!_change(user, "password reset", () =>
                    _db.Execute("UPDATE users SET password = @password, need_to_change_password = true, modified = now() WHERE name = @name",
                                "@password", hash, "@name", user.Name) >= 0))
            {
                return false;
            }

            user.Password = hash;
            user.NeedToChangePassword = true;
            return true;
        }

        /// <summary>
        /// Replaces the rows of table that belong to owner with one row for each of items.
        /// </summary>
        private bool _saveLinks(string table, string ownerColumn, string itemColumn, string owner, IEnumerable<string> items)
        {
            if (_db.Execute(String.Format("DELETE FROM {0} WHERE {1} = @owner", table, ownerColumn), "@owner", owner) < 0)
            {
                return false;
            }

            foreach (string item in items)
            {
                if (_db.Execute(String.Format("INSERT INTO {0} ({1}, {2}) VALUES (@owner, @item)", table, ownerColumn, itemColumn),
                                "@owner", owner, "@item", item) < 0)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Runs work in one transaction and logs the change (e.g. "User [x] added"); false with
        /// the reason in Errors when it fails.
        /// </summary>
        private bool _change(GenericProfile item, string what, Func<bool> work)
        {
            _resetErrors();
            string text = String.Format("{0} [{1}] {2}", item.ItemTypeName, item.Name, what);
            if (!_db.InTransaction(work))
            {
                return _fail(text + " failed");
            }

            LogEvent("SECURITY", text);
            return true;
        }
    }
}
