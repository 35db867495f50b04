using System;
using System.Collections.Generic;
using FileUtilities;

namespace RulesStudio
{
    /// <summary>
    /// A rule's script as the rule language's compiler and runtime (StialRuntime) see it.
    /// </summary>
    public class Rule
    {
        public bool Compiled
        {
            get { throw new NotImplementedException(); }
        }

        public string ErrorMessage
        {
            get { throw new NotImplementedException(); }
        }

        public List<RuleSymbol> Symbols
        {
            get { throw new NotImplementedException(); }
        }

        public StialRuntime.SilRuntime Runtime
        {
            get { throw new NotImplementedException(); }
        }

        public bool Compile()
        {
            throw new NotImplementedException();
        }

        public void LoadIcode()
        {
            throw new NotImplementedException();
        }

        public void SetSymbol(string name, string value)
        {
            throw new NotImplementedException();
        }

        public bool Execute()
        {
            throw new NotImplementedException();
        }
    }
}
