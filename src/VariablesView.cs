/*
 * Shows a rule test case as three grids (input parameters, expected results and actual results)
 * plus a notes panel, and writes user edits back into the focused rule's test case. RefreshView
 * and UpdateViewWithResults fill the grids from a RuleTestCase through _refreshView, which places
 * each symbol set into that grid's own column layout. UpdateViewWithResults then marks pass or
 * fail by matching symbol names between the expected and actual grids. The edit handlers read the
 * edited row's symbol name, look it up in RulesStudio.RuleInFocus.TestCase, update that symbol and
 * report it through ClientChangeEvent. Every handler first passes _isInitialized, so RulesStudio
 * must be set and initialized, with a rule and test case in focus, before edits take effect.
 */
using System;
using System.Windows.Forms;

using System.IO;
using System.Resources;


using GenericUtilities;
using CommonControls;
using FileUtilities;


namespace RulesStudio
{
    public partial class VariablesView : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Read in VariablesView_Load to lock and color the grids, and again on each parameter-grid
        /// click to block Browse and Clear; only Load sets the grids' ReadOnly flags, so changing
        /// this afterwards does not unlock or lock them.
        /// </summary>
        private bool _readOnly;

        /// <summary>
        /// Supplies RuleInFocus, whose test case every edit handler writes into; while it is null
        /// or not Initialized, _isInitialized rejects every edit and click.
        /// </summary>
        private frmRuleStudio _rulesStudio;

        /// <summary>
        /// Set to true by the matching CellEndEdit handler once its _isInitialized check passes,
        /// before the symbol lookup runs.
        /// </summary>
        private bool _gridParameterEdited;
        private bool _gridExpectedResultsEdited;

        /// <summary>
        /// Called with "test_case_variable_changed" and the edited RuleVariable after a symbol
        /// changes; when null, edits still update the symbol but no one is notified.
        /// </summary>
        private EventNotification _clientChangeEvent;

        public VariablesView()
        {
            InitializeComponent();
        }

        public bool ReadOnly
        {
            get { return _readOnly; }
            set { _readOnly = value; }
        }

        public frmRuleStudio RulesStudio
        {
            get { return _rulesStudio; }
            set { _rulesStudio = value; }
        }

        public EventNotification ClientChangeEvent
        {
            get { return _clientChangeEvent; }
            set { _clientChangeEvent = value; }
        }

        private string _notes = String.Empty;

        public string Notes
        {
            get { return _notes; }
            set
            {
                _notes = value;

                // Whitespace-only text counts as empty: the panel is hidden and lblNotes keeps its
                // previous text, although Notes returns the new value.
                if (_notes.Trim().Length == 0)
                {
                    panelNotes.Visible = false;
                    return;
                }
                
                panelNotes.Visible = true;
                lblNotes.Text = _notes;
            }
        }

        /// <summary>
        /// Maps a symbol set to the grid that shows it; any other enum value returns null.
        /// </summary>
        public DataGridView GetGrid(RuleTestCase.TestCaseSymbols tcs)
        {
            switch (tcs)
            {
                case RuleTestCase.TestCaseSymbols.PARAMETERS:
                    return this.gridTestCaseParameters;
                case RuleTestCase.TestCaseSymbols.EXPECTED_RESULTS:
                    return this.gridTestCaseExpectedResults;
                case RuleTestCase.TestCaseSymbols.ACTUAL_RESULTS:
                    return this.gridTestCaseActualResults;
            }

            return null;
        }

        /// <summary>
        /// Removes rows only; the notes panel, ReadOnly state and edit flags are left unchanged.
        /// </summary>
        public void ClearAll()
        {
            gridTestCaseParameters.Rows.Clear();
            gridTestCaseExpectedResults.Rows.Clear();
            gridTestCaseActualResults.Rows.Clear();
        }

        /// <summary>
        /// Each grid is rebuilt from scratch; pass or fail marks are written only to the
        /// actual-results grid, and only when showPassFail is true.
        /// </summary>
        public void RefreshView(RuleTestCase tc, bool showPassFail)
        {
            _refreshView(tc, gridTestCaseParameters, RuleTestCase.TestCaseSymbols.PARAMETERS);
            _refreshView(tc, gridTestCaseExpectedResults, RuleTestCase.TestCaseSymbols.EXPECTED_RESULTS);
            _refreshView(tc, gridTestCaseActualResults, RuleTestCase.TestCaseSymbols.ACTUAL_RESULTS, showPassFail);
        }

        /// <summary>
        /// Enabled is taken from the expected-results symbol and Passed from the actual-results
        /// symbol of the same name. For example, if expected "total" is enabled and actual "total"
        /// has Passed false, the actual row for "total" shows "failed". Rows whose expected symbol
        /// is disabled keep a blank Result cell.
        /// </summary>
        public void UpdateViewWithResults(RuleTestCase tc)
        {
            _refreshView(tc, gridTestCaseActualResults, RuleTestCase.TestCaseSymbols.ACTUAL_RESULTS);

            string varName;
            RuleVariable expectedResultVar, actualResultVar;
            int rowIndex;

            foreach (DataGridViewRow row in gridTestCaseExpectedResults.Rows)
            {
                // Column 1 holds the symbol name in the expected grid. Both lookups below are
                // dereferenced directly, so the name must exist in both the expected and the
                // actual sets of tc.
                varName = (string) row.Cells[1].Value;

                expectedResultVar = tc.FindVariable(varName, RuleTestCase.TestCaseSymbols.EXPECTED_RESULTS);
                actualResultVar = tc.FindVariable(varName, RuleTestCase.TestCaseSymbols.ACTUAL_RESULTS);

                if (expectedResultVar.Symbol.Enabled)
                {
                    //find this symbol in the results grid, and set pass or fail
                    rowIndex = _findVariableByName(gridTestCaseActualResults, 1, varName);
                    if (rowIndex != -1)
                    {
                        if (actualResultVar.Symbol.Passed)
                        {
                            gridTestCaseActualResults.Rows[rowIndex].Cells[0].Value = "passed";
                        }
                        else
                        {
                            gridTestCaseActualResults.Rows[rowIndex].Cells[0].Value = "failed";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Scans the rows in order with case-sensitive ordinal comparison on the given column, and
        /// returns the index of the first match. It returns -1 when no row matches, including when
        /// the grid is empty.
        /// </summary>
        private int _findVariableByName(DataGridView dv, int colIndex, string name)
        {
            string varName;

            foreach (DataGridViewRow row in dv.Rows)
            {
                varName = (string) row.Cells[colIndex].Value;
                if (varName == name)
                {
                    return row.Index;
                }
            }

            return -1;
        }

        /// <summary>
        /// showPassFail only has an effect for ACTUAL_RESULTS; the parameter and expected-results
        /// calls leave it false.
        /// </summary>
        private void _refreshView(RuleTestCase tc, DataGridView grid, RuleTestCase.TestCaseSymbols tcs, bool showPassFail=false)
        {
            grid.Rows.Clear(); //make sure the grid is clean

            int colInx1, colInx2, colInx3, rowInx;
            int lastColInx;

            //parameters: col[0] is symbol name, col[3] is value, and col[4] is datasource name
            //expected results: col[0] is bool value, col[1] is symbol name, and col[2] is value
            //actual results: col[0] is pass value, col[1] is symbol name, and col[2] is value

            foreach (RuleVariable var in tc.GetVariables(tcs).Values)
            {
                // Only External symbols become parameter rows, so the parameter grid can hold
                // fewer rows than the set has variables.
                if (tcs == RuleTestCase.TestCaseSymbols.PARAMETERS)
                {
                    if (!var.Symbol.External)
                    {
                        continue;
                    }
                }

                // The name goes to column 0 for parameters and column 1 otherwise, and the value
                // to column 3 or 2. The -1 for colInx3 is never read, because colInx3 is used only
                // for parameters.
                colInx1 = (tcs == RuleTestCase.TestCaseSymbols.PARAMETERS ? 0 : 1);
                colInx2 = (tcs == RuleTestCase.TestCaseSymbols.PARAMETERS ? 3 : 2);
                colInx3 = (tcs == RuleTestCase.TestCaseSymbols.PARAMETERS ? 4 : -1);

                rowInx = grid.Rows.Add();

                if (tcs == RuleTestCase.TestCaseSymbols.EXPECTED_RESULTS)
                {
                    grid.Rows[rowInx].Cells[0].Value = var.Symbol.Enabled;
                }

                grid.Rows[rowInx].Cells[colInx1].Value = var.Symbol.Name;
                grid.Rows[rowInx].Cells[colInx2].Value = var.Symbol.Value;

                if (tcs == RuleTestCase.TestCaseSymbols.PARAMETERS)
                {
                    grid.Rows[rowInx].Cells[colInx3].Value = var.Symbol.ExternalSourceName;
                }

                if (tcs == RuleTestCase.TestCaseSymbols.ACTUAL_RESULTS)
                {
                    if (var.Symbol.Enabled)
                    {
                        if (showPassFail)
                        {
                            if (var.Symbol.Passed)
                            {
                                grid.Rows[rowInx].Cells[0].Value = "passed";
                            }
                            else
                            {
                                grid.Rows[rowInx].Cells[0].Value = "failed";
                            }
                        }
                    }
                }
                else
                {
                    // For parameters and expected results, the last column is the hidden,
                    // read-only Original Data column (index 5 and index 3 in the designer's column
                    // lists). The value is therefore stored twice: once in the visible Value cell
                    // and once as a copy the user cannot edit.
                    lastColInx = grid.Columns.Count;
                    grid.Rows[rowInx].Cells[lastColInx - 1].Value = var.Symbol.Value; //original pre-substitution value
                }
            }

        }

        private void VariablesView_Load(object sender, EventArgs e)
        {
            // All three grids first get the RS_GridSelectionColor symbol; one of the branches
            // below then applies either the read-only or the read-write color.
            Utilities.SetGridColors(gridTestCaseParameters, Utilities.GetUserSymbol("RS_GridSelectionColor"));
            Utilities.SetGridColors(gridTestCaseExpectedResults, Utilities.GetUserSymbol("RS_GridSelectionColor"));
            Utilities.SetGridColors(gridTestCaseActualResults, Utilities.GetUserSymbol("RS_GridSelectionColor"));

            // In read-only mode every grid is locked and set to whole-row selection; the return
            // skips the editable setup below.
            if (_readOnly)
            {
                this.gridTestCaseParameters.ReadOnly = true;
                this.gridTestCaseExpectedResults.ReadOnly = true;
                this.gridTestCaseActualResults.ReadOnly = true;

                Utilities.SetGridColors(gridTestCaseParameters, Utilities.GetUserSymbol("RS_GridReadOnlyColor"));
                Utilities.SetGridColors(gridTestCaseExpectedResults, Utilities.GetUserSymbol("RS_GridReadOnlyColor"));
                Utilities.SetGridColors(gridTestCaseActualResults, Utilities.GetUserSymbol("RS_GridReadOnlyColor"));

                this.gridTestCaseParameters.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                this.gridTestCaseExpectedResults.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                this.gridTestCaseActualResults.SelectionMode = DataGridViewSelectionMode.FullRowSelect;

                return;
            }

            this.gridTestCaseParameters.ReadOnly = false;
            this.gridTestCaseExpectedResults.ReadOnly = false;
            // Actual results stay read-only even in editable mode, because they are filled only by
            // _refreshView and UpdateViewWithResults.
            this.gridTestCaseActualResults.ReadOnly = true;

            Utilities.SetGridColors(gridTestCaseParameters, Utilities.GetUserSymbol("RS_GridReadWriteColor"));
            Utilities.SetGridColors(gridTestCaseExpectedResults, Utilities.GetUserSymbol("RS_GridReadWriteColor"));
            Utilities.SetGridColors(gridTestCaseActualResults, Utilities.GetUserSymbol("RS_GridReadWriteColor"));
        }

        private void gridTestCaseParameters_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void gridTestCaseExpectedResults_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void gridTestCaseParameters_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Passes false for checkReadOnly because the Browse and Clear image columns are
            // read-only in the designer; with the check on, those columns could never be clicked.
            if (!_isInitialized(this.gridTestCaseParameters, e.RowIndex, e.ColumnIndex, false))
            {
                return;
            }

            if (ReadOnly)
            {
                return;
            }

            //if user clicked the BROWSE (...) or CLEAR (#) button:
            //=====================================================

            switch (e.ColumnIndex)
            {                
                case 1: //BROWSE
                    gridTestCaseParameters.CurrentCell = gridTestCaseParameters.Rows[e.RowIndex].Cells["gridColTestCaseParameterValue"];

                    //select file + update the row
                    OpenFileDialog dlg = new OpenFileDialog();
                    dlg.Filter = "Data Files|*.xml;*.csv|All Files|*.*";

                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        string fullPath = dlg.FileName;
                        // The extension is lower-cased and its dot removed, so a file picked as
                        // rates.CSV gives "csv", and the Value cell shows "[csv data] " followed
                        // by the full path.
                        string ext = Path.GetExtension(fullPath).ToLower();
                        
                        if (ext.StartsWith("."))
                        {
                            ext = ext.Substring(1); //strip preceeding '.'
                        }

                        // Any other extension leaves the row unchanged. On a match, the Value cell
                        // is locked so the label cannot be typed over, and the raw path goes into
                        // the hidden Data column. Neither Browse nor Clear writes to the symbol or
                        // raises ClientChangeEvent here.
                        if (ext == "xml" || ext == "csv")
                        {
                            gridTestCaseParameters.Rows[e.RowIndex].Cells["gridColTestCaseParameterValue"].Value = String.Format("[{0} data] {1}", ext, fullPath);
                            gridTestCaseParameters.Rows[e.RowIndex].Cells["gridColTestCaseParameterValue"].ReadOnly = true;

                            gridTestCaseParameters.Rows[e.RowIndex].Cells["gridColTestCaseParameterData"].Value = fullPath;
                        }
                    }
                    dlg.Dispose();

                    break;
                // Empties both the shown value and the hidden path, and unlocks the Value cell so
                // it can be typed into again.
                case 2: //CLEAR
                    gridTestCaseParameters.Rows[e.RowIndex].Cells["gridColTestCaseParameterValue"].Value = String.Empty;
                    gridTestCaseParameters.Rows[e.RowIndex].Cells["gridColTestCaseParameterValue"].ReadOnly = false;

                    gridTestCaseParameters.Rows[e.RowIndex].Cells["gridColTestCaseParameterData"].Value = String.Empty;
                    break;
            }
        }

       private void gridTestCaseParameters_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // With checkReadOnly true, only columns that are not read-only pass; in this grid that
            // is Value (column 3), so only case 3 below does any work.
            if (!_isInitialized(gridTestCaseParameters, e.RowIndex, e.ColumnIndex, true))
            {
                return;
            }

            _gridParameterEdited = true;

            // The parameter grid keeps the symbol name in column 0; a row with a null name is
            // ignored.
            string varName = (string)gridTestCaseParameters.Rows[e.RowIndex].Cells[0].Value;
            if (varName == null)
            {
                return;
            }

            RuleVariable var = _rulesStudio.RuleInFocus.TestCase.FindVariable(varName, RuleTestCase.TestCaseSymbols.PARAMETERS);
            if (var == null)
            {
                // A failed lookup shows the variable, rule and test case names and leaves the
                // symbol untouched.
                MessageBox.Show(String.Format("ERROR: failed to locate variable [{0}] in [{1}:{2}]", varName, _rulesStudio.RuleInFocus.ItemName, _rulesStudio.RuleInFocus.TestCase.Name));
                return;
            }
            
            switch (e.ColumnIndex)
            {
                case 0:
                    break;
                case 1: 
                case 2:
                    break;
                // The parameter value is written back and ClientChangeEvent is raised only on this
                // path.
                case 3: //VALUE
                    string val = (string)gridTestCaseParameters.Rows[e.RowIndex].Cells[3].Value;
                    var.Symbol.Value = val;

                    if (_clientChangeEvent != null)
                    {
                        _clientChangeEvent("test_case_variable_changed", var);
                    }

                    break;
                default:
                    break;
            }           
        }

        private void gridTestCaseExpectedResults_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Columns 1 and 3 of this grid are read-only, so only edits to Enabled (column 0) or
            // Value (column 2) get past this check; the event at the end is raised after either.
            if (!_isInitialized(gridTestCaseExpectedResults, e.RowIndex, e.ColumnIndex, true))
            {
                return;
            }

            _gridExpectedResultsEdited = true;

            string varName = (string)gridTestCaseExpectedResults.Rows[e.RowIndex].Cells[1].Value;
            if (varName == null)
            {
                return;
            }

            RuleVariable var = _rulesStudio.RuleInFocus.TestCase.FindVariable(varName, RuleTestCase.TestCaseSymbols.EXPECTED_RESULTS);
            if (var == null)
            {
                MessageBox.Show(String.Format("ERROR: failed to locate variable [{0}] in [{1}:{2}]", varName, _rulesStudio.RuleInFocus.ItemName, _rulesStudio.RuleInFocus.TestCase.Name));
                return;
            }
            
            switch (e.ColumnIndex)
            {
                case 0:
                    // The checkbox cell's value is cast straight to bool and overwrites whatever
                    // Enabled currently holds, including a value CellClick just toggled.
                    bool isEnabled = (bool)gridTestCaseExpectedResults.Rows[e.RowIndex].Cells[0].Value;
                    var.Symbol.Enabled = isEnabled;
                    break;
                case 2:
                    string val = (string)gridTestCaseExpectedResults.Rows[e.RowIndex].Cells[2].Value;
                    // A null edited value is stored as an empty string.
                    var.Symbol.Value = (val == null ? String.Empty : val);
                    break;
            }

            if (_clientChangeEvent != null)
            {
                _clientChangeEvent("test_case_variable_changed", var);
            }
        }

        /// <summary>
        /// Each click on column 0 flips Enabled regardless of the checkbox cell's value, then
        /// notifies; clicks on column 2 only perform the lookup.
        /// </summary>
        private void gridTestCaseExpectedResults_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (!_isInitialized(gridTestCaseExpectedResults, e.RowIndex, e.ColumnIndex, true))
            {
                return;
            }

            string varName = (string)gridTestCaseExpectedResults.Rows[e.RowIndex].Cells[1].Value;
            if (varName == null)
            {
                return;
            }

            RuleVariable var = _rulesStudio.RuleInFocus.TestCase.FindVariable(varName, RuleTestCase.TestCaseSymbols.EXPECTED_RESULTS);
            if (var == null)
            {
                MessageBox.Show(String.Format("ERROR: failed to locate variable [{0}] in [{1}:{2}]", varName, _rulesStudio.RuleInFocus.ItemName, _rulesStudio.RuleInFocus.TestCase.Name));
                return;
            }

            if (e.ColumnIndex == 0)
            {
                var.Symbol.Enabled = (var.Symbol.Enabled ? false : true);
                
                if (_clientChangeEvent != null)
                {
                    _clientChangeEvent("test_case_variable_changed", var);
                }
            }
        }

        /// <summary>
        /// Checks, in order: header row or column (-1), no studio, studio not initialized, a
        /// read-only column when checkReadOnly is set, no rule in focus, and no test case. The
        /// first failing check returns false, and the calling handler then does nothing.
        /// </summary>
        private bool _isInitialized(DataGridView dv, int rowInx, int colInx, bool checkReadOnly = true)
        {
            if (rowInx == -1 || colInx == -1)
            {
                return false;
            }

            if (_rulesStudio == null)
            {
                return false;
            }

            if (!_rulesStudio.Initialized)
            {
                return false;
            }

            if (checkReadOnly)
            {
                if (dv.Columns[colInx].ReadOnly)
                {
                    return false;
                }
            }

            if (_rulesStudio.RuleInFocus == null)
            {
                return false;
            }

            if (_rulesStudio.RuleInFocus.TestCase == null)
            {
                return false;
            }

            return true;
        }
    }
}
