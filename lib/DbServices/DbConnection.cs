using System;
using System.Collections.Generic;
using System.Data;
using Npgsql;

namespace DbServices
{
    /// <summary>
    /// The program's database connection (PostgreSQL through Npgsql): opens it, runs queries into
    /// DataTables and statements with named parameters (@name), and keeps the last error
    /// (IsError, LastError) instead of throwing.
    /// </summary>
    public class DbConnection
    {
        private NpgsqlConnection _connection;
        private string _lastError = String.Empty;

        public bool IsError
        {
            get { return _lastError.Length > 0; }
        }

        public string LastError
        {
            get { return _lastError; }
        }

        public bool IsOpen
        {
            get { return _connection != null && _connection.State == ConnectionState.Open; }
        }

        /// <summary>
        /// Opens a connection to the catalog on server; false (with LastError) when it fails.
        /// </summary>
        public bool Open(string server, string catalog, string username, string password)
        {
            _lastError = String.Empty;
            try
            {
                NpgsqlConnectionStringBuilder builder = new NpgsqlConnectionStringBuilder();
                builder.Host = server;
                builder.Database = catalog;
                builder.Username = username;
                builder.Password = password;
                builder.Timeout = 5;
                Close();
                _connection = new NpgsqlConnection(builder.ConnectionString);
                _connection.Open();
                return true;
            }
            catch (Exception ex)
            {
                _connection = null;
                _lastError = ex.Message;
                return false;
            }
        }

        public void Close()
        {
            if (_connection != null)
            {
                _connection.Dispose();
                _connection = null;
            }
        }

        /// <summary>
        /// Runs a query; its rows, or null (with LastError) when it fails. Parameters are given
        /// as name, value pairs: "@id", id, ...
        /// </summary>
        public DataTable Query(string sql, params object[] parameters)
        {
            _lastError = String.Empty;
            try
            {
                using (NpgsqlCommand command = _command(sql, parameters))
                using (NpgsqlDataReader reader = command.ExecuteReader())
                {
                    DataTable table = new DataTable();
                    table.Load(reader);
                    return table;
                }
            }
            catch (Exception ex)
            {
                _lastError = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Runs a statement; the number of rows it touched, or -1 (with LastError) when it fails.
        /// </summary>
        public int Execute(string sql, params object[] parameters)
        {
            _lastError = String.Empty;
            try
            {
                using (NpgsqlCommand command = _command(sql, parameters))
                {
                    return command.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                _lastError = ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// Runs the statements of work in one transaction: all of them or, when work returns false
        /// or throws, none.
        /// </summary>
        public bool InTransaction(Func<bool> work)
        {
            _lastError = String.Empty;
            NpgsqlTransaction transaction = null;
            try
            {
                transaction = _connection.BeginTransaction();
                if (work())
                {
                    transaction.Commit();
                    return true;
                }

                string error = _lastError;
                transaction.Rollback();
                _lastError = error;
                return false;
            }
            catch (Exception ex)
            {
                if (transaction != null)
                {
                    try
                    {
                        transaction.Rollback();
                    }
                    catch (Exception)
                    {
                    }
                }

                _lastError = ex.Message;
                return false;
            }
        }

        private NpgsqlCommand _command(string sql, object[] parameters)
        {
            if (_connection == null)
            {
                throw new InvalidOperationException("The database is not connected");
            }

            NpgsqlCommand command = new NpgsqlCommand(sql, _connection);
            for (int i = 0; i + 1 < parameters.Length; i += 2)
            {
                command.Parameters.AddWithValue((string)parameters[i], parameters[i + 1] ?? DBNull.Value);
            }

            return command;
        }
    }
}
