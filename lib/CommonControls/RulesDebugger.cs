/*
 * A Windows Forms control for editing, compiling and test-running one rule's script against the
 * RulesEngine in Engine. Compiling rewrites the status grid and rebuilds the symbols grid. Running
 * compiles first if needed, passes the parameter values typed in the grid into the rule, and
 * executes it. It then appends the runtime trace to the status grid and copies each stack frame's
 * symbol values and the return value back into the grid by name. The caller must set Engine and
 * RuleItem before Compile or Run can work. Edits and Ctrl key shortcuts are reported to the host
 * through ClientTextEvent.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GenericUtilities;
using FileUtilities;
using RulesStudio;
using StialRuntime;

namespace CommonControls
{
    /// <summary>
    /// The designer tab: the rule's script in an editor, a symbols grid (name, kind, value) and a
    /// status grid (status, text), with Compile, Run and Stop. Compile and Run work on the editor's
    /// text for the RuleDetail in RuleItem; a run's parameters are the values typed in the symbols
    /// grid. A debugging session lasts from Run until Stop (StopAndReset).
    /// </summary>
    public class RulesDebugger : UserControl
    {
        /// <summary>
        /// The script editor.
        /// </summary>
        public class ScriptEditor
        {
            private TextBox _textBox;

            public ScriptEditor(TextBox textBox)
            {
                _textBox = textBox;
            }

            public int CursorPosition
            {
                get { return _textBox.SelectionStart; }
                // Clamps the position to the text's bounds, so with 40 characters a value of -5
                // becomes 0 and a value of 100 becomes 40.
                set { _textBox.SelectionStart = Math.Min(Math.Max(0, value), _textBox.TextLength); }
            }
        }

        /// <summary>
        /// This kind text is written into column 1 by _showSymbols and matched there and in
        /// btnRun_Click to find parameter rows, so all three uses must agree.
        /// </summary>
        private const string _parameterKind = "parameter";
        /// <summary>
        /// The name of the extra row that receives the return value; _setValue finds rows by name
        /// alone.
        /// </summary>
        private const string _returnName = "*RETURN*";

        private EventNotification _cancelEvent;
        private EventNotification _clientTextEvent;
        private EventNotification _compilerEvent;
        private EventNotification _saveEvent;
        private bool _duplicatesAllowed;
        private RulesEngine _engine;
        private string _interfaceSymbolName = String.Empty;
        private string _ruleID = String.Empty;
        private GenericItem _ruleItem;
        private RulesDB _rulesDB;
        private bool _useDefaultSourceCode;
        /// <summary>
        /// Set by Run and cleared by StopAndReset; it is only read through DebuggingInProgress.
        /// </summary>
        private bool _debuggingInProgress;
        /// <summary>
        /// True only while SourceCode assigns the text, so txtScript_TextChanged can tell
        /// programmatic changes from user edits.
        /// </summary>
        private bool _settingSourceCode;
        private ScriptEditor _editor;

        private ToolStrip toolStrip;
        private ToolStripButton btnCompile;
        private ToolStripButton btnRun;
        private ToolStripButton btnStop;
        private SplitContainer splitEditor;
        private SplitContainer splitGrids;
        private TextBox txtScript;
        private DataGridView gridSymbols;
        private DataGridViewTextBoxColumn colSymbolName;
        private DataGridViewTextBoxColumn colSymbolKind;
        private DataGridViewTextBoxColumn colSymbolValue;
        private DataGridView gridStatus;
        private DataGridViewTextBoxColumn colStatus;
        private DataGridViewTextBoxColumn colStatusText;

        public RulesDebugger()
        {
            InitializeComponent();
            // The wrapper is created after InitializeComponent because txtScript does not exist
            // before it.
            _editor = new ScriptEditor(txtScript);
        }

        /// <summary>
        /// All three buttons start disabled. Setting RuleItem enables Compile and Run, and Run
        /// enables Stop.
        /// </summary>
        private void InitializeComponent()
        {
            this.toolStrip = new ToolStrip();
            this.btnCompile = new ToolStripButton();
            this.btnRun = new ToolStripButton();
            this.btnStop = new ToolStripButton();
            this.splitEditor = new SplitContainer();
            this.splitGrids = new SplitContainer();
            this.txtScript = new TextBox();
            this.gridSymbols = new DataGridView();
            this.colSymbolName = new DataGridViewTextBoxColumn();
            this.colSymbolKind = new DataGridViewTextBoxColumn();
            this.colSymbolValue = new DataGridViewTextBoxColumn();
            this.gridStatus = new DataGridView();
            this.colStatus = new DataGridViewTextBoxColumn();
            this.colStatusText = new DataGridViewTextBoxColumn();
            this.toolStrip.SuspendLayout();
            this.splitEditor.Panel1.SuspendLayout();
            this.splitEditor.Panel2.SuspendLayout();
            this.splitEditor.SuspendLayout();
            this.splitGrids.Panel1.SuspendLayout();
            this.splitGrids.Panel2.SuspendLayout();
            this.splitGrids.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridSymbols)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridStatus)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip
            // 
            this.toolStrip.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStrip.Items.AddRange(new ToolStripItem[] {
            this.btnCompile,
            this.btnRun,
            this.btnStop});
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.TabIndex = 0;
            // 
            // btnCompile
            // 
            this.btnCompile.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.btnCompile.Enabled = false;
            this.btnCompile.Name = "btnCompile";
            this.btnCompile.Text = "Compile";
            this.btnCompile.Click += new EventHandler(this.btnCompile_Click);
            // 
            // btnRun
            // 
            this.btnRun.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.btnRun.Enabled = false;
            this.btnRun.Name = "btnRun";
            this.btnRun.Text = "Run";
            this.btnRun.Click += new EventHandler(this.btnRun_Click);
            // 
            // btnStop
            // 
            this.btnStop.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.btnStop.Enabled = false;
            this.btnStop.Name = "btnStop";
            this.btnStop.Text = "Stop";
            this.btnStop.Click += new EventHandler(this.btnStop_Click);
            // 
            // splitEditor
            // 
            this.splitEditor.Dock = DockStyle.Fill;
            this.splitEditor.Name = "splitEditor";
            this.splitEditor.Orientation = Orientation.Horizontal;
            this.splitEditor.Panel1.Controls.Add(this.txtScript);
            this.splitEditor.Panel2.Controls.Add(this.splitGrids);
            this.splitEditor.Size = new Size(780, 510);
            this.splitEditor.SplitterDistance = 330;
            this.splitEditor.TabIndex = 1;
            // 
            // splitGrids
            // 
            this.splitGrids.Dock = DockStyle.Fill;
            this.splitGrids.Name = "splitGrids";
            this.splitGrids.Panel1.Controls.Add(this.gridSymbols);
            this.splitGrids.Panel2.Controls.Add(this.gridStatus);
            this.splitGrids.Size = new Size(780, 176);
            this.splitGrids.SplitterDistance = 390;
            this.splitGrids.TabIndex = 0;
            // 
            // txtScript
            // 
            this.txtScript.AcceptsReturn = true;
            this.txtScript.AcceptsTab = true;
            this.txtScript.Dock = DockStyle.Fill;
            this.txtScript.Font = new Font("Courier New", 9.75F);
            this.txtScript.HideSelection = false;
            this.txtScript.Multiline = true;
            this.txtScript.Name = "txtScript";
            this.txtScript.ScrollBars = ScrollBars.Both;
            this.txtScript.TabIndex = 0;
            this.txtScript.WordWrap = false;
            this.txtScript.TextChanged += new EventHandler(this.txtScript_TextChanged);
            this.txtScript.KeyDown += new KeyEventHandler(this.txtScript_KeyDown);
            // 
            // gridSymbols
            // 
            this.gridSymbols.AllowUserToAddRows = false;
            this.gridSymbols.AllowUserToDeleteRows = false;
            this.gridSymbols.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.gridSymbols.Columns.AddRange(new DataGridViewColumn[] {
            this.colSymbolName,
            this.colSymbolKind,
            this.colSymbolValue});
            this.gridSymbols.Dock = DockStyle.Fill;
            this.gridSymbols.Name = "gridSymbols";
            this.gridSymbols.RowHeadersVisible = false;
            this.gridSymbols.TabIndex = 0;
            // 
            // colSymbolName
            // 
            this.colSymbolName.HeaderText = "Symbol";
            this.colSymbolName.Name = "colSymbolName";
            this.colSymbolName.ReadOnly = true;
            // 
            // colSymbolKind
            // 
            this.colSymbolKind.HeaderText = "Kind";
            this.colSymbolKind.Name = "colSymbolKind";
            this.colSymbolKind.ReadOnly = true;
            // 
            // colSymbolValue
            // 
            this.colSymbolValue.HeaderText = "Value";
            this.colSymbolValue.Name = "colSymbolValue";
            // 
            // gridStatus
            // 
            this.gridStatus.AllowUserToAddRows = false;
            this.gridStatus.AllowUserToDeleteRows = false;
            this.gridStatus.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.gridStatus.Columns.AddRange(new DataGridViewColumn[] {
            this.colStatus,
            this.colStatusText});
            this.gridStatus.Dock = DockStyle.Fill;
            this.gridStatus.Name = "gridStatus";
            this.gridStatus.ReadOnly = true;
            this.gridStatus.RowHeadersVisible = false;
            this.gridStatus.TabIndex = 0;
            // 
            // colStatus
            // 
            this.colStatus.HeaderText = "Status";
            this.colStatus.Name = "colStatus";
            // 
            // colStatusText
            // 
            this.colStatusText.FillWeight = 200F;
            this.colStatusText.HeaderText = "Text";
            this.colStatusText.Name = "colStatusText";
            // 
            // RulesDebugger
            // 
            this.Controls.Add(this.splitEditor);
            this.Controls.Add(this.toolStrip);
            this.Name = "RulesDebugger";
            this.Size = new Size(780, 535);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.splitEditor.Panel1.ResumeLayout(false);
            this.splitEditor.Panel1.PerformLayout();
            this.splitEditor.Panel2.ResumeLayout(false);
            this.splitEditor.ResumeLayout(false);
            this.splitGrids.Panel1.ResumeLayout(false);
            this.splitGrids.Panel2.ResumeLayout(false);
            this.splitGrids.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridSymbols)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridStatus)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public EventNotification CancelEvent
        {
            get { return _cancelEvent; }
            set { _cancelEvent = value; }
        }

        /// <summary>
        /// Raised with "text_changed" (data: the new text) on each edit, "save_item" (Ctrl+S),
        /// "save_all_items" (Ctrl+Shift+S) and "refresh_text" (Ctrl+R, once the user agrees).
        /// </summary>
        public EventNotification ClientTextEvent
        {
            get { return _clientTextEvent; }
            set { _clientTextEvent = value; }
        }

        /// <summary>
        /// Raised with "compileResult" and a bool after each compile.
        /// </summary>
        public EventNotification CompilerEvent
        {
            get { return _compilerEvent; }
            set { _compilerEvent = value; }
        }

        public EventNotification SaveEvent
        {
            get { return _saveEvent; }
            set { _saveEvent = value; }
        }

        /// <summary>
        /// Whether a rule may declare a symbol more than once; handed to the Engine's compiles.
        /// </summary>
        public bool DuplicatesAllowed
        {
            get { return _duplicatesAllowed; }
            set
            {
                _duplicatesAllowed = value;
                // The value is pushed to an engine that is already set; the Engine setter copies
                // it the other way, so either property can be set first.
                if (_engine != null)
                {
                    _engine.DuplicatesAllowed = value;
                }
            }
        }

        public RulesEngine Engine
        {
            get { return _engine; }
            set
            {
                _engine = value;
                if (_engine != null)
                {
                    _engine.DuplicatesAllowed = _duplicatesAllowed;
                }
            }
        }

        public string InterfaceSymbolName
        {
            get { return _interfaceSymbolName; }
            set { _interfaceSymbolName = value; }
        }

        /// <summary>
        /// Locks the editor; compiling and running stay possible.
        /// </summary>
        public bool ReadOnly
        {
            get { return txtScript.ReadOnly; }
            set { txtScript.ReadOnly = value; }
        }

        public string RuleID
        {
            get { return _ruleID; }
            set { _ruleID = value; }
        }

        /// <summary>
        /// The item in focus; Compile and Run are offered when it is a RuleDetail.
        /// </summary>
        public GenericItem RuleItem
        {
            get { return _ruleItem; }
            set
            {
                _ruleItem = value;
                // Compile and Run cast RuleItem to RuleDetail, so they are enabled only for that
                // type; null disables them.
                btnCompile.Enabled = btnRun.Enabled = value is RuleDetail;
            }
        }

        public RulesDB RulesDB
        {
            get { return _rulesDB; }
            set { _rulesDB = value; }
        }

        /// <summary>
        /// The editor's text; setting it raises no "text_changed".
        /// </summary>
        public string SourceCode
        {
            get { return txtScript.Text; }
            set
            {
                // TextChanged fires during the assignment, so the flag has to be set before the
                // assignment and cleared after it.
                _settingSourceCode = true;
                txtScript.Text = value;
                _settingSourceCode = false;
            }
        }

        public bool UseDefaultSourceCode
        {
            get { return _useDefaultSourceCode; }
            set { _useDefaultSourceCode = value; }
        }

        /// <summary>
        /// Rows of status (column 0) and text (column 1): the compile's result, then for each run
        /// runStarted, ruleWhenIsFalse or ruleThenExecuted, endOfExecution (executionStopped with
        /// the error).
        /// </summary>
        public DataGridView StatusGrid
        {
            get { return gridStatus; }
        }

        /// <summary>
        /// Rows of name (column 0), kind (column 1: parameter, variable, return) and value (column
        /// 2: typed by the user for parameters, each symbol's value after a run).
        /// </summary>
        public DataGridView SymbolsGrid
        {
            get { return gridSymbols; }
        }

        public ScriptEditor Editor
        {
            get { return _editor; }
        }

        public bool DebuggingInProgress
        {
            get { return _debuggingInProgress; }
        }

        /// <summary>
        /// Ends the debugging session and empties both grids.
        /// </summary>
        public void StopAndReset()
        {
            // Compile and Run stay enabled; only the Stop button and the grids are reset.
            _debuggingInProgress = false;
            btnStop.Enabled = false;
            gridStatus.Rows.Clear();
            gridSymbols.Rows.Clear();
        }

        private void btnCompile_Click(object sender, EventArgs e)
        {
            // The editor's current text is used, not the saved script, so unsaved edits are
            // compiled.
            _compile(_engine.FindRule((RuleDetail)_ruleItem, SourceCode));
        }

        private void btnRun_Click(object sender, EventArgs e)
        {
            Rule rule = _engine.FindRule((RuleDetail)_ruleItem, SourceCode);
            // Because of the short-circuit, compilation happens only when the rule is not compiled
            // yet. A failed compile ends the run and leaves its error in the status grid.
            if (!rule.Compiled && !_compile(rule))
            {
                return;
            }

            // Commits a value that is still being edited in a cell, so the loop below reads what
            // the user typed.
            gridSymbols.EndEdit();
            // Rebuilds the rows from the rule's symbols and keeps values typed for parameters with
            // the same name. After a compile in this click, this is the second rebuild and gives
            // the same rows.
            _showSymbols(rule);

            _debuggingInProgress = true;
            btnStop.Enabled = true;

            // The instruction code is loaded before the parameters are set and before the rule
            // executes.
            rule.LoadIcode();
            foreach (DataGridViewRow row in gridSymbols.Rows)
            {
                if ((string)row.Cells[1].Value == _parameterKind)
                {
                    // An empty Value cell is null and is passed as an empty string.
                    rule.SetSymbol((string)row.Cells[0].Value, (string)row.Cells[2].Value ?? String.Empty);
                }
            }

            rule.Execute();

            // Trace rows are appended without clearing the grid, so earlier runs stay visible
            // until the next compile or Stop.
            foreach (KeyValuePair<string, string> entry in rule.Runtime.Trace)
            {
                gridStatus.Rows.Add(entry.Key, entry.Value);
            }

            // Values are matched to rows by name, so a name found in several frames ends with the
            // value from the last frame visited.
            foreach (StackFrame currFrame in rule.Runtime.RunningObject.StackFrames.Frames)
            {
                foreach (SilSymbol currSymbol in currFrame.Symbols.Values)
                {
                    _setValue(currSymbol.Name, currSymbol.ValueObject.GetString(true));
                }
            }

            // With no return value, the return row shows an empty string.
            _setValue(_returnName, (rule.Runtime.ReturnValue == null) ? String.Empty : rule.Runtime.ReturnValue.GetString(true));
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            StopAndReset();
        }

        private bool _compile(Rule rule)
        {
            bool compiled = rule.Compile();

            // Each compile replaces the whole status grid with one result row.
            gridStatus.Rows.Clear();
            if (compiled)
            {
                gridStatus.Rows.Add("compiled", String.Format("Rule [{0}] compiled, {1} symbol(s)", _ruleItem.ItemName, rule.Symbols.Count));
                _showSymbols(rule);
            }
            else
            {
                gridStatus.Rows.Add("compileError", rule.ErrorMessage);
            }

            if (_compilerEvent != null)
            {
                // Receives the same bool this method returns.
                _compilerEvent("compileResult", compiled);
            }

            return compiled;
        }

        /// <summary>
        /// Lists the rule's symbols and its return value, keeping the values typed for parameters
        /// of the same name.
        /// </summary>
        private void _showSymbols(Rule rule)
        {
            // Values typed for parameters are saved before the grid is cleared. For example, if
            // parameter x holds "5" and the rule still has x as external, the new x row shows "5"
            // again; a renamed parameter starts empty.
            Dictionary<string, object> typed = new Dictionary<string, object>();
            foreach (DataGridViewRow row in gridSymbols.Rows)
            {
                if ((string)row.Cells[1].Value == _parameterKind)
                {
                    typed[(string)row.Cells[0].Value] = row.Cells[2].Value;
                }
            }

            gridSymbols.Rows.Clear();
            foreach (RuleSymbol currSymbol in rule.Symbols)
            {
                object value = null;
                if (currSymbol.External)
                {
                    // When the name is not found, value stays null and the cell is empty.
                    typed.TryGetValue(currSymbol.Name, out value);
                }

                int ndx = gridSymbols.Rows.Add(currSymbol.Name, currSymbol.External ? _parameterKind : "variable", value);
                // Only parameter values can be edited; variable values are written only by runs.
                gridSymbols.Rows[ndx].Cells[2].ReadOnly = !currSymbol.External;
            }

            // The return row is always added last and cannot be edited.
            int returnNdx = gridSymbols.Rows.Add(_returnName, "return", null);
            gridSymbols.Rows[returnNdx].Cells[2].ReadOnly = true;
        }

        private void _setValue(string name, string value)
        {
            // The loop does not stop at the first match; every row with the name gets the value.
            foreach (DataGridViewRow row in gridSymbols.Rows)
            {
                if ((string)row.Cells[0].Value == name)
                {
                    row.Cells[2].Value = value;
                }
            }
        }

        private void _raiseTextEvent(string cmd, object data)
        {
            if (_clientTextEvent != null)
            {
                _clientTextEvent(cmd, data);
            }
        }

        private void txtScript_TextChanged(object sender, EventArgs e)
        {
            // Assignments made through SourceCode are not reported, so the host hears only user
            // edits.
            if (!_settingSourceCode)
            {
                _raiseTextEvent("text_changed", txtScript.Text);
            }
        }

        private void txtScript_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Ctrl combinations are handled here; every other key goes to the text box
            // unchanged.
            if (!e.Control)
            {
                return;
            }

            switch (e.KeyCode)
            {
                case Keys.S:
                    // With Shift, Ctrl+S asks the host to save every item; without it, only the
                    // current one.
                    _raiseTextEvent(e.Shift ? "save_all_items" : "save_item", null);
                    break;
                case Keys.R:
                    // A reload discards unsaved edits, so the host is told only after the user
                    // confirms.
                    if (MessageBox.Show("Discard the changes to this rule and reload its saved script?", "Confirming",
                                        MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        _raiseTextEvent("refresh_text", null);
                    }

                    break;
                default:
                    // Any other Ctrl key, such as copy or paste, returns before the key is marked
                    // handled, so the text box still processes it.
                    return;
            }

            // Ctrl+S and Ctrl+R are consumed even when the reload is declined, so the text box
            // never acts on them.
            e.Handled = true;
            e.SuppressKeyPress = true;
        }
    }
}
