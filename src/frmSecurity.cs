/*
 * Manages the security profiles in the database behind Rules. One grid lists the users, roles or
 * rights of the selected tab, and a toolbar acts on the selected row. Load builds a second
 * database object on the same connection so the item dialog can offer every rule set, then fills
 * the grid. Add, Edit, View and Remove go through _manage: _createDialog sets up the dialog,
 * _saveChange writes the result, and _report reloads the profiles and refills the grid. Restore
 * and Reset Password call the database directly and also end in _report. Every grid fill and every
 * selection change runs _enableButtons, which checks the current user's rights again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GenericUtilities;
using FileUtilities;

namespace RulesStudio
{
    /// <summary>
    /// Lists the users, the roles and the rights, one tab each. Add, Edit, View and Remove open
    /// frmManageItemWithRights and write the change on OK; a removed user can be restored and a
    /// user's password reset. Each button needs its right. Rules must be set before the form
    /// loads. ChangesCancelled is true once a change was written: the caller then reloads.
    /// </summary>
    public class frmSecurity : Form
    {
        /// <summary>
        /// The right each action needs, by tab (users, roles, rights) and action (add, edit,
        /// remove). Roles and rights have no right of their own for editing: creating covers it.
        /// </summary>
        private static readonly string[,] _rightsNeeded =
        {
            { "create_user_profiles", "modify_user_profiles", "remove_user_profiles" },
            { "create_roles", "create_roles", "remove_roles" },
            { "create_rights", "create_rights", "remove_rights" },
        };

        /// <summary>
        /// Every list, rights check and write goes through this object. Load reads its connection,
        /// so it must be set before the form is shown.
        /// </summary>
        private RulesDB _rules;
        /// <summary>
        /// Only its Databases list is read, and it is passed to the item dialog. It shares the
        /// connection of _rules.
        /// </summary>
        private RulesDB _allRuleSets;
        /// <summary>
        /// Set by _report after a successful write and never cleared here. A single change during
        /// the session is enough for the caller to see true.
        /// </summary>
        private bool _changesCancelled;

        private System.ComponentModel.IContainer components = null;
        private ToolStrip toolStrip1;
        private ToolStripButton btnAdd;
        private ToolStripButton btnEdit;
        private ToolStripButton btnView;
        private ToolStripButton btnRemove;
        private ToolStripButton btnRestore;
        private ToolStripButton btnResetPassword;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton btnClose;
        private TabControl tabControl1;
        private TabPage tabUsers;
        private TabPage tabRoles;
        private TabPage tabRights;
        private DataGridView gridItems;
        private DataGridViewTextBoxColumn colName;
        private DataGridViewTextBoxColumn colDescription;
        private DataGridViewTextBoxColumn colStatus;

        public frmSecurity()
        {
            InitializeComponent();
        }

        public RulesDB Rules
        {
            get { return _rules; }
            set { _rules = value; }
        }

        /// <summary>
        /// True when a change was written (the caller's name for "reload everything").
        /// </summary>
        public bool ChangesCancelled
        {
            get { return _changesCancelled; }
            set { _changesCancelled = value; }
        }

        private void frmSecurity_Load(object sender, EventArgs e)
        {
            Utilities.SetGridColors(gridItems, Utilities.GetUserSymbol("RS_GridSelectionColor"));

            // A user can be given any rule set, not only those of the current user.
            _allRuleSets = new RulesDB(true);
            // Shares the connection, so both objects read the same database.
            _allRuleSets.DbConnection = _rules.DbConnection;
            _allRuleSets.RefreshDatabases(true, true);

            // SelectedIndex starts at 0, so the first fill lists the Users tab.
            _fillGrid();
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The one grid moves to the selected tab and lists its profiles.
            tabControl1.SelectedTab.Controls.Add(gridItems);
            // _fillGrid also sets the buttons again, because the new tab reads its rights from a
            // different row of _rightsNeeded.
            _fillGrid();
        }

        private void gridItems_SelectionChanged(object sender, EventArgs e)
        {
            _enableButtons();
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            _manage(frmManageItemWithRights.ManageItemAction.add);
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            _manage(frmManageItemWithRights.ManageItemAction.edit);
        }

        private void btnView_Click(object sender, EventArgs e)
        {
            _manage(frmManageItemWithRights.ManageItemAction.view);
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            _manage(frmManageItemWithRights.ManageItemAction.remove);
        }

        private void btnRestore_Click(object sender, EventArgs e)
        {
            // Restore is enabled only when the selected row is a removed user, so the cast holds.
            // _report then reloads the lists, so the row shows its new status.
            _report(_rules.RestoreUser((UserProfile)_selectedItem()));
        }

        private void btnResetPassword_Click(object sender, EventArgs e)
        {
            // Reset Password is enabled only on a user row that is not removed, so this cast
            // holds.
            UserProfile user = (UserProfile)_selectedItem();
            if (MessageBox.Show(String.Format("Reset the password of user [{0}]?", user.Name), "Confirm", MessageBoxButtons.YesNo) != DialogResult.Yes)
            {
                return;
            }

            // The password is made before the write so it can be shown after a success. If the
            // write fails, it is dropped without being shown.
            string password = _temporaryPassword();
            if (_report(_rules.ResetPassword(user, password)))
            {
                _tellPassword(user.Name, password);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Opens the item dialog for the action and writes the change on OK. A new user gets a
        /// temporary password, shown here.
        /// </summary>
        private void _manage(frmManageItemWithRights.ManageItemAction action)
        {
            frmManageItemWithRights dlg = _createDialog(action);
            // Cancel, or closing the dialog, leaves the database untouched.
            if (dlg.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // A password is made on every OK, but only a user profile uses it in _saveChange. It
            // is shown only after a user is added.
            string password = _temporaryPassword();
            // _report runs first, so the grid is reloaded before the password box appears. A
            // failed write never shows the password.
            if (_report(_saveChange(dlg, password)) && action == frmManageItemWithRights.ManageItemAction.add
                && dlg.ItemType == frmManageItemWithRights.ManageItemType.user)
            {
                _tellPassword(dlg.ItemName, password);
            }
        }

        /// <summary>
        /// The item dialog set up as its Load expects, on the selected profile or, for add, on a
        /// new one of the tab's type (Item gives the dialog its type).
        /// </summary>
        private frmManageItemWithRights _createDialog(frmManageItemWithRights.ManageItemAction action)
        {
            frmManageItemWithRights dlg = new frmManageItemWithRights();
            // The tabs are in the order of ManageItemType: user (1), role, right.
            dlg.Item = action == frmManageItemWithRights.ManageItemAction.add
                ? _newProfile((frmManageItemWithRights.ManageItemType)(tabControl1.SelectedIndex + 1), String.Empty, String.Empty)
                : _selectedItem();
            dlg.Action = action;
            // Roles and rights come from _rules, the same lists _saveChange looks names up in, so
            // the names the dialog returns can be resolved.
            dlg.Roles = _rules.Roles;
            dlg.Rights = _rules.Rights;
            // _allRuleSets is used here instead of _rules, so every rule set on the connection can
            // be assigned.
            dlg.Databases = _allRuleSets.Databases;
            // Uses the same text as the grid's Status column, for example Removed for a removed
            // user.
            dlg.ItemStatus = _statusOf(dlg.Item);
            return dlg;
        }

        /// <summary>
        /// Writes what the dialog returned after OK. A new user gets password, to be changed at
        /// the first log-in.
        /// </summary>
        private bool _saveChange(frmManageItemWithRights dlg, string password)
        {
            // Remove deletes the profile the dialog was opened on, and no new profile is built.
            if (dlg.Action == frmManageItemWithRights.ManageItemAction.remove)
            {
                return _rules.RemoveProfile(dlg.Item);
            }

            // The profile is rebuilt from the dialog's fields instead of being changed in place on
            // dlg.Item.
            GenericProfile item = _newProfile(dlg.ItemType, dlg.ItemName, dlg.ItemDescription);
            UserProfile user = item as UserProfile;
            if (user != null)
            {
                user.CanChangePassword = dlg.CanChangePassword;
                user.WindowsAccount = dlg.WindowsAccount;
                // The profile stores the result of RulesDB.HashPassword, not the plain text that
                // _manage shows.
                user.Password = RulesDB.HashPassword(password);
                user.NeedToChangePassword = true;
            }

            // RoleNames is a comma-separated list and empty entries are dropped. For example,
            // "a,,b" yields a and b, and each is looked up by name in _rules.Roles.
            foreach (string name in dlg.RoleNames.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                item.Roles[name] = _rules.Roles[name];
            }

            // Right names follow the same comma rule and are resolved against _rules.Rights.
            foreach (string name in dlg.RightNames.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                item.Rights[name] = _rules.Rights[name];
            }

            foreach (GenericItemDatabase gid in dlg.RuleSets.Values)
            {
                // Each rule set is recorded under its root item's ID, with the root item's name as
                // the value.
                item.RuleSets[gid.RootItem.ItemID] = gid.RootItem.ItemName;
            }

            // The second argument is true only for add. Edit passes false for the rebuilt profile.
            return _rules.SaveProfile(item, dlg.Action == frmManageItemWithRights.ManageItemAction.add);
        }

        private GenericProfile _newProfile(frmManageItemWithRights.ManageItemType itemType, string name, string description)
        {
            switch (itemType)
            {
                case frmManageItemWithRights.ManageItemType.user:
                    return new UserProfile(name, description);
                case frmManageItemWithRights.ManageItemType.role:
                    return new RoleProfile(name, description);
                default:
                    // Any type other than user or role yields a RightProfile.
                    return new RightProfile(name, description);
            }
        }

        /// <summary>
        /// After a write: a change is kept for the caller and the lists are reloaded; a failure
        /// is explained. Returns whether the write succeeded.
        /// </summary>
        private bool _report(bool written)
        {
            if (!written)
            {
                // Only the first message in _rules.Errors is shown.
                MessageBox.Show(_rules.Errors[0], "Security");
                return false;
            }

            _changesCancelled = true;
            // Reloads the profiles so the grid and the rights checks see the write. The grid is
            // refilled only after this reload.
            _rules.LoadSecurityProfile(false, false, String.Empty, String.Empty, null);
            _fillGrid();
            return true;
        }

        private string _temporaryPassword()
        {
            // Format "N" gives 32 hex digits without hyphens. The first 8 are kept, so the
            // password is 8 characters drawn from 0-9 and a-f.
            return Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        private void _tellPassword(string userName, string password)
        {
            MessageBox.Show(String.Format("The temporary password of user [{0}] is: {1}\r\nThe user must change it at the next log-in.", userName, password), "Security");
        }

        /// <summary>
        /// Lists the profiles of the selected tab, each row holding its profile in Tag.
        /// </summary>
        private void _fillGrid()
        {
            // Rights is the default, so any tab other than Users or Roles lists rights.
            IEnumerable<GenericProfile> items = _rules.Rights.Values;
            if (tabControl1.SelectedTab == tabUsers)
            {
                items = _rules.Users.Values;
            }
            else if (tabControl1.SelectedTab == tabRoles)
            {
                items = _rules.Roles.Values;
            }

            // The old rows are cleared first, so switching tabs never mixes profiles of two types.
            gridItems.Rows.Clear();
            foreach (GenericProfile item in items)
            {
                int ndx = gridItems.Rows.Add(item.Name, item.Description, _statusOf(item));
                // The profile is kept in Tag so _selectedItem can return it without a lookup by
                // name.
                gridItems.Rows[ndx].Tag = item;
            }

            // Runs last, so the buttons match the row that is current after the refill, including
            // when the grid ends up empty.
            _enableButtons();
        }

        private string _statusOf(GenericProfile item)
        {
            UserProfile user = item as UserProfile;
            // A removed user shows Removed even if it is Core. Other profiles show Core or an
            // empty string.
            if (user != null && user.Removed)
            {
                return "Removed";
            }

            return item.Core ? "Core" : String.Empty;
        }

        private GenericProfile _selectedItem()
        {
            // Returns null when the grid has no current row, for example on an empty tab. The
            // buttons that need a profile then stay off.
            return gridItems.CurrentRow == null ? null : (GenericProfile)gridItems.CurrentRow.Tag;
        }

        /// <summary>
        /// Each button is on when the current user holds its right and it fits the selected
        /// profile. Core profiles come with the product and are never removed, nor is the current
        /// user.
        /// </summary>
        private void _enableButtons()
        {
            // The tab index picks the row of _rightsNeeded. On Roles (index 1), Edit checks
            // _rightsNeeded[1, 1], which is create_roles.
            int tab = tabControl1.SelectedIndex;
            GenericProfile item = _selectedItem();
            UserProfile user = item as UserProfile;
            // On the Roles and Rights tabs user is null, so removed is false and Restore and Reset
            // Password stay off.
            bool removed = user != null && user.Removed;
            btnAdd.Enabled = _may(_rightsNeeded[tab, 0]);
            btnEdit.Enabled = item != null && !removed && _may(_rightsNeeded[tab, 1]);
            // View needs no right, only a selected profile.
            btnView.Enabled = item != null;
            // The current user is matched by Name, so the signed-in user cannot remove their own
            // profile.
            btnRemove.Enabled = item != null && !removed && !item.Core && item.Name != _rules.CurrentUser.Name && _may(_rightsNeeded[tab, 2]);
            // Restore is the counterpart of Remove and applies only to users: it is on only for a
            // removed user.
            btnRestore.Enabled = removed && _may("restore_user_profiles");
            btnResetPassword.Enabled = user != null && !removed && _may("reset_user_password");
        }

        private bool _may(string right)
        {
            return _rules.CurrentUser.HasAccessRight(right, false);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnAdd = new System.Windows.Forms.ToolStripButton();
            this.btnEdit = new System.Windows.Forms.ToolStripButton();
            this.btnView = new System.Windows.Forms.ToolStripButton();
            this.btnRemove = new System.Windows.Forms.ToolStripButton();
            this.btnRestore = new System.Windows.Forms.ToolStripButton();
            this.btnResetPassword = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnClose = new System.Windows.Forms.ToolStripButton();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabUsers = new System.Windows.Forms.TabPage();
            this.gridItems = new System.Windows.Forms.DataGridView();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabRoles = new System.Windows.Forms.TabPage();
            this.tabRights = new System.Windows.Forms.TabPage();
            this.toolStrip1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabUsers.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridItems)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAdd,
            this.btnEdit,
            this.btnView,
            this.btnRemove,
            this.btnRestore,
            this.btnResetPassword,
            this.toolStripSeparator1,
            this.btnClose});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(544, 25);
            this.toolStrip1.TabIndex = 0;
            // 
            // btnAdd
            // 
            this.btnAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Text = "Add";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Text = "Edit";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnView
            // 
            this.btnView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnView.Name = "btnView";
            this.btnView.Text = "View";
            this.btnView.Click += new System.EventHandler(this.btnView_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Text = "Remove";
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnRestore
            // 
            this.btnRestore.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnRestore.Name = "btnRestore";
            this.btnRestore.Text = "Restore";
            this.btnRestore.Click += new System.EventHandler(this.btnRestore_Click);
            // 
            // btnResetPassword
            // 
            this.btnResetPassword.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnResetPassword.Name = "btnResetPassword";
            this.btnResetPassword.Text = "Reset Password";
            this.btnResetPassword.Click += new System.EventHandler(this.btnResetPassword_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // btnClose
            // 
            this.btnClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnClose.Name = "btnClose";
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabUsers);
            this.tabControl1.Controls.Add(this.tabRoles);
            this.tabControl1.Controls.Add(this.tabRights);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 25);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(544, 376);
            this.tabControl1.TabIndex = 1;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabUsers
            // 
            this.tabUsers.Controls.Add(this.gridItems);
            this.tabUsers.Name = "tabUsers";
            this.tabUsers.Padding = new System.Windows.Forms.Padding(3);
            this.tabUsers.Text = "Users";
            this.tabUsers.UseVisualStyleBackColor = true;
            // 
            // gridItems
            // 
            this.gridItems.AllowUserToAddRows = false;
            this.gridItems.AllowUserToDeleteRows = false;
            this.gridItems.AllowUserToResizeRows = false;
            this.gridItems.BackgroundColor = System.Drawing.SystemColors.Window;
            this.gridItems.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridItems.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colName,
            this.colDescription,
            this.colStatus});
            this.gridItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridItems.GridColor = System.Drawing.Color.WhiteSmoke;
            this.gridItems.MultiSelect = false;
            this.gridItems.Name = "gridItems";
            this.gridItems.ReadOnly = true;
            this.gridItems.RowHeadersVisible = false;
            this.gridItems.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridItems.TabIndex = 0;
            this.gridItems.SelectionChanged += new System.EventHandler(this.gridItems_SelectionChanged);
            // 
            // colName
            // 
            this.colName.HeaderText = "Name";
            this.colName.Name = "colName";
            this.colName.ReadOnly = true;
            this.colName.Width = 150;
            // 
            // colDescription
            // 
            this.colDescription.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colDescription.HeaderText = "Description";
            this.colDescription.Name = "colDescription";
            this.colDescription.ReadOnly = true;
            // 
            // colStatus
            // 
            this.colStatus.HeaderText = "Status";
            this.colStatus.Name = "colStatus";
            this.colStatus.ReadOnly = true;
            this.colStatus.Width = 80;
            // 
            // tabRoles
            // 
            this.tabRoles.Name = "tabRoles";
            this.tabRoles.Padding = new System.Windows.Forms.Padding(3);
            this.tabRoles.Text = "Roles";
            this.tabRoles.UseVisualStyleBackColor = true;
            // 
            // tabRights
            // 
            this.tabRights.Name = "tabRights";
            this.tabRights.Padding = new System.Windows.Forms.Padding(3);
            this.tabRights.Text = "Rights";
            this.tabRights.UseVisualStyleBackColor = true;
            // 
            // frmSecurity
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(544, 401);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.toolStrip1);
            this.MinimizeBox = false;
            this.Name = "frmSecurity";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Security";
            this.Load += new System.EventHandler(this.frmSecurity_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabUsers.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridItems)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
