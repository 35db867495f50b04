/*
 * Runs one of three maintenance tasks chosen by the action given to the constructor: editing rule
 * sets in a property tree, purging items selected in a tree, or listing event log entries between
 * two dates. On load it builds a second RulesDB from the connection and rule-set details of the
 * one set through Rules, connects it, and removes the other tab pages, so Rules must be set before
 * the form is shown. Tree callbacks enable Save, and Save then saves or purges through that second
 * RulesDB and lists errors or messages in a dialog. The caller reads DialogResult and
 * ActionPerformed after the form closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using FileUtilities;
using GenericUtilities;
using CommonControls;

namespace RulesStudio
{
    public partial class frmMaintenance : Form
    {
        /// <summary>
        /// invalid has no case in frmMaintenance_Load, so with it all three tab pages stay and the
        /// toolbar keeps its designer settings.
        /// </summary>
        public enum MaintenanceActions { invalid, manageRules, purge, viewEventLog };
        private frmRuleStudio _parent;
        private PropertyHelper _properties = new PropertyHelper();
        /// <summary>
        /// Set by a Save that was not declined and by a successful new rule set; exposed through
        /// ActionPerformed.
        /// </summary>
        private bool _actionPerformed;
        /// <summary>
        /// Set once a property changes in customTreeEx1 and never cleared; while set, purge
        /// selection changes no longer switch Save on or off.
        /// </summary>
        private bool _propertiesChanged;
        /// <summary>
        /// Supplied by the caller through Rules; frmMaintenance_Load copies its connection, rule
        /// set, connection info and user from here.
        /// </summary>
        private RulesDB _rulesDB;
        /// <summary>
        /// Created in frmMaintenance_Load; every save, purge, rule-set load and new rule set in
        /// this form goes through it.
        /// </summary>
        private RulesDB _localRulesDB;
        private MaintenanceActions _action;
        /// <summary>
        /// Replaced wholesale by the list customTreeEx2 passes with each "selection" callback; this
        /// list is what Purge receives.
        /// </summary>
        private List<GenericItem> _selectedItems = new List<GenericItem>();

        /// <summary>
        /// customTreeEx1 reports property edits and customTreeEx2 reports selection changes; each
        /// goes to its own handler below.
        /// </summary>
        public frmMaintenance(frmRuleStudio parent, MaintenanceActions action)
        {
            InitializeComponent();

            _parent = parent;
            _action = action;

            customTreeEx1.ReadOnly = false;
            customTreeEx1.ValueChangeEvent = new EventNotification(_valueChangeEventHandler);
            customTreeEx2.ItemSelectionChangedEvent = new EventNotification(_itemSelectionChangedEventHandler);
        }

        public bool ActionPerformed
        {
            get { return _actionPerformed; }
            set { _actionPerformed = value; }
        }

        public RulesDB Rules
        {
            set { _rulesDB = value; }
            get { return _rulesDB; }
        }

        /// <summary>
        /// In purge mode a No answer returns at once; Yes purges the current selection and shows
        /// Errors on failure or Messages titled "Tasks Performed" on success. Other modes call
        /// SaveChanges and show Errors only when it fails.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            if (_action == MaintenanceActions.purge)
            {
                if (MessageBox.Show("Selected items will be permanently removed.\r\n" +
                                    "Press Yes to perform purge", "Confirm", 
                                    MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    if (!_localRulesDB.Purge(_selectedItems))
                    {
                        frmViewItems dlg = new frmViewItems(null);
                        dlg.Items = _localRulesDB.Errors;
                        dlg.ShowDialog();
                    }
                    else
                    {
                        frmViewItems dlg = new frmViewItems(null);
                        dlg.Items = _localRulesDB.Messages;
                        dlg.Title = "Tasks Performed";
                        dlg.ShowDialog();
                    }
                }
                else
                {
                    return;
                }
            }
            else if (!_localRulesDB.SaveChanges()) 
            {
                frmViewItems dlg = new frmViewItems(null);
                dlg.Items = _localRulesDB.Errors;
                dlg.ShowDialog();
            }

            // The caller reads ActionPerformed after the dialog closes to learn that something was
            // attempted. A purge answered No returns above and leaves the dialog open.
            _actionPerformed = true;

            // OK is returned even when Purge or SaveChanges reported failure.
            DialogResult = DialogResult.OK;

            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;

            Close();
        }

        /// <summary>
        /// Only reachable after btnNewRuleSet_Click has saved a rule set, because it then hides
        /// Cancel and shows this button.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;

            Close();
        }

        private void frmMaintenance_Load(object sender, EventArgs e)
        {
            GenericUtilities.Utilities.SetGridColors(gridEventLog, GenericUtilities.Utilities.GetUserSymbol("RS_GridSelectionColor"));

            // The copied fields must be in place before ConnectToDatabase runs; if Rules was never
            // set, reading _rulesDB here throws.
            _localRulesDB = new RulesDB(true);
            _localRulesDB.DbConnection = _rulesDB.DbConnection;
            _localRulesDB.RuleSetID = _rulesDB.RuleSetID;
            _localRulesDB.RuleSetName = _rulesDB.RuleSetName;
            _localRulesDB.ConnInfo = _rulesDB.ConnInfo;
            _localRulesDB.ConnectToDatabase(true, true, false, _rulesDB.CurrentUser);
            
            if (!_localRulesDB.CurrentUser.HasAccessRight("create_rulesets", false))
            {
                btnNewRuleSet.Enabled = false;
            }
           
            // Stays hidden until btnNewRuleSet_Click succeeds.
            btnOK.Visible = false;

            switch (_action)
            {
                case MaintenanceActions.manageRules:
                    tabControl1.TabPages.Remove(tabEventLog);
                    tabControl1.TabPages.Remove(tabPurge);

                    _localRulesDB.RefreshDatabases(false, true);   // Load Rule Sets
                    customTreeEx1.LoadItems(_localRulesDB.Databases);
                    // Save waits for the "property_changed" callback from customTreeEx1.
                    btnSave.Enabled = false;
                    btnNewRuleSet.Visible = true;
                    break;

                case MaintenanceActions.purge:
                    tabControl1.TabPages.Remove(tabManageRules);
                    tabControl1.TabPages.Remove(tabEventLog);

                    _localRulesDB.RefreshDatabases(false, true);   // Load Rule Sets
                    // The purge tree is read-only but selectable; Save is relabelled Purge and
                    // enabled by _itemSelectionChangedEventHandler once the selection is
                    // non-empty.
                    customTreeEx2.ReadOnly = true;
                    customTreeEx2.AllowSelection = true;
                    customTreeEx2.LoadItems(_localRulesDB.Databases);
                    btnNewRuleSet.Visible = false;
                    btnSave.Enabled = false;
                    btnSave.Text = "Purge";
                    break;

                case MaintenanceActions.viewEventLog:
                    tabControl1.TabPages.Remove(tabPurge);
                    tabControl1.TabPages.Remove(tabManageRules);
                    // With the whole toolbar hidden, the window's close box is the only way out of
                    // the event log view.
                    toolStrip1.Visible = false;
                    btnSave.Visible = false;
                    btnNewRuleSet.Visible = false;

                    break;
            }

            // Mono leaves hidden a page that moved into the removed selected page's place, so the
            // page left is selected anew.
            tabControl1.SelectedIndex = -1;
            tabControl1.SelectedIndex = 0;
        }

        /// <summary>
        /// Opens the calendar at the button's screen position, seeded with the parsed text or with
        /// now when the box is empty. The picked value is written in the invariant "MM/dd/yyyy
        /// HH:mm:ss" form, which the invariant Parse here reads back.
        /// </summary>
        private void btnViewFromDate_Click(object sender, EventArgs e)
        {
            Point pos = btnViewFromDate.PointToScreen(new Point(0, 0));

            frmCalendar dlg = new frmCalendar();
            dlg.Position = pos;
            dlg.InludeTime = true;
            if (txtViewFromDate.Text.Length == 0)
            {
                dlg.Date = DateTime.Now;
            }
            else
            {
                dlg.Date = DateTime.Parse(txtViewFromDate.Text, CultureInfo.InvariantCulture);
            }

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                txtViewFromDate.Text = dlg.Date.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
            }
            dlg.Dispose();

        }

        /// <summary>
        /// Works like btnViewFromDate_Click, but a picked date earlier than the From date is
        /// refused with a message and the To box keeps its old text.
        /// </summary>
        private void btnViewToDate_Click(object sender, EventArgs e)
        {
            Point pos = btnViewToDate.PointToScreen(new Point(0, 0));

            frmCalendar dlg = new frmCalendar();
            dlg.Position = pos;
            dlg.InludeTime = true;
            if (txtViewToDate.Text.Length == 0)
            {
                dlg.Date = DateTime.Now;
            }
            else
            {
                dlg.Date = DateTime.Parse(txtViewToDate.Text, CultureInfo.InvariantCulture);
            }

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // The comparison is strict, so a To date equal to the From date is accepted; the
                // range is checked only here, when To is picked.
                if (txtViewFromDate.Text.Length != 0 &&
                    (dlg.Date < DateTime.Parse(txtViewFromDate.Text, CultureInfo.InvariantCulture)))
                {
                    MessageBox.Show("Date range is invalid");
                    dlg.Dispose();
                    return;
                }
                txtViewToDate.Text = dlg.Date.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
            }
            dlg.Dispose();

        }

        /// <summary>
        /// Queries the parent's RulesDB, not _localRulesDB, passing both boxes' text as typed, so
        /// either may be empty.
        /// </summary>
        private void btnViewGO_Click(object sender, EventArgs e)
        {
            DataTable table = _parent.RulesDB.GetEventLog(txtViewFromDate.Text, txtViewToDate.Text);
            // Only a null table with the error flag set is reported; any other result goes on to
            // the grid.
            if (table == null && _parent.RulesDB.DB.IsError)
            {
                MessageBox.Show(String.Format("Failed to access event log\r\nERROR: {0}", _parent.RulesDB.DB.LastError));
                return;
            }

            // Each argument maps a grid column name to a column of the returned table: Created,
            // EventType and EventText.
            GenericUtilities.Utilities.PopulateGrid(gridEventLog, table, "gridColCreated=Created:expanded",
                                                        "gridColEventType=EventType",
                                                        "gridColEventDetails=EventText");
            // Clears the row highlight that filling the grid leaves.
            gridEventLog.ClearSelection();

        }

        /// <summary>
        /// Acts only on "property_changed", which enables Save for the whole life of the form;
        /// every command gets true back.
        /// </summary>
        private object _valueChangeEventHandler(object cmd, object data)
        {
            switch ((String)cmd)
            {
                case "property_changed":
                    _propertiesChanged = true;
                    btnSave.Enabled = true;
                    break;
            }

            return (true);
        }

        /// <summary>
        /// data is taken as the full current selection, so an empty list disables Save unless a
        /// property edit already enabled it.
        /// </summary>
        private object _itemSelectionChangedEventHandler(object cmd, object data)
        {
            switch ((String)cmd)
            {
                case "selection":
                    _selectedItems = (List<GenericItem>)data;

                    if (!_propertiesChanged)
                        btnSave.Enabled = (_selectedItems.Count == 0 ? false : true);
                    break;
            }

            return (true);
        }

        /// <summary>
        /// The new-rule-set dialog receives _localRulesDB; on OK the set is saved with the name,
        /// description and protection flag entered there.
        /// </summary>
        private void btnNewRuleSet_Click(object sender, EventArgs e)
        {
            frmNewRuleSet dlg = new frmNewRuleSet();
            dlg.Rules = _localRulesDB;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                if (!_localRulesDB.SaveRuleSet(dlg.RuleSetName, dlg.Description, dlg.IsProtected))
                {
                    frmViewItems err = new frmViewItems(null);
                    err.Items = _localRulesDB.Errors;
                    err.ShowDialog();
                }
                else
                {
                    // The security profile is reloaded before the rule sets are re-read and
                    // customTreeEx1 is refilled with them.
                    _localRulesDB.LoadSecurityProfile(false, false, "", "", null);
                    _localRulesDB.RefreshDatabases(false, true);
                    customTreeEx1.LoadItems(_localRulesDB.Databases);

                    btnSave.Enabled = false;
                    // Swapping Cancel for OK makes the form close with OK, and _actionPerformed
                    // tells the caller a rule set was added.
                    btnCancel.Visible = false;
                    btnOK.Visible = true;
                    _actionPerformed = true;
                }
            }
        }

        /// <summary>
        /// Returns true for any command and data.
        /// </summary>
        private object _autoLogin(object cmd, object data)
        {
            return (true);
        }
    }
}
