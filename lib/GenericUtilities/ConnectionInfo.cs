/*
 * Holds the settings for reaching the database: a nested ServerInfo with type, address and
 * account, plus catalog, reference name and purchase type. The constructor either copies every
 * value from another instance or, given null, reads the server values and catalog through
 * Utilities.GetConfigString. Server can't be replaced, so callers change server settings through
 * the object it returns.
 */
using System;

namespace GenericUtilities
{
    /// <summary>
    /// Where and how the program reaches its database: the server (type, address, account), the
    /// catalog, the reference name the user logged in with and the licence's purchase type.
    /// </summary>
    public class ConnectionInfo
    {
        public class ServerInfo
        {
            /// <summary>
            /// Fields start as empty strings rather than null, so a new ServerInfo reads as blank
            /// values.
            /// </summary>
            private string _type = String.Empty;
            private string _ipAddress = String.Empty;
            private string _username = String.Empty;
            private string _password = String.Empty;

            public string Type
            {
                get { return _type; }
                set { _type = value; }
            }

            public string IpAddress
            {
                get { return _ipAddress; }
                set { _ipAddress = value; }
            }

            public string Username
            {
                get { return _username; }
                set { _username = value; }
            }

            public string Password
            {
                get { return _password; }
                set { _password = value; }
            }
        }

        /// <summary>
        /// Each ConnectionInfo makes its own ServerInfo, so a copy never shares one with its
        /// source.
        /// </summary>
        private ServerInfo _server = new ServerInfo();
        private string _catalog = String.Empty;
        private string _refNameUsed = String.Empty;
        /// <summary>
        /// Demo stays the purchase type unless a source supplies another or the setter changes it.
        /// </summary>
        private Utilities.PurchaseType _purchase = Utilities.PurchaseType.Demo;

        /// <summary>
        /// The server settings start from the configuration defaults (db_type, db_server,
        /// db_catalog, db_username, db_password); the command line may replace each of them.
        /// </summary>
        public ConnectionInfo(ConnectionInfo source)
        {
            // The copy path copies field by field into this instance's own ServerInfo, then
            // returns so no configuration is read.
            if (source != null)
            {
                _server.Type = source.Server.Type;
                _server.IpAddress = source.Server.IpAddress;
                _server.Username = source.Server.Username;
                _server.Password = source.Server.Password;
                _catalog = source.Catalog;
                _refNameUsed = source.RefNameUsed;
                _purchase = source.Purchase;
                return;
            }

            // With no source, RefNameUsed keeps its empty string and Purchase keeps Demo.
            _server.Type = Utilities.GetConfigString("db_type", "postgres");
            _server.IpAddress = Utilities.GetConfigString("db_server", "127.0.0.1");
            _server.Username = Utilities.GetConfigString("db_username", "rules");
            _server.Password = Utilities.GetConfigString("db_password", "rules");
            _catalog = Utilities.GetConfigString("db_catalog", "rules");
        }

        /// <summary>
        /// No setter: edits go through the returned ServerInfo's own setters.
        /// </summary>
        public ServerInfo Server
        {
            get { return _server; }
        }

        public string Catalog
        {
            get { return _catalog; }
            set { _catalog = value; }
        }

        public string RefNameUsed
        {
            get { return _refNameUsed; }
            set { _refNameUsed = value; }
        }

        public Utilities.PurchaseType Purchase
        {
            get { return _purchase; }
            set { _purchase = value; }
        }
    }
}
