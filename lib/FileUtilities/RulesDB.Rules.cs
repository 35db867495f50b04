using System;
using System.Collections.Generic;
using GenericUtilities;

namespace FileUtilities
{
    /// <summary>
    /// Saving rules and folders (with their overrides). Each save is one transaction and leaves an
    /// entry in the event log.
    /// </summary>
    public partial class RulesDB
    {
        private const string _itemColumns = "@id, @ruleSet, @parent, @name, @description, @dataType, @removed, @version";

        /// <summary>
        /// Writes the rule with its overrides and test cases: inserted when new, else updated
        /// (folder, name, description, script, removal mark); a changed script of a saved rule
        /// raises its version. The rule's flags are left for the caller to reset.
        /// </summary>
        public bool SaveRule(RuleDetail rule)
        {
            _resetErrors();
            int version = !rule.NewItem && rule.ScriptText != rule.OriginalScriptText ? rule.Version + 1 : rule.Version;
            string sql = rule.NewItem ?
                "INSERT INTO rules (id, rule_set_id, folder_id, name, description, data_type, removed, version, script) VALUES (" + _itemColumns + ", @script)" :
                "UPDATE rules SET rule_set_id = @ruleSet, folder_id = @parent, name = @name, description = @description, data_type = @dataType, removed = @removed, version = @version, script = @script, modified = now() WHERE id = @id";
            bool saved = _db.InTransaction(() =>
                _db.Execute(sql, _itemParameters(rule, version, "@script", rule.ScriptText)) == 1 &&
                _saveOverrides(rule) &&
                _saveTestCases(rule) &&
                _logSave(rule, String.Format("version {0}", version)));
            if (!saved)
            {
                return _failSave(rule);
            }

            rule.Version = version;
            return true;
        }

        /// <summary>
        /// Inserts a folder created in the tree.
        /// </summary>
        public bool SaveNewFolder(GenericItem folder)
        {
            _resetErrors();
            string sql = "INSERT INTO folders (id, rule_set_id, parent_id, name, description, data_type, removed, version) VALUES (" + _itemColumns + ")";
            bool saved = _db.InTransaction(() =>
                _db.Execute(sql, _itemParameters(folder, folder.Version)) == 1 &&
                _saveOverrides(folder) &&
                _logSave(folder, String.Empty));
            return saved || _failSave(folder);
        }

        /// <summary>
        /// Updates a saved folder (parent, name, description, removal mark). A folder removed now
        /// takes every folder and rule under it along.
        /// </summary>
        public bool SaveFolder(GenericItem folder)
        {
            _resetErrors();
            string sql = "UPDATE folders SET rule_set_id = @ruleSet, parent_id = @parent, name = @name, description = @description, data_type = @dataType, removed = @removed, version = @version, modified = now() WHERE id = @id";
            bool saved = _db.InTransaction(() =>
                _db.Execute(sql, _itemParameters(folder, folder.Version)) == 1 &&
                (!folder.Removed || folder.OriginalRemoved || _removeFolderContents(folder)) &&
                _saveOverrides(folder) &&
                _logSave(folder, String.Empty));
            return saved || _failSave(folder);
        }

        /// <summary>
        /// Records when the status (e.g. "CHANGED_RULES") last happened.
        /// </summary>
        public void UpdateSystemStatus(string status)
        {
            _resetErrors();
            if (_db.Execute("INSERT INTO system_status (status, modified) VALUES (@status, now()) ON CONFLICT (status) DO UPDATE SET modified = now()", "@status", status) < 0)
            {
                _fail(String.Format("Updating system status [{0}]", status));
            }
        }

        private object[] _itemParameters(GenericItem item, int version, params object[] more)
        {
            List<object> parameters = new List<object>
            {
                "@id", item.ItemID,
                "@ruleSet", item.Database.RootItem.ItemID,
                "@parent", item.ParentID,
                "@name", item.ItemName,
                "@description", item.Description,
                "@dataType", item.DataType,
                "@removed", item.Removed,
                "@version", version
            };
            parameters.AddRange(more);
            return parameters.ToArray();
        }

        /// <summary>
        /// Writes the item's overrides, both ways, in place of those stored.
        /// </summary>
        private bool _saveOverrides(GenericItem item)
        {
            if (_db.Execute("DELETE FROM overrides WHERE requester_id = @id OR target_id = @id", "@id", item.ItemID) < 0)
            {
                return false;
            }

            string sql = "INSERT INTO overrides (requester_id, target_id) VALUES (@requester, @target)";
            foreach (GenericItem target in item.ItemsToOverride.Values)
            {
                if (_db.Execute(sql, "@requester", item.ItemID, "@target", target.ItemID) < 0)
                {
                    return false;
                }
            }

            foreach (GenericItem requester in item.ItemsThatOverride.Values)
            {
                if (_db.Execute(sql, "@requester", requester.ItemID, "@target", item.ItemID) < 0)
                {
                    return false;
                }
            }

            return true;
        }

        private bool _removeFolderContents(GenericItem folder)
        {
            return _db.Execute("WITH RECURSIVE sub(id) AS (SELECT CAST(@id AS varchar) UNION ALL SELECT f.id FROM folders f JOIN sub ON f.parent_id = sub.id), " +
                               "r AS (UPDATE rules SET removed = true, modified = now() WHERE folder_id IN (SELECT id FROM sub) RETURNING id) " +
                               "UPDATE folders SET removed = true, modified = now() WHERE id IN (SELECT id FROM sub)", "@id", folder.ItemID) >= 0;
        }

        /// <summary>
        /// Logs the save as RULE_/FOLDER_ CREATED, REMOVED, RESTORED or SAVED.
        /// </summary>
        private bool _logSave(GenericItem item, string details)
        {
            string what = item.NewItem ? "CREATED" : item.Removed && !item.OriginalRemoved ? "REMOVED" : !item.Removed && item.OriginalRemoved ? "RESTORED" : "SAVED";
            LogEvent(String.Format("{0}_{1}", item.ItemType == GenericItem.ItemTypes.rule ? "RULE" : "FOLDER", what),
                     String.Format("{0} [{1}] ({2}) {3}", item.TypeName, item.ItemName, item.ItemID, details).Trim());
            return !_db.IsError;
        }

        private bool _failSave(GenericItem item)
        {
            _errors.Add(String.Format("Saving {0} [{1}]: {2}", item.TypeName.ToLower(), item.ItemName, _db.IsError ? _db.LastError : "it is no longer in the database"));
            return false;
        }
    }
}
