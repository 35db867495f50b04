using System;
using System.Data;
using GenericUtilities;

namespace FileUtilities
{
    /// <summary>
    /// Test cases (saved with their rule) and their runs.
    /// </summary>
    public partial class RulesDB
    {
        /// <summary>
        /// Loads the test cases of every loaded rule into its TestCases, as saved.
        /// </summary>
        public bool RefreshTestCases()
        {
            DataTable testCases = _db.Query("SELECT id, rule_id, name, description, variables FROM test_cases ORDER BY created, name");
            if (testCases == null)
            {
                return _fail("Failed to load test cases");
            }

            foreach (DataRow row in testCases.Rows)
            {
                RuleDetail rule = FindItem((string)row["rule_id"]) as RuleDetail;
                if (rule == null)
                {
                    continue;
                }

                RuleTestCase testCase = new RuleTestCase(rule, (string)row["name"]);
                testCase.ID = (string)row["id"];
                testCase.Description = (string)row["description"];
                testCase.DeSerialize((string)row["variables"], false);
                testCase.ResetItemProperties();
                rule.TestCases[testCase.ID] = testCase;
            }

            return true;
        }

        /// <summary>
        /// The runs of the rule's test case in focus (of all its test cases when none is), latest
        /// first, in the columns the history grid maps.
        /// </summary>
        public DataTable GetHistoryLog(RuleDetail rule)
        {
            _resetErrors();
            DataTable runs = _db.Query("SELECT started AS \"TestRunStarted\", finished AS \"TestRunFinished\", id AS \"TestRunID\", " +
                                       "variables AS \"TestRunVariables\", notes AS \"TestRunNotes\", rule_version AS \"RuleScriptVersion\" " +
                                       "FROM test_runs WHERE rule_id = @rule AND (@testCase = '' OR test_case_id = @testCase) ORDER BY started DESC, id DESC",
                                       "@rule", rule.ItemID, "@testCase", rule.TestCase == null ? String.Empty : rule.TestCase.ID);
            if (runs == null)
            {
                _fail("Failed to load the history log of " + rule.ItemName);
            }

            return runs;
        }

        /// <summary>
        /// Stores a run of a saved test case: its times, its variables with the results, the notes
        /// and the rule's version.
        /// </summary>
        public bool StoreTestCaseRun(RuleDetail rule, RuleTestCase testCase, DateTime started, DateTime finished, string notes)
        {
            _resetErrors();
            if (_db.Execute("INSERT INTO test_runs (rule_id, test_case_id, started, finished, variables, notes, rule_version) " +
                            "VALUES (@rule, @testCase, @started, @finished, @variables, @notes, @version)",
                            "@rule", rule.ItemID, "@testCase", testCase.ID, "@started", started, "@finished", finished,
                            "@variables", testCase.Serialize(true), "@notes", notes, "@version", rule.Version) < 0)
            {
                return _fail(String.Format("Failed to store the run of test case [{0}:{1}]", rule.ItemName, testCase.Name));
            }

            return true;
        }

        /// <summary>
        /// Writes the rule's test cases (inside SaveRule's transaction): inserts new ones, updates
        /// changed or renamed ones, deletes removed ones (with their runs).
        /// </summary>
        private bool _saveTestCases(RuleDetail rule)
        {
            foreach (RuleTestCase testCase in rule.TestCases.Values)
            {
                int result = 0;
                if (testCase.Removed)
                {
                    result = _db.Execute("DELETE FROM test_cases WHERE id = @id", "@id", testCase.ID);
                }
                else if (testCase.NewCase)
                {
                    result = _db.Execute("INSERT INTO test_cases (id, rule_id, name, description, variables) VALUES (@id, @rule, @name, @description, @variables)",
                                         "@id", testCase.ID, "@rule", rule.ItemID, "@name", testCase.Name,
                                         "@description", testCase.Description, "@variables", testCase.Serialize(false));
                }
                else if (testCase.Changed)
                {
                    result = _db.Execute("UPDATE test_cases SET name = @name, description = @description, variables = @variables, modified = now() WHERE id = @id",
                                         "@id", testCase.ID, "@name", testCase.Name,
                                         "@description", testCase.Description, "@variables", testCase.Serialize(false));
                }

                if (result < 0)
                {
                    return _fail(String.Format("Failed to save test case [{0}:{1}]", rule.ItemName, testCase.Name));
                }
            }

            return true;
        }
    }
}
