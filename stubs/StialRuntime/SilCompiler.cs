// STAND-IN: the rule language's compiler (StialRuntime) is an engine that is not rebuilt here. This
// stand-in reads a rule script as "rule 'NAME' / when <JavaScript expression> / then <JavaScript
// statements>", parses both parts with Jint's parser and lists the rule's symbols (see README).
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Acornima;
using Acornima.Ast;
using Jint;

namespace StialRuntime
{
    /// <summary>
    /// A compiled rule: its name, its condition and actions ready to run, and its symbols in order
    /// of appearance (ExternalSymbol for the ones read but never assigned: the rule's parameters).
    /// </summary>
    public class SilProgram
    {
        internal SilProgram(string name, Prepared<Script> when, Prepared<Script> then, List<SilSymbol> symbols)
        {
            Name = name;
            When = when;
            Then = then;
            Symbols = symbols;
        }

        public List<SilSymbol> Symbols { get; private set; }

        internal string Name { get; private set; }

        internal Prepared<Script> When { get; private set; }

        internal Prepared<Script> Then { get; private set; }
    }

    /// <summary>
    /// Compiles a rule script into a SilProgram.
    /// </summary>
    public static class SilCompiler
    {
        private static readonly Regex _layout = new Regex(@"^\s*rule\s+'(?<name>[^']*)'\s+when\b(?<when>.*?)^[ \t]*then\b(?<then>.*)\z",
                                                          RegexOptions.Singleline | RegexOptions.Multiline);

        /// <summary>
        /// Returns the compiled rule, or null with errorMessage set. Unless duplicatesAllowed, a
        /// symbol declared more than once is an error.
        /// </summary>
        public static SilProgram Compile(string script, bool duplicatesAllowed, out string errorMessage)
        {
            errorMessage = String.Empty;
            script = script ?? String.Empty;

            Match match = _layout.Match(script);
            if (!match.Success)
            {
                errorMessage = "The script must read: rule 'NAME', when, the condition, then, the actions";
                return null;
            }

            try
            {
                Prepared<Script> when = _prepare(script, match.Groups["when"], String.Empty);
                // the suffix makes the actions' completion value undefined unless they return
                Prepared<Script> then = _prepare(script, match.Groups["then"], "\n;void 0;");

                if (when.Program.Body.Count > 1 || (when.Program.Body.Count == 1 && !(when.Program.Body[0] is ExpressionStatement)))
                {
                    errorMessage = String.Format("Line {0}: the condition must be one expression", when.Program.Body[0].Location.Start.Line);
                    return null;
                }

                SymbolCollector collector = new SymbolCollector(duplicatesAllowed);
                collector.Walk(when.Program, false);
                collector.Walk(then.Program, false);
                if (collector.Error != null)
                {
                    errorMessage = collector.Error;
                    return null;
                }

                return new SilProgram(match.Groups["name"].Value, when, then, collector.GetSymbols());
            }
            catch (ScriptPreparationException ex)
            {
                ParseErrorException parseError = ex.InnerException as ParseErrorException;
                errorMessage = (parseError == null) ? ex.Message : String.Format("Line {0}: {1}", parseError.LineNumber, parseError.Description);
                return null;
            }
        }

        private static Prepared<Script> _prepare(string script, Group part, string suffix)
        {
            // the part keeps its place in the script, so lines in messages are the script's lines
            string before = script.Substring(0, part.Index);
            int line = before.Split('\n').Length;
            int column = part.Index - (before.LastIndexOf('\n') + 1);

            ScriptParsingOptions parsing = new ScriptParsingOptions();
            _init(parsing, "AllowReturnOutsideFunction", true);
            _init(parsing, "SourceOffset", Position.From(line, column));
            ScriptPreparationOptions options = new ScriptPreparationOptions();
            _init(options, "ParsingOptions", parsing);
            return Engine.PrepareScript(part.Value + suffix, null, false, options);
        }

        private static void _init(object options, string property, object value)
        {
            // Jint's options are init-only, which C# 7.3 cannot write
            options.GetType().GetProperty(property).SetValue(options, value);
        }

        /// <summary>
        /// Walks a parsed part and records each identifier once, in order of appearance, as assigned
        /// or only read. JavaScript built-ins are left out.
        /// </summary>
        private class SymbolCollector
        {
            private readonly bool _duplicatesAllowed;
            private readonly List<string> _names = new List<string>();
            private readonly HashSet<string> _assigned = new HashSet<string>();
            private readonly HashSet<string> _declared = new HashSet<string>();

            public SymbolCollector(bool duplicatesAllowed)
            {
                _duplicatesAllowed = duplicatesAllowed;
            }

            public string Error { get; private set; }

            public void Walk(Node node, bool assigned)
            {
                if (node == null)
                {
                    return;
                }

                switch (node)
                {
                    case Identifier identifier:
                        if (!_names.Contains(identifier.Name))
                        {
                            _names.Add(identifier.Name);
                        }

                        if (assigned)
                        {
                            _assigned.Add(identifier.Name);
                        }

                        return;
                    case MemberExpression member:
                        Walk(member.Object, false);
                        if (member.Computed)
                        {
                            Walk(member.Property, false);
                        }

                        return;
                    case Property property:
                        if (property.Computed)
                        {
                            Walk(property.Key, false);
                        }

                        Walk(property.Value, assigned);
                        return;
                    case AssignmentExpression assignment:
                        Walk(assignment.Left, true);
                        Walk(assignment.Right, false);
                        return;
                    case UpdateExpression update:
                        Walk(update.Argument, true);
                        return;
                    case VariableDeclarator declarator:
                        Identifier id = declarator.Id as Identifier;
                        if (id != null && !_declared.Add(id.Name) && !_duplicatesAllowed && Error == null)
                        {
                            Error = String.Format("Line {0}: symbol [{1}] is declared more than once", id.Location.Start.Line, id.Name);
                        }

                        Walk(declarator.Id, true);
                        Walk(declarator.Init, false);
                        return;
                    case IFunction function:
                        Walk(function.Id, true);
                        foreach (Node parameter in function.Params)
                        {
                            Walk(parameter, true);
                        }

                        Walk(function.Body, false);
                        return;
                }

                foreach (Node child in node.ChildNodes)
                {
                    Walk(child, assigned);
                }
            }

            public List<SilSymbol> GetSymbols()
            {
                Engine builtIns = new Engine();
                List<SilSymbol> symbols = new List<SilSymbol>();
                foreach (string name in _names)
                {
                    if (!builtIns.Global.HasProperty(name))
                    {
                        symbols.Add(new SilSymbol(name, !_assigned.Contains(name), null));
                    }
                }

                return symbols;
            }
        }
    }
}
