using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace GenericUtilities
{
    /// <summary>
    /// Helpers shared by the program: command line options, symbols, configuration, grids, files
    /// and processes.
    /// </summary>
    public static class Utilities
    {
        public enum PurchaseType { Demo, Standard, Enterprise };

        // None of the values is -1, which the login handler uses for "no result".
        public enum AuthenticationResult { Authenticated = 0, Failed = 1, UserCancelledChangingRefName = 2 };

        private static Dictionary<string, string> _userSymbols = new Dictionary<string, string>();
        private const string _userSymbolsKey = @"Software\GenericUtilities\UserSymbols";
        private static Dictionary<string, string> _systemSymbols = new Dictionary<string, string>();

        /// <summary>
        /// True when arg is the option itself or the option followed by '=' and a value, for
        /// example "-server=127.0.0.1" for "-server". Options compare case-insensitively.
        /// </summary>
        public static bool IsArgument(string arg, string option)
        {
            if (arg == null || option == null)
            {
                return false;
            }

            return String.Equals(arg, option, StringComparison.OrdinalIgnoreCase) ||
                   arg.StartsWith(option + "=", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The value after '=' of an argument that IsArgument accepted; empty when it has none.
        /// </summary>
        public static string GetArgument(string arg, string option)
        {
            if (!IsArgument(arg, option) || arg.Length <= option.Length)
            {
                return String.Empty;
            }

            return arg.Substring(option.Length + 1);
        }

        /// <summary>
        /// A user symbol: set in this run, else kept from an earlier one (the registry, under
        /// HKEY_CURRENT_USER\Software\GenericUtilities\UserSymbols); empty when never set.
        /// </summary>
        public static string GetUserSymbol(string name)
        {
            string value;
            if (!_userSymbols.TryGetValue(name, out value))
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(_userSymbolsKey))
                {
                    value = key == null ? null : key.GetValue(name) as string;
                }

                _userSymbols[name] = value = value ?? String.Empty;
            }

            return value;
        }

        /// <summary>
        /// Sets a user symbol for this run and the next ones.
        /// </summary>
        public static void SetUserSymbol(string name, string value)
        {
            _userSymbols[name] = value;
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(_userSymbolsKey))
            {
                key.SetValue(name, value ?? String.Empty);
            }
        }

        public static string GetSystemSymbol(string name)
        {
            string value;
            return _systemSymbols.TryGetValue(name, out value) ? value : String.Empty;
        }

        public static void SetSystemSymbol(string name, string value)
        {
            _systemSymbols[name] = value;
        }

        /// <summary>
        /// The appSettings value of key from the program's configuration file, or defaultValue
        /// when it has none. With expandEnvironment, %NAME% references are expanded.
        /// </summary>
        public static string GetConfigString(string key, string defaultValue, bool expandEnvironment = false)
        {
            string value = ConfigurationManager.AppSettings[key];
            if (value == null)
            {
                value = defaultValue;
            }

            if (expandEnvironment && value != null)
            {
                value = Environment.ExpandEnvironmentVariables(value);
            }

            return value;
        }

        /// <summary>
        /// Makes a path absolute: a relative one is taken from the program's folder. Backslashes
        /// become the platform's separator.
        /// </summary>
        public static string ConvertFilePath(string path)
        {
            if (path == null)
            {
                return null;
            }

            path = path.Replace('\\', Path.DirectorySeparatorChar);
            if (!Path.IsPathRooted(path))
            {
                path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            }

            return Path.GetFullPath(path);
        }

        /// <summary>
        /// The number in value, read with the invariant culture; 0 when value holds none.
        /// </summary>
        public static double GetNumericValue(string value)
        {
            double result;
            if (value == null || !Double.TryParse(value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out result))
            {
                return 0;
            }

            return result;
        }

        /// <summary>
        /// True when name holds only letters, digits and '_'. An empty name passes only with
        /// allowEmpty.
        /// </summary>
        public static bool IsProperSymbolName(string name, bool allowEmpty)
        {
            if (String.IsNullOrEmpty(name))
            {
                return allowEmpty;
            }

            foreach (char c in name)
            {
                if (!Char.IsLetterOrDigit(c) && c != '_')
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Applies a colour specification of "key:colour" pairs joined by '|': sel-bg and sel-fg
        /// set the selection colours, ro-bg and rw-bg the cell background.
        /// </summary>
        public static void SetGridColors(DataGridView grid, string colorSpec)
        {
            if (grid == null || String.IsNullOrEmpty(colorSpec))
            {
                return;
            }

            foreach (string pair in colorSpec.Split('|'))
            {
                int colon = pair.IndexOf(':');
                if (colon <= 0)
                {
                    continue;
                }

                Color color = Color.FromName(pair.Substring(colon + 1).Trim());
                switch (pair.Substring(0, colon).Trim())
                {
                    case "sel-bg":
                        grid.DefaultCellStyle.SelectionBackColor = color;
                        break;
                    case "sel-fg":
                        grid.DefaultCellStyle.SelectionForeColor = color;
                        break;
                    case "ro-bg":
                    case "rw-bg":
                        grid.DefaultCellStyle.BackColor = color;
                        grid.BackgroundColor = color;
                        break;
                }
            }
        }

        /// <summary>
        /// Fills grid with one row per row of table. Each map reads "gridColumn=TableColumn", with
        /// ":expanded" after a date column to show its date and time. A null table empties the grid.
        /// </summary>
        public static void PopulateGrid(DataGridView grid, DataTable table, params string[] columnMaps)
        {
            grid.Rows.Clear();
            if (table == null)
            {
                return;
            }

            foreach (DataRow dataRow in table.Rows)
            {
                int ndx = grid.Rows.Add();
                foreach (string map in columnMaps)
                {
                    string[] parts = map.Split('=');
                    string[] field = parts[1].Split(':');
                    object value = dataRow[field[0]];
                    string text = null;
                    if (value != null && value != DBNull.Value)
                    {
                        if (value is DateTime)
                        {
                            bool expanded = field.Length > 1 && field[1] == "expanded";
                            text = ((DateTime)value).ToString(expanded ? "MM/dd/yyyy HH:mm:ss" : "MM/dd/yyyy", CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            text = Convert.ToString(value, CultureInfo.InvariantCulture);
                        }
                    }

                    grid.Rows[ndx].Cells[parts[0]].Value = text;
                }
            }
        }

        public static string GetStringValue(DataGridViewRow row, int columnIndex)
        {
            return _cellText(row.Cells[columnIndex].Value);
        }

        public static string GetStringValue(DataGridViewRow row, string columnName)
        {
            return _cellText(row.Cells[columnName].Value);
        }

        private static string _cellText(object value)
        {
            return value == null ? String.Empty : value.ToString();
        }

        /// <summary>
        /// The whole text of a file; empty when it can't be read and throwOnError is false.
        /// </summary>
        public static string GetFileData(string fileName, bool throwOnError)
        {
            try
            {
                return File.ReadAllText(fileName);
            }
            catch (Exception)
            {
                if (throwOnError)
                {
                    throw;
                }

                return String.Empty;
            }
        }

        /// <summary>
        /// Starts a process with the arguments followed by the fileNames (fileNames[0], ","
        /// fileNames[1], then " " and each one after), waiting for its end only when asked. A process
        /// that can't be started is reported to the user and false returned.
        /// </summary>
        public static bool RunProcess(string processName, string arguments, bool waitForExit, string[] fileNames)
        {
            string error = _startProcess(processName, arguments, waitForExit, fileNames);
            if (error != null)
            {
                MessageBox.Show(String.Format("Failed to start {0}\r\n{1}", processName, error), "Error");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Does RunProcess's work; the error's text when the process can't be started, else null.
        /// </summary>
        private static string _startProcess(string processName, string arguments, bool waitForExit, string[] fileNames)
        {
            string commandLine = arguments;
            for (int i = 0; i < fileNames.Length; i++)
            {
                commandLine += (i == 1 ? "," : (commandLine.Length > 0 ? " " : "")) + fileNames[i];
            }

            try
            {
                using (Process process = Process.Start(new ProcessStartInfo(processName, commandLine) { UseShellExecute = false }))
                {
                    if (waitForExit)
                    {
                        process.WaitForExit();
                    }
                }

                return null;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
    }
}
