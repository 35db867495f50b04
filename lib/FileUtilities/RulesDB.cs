using System;
using System.Collections.Generic;
using System.Data;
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

        public bool ConnectToDatabase(bool loadSecurity = true, bool authenticate = true, bool reconnect = true, UserProfile user = null)
        {
            throw new NotImplementedException();
        }

        public void RefreshDatabases(bool includeRemoved = false, bool ruleSetsOnly = false)
        {
            throw new NotImplementedException();
        }

        public void Clear()
        {
            throw new NotImplementedException();
        }

        public void LoadSecurityProfile(bool a, bool b, string c, string d, object e)
        {
            throw new NotImplementedException();
        }

        public UserProfile FindUser(string username, string password)
        {
            throw new NotImplementedException();
        }

        public bool ChangePassword(UserProfile user)
        {
            throw new NotImplementedException();
        }

        public DataTable GetUsers(bool all, bool b, object c)
        {
            throw new NotImplementedException();
        }

        public DataTable GetRules(bool all, object b)
        {
            throw new NotImplementedException();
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
