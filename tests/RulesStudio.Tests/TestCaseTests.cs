using System;
using System.Reflection;
using System.Windows.Forms;
using GenericUtilities;
using FileUtilities;
using Xunit;

namespace RulesStudio.Tests
{
    /// <summary>
    /// Test cases: made, edited, removed, renamed, run and looked up the way frmRuleStudio joins
    /// the model, the engine and the database.
    /// </summary>
    public class TestCaseTests
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        private static object Call(object target, string name, params object[] args)
        {
            return target.GetType().GetMethod(name, Private).Invoke(target, args);
        }

        private static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, Private).GetValue(target);
        }

        /// <summary>
        /// A saved rule of the Default rule set, loaded by a new connection.
        /// </summary>
        private static RuleDetail SavedRule(out RulesDB rules)
        {
            string id = Guid.NewGuid().ToString().ToUpper();
            rules = TestDatabase.Connect();
            GenericItem root = null;
            foreach (GenericItemDatabase db in rules.Databases.Values)
            {
                root = db.RootItem;
            }

            rules.DB.Execute("INSERT INTO rules (id, rule_set_id, folder_id, name, script) VALUES (@id, @root, @root, @name, @script)",
                             "@id", id, "@root", root.ItemID, "@name", "TC_" + id.Substring(0, 8), "@script", "rule 'x'\nwhen\nthen\n\treturn 1;\n");
            rules = TestDatabase.Connect();
            return (RuleDetail)rules.FindItem(id);
        }

        private static RuleTestCase AddTestCase(RuleDetail rule, string name, params string[] values)
        {
            RuleTestCase testCase = rule.AddTestCase(name, Guid.NewGuid().ToString().ToUpper());
            testCase.NewCase = true;
            rule.TestCase = testCase;
            rule.Variables.Clear();
            for (int i = 0; i + 1 < values.Length; i += 2)
            {
                RuleSymbol symbol = new RuleSymbol(i.ToString(), values[i], String.Empty);
                symbol.External = i == 0;
                rule.AddVariable(symbol).Symbol.Value = values[i + 1];
            }

            rule.RefreshTestCaseVariables(true, false);
            return testCase;
        }

        [Fact]
        public void RemovedRenamedAndChangedTestCasesAreSavedWithTheirRule()
        {
            RulesDB rules;
            RuleDetail rule = SavedRule(out rules);
            AddTestCase(rule, "Kept", "a", "1");
            RuleTestCase renamed = AddTestCase(rule, "Old", "a", "2");
            RuleTestCase removed = AddTestCase(rule, "Gone", "a", "3");
            Assert.True(rule.Changed);
            Assert.False(rule.RuleChanged);
            Assert.True((bool)Call(rules, "_saveTestCases", rule));
            rule.ResetItemProperties();
            Assert.False(rule.Changed);

            renamed.Name = "New";
            renamed.Renamed = true;
            removed.Removed = true;
            rule.FindTestCaseByName("kept").FindVariable("a", RuleTestCase.TestCaseSymbols.EXPECTED_RESULTS).Symbol.Value = "9";
            Assert.Equal("[Gone]", removed.FormattedName);
            Assert.True((bool)Call(rules, "_saveTestCases", rule));
            rule.ResetItemProperties();
            Assert.Equal(2, rule.TestCases.Count);

            RuleDetail loaded = (RuleDetail)TestDatabase.Connect().FindItem(rule.ItemID);
            Assert.Equal(2, loaded.TestCases.Count);
            Assert.Null(loaded.FindTestCaseByName("Gone"));
            Assert.Equal("New", loaded.FindTestCaseByName("new").FormattedName);
            RuleTestCase kept = loaded.FindTestCaseByName("Kept");
            Assert.Equal("9", kept.FindVariable("a", RuleTestCase.TestCaseSymbols.EXPECTED_RESULTS).Symbol.Value);
            Assert.Equal("", kept.FindVariable("a", RuleTestCase.TestCaseSymbols.ACTUAL_RESULTS).Symbol.Value);
            Assert.False(loaded.Changed);
        }

        [Fact]
        public void SerializeAndDeSerializeKeepEveryVariable()
        {
            RuleDetail rule = new RuleDetail("R", "ROOT", "r", "");
            RuleTestCase testCase = AddTestCase(rule, "T", "a", "x\r\n<y>", "b", "2", "*RETURN*", "3");
            RuleSymbol a = testCase.FindVariable("a", RuleTestCase.TestCaseSymbols.PARAMETERS).Symbol;
            a.ExternalSourceName = "/tmp/a.csv";
            testCase.FindVariable("b", RuleTestCase.TestCaseSymbols.EXPECTED_RESULTS).Symbol.Enabled = false;
            RuleSymbol actual = testCase.FindVariable("*RETURN*", RuleTestCase.TestCaseSymbols.ACTUAL_RESULTS).Symbol;
            actual.Value = "4";
            actual.Passed = true;

            RuleTestCase copy = new RuleTestCase(rule, "TEMP_VALUE");
            copy.DeSerialize(testCase.Serialize(true), true);
            Assert.Equal(testCase.Serialize(true), copy.Serialize(true));
            Assert.Equal("x\r\n<y>", copy.FindVariable("a", RuleTestCase.TestCaseSymbols.PARAMETERS).Symbol.Value);
            Assert.True(copy.FindVariable("a", RuleTestCase.TestCaseSymbols.PARAMETERS).Symbol.External);

            // Without results the actual results are laid out empty: a run is no change.
            copy.DeSerialize(testCase.Serialize(false), false);
            copy.ResetItemProperties();
            Assert.Equal("", copy.FindVariable("*RETURN*", RuleTestCase.TestCaseSymbols.ACTUAL_RESULTS).Symbol.Value);
            copy.FindVariable("*RETURN*", RuleTestCase.TestCaseSymbols.ACTUAL_RESULTS).Symbol.Value = "5";
            Assert.Equal("TEMP_VALUE", copy.FormattedName);
            Assert.Throws<System.Xml.XmlException>(() => copy.DeSerialize("not xml", true));
        }

        [Fact]
        public void FindTestCaseInListStripsBracketsAndTheChangeMark()
        {
            RuleDetail rule = new RuleDetail("R", "ROOT", "r", "");
            frmRuleStudio studio = new frmRuleStudio();
            DataGridView grid = Field<DataGridView>(studio, "gridTestCases");
            RuleTestCase changed = AddTestCase(rule, "Changed", "a", "1");
            RuleTestCase removed = AddTestCase(rule, "Removed", "a", "1");
            removed.Removed = true;
            foreach (RuleTestCase testCase in rule.TestCases.Values)
            {
                grid.Rows[grid.Rows.Add()].Cells["gridColTestCaseName"].Value = testCase.FormattedName;
            }

            Assert.Equal("Changed *", grid.Rows[0].Cells["gridColTestCaseName"].Value);
            Assert.Equal(0, Call(studio, "_findTestCaseInList", "Changed"));
            Assert.Equal(1, Call(studio, "_findTestCaseInList", "Removed"));
            Assert.Equal(-1, Call(studio, "_findTestCaseInList", "Change"));
        }
    }
}
