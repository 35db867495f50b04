// STAND-IN: the rule language's runtime (StialRuntime) is an engine that is not rebuilt here. This
// stand-in runs a compiled rule's condition and actions as JavaScript on a new Jint engine and
// keeps the symbols after the run as one stack frame (see README).
using System;
using System.Collections.Generic;
using System.Globalization;
using Acornima.Ast;
using Jint;
using Jint.Native;
using Jint.Native.Function;
using Jint.Native.Json;
using Jint.Runtime;

namespace StialRuntime
{
    /// <summary>
    /// A value after a run, held as the text it renders to.
    /// </summary>
    public class SilValue
    {
        private readonly string _text;

        internal SilValue(Engine engine, JsValue value)
        {
            if (value.IsUndefined())
            {
                _text = String.Empty;
            }
            else if (value.IsObject() && !(value is Function))
            {
                _text = new JsonSerializer(engine).Serialize(value).ToString();
            }
            else
            {
                _text = TypeConverter.ToString(value);
            }
        }

        /// <summary>
        /// The value as text ("" when undefined, objects and arrays as JSON). asText is the
        /// callers' "as text" switch; the stand-in always renders as text.
        /// </summary>
        public string GetString(bool asText)
        {
            return _text;
        }
    }

    public class SilSymbol
    {
        internal SilSymbol(string name, bool external, SilValue value)
        {
            Name = name;
            ExternalSymbol = external;
            ValueObject = value;
        }

        public string Name { get; private set; }

        /// <summary>
        /// The name the rule's caller knows the symbol by; the stand-in has one name.
        /// </summary>
        public string Name2
        {
            get { return Name; }
        }

        public bool ExternalSymbol { get; private set; }

        public SilValue ValueObject { get; private set; }
    }

    public class StackFrame
    {
        internal StackFrame(int id)
        {
            ID = id;
            Symbols = new Dictionary<string, SilSymbol>();
        }

        public int ID { get; private set; }

        public Dictionary<string, SilSymbol> Symbols { get; private set; }
    }

    public class SilStackFrames
    {
        internal SilStackFrames()
        {
            Frames = new List<StackFrame>();
        }

        public List<StackFrame> Frames { get; private set; }
    }

    public class SilRunningObject
    {
        internal SilRunningObject()
        {
            StackFrames = new SilStackFrames();
        }

        public SilStackFrames StackFrames { get; private set; }
    }

    /// <summary>
    /// One run of a compiled rule: parameters in, then Execute; afterwards RunningObject holds the
    /// symbols, ReturnValue what the actions returned, and Trace the debugger's status rows
    /// (runStarted, ruleWhenIsFalse or ruleThenExecuted, endOfExecution or executionStopped).
    /// </summary>
    public class SilRuntime
    {
        private readonly SilProgram _program;
        private readonly Engine _engine = new Engine();

        public SilRuntime(SilProgram program)
        {
            _program = program;
            ErrorMessage = String.Empty;
            Trace = new List<KeyValuePair<string, string>>();

            foreach (SilSymbol symbol in _program.Symbols)
            {
                if (symbol.ExternalSymbol)
                {
                    _engine.SetValue(symbol.Name, JsValue.Undefined);
                }
            }
        }

        public SilRunningObject RunningObject { get; private set; }

        public SilValue ReturnValue { get; private set; }

        public string ErrorMessage { get; private set; }

        public List<KeyValuePair<string, string>> Trace { get; private set; }

        /// <summary>
        /// Sets a parameter; a value that reads as a number goes in as a number.
        /// </summary>
        public void SetSymbol(string name, string value)
        {
            double number;
            if (Double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                _engine.SetValue(name, number);
            }
            else
            {
                _engine.SetValue(name, value);
            }
        }

        /// <summary>
        /// Evaluates the condition and, when it is true, runs the actions. False on a runtime
        /// error, with ErrorMessage set.
        /// </summary>
        public bool Execute()
        {
            bool executed = true;
            Trace.Add(new KeyValuePair<string, string>("runStarted", String.Format("Rule [{0}] started", _program.Name)));

            try
            {
                Prepared<Script> when = _program.When;
                if (when.Program.Body.Count > 0 && !TypeConverter.ToBoolean(_engine.Evaluate(in when)))
                {
                    Trace.Add(new KeyValuePair<string, string>("ruleWhenIsFalse", "Condition is false, the actions were not run"));
                }
                else
                {
                    Prepared<Script> then = _program.Then;
                    ReturnValue = new SilValue(_engine, _engine.Evaluate(in then));
                    Trace.Add(new KeyValuePair<string, string>("ruleThenExecuted", "Condition is true, the actions were run"));
                }

                Trace.Add(new KeyValuePair<string, string>("endOfExecution", "Execution ended"));
            }
            catch (JavaScriptException ex)
            {
                ErrorMessage = String.Format("Line {0}: {1}", ex.Location.Start.Line, ex.Error);
                Trace.Add(new KeyValuePair<string, string>("executionStopped", ErrorMessage));
                executed = false;
            }

            StackFrame frame = new StackFrame(0);
            foreach (SilSymbol symbol in _program.Symbols)
            {
                frame.Symbols[symbol.Name] = new SilSymbol(symbol.Name, symbol.ExternalSymbol, new SilValue(_engine, _readSymbol(symbol.Name)));
            }

            RunningObject = new SilRunningObject();
            RunningObject.StackFrames.Frames.Add(frame);

            return executed;
        }

        private JsValue _readSymbol(string name)
        {
            try
            {
                return _engine.Evaluate(name);
            }
            catch (JavaScriptException)
            {
                // never declared, or declared after the point a runtime error stopped at
                return JsValue.Undefined;
            }
        }
    }
}
