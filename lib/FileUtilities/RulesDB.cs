using System;
using System.Collections.Generic;
using System.Data;
using System.Security.Cryptography;
using System.Text;
using DbServices;
using GenericUtilities;

namespace FileUtilities
{
    /// <summary>
    /// The program's rules database (db/schema.sql): connection and log-in, the security profile,
    /// the rule sets with their folders and rules, test cases and runs, maintenance and the event
    /// log. A failing call returns false or null and leaves its messages in Errors.
    /// </summary>
    public partial class RulesDB
    {
        private DbConnection _db = new DbConnection();
        private ConnectionInfo _connInfo;
        private EventNotification _authenticationEvent;
        private UserProfile _currentUser;
        private string _moduleName = String.Empty;
        private string _ruleSetID = String.Empty;
        private string _ruleSetName = String.Empty;
        private List<string> _errors = new List<string>();
        private List<string> _messages = new List<string>();
        private Dictionary<string, GenericItemDatabase> _databases = new Dictionary<string, GenericItemDatabase>();
        private Dictionary<string, UserProfile> _users = new Dictionary<string, UserProfile>(StringComparer.OrdinalIgnoreCase);
        private Dictionary<string, RoleProfile> _roles = new Dictionary<string, RoleProfile>(StringComparer.OrdinalIgnoreCase);
        private Dictionary<string, RightProfile> _rights = new Dictionary<string, RightProfile>(StringComparer.OrdinalIgnoreCase);

        public RulesDB(bool loadAll)
        {
        }

        public EventNotification AuthenticationEvent
        {
            get { return _authenticationEvent; }
            set { _authenticationEvent = value; }
        }

        public ConnectionInfo ConnInfo
        {
            get { return _connInfo; }
            set { _connInfo = value; }
        }

        public UserProfile CurrentUser
        {
            get { return _currentUser; }
            set { _currentUser = value; }
        }

        public DbConnection DB
        {
            get { return _db; }
        }

        /// <summary>
        /// The open connection, shared by a copy of this RulesDB.
        /// </summary>
        public DbConnection DbConnection
        {
            get { return _db; }
            set { _db = value; }
        }

        public string ModuleName
        {
            get { return _moduleName; }
            set { _moduleName = value; }
        }

        public string RuleSetID
        {
            get { return _ruleSetID; }
            set { _ruleSetID = value; }
        }

        /// <summary>
        /// When set, only the rule set of this name is loaded.
        /// </summary>
        public string RuleSetName
        {
            get { return _ruleSetName; }
            set { _ruleSetName = value; }
        }

        public List<string> Errors
        {
            get { return _errors; }
        }

        public List<string> Messages
        {
            get { return _messages; }
        }

        /// <summary>
        /// The loaded rule sets, by rule set ID.
        /// </summary>
        public Dictionary<string, GenericItemDatabase> Databases
        {
            get { return _databases; }
        }

        public Dictionary<string, RoleProfile> Roles
        {
            get { return _roles; }
        }

        public Dictionary<string, RightProfile> Rights
        {
            get { return _rights; }
        }

        public Dictionary<string, UserProfile> Users
        {
            get { return _users; }
        }

        /// <summary>
        /// Connects to the database that ConnInfo names (or keeps the shared connection open when
        /// reconnect is false), loads the security profile and has the user log in through
        /// AuthenticationEvent (data: ConnInfo), unless a user is given. False when no user logged
        /// in; a database that can't be reached or read leaves its messages in Errors.
        /// </summary>
        public bool ConnectToDatabase(bool loadSecurity = true, bool authenticate = true, bool reconnect = true, UserProfile user = null)
        {
            _resetErrors();
            if (reconnect || !_db.IsOpen)
            {
                if (!String.Equals(_connInfo.Server.Type, "postgres", StringComparison.OrdinalIgnoreCase))
                {
                    _errors.Add(String.Format("Database type [{0}] is not supported; use postgres", _connInfo.Server.Type));
                    return true;
                }

                if (!_db.Open(_connInfo.Server.IpAddress, _connInfo.Catalog, _connInfo.Server.Username, _connInfo.Server.Password))
                {
                    _errors.Add(String.Format("Failed to connect to database [{0}] on [{1}]: {2}", _connInfo.Catalog, _connInfo.Server.IpAddress, _db.LastError));
                    return true;
                }
            }

            _connInfo.RefNameUsed = String.Format("{0}://{1}/{2}", _connInfo.Server.Type, _connInfo.Server.IpAddress, _connInfo.Catalog);
            if (loadSecurity && !LoadSecurityProfile(false, false, String.Empty, String.Empty, null))
            {
                return true;
            }

            if (user != null)
            {
                _currentUser = user;
                return true;
            }

            if (authenticate)
            {
                object result = _authenticationEvent == null ? null : _authenticationEvent("authenticate", _connInfo);
                if (!(result is int) || (int)result != (int)Utilities.AuthenticationResult.Authenticated || _currentUser == null)
                {
                    return false;
                }

                LogEvent("LOGIN", String.Format("User [{0}] logged in to {1}", _currentUser.Name, _moduleName));
            }

            return true;
        }

        /// <summary>
        /// Loads the rule sets: every one with allRuleSets, else those of the current user (only
        /// the one named RuleSetName when that is set); each with its folders, rules and overrides
        /// unless headersOnly. Removed items are loaded (marked Removed) only with allRuleSets (for
        /// maintenance): the studio's tree shows, saves and asks about pending removals only.
        /// </summary>
        public bool RefreshDatabases(bool headersOnly = false, bool allRuleSets = false)
        {
            _resetErrors();
            _databases.Clear();
            DataTable ruleSets = _db.Query("SELECT id, name, description, protected, created, modified FROM rule_sets " +
                                           "WHERE (@all OR id IN (SELECT rule_set_id FROM user_rule_sets WHERE user_name = @user)) " +
                                           "AND (@name = '' OR name = @name) ORDER BY name",
                                           "@all", allRuleSets, "@user", _currentUser == null ? String.Empty : _currentUser.Name,
                                           "@name", _ruleSetName ?? String.Empty);
            if (ruleSets == null)
            {
                return _fail("Failed to load rule sets");
            }

            foreach (DataRow row in ruleSets.Rows)
            {
                GenericItem root = new GenericItem();
                _readItem(root, row, GenericItem.ItemTypes.rootFolder);
                root.RootID = root.ItemID;
                root.Protected = (bool)row["protected"];
                root.ResetItemProperties();

                GenericItemDatabase db = new GenericItemDatabase(root);
                db.RuleSetInfo.ID = root.ItemID;
                db.RuleSetInfo.Name = root.ItemName;
                db.RuleSetInfo.Description = root.Description;
                db.RuleSetInfo.Protected = root.Protected;
                _databases[root.ItemID] = db;

                if (!headersOnly && !_loadItems(db, allRuleSets))
                {
                    return false;
                }
            }

            return headersOnly || _loadOverrides();
        }

        private bool _loadItems(GenericItemDatabase db, bool withRemoved)
        {
            string id = db.RootItem.ItemID;
            DataTable folders = _db.Query("SELECT id, parent_id, name, description, data_type, removed, version, created, modified " +
                                          "FROM folders WHERE rule_set_id = @id AND parent_id IS NOT NULL AND (@all OR NOT removed) ORDER BY name", "@id", id, "@all", withRemoved);
            DataTable rules = _db.Query("SELECT id, folder_id, name, description, data_type, script, removed, version, created, modified " +
                                        "FROM rules WHERE rule_set_id = @id AND (@all OR NOT removed) ORDER BY name", "@id", id, "@all", withRemoved);
            if (folders == null || rules == null)
            {
                return _fail("Failed to load rule set " + db.RootItem.ItemName);
            }

            Dictionary<string, GenericItem> parents = new Dictionary<string, GenericItem>();
            parents[id] = db.RootItem;
            foreach (DataRow row in folders.Rows)
            {
                GenericItem folder = new GenericItem();
                _readItem(folder, row, GenericItem.ItemTypes.folder);
                db.AddItem(folder.ItemID, folder, true);
                parents[folder.ItemID] = folder;
            }

            foreach (DataRow row in folders.Rows)
            {
                _attach(parents, (string)row["parent_id"], parents[(string)row["id"]]);
            }

            foreach (DataRow row in rules.Rows)
            {
                RuleDetail rule = new RuleDetail((string)row["id"], id, (string)row["name"], (string)row["script"]);
                _readItem(rule, row, GenericItem.ItemTypes.rule);
                db.AddItem(rule.ItemID, rule, false);
                _attach(parents, (string)row["folder_id"], rule);
            }

            db.RefreshFolderPaths();
            return true;
        }

        /// <summary>
        /// Puts item under its parent (the root when the parent is gone) and takes its loaded state
        /// as the saved one.
        /// </summary>
        private void _attach(Dictionary<string, GenericItem> parents, string parentId, GenericItem item)
        {
            GenericItem parent;
            if (!parents.TryGetValue(parentId, out parent))
            {
                parent = item.Database.RootItem;
            }

            parent.AddChild(item);
            item.ResetItemProperties();
        }

        private void _readItem(GenericItem item, DataRow row, GenericItem.ItemTypes itemType)
        {
            item.ItemID = (string)row["id"];
            item.ItemName = (string)row["name"];
            item.Description = (string)row["description"];
            item.ItemType = itemType;
            item.Created = (DateTime)row["created"];
            item.Modified = (DateTime)row["modified"];
            if (itemType != GenericItem.ItemTypes.rootFolder)
            {
                item.DataType = (string)row["data_type"];
                item.Removed = (bool)row["removed"];
                item.Version = (int)row["version"];
            }
        }

        /// <summary>
        /// Links each loaded requester to the loaded item it may override.
        /// </summary>
        private bool _loadOverrides()
        {
            DataTable overrides = _db.Query("SELECT requester_id, target_id FROM overrides");
            if (overrides == null)
            {
                return _fail("Failed to load overrides");
            }

            foreach (DataRow row in overrides.Rows)
            {
                GenericItem requester = FindItem((string)row["requester_id"]);
                GenericItem target = FindItem((string)row["target_id"]);
                if (requester != null && target != null)
                {
                    requester.ItemsToOverride[target.ItemID] = target;
                    target.ItemsThatOverride[requester.ItemID] = requester;
                }
            }

            return true;
        }

        /// <summary>
        /// The loaded rule or folder with this ID, or null.
        /// </summary>
        public GenericItem FindItem(string itemId)
        {
            foreach (GenericItemDatabase db in _databases.Values)
            {
                GenericItem item;
                if (db.Items.TryGetValue(itemId, out item) || db.Folders.TryGetValue(itemId, out item))
                {
                    return item;
                }
            }

            return null;
        }

        /// <summary>
        /// Forgets the loaded rule sets.
        /// </summary>
        public void Clear()
        {
            _resetErrors();
            _databases.Clear();
        }

        /// <summary>
        /// Loads the rights, the roles with their rights, and the users (only those not removed
        /// with activeUsersOnly, only the one named userName when that is not empty) with their
        /// roles, rights and rule sets.
        /// </summary>
        public bool LoadSecurityProfile(bool activeUsersOnly, bool skipUsers, string userName, string roleName, object owner)
        {
            DataTable rights = _db.Query("SELECT name, description, core FROM rights ORDER BY name");
            DataTable roles = _db.Query("SELECT name, description, core FROM roles WHERE (@role = '' OR name = @role) ORDER BY name", "@role", roleName ?? String.Empty);
            DataTable roleRights = _db.Query("SELECT role_name, right_name FROM role_rights");
            if (rights == null || roles == null || roleRights == null)
            {
                return _fail("Failed to load the security profile");
            }

            _rights.Clear();
            _roles.Clear();
            _users.Clear();
            foreach (DataRow row in rights.Rows)
            {
                RightProfile right = new RightProfile((string)row["name"], (string)row["description"]);
                right.Core = (bool)row["core"];
                _rights[right.Name] = right;
            }

            foreach (DataRow row in roles.Rows)
            {
                RoleProfile role = new RoleProfile((string)row["name"], (string)row["description"]);
                role.Core = (bool)row["core"];
                _roles[role.Name] = role;
            }

            foreach (DataRow row in roleRights.Rows)
            {
                RoleProfile role;
                if (_roles.TryGetValue((string)row["role_name"], out role))
                {
                    role.Rights[(string)row["right_name"]] = _rights[(string)row["right_name"]];
                }
            }

            return skipUsers || _loadUsers(activeUsersOnly, userName ?? String.Empty);
        }

        private bool _loadUsers(bool activeUsersOnly, string userName)
        {
            DataTable users = _db.Query("SELECT name, password, description, can_change_password, need_to_change_password, windows_account, removed " +
                                        "FROM users WHERE (NOT @active OR NOT removed) AND (@user = '' OR name = @user) ORDER BY name",
                                        "@active", activeUsersOnly, "@user", userName);
            DataTable userRoles = _db.Query("SELECT user_name, role_name FROM user_roles");
            DataTable userRights = _db.Query("SELECT user_name, right_name FROM user_rights");
            DataTable userRuleSets = _db.Query("SELECT u.user_name, u.rule_set_id, r.name FROM user_rule_sets u JOIN rule_sets r ON r.id = u.rule_set_id");
            if (users == null || userRoles == null || userRights == null || userRuleSets == null)
            {
                return _fail("Failed to load users");
            }

            foreach (DataRow row in users.Rows)
            {
                UserProfile user = new UserProfile((string)row["name"], (string)row["description"]);
                user.Password = (string)row["password"];
                user.CanChangePassword = (bool)row["can_change_password"];
                user.NeedToChangePassword = (bool)row["need_to_change_password"];
                user.WindowsAccount = (bool)row["windows_account"];
                user.Removed = (bool)row["removed"];
                _users[user.Name] = user;
            }

            UserProfile owner;
            foreach (DataRow row in userRoles.Rows)
            {
                RoleProfile role;
                if (_users.TryGetValue((string)row["user_name"], out owner) && _roles.TryGetValue((string)row["role_name"], out role))
                {
                    owner.Roles[role.Name] = role;
                }
            }

            foreach (DataRow row in userRights.Rows)
            {
                if (_users.TryGetValue((string)row["user_name"], out owner))
                {
                    owner.Rights[(string)row["right_name"]] = _rights[(string)row["right_name"]];
                }
            }

            foreach (DataRow row in userRuleSets.Rows)
            {
                if (_users.TryGetValue((string)row["user_name"], out owner))
                {
                    owner.RuleSets[(string)row["rule_set_id"]] = (string)row["name"];
                }
            }

            return true;
        }

        /// <summary>
        /// The loaded user of this name whose password is this one (any password when it is null),
        /// or null.
        /// </summary>
        public UserProfile FindUser(string username, string password)
        {
            UserProfile user;
            if (username == null || !_users.TryGetValue(username, out user))
            {
                return null;
            }

            return (password == null || user.Password == HashPassword(password)) ? user : null;
        }

        /// <summary>
        /// Stores the user's new password (UserProfile.Password); the user no longer needs to
        /// change it.
        /// </summary>
        public bool ChangePassword(UserProfile user)
        {
            _resetErrors();
            if (_db.Execute("UPDATE users SET password = @password, need_to_change_password = false, modified = now() WHERE name = @name",
                            "@password", user.Password, "@name", user.Name) != 1)
            {
                return _fail("Failed to change the password of " + user.Name);
            }

            user.NeedToChangePassword = false;
            LogEvent("PASSWORD", String.Format("User [{0}] changed the password", user.Name));
            return true;
        }

        /// <summary>
        /// The SHA-256 of the password's UTF-8 bytes, as lower-case hex: what the users table keeps.
        /// </summary>
        public static string HashPassword(string password)
        {
            using (SHA256 sha = SHA256.Create())
            {
                StringBuilder hex = new StringBuilder();
                foreach (byte b in sha.ComputeHash(Encoding.UTF8.GetBytes(password)))
                {
                    hex.Append(b.ToString("x2"));
                }

                return hex.ToString();
            }
        }

        /// <summary>
        /// Writes an entry to the event log.
        /// </summary>
        public void LogEvent(string eventType, string eventText)
        {
            _db.Execute("INSERT INTO event_log (event_type, event_text, user_name) VALUES (@type, @text, @user)",
                        "@type", eventType, "@text", eventText, "@user", _currentUser == null ? String.Empty : _currentUser.Name);
        }

        /// <summary>
        /// Starts a call: clears Errors and Messages.
        /// </summary>
        private void _resetErrors()
        {
            _errors.Clear();
            _messages.Clear();
        }

        /// <summary>
        /// Records the database's last error in Errors and returns false.
        /// </summary>
        private bool _fail(string what)
        {
            _errors.Add(String.Format("{0}: {1}", what, _db.LastError));
            return false;
        }
    }
}
