/*
 * Main window of the rule studio, built around shared focus state in _navigator and callbacks that
 * take a command and a data object. The constructor publishes configuration symbols, loads the
 * client file and license, restores window geometry from stored preferences, and wires the tree,
 * debugger and test-case view to handlers here. Load connects to the database, which calls
 * _processUserLogin, then enables buttons by the user's access rights and fills the tree.
 * Selecting a tree node sets ItemInFocus or FolderInFocus, and most later methods read those. Test
 * cases sit in gridTestCases, each row's Tag holding its RuleTestCase; they run through the rules
 * engine in _runTestCase, and their runs are stored with start and end times.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;

using System.IO;

using GenericUtilities;
using FileUtilities;

namespace RulesStudio
{
    public partial class frmRuleStudio : Form
    {
        /// <summary>
        /// The four version parts are joined into X_VersionNumber as "major.minor.release-build n",
        /// so 6, 2, 21 and 3 give "6.2.21-build 3".
        /// </summary>
        private int _versionMajor = 6;
        private int _versionMinor = 2;
        private int _versionRelease = 21;
        private int _versionBuild = 3;
        private string _releaseDate = "12/23/2019 12, 2019";
        /// <summary>
        /// Used as the preferences key, the required "product" value in the client file, the
        /// license key, the database module name, the login dialog argument and the prefix of the
        /// window title.
        /// </summary>
        private string _moduleName = "X-ruleStudio";
        /// <summary>
        /// Replaced in Load by the database's own ConnInfo once the connection succeeds; its
        /// RefNameUsed is seeded from preferences in the constructor and written back to them after
        /// connecting.
        /// </summary>
        private ConnectionInfo _connInfo = new ConnectionInfo(null);
        /// <summary>
        /// Set to false while a full reload runs (Load, security and maintenance reloads) and back
        /// to true afterwards; exposed read-only through Initialized.
        /// </summary>
        private bool _initialized = false;
        /// <summary>
        /// Window size, position, state and splitter position are stored here as strings and parsed
        /// back into numbers when the constructor applies them.
        /// </summary>
        private UserPreferences _preferences;
        /// <summary>
        /// Stays null until _readProperties runs; the constructor reads _license.Purchase, so
        /// _readProperties must come first.
        /// </summary>
        private LicenseConfig _license = null;
        /// <summary>
        /// Key/value store filled from client_info.txt; _readProperties reads its "product",
        /// "client" and "date" entries.
        /// </summary>
        private PropertyHelper _properties = new PropertyHelper();

        /// <summary>
        /// The order of steps matters: InitializeComponent creates every control used below;
        /// X_HelpFilesRootPath must be published before _readProperties builds the client-file path
        /// from it; _readProperties must set _license before _connInfo.Purchase reads it; and the
        /// preferences are filled and saved before they are applied to the window.
        /// </summary>
        public frmRuleStudio()
        {
            InitializeComponent();

            // The handler behind this notification returns false for every call.
            _consoleEvent = new EventNotification(_consoleEventHandler);

            // Configuration lookups and symbol publishing are skipped when the form runs in design
            // mode.
            if (!this.DesignMode)
            {
                // The help root path is also where _readProperties looks for client_info.txt and
                // where the About, License and Help commands find their pages.
                Utilities.SetSystemSymbol("X_HelpFilesRootPath", Utilities.ConvertFilePath(Utilities.GetConfigString("helpFiles", null, true)));
                Utilities.SetSystemSymbol("X_ImagesRootPath", Utilities.ConvertFilePath(Utilities.GetConfigString("imageFiles", null, true)));

                // general stuff                
                Utilities.SetSystemSymbol("X_VersionNumber", string.Format("{0}.{1}.{2}-build {3}", _versionMajor, _versionMinor, _versionRelease, _versionBuild));
                // Fixed identity symbols; X_ProductName reuses _moduleName so the product name
                // matches the preferences and license keys.
                Utilities.SetSystemSymbol("X_Copyright", string.Format("© 2019 ObtaTro, Inc. All rights reserved."));
                Utilities.SetSystemSymbol("X_ImageFileName", "logo_wt2.png");
                Utilities.SetSystemSymbol("X_CompanyName", "ObtaTro, Inc");
                Utilities.SetSystemSymbol("X_ProductName", _moduleName);

                // RS_Optimizer takes the configured "optimizer" value and falls back to "ON" when
                // none is set.
                Utilities.SetUserSymbol("RS_MinimumPasswordLength", "3");
                Utilities.SetUserSymbol("RS_Optimizer", Utilities.GetConfigString("optimizer", "ON"));
            }

            // load license info            
            _readProperties();

            // get user profile information from the registry
            _preferences = new UserPreferences();
            // When loading the stored profile for this module fails, LoadXml is tried as a
            // fallback.
            if (!_preferences.Load(_moduleName))
            {
                _preferences.LoadXml();
            }

            // see if we have all values in our collection
            if (_preferences["main_window_height"] == null)
            {
                // Each missing key is seeded from the window's current, InitializeComponent-set
                // value, so the numeric parsing further down always finds text to read; on a first
                // run the stored height is simply the height the window was built with.
                _preferences["main_window_height"] = this.Height.ToString();
            }

            // The same seeding applies to width, x and y.
            if (_preferences["main_window_width"] == null)
            {
                _preferences["main_window_width"] = this.Width.ToString();
            }

            if (_preferences["main_window_x"] == null)
            {
                _preferences["main_window_x"] = this.Location.X.ToString();
            }

            if (_preferences["main_window_y"] == null)
            {
                _preferences["main_window_y"] = this.Location.Y.ToString();
            }

            if (_preferences["main_window_maximized"] == null)
            {
                // The state flags are stored as the strings "true" or "false" and compared by
                // exact text when they are applied.
                _preferences["main_window_maximized"] = WindowState == FormWindowState.Maximized ? "true" : "false";
            }

            if (_preferences["main_window_minimized"] == null)
            {
                _preferences["main_window_minimized"] = WindowState == FormWindowState.Minimized ? "true" : "false";
            }

            // The splitter position controls the width of the left tree panel.
            if (_preferences["main_window_splitter2_position"] == null)
            {
                _preferences["main_window_splitter2_position"] = this.splitter2.SplitPosition.ToString();
            }

            // Saving right after seeding keeps the defaults in storage even if the user never
            // moves the window.
            _preferences.Save();

            // apply values now
            if (_preferences["main_window_maximized"] == "true")
            {
                // Maximized is applied first, so a profile with both flags "true" ends up
                // minimized.
                this.WindowState = FormWindowState.Maximized;
            }

            if (_preferences["main_window_minimized"] == "true")
            {
                this.WindowState = FormWindowState.Minimized;
            }

            // Stored strings are parsed with GetNumericValue and truncated to int; for example
            // "800" becomes a height of 800.
            this.Height = (int)Utilities.GetNumericValue(_preferences["main_window_height"]);
            this.Width = (int)Utilities.GetNumericValue(_preferences["main_window_width"]);
            Point newLoc = new Point((int)Utilities.GetNumericValue(_preferences["main_window_x"]), (int)Utilities.GetNumericValue(_preferences["main_window_y"]));
            this.Location = newLoc;

            // splitter2 sits between panel2 (the tree, docked left) and the tab control, so this
            // restores the tree width.
            splitter2.SplitPosition = (int)Utilities.GetNumericValue(_preferences["main_window_splitter2_position"]);

            // connection object
            _connInfo.Purchase = _license.Purchase;
            // The reference name remembered from the last session; Load stores the value the
            // database actually used.
            _connInfo.RefNameUsed = _preferences["refNameUsed"];

            // and controls
            _rulesDB = new RulesDB(true);
            // These replace the instances created by the field initializers; the engine, the
            // debugger and the navigator all end up sharing this one RulesDB.
            _rulesEngine = new RulesEngine(null);
            _rulesEngine.RulesDB = _rulesDB;

            // setup rules debugger
            this.rulesDebugger1.ClientTextEvent = new EventNotification(_clientTextEventHandler);
            // The compiler callback receives "compileResult" with a boxed bool telling whether
            // compilation succeeded.
            this.rulesDebugger1.CompilerEvent = new EventNotification(_compilerEventHandler);
            // The debugger compiles and runs through the same engine that _runTestCase and the
            // test-case refresh use, so compiled rules are shared between them.
            this.rulesDebugger1.Engine = _rulesEngine;

            // setup navigation helper
            this.tvRules.ItemSelectedEvent = new EventNotification(_itemSelectedEventHandler);
            // The tree raises text edits, save shortcuts, ID requests (answered with a new GUID),
            // script searches and dirty-state changes through these handlers.
            this.tvRules.ClientTextEvent = new EventNotification(_clientTextEventHandler);
            this.tvRules.GetNextIdEvent = new EventNotification(_getNextIdEventHandler);
            this.tvRules.ClientSearchEvent = new EventNotification(_clientSearchEventHandler);
            // AdjustItemEvent only updates the Save buttons from the item's dirty flags.
            this.tvRules.AdjustItemEvent = new EventNotification(_adjustItemEventHandler);

            // Each custom command carries a name, a key code, a menu caption, a click handler, a
            // notification that decides per item whether the command applies (returning its
            // caption or null), and the item types it is offered for; the ALT_R, ALT_A, ALT_V and
            // ALT_T codes are the keys the Overrides menu sends.
            this.tvRules.AddCustomCommand(new CustomCommand("request_override", "ALT_R", "Request To Override Another Item", new EventHandler(ruleItemOverrideStart_Click), new EventNotification(_requestOverrideEventHandler), GenericItem.ItemTypes.rule, GenericItem.ItemTypes.folder));
            // The {0} and {1} placeholders in this caption are filled by
            // _allowOverrideEventHandler with the requester's name and the target's type name.
            this.tvRules.AddCustomCommand(new CustomCommand("allow_override", "ALT_A", "Allow [{0}] To Override This {1}", new EventHandler(ruleItemOverrideFinish_Click), new EventNotification(_allowOverrideEventHandler), GenericItem.ItemTypes.rule, GenericItem.ItemTypes.folder));
            this.tvRules.AddCustomCommand(new CustomCommand("view_override_requesters", "ALT_V", "View/Edit Override Requester(s)", new EventHandler(ruleItemViewEditOverrideRequester_Click), new EventNotification(_showOverrideRequesterEventHandler), GenericItem.ItemTypes.rule, GenericItem.ItemTypes.folder));
            this.tvRules.AddCustomCommand(new CustomCommand("view_override_targets", "ALT_T", "View/Edit Override Target(s)", new EventHandler(ruleItemViewEditOverrideTarget_Click), new EventNotification(_showOverrideTargetEventHandler), GenericItem.ItemTypes.rule, GenericItem.ItemTypes.folder));
            // Both of these commands have empty captions and no item types, and the find command
            // has no click handler; their notifications return the pending override requester, or
            // null when none is pending.
            this.tvRules.AddCustomCommand(new CustomCommand("cancel_override_requester", "CMD_ESC", String.Empty, new EventHandler(cancelOverrideRequester_Click), new EventNotification(_cancelOverrideRequesterHandler)));
            this.tvRules.AddCustomCommand(new CustomCommand("get_override_requester", "CMD_FIND", String.Empty, null, new EventNotification(_getOverrideRequesterHandler)));

            // Test-case generation is offered for rules and folders, while running all test cases
            // is offered for root folders and folders.
            this.tvRules.AddCustomCommand(new CustomCommand("generate_test_case", "CMD_GEN_TEST_CASE", "Generate Test Case", new EventHandler(generateTestCase_Click), new EventNotification(_generateTestCaseEventHandler), GenericItem.ItemTypes.rule, GenericItem.ItemTypes.folder));
            this.tvRules.AddCustomCommand(new CustomCommand("run_test_cases_for_ruleset", "RUN_TEST_CASES", "Execute All Test Cases", new EventHandler(executeAllTestCases_Click), new EventNotification(_executeAllTestCasesEventHandler), GenericItem.ItemTypes.rootFolder, GenericItem.ItemTypes.folder));

            // The navigator raises selection through the same handler as the tree and uses
            // ExtraUpdatesForRuleEvent to rewrite test-case names in the grid.
            this._navigator.ItemSelectedEvent = new EventNotification(_itemSelectedEventHandler);
            this._navigator.ExtraUpdatesForRuleEvent = new EventNotification(_extraUpdatesForRuleEventHandler);
            this._navigator.Tree = this.tvRules;
            this._navigator.RulesDB = _rulesDB;

            // setup testing - variables view
            this.variablesViewTesting.ClientChangeEvent = new EventNotification(_testCaseEventHandler);

            // when debugging is true, it won't allow to show enabled image
            tvRules.Debugging = false;

            // grid colors
            if (!this.DesignMode)
            {
                // Each color has a named default and is packed into symbols such as
                // "sel-bg:Beige|sel-fg:Black" when nothing is configured.
                string selectedGridBackgroundColor = Utilities.GetConfigString("grid_selection_bg_color", "Beige");
                string selectedGridForegroundColor = Utilities.GetConfigString("grid_selection_fg_color", "Black");
                string readOnlyGridColor = Utilities.GetConfigString("grid_read_only_bg_color", "LightGray");
                string readWriteGridColor = Utilities.GetConfigString("grid_read_write_bg_color", "White");
                string readOnlyColor = Utilities.GetConfigString("text_read_only_bg_color", "LightGray");
                string readWriteColor = Utilities.GetConfigString("text_read_write_bg_color", "White");

                // The read-only and read-write symbols are published for other views to read; only
                // the selection symbol is applied to the grids below.
                Utilities.SetUserSymbol("RS_GridSelectionColor", String.Format("sel-bg:{0}|sel-fg:{1}", selectedGridBackgroundColor, selectedGridForegroundColor));
                Utilities.SetUserSymbol("RS_GridReadOnlyColor", String.Format("ro-bg:{0}", readOnlyGridColor));
                Utilities.SetUserSymbol("RS_GridReadWriteColor", String.Format("rw-bg:{0}", readWriteGridColor));
                Utilities.SetUserSymbol("RS_TextReadOnlyColor", String.Format("ro-bg:{0}", readOnlyColor));
                Utilities.SetUserSymbol("RS_TextReadWriteColor", String.Format("rw-bg:{0}", readWriteColor));

                // Both grids get the same selection colors.
                Utilities.SetGridColors(this.gridTestCases, Utilities.GetUserSymbol("RS_GridSelectionColor"));
                Utilities.SetGridColors(this.gridHistoryLog, Utilities.GetUserSymbol("RS_GridSelectionColor"));

                // Duplicates are allowed only when RE_DuplicatesAllowed is exactly "true";
                // btnConfiguration_Click writes that symbol.
                rulesDebugger1.DuplicatesAllowed = Utilities.GetUserSymbol("RE_DuplicatesAllowed") == "true";
            }

            // Only now do the handlers see the form as fully set up.
            _initialized = true;
        }

        /// <summary>
        /// Reads client_info.txt from the help root, rejects it unless its "product" entry equals
        /// _moduleName, publishes the client and purchase date, and checks the license; the
        /// exception it throws is not caught in the constructor, so the form cannot be built from a
        /// mismatching file.
        /// </summary>
        private void _readProperties()
        {
            // see if file exists in a known directory
            string licenseFname = Path.Combine(Utilities.GetSystemSymbol("X_HelpFilesRootPath"), "client_info.txt");

            // The path is built from X_HelpFilesRootPath, which the constructor must publish
            // first.
            _properties.LoadFromFile(licenseFname);
            // The comparison is exact and case-sensitive, so any other product text in the file
            // raises the exception below.
            if (((string)_properties["product"].Value) != _moduleName)
            {
                throw new ApplicationException("Incorrect installation or data has been corrupted");
            }

            // The client and purchase date become system symbols for other screens to read.
            Utilities.SetSystemSymbol("X_Client", (string)_properties["client"].Value);
            Utilities.SetSystemSymbol("X_DatePurchased", (string)_properties["date"].Value);

            // check and display license info (on purchased product this isn't needed)            
            _license = LicenseChecker.CheckRegistration(_moduleName, Utilities.PurchaseType.Demo, false);
            // Called here with false and from btnRegistration_Click with true; either way a
            // registered license changes the Register menu caption.
            if (_license.Registered)
            {
                this.btnRegistration.Text = "Update Registration";
            }
        }


        //
        // readonly properties
        //

        public RuleDetail RuleInFocus
        {
            // Null whenever a folder or the root is selected, since the selection handlers clear
            // it.
            get { return _navigator.ItemInFocus; }
        }

        public GenericItem FolderInFocus
        {
            // Null when the root or a rule is selected.
            get { return _navigator.FolderInFocus; }
        }

        public bool Initialized
        {
            // False during the full reloads in Load, btnSecurity_Click and _doMaintenance.
            get { return _initialized; }
        }

        public string NextID
        {
            // Each read creates a new GUID in upper case, so two reads never return the same ID;
            // new rules and the tree's ID requests both use it.
            get { return Guid.NewGuid().ToString().ToUpper(); }
        }

        public RulesDB RulesDB
        {
            // The same instance the engine, the debugger and the navigator share.
            get { return _rulesDB; }
        }

        // read/write properties

        public ConnectionInfo ConnInfo
        {
            get { return _connInfo; }
            // Load replaces this with the database's ConnInfo after connecting.
            set { _connInfo = value; }
        }

        public string RuleSetName
        {
            // Passes straight through to the rules database.
            get { return _rulesDB.RuleSetName; }
            set { _rulesDB.RuleSetName = value; }
        }

        /// <summary>
        /// Method invoked whenever an item in the TreeView is selected
        /// by the user
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        private object _itemSelectedEventHandler(object cmd, object data)
        {
            // get data
            TreeNode currTN = (TreeNode)data;
            // Each tree node's Tag holds its GenericItem; rule nodes are cast to RuleDetail in the
            // rule case.
            GenericItem currItem = (GenericItem)currTN.Tag;

            // Folders, rules and the root each have their own handler; any other item type returns
            // false and changes nothing.
            switch (currItem.ItemType)
            {
                case GenericItem.ItemTypes.folder:
                    return _folderSelected(currItem);
                case GenericItem.ItemTypes.rule:
                    return _ruleSelected((RuleDetail)currItem);
                case GenericItem.ItemTypes.rootFolder:
                    return _rootSelected(currItem);
                default:
                    break;
            }

            return false;
        }

        /// <summary>
        /// Method invoked whenever a folder has been selected
        /// </summary>
        /// <param name="fld"></param>
        private bool _folderSelected(GenericItem fld)
        {
            // folder was selected
            if (_rulesDB.CurrentUser.HasAccessRight("create_rules", false))
            {
                // The button is only ever enabled here; without the right it keeps whatever state
                // it already had.
                btnCreateNewRule.Enabled = true;
            }

            // read only
            rulesDebugger1.ReadOnly = true;

            // get rid of history/testing
            if (tabControlDesignerTestCases.Contains(tabTestCases))
            {
                // The Designer tab is selected before Test Cases is removed so the control keeps a
                // valid page selected; the same pair of steps recurs wherever the test tab is
                // hidden.
                tabControlDesignerTestCases.SelectedTab = tabDesigner;
                tabControlDesignerTestCases.TabPages.Remove(tabTestCases);
            }

            // save pointers            
            _navigator.FolderInFocus = fld;
            _navigator.ItemInFocus = null;

            // A folder that is already removed, or whose stored original is removed, cannot be
            // removed again.
            if (_navigator.FolderInFocus.Removed || _navigator.FolderInFocus.OriginalRemoved)
            {
                btnRemoveItem.Enabled = false;
            }
            else
            {
                btnRemoveItem.Enabled = true;
            }

            // The Save buttons follow the folder's dirty flags.
            _adjustSaveButton(_navigator.FolderInFocus);

            return true;
        }

        /// <summary>
        /// With both focus pointers null, methods that read FolderInFocus or ItemInFocus see
        /// nothing selected, and removal is always disabled for the root.
        /// </summary>
        private bool _rootSelected(GenericItem fld)
        {
            // folder was selected
            if (_rulesDB.CurrentUser.HasAccessRight("create_rules", false))
            {
                btnCreateNewRule.Enabled = true;
            }

            // The editor is emptied because the root has no script of its own.
            rulesDebugger1.SourceCode = String.Empty;

            // read only
            rulesDebugger1.ReadOnly = true;

            // get rid of history/testing
            if (tabControlDesignerTestCases.Contains(tabTestCases))
            {
                tabControlDesignerTestCases.SelectedTab = tabDesigner;
                tabControlDesignerTestCases.TabPages.Remove(tabTestCases);
            }

            // save pointers            
            _navigator.FolderInFocus = null;
            _navigator.ItemInFocus = null;

            // The root can never be removed from here.
            btnRemoveItem.Enabled = false;

            return true;
        }

        /// <summary>
        /// The cursor position and grid edits are saved before ItemInFocus changes, because both
        /// saves read the current focus and would otherwise go to the newly selected rule.
        /// </summary>
        private bool _ruleSelected(RuleDetail rd)
        {
            if (rd != null)
            {
                // A rule that is in the middle of a state change is left alone; returning true
                // keeps the previous rule in focus.
                if (rd.ChangingState)
                {
                    return true;
                }
            }

            // rule was selected
            this.btnCreateNewRule.Enabled = false;

            // save local user changes
            _saveRuleDesignerChanges();

            // save any testcase changes as well
            _saveRuleTestCaseChanges();

            // save it locally
            _navigator.ItemInFocus = rd;
            _navigator.FolderInFocus = null;

            // The script is only shown to users holding any of the view, modify or create rights;
            // FindRule also gives the engine the current text.
            if (_rulesDB.CurrentUser.HasAccessRight("view_rules|modify_rules|create_rules", false))
            {
                // setup debugger
                this.rulesDebugger1.SourceCode = _navigator.ItemInFocus.ScriptText;
                this.rulesDebugger1.RuleItem = _navigator.ItemInFocus;
                _rulesEngine.FindRule(_navigator.ItemInFocus, _navigator.ItemInFocus.ScriptText);
            }

            // Only rules with DataType "R" get the debugger, test-case grid and history setup
            // below.
            if (_navigator.ItemInFocus.DataType == "R")
            {
                // stop debugging always - we don't want to have more than one
                // debug server                
                this.rulesDebugger1.StopAndReset();

                // set cursor position
                this.rulesDebugger1.Editor.CursorPosition = _navigator.ItemInFocus.EditorCursorPosition;

                // A removed rule, or one whose stored original is removed, is shown read-only
                // without the test tab and cannot be removed again.
                if (rd.Removed || rd.OriginalRemoved)
                {
                    // get rid of history/testing
                    if (tabControlDesignerTestCases.Contains(tabTestCases))
                    {
                        tabControlDesignerTestCases.SelectedTab = tabDesigner;
                        tabControlDesignerTestCases.TabPages.Remove(tabTestCases);
                    }

                    // read only
                    rulesDebugger1.ReadOnly = true;
                    btnRemoveItem.Enabled = false;
                }
                else
                {
                    // add it
                    if (_rulesDB.CurrentUser.HasAccessRight("create_test_cases|remove_test_cases|modify_test_cases|run_test_cases|view_test_case_history_log", false))
                    {
                        if (!tabControlDesignerTestCases.Contains(tabTestCases))
                        {
                            tabControlDesignerTestCases.TabPages.Add(tabTestCases);
                        }
                    }

                    // write option
                    rulesDebugger1.ReadOnly = !_rulesDB.CurrentUser.HasAccessRight("modify_rules", false);
                    btnRemoveItem.Enabled = true;
                }

                // remove history
                gridHistoryLog.Rows.Clear();

                // clear variables
                variablesViewTesting.ClearAll();
                variablesViewHistory.ClearAll();

                // clear out existing
                this.gridTestCases.Rows.Clear();

                // view test cases now
                int ndx;

                // add to list                    
                foreach (RuleTestCase tc in _navigator.ItemInFocus.TestCases.Values)
                {
                    // add a row                    
                    ndx = this.gridTestCases.Rows.Add();

                    // set name and object to row handle
                    this.gridTestCases.Rows[ndx].Cells["gridColTestCaseEnabled"].Value = true;
                    // The row shows the formatted name, while the Tag keeps the RuleTestCase
                    // object that later handlers read back; every row starts enabled.
                    this.gridTestCases.Rows[ndx].Cells["gridColTestCaseName"].Value = tc.FormattedName;
                    this.gridTestCases.Rows[ndx].Tag = tc;
                }

                // actuall test case
                int ndxNext = -1;
                // The rule's remembered test case is reselected by name; if it is no longer in the
                // grid an error is shown and nothing is selected.
                if (_navigator.ItemInFocus.TestCase != null)
                {
                    ndxNext = _findTestCaseInList(_navigator.ItemInFocus.TestCase.Name);
                    if (ndxNext == -1)
                    {
                        MessageBox.Show(String.Format("ERROR: failed to locate test case [{0}] after refresh", _navigator.ItemInFocus.TestCase.Name));
                        return true;
                    }
                }
                else
                {
                    // Without a remembered test case, the first row is used when the grid is not
                    // empty.
                    if (this.gridTestCases.Rows.Count > 0)
                    {
                        ndxNext = 0;
                    }
                }

                // set pointer
                if (ndxNext != -1)
                {
                    // Loading the row also makes its test case the rule's current one.
                    _refreshTestCaseVariables(ndxNext);
                }
                else
                {
                    // With no rows, no cell stays current and the Testing view is emptied.
                    this.gridTestCases.CurrentCell = null;
                    this.variablesViewTesting.ClearAll();
                }
            }

            return true;
        }

        /// <summary>
        /// Called by the navigator; every row's name cell is rewritten with the test case's plain
        /// Name, so bracketed or formatted text set elsewhere is replaced.
        /// </summary>
        private object _extraUpdatesForRuleEventHandler(object cmd, object data)
        {
            foreach (DataGridViewRow currRow in this.gridTestCases.Rows)
            {
                RuleTestCase ruleTestCase = (RuleTestCase)currRow.Tag;
                currRow.Cells["gridColTestCaseName"].Value = ruleTestCase.Name;
            }

            return true;
        }

        /// <summary>
        /// Registered as _consoleEvent and always returns false.
        /// </summary>
        private object _consoleEventHandler(object cmd, object data)
        {
            return false;
        }

        /// <summary>
        /// The tree asks for new IDs here and gets a fresh upper-case GUID each time.
        /// </summary>
        private object _getNextIdEventHandler(object cmd, object data)
        {
            return NextID;
        }

        /// <summary>
        /// Handles four text commands from the tree and the debugger and always returns true,
        /// including for unknown commands.
        /// </summary>
        private object _clientTextEventHandler(object cmd, object data)
        {
            // see what we got
            switch ((string)cmd)
            {
                // Each edit copies the editor text into the rule in focus and refreshes its node,
                // so the tree shows the change immediately.
                case "text_changed":
                    if (_navigator.ItemInFocus != null)
                    {
                        _navigator.ItemInFocus.ScriptText = (string)data;
                        tvRules.AdjustNodeView(_navigator.ItemInFocus);
                    }

                    break;
                // Reverting puts OriginalScriptText back into both the editor and the rule;
                // ReadOnly is captured before and reapplied after, so the editor keeps its
                // previous mode.
                case "refresh_text":
                    if (_navigator.ItemInFocus != null)
                    {
                        // save text locally - don't use generic click events since we want to capture
                        // user actual choice of Y/N
                        bool readOnly = rulesDebugger1.ReadOnly;
                        
                        if (_rulesDB.CurrentUser.HasAccessRight("view_rules|modify_rules|create_rules", false))
                        {
                            rulesDebugger1.SourceCode = _navigator.ItemInFocus.OriginalScriptText;
                            _navigator.ItemInFocus.ScriptText = _navigator.ItemInFocus.OriginalScriptText;
                        }

                        rulesDebugger1.ReadOnly = readOnly;
                        tvRules.AdjustNodeView(_navigator.ItemInFocus);
                    }
                    
                    break;
                // Nothing happens while the Save button is disabled, i.e. while the item in focus
                // has no pending change.
                case "save_item":
                    // this represents user has pressed the CTRL+S on rule/folder level
                    // it doesn't work for a grid, text or other controls
                    if (!btnSaveItem.Enabled)
                    {
                        break;
                    }

                    GenericItem item = null;
                    // The data can be a TreeNode, whose Tag supplies the item and whose missing
                    // Tag aborts the save, or the GenericItem itself.
                    if (data != null)
                    {
                        if (data.GetType() == typeof(TreeNode))
                        {
                            TreeNode currTN = (TreeNode)data;
                            if (currTN.Tag == null)
                            {
                                break;
                            }

                            item = (GenericItem)currTN.Tag;
                        }
                        else
                        {
                            item = (GenericItem)data;
                        }
                    }

                    // Without data, the rule in focus is used, then the folder in focus.
                    if (item == null)
                    {
                        if (_navigator.ItemInFocus != null)
                        {
                            item = _navigator.ItemInFocus;
                        }
                        else
                        {
                            item = _navigator.FolderInFocus;
                        }
                    }

                    // Only rules and folders are saved; the root and other types stop here.
                    if ((item == null) ||
                        !((item.ItemType == GenericItem.ItemTypes.rule) ||
                        (item.ItemType == GenericItem.ItemTypes.folder)))
                    {
                        break;
                    }

                    // save local copy
                    _saveRuleDesignerChanges();

                    // The resolved item only decides whether the save goes ahead; SaveItem is
                    // called without it and works on the navigator's own focus.
                    _navigator.SaveItem();

                    break;
                // Save All runs only while its button is enabled.
                case "save_all_items":
                    // this represents user has pressed the CTRL+SHIFT+S on rule/folder level
                    // it doesn't work for a grid, text or other controls
                    if (btnSaveAll.Enabled)
                    {
                        _saveAll();
                    }

                    break;
            }

            return true;
        }

        /// <summary>
        /// The data is unboxed to bool before the command is checked, so every compiler command
        /// must carry a bool.
        /// </summary>
        private object _compilerEventHandler(object cmd, object data)
        {
            bool compiled = (bool)data;

            switch ((string)cmd)
            {
                case "compileResult":

                    if (_navigator.ItemInFocus != null)
                    {
                        // Any successful or failed compile clears the Restored flag on the rule in
                        // focus.
                        _navigator.ItemInFocus.Restored = false;
                        // rectify
                        if (compiled)
                        {
                            // After a successful compile the first grid row becomes the rule's
                            // current test case and its variables are rebuilt from the new
                            // symbols.
                            _refreshTestCaseVariables(0);
                        }
                    }

                    break;
            }

            return true;
        }

        /// <summary>
        /// Raised by the Testing view when a test-case variable changes.
        /// </summary>
        private object _testCaseEventHandler(object cmd, object data)
        {
            switch ((string)cmd)
            {
                case "test_case_variable_changed":

                    RuleVariable variable = (RuleVariable)data;

                    // The node view is refreshed so the tree shows the rule as changed.
                    tvRules.AdjustNodeView(_navigator.ItemInFocus);

                    // name may have changed
                    int currRow = _findTestCaseInList(variable.TestCase.Name);
                    this.gridTestCases.Rows[currRow].Cells["gridColTestCaseName"].Value = variable.TestCase.FormattedName;

                    break;
            }

            return true;
        }

        /// <summary>
        /// The tree calls this once per rule during a search, with the search text as cmd and the
        /// rule as data.
        /// </summary>
        private object _clientSearchEventHandler(object cmd, object data)
        {
            // Without any view, modify or create right, no rule ever matches.
            if (!_rulesDB.CurrentUser.HasAccessRight("view_rules|modify_rules|create_rules", false))
            {
                return false;
            }

            RuleDetail rd = (RuleDetail)data;

            // we just need to check script
            // in the rules part - this is very fast
            string search = (string)cmd;

            // Case-insensitive substring match on the script only; for example a search for "WHEN"
            // finds "when".
            if (rd.ScriptText.IndexOf(search, StringComparison.OrdinalIgnoreCase) != -1)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Keeps the Save buttons in step with the item the tree just changed.
        /// </summary>
        private object _adjustItemEventHandler(object cmd, object data)
        {
            _adjustSaveButton((GenericItem)data);
            return true;
        }

        /// <summary>
        /// The clicked menu item's parent menu carries the TreeNode in its Tag; that node's item
        /// becomes the pending override requester, shown underlined.
        /// </summary>
        private void ruleItemOverrideStart_Click(object sender, EventArgs e)
        {
            // get menu item
            MenuItem currMI = (MenuItem)sender;

            // get tree node
            TreeNode currTN = (TreeNode)currMI.Parent.Tag;

            // Only one requester can be pending: the previous requester's node is set back to a
            // regular font first.
            if (currTN != null)
            {
                // see if we're clearing from somewhere else
                if (_itemRequestingOverride != null)
                {
                    // An item's Tag holds its own TreeNode, the reverse of the node's Tag holding
                    // the item.
                    TreeNode prevTN = (TreeNode)_itemRequestingOverride.Tag;
                    prevTN.NodeFont = new Font(tvRules.BaseTree.Font, FontStyle.Regular);
                }

                _itemRequestingOverride = (GenericItem)currTN.Tag;
                currTN.NodeFont = new Font(tvRules.BaseTree.Font, FontStyle.Underline);
            }
        }

        /// <summary>
        /// Links the pending requester to the clicked item in both directions, refreshes both
        /// nodes, and then ends the request by restoring the requester's font and clearing it.
        /// </summary>
        private void ruleItemOverrideFinish_Click(object sender, EventArgs e)
        {
            // get menu item
            MenuItem currMI = (MenuItem)sender;

            // get tree node
            TreeNode currTN = (TreeNode)currMI.Parent.Tag;

            if (currTN != null)
            {
                // get generic item
                GenericItem item = (GenericItem)currTN.Tag;
                if (item != null)
                {
                    if (_itemRequestingOverride != null)
                    {
                        // The target records the requester in its overriding items, and the
                        // requester records the target among the items it overrides; the view/edit
                        // handlers later count those two lists.
                        item.AddItemThatOverrides(_itemRequestingOverride);
                        _itemRequestingOverride.AddItemToOverride(item);

                        tvRules.AdjustNodeView(item);

                        tvRules.AdjustNodeView(_itemRequestingOverride);
                    }

                    // reset source
                    TreeNode prevTN = (TreeNode)_itemRequestingOverride.Tag;
                    prevTN.NodeFont = new Font(tvRules.BaseTree.Font, FontStyle.Regular);
                    _itemRequestingOverride = null;
                }
            }
        }

        /// <summary>
        /// Opens frmViewEditOverrides in its target mode for the clicked item; only on OK are the
        /// node and the Save buttons refreshed, since the dialog may have changed the item's
        /// overrides.
        /// </summary>
        private void ruleItemViewEditOverrideRequester_Click(object sender, EventArgs e)
        {
            // get menu item
            MenuItem currMI = (MenuItem)sender;

            // get tree node
            TreeNode currTN = (TreeNode)currMI.Parent.Tag;

            if (currTN != null)
            {
                // get generic item
                GenericItem item = (GenericItem)currTN.Tag;
                if (item != null)
                {                    
                    frmViewEditOverrides dlg = new frmViewEditOverrides();
                    dlg.Item = item;
                    dlg.ShowType = frmViewEditOverrides.ViewEditOverrideTypes.target;
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        tvRules.AdjustNodeView(item);
                        _adjustSaveButton(item);
                    }
                }
            }
        }

        /// <summary>
        /// The same flow with the dialog in its requester mode.
        /// </summary>
        private void ruleItemViewEditOverrideTarget_Click(object sender, EventArgs e)
        {
            // get menu item
            MenuItem currMI = (MenuItem)sender;

            // get tree node
            TreeNode currTN = (TreeNode)currMI.Parent.Tag;

            if (currTN != null)
            {
                // get generic item
                GenericItem item = (GenericItem)currTN.Tag;
                if (item != null)
                {                    
                    frmViewEditOverrides dlg = new frmViewEditOverrides();
                    dlg.Item = item;
                    dlg.ShowType = frmViewEditOverrides.ViewEditOverrideTypes.requester;
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        tvRules.AdjustNodeView(item);
                        _adjustSaveButton(item);
                    }
                }
            }
        }

        /// <summary>
        /// Reverts the underline on the requester's node, if any, and drops the pending request.
        /// </summary>
        private void cancelOverrideRequester_Click(object sender, EventArgs e)
        {
            if (_itemRequestingOverride != null)
            {
                TreeNode prevTN = (TreeNode)_itemRequestingOverride.Tag;
                prevTN.NodeFont = new Font(tvRules.BaseTree.Font, FontStyle.Regular);
            }

            _itemRequestingOverride = null;
        }

        private void generateTestCase_Click(object sender, EventArgs e)
        {
            _createNewTestCase(true);
        }

        /// <summary>
        /// Runs every test case under the clicked folder or root, recursing through subfolders.
        /// </summary>
        private void executeAllTestCases_Click(object sender, EventArgs e)
        {
            // get menu item
            MenuItem currMI = (MenuItem)sender;

            // get tree node
            TreeNode currTN = (TreeNode)currMI.Parent.Tag;

            GenericItem item = (GenericItem)currTN.Tag;

            _executeAllTestCases(item);
        }

        /// <summary>
        /// Both of these handlers return the pending requester, so their commands apply only while
        /// a request is pending.
        /// </summary>
        private object _cancelOverrideRequesterHandler(object cmd, object data)
        {
            return _itemRequestingOverride;
        }

        private object _getOverrideRequesterHandler(object cmd, object data)
        {
            return _itemRequestingOverride;
        }

        /// <summary>
        /// Request to override is offered for DataType "R" rules and folders while no tree node is
        /// cut; otherwise the result is null.
        /// </summary>
        private object _requestOverrideEventHandler(object cmd, object data)
        {
            GenericItem item = (GenericItem)data;

            // condition to show this menu item: item is a debuggable rule
            if (item.DataType == "R")
            {
                CustomCommand currCommand = (CustomCommand)cmd;

                if (item.ItemType == GenericItem.ItemTypes.folder || item.ItemType == GenericItem.ItemTypes.rule)
                {
                    if (tvRules.CutNode == null)
                    {
                        return currCommand.CommandText;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Allow override is offered only when a request is pending, the requester is a different
        /// item, and this item doesn't already list it as an overrider; the caption then reads
        /// "Allow [&lt;requester name&gt;] To Override This &lt;type name&gt;".
        /// </summary>
        private object _allowOverrideEventHandler(object cmd, object data)
        {
            GenericItem item = (GenericItem)data;

            // condition to show this menu item: item is a debuggable rule
            if (item.DataType == "R")
            {
                CustomCommand currCommand = (CustomCommand)cmd;

                if (_itemRequestingOverride != null && _itemRequestingOverride.ItemID != item.ItemID && item.FindItemThatOverrides(_itemRequestingOverride.ItemID) == null)
                {
                    return String.Format(currCommand.CommandText, _itemRequestingOverride.ItemName, item.TypeName);
                }
            }

            return null;
        }

        /// <summary>
        /// Offered only when at least one item overrides this one.
        /// </summary>
        private object _showOverrideRequesterEventHandler(object cmd, object data)
        {
            GenericItem item = (GenericItem)data;

            // condition to show this menu item: item is a debuggable rule
            if (item.DataType == "R")
            {
                CustomCommand currCommand = (CustomCommand)cmd;

                if (item.ItemsThatOverride.Count > 0)
                {
                    return currCommand.CommandText;
                }
            }

            return null;
        }

        /// <summary>
        /// Offered only when this item overrides at least one other item.
        /// </summary>
        private object _showOverrideTargetEventHandler(object cmd, object data)
        {
            GenericItem item = (GenericItem)data;

            // condition to show this menu item: item is a debuggable rule
            if (item.DataType == "R")
            {
                CustomCommand currCommand = (CustomCommand)cmd;

                if (item.ItemsToOverride.Count > 0)
                {
                    return currCommand.CommandText;
                }
            }

            return null;
        }

        /// <summary>
        /// Offered only for a compiled "R" rule whose latest debugger run reached an end state, so
        /// there are run values to copy into a new test case.
        /// </summary>
        private object _generateTestCaseEventHandler(object cmd, object data)
        {
            GenericItem item = (GenericItem)data;

            // condition to show this menu item: item is a debuggable rule
            if (item.DataType == "R")
            {
                CustomCommand currCommand = (CustomCommand)cmd;

                if (item.ItemType == GenericItem.ItemTypes.rule)
                {
                    // we need to count to see if any of the rule executed 
                    // then block and THEN statements
                    RuleDetail currRule = (RuleDetail)item;

                    // we need to make sure it's compilable
                    Rule rule = _rulesEngine.FindRule(currRule, null);

                    // if not compilable will just ignore
                    if (rule.Compiled)
                    {                        
                        bool runStartFound = false;
                        bool isOk = false;

                        // check it
                        foreach (DataGridViewRow row in this.rulesDebugger1.StatusGrid.Rows)
                        {
                            string stype = (string)row.Cells[0].Value;
                            string stext = (string)row.Cells[1].Value;

                            if (stext == "Execution is being aborted")
                            {
                                stype = "executionStopped";
                            }

                            switch (stype)
                            {
                                // A runStarted row clears isOk until a later end row sets it
                                // again; for example [runStarted, ruleThenExecuted] gives true,
                                // [runStarted, endOfExecution, runStarted] gives false, and an end
                                // row with no runStarted before it changes nothing.
                                case "runStarted":
                                    // very start
                                    runStartFound = true;
                                    isOk = false;
                                    continue;
                                case "ruleThenExecuted":
                                case "ruleWhenIsFalse":
                                case "endOfExecution":
                                case "executionStopped":    // terminate              
                                    if (runStartFound)
                                    {   
                                        // at least one execution
                                        isOk = true;
                                        runStartFound = false;
                                    }
                                    
                                    break;
                                default:
                                    continue;
                            }                            
                        }

                        if (isOk)
                        {
                            return currCommand.CommandText;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Offered when any rule with DataType "R" exists under the clicked folder.
        /// </summary>
        private object _executeAllTestCasesEventHandler(object cmd, object data)
        {
            return _checkIfRule((CustomCommand)cmd, (GenericItem)data);
        }

        /// <summary>
        /// Depth-first search: a rule with DataType "R" yields the caption, and folders check their
        /// child items, then their child folders, stopping at the first hit; an empty folder or a
        /// non-"R" rule gives null.
        /// </summary>
        private object _checkIfRule(CustomCommand cmd, GenericItem item)
        {
            object result;

            if (item.ItemType == GenericItem.ItemTypes.rule)
            {
                if (item.DataType == "R")
                {
                    return cmd.CommandText;
                }
            }
            else if (item.ItemType == GenericItem.ItemTypes.folder || item.ItemType == GenericItem.ItemTypes.rootFolder)
            {
                foreach (GenericItem currChild in item.ChildItems.Values)
                {
                    result = _checkIfRule(cmd, currChild);
                    if (result != null)
                    {
                        return result;
                    }
                }

                foreach (GenericItem currChild in item.ChildFolders.Values)
                {
                    result = _checkIfRule(cmd, currChild);
                    if (result != null)
                    {
                        return result;
                    }
                }
            }

            return null;
        }


        //
        // events
        //


        /// <summary>
        /// Invoked upon load of the main form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmRuleStudio_Load(object sender, EventArgs e)
        {
            // Any failure in connecting or logging in ends the process with exit code 1; nothing
            // below runs without a logged-in user.
            try
            {
                // The login callback has to be in place before ConnectToDatabase runs.
                _rulesDB.AuthenticationEvent = new EventNotification(_processUserLogin);
                _rulesDB.ModuleName = _moduleName;
                _rulesDB.ConnInfo = _connInfo;

                // this will attempt connection and possibly several prompts
                // then will trigger _processUserLogin which will trigger another
                // prompt for password
                if (!_rulesDB.ConnectToDatabase())
                {
                    // end of line
                    Environment.Exit(1);
                }

                // Errors collected during connection are shown in a list before the process exits.
                if (_rulesDB.Errors.Count > 0)
                {
                    // bring them up
                    CommonControls.frmViewItems dlg = new CommonControls.frmViewItems();
                    dlg.Items = _rulesDB.Errors;
                    dlg.ShowDialog();
                    Environment.Exit(1);
                }

                // reuse value
                _connInfo = _rulesDB.ConnInfo;
                // The reference name the database used is stored for the next start, where the
                // constructor reads it back.
                _preferences["refNameUsed"] = _connInfo.RefNameUsed;
                _preferences.Save();
            }
            catch (Exception ex)
            {
                // Any exception from connecting is shown as a plain message before exiting.
                MessageBox.Show(ex.Message);
                Environment.Exit(1);
            }

            // okay
            this.Text = String.Format("{0} ({1})", _moduleName, _rulesDB.CurrentUser.Name);

            // disable/enable any buttons based on security
            if (!_rulesDB.CurrentUser.HasAccessRight("create_user_profiles|modify_user_profiles|remove_user_profiles|restore_user_profiles|modify_user_profiles|create_roles|remove_roles|create_rights|remove_rights|reset_user_password", false))
            {
                // Security stays enabled if the user holds any one of the listed profile, role,
                // right or password-reset rights.
                btnSecurity.Enabled = false;
            }

            if (!_rulesDB.CurrentUser.HasAccessRight("create_test_cases", false))
            {
                btnNewTestCase.Enabled = false;
            }

            if (!_rulesDB.CurrentUser.HasAccessRight("remove_test_cases", false))
            {
                btnRemoveTestCase.Enabled = false;
            }

            if (!_rulesDB.CurrentUser.HasAccessRight("restore_test_cases", false))
            {
                btnRestoreTestCase.Enabled = false;
            }

            if (!_rulesDB.CurrentUser.HasAccessRight("run_test_cases", false))
            {
                // Running, running all and stopping test cases share the single run_test_cases
                // right.
                btnRunTestCase.Enabled = false;
                btnRunAllTestCases.Enabled = false;
                btnStopTestCase.Enabled = false;
            }

            if (!_rulesDB.CurrentUser.HasAccessRight("create_rules", false))
            {
                btnCreateNewRule.Enabled = false;
            }

            if (!_rulesDB.CurrentUser.HasAccessRight("manage_configuration", false))
            {
                // Configuration and the event log both depend on manage_configuration.
                btnConfiguration.Enabled = false;
                btnViewEventLog.Enabled = false;
            }

            if (!_rulesDB.CurrentUser.HasAccessRight("manage_rules", false))
            {
                btnManageRules.Enabled = false;
            }

            if (!_rulesDB.CurrentUser.HasAccessRight("purge_rules|purge_folders", false))
            {
                btnPurge.Enabled = false;
            }

            // Password change is off when the profile forbids it or the account is a Windows
            // account.
            if (!_rulesDB.CurrentUser.CanChangePassword || _rulesDB.CurrentUser.WindowsAccount)
            {
                btnChangePassword.Enabled = false;
            }

            // assign rules debugger
            this.rulesDebugger1.RulesDB = _rulesDB;

            // setup variable lists
            this.variablesViewTesting.RulesStudio = this;
            // Both variable views get a reference back to this form.
            this.variablesViewHistory.RulesStudio = this;

            // collapse history log
            splitterTestCases.Panel2Collapsed = true;
            // The history log starts collapsed, and only one of the expand/collapse buttons is
            // visible at a time.
            btnCollapseHistory.Visible = false;
            btnExpandHistory.Visible = true;

            // no changes made - ignore for now            
            this.btnSaveItem.Enabled = false;
            // Save stays off until an item changes, while Save All starts enabled.
            this.btnSaveAll.Enabled = true;

            // removal items
            this.btnRemoveItem.Enabled = false;

            // initialized
            _initialized = false;

            // load all components
            _rulesDB.RefreshDatabases(false, false);
            // Databases are refreshed before test cases, and the tree is filled last, with
            // _initialized false for the whole reload.
            _rulesDB.RefreshTestCases();
            _reloadAll();

            _initialized = true;

            // deactivate text area
            rulesDebugger1.ReadOnly = true;

            // get rid of history/testing
            if (tabControlDesignerTestCases.Contains(tabTestCases))
            {
                // The test tab is hidden until a rule is selected.
                tabControlDesignerTestCases.SelectedTab = tabDesigner;
                tabControlDesignerTestCases.TabPages.Remove(tabTestCases);
            }
        }

        /// <summary>
        /// Authentication callback from RulesDB; it returns an AuthenticationResult as int, exits
        /// the process when the user closes the dialog or exhausts the attempts, and returns at
        /// once if a user is already logged in.
        /// </summary>
        private object _processUserLogin(object cmd, object data)
        {
            // already processed
            if (_rulesDB.CurrentUser != null)
            {
                return (int)Utilities.AuthenticationResult.Authenticated;
            }

            // Null when the data isn't a ConnectionInfo; it is handed to the login dialog as is.
            ConnectionInfo currConnInfo = data as ConnectionInfo;

            string errorMessage = String.Empty;
            int nTries = 5;
            int result = -1;

            // The post-decrement runs the loop for nTries values 5, 4, 3, 2 and 1, so at most five
            // dialogs are shown.
            while (nTries-- > 0)
            {
                frmLogin dlg = new frmLogin(_moduleName);
                dlg.ConnInfo = currConnInfo;
                dlg.ErrorMessage = errorMessage;
                DialogResult dlgResult = dlg.ShowDialog();
                // Retry is the dialog's signal that the user backed out of changing the reference
                // name; it ends the loop with that result instead of exiting.
                if (dlgResult == DialogResult.Retry)        // user cancelled configuration
                {
                    result = (int)Utilities.AuthenticationResult.UserCancelledChangingRefName;
                    break;
                }

                // Any other non-OK result ends the process.
                if (dlgResult != DialogResult.OK)
                {
                    Environment.Exit(1);
                }

                // find profile
                UserProfile currUser = _rulesDB.FindUser(dlg.Username, dlg.Password);

                // get first one (should be only one)
                if (currUser != null)
                {
                    // see if it's active
                    if (currUser.HasAccessRight("login_to_rules_studio", true))
                    {
                        // A user who must change their password but doesn't complete the change
                        // gets another login attempt, which uses up one of the five.
                        if (currUser.NeedToChangePassword)
                        {
                            if (!_changePassword(currUser, true))
                            {
                                continue;
                            }
                        }

                        // Only a user with login_to_rules_studio whose password is in order
                        // becomes the current user.
                        _rulesDB.CurrentUser = currUser;
                        result = (int)Utilities.AuthenticationResult.Authenticated;
                        break;
                    }
                }
                else
                {
                    // Unknown credentials set this message for the next dialog; a valid user
                    // without the login right just gets another dialog with the previous message.
                    errorMessage = "Invalid username / password";
                }
            }

            // result is still -1 only when all five attempts failed.
            if (result == -1)
            {
                MessageBox.Show("Maximum number of attempts to login\r\nhave been exhausted.");
                Environment.Exit(1);
            }

            return result;
        }

        private void btnChangePassword_Click(object sender, EventArgs e)
        {
            // A voluntary change; cancelling shows no message.
            _changePassword(_rulesDB.CurrentUser, false);
        }

        /// <summary>
        /// Returns true only when the dialog ends with OK and the database accepts the change;
        /// mustChange adds a warning when the dialog is cancelled.
        /// </summary>
        private bool _changePassword(UserProfile user, bool mustChange)
        {
            frmChangePassword frm = new frmChangePassword();
            frm.User = user;
            if (frm.ShowDialog() != DialogResult.OK)
            {
                if (mustChange)
                {
                    MessageBox.Show("Password must be changed");
                }

                return false;
            }

            // commit to the database
            if (!_rulesDB.ChangePassword(user))
            {
                MessageBox.Show("Problems changing password.\r\nPlease contact technical support.");
                return false;
            }

            MessageBox.Show("Password was successfuly changed");
            return true;
        }

        /// <summary>
        /// Empties the database object, editor, tree, test grid and Testing view before a full
        /// reload; the History view isn't touched here.
        /// </summary>
        private void _clearEverything()
        {
            // rules database
            _rulesDB.Clear();

            // reset all
            rulesDebugger1.SourceCode = String.Empty;

            // clear
            tvRules.Clear(null);

            gridTestCases.Rows.Clear();

            // clear variables
            variablesViewTesting.ClearAll();
        }

        /// <summary>
        /// Method invoked whenever the entire set of items/folders needs
        /// to be refreshed from the database
        /// </summary>
        /// <returns></returns>
        private bool _reloadAll()
        {
            // The tree is rebuilt from every database in RulesDB.
            tvRules.LoadItems(_rulesDB.Databases);
            
            // select topmost item
            if (tvRules.BaseTree.Nodes.Count > 0)
            {
                // The first top node is selected, or none when the tree is empty.
                tvRules.BaseTree.SelectedNode = tvRules.BaseTree.Nodes[0];
            }
            else
            {
                tvRules.BaseTree.SelectedNode = null;
            }

            // Any pending override request is dropped with the rebuild.
            _itemRequestingOverride = null;

            return true;
        }

        /// <summary>
        /// Makes the test case in the given row the rule's current one and rebuilds its variables;
        /// it does nothing without a rule in focus, with an empty grid or when the row has no test
        /// case in its Tag, and it expects rowIndex to be a valid row.
        /// </summary>
        private void _refreshTestCaseVariables(int rowIndex)
        {
            if (_navigator.ItemInFocus == null)
            {
                return;
            }

            if (this.gridTestCases.Rows.Count == 0)
            {
                return;
            }

            RuleTestCase tc = (RuleTestCase)this.gridTestCases.Rows[rowIndex].Tag;

            if (tc == null)
            {
                return;
            }

            _navigator.ItemInFocus.TestCase = tc;

            _refreshTestCaseParameters(false, false);
        }

        /// <summary>
        /// Method refreshes the test cases view with rule's original parameters or
        /// any changes
        /// </summary>
        /// <param name="isNew"></param>
        private void _refreshTestCaseParameters(bool isNew, bool autoGenerated)
        {
            // forceMove is true only when the rule had to be compiled here and has unsaved
            // changes, and it is passed on to RefreshTestCaseVariables.
            bool forceMove = false;

            // Expects a rule in focus; the engine is given its current script.
            Rule rule = _rulesEngine.FindRule(_navigator.ItemInFocus, _navigator.ItemInFocus.ScriptText);

            if (!rule.Compiled)
            {
                // A failed compile shows the error and returns before any flags or views change,
                // so Restored stays set.
                if (!rule.Compile())
                {
                    MessageBox.Show(String.Format("ERROR: occurred during rule compilation [{0}]", rule.ErrorMessage));
                    return;
                }

                // originally not compiled - could be new rule                
                if (_navigator.ItemInFocus.Changed)
                {
                    forceMove = true;
                }

                // When the script or parameters changed, variables are rebuilt from the compiled
                // symbols; stored test-case values are laid back over them only if neither the
                // script changed nor the rule was restored.
                if (_navigator.ItemInFocus.Restored || _navigator.ItemInFocus.Changed || _navigator.ItemInFocus.TestIfParametersChanged())
                {
                    // load variables
                    _resetRuleVariables(rule, isNew, false);

                    // this routine will set values got from test cases as overrides to current values
                    // do not set if any part of this rule's script changed
                    if (!_navigator.ItemInFocus.Changed && !_navigator.ItemInFocus.Restored)
                    {
                        _navigator.ItemInFocus.RefreshTestCaseVariables(true, forceMove);
                    }
                }
                else
                {
                    // we had to override once, we need to
                    _navigator.ItemInFocus.RefreshTestCaseVariables(true, forceMove);
                }
            }
            else
            {
                // we need to make sure we get reset if it was set to new
                if (isNew)
                {
                    _resetRuleVariables(rule, isNew, autoGenerated);
                    _navigator.ItemInFocus.RefreshTestCaseVariables(true, false);
                }
                else
                {
                    // we need to check if parameters changed and reset value
                    if (_navigator.ItemInFocus.Restored || _navigator.ItemInFocus.TestIfParametersChanged() || !_navigator.ItemInFocus.TestCase.Refreshed)
                    {
                        _resetRuleVariables(rule, true, autoGenerated);
                        _navigator.ItemInFocus.RefreshTestCaseVariables(true, false);
                    }
                }
            }

            // The flags are settled here so later visits take the cheaper path.
            _navigator.ItemInFocus.Restored = false;

            if (_navigator.ItemInFocus.TestCase != null)
            {
                _navigator.ItemInFocus.TestCase.Refreshed = true;
            }

            // refresh view
            this.variablesViewTesting.RefreshView(_navigator.ItemInFocus.TestCase, false);

            // refresh history too since we force it down
            _refreshHistoryLog();
        }

        private void _resetRuleVariables(Rule rule, bool isNew, bool autoGenerated)
        {
            // load variables
            _navigator.ItemInFocus.Variables.Clear();

            RuleVariable ruleVariable;

            foreach (RuleSymbol currSymbol in rule.Symbols)
            {
                ruleVariable = _navigator.ItemInFocus.AddVariable(currSymbol);
                // A null from AddVariable ends the method, so the variables after it and the
                // *RETURN* variable are not added.
                if (ruleVariable == null)
                {
                    return;
                }

                if (autoGenerated)
                {
                    ruleVariable.Symbol.Value = _getValueFromDebugger(currSymbol.Name);
                }
                else
                {
                    if (isNew)
                    {
                        ruleVariable.Symbol.Value = String.Empty;
                    }
                }
            }

            // setup for *RETURN* value
            RuleSymbol currReturnSymbol = new RuleSymbol("0", "*RETURN*", String.Empty);
            currReturnSymbol.ReturnValue = true;

            // add variable from item
            ruleVariable = _navigator.ItemInFocus.AddVariable(currReturnSymbol);

            if (autoGenerated)
            {
                ruleVariable.Symbol.Value = _getValueFromDebugger(currReturnSymbol.Name);
            }
            else
            {
                if (isNew)
                {
                    ruleVariable.Symbol.Value = String.Empty;
                }
            }
        }

        /// <summary>
        /// Returns column 2 of the first debugger symbol row whose column 0 equals the name, or an
        /// empty string; for example a row ["total", …, "10"] gives "10" for "total".
        /// </summary>
        private string _getValueFromDebugger(string name)
        {
            foreach (DataGridViewRow row in this.rulesDebugger1.SymbolsGrid.Rows)
            {
                if ((string)row.Cells[0].Value == name)
                {
                    return (string)row.Cells[2].Value;
                }
            }

            return String.Empty;
        }

        /// <summary>
        /// Only loads while the history panel is expanded; btnExpandHistory_Click calls it again
        /// when the panel opens.
        /// </summary>
        private void _refreshHistoryLog()
        {
            if (!splitterTestCases.Panel2Collapsed)
            {
                // The query covers all runs of the rule in focus.
                DataTable dt = _rulesDB.GetHistoryLog(_navigator.ItemInFocus);

                // setup grid
                Utilities.PopulateGrid(gridHistoryLog, dt,
                                                            "gridColHistoryRunStarted=TestRunStarted:expanded",
                                                            "gridColHistoryRunFinished=TestRunFinished:expanded",
                                                            "gridColHistoryRunID=TestRunID",
                                                            "gridColHistoryRunVariables=TestRunVariables",
                                                            "gridColHistoryRunNotes=TestRunNotes",
                                                            "gridColHistoryRunForVersion=RuleScriptVersion");

                // Clearing the selection leaves SelectedRows empty, so the SelectionChanged
                // handler returns early and the History view isn't loaded until the user picks a
                // run.
                gridHistoryLog.ClearSelection();
            }
        }

        /// <summary>
        /// Creates a new rule under the selected tree node, which must be a folder or the root and
        /// must not already contain a child with the chosen name.
        /// </summary>
        private void btnCreateNewRule_Click(object sender, EventArgs e)
        {
            _saveRuleDesignerChanges();

            // Expects a node to be selected; its Tag is taken as the parent.
            GenericItem parentItem = (GenericItem)tvRules.BaseTree.SelectedNode.Tag;

            if (parentItem.ItemType != GenericItem.ItemTypes.folder && !parentItem.IsRootType)
            {
                MessageBox.Show(String.Format("Node [{0}] is not a folder and the container for the new rule must be a folder", parentItem.ItemName));
                return;
            }

            // true asks HasAccessRight for the stricter check used at login as well, and without
            // the right nothing is created.
            if (!_rulesDB.CurrentUser.HasAccessRight("create_rules", true))
            {
                return;
            }

            // ask for name
            CommonControls.frmNew frm = new CommonControls.frmNew();
            frm.Title = "Rule";
            if (frm.ShowDialog() == DialogResult.OK)
            {
                string currName = frm.ItemName;

                // Only the selected folder's direct children are checked for a duplicate name.
                RuleDetail currItem = _findRuleDetailByName(currName);

                if (currItem == null)
                {
                    // build prototype rule
                    string currScript = String.Format("rule '{0}'\r\nwhen\r\n\t//LHS\r\nthen\r\n\t//RHS\r\n",
                                                        frm.ItemName);

                    // The new rule belongs to the parent's root, starts at version 1 with DataType
                    // "R" so it can be debugged and tested, and is flagged NewItem until saved.
                    currItem = new RuleDetail(NextID, parentItem.RootItem.ItemID, currName, currScript);
                    currItem.NewItem = true;
                    currItem.Description = frm.Description;
                    currItem.ItemType = GenericItem.ItemTypes.rule;
                    currItem.ParentID = parentItem.ItemID;                    
                    currItem.Version = 1;
                    currItem.DataType = "R";

                    // add the child
                    parentItem.AddChild(currItem);

                    // item                    
                    parentItem.Database.AddItem(currItem.ItemID, currItem, false);

                    // add to tree
                    TreeNode newNode = tvRules.Add(tvRules.BaseTree.SelectedNode, currName, currItem);

                    // record tag
                    currItem.Tag = newNode;

                    // show it selected
                    tvRules.BaseTree.SelectedNode = newNode;

                    // adjust colors/fonts
                    tvRules.AdjustNodeView(currItem);
                }
                else
                {
                    MessageBox.Show(String.Format("ERROR: a rule named [{0}] already exists", currName));
                }
            }
        }

        /// <summary>
        /// Searches only the selected node's direct children and casts the match to RuleDetail; it
        /// returns null when the node has no item.
        /// </summary>
        private RuleDetail _findRuleDetailByName(string ruleName)
        {
            GenericItem folder = (GenericItem)tvRules.BaseTree.SelectedNode.Tag;

            if (folder == null)
            {
                return null;
            }

            return (RuleDetail)folder.FindChildItemByName(ruleName);
        }

        /// <summary>
        /// Removal goes through the navigator's confirmation dialog; when the removed item was a
        /// rule, the editor becomes read-only and the test tab is hidden.
        /// </summary>
        private void btnRemoveItem_Click(object sender, EventArgs e)
        {
            // save local user changes
            _saveRuleDesignerChanges();

            // check status
            if ((_navigator.ItemInFocus != null && !_navigator.ItemInFocus.NewItem) ||
                (_navigator.FolderInFocus != null && !_navigator.FolderInFocus.NewItem))
            {
                if (!_checkStatusAndReport(false))
                {
                    return;
                }
            }

            string currItemType;
            List<string> messages = new List<string>();

            if (_navigator.ItemInFocus != null)
            {
                messages.Add("Please note that the following rule, its script");
                messages.Add("and all associated test cases will be removed.");
                currItemType = "Rule Name";
            }
            else
            {
                messages.Add("Please note that the following folder, its script");
                messages.Add("and all associated rules will be removed.");
                currItemType = "Folder Name";
            }

            if (_navigator.RemoveItemWithConfirmation(currItemType, messages.ToArray()))
            {
                if (_navigator.ItemInFocus != null)
                {
                    // read only
                    rulesDebugger1.ReadOnly = true;

                    // get rid of history/testing
                    if (tabControlDesignerTestCases.Contains(tabTestCases))
                    {
                        tabControlDesignerTestCases.SelectedTab = tabDesigner;
                        tabControlDesignerTestCases.TabPages.Remove(tabTestCases);
                    }
                }
            }
        }

        /// <summary>
        /// Clears the Removed flag on the rule or non-root folder in focus; for a rule it also
        /// brings back the test tab per the user's rights and restores the editor mode.
        /// </summary>
        private void btnRestoreItem_Click(object sender, EventArgs e)
        {
            // save local user changes
            _saveRuleDesignerChanges();

            if (_navigator.ItemInFocus == null && _navigator.FolderInFocus == null)
            {
                return;
            }

            if (_navigator.FolderInFocus != null)
            {
                if (_navigator.FolderInFocus.IsRootType)
                {
                    return;
                }
            }

            if (_navigator.ItemInFocus != null)
            {
                _navigator.ItemInFocus.Removed = false;
                tvRules.AdjustNodeView(_navigator.ItemInFocus);

                // add it
                if (_rulesDB.CurrentUser.HasAccessRight("create_test_cases|remove_test_cases|modify_test_cases|run_test_cases|view_test_case_history_log", false))
                {
                    if (!tabControlDesignerTestCases.Contains(tabTestCases))
                    {
                        tabControlDesignerTestCases.TabPages.Add(tabTestCases);
                    }
                }

                // write option
                rulesDebugger1.ReadOnly = !_rulesDB.CurrentUser.HasAccessRight("modify_rules", false);
            }
            else
            {
                _navigator.FolderInFocus.Removed = false;
                tvRules.AdjustNodeView(_navigator.FolderInFocus);
            }
        }

        /// <summary>
        /// The cursor position is stored first, then the navigator saves the item in focus.
        /// </summary>
        private void btnSaveItem_Click(object sender, EventArgs e)
        {
            // save local user changes
            _saveRuleDesignerChanges();
            
            // save it
            _navigator.SaveItem();
        }

        private void btnSaveAll_Click(object sender, EventArgs e)
        {
            _saveAll();
        }

        /// <summary>
        /// Folders are saved before rules, removals are confirmed, folder paths are rebuilt for
        /// every database, and the engine is told last that rules changed.
        /// </summary>
        private void _saveAll()
        {
            // save all changes
            _saveAllFolders(true);
            _saveAllRules(true);

            tvRules.ResetItems();

            foreach (GenericItemDatabase db in _rulesDB.Databases.Values)
            {
                // rebuild full paths to get saved
                db.RefreshFolderPaths();
            }

            // make sure engine is updated
            _rulesDB.UpdateSystemStatus("CHANGED_RULES");
        }

        /// <summary>
        /// Saves every rule in every database that is changed, removed, has a new description or
        /// changed overrides, collecting failures for one error dialog, and then puts the selection
        /// back on the rule that was in focus if it survived.
        /// </summary>
        private void _saveAllRules(bool needToConfirm)
        {
            // save local user changes
            _saveRuleDesignerChanges();

            RuleDetail savedRule = _navigator.ItemInFocus;

            // save the changes only
            CommonControls.frmViewItems dlg = new CommonControls.frmViewItems();
            // Removed rules are collected here and taken out of the database and the tree only
            // after the loop over db.Items has finished.
            List<RuleDetail> todelete = new List<RuleDetail>();
            TreeNode currNode;

            foreach (GenericItemDatabase db in _rulesDB.Databases.Values)
            {
                foreach (RuleDetail curr in db.Items.Values)
                {
                    // A removed rule is saved only after CheckItemPersistence confirms it, unless
                    // needToConfirm is false.
                    if (curr.Changed || curr.Removed || curr.DescriptionChanged || curr.OverridesChanged)
                    {
                        if (!curr.Removed || !needToConfirm || _navigator.CheckItemPersistence(curr))
                        {
                            if (!_rulesDB.SaveRule(curr))
                            {
                                // The first entry in the database's Errors is taken as the message
                                // for the failed rule.
                                dlg.AddItem(curr.ItemName, _rulesDB.Errors[0]);
                            }
                            else
                            {
                                if (curr.Removed)
                                {
                                    todelete.Add(curr);

                                    // When the rule in focus is deleted, focus falls back to the
                                    // first tree node.
                                    if (curr == savedRule)
                                    {
                                        savedRule = null;
                                    }
                                }
                                else
                                {
                                    // if we saved the changes to a rule that was
                                    // old, that means the detail info needs to be refreshed
                                    currNode = (TreeNode)curr.Tag;
                                    // okay to clear variables as another refresh will pull it in
                                    if (currNode != null)
                                    {
                                        // Child nodes are cleared so they are rebuilt from the
                                        // saved data on the next refresh.
                                        currNode.Nodes.Clear();
                                    }

                                    curr.ResetItemProperties();
                                }
                            }
                        }
                    }
                }

                // remove items here
                foreach (RuleDetail curr in todelete)
                {
                    currNode = (TreeNode)curr.Tag;
                    if (currNode != null)
                    {
                        currNode.Remove();
                    }

                    db.RemoveItem(curr.ItemID);
                }
            }

            if (savedRule != null)
            {
                // The saved rule's own node is reselected through its Tag.
                tvRules.BaseTree.SelectedNode = (TreeNode)savedRule.Tag;
            }
            else
            {
                if (tvRules.BaseTree.Nodes.Count > 0)
                {
                    tvRules.BaseTree.SelectedNode = tvRules.BaseTree.Nodes[0];
                }
                else
                {
                    tvRules.BaseTree.SelectedNode = null;
                }
            }

            // Null when the focused rule was deleted.
            _navigator.ItemInFocus = savedRule;

            // show errors
            if (dlg.Items.Count > 0)
            {
                // The error list is shown only when at least one save failed.
                dlg.ShowDialog();
            }
        }

        // needToConfirm basically indicates whether those items need to be
        // either removed or restored (makes more sense in right-click popup)
        // calling internally won't need that affirmation
        private void _saveAllFolders(bool needToConfirm)
        {
            // save changes made to rule designer to local object
            _saveRuleDesignerChanges();

            // Kept so the folder in focus can be reselected unless it gets deleted.
            GenericItem savedFolder = _navigator.FolderInFocus;

            // save the changes only - if something went wrong here, error will be reported from
            // the database
            CommonControls.frmViewItems dlg = new CommonControls.frmViewItems();
            List<GenericItem> todelete = new List<GenericItem>();
            TreeNode currNode;

            foreach (GenericItemDatabase db in _rulesDB.Databases.Values)
            {
                // save all new folders first - it's simplier this way
                foreach (GenericItem curr in db.Folders.Values)
                {
                    // New folders are inserted in a first pass before the pass that updates and
                    // removes existing folders.
                    if (curr.NewItem)
                    {
                        if (!_rulesDB.SaveNewFolder(curr))
                        {
                            dlg.AddItem(curr.ItemName, _rulesDB.Errors[0]);
                        }
                        else
                        {
                            // if we saved the new folder to database, that means the detail info needs to be refreshed
                            curr.ResetItemProperties();
                        }
                    }
                }

                foreach (GenericItem curr in db.Folders.Values)
                {
                    // Changed, removed or re-described folders that aren't new are saved; removed
                    // ones again need CheckItemPersistence when needToConfirm is true.
                    if (curr.Changed || curr.Removed || curr.DescriptionChanged)
                    {
                        if (!curr.Removed || !needToConfirm || _navigator.CheckItemPersistence(curr))
                        {
                            if (!curr.NewItem)
                            {
                                if (!_rulesDB.SaveFolder(curr))
                                {
                                    dlg.AddItem(curr.ItemName, _rulesDB.Errors[0]);
                                }
                                else
                                {
                                    currNode = (TreeNode)curr.Tag;
                                    if (curr.Removed)
                                    {
                                        // A removed folder's node is taken out of the tree right
                                        // away, and the folder is queued for removal from the
                                        // database after the loop.
                                        if (currNode != null)
                                        {
                                            currNode.Remove();
                                        }

                                        todelete.Add(curr);

                                        if (curr == savedFolder)
                                        {
                                            savedFolder = null;
                                        }
                                    }
                                    else
                                    {
                                        // if we saved the changes to a folder that was
                                        // old (no longer new), that means the detail info needs to be refreshed
                                        if (currNode != null)
                                        {
                                            // Child nodes of an updated folder are cleared so they
                                            // are rebuilt from saved data.
                                            currNode.Nodes.Clear();
                                        }

                                        curr.ResetItemProperties();
                                    }
                                }
                            }
                        }
                    }
                }

                // remove items here
                foreach (GenericItem curr in todelete)
                {
                    currNode = (TreeNode)curr.Tag;
                    if (currNode != null)
                    {
                        currNode.Remove();
                    }

                    // Queued folders leave the database's folder list only after the loop over
                    // db.Folders has finished.
                    db.RemoveFolder(curr.ItemID);
                }
            }

            if (savedFolder != null)
            {
                tvRules.BaseTree.SelectedNode = (TreeNode)savedFolder.Tag;
            }
            else
            {
                if (tvRules.BaseTree.Nodes.Count > 0)
                {
                    tvRules.BaseTree.SelectedNode = tvRules.BaseTree.Nodes[0];
                }
                else
                {
                    tvRules.BaseTree.SelectedNode = null;
                }
            }

            // Null when the focused folder was deleted.
            _navigator.FolderInFocus = savedFolder;

            // show errors
            if (dlg.Items.Count > 0)
            {
                dlg.ShowDialog();
            }

            // cleanup forcefully
            _reloadAll();
        }

        /// <summary>
        /// Only the editor's cursor position is copied back; the script text already reaches the
        /// rule through the text_changed command.
        /// </summary>
        private void _saveRuleDesignerChanges()
        {
            if (_navigator.ItemInFocus == null)
            {
                return;
            }

            _navigator.ItemInFocus.EditorCursorPosition = rulesDebugger1.Editor.CursorPosition;
        }

        /// <summary>
        /// Copies the three Testing grids back into the focused rule's current test case; returns
        /// false when there is no rule or no test case.
        /// </summary>
        private bool _saveRuleTestCaseChanges()
        {
            if (_navigator.ItemInFocus == null)
            {
                return false;
            }

            if (_navigator.ItemInFocus.TestCase == null)
            {
                return false;
            }

            _saveTestCaseChange(variablesViewTesting.GetGrid(RuleTestCase.TestCaseSymbols.PARAMETERS), RuleTestCase.TestCaseSymbols.PARAMETERS);
            _saveTestCaseChange(variablesViewTesting.GetGrid(RuleTestCase.TestCaseSymbols.EXPECTED_RESULTS), RuleTestCase.TestCaseSymbols.EXPECTED_RESULTS);
            _saveTestCaseChange(variablesViewTesting.GetGrid(RuleTestCase.TestCaseSymbols.ACTUAL_RESULTS), RuleTestCase.TestCaseSymbols.ACTUAL_RESULTS);
            return true;
        }

        /// <summary>
        /// Parameter rows keep the name in column 0, the value in column 3 and the external source
        /// in column 4; expected and actual rows keep the name in column 1 and the value in column
        /// 2, with expected rows holding an enabled check in column 0.
        /// </summary>
        private void _saveTestCaseChange(DataGridView grid, RuleTestCase.TestCaseSymbols tcs)
        {
            int nameColumn = tcs == RuleTestCase.TestCaseSymbols.PARAMETERS ? 0 : 1;
            int valueColumn = tcs == RuleTestCase.TestCaseSymbols.PARAMETERS ? 3 : 2;

            foreach (DataGridViewRow row in grid.Rows)
            {
                string varName = (string)row.Cells[nameColumn].Value;
                // Rows without a name are skipped, and names with no matching variable are
                // ignored.
                if (varName == null)
                {
                    continue;
                }

                string sData = (string)row.Cells[valueColumn].Value;
                bool enabled = true;

                if (tcs == RuleTestCase.TestCaseSymbols.EXPECTED_RESULTS)
                {
                    // An unset check counts as enabled; for example an expected row [false,
                    // "total", "10"] stores "10" with Enabled false.
                    enabled = row.Cells[0].Value == null ? true : (bool)row.Cells[0].Value;
                }

                RuleVariable currVariable = _navigator.ItemInFocus.TestCase.FindVariable(varName, tcs);

                if (currVariable != null)
                {
                    // clear out external name
                    currVariable.Symbol.ExternalSourceName = String.Empty;

                    if (tcs == RuleTestCase.TestCaseSymbols.PARAMETERS)
                    {
                        currVariable.Symbol.ExternalSourceName = Utilities.GetStringValue(row, 4);
                    }

                    currVariable.Symbol.Value = sData;
                    currVariable.Symbol.Enabled = enabled;
                }
            }
        }

        /// <summary>
        /// This event is invoked whenever the focus changes between designer and rule testing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tabControlDesignerTestCases_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only switching to Test Cases with a rule in focus does anything: the cursor is saved
            // and the rule's current test case is reselected.
            if (_navigator.ItemInFocus == null)
            {
                return;
            }

            if (tabControlDesignerTestCases.SelectedTab == tabTestCases)
            {
                _saveRuleDesignerChanges();

                _selectTestCase();
            }
        }

        private void gridTestCases_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Clicks on headers give -1 and are ignored.
            if (e.RowIndex == -1 || e.ColumnIndex == -1)
            {
                return;
            }

            // Edits to the current test case are saved before another row can replace it.
            _saveRuleTestCaseChanges();

            // A left click loads the row's test case and brings the Testing tab forward.
            if (e.Button == MouseButtons.Left)
            {
                _refreshTestCaseVariables(e.RowIndex);
                tabControlTestingHistory.SelectedTab = tabTesting;
            }
            else if (e.Button == MouseButtons.Right)
            {
                // A right click on the name column (index 1) offers Rename: the menu's Tag carries
                // the test case and the item's Tag carries the click arguments, and
                // renameTestCase_Click reads both back.
                if (e.ColumnIndex == 1)
                {
                    RuleTestCase ruleTestCase = (RuleTestCase)this.gridTestCases.Rows[e.RowIndex].Tag;
                    ContextMenu mnu = new ContextMenu();
                    MenuItem mi = new MenuItem("Rename");
                    mi.Tag = e;
                    mi.Click += new EventHandler(renameTestCase_Click);
                    mnu.MenuItems.Add(mi);

                    // The menu appears at the click coordinates shifted by 2 and 22 pixels.
                    int offsetX = 2;
                    int offsetY = 22;

                    mnu.Tag = ruleTestCase;
                    mnu.Show(gridTestCases, new Point(e.X + offsetX, e.Y + offsetY));
                }
            }
        }
                
        /// <summary>
        /// Shows the test case's name and description in a view-only dialog; headers are ignored.
        /// </summary>
        private void gridTestCases_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex == -1 || e.ColumnIndex == -1)
            {
                return;
            }

            RuleTestCase ruleTestCase = (RuleTestCase)this.gridTestCases.Rows[e.RowIndex].Tag;
            frmManageItem frm = new frmManageItem(_rulesDB);
            frm.ItemName = ruleTestCase.Name;
            frm.Description = ruleTestCase.Description;
            frm.Title = "Test Case Properties";
            frm.Action = frmManageItem.ManageItemAction.view;
            frm.ShowDialog();
        }

        /// <summary>
        /// On OK, updates the test case's name and description, marks it Renamed, puts the plain
        /// name into the clicked row and refreshes the owning rule's node.
        /// </summary>
        private void renameTestCase_Click(object sender, EventArgs e)
        {
            MenuItem currMI = (MenuItem)sender;
            RuleTestCase ruleTestCase = (RuleTestCase)currMI.Parent.Tag;
            DataGridViewCellMouseEventArgs clickArgs = (DataGridViewCellMouseEventArgs)currMI.Tag;

            CommonControls.frmRename dlg = new CommonControls.frmRename();
            dlg.OldName = ruleTestCase.Name;
            dlg.ItemTypeName = "Test Case";
            dlg.Description = ruleTestCase.Description;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                ruleTestCase.Name = dlg.NewName;
                ruleTestCase.Description = dlg.Description;
                ruleTestCase.Renamed = true;
                this.gridTestCases.Rows[clickArgs.RowIndex].Cells["gridColTestCaseName"].Value = ruleTestCase.Name;
                tvRules.AdjustNodeView(ruleTestCase.Rule);
            }
        }

        private void btnNewTestCase_Click(object sender, EventArgs e)
        {
            _createNewTestCase(false);
        }

        /// <summary>
        /// Creates a test case for the rule in focus, or replaces the variables of an existing one,
        /// then shows and selects it; removed rules and a missing focus are ignored.
        /// </summary>
        private void _createNewTestCase(bool autoGenerated)
        {
            if (_navigator.ItemInFocus == null)
            {
                return;
            }

            if (_navigator.ItemInFocus.Removed)
            {
                return;
            }

            // save local values
            _saveRuleTestCaseChanges();

            bool isNew = true;
            int newRow = -1;

            // prompt for what we want to do
            frmNewTestCase dlg = new frmNewTestCase();
            // The dialog gets the existing test cases so the user can choose an existing name to
            // replace.
            dlg.TestCases = _navigator.ItemInFocus.TestCases;
            dlg.Description = String.Format("Test case for [{0}]", _navigator.ItemInFocus.ItemName);

            if (dlg.ShowDialog() == DialogResult.OK)
            {                
                string newTestCaseName = dlg.TestCaseName;
                RuleTestCase testCase = null;
                
                // Replacing keeps the existing test case and its row; isNew false makes the
                // refresh keep its values.
                if (dlg.Replacement)
                {
                    testCase = _navigator.ItemInFocus.FindTestCaseByName(dlg.TestCaseName);
                    if (testCase == null)
                    {
                        MessageBox.Show(String.Format("ERROR: internal error occurred when trying to locate test case [{0}:{1}]",
                                                      _navigator.ItemInFocus.ItemName, newTestCaseName));
                        return;
                    }
                    
                    // we need to find existing variables
                    isNew = false;
                    // find it in a list to select
                    newRow = _findTestCaseInList(testCase.Name);
                    // indicated changes made to the script itself
                    _navigator.ItemInFocus.ResetItemProperties("testCaseVariables");                    
                }
                else
                {                    
                    // search testcase                                    
                    testCase = _navigator.ItemInFocus.AddTestCase(newTestCaseName, Guid.NewGuid().ToString().ToUpper());
                    if (testCase == null)
                    {
                        MessageBox.Show(String.Format("ERROR: test case [{0}:{1}] already exists",
                                                        _navigator.ItemInFocus.ItemName, newTestCaseName));
                        return;
                    }

                    // new case
                    testCase.NewCase = true;                    
                
                    // add to the list
                    newRow = this.gridTestCases.Rows.Add();
                }

                testCase.Description = dlg.Description;

                // assign test case
                _navigator.ItemInFocus.TestCase = testCase;                    
                
                // refresh variables
                _refreshTestCaseParameters(isNew, autoGenerated);

                // enable row in the list
                this.gridTestCases.Rows[newRow].Cells["gridColTestCaseEnabled"].Value = true;
                this.gridTestCases.Rows[newRow].Cells["gridColTestCaseName"].Value = testCase.FormattedName;
                this.gridTestCases.Rows[newRow].Tag = testCase;

                // activate it now for editing
                this.gridTestCases.CurrentCell = this.gridTestCases.Rows[newRow].Cells["gridColTestCaseName"];

                // adjust tree view            
                tvRules.AdjustNodeView(_navigator.ItemInFocus);

                // select test case
                _selectTestCase();
            }
        }

        /// <summary>
        /// Removal is soft: the test case is flagged Removed and its row shows the name in
        /// brackets, e.g. "Case1" becomes "[Case1]", which _findTestCaseInList still matches.
        /// </summary>
        private void btnRemoveTestCase_Click(object sender, EventArgs e)
        {
            if (_navigator.ItemInFocus == null)
            {
                return;
            }

            if (_navigator.ItemInFocus.Removed)
            {
                return;
            }

            if (_navigator.ItemInFocus.TestCase == null)
            {
                return;
            }

            // get it donw            
            CommonControls.frmRemove dlg = new CommonControls.frmRemove();

            dlg.RuleName = _navigator.ItemInFocus.TestCase.Name;
            dlg.Line1 = "Please note that the following test case";
            dlg.Line2 = "and all associated variables will be removed.";
            dlg.NameTitle = "Test Case Name";
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                _navigator.ItemInFocus.TestCase.Removed = true;
                int row = _findTestCaseInList(_navigator.ItemInFocus.TestCase.Name);
                this.gridTestCases.Rows[row].Cells["gridColTestCaseName"].Value = String.Format("[{0}]", _navigator.ItemInFocus.TestCase.Name);
                tvRules.AdjustNodeView(_navigator.ItemInFocus);
            }
        }

        /// <summary>
        /// Undoes the soft removal by rewriting the plain name in its row.
        /// </summary>
        private void btnRestoreTestCase_Click(object sender, EventArgs e)
        {
            if (_navigator.ItemInFocus == null)
            {
                return;
            }

            if (_navigator.ItemInFocus.Removed)
            {
                return;
            }

            if (_navigator.ItemInFocus.TestCase == null)
            {
                return;
            }

            // get it donw            
            int row = _findTestCaseInList(_navigator.ItemInFocus.TestCase.Name);
            this.gridTestCases.Rows[row].Cells["gridColTestCaseName"].Value = _navigator.ItemInFocus.TestCase.Name;
            // set to false or it will be permanently removed on database (in case of New items this would wipe it out)
            _navigator.ItemInFocus.TestCase.Removed = false;
        }

        /// <summary>
        /// Runs every test case of the rule in focus and shows that rule's report; the rule and its
        /// test cases must all be saved first.
        /// </summary>
        private void btnRunAllTestCases_Click(object sender, EventArgs e)
        {
            if (_navigator.ItemInFocus == null)
            {
                return;
            }

            if (_navigator.ItemInFocus.Removed)
            {
                return;
            }

            if (!_checkRulePersistance(_navigator.ItemInFocus))
            {
                return;
            }

            TestCaseExecutionReport executionReport = _runAllTestCases(_navigator.ItemInFocus);
            // A null report means a run failed and its message was already shown.
            if (executionReport == null)
            {
                return;
            }

            CommonControls.frmGenericViewer dlg = new CommonControls.frmGenericViewer();
            dlg.Title = "Rule Test Case Execution";
            dlg.Data = executionReport.Report.ToString();
            dlg.ShowDialog();
        }

        /// <summary>
        /// Runs the current test case, then refreshes the history log, marks pass or fail in the
        /// Testing view and shows the run notes.
        /// </summary>
        private void btnRunTestCase_Click(object sender, EventArgs e)
        {
            if (_navigator.ItemInFocus == null)
            {
                return;
            }

            if (_navigator.ItemInFocus.Removed)
            {
                return;
            }

            if (_navigator.ItemInFocus.TestCase == null)
            {
                return;
            }

            // save local values
            _saveRuleTestCaseChanges();

            if (!_checkRulePersistance(_navigator.ItemInFocus))
            {
                return;
            }

            TestCaseExecutionReport report = new TestCaseExecutionReport(_navigator.ItemInFocus);
            if (!_runTestCase(_navigator.ItemInFocus, _navigator.ItemInFocus.TestCase, ref report))
            {
                return;
            }

            _refreshHistoryLog();

            // we need to update the symbols + add pass/failed
            variablesViewTesting.UpdateViewWithResults(_navigator.ItemInFocus.TestCase);
            variablesViewTesting.Notes = report.Notes.ToString();
        }

        /// <summary>
        /// Runs every test case under a folder or the root after checking that every rule below it
        /// is saved, and shows one report with grand totals at the top.
        /// </summary>
        private void _executeAllTestCases(GenericItem fld)
        {
            if (!_checkFolderPersistance(fld))
            {
                return;
            }

            TestCaseExecutionReport execRep = _runAllTestCases(fld);
            if (execRep == null)
            {
                return;
            }

            // display results
            StringBuilder reportBuilder = new StringBuilder();
            _formatReport(execRep, ref reportBuilder, true);
            CommonControls.frmGenericViewer dlg = new CommonControls.frmGenericViewer();
            dlg.Title = "Rule Test Case Execution";
            dlg.Data = reportBuilder.ToString();
            dlg.ShowDialog();
        }

        /// <summary>
        /// Builds a text report recursively: rule sections start with a "+" line, root folders with
        /// "@", folders with "#" and anything else with "-"; only the top call adds grand totals,
        /// because the recursive calls use the default false.
        /// </summary>
        private void _formatReport(TestCaseExecutionReport execRep, ref StringBuilder report, bool getTotals = false)
        {
            if (execRep.Item.ItemType == GenericItem.ItemTypes.rule)
            {
                // item
                report.AppendFormat("\r\n++++++++++++++++++++++++++++++++++++\r\nReport for {0} [{1}]\r\n", 
                                    execRep.Item.TypeName, execRep.Item.ItemName);
            }
            else
            {
                string sep = "------------------------------------";
                if (execRep.Item.ItemType == GenericItem.ItemTypes.rootFolder)
                {
                    sep = "@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@";
                }
                else if (execRep.Item.ItemType == GenericItem.ItemTypes.folder)
                {
                    sep = "####################################";
                }

                report.AppendFormat("\r\n{0}\r\nReport for {1} [{2}]\r\n", 
                                    sep, execRep.Item.TypeName, execRep.Item.ItemName);

                if (getTotals)
                {
                    int passCount = 0;
                    int failCount = 0;
                    _calculateTotals(execRep, ref passCount, ref failCount);
                    report.AppendFormat("\r\nGrand totals:\r\n  Passed = {0}\r\n  Failed = {1}\r\n\r\nDetailed reports follow\r\n{2}\r\n",
                                        passCount, failCount, sep);
                }
            }
            
            // Only rule reports carry the executed test-case text; folder sections just hold their
            // children.
            if (execRep.Item.ItemType == GenericItem.ItemTypes.rule)
            {
                // report
                report.AppendFormat("\r\n{0}", execRep.Report.ToString());
            }

            // children
            foreach (TestCaseExecutionReport currItem in execRep.Items)
            {
                _formatReport(currItem, ref report);
            }

            foreach (TestCaseExecutionReport currFld in execRep.Folders)
            {
                _formatReport(currFld, ref report);
            }
        }

        /// <summary>
        /// Adds each report's own Passed and Failed counts and then recurses through child items
        /// and folders; for example rule reports with 3/1 and 2/0 under one folder add 5 passed and
        /// 1 failed to whatever the folder report holds.
        /// </summary>
        private void _calculateTotals(TestCaseExecutionReport execRep, ref int passedCount, ref int failedCount)
        {
            // me
            passedCount += execRep.Passed;
            failedCount += execRep.Failed;

            // children
            foreach (TestCaseExecutionReport currItem in execRep.Items)
            {
                _calculateTotals(currItem, ref passedCount, ref failedCount);
            }

            foreach (TestCaseExecutionReport currFld in execRep.Folders)
            {
                _calculateTotals(currFld, ref passedCount, ref failedCount);
            }
        }

        /// <summary>
        /// Checks rules before subfolders and stops at the first unsaved rule or test case, whose
        /// message has already been shown.
        /// </summary>
        private bool _checkFolderPersistance(GenericItem fld)
        {
            foreach (RuleDetail currRule in fld.ChildItems.Values)
            {
                if (!_checkRulePersistance(currRule))
                {
                    return false;
                }
            }

            foreach (GenericItem currFld in fld.ChildFolders.Values)
            {
                if (!_checkFolderPersistance(currFld))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Runs use the stored state, so a rule with unsaved script changes or any changed test
        /// case blocks execution with a message naming it.
        /// </summary>
        private bool _checkRulePersistance(RuleDetail rd)
        {
            // confirm rule is committed and created
            if (rd.RuleChanged)
            {
                MessageBox.Show(String.Format("Rule [{0}] hasn't been saved yet.\r\nPlease save the rule and try again", 
                                                rd.ItemName));
                return false;
            }

            // check each test case             
            foreach (RuleTestCase currTC in rd.TestCases.Values)
            {
                // confirm rule is committed and created
                if (currTC.Changed)
                {
                    MessageBox.Show(String.Format("Test case [{0}:{1}] hasn't been saved yet.\r\nPlease save the test case and try again", 
                                                    rd.ItemName, currTC.Name));
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Recursive method to execute all test cases for a given rule set
        /// </summary>
        /// <param name="fld"></param>
        /// <returns></returns>
        private TestCaseExecutionReport _runAllTestCases(GenericItem fld)
        {
            // Recursive run over a folder; a null from any child abandons the whole report.
            TestCaseExecutionReport folderReport = new TestCaseExecutionReport(fld);
            // items in folder            
            foreach (RuleDetail currRule in fld.ChildItems.Values)
            {
                // currRule is declared as RuleDetail, so this call binds to the rule overload
                // rather than to this method.
                TestCaseExecutionReport rep = _runAllTestCases(currRule);
                if (rep == null)
                {
                    return null;
                }

                folderReport.Items.Add(rep);
            }

            foreach (GenericItem currFld in fld.ChildFolders.Values)
            {
                TestCaseExecutionReport rep = _runAllTestCases(currFld);
                if (rep == null)
                {
                    return null;
                }

                folderReport.Folders.Add(rep);
            }

            return folderReport;
        }

        /// <summary>
        /// Executes all test cases for the selected rule
        /// </summary>
        /// <param name="rd"></param>
        /// <returns></returns>
        private TestCaseExecutionReport _runAllTestCases(RuleDetail rd)
        {
            // item in question
            TestCaseExecutionReport report = new TestCaseExecutionReport(rd);

            // run each and not return until we're done
            foreach (RuleTestCase tc in rd.TestCases.Values)
            {
                // A separator line goes into the report before each test case.
                report.Report.AppendFormat("\r\n--------\r\n");

                // The first failed run stops this rule and returns null, discarding its report.
                if (!_runTestCase(rd, tc, ref report))
                {
                    return null;
                }
            }

            // calculate totals
            report.RunSummary();

            return report;
        }

        /// <summary>
        /// Executes selected rule with test case
        /// </summary>
        private bool _runTestCase(RuleDetail rd, RuleTestCase tc, ref TestCaseExecutionReport rep)
        {
            // Runs one test case and appends its results to the report; it returns false only for
            // a compile failure or a failed database store, while an execution error is written to
            // the notes and still counts as a completed run.
            rep.Report.AppendFormat("Executing test case [{0}:{1}]", rd.ItemName, tc.Name);

            // get the rule
            Rule rule = _rulesEngine.FindRule(rd, rd.ScriptText);
            if (!rule.Compiled)
            {
                if (!rule.Compile())
                {
                    MessageBox.Show(String.Format("ERROR: occurred during rule compilation [{0}]\r\nTEST CASE: [{1}]", 
                                                    rule.ErrorMessage, tc.Name));
                    return false;
                }
            }

            // load it
            rule.LoadIcode();

            // load inbound variables
            foreach (RuleVariable currVariable in tc.GetVariables(RuleTestCase.TestCaseSymbols.PARAMETERS).Values)
            {
                // Only parameters flagged External are fed in: one with a source name takes that
                // file's contents (an empty file sets nothing), and otherwise its stored value is
                // used when not null.
                if (currVariable.Symbol.External)
                {
                    // if name is specified, read it in
                    if (currVariable.Symbol.ExternalSourceName.Length > 0)
                    {
                        string fileData = Utilities.GetFileData(currVariable.Symbol.ExternalSourceName, false);
                        if (fileData.Length > 0)
                        {
                            rule.SetSymbol(currVariable.Symbol.Name, fileData);
                        }
                    }
                    else
                    {
                        if (currVariable.Symbol.Value != null)
                        {
                            rule.SetSymbol(currVariable.Symbol.Name, currVariable.Symbol.Value);
                        }
                    }
                }
            }

            // setup output too
            foreach (RuleVariable currVariable in tc.GetVariables(RuleTestCase.TestCaseSymbols.ACTUAL_RESULTS).Values)
            {
                // Actual results are blanked first so values from a previous run never show up as
                // this run's results.
                currVariable.Symbol.Value = String.Empty;
            }

            // execute code
            DateTime startTime = DateTime.Now;

            // reset notes
            rep.Notes.Clear();

            // The start and end times around Execute are stored with the run.
            if (!rule.Execute())
            {
                rep.Notes.AppendFormat("ERROR: occurred during execution of rule\r\n{0}\r\nTEST CASE: [{1}]", rule.ErrorMessage, tc.Name);
            }

            // all done
            DateTime endTime = DateTime.Now;

            // we need to scan debug engine to get all values
            if (rule.Runtime.RunningObject != null)
            {
                StialRuntime.SilSymbol currSymbol;
                string value;
                string message;

                // first go through all stacks to make sure we have all symbols
                foreach (StialRuntime.StackFrame currFrame in rule.Runtime.RunningObject.StackFrames.Frames)
                {
                    foreach (object currObject in currFrame.Symbols.Values)
                    {
                        currSymbol = (StialRuntime.SilSymbol)currObject;
                                                
                        // do not record internal symbols
                        if (currSymbol.Name.Length == 0 || currSymbol.Name == "$JAVASCRIPT_MODULE" || 
                            currSymbol.Name.StartsWith("$RULE_") || currSymbol.Name.StartsWith("MTH$") || currSymbol.Name.StartsWith("REL$"))
                        {
                            continue;
                        }

                        // External symbols are matched by Name2, the others by Name, against the
                        // expected and actual results of the test case.
                        value = (currSymbol.ValueObject == null) ? String.Empty : currSymbol.ValueObject.GetString(true);

                        // when page (stack frame) is global, we're loading external symbol which is a global
                        string symbolName = (currSymbol.ExternalSymbol ? currSymbol.Name2 : currSymbol.Name);

                        // find variable in test case list
                        RuleVariable expectedResultVar = tc.FindVariable(symbolName, RuleTestCase.TestCaseSymbols.EXPECTED_RESULTS);
                        RuleVariable actualResultVar = tc.FindVariable(symbolName, RuleTestCase.TestCaseSymbols.ACTUAL_RESULTS);
                        // A symbol with no actual-result variable becomes a failed result with an
                        // error note, except for names starting with BuiltInObject; when the
                        // expected variable is also missing, a stand-alone one is built from the
                        // frame ID, name and value.
                        if (actualResultVar == null)
                        {
                            if (!currSymbol.Name.StartsWith("BuiltInObject"))
                            {
                                {
                                    if (rep.Notes.Length > 0)
                                    {
                                        rep.Notes.AppendLine();
                                    }

                                    message = String.Format("ERROR: failed to locate symbol [{0}] after rule execution of test case [{1}]", symbolName, tc.Name);
                                    rep.Notes.Append(message);
                                    rep.Report.Append(message);

                                    if (expectedResultVar == null)
                                    {
                                        RuleSymbol newSym = new RuleSymbol(currFrame.ID.ToString(), symbolName, value);
                                        expectedResultVar = new RuleVariable(rd, newSym, tc);
                                    }

                                    // add item in
                                    rep.Result.Add(new RuleTestCaseResult(rd, tc, expectedResultVar, expectedResultVar.Symbol.Value, "",
                                                                            false, message));
                                }
                            }
                        }
                        else
                        {
                            // The actual value is always stored; a comparison is made only when
                            // the expected variable is enabled.
                            actualResultVar.Symbol.Value = value;

                            if (expectedResultVar.Symbol.Enabled)
                            {
                                // The comparison is exact string equality; for example expected
                                // "10" against actual "10.0" fails.
                                actualResultVar.Symbol.Passed = expectedResultVar.Symbol.Value.Equals(actualResultVar.Symbol.Value);
                                rep.Report.AppendFormat("\r\nsymbol [{0}], expected [{1}], actual [{2}] -- {3}",
                                                        symbolName, expectedResultVar.Symbol.Value, actualResultVar.Symbol.Value,
                                                        actualResultVar.Symbol.Passed ? "passed" : "failed");
                                rep.Result.Add(new RuleTestCaseResult(rd, tc, expectedResultVar, expectedResultVar.Symbol.Value, actualResultVar.Symbol.Value,
                                                                        actualResultVar.Symbol.Passed, ""));
                            }
                            else
                            {
                                // Disabled expectations also disable the actual value so it isn't
                                // marked passed or failed.
                                actualResultVar.Symbol.Enabled = false;
                            }
                        }
                    }
                }

                // treat return value as a breed of a kind
                string returnName = "*RETURN*";
                // The return value is checked like a symbol under the name *RETURN*, which
                // _resetRuleVariables adds to every test case.
                RuleVariable expectedReturnVar = tc.FindVariable(returnName, RuleTestCase.TestCaseSymbols.EXPECTED_RESULTS);
                RuleVariable actualReturnVar = tc.FindVariable(returnName, RuleTestCase.TestCaseSymbols.ACTUAL_RESULTS);
                if (expectedReturnVar == null || actualReturnVar == null)
                {
                    if (rep.Notes.Length > 0)
                    {
                        rep.Notes.AppendLine();
                    }

                    message = String.Format("ERROR: failed to locate symbol [{0}] after execution of test case [{1}:{2}]", returnName, rd.ItemName, tc.Name);
                    rep.Notes.Append(message);
                    rep.Report.Append(message);
                    // add item in
                    rep.Result.Add(new RuleTestCaseResult(rd, tc, new RuleVariable(rd, new RuleSymbol("0", returnName, null), tc), null, null,
                                                                    false, message));
                }
                else
                {
                    // get the result
                    string returnValue = String.Empty;
                    // A run without a return value compares against an empty string.
                    if (rule.Runtime.ReturnValue != null)
                    {
                        returnValue = rule.Runtime.ReturnValue.GetString(true);
                    }                    

                    if (actualReturnVar != null)
                    {
                        actualReturnVar.Symbol.Value = returnValue;

                        if (expectedReturnVar.Symbol.Enabled)
                        {
                            actualReturnVar.Symbol.Passed = expectedReturnVar.Symbol.Value.Equals(actualReturnVar.Symbol.Value);
                            actualReturnVar.Symbol.Enabled = true;
                            rep.Result.Add(new RuleTestCaseResult(rd, tc, expectedReturnVar, expectedReturnVar.Symbol.Value,
                                                                    actualReturnVar.Symbol.Value, actualReturnVar.Symbol.Passed, ""));
                        }
                        else
                        {
                            actualReturnVar.Symbol.Enabled = false;
                        }
                    }
                }
            }

            // Runs of test cases created in this session (NewCase) aren't stored; a failed store
            // shows the first database error and returns false.
            if (!tc.NewCase)
            {
                if (!_rulesDB.StoreTestCaseRun(rd, tc, startTime, endTime, rep.Notes.ToString()))
                {
                    MessageBox.Show(_rulesDB.Errors[0], "Database/Network Errors");
                    return false;
                }
            }

            return true;
        }

        private void btnStopTestCase_Click(object sender, EventArgs e)
        {
            if (_navigator.ItemInFocus == null)
            {
                return;
            }

            if (_navigator.ItemInFocus.Removed)
            {
                return;
            }
        }        

        /// <summary>
        /// Returns the index of the first row whose displayed name, with decoration removed, equals
        /// the given name, or -1.
        /// </summary>
        private int _findTestCaseInList(string testCaseName)
        {
            string currName;

            foreach (DataGridViewRow row in this.gridTestCases.Rows)
            {
                currName = ((string)row.Cells["gridColTestCaseName"].Value);                
                // Brackets around a soft-removed name are removed, e.g. "[Case1]" becomes "Case1".
                if (currName.StartsWith("[") && currName.EndsWith("]"))
                {
                    currName = currName.Substring(1, currName.Length - 2);
                }

                if (currName.EndsWith("*"))
                {
                    // A trailing "*" removes the last two characters, so "Case1 *" becomes
                    // "Case1".
                    currName = currName.Substring(0, currName.Length - 2);
                }

                if (currName == testCaseName)
                {
                    return row.Index;
                }
            }

            return -1;
        }

        /// <summary>
        /// Moves the grid's current cell to the focused rule's current test case, first defaulting
        /// that test case to the first row when none is set; it needs a selected row and a rule in
        /// focus.
        /// </summary>
        private void _selectTestCase()
        {
            if (this.gridTestCases.SelectedRows.Count == 0)
            {
                return;
            }

            // navigator must get updated first with test case (we can't do the opposite at this time)
            if (_navigator.ItemInFocus.TestCase == null)
            {
                if (this.gridTestCases.Rows.Count > 0)
                {
                    _navigator.ItemInFocus.TestCase = (RuleTestCase)this.gridTestCases.Rows[0].Tag;
                }
            }

            if (_navigator.ItemInFocus.TestCase != null)
            {
                int row = _findTestCaseInList(_navigator.ItemInFocus.TestCase.Name);
                if (row != -1)
                {
                    this.gridTestCases.CurrentCell = this.gridTestCases.Rows[row].Cells["gridColTestCaseName"];
                }
            }
        }

        /// <summary>
        /// Any pending change enables both Save buttons; a clean item disables only Save, leaving
        /// Save All as it was.
        /// </summary>
        private void _adjustSaveButton(GenericItem item)
        {
            if (item.Changed || item.Removed || item.DescriptionChanged || item.OverridesChanged)
            {
                this.btnSaveItem.Enabled = true;
                this.btnSaveAll.Enabled = true;
            }
            else
            {
                this.btnSaveItem.Enabled = false;
            }
        }


        // 
        // pull down menus
        //
        private void btnMoreAbout_Click(object sender, EventArgs e)
        {
            // The About page is about.html under the help root.
            CommonControls.frmAbout dlg = new CommonControls.frmAbout();

            dlg.Title = "About";
            dlg.BasePath = Utilities.GetSystemSymbol("X_HelpFilesRootPath");
            dlg.FileName = "about.html";
            dlg.ShowDialog();
        }

        private void btnLicense_Click(object sender, EventArgs e)
        {
            CommonControls.frmAbout dlg = new CommonControls.frmAbout();

            // Same dialog as About, but resizable and showing license.html.
            dlg.Title = "License";
            dlg.AllowResize = true;
            dlg.BasePath = Utilities.GetSystemSymbol("X_HelpFilesRootPath");
            dlg.FileName = "license.html";
            dlg.ShowDialog();
        }

        private void btnMoreHelp_Click(object sender, EventArgs e)
        {
            // Opens the compiled help file under the help root.
            Help.ShowHelp(this, Path.Combine(Utilities.GetSystemSymbol("X_HelpFilesRootPath"), "help_ruleStudio.chm"));
        }

        /// <summary>
        /// Counts users, rules and rule sets, publishes them as RS_ symbols, and shows the system
        /// info page, which is opened by its relative path.
        /// </summary>
        private void btnSystemInfo_Click(object sender, EventArgs e)
        {
            // compute symbols
            DataTable users = _rulesDB.GetUsers(true, false, null);
            // A null table counts as zero; the first query of each pair feeds the "all" symbol and
            // the second the "active" one.
            int allUsersCount = users == null ? 0 : users.Rows.Count;
            users = _rulesDB.GetUsers(false, false, null);
            int activeUsersCount = users == null ? 0 : users.Rows.Count;
            DataTable rules = _rulesDB.GetRules(true, null);
            int allRulesCount = rules == null ? 0 : rules.Rows.Count;
            rules = _rulesDB.GetRules(false, null);
            int activeRulesCount = rules == null ? 0 : rules.Rows.Count;

            // compute custom rule sets (omitting core)
            int customRuleSetsCount = 0;
            // Rule sets whose info is Protected are left out of the custom count.
            foreach (GenericItemDatabase currRuleSet in _rulesDB.Databases.Values)
            {
                if (!currRuleSet.RuleSetInfo.Protected)
                {
                    customRuleSetsCount++;
                }
            }

            Utilities.SetUserSymbol("RS_NumberOfRuleSets", _rulesDB.Databases.Count.ToString());
            Utilities.SetUserSymbol("RS_NumberOfCustomRuleSets", customRuleSetsCount.ToString());
            Utilities.SetUserSymbol("RS_NumberOfRoles", _rulesDB.Roles.Count.ToString());
            Utilities.SetUserSymbol("RS_NumberOfAccessRights", _rulesDB.Rights.Count.ToString());
            Utilities.SetUserSymbol("RS_NumberOfAllUsers", allUsersCount.ToString());
            Utilities.SetUserSymbol("RS_NumberOfActiveUsers", activeUsersCount.ToString());
            Utilities.SetUserSymbol("RS_NumberOfAllRules", allRulesCount.ToString());
            Utilities.SetUserSymbol("RS_NumberOfActiveRules", activeRulesCount.ToString());

            CommonControls.frmAbout dlg = new CommonControls.frmAbout();
            dlg.FileName = "..\\..\\help\\system_info.html";
            dlg.Title = "System Information";
            dlg.ShowDialog();
        }

        // edit menus
        private void btnUndo_Click(object sender, EventArgs e)
        {
            // The edit menu items send their shortcut keys to the focused control, which handles
            // them as if typed ("^" is Ctrl and "+" is Shift in SendKeys syntax), so Save here
            // reaches the same save_item path as Ctrl+S.
            SendKeys.Send("^(z)");
        }

        private void btnSaveItem2_Click(object sender, EventArgs e)
        {
            SendKeys.Send("^(s)");
        }

        private void btnSaveAll2_Click(object sender, EventArgs e)
        {
            SendKeys.Send("^+(s)");
        }

        private void btnCutItem_Click(object sender, EventArgs e)
        {
            SendKeys.Send("^(x)");
        }

        private void btnCopyItem_Click(object sender, EventArgs e)
        {
            SendKeys.Send("^(c)");
        }

        private void btnPasteItem_Click(object sender, EventArgs e)
        {
            SendKeys.Send("^(v)");
        }

        private void btnFindItem_Click(object sender, EventArgs e)
        {
            SendKeys.Send("^(f)");
        }

        private void btnFindNextItem_Click(object sender, EventArgs e)
        {
            SendKeys.Send("{F3}");
        }

        private void btnFindPreviousItem_Click(object sender, EventArgs e)
        {
            SendKeys.Send("+({F3})");
        }

        private void btnCancelFind_Click(object sender, EventArgs e)
        {
            SendKeys.Send("{ESC}");
        }

        private void btnRestore_Click(object sender, EventArgs e)
        {
            SendKeys.Send("^(r)");
        }

        // overrides
        private void btnRequestToOverride_Click(object sender, EventArgs e)
        {
            // Alt+R, A, V and T (and Esc below) go straight to the tree's key handling, which runs
            // the custom commands registered as ALT_R, ALT_A, ALT_V and ALT_T (and CMD_ESC).
            tvRules.ProcessKey(Keys.Alt | Keys.R);
        }

        private void btnAllowOverride_Click(object sender, EventArgs e)
        {
            tvRules.ProcessKey(Keys.Alt | Keys.A);
        }

        private void btnViewEditOverrideRequesters_Click(object sender, EventArgs e)
        {
            tvRules.ProcessKey(Keys.Alt | Keys.V);
        }

        private void btnViewEditOverrideTargets_Click(object sender, EventArgs e)
        {
            tvRules.ProcessKey(Keys.Alt | Keys.T);
        }

        private void btnCancelOverrideRequest_Click(object sender, EventArgs e)
        {
            tvRules.ProcessKey(Keys.Escape);
        }

        //
        // main buttons
        //

        private void btnExit_Click(object sender, EventArgs e)
        {
            // Declining to stop debugging or cancelling the save prompt keeps the window open.
            if (!_checkStatusAndReport(true))
            {
                return;
            }

            this.Close();
        }   

        /// <summary>
        /// Invoked whenever the main program is being closed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmRuleStudio_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancelling the close keeps the window open when the status check refuses.
            if (!_checkStatusAndReport(true))
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Returns false when the user declines to stop a running debug session or cancels the save
        /// prompt; answering No to the save prompt proceeds without saving.
        /// </summary>
        private bool _checkStatusAndReport(bool savingAll)
        {
            DialogResult stopDebuggingConfirm;

            if (rulesDebugger1.DebuggingInProgress)
            {
                // Any answer other than Yes keeps debugging running and stops the caller.
                stopDebuggingConfirm = MessageBox.Show("Debugging is in progress\r\nDo you wish to stop it?", 
                                        "Confirming", MessageBoxButtons.YesNoCancel);

                if (stopDebuggingConfirm != DialogResult.Yes)
                {
                    return false;
                }
                else
                {
                    rulesDebugger1.StopAndReset();
                }
            }

            // was anything changed?
            bool changed = false;
            // Only rules are scanned, for Changed or Removed, and the scan stops at the first hit;
            // folder changes alone don't bring up the prompt.
            foreach (GenericItemDatabase db in _rulesDB.Databases.Values)
            {
                foreach (RuleDetail curr in db.Items.Values)
                {
                    if (curr.Changed || curr.Removed)
                    {
                        changed = true;
                        break;
                    }
                }

                if (changed)
                {
                    break;
                }
            }

            if (changed)
            {
                DialogResult r = MessageBox.Show("One or rules/folders changed\r\nDo you wish to save changes?", "Confirming", MessageBoxButtons.YesNoCancel);

                if (r == DialogResult.Yes)
                {
                    // Yes saves every folder and rule before continuing.
                    _saveAll();
                }
                else if (r == DialogResult.Cancel)
                {
                    return false;
                }
            }

            return true;
        }

        private void btnManageRules_Click(object sender, EventArgs e)
        {
            _doMaintenance(frmMaintenance.MaintenanceActions.manageRules);
        }

        private void btnViewEventLog_Click(object sender, EventArgs e)
        {
            _doMaintenance(frmMaintenance.MaintenanceActions.viewEventLog);
        }

        private void btnPurge_Click(object sender, EventArgs e)
        {
            _doMaintenance(frmMaintenance.MaintenanceActions.purge);
        }

        private void btnConfiguration_Click(object sender, EventArgs e)
        {
            // The dialog starts from the current optimizer and duplicates symbols; on OK it writes
            // them back and updates the debugger's duplicates flag at once.
            frmConfiguration dlg = new frmConfiguration();
            dlg.ConnInfo = _connInfo;
            dlg.Optimization = Utilities.GetUserSymbol("RE_Optimizer");
            dlg.DuplicatesAllowed = Utilities.GetUserSymbol("RE_DuplicatesAllowed") == "true";
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                Utilities.SetUserSymbol("RE_Optimizer", dlg.Optimization);
                Utilities.SetUserSymbol("RE_DuplicatesAllowed", dlg.DuplicatesAllowed ? "true" : "false");
                rulesDebugger1.DuplicatesAllowed = dlg.DuplicatesAllowed;
            }
        }

        private void btnSecurity_Click(object sender, EventArgs e)
        {
            // When the dialog reports ChangesCancelled, the security profile and all databases are
            // reloaded, and the current user is found again by name with a null password.
            frmSecurity dlg = new frmSecurity();
            dlg.Rules = _rulesDB;
            dlg.ShowDialog();

            // any changes were made?            
            if (dlg.ChangesCancelled)
            {
                string currUsername = _rulesDB.CurrentUser.Name;
                // _initialized is false for the whole reload.
                _initialized = false;
                // rebuild security profile
                _rulesDB.LoadSecurityProfile(false, false, "", "", null);

                // load everything now
                _rulesDB.RefreshDatabases();
                _rulesDB.RefreshTestCases();

                _reloadAll();

                _rulesDB.CurrentUser = _rulesDB.FindUser(currUsername, null);

                _initialized = true;
            }
        }

        /// <summary>
        /// Pending edits are saved and the change check runs before the maintenance dialog opens;
        /// if the dialog performed an action, everything is cleared and reloaded from the database.
        /// </summary>
        private void _doMaintenance(frmMaintenance.MaintenanceActions action)
        {
            // save local values
            _saveRuleDesignerChanges();
            _saveRuleTestCaseChanges();

            // check status of changed rules
            if (!_checkStatusAndReport(true))
            {
                return;
            }

            frmMaintenance frm = new frmMaintenance(this, action);
            frm.Rules = _rulesDB;
            frm.ShowDialog();

            // should do a sync here
            if (frm.ActionPerformed)
            {
                _clearEverything();

                _initialized = false;

                _rulesDB.LoadSecurityProfile(false, false, "", "", null);

                // load everything now
                _rulesDB.RefreshDatabases();
                _rulesDB.RefreshTestCases();

                _reloadAll();

                _initialized = true;
            }
        }

        private void btnExpandHistory_Click(object sender, EventArgs e)
        {
            // Opening the panel loads the history at once, since _refreshHistoryLog skips loading
            // while it is collapsed.
            splitterTestCases.Panel2Collapsed = false;
            btnCollapseHistory.Visible = true;
            btnExpandHistory.Visible = false;

            _refreshHistoryLog();
        }

        private void btnCollapseHistory_Click(object sender, EventArgs e)
        {
            // The grid keeps its rows while hidden and is reloaded the next time the panel opens.
            splitterTestCases.Panel2Collapsed = true;
            btnCollapseHistory.Visible = false;
            btnExpandHistory.Visible = true;
        }

        /// <summary>
        /// Going back to Testing drops the history selection and empties the History view.
        /// </summary>
        private void tabControlTestingHistory_SelectedIndexChanged(object sender, EventArgs e)
        {
            // switching between tabs will drop any existing selection if not executed
            if ((sender as TabControl).SelectedTab == tabTesting)
            {
                gridHistoryLog.ClearSelection();
                variablesViewHistory.ClearAll();
            }
        }

        private void gridHistoryLog_CellClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// Loads the selected run's variables and notes into the History view and brings its tab
        /// forward; it needs a selected row with a run ID and a rule with a current test case.
        /// </summary>
        private void gridHistoryLog_SelectionChanged(object sender, EventArgs e)
        {
            if (this.gridHistoryLog.SelectedRows.Count == 0)
            {
                return;
            }

            if (_navigator.ItemInFocus == null)
            {
                return;
            }

            if (_navigator.ItemInFocus.TestCase == null)
            {
                return;
            }

            if (gridHistoryLog.SelectedRows[0].Cells["gridColHistoryRunID"].Value == null)
            {
                return;
            }

            // array data with <Name,Value,ObjectType> set
            string dataString = Utilities.GetStringValue(gridHistoryLog.SelectedRows[0], "gridColHistoryRunVariables");
            string notesString = Utilities.GetStringValue(gridHistoryLog.SelectedRows[0], "gridColHistoryRunNotes");

            // copy it to test case - check for NULL data
            RuleTestCase tc = new RuleTestCase(_navigator.ItemInFocus.TestCase.Rule, "TEMP_VALUE");

            if (dataString.Length > 0)
            {
                try
                {
                    tc.DeSerialize(dataString, true);
                    variablesViewHistory.RefreshView(tc, true);
                    tabControlTestingHistory.SelectedTab = tabHistory;
                }
                catch (Exception ex)
                {
                    // A bad stored string shows the error and returns before the notes are set.
                    MessageBox.Show(String.Format("ERROR: occurred when loading history variables for test case [{0}:{1}]\r\n{2}", _navigator.ItemInFocus.ItemName,
                                    _navigator.ItemInFocus.TestCase.Name, ex.Message));
                    return;
                }
            }

            // The notes are shown even when the run stored no variables.
            variablesViewHistory.Notes = notesString;
        }

        private void lblCompanySite_Click(object sender, EventArgs e)
        {
            // rundll32 calls url.dll's FileProtocolHandler with the address in fileNames[2],
            // handing it to the shell's default handler; waitForExit false returns without waiting
            // for it.
            string processName = "rundll32";
            string arguments = "";
            
            bool waitForExit = false;
            string[] fileNames = new string[3];
            fileNames[0] = "url.dll";
            fileNames[1] = "FileProtocolHandler";
            fileNames[2] = String.Format("{0}", "https://www.obtatro.com");

            Utilities.RunProcess(processName, arguments, waitForExit, fileNames);
        }

        private void btnRegistration_Click(object sender, EventArgs e)
        {
            // The same check as at startup but with true as the third argument; a registered
            // result changes the menu caption.
            _license = LicenseChecker.CheckRegistration(_moduleName, Utilities.PurchaseType.Demo, true);
            if (_license.Registered)
            {
                this.btnRegistration.Text = "Update Registration";
            }
        }        
    }
}
