using System;
using System.Collections.Generic;
using System.Data;
using GenericUtilities;

namespace FileUtilities
{
    /// <summary>
    /// Maintenance: rule sets, purge and the event log.
    /// </summary>
    public partial class RulesDB
    {
        public bool SaveChanges()
        {
            throw new NotImplementedException();
        }

        public bool SaveRuleSet(string name, string description, bool isProtected)
        {
            throw new NotImplementedException();
        }

        public bool Purge(List<GenericItem> items)
        {
            throw new NotImplementedException();
        }

        public DataTable GetEventLog(string from, string to)
        {
            throw new NotImplementedException();
        }
    }
}
