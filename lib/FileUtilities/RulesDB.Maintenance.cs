using System;
using System.Collections.Generic;
using System.Data;
using GenericUtilities;

namespace FileUtilities
{
    /// <summary>
    /// Maintenance: rule sets, purge, the event log and the counts of users and rules.
    /// </summary>
    public partial class RulesDB
    {
        // The folders named by @folders and every folder under them.
        private const string _foldersBelow = "WITH RECURSIVE below AS (SELECT id FROM folders WHERE id = ANY(@folders) " +
                                             "UNION SELECT f.id FROM folders f JOIN below b ON f.parent_id = b.id) ";

        // The event log's date texts, as frmMaintenance writes them ("MM/dd/yyyy HH:mm:ss").
        private const string _eventLogDateFormat = "'MM/DD/YYYY HH24:MI:SS'";

        /// <summary>
        /// Writes the loaded rule sets whose root item's name, description or Protected differs
        /// from their RuleSetInfo (as edited in the maintenance tree), all of them or none. A name
        /// must be a proper symbol name; a name already used is refused by the database.
        /// </summary>
        public bool SaveChanges()
        {
            _resetErrors();
            List<GenericItemDatabase> changed = new List<GenericItemDatabase>();
            foreach (GenericItemDatabase db in _databases.Values)
            {
                GenericItem root = db.RootItem;
                if (root.ItemName == db.RuleSetInfo.Name && root.Description == db.RuleSetInfo.Description &&
                    root.Protected == db.RuleSetInfo.Protected)
                {
                    continue;
                }

                if (!Utilities.IsProperSymbolName(root.ItemName, false))
                {
                    _errors.Add(String.Format("Rule set name [{0}] can include only alphanumeric and underscore ('_') characters", root.ItemName));
                }

                changed.Add(db);
            }

            if (_errors.Count > 0)
            {
                return false;
            }

            if (!_db.InTransaction(() => changed.TrueForAll(db =>
                    _db.Execute("UPDATE rule_sets SET name = @name, description = @description, protected = @protected, modified = now() WHERE id = @id",
                                "@name", db.RootItem.ItemName, "@description", db.RootItem.Description, "@protected", db.RootItem.Protected,
                                "@id", db.RuleSetInfo.ID) == 1 &&
                    _db.Execute("UPDATE folders SET name = @name, description = @description, modified = now() WHERE id = @id",
                                "@name", db.RootItem.ItemName, "@description", db.RootItem.Description, "@id", db.RuleSetInfo.ID) == 1)))
            {
                return _fail("Failed to save the rule sets");
            }

            foreach (GenericItemDatabase db in changed)
            {
                LogEvent("RULESET", String.Format("User [{0}] changed rule set [{1}]", _currentUser.Name, db.RootItem.ItemName));
                db.RuleSetInfo.Name = db.RootItem.ItemName;
                db.RuleSetInfo.Description = db.RootItem.Description;
                db.RuleSetInfo.Protected = db.RootItem.Protected;
                db.RootItem.ResetItemProperties();
            }

            return true;
        }

        /// <summary>
        /// Creates a rule set with its root folder and gives it to the current user. A name
        /// already used is refused by the database.
        /// </summary>
        public bool SaveRuleSet(string name, string description, bool isProtected)
        {
            _resetErrors();
            string id = Guid.NewGuid().ToString().ToUpper();
            if (!_db.InTransaction(() =>
                    _db.Execute("INSERT INTO rule_sets (id, name, description, protected) VALUES (@id, @name, @description, @protected)",
                                "@id", id, "@name", name, "@description", description, "@protected", isProtected) == 1 &&
                    _db.Execute("INSERT INTO folders (id, rule_set_id, parent_id, name, description) VALUES (@id, @id, NULL, @name, @description)",
                                "@id", id, "@name", name, "@description", description) == 1 &&
                    _db.Execute("INSERT INTO user_rule_sets (user_name, rule_set_id) VALUES (@user, @id)",
                                "@user", _currentUser.Name, "@id", id) == 1))
            {
                return _fail(String.Format("Failed to create rule set [{0}]", name));
            }

            LogEvent("RULESET", String.Format("User [{0}] created rule set [{1}]", _currentUser.Name, name));
            return true;
        }

        /// <summary>
        /// Deletes the rules and folders for good, a folder with everything under it, their test
        /// cases and runs, and the overrides left pointing at nothing: all of them or none. Each
        /// needs the current user's purge_rules or purge_folders right. Messages lists what was
        /// done.
        /// </summary>
        public bool Purge(List<GenericItem> items)
        {
            _resetErrors();
            List<string> rules = new List<string>();
            List<string> folders = new List<string>();
            foreach (GenericItem item in items)
            {
                bool isRule = item.ItemType == GenericItem.ItemTypes.rule;
                if (!_currentUser.HasAccessRight(isRule ? "purge_rules" : "purge_folders", false))
                {
                    _errors.Add(String.Format("User [{0}] may not purge {1} [{2}]", _currentUser.Name, item.TypeName.ToLower(), item.ItemFullPath));
                }

                (isRule ? rules : folders).Add(item.ItemID);
            }

            if (_errors.Count > 0)
            {
                return false;
            }

            if (!_db.InTransaction(() =>
                    _db.Execute(_foldersBelow + "DELETE FROM rules WHERE id = ANY(@rules) OR folder_id IN (SELECT id FROM below)",
                                "@folders", folders.ToArray(), "@rules", rules.ToArray()) >= 0 &&
                    _db.Execute(_foldersBelow + "DELETE FROM folders WHERE id IN (SELECT id FROM below)", "@folders", folders.ToArray()) >= 0 &&
                    _db.Execute("DELETE FROM overrides WHERE requester_id NOT IN (SELECT id FROM rules UNION SELECT id FROM folders) " +
                                "OR target_id NOT IN (SELECT id FROM rules UNION SELECT id FROM folders)") >= 0))
            {
                return _fail("Failed to purge");
            }

            foreach (GenericItem item in items)
            {
                string text = String.Format("{0} [{1}] purged", item.TypeName, item.ItemFullPath);
                _messages.Add(text);
                LogEvent("PURGE", String.Format("User [{0}]: {1}", _currentUser.Name, text));
            }

            return true;
        }

        /// <summary>
        /// The event log's entries (Created, EventType, EventText) from the second in from to the
        /// end of the second in to, oldest first; texts are "MM/dd/yyyy HH:mm:ss", an empty one sets
        /// no limit. Null when the query fails (a text of another form included): DB.LastError tells.
        /// </summary>
        public DataTable GetEventLog(string from, string to)
        {
            return _db.Query("SELECT created AS \"Created\", event_type AS \"EventType\", event_text AS \"EventText\" FROM event_log " +
                             "WHERE created >= COALESCE(to_timestamp(NULLIF(@from, ''), " + _eventLogDateFormat + ")::timestamp, '-infinity') " +
                             "AND created < COALESCE(to_timestamp(NULLIF(@to, ''), " + _eventLogDateFormat + ")::timestamp + interval '1 second', 'infinity') " +
                             "ORDER BY created, id",
                             "@from", from, "@to", to);
        }

        /// <summary>
        /// The users: every one with all, else those not removed. The program passes false and
        /// null for b and c, which add nothing.
        /// </summary>
        public DataTable GetUsers(bool all, bool b, object c)
        {
            return _db.Query("SELECT name, description, removed FROM users WHERE @all OR NOT removed ORDER BY name", "@all", all);
        }

        /// <summary>
        /// The rules of every rule set: every one with all, else those not removed. The program
        /// passes null for b, which adds nothing.
        /// </summary>
        public DataTable GetRules(bool all, object b)
        {
            return _db.Query("SELECT id, rule_set_id, folder_id, name, removed FROM rules WHERE @all OR NOT removed ORDER BY name", "@all", all);
        }
    }
}
