// STAND-IN: the rule language's compiler and runtime (StialRuntime) is an engine that is not rebuilt
// here. This stand-in runs a rule's condition and actions as JavaScript on Jint (see README).
using System;
using System.Collections.Generic;

namespace StialRuntime
{
    public class SilValue
    {
        public string GetString(bool flag)
        {
            throw new NotImplementedException();
        }
    }

    public class SilSymbol
    {
        public string Name { get { throw new NotImplementedException(); } }
        public string Name2 { get { throw new NotImplementedException(); } }
        public bool ExternalSymbol { get { throw new NotImplementedException(); } }
        public SilValue ValueObject { get { throw new NotImplementedException(); } }
    }

    public class StackFrame
    {
        public int ID { get { throw new NotImplementedException(); } }
        public Dictionary<string, SilSymbol> Symbols { get { throw new NotImplementedException(); } }
    }

    public class SilStackFrames
    {
        public List<StackFrame> Frames { get { throw new NotImplementedException(); } }
    }

    public class SilRunningObject
    {
        public SilStackFrames StackFrames { get { throw new NotImplementedException(); } }
    }

    public class SilRuntime
    {
        public SilRunningObject RunningObject { get { throw new NotImplementedException(); } }
        public SilValue ReturnValue { get { throw new NotImplementedException(); } }
    }
}
