using System;
using System.Collections.Generic;

namespace GenericUtilities
{
    /// <summary>
    /// What users, roles and rights have in common: a name, a description, and the roles, rights
    /// and rule sets assigned to them (a right holds none).
    /// </summary>
    public class GenericProfile
    {
        private string _name = String.Empty;
        private string _description = String.Empty;
        private bool _core;
        private Dictionary<string, RoleProfile> _roles = new Dictionary<string, RoleProfile>(StringComparer.OrdinalIgnoreCase);
        private Dictionary<string, RightProfile> _rights = new Dictionary<string, RightProfile>(StringComparer.OrdinalIgnoreCase);
        private Dictionary<string, string> _ruleSets = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public GenericProfile(string name, string description)
        {
            _name = name;
            _description = description ?? String.Empty;
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// A core profile comes with the product and can't be removed or toggled.
        /// </summary>
        public bool Core
        {
            get { return _core; }
            set { _core = value; }
        }

        public virtual string ItemTypeName
        {
            get { return "Item"; }
        }

        public Dictionary<string, RoleProfile> Roles
        {
            get { return _roles; }
        }

        public Dictionary<string, RightProfile> Rights
        {
            get { return _rights; }
        }

        /// <summary>
        /// Rule set (root item) IDs mapped to their names.
        /// </summary>
        public Dictionary<string, string> RuleSets
        {
            get { return _ruleSets; }
        }

        public RoleProfile FindRole(string roleName)
        {
            RoleProfile role;
            return _roles.TryGetValue(roleName, out role) ? role : null;
        }

        public RightProfile FindRight(string rightName)
        {
            RightProfile right;
            return _rights.TryGetValue(rightName, out right) ? right : null;
        }

        /// <summary>
        /// The name of the assigned rule set whose root item has this ID, or null.
        /// </summary>
        public string FindRuleSet(string rootItemId)
        {
            string name;
            return _ruleSets.TryGetValue(rootItemId, out name) ? name : null;
        }
    }

    public class RightProfile : GenericProfile
    {
        public RightProfile(string name, string description) : base(name, description)
        {
        }

        public override string ItemTypeName
        {
            get { return "Right"; }
        }
    }

    public class RoleProfile : GenericProfile
    {
        public RoleProfile(string name, string description) : base(name, description)
        {
        }

        public override string ItemTypeName
        {
            get { return "Role"; }
        }
    }
}
