using System;
using System.Windows.Forms;
using GenericUtilities;
using FileUtilities;

namespace CommonControls
{
    /// <summary>
    /// The designer tab: the rule's script in an editor, a symbols grid (name, kind, value) and a
    /// status grid (status, text), with Compile, Run and Stop.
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

            public TextBox TextBox
            {
                get { return _textBox; }
            }

            public int CursorPosition
            {
                get { return _textBox.SelectionStart; }
                set { _textBox.SelectionStart = Math.Min(Math.Max(0, value), _textBox.TextLength); }
            }
        }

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
        private bool _debuggingInProgress;
        private TextBox _txtScript;
        private DataGridView _gridSymbols;
        private DataGridView _gridStatus;
        private ScriptEditor _editor;

        public RulesDebugger()
        {
            InitializeComponent();
            _editor = new ScriptEditor(_txtScript);
        }

        private void InitializeComponent()
        {
            this._txtScript = new TextBox();
            this._gridSymbols = new DataGridView();
            this._gridStatus = new DataGridView();
            this.SuspendLayout();
            this._txtScript.Multiline = true;
            this._txtScript.Dock = DockStyle.Fill;
            this._txtScript.Name = "_txtScript";
            this._gridSymbols.Name = "_gridSymbols";
            this._gridSymbols.Dock = DockStyle.Bottom;
            this._gridStatus.Name = "_gridStatus";
            this._gridStatus.Dock = DockStyle.Bottom;
            this.Controls.Add(this._txtScript);
            this.Controls.Add(this._gridSymbols);
            this.Controls.Add(this._gridStatus);
            this.Name = "RulesDebugger";
            this.ResumeLayout(false);
        }

        public EventNotification CancelEvent
        {
            get { return _cancelEvent; }
            set { _cancelEvent = value; }
        }

        public EventNotification ClientTextEvent
        {
            get { return _clientTextEvent; }
            set { _clientTextEvent = value; }
        }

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

        public bool DuplicatesAllowed
        {
            get { return _duplicatesAllowed; }
            set { _duplicatesAllowed = value; }
        }

        public RulesEngine Engine
        {
            get { return _engine; }
            set { _engine = value; }
        }

        public string InterfaceSymbolName
        {
            get { return _interfaceSymbolName; }
            set { _interfaceSymbolName = value; }
        }

        public bool ReadOnly
        {
            get { return _txtScript.ReadOnly; }
            set { _txtScript.ReadOnly = value; }
        }

        public string RuleID
        {
            get { return _ruleID; }
            set { _ruleID = value; }
        }

        public GenericItem RuleItem
        {
            get { return _ruleItem; }
            set { _ruleItem = value; }
        }

        public RulesDB RulesDB
        {
            get { return _rulesDB; }
            set { _rulesDB = value; }
        }

        public string SourceCode
        {
            get { return _txtScript.Text; }
            set { _txtScript.Text = value; }
        }

        public bool UseDefaultSourceCode
        {
            get { return _useDefaultSourceCode; }
            set { _useDefaultSourceCode = value; }
        }

        public DataGridView StatusGrid
        {
            get { return _gridStatus; }
        }

        public DataGridView SymbolsGrid
        {
            get { return _gridSymbols; }
        }

        public ScriptEditor Editor
        {
            get { return _editor; }
        }

        public bool DebuggingInProgress
        {
            get { return _debuggingInProgress; }
        }

        public void StopAndReset()
        {
            throw new NotImplementedException();
        }
    }
}
