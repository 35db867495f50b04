/*
 * These tests compile and run rules both through the main window's debugger toolstrip and through
 * Rule directly. A rule reads rule 'NAME', when, a JavaScript condition, then, the actions.
 * Debugger tests build a frmRuleStudio, take its debugger with _debugger, click Compile before
 * Run, and read the status and symbols grids. The other tests compile with _compile and call
 * LoadIcode, SetSymbol and Execute on the Rule, then inspect the Runtime's Trace, ReturnValue and
 * first stack frame. Line numbers in the expected messages count from the rule's first line.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using GenericUtilities;
using FileUtilities;
using CommonControls;

namespace RulesStudio.Tests
{
    /// <summary>
    /// Compiling and running a rule in the designer's debugger on the stand-in engine, the editor,
    /// and the Generate Test Case condition.
    /// </summary>
    public class EngineTests
    {
        /// <summary>
        /// With amount 200 and limit 100, the condition holds, rate is 0.1, and discount = 200 *
        /// 0.1 = 20, which is returned. amount and limit are only read, so they become parameters;
        /// rate and discount are assigned, so they become variables.
        /// </summary>
        private const string _discount = "rule 'discount'\r\nwhen\r\n\tamount > limit\r\nthen\r\n\tlet rate = 0.1;\r\n\tdiscount = amount * rate;\r\n\treturn discount;\r\n";

        private static RuleDetail _newRule(string script)
        {
            RuleDetail rd = new RuleDetail(Guid.NewGuid().ToString().ToUpper(), "ROOT", "discount", script);
            rd.DataType = "R";
            return rd;
        }

        /// <summary>
        /// The main window's debugger holding the rule, and its toolstrip.
        /// </summary>
        private static RulesDebugger _debugger(frmRuleStudio studio, RuleDetail rd, out ToolStrip tools)
        {
            // The window's own debugger is used rather than a new one, because the Generate Test
            // Case handler reads this debugger's status grid.
            RulesDebugger dbg = TestDatabase.Field<RulesDebugger>(studio, "rulesDebugger1");
            dbg.SourceCode = rd.ScriptText;
            dbg.RuleItem = rd;
            tools = (ToolStrip)dbg.Controls.Find("toolStrip", true)[0];
            return dbg;
        }

        private static List<string> _column(DataGridView grid, int column)
        {
            List<string> values = new List<string>();
            foreach (DataGridViewRow row in grid.Rows)
            {
                // Each cell is cast to string, so a cell holding a value of another type throws
                // here.
                values.Add((string)row.Cells[column].Value);
            }

            return values;
        }

        private static Rule _compile(string when, string then)
        {
            RuleDetail rd = _newRule(String.Format("rule 'r'\nwhen\n\t{0}\nthen\n\t{1}\n", when, then));
            Rule rule = new RulesEngine(null).FindRule(rd, null);
            rule.Compile();
            return rule;
        }

        [Fact]
        public void CompileListsSymbolsAndIsKeptPerRule()
        {
            using (frmRuleStudio studio = new frmRuleStudio())
            {
                RuleDetail rd = _newRule(_discount);
                ToolStrip tools;
                RulesDebugger dbg = _debugger(studio, rd, out tools);
                EventNotification answer = dbg.CompilerEvent;
                object result = null;
                // This wraps the debugger's own CompilerEvent, so the data it is raised with is
                // captured and still passed on to the original handler. result becomes true after
                // a successful compile.
                dbg.CompilerEvent = (cmd, data) => { result = data; return answer(cmd, data); };

                tools.Items["btnCompile"].PerformClick();

                Assert.Equal(true, result);
                Assert.Equal("compiled", (string)dbg.StatusGrid.Rows[0].Cells[0].Value);
                // The four symbols are listed in order of first appearance, followed by a *RETURN*
                // row. amount and limit are only read, so they are listed as parameters.
                Assert.Equal(new List<string> { "amount", "limit", "rate", "discount", "*RETURN*" }, _column(dbg.SymbolsGrid, 0));
                Assert.Equal(new List<string> { "parameter", "parameter", "variable", "variable", "return" }, _column(dbg.SymbolsGrid, 1));

                Rule rule = dbg.Engine.FindRule(rd, null);
                Assert.True(rule.Compiled);
                // FindRule returns the same Rule object for the same RuleDetail. Passing the same
                // script keeps the rule compiled, while a changed script (0.1 to 0.2) clears
                // Compiled, so the rule must be compiled again.
                Assert.Same(rule, dbg.Engine.FindRule(rd, _discount));
                Assert.True(rule.Compiled);
                Assert.Same(rule, dbg.Engine.FindRule(rd, _discount.Replace("0.1", "0.2")));
                Assert.False(rule.Compiled);
            }
        }

        [Fact]
        public void RunShowsStatusAndValuesUntilStop()
        {
            using (frmRuleStudio studio = new frmRuleStudio())
            {
                ToolStrip tools;
                RulesDebugger dbg = _debugger(studio, _newRule(_discount), out tools);
                tools.Items["btnCompile"].PerformClick();
                // The parameters are typed as text into the value column of the first two rows,
                // which are amount and limit.
                dbg.SymbolsGrid.Rows[0].Cells[2].Value = "200";
                dbg.SymbolsGrid.Rows[1].Cells[2].Value = "100";

                tools.Items["btnRun"].PerformClick();

                Assert.Equal(new List<string> { "compiled", "runStarted", "ruleThenExecuted", "endOfExecution" }, _column(dbg.StatusGrid, 0));
                // The values come back as text: 200 > 100 runs the actions, rate is 0.1, discount
                // is 200 * 0.1 = 20, and the return row shows 20.
                Assert.Equal(new List<string> { "200", "100", "0.1", "20", "20" }, _column(dbg.SymbolsGrid, 2));
                Assert.True(dbg.DebuggingInProgress);

                // Stop ends the debugging session and clears the status grid.
                tools.Items["btnStop"].PerformClick();
                Assert.False(dbg.DebuggingInProgress);
                Assert.Equal(0, dbg.StatusGrid.Rows.Count);
            }
        }

        [Fact]
        public void EditorRaisesTextAndKeyEvents()
        {
            using (frmRuleStudio studio = new frmRuleStudio())
            {
                ToolStrip tools;
                RulesDebugger dbg = _debugger(studio, _newRule(_discount), out tools);
                List<string> raised = new List<string>();
                // Only text_changed carries its text into the record; the other commands are
                // recorded by name alone.
                dbg.ClientTextEvent = (cmd, data) => { raised.Add((string)cmd + (cmd.Equals("text_changed") ? ":" + data : "")); return true; };
                TextBox editor = (TextBox)dbg.Controls.Find("txtScript", true)[0];
                // OnKeyDown is protected, so the key presses are simulated by calling it through
                // reflection.
                MethodInfo onKeyDown = typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance);

                // Setting SourceCode from code raises no text_changed; only the edit to the text
                // box below is expected to raise it.
                dbg.SourceCode = "rule 'a'";
                editor.Text = "rule 'b'";
                // Ctrl+S is expected to raise save_item, and Ctrl+Shift+S to raise save_all_items.
                onKeyDown.Invoke(editor, new object[] { new KeyEventArgs(Keys.Control | Keys.S) });
                onKeyDown.Invoke(editor, new object[] { new KeyEventArgs(Keys.Control | Keys.Shift | Keys.S) });
                Assert.Equal(new List<string> { "text_changed:rule 'b'", "save_item", "save_all_items" }, raised);

                dbg.Editor.CursorPosition = 5;
                Assert.Equal(5, dbg.Editor.CursorPosition);
                dbg.ReadOnly = true;
                Assert.True(editor.ReadOnly);
            }
        }

        /// <summary>
        /// The tree's Generate Test Case condition (frmRuleStudio's handler) against the
        /// debugger's status grid: offered after a finished run, not after a compile alone.
        /// </summary>
        [Fact]
        public void GenerateTestCaseIsOfferedAfterAFinishedRun()
        {
            using (frmRuleStudio studio = new frmRuleStudio())
            {
                RuleDetail rd = _newRule(_discount);
                ToolStrip tools;
                RulesDebugger dbg = _debugger(studio, rd, out tools);
                CustomCommand command = new CustomCommand("generate_test_case", "CMD_GEN_TEST_CASE", "Generate Test Case", null, null, GenericItem.ItemTypes.rule);
                // The private handler returns the command's text when the command is offered and
                // null when it is not.
                MethodInfo condition = typeof(frmRuleStudio).GetMethod("_generateTestCaseEventHandler", BindingFlags.NonPublic | BindingFlags.Instance);

                tools.Items["btnCompile"].PerformClick();
                // After a compile alone, the status grid holds only the compiled row, so the
                // command is not offered.
                Assert.Null(condition.Invoke(studio, new object[] { command, rd }));

                tools.Items["btnRun"].PerformClick();
                Assert.Equal("Generate Test Case", condition.Invoke(studio, new object[] { command, rd }));
            }
        }

        [Fact]
        public void CompileFindsSymbolsAndSyntaxErrors()
        {
            // Math is a built-in and is dropped. max, c and the key k are plain member or property
            // names, so they are not symbols, but the index i and the value z are read. x and o
            // are assigned, so only they lack the * mark of a parameter.
            Rule rule = _compile("Math.max(a, b.c) > 0", "x = y[i] + 1; var o = { k: z };");
            List<string> symbols = new List<string>();
            foreach (RuleSymbol symbol in rule.Symbols)
            {
                symbols.Add(symbol.Name + (symbol.External ? "*" : ""));
            }

            Assert.Equal(new List<string> { "a*", "b*", "x", "y*", "i*", "o", "z*" }, symbols);

            rule = _compile("a > 1", "x = ;");
            Assert.False(rule.Compiled);
            Assert.StartsWith("Line 5:", rule.ErrorMessage);
            // A condition with two statements is refused, and the error gives the first
            // statement's line, 3.
            Assert.StartsWith("Line 3:", _compile("a > 1; b", "").ErrorMessage);
        }

        [Fact]
        public void DuplicateDeclarationsFollowTheDebuggerSetting()
        {
            RulesDebugger dbg = new RulesDebugger();
            dbg.Engine = new RulesEngine(null);
            Rule rule = dbg.Engine.FindRule(_newRule("rule 'r'\nwhen\nthen\n\tvar x = 1;\n\tvar x = 2;\n"), null);

            Assert.False(rule.Compile());
            Assert.Equal("Line 5: symbol [x] is declared more than once", rule.ErrorMessage);
            // The rule was found before the setting changed, yet it now compiles, so the setting
            // is read when Compile runs.
            dbg.DuplicatesAllowed = true;
            Assert.True(rule.Compile());
        }

        [Fact]
        public void FalseConditionRunsNoAction()
        {
            Rule rule = _compile("a > 1", "x = 5; return x;");
            // LoadIcode comes after Compile and before SetSymbol and Execute, the order each run
            // test here uses.
            rule.LoadIcode();
            rule.SetSymbol("a", "1");

            // With a = 1, a > 1 is false, but Execute still succeeds. Trace[1] records the false
            // condition, no return value is set, and x, never assigned, reads as the empty text of
            // undefined.
            Assert.True(rule.Execute());
            Assert.Equal("ruleWhenIsFalse", rule.Runtime.Trace[1].Key);
            Assert.Null(rule.Runtime.ReturnValue);
            Assert.Equal("", rule.Runtime.RunningObject.StackFrames.Frames[0].Symbols["x"].ValueObject.GetString(true));
        }

        [Fact]
        public void NumbersTypedAsTextComputeAsNumbers()
        {
            // Text that reads as a number is passed in as a number, so a > b compares 10 > 9
            // (true, while as text "10" sorts before "9") and a + b gives 19 rather than "109".
            Rule rule = _compile("a > b", "total = a + b; return total;");
            rule.LoadIcode();
            rule.SetSymbol("a", "10");
            rule.SetSymbol("b", "9");

            Assert.True(rule.Execute());
            StialRuntime.SilSymbol total = rule.Runtime.RunningObject.StackFrames.Frames[0].Symbols["total"];
            Assert.Equal("19", total.ValueObject.GetString(true));
            Assert.Equal("19", rule.Runtime.ReturnValue.GetString(true));
        }

        [Fact]
        public void RuntimeErrorFailsExecute()
        {
            Rule rule = _compile("", "x = 1;\n\ty = a.b;");
            rule.LoadIcode();

            Assert.False(rule.Execute());
            Assert.StartsWith("Line 6: TypeError", rule.ErrorMessage);
            Assert.Equal("executionStopped", rule.Runtime.Trace[1].Key);
            Assert.Equal("1", rule.Runtime.RunningObject.StackFrames.Frames[0].Symbols["x"].ValueObject.GetString(true));
        }
    }
}
