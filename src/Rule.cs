using System;
using System.Collections.Generic;
using FileUtilities;
using StialRuntime;

namespace RulesStudio
{
    /// <summary>
    /// A rule's script as the rule language's compiler and runtime (StialRuntime) see it. The
    /// RulesEngine keeps one per rule; a new script text makes it wait for the next Compile.
    /// </summary>
    public class Rule
    {
        private RulesEngine _engine;
        private string _scriptText;
        private SilProgram _program;
        private SilRuntime _runtime;
        private string _errorMessage = String.Empty;
        private List<RuleSymbol> _symbols = new List<RuleSymbol>();

        public Rule(RulesEngine engine, string scriptText)
        {
            _engine = engine;
            _scriptText = scriptText;
        }

        /// <summary>
        /// The script compiled by Compile; setting another text drops the compiled rule.
        /// </summary>
        public string ScriptText
        {
            get { return _scriptText; }
            set
            {
                if (value != _scriptText)
                {
                    _scriptText = value;
                    _program = null;
                }
            }
        }

        public bool Compiled
        {
            get { return _program != null; }
        }

        /// <summary>
        /// The last compile's or run's error, empty when it succeeded.
        /// </summary>
        public string ErrorMessage
        {
            get { return _errorMessage; }
        }

        /// <summary>
        /// The rule's symbols in order of appearance; External marks its parameters.
        /// </summary>
        public List<RuleSymbol> Symbols
        {
            get { return _symbols; }
        }

        /// <summary>
        /// The run loaded by LoadIcode: after Execute, its symbols and return value.
        /// </summary>
        public SilRuntime Runtime
        {
            get { return _runtime; }
        }

        public bool Compile()
        {
            _program = SilCompiler.Compile(_scriptText, _engine.DuplicatesAllowed, out _errorMessage);
            _symbols = new List<RuleSymbol>();

            if (_program == null)
            {
                return false;
            }

            foreach (SilSymbol currSymbol in _program.Symbols)
            {
                RuleSymbol symbol = new RuleSymbol("0", currSymbol.Name, String.Empty);
                symbol.External = currSymbol.ExternalSymbol;
                _symbols.Add(symbol);
            }

            return true;
        }

        /// <summary>
        /// Loads the compiled rule into a new run; its parameters are undefined until SetSymbol.
        /// </summary>
        public void LoadIcode()
        {
            _runtime = new SilRuntime(_program);
        }

        public void SetSymbol(string name, string value)
        {
            _runtime.SetSymbol(name, value);
        }

        public bool Execute()
        {
            bool executed = _runtime.Execute();
            _errorMessage = _runtime.ErrorMessage;
            return executed;
        }
    }
}
