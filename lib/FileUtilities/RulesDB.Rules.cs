using System;
using System.Collections.Generic;
using GenericUtilities;

namespace FileUtilities
{
    /// <summary>
    /// Saving rules and folders (with their overrides).
    /// </summary>
    public partial class RulesDB
    {
        public bool SaveRule(RuleDetail rule)
        {
            throw new NotImplementedException();
        }

        public bool SaveNewFolder(GenericItem folder)
        {
            throw new NotImplementedException();
        }

        public bool SaveFolder(GenericItem folder)
        {
            throw new NotImplementedException();
        }

        public void UpdateSystemStatus(string status)
        {
            throw new NotImplementedException();
        }
    }
}
