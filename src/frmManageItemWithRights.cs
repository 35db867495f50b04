/*
 * A modal dialog for adding, removing, editing or viewing a user, role or right, and for assigning
 * roles, rights and rulesets to it. Before showing the dialog, the caller sets Action, either Item
 * or ItemType, and the Roles, Rights and Databases catalogs. Load removes tabs according to the
 * item type, then fills the grids and fields according to the action. Clicking a grid's checkbox
 * column toggles that row and enables Save. Save validates the name, then copies the name,
 * description, comma-joined role and right names, checked rulesets and the two flags into fields
 * that the caller reads back after an OK result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Text;

using FileUtilities;
using DbServices;
using GenericUtilities;

namespace RulesStudio
{
	public class frmManageItemWithRights : Form
	{
		/// <summary>
		/// Chooses which tabs and grids Load keeps; it is derived by the Item setter, or set
		/// directly when there is no item yet, as in add.
		/// </summary>
		public enum ManageItemType
		{
			invalid = 0,
			user	= 1,
			role	= 2,
			right	= 3,
		}

		/// <summary>
		/// Chooses the dialog title, which controls are editable and whether the grids are built
		/// enabled.
		/// </summary>
		public enum ManageItemAction
		{
			invalid = 0,
			add		= 1,
			remove	= 2,
			edit	= 3,
			view	= 4
		}

		private ManageItemAction _action;
		private ManageItemType _itemType;
		/// <summary>
		/// Catalogs shown as grid rows; only their Values are iterated, so the keys play no part in
		/// this form.
		/// </summary>
		private Dictionary<string,RoleProfile> _roles;
		private Dictionary<string, RightProfile> _rights;
		private Dictionary<string, GenericItemDatabase> _databases;
		/// <summary>
		/// After Save, _roleNames and _rightNames hold the checked names joined by commas, for
		/// example "A,C" when rows A and C are checked, or an empty string when none are.
		/// </summary>
		private string _itemName = string.Empty, _roleNames = string.Empty, _rightNames = string.Empty;
		private string _itemStatus = string.Empty, _itemDescription = string.Empty;
		/// <summary>
		/// Gates the description and checkbox change handlers; false until the end of Load.
		/// </summary>
		private bool _initialized;
		private GenericProfile _item;
		/// <summary>
		/// For a user these are loaded from the UserProfile in Load and overwritten from the
		/// checkboxes on Save.
		/// </summary>
		private bool _canChangePassword, _windowsAccount;
		/// <summary>
		/// Output collection built on Save; the RuleSets property exposes this same instance.
		/// </summary>
		private Dictionary<string,GenericItemDatabase> _rulesets = new Dictionary<string, GenericItemDatabase>();

		#region Windows Form Designer generated code
		private Label lblName;
		private TextBox txtItemName;
		private DataGridView gridRoles;
		private Label lblUserStatus;
		private Panel panel2;
		private TabControl tabControl1;
		private TabPage tabAssignRoles;
		private TabPage tabAssignRights;
		private ToolStrip toolStrip1;
		private ToolStripButton btnSave;
		private ToolStripButton btnCancel;
		private Panel panel1;
		private DataGridView gridRights;
		private DataGridViewCheckBoxColumn gridRolesColAssigned;
		private DataGridViewTextBoxColumn gridRolesColRoleName;
		private DataGridViewCheckBoxColumn gridRightsColAssigned;
		private DataGridViewTextBoxColumn gridRightsColRightName;
		private TabPage tabProperties;
		private TextBox txtItemDescription;
		private System.Windows.Forms.Panel panelProperties;
		private System.Windows.Forms.CheckBox chkCanChangePassword;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TabPage tabAssignRuleSets;
		private System.Windows.Forms.DataGridView gridRulesets;
		private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
		private System.Windows.Forms.CheckBox chkWindowsAccount;
		private System.ComponentModel.IContainer components = null;
		#endregion

		public frmManageItemWithRights()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Runs after InitializeComponent, so the designer size becomes the floor for resizing.
			MinimumSize = new Size(Width, Height);
		}

		public ManageItemType ItemType
		{
			get { return _itemType; }
			set { _itemType = value; }
		}
		public string ItemName
		{
			get { return _itemName; }
			set { _itemName = value; }
		}
		public string ItemDescription
		{
			get { return _itemDescription; }
			set { _itemDescription = value; }
		}
		public string RoleNames
		{
			get { return _roleNames; }
			set { _roleNames = value; }
		}
		public string RightNames
		{
			get { return _rightNames; }
			set { _rightNames = value; }
		}
		/// <summary>
		/// Read-only; it is cleared and refilled on each Save, so read it after the dialog closes.
		/// </summary>
		public Dictionary<string, GenericItemDatabase> RuleSets
		{
			get { return _rulesets; }
		}
		public string ItemStatus
		{
			get { return _itemStatus; }
			set { _itemStatus = value; }
		}
		public bool Initialized
		{
			get { return _initialized; }
			set { _initialized = value; }
		}
		public bool CanChangePassword
		{
			get { return _canChangePassword; }
			set { _canChangePassword = value; }
		}
		public bool WindowsAccount
		{
			get { return _windowsAccount; }
			set { _windowsAccount = value; }
		}
		/// <summary>
		/// The value must be non-null because GetType is called on it; the exact runtime type is
		/// compared, so a subclass of these profiles leaves _itemType unchanged.
		/// </summary>
		public GenericProfile Item
		{
			get { return _item; }
			set
			{ 
				_item = value;
				if ( _item.GetType() == typeof(UserProfile) )
				{
					_itemType = ManageItemType.user;
				}
				else if (_item.GetType() == typeof(RoleProfile))
				{
					_itemType = ManageItemType.role;
				}
				else if (_item.GetType() == typeof(RightProfile))
				{
					_itemType = ManageItemType.right;
				}
			}
		}
		public ManageItemAction Action
		{
			get { return _action; }
			set { _action = value; }
		}
		public Dictionary<string,RoleProfile> Roles
		{
			get { return _roles; }
			set { _roles = value; }
		}
		public Dictionary<string, RightProfile> Rights
		{
			get { return _rights; }
			set { _rights = value; }
		}
		public Dictionary<string, GenericItemDatabase> Databases
		{
			get { return _databases; }
			set { _databases = value; }
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			// Trimming means a name of only spaces counts as missing.
			if ( txtItemName.Text.Trim().Length == 0 )
			{
				// Item may be unset when adding, and then _itemType names the kind, as in Load.
				MessageBox.Show(string.Format("{0} name is missing", _item != null ? _item.ItemTypeName : _itemType.ToString()) );
				return;
			}
			// A rejected name keeps the dialog open, and no output field is changed.
			if ( ! Utilities.IsProperSymbolName(txtItemName.Text, false) )
			{
				MessageBox.Show("Username can include only alphanumeric and underscore ('_') characters" );
				return;
			} 
			switch (_action)
			{
				case ManageItemAction.add:
					break;
				case ManageItemAction.remove:
					break;
				case ManageItemAction.edit:
					break;
				case ManageItemAction.view:
					break;
			}
			// Copies the control values into the fields behind the public properties; a cancelled
			// dialog never reaches this point.
			_itemName = txtItemName.Text;
			_itemDescription = txtItemDescription.Text;
			_roleNames = _collectNames(gridRoles);
			_rightNames = _collectNames(gridRights);
			_collectRulesets(gridRulesets);
			_canChangePassword = chkCanChangePassword.Checked;
			_windowsAccount = chkWindowsAccount.Checked;

			// Setting DialogResult before Close makes ShowDialog return OK.
			DialogResult = DialogResult.OK;
			Close();
		}
		/// <summary>
		/// Column 0 must hold a bool, which the _build grid methods always set; a grid that was
		/// never built has no rows and yields an empty string.
		/// </summary>
		private string _collectNames(DataGridView grid)
		{
			StringBuilder b = new StringBuilder();
			foreach( DataGridViewRow row in grid.Rows )
			{
				if ( ( (bool) row.Cells[0].Value) == true )
				{
					if ( b.Length > 0 )
					{
						b.Append(',');
					}
					b.Append( (string) row.Cells[1].Value );
				}
			}
			return b.ToString();
		}
		/// <summary>
		/// Clears first so repeated saves do not accumulate; each row's Tag is the database stored
		/// by _buildRulesetGrid, keyed by its RootItem.ItemID.
		/// </summary>
		private void _collectRulesets(DataGridView grid)
		{
			_rulesets.Clear();
			GenericItemDatabase gid;
			foreach( DataGridViewRow row in grid.Rows )
			{
				if ( ( (bool) row.Cells[0].Value) == true )
				{
					gid = (GenericItemDatabase) row.Tag;
					_rulesets.Add( gid.RootItem.ItemID, gid );
				}
			}
		}
		private void btnCancel_Click(object sender, EventArgs e)
		{
			// Leaves every output field as it was before the dialog was shown.
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void frmManageItemWithRights_Load(object sender, EventArgs e)
		{
			// Tabs are removed rather than hidden: a role keeps Properties and Assign Rights, a
			// right keeps only Properties, and both hide the user-only checkbox panel.
			switch( _itemType)
			{
				case ManageItemType.user:
					Utilities.SetGridColors(gridRoles, Utilities.GetUserSymbol("RS_GridSelectionColor") );
					Utilities.SetGridColors(gridRights, Utilities.GetUserSymbol("RS_GridSelectionColor") );
					Utilities.SetGridColors(gridRulesets, Utilities.GetUserSymbol("RS_GridSelectionColor") );

					// These values are read back by the action switch below to set
					// chkCanChangePassword and chkWindowsAccount, so this switch must run first.
					if ( _item != null )
					{
						UserProfile up = (UserProfile)_item;
						_canChangePassword = up.CanChangePassword;
						_windowsAccount = up.WindowsAccount;
					}
					break;
				case ManageItemType.role:
					Utilities.SetGridColors(gridRights, Utilities.GetUserSymbol("RS_GridSelectionColor") );
					tabControl1.TabPages.Remove(tabAssignRoles);
					tabControl1.TabPages.Remove(tabAssignRuleSets);
					panelProperties.Visible = false;
					break;
				case ManageItemType.right:
					tabControl1.TabPages.Remove(tabAssignRoles);
					tabControl1.TabPages.Remove(tabAssignRights);
					panelProperties.Visible = false;
					break;
			}
			switch( _action )
			{
				// In add mode _item may be null, so the title uses _itemType and the grids are
				// built with no item, which leaves every row unchecked.
				case ManageItemAction.add:
					this.Text = string.Format("Add {0}",_itemType.ToString() );
					if ( _itemType == ManageItemType.user )
					{
						_buildRolesGrid(true, null);
						_buildRulesetGrid(true, null);
					}
					if ( _itemType == ManageItemType.user || _itemType == ManageItemType.role )
					{
						_buildRightsGrid(true, null);
					}
					// Save stays off until a name is typed, because txtItemName_TextChanged
					// enables it.
					btnSave.Enabled = false;
					break;
				case ManageItemAction.remove:
					// Only the roles and rights grids are built disabled here; setting
					// txtItemName.Text below fires TextChanged, which leaves Save enabled for a
					// non-empty name, and the button is relabelled OK.
					this.Text = string.Format("Remove {0}",_item.ItemTypeName);
					if ( _itemType == ManageItemType.user )
					{
						_buildRolesGrid(false, _item);
						_buildRulesetGrid(true, _item);
					}
					if ( _itemType == ManageItemType.user || _itemType == ManageItemType.role )
					{
						_buildRightsGrid(false, _item);
					}
					txtItemName.Text = _item.Name;
					txtItemName.Enabled = false;
					txtItemDescription.Text = _item.Description;
					txtItemDescription.Enabled = false;
					chkCanChangePassword.Checked = _canChangePassword;
					chkCanChangePassword.Enabled = false;
					chkWindowsAccount.Checked = _windowsAccount;
					chkWindowsAccount.Enabled = false;
					btnSave.Text = "OK";
					break;
				case ManageItemAction.edit:
					this.Text = string.Format("Edit {0} Information", _item.ItemTypeName);
					if ( _itemType == ManageItemType.user )
					{
						_buildRolesGrid(true, _item);
						_buildRulesetGrid(true, _item);
					}
					if ( _itemType == ManageItemType.user || _itemType == ManageItemType.role )
					{
						_buildRightsGrid(true, _item);
					}
					// This assignment fires txtItemName_TextChanged, which enables Save, so the
					// disable further down must stay after it; the view branch relies on the same
					// order.
					txtItemName.Text = _item.Name;
					txtItemName.Enabled = false;
					txtItemDescription.Text = _item.Description;
					chkCanChangePassword.Checked = _canChangePassword;
					chkWindowsAccount.Checked = _windowsAccount;
					btnSave.Enabled = false;
					break;
				case ManageItemAction.view:
					this.Text = string.Format("View {0} Information", _item.ItemTypeName);
					if ( _itemType == ManageItemType.user )
					{
						_buildRolesGrid(false, _item);
						_buildRulesetGrid(true, _item);
					}
					if ( _itemType == ManageItemType.user || _itemType == ManageItemType.role )
					{
						_buildRightsGrid(false, _item);
					}
					txtItemName.Text = _item.Name;
					txtItemName.Enabled = false;
					txtItemDescription.Text = _item.Description;
					txtItemDescription.Enabled = false;
					chkCanChangePassword.Checked = _canChangePassword;
					chkCanChangePassword.Enabled = false;
					chkWindowsAccount.Checked = _windowsAccount;
					chkWindowsAccount.Enabled = false;
					btnSave.Enabled = false;
					break;
			}			
			// The status is shown only when non-empty; the label is red per the designer settings.
			if ( _itemStatus.Length	> 0 )
			{
				lblUserStatus.Text = _itemStatus;
			}
			// Set last on purpose. Until now, filling the description and checkboxes raises their
			// change events, and those handlers enable Save only once this flag is true.
			_initialized = true;
		}
		/// <summary>
		/// Builds one row per role, checked when item.FindRole finds the role's name. The Tag holds
		/// the RoleProfile for the click handler. Core roles are marked read-only, and the click
		/// handler also refuses to toggle them. When enabled is false the whole grid is disabled,
		/// as in remove and view.
		/// </summary>
		private void _buildRolesGrid(bool enabled, GenericProfile item)
		{
			gridRoles.Rows.Clear();
			int ndx;
			bool hasRole;
			foreach( RoleProfile role in _roles.Values)
			{
				ndx = gridRoles.Rows.Add();
				hasRole = false;
				if ( item != null && item.FindRole(role.Name) != null )
				{
					hasRole = true;
				}
				gridRoles.Rows[ndx].Cells[0].Value = hasRole;
				gridRoles.Rows[ndx].Cells[1].Value = role.Name;
				gridRoles.Rows[ndx].Tag = role;
				if ( role.Core == true )
				{
					gridRoles.Rows[ndx].ReadOnly = true;
				}
			}
			gridRoles.Enabled = enabled;
		}
		/// <summary>
		/// Like _buildRolesGrid, but membership comes from item.FindRight by name, and the rows
		/// carry no Tag.
		/// </summary>
		private void _buildRightsGrid(bool enabled, GenericProfile item)
		{
			gridRights.Rows.Clear();
			int ndx;
			bool hasRight;
			foreach( RightProfile right in _rights.Values)
			{
				ndx = gridRights.Rows.Add();
				hasRight = false;
				if ( item != null && item.FindRight(right.Name) != null )
				{
					hasRight = true;
				}
				gridRights.Rows[ndx].Cells[0].Value = hasRight;
				gridRights.Rows[ndx].Cells[1].Value = right.Name;
			}
			gridRights.Enabled = enabled;
		}
		/// <summary>
		/// Membership is matched by RootItem.ItemID while the row shows RootItem.ItemName; the Tag
		/// holds the database, which _collectRulesets reads back on Save.
		/// </summary>
		private void _buildRulesetGrid(bool enabled, GenericProfile item)
		{
			gridRulesets.Rows.Clear();
			int ndx;
			bool hasRuleSet;
			foreach( GenericItemDatabase gid in _databases.Values)
			{
				ndx = gridRulesets.Rows.Add();
				hasRuleSet = false;
				if ( item != null && item.FindRuleSet(gid.RootItem.ItemID) != null )
				{
					hasRuleSet = true;
				}
				gridRulesets.Rows[ndx].Cells[0].Value = hasRuleSet;
				gridRulesets.Rows[ndx].Cells[1].Value = gid.RootItem.ItemName;
				gridRulesets.Rows[ndx].Tag = gid;
			}
			gridRulesets.Enabled = enabled;
		}
		/// <summary>
		/// The grid and its columns are read-only in the designer, so toggling is done here by
		/// writing the cell value. Header clicks report -1 and are ignored. Any toggle enables
		/// Save, even one that undoes an earlier toggle.
		/// </summary>
		private void gridRights_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			if (e.RowIndex == -1 || e.ColumnIndex == -1)
				return;
			if (e.ColumnIndex == 0)
			{
				if ( ((bool)gridRights.Rows[e.RowIndex].Cells[0].Value) == true ) // checked
				{
					gridRights.Rows[e.RowIndex].Cells[0].Value = false;
				}
				else
				{
					gridRights.Rows[e.RowIndex].Cells[0].Value = true;
				}
				btnSave.Enabled = true;
			}
		}

		private void gridRoles_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			if (e.RowIndex == -1 || e.ColumnIndex == -1)
				return;
			// The core check comes before the column test, so a click anywhere on a core row does
			// nothing.
			RoleProfile rp = (RoleProfile)gridRoles.Rows[e.RowIndex].Tag;
			if ( rp.Core == true )
			{
				return;
			} 
			if (e.ColumnIndex == 0)
			{
				if ( ((bool)gridRoles.Rows[e.RowIndex].Cells[0].Value) == true ) // checked
				{
					gridRoles.Rows[e.RowIndex].Cells[0].Value = false;
				}
				else
				{
					gridRoles.Rows[e.RowIndex].Cells[0].Value = true;
				}
				btnSave.Enabled = true;
			}
		}

		private void gridRulesets_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			if (e.RowIndex == -1 || e.ColumnIndex == -1)
				return;
			if (e.ColumnIndex == 0)
			{
				if ( ((bool)gridRulesets.Rows[e.RowIndex].Cells[0].Value) == true ) // checked
				{
					gridRulesets.Rows[e.RowIndex].Cells[0].Value = false;
				}
				else
				{
					gridRulesets.Rows[e.RowIndex].Cells[0].Value = true;
				}
				btnSave.Enabled = true;
			}
		}

		/// <summary>
		/// Ignored while Load fills the description, so merely opening the dialog does not enable
		/// Save.
		/// </summary>
		private void txtItemDescription_TextChanged(object sender, EventArgs e)
		{
			if ( _initialized )
			{
				btnSave.Enabled = true;
			}
		}

		/// <summary>
		/// The designer also wires chkWindowsAccount.CheckedChanged to this handler, so either
		/// checkbox enables Save after Load.
		/// </summary>
		private void chkCanChangePassword_CheckedChanged(object sender, EventArgs e)
		{
			if ( _initialized )
			{
				btnSave.Enabled = true;
			}
		}

		private void txtItemName_Leave(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Unlike the other change handlers this one is not gated by _initialized, so it also runs
		/// when Load assigns the name.
		/// </summary>
		private void txtItemName_TextChanged(object sender, EventArgs e)
		{
			btnSave.Enabled = (txtItemName.Text.Trim().Length > 0);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Disposes the designer's component container; the child controls are disposed through
			// base.Dispose.
			if ( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmManageItemWithRights));
			this.lblName = new System.Windows.Forms.Label();
			this.txtItemName = new System.Windows.Forms.TextBox();
			this.gridRoles = new System.Windows.Forms.DataGridView();
			this.gridRolesColAssigned = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.gridRolesColRoleName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.lblUserStatus = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabProperties = new System.Windows.Forms.TabPage();
			this.txtItemDescription = new System.Windows.Forms.TextBox();
			this.panelProperties = new System.Windows.Forms.Panel();
			this.chkCanChangePassword = new System.Windows.Forms.CheckBox();
			this.panel3 = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.tabAssignRoles = new System.Windows.Forms.TabPage();
			this.tabAssignRights = new System.Windows.Forms.TabPage();
			this.gridRights = new System.Windows.Forms.DataGridView();
			this.gridRightsColAssigned = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.gridRightsColRightName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.tabAssignRuleSets = new System.Windows.Forms.TabPage();
			this.gridRulesets = new System.Windows.Forms.DataGridView();
			this.dataGridViewCheckBoxColumn1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.btnSave = new System.Windows.Forms.ToolStripButton();
			this.btnCancel = new System.Windows.Forms.ToolStripButton();
			this.panel1 = new System.Windows.Forms.Panel();
			this.chkWindowsAccount = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this.gridRoles)).BeginInit();
			this.panel2.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tabProperties.SuspendLayout();
			this.panelProperties.SuspendLayout();
			this.panel3.SuspendLayout();
			this.tabAssignRoles.SuspendLayout();
			this.tabAssignRights.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridRights)).BeginInit();
			this.tabAssignRuleSets.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridRulesets)).BeginInit();
			this.toolStrip1.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblName
			// 
			this.lblName.AutoSize = true;
			this.lblName.Location = new System.Drawing.Point(4, 10);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(35, 13);
			this.lblName.TabIndex = 0;
			this.lblName.Text = "Name";
			// 
			// txtItemName
			// 
			this.txtItemName.Location = new System.Drawing.Point(7, 26);
			this.txtItemName.Name = "txtItemName";
			this.txtItemName.Size = new System.Drawing.Size(247, 20);
			this.txtItemName.TabIndex = 0;
			this.txtItemName.TextChanged += new System.EventHandler(this.txtItemName_TextChanged);
			this.txtItemName.Leave += new System.EventHandler(this.txtItemName_Leave);
			// 
			// gridRoles
			// 
			this.gridRoles.AllowUserToAddRows = false;
			this.gridRoles.AllowUserToDeleteRows = false;
			this.gridRoles.AllowUserToResizeRows = false;
			this.gridRoles.BackgroundColor = System.Drawing.SystemColors.Window;
			this.gridRoles.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.gridRoles.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.gridRolesColAssigned,
            this.gridRolesColRoleName});
			this.gridRoles.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridRoles.GridColor = System.Drawing.Color.WhiteSmoke;
			this.gridRoles.Location = new System.Drawing.Point(3, 3);
			this.gridRoles.MultiSelect = false;
			this.gridRoles.Name = "gridRoles";
			this.gridRoles.ReadOnly = true;
			this.gridRoles.RowHeadersVisible = false;
			this.gridRoles.Size = new System.Drawing.Size(350, 248);
			this.gridRoles.TabIndex = 1;
			this.gridRoles.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.gridRoles_CellMouseClick);
			// 
			// gridRolesColAssigned
			// 
			this.gridRolesColAssigned.HeaderText = "Assigned";
			this.gridRolesColAssigned.Name = "gridRolesColAssigned";
			this.gridRolesColAssigned.ReadOnly = true;
			this.gridRolesColAssigned.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			this.gridRolesColAssigned.Width = 60;
			// 
			// gridRolesColRoleName
			// 
			this.gridRolesColRoleName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.gridRolesColRoleName.HeaderText = "Role name";
			this.gridRolesColRoleName.Name = "gridRolesColRoleName";
			this.gridRolesColRoleName.ReadOnly = true;
			// 
			// lblUserStatus
			// 
			this.lblUserStatus.AutoSize = true;
			this.lblUserStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblUserStatus.ForeColor = System.Drawing.Color.Red;
			this.lblUserStatus.Location = new System.Drawing.Point(11, 47);
			this.lblUserStatus.Name = "lblUserStatus";
			this.lblUserStatus.Size = new System.Drawing.Size(0, 15);
			this.lblUserStatus.TabIndex = 5;
			this.lblUserStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.lblUserStatus);
			this.panel2.Controls.Add(this.lblName);
			this.panel2.Controls.Add(this.txtItemName);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(364, 71);
			this.panel2.TabIndex = 7;
			// 
			// tabControl1
			// 
			this.tabControl1.Alignment = System.Windows.Forms.TabAlignment.Bottom;
			this.tabControl1.Controls.Add(this.tabProperties);
			this.tabControl1.Controls.Add(this.tabAssignRoles);
			this.tabControl1.Controls.Add(this.tabAssignRights);
			this.tabControl1.Controls.Add(this.tabAssignRuleSets);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.Location = new System.Drawing.Point(0, 71);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(364, 280);
			this.tabControl1.TabIndex = 8;
			// 
			// tabProperties
			// 
			this.tabProperties.Controls.Add(this.txtItemDescription);
			this.tabProperties.Controls.Add(this.panelProperties);
			this.tabProperties.Controls.Add(this.panel3);
			this.tabProperties.Location = new System.Drawing.Point(4, 4);
			this.tabProperties.Name = "tabProperties";
			this.tabProperties.Size = new System.Drawing.Size(356, 254);
			this.tabProperties.TabIndex = 2;
			this.tabProperties.Text = "Properties";
			this.tabProperties.UseVisualStyleBackColor = true;
			// 
			// txtItemDescription
			// 
			this.txtItemDescription.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtItemDescription.Location = new System.Drawing.Point(0, 21);
			this.txtItemDescription.Multiline = true;
			this.txtItemDescription.Name = "txtItemDescription";
			this.txtItemDescription.Size = new System.Drawing.Size(356, 192);
			this.txtItemDescription.TabIndex = 0;
			this.txtItemDescription.TextChanged += new System.EventHandler(this.txtItemDescription_TextChanged);
			// 
			// panelProperties
			// 
			this.panelProperties.Controls.Add(this.chkWindowsAccount);
			this.panelProperties.Controls.Add(this.chkCanChangePassword);
			this.panelProperties.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelProperties.Location = new System.Drawing.Point(0, 213);
			this.panelProperties.Name = "panelProperties";
			this.panelProperties.Size = new System.Drawing.Size(356, 41);
			this.panelProperties.TabIndex = 2;
			// 
			// chkCanChangePassword
			// 
			this.chkCanChangePassword.AutoSize = true;
			this.chkCanChangePassword.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.chkCanChangePassword.Location = new System.Drawing.Point(10, 13);
			this.chkCanChangePassword.Name = "chkCanChangePassword";
			this.chkCanChangePassword.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.chkCanChangePassword.Size = new System.Drawing.Size(134, 17);
			this.chkCanChangePassword.TabIndex = 0;
			this.chkCanChangePassword.Text = "Can Change Password";
			this.chkCanChangePassword.UseVisualStyleBackColor = true;
			this.chkCanChangePassword.CheckedChanged += new System.EventHandler(this.chkCanChangePassword_CheckedChanged);
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.label1);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel3.Location = new System.Drawing.Point(0, 0);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(356, 21);
			this.panel3.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(4, 4);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(60, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Description";
			// 
			// tabAssignRoles
			// 
			this.tabAssignRoles.Controls.Add(this.gridRoles);
			this.tabAssignRoles.Location = new System.Drawing.Point(4, 4);
			this.tabAssignRoles.Name = "tabAssignRoles";
			this.tabAssignRoles.Padding = new System.Windows.Forms.Padding(3);
			this.tabAssignRoles.Size = new System.Drawing.Size(356, 254);
			this.tabAssignRoles.TabIndex = 0;
			this.tabAssignRoles.Text = "Assign Roles";
			this.tabAssignRoles.UseVisualStyleBackColor = true;
			// 
			// tabAssignRights
			// 
			this.tabAssignRights.Controls.Add(this.gridRights);
			this.tabAssignRights.Location = new System.Drawing.Point(4, 4);
			this.tabAssignRights.Name = "tabAssignRights";
			this.tabAssignRights.Padding = new System.Windows.Forms.Padding(3);
			this.tabAssignRights.Size = new System.Drawing.Size(356, 254);
			this.tabAssignRights.TabIndex = 1;
			this.tabAssignRights.Text = "Assign Rights";
			this.tabAssignRights.UseVisualStyleBackColor = true;
			// 
			// gridRights
			// 
			this.gridRights.AllowUserToAddRows = false;
			this.gridRights.AllowUserToDeleteRows = false;
			this.gridRights.AllowUserToResizeRows = false;
			this.gridRights.BackgroundColor = System.Drawing.SystemColors.Window;
			this.gridRights.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.gridRights.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.gridRightsColAssigned,
            this.gridRightsColRightName});
			this.gridRights.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridRights.GridColor = System.Drawing.Color.WhiteSmoke;
			this.gridRights.Location = new System.Drawing.Point(3, 3);
			this.gridRights.MultiSelect = false;
			this.gridRights.Name = "gridRights";
			this.gridRights.ReadOnly = true;
			this.gridRights.RowHeadersVisible = false;
			this.gridRights.Size = new System.Drawing.Size(350, 248);
			this.gridRights.TabIndex = 2;
			this.gridRights.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.gridRights_CellMouseClick);
			// 
			// gridRightsColAssigned
			// 
			this.gridRightsColAssigned.HeaderText = "Assigned";
			this.gridRightsColAssigned.Name = "gridRightsColAssigned";
			this.gridRightsColAssigned.ReadOnly = true;
			this.gridRightsColAssigned.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			this.gridRightsColAssigned.Width = 60;
			// 
			// gridRightsColRightName
			// 
			this.gridRightsColRightName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.gridRightsColRightName.HeaderText = "Right name";
			this.gridRightsColRightName.Name = "gridRightsColRightName";
			this.gridRightsColRightName.ReadOnly = true;
			// 
			// tabAssignRuleSets
			// 
			this.tabAssignRuleSets.Controls.Add(this.gridRulesets);
			this.tabAssignRuleSets.Location = new System.Drawing.Point(4, 4);
			this.tabAssignRuleSets.Name = "tabAssignRuleSets";
			this.tabAssignRuleSets.Padding = new System.Windows.Forms.Padding(3);
			this.tabAssignRuleSets.Size = new System.Drawing.Size(356, 254);
			this.tabAssignRuleSets.TabIndex = 3;
			this.tabAssignRuleSets.Text = "Assign RuleSets";
			this.tabAssignRuleSets.UseVisualStyleBackColor = true;
			// 
			// gridRulesets
			// 
			this.gridRulesets.AllowUserToAddRows = false;
			this.gridRulesets.AllowUserToDeleteRows = false;
			this.gridRulesets.AllowUserToResizeRows = false;
			this.gridRulesets.BackgroundColor = System.Drawing.SystemColors.Window;
			this.gridRulesets.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.gridRulesets.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewCheckBoxColumn1,
            this.dataGridViewTextBoxColumn1});
			this.gridRulesets.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridRulesets.GridColor = System.Drawing.Color.WhiteSmoke;
			this.gridRulesets.Location = new System.Drawing.Point(3, 3);
			this.gridRulesets.MultiSelect = false;
			this.gridRulesets.Name = "gridRulesets";
			this.gridRulesets.ReadOnly = true;
			this.gridRulesets.RowHeadersVisible = false;
			this.gridRulesets.Size = new System.Drawing.Size(350, 248);
			this.gridRulesets.TabIndex = 2;
			this.gridRulesets.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.gridRulesets_CellMouseClick);
			// 
			// dataGridViewCheckBoxColumn1
			// 
			this.dataGridViewCheckBoxColumn1.HeaderText = "Assigned";
			this.dataGridViewCheckBoxColumn1.Name = "dataGridViewCheckBoxColumn1";
			this.dataGridViewCheckBoxColumn1.ReadOnly = true;
			this.dataGridViewCheckBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			this.dataGridViewCheckBoxColumn1.Width = 60;
			// 
			// dataGridViewTextBoxColumn1
			// 
			this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.dataGridViewTextBoxColumn1.HeaderText = "RuleSet name";
			this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
			this.dataGridViewTextBoxColumn1.ReadOnly = true;
			// 
			// toolStrip1
			// 
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnSave,
            this.btnCancel});
			this.toolStrip1.Location = new System.Drawing.Point(0, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(364, 36);
			this.toolStrip1.TabIndex = 9;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// btnSave
			// 
			this.btnSave.Image = ((System.Drawing.Image)(resources.GetObject("btnSave.Image")));
			this.btnSave.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(35, 33);
			this.btnSave.Text = "Save";
			this.btnSave.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Image = ((System.Drawing.Image)(resources.GetObject("btnCancel.Image")));
			this.btnCancel.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(43, 33);
			this.btnCancel.Text = "Cancel";
			this.btnCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.tabControl1);
			this.panel1.Controls.Add(this.panel2);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 36);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(364, 351);
			this.panel1.TabIndex = 10;
			// 
			// chkWindowsAccount
			// 
			this.chkWindowsAccount.AutoSize = true;
			this.chkWindowsAccount.Location = new System.Drawing.Point(182, 13);
			this.chkWindowsAccount.Name = "chkWindowsAccount";
			this.chkWindowsAccount.Size = new System.Drawing.Size(113, 17);
			this.chkWindowsAccount.TabIndex = 1;
			this.chkWindowsAccount.Text = "Windows Account";
			this.chkWindowsAccount.UseVisualStyleBackColor = true;
			this.chkWindowsAccount.CheckedChanged += new System.EventHandler(this.chkCanChangePassword_CheckedChanged);
			// 
			// frmManageItemWithRights
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(364, 387);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.toolStrip1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmManageItemWithRights";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "Manage Item";
			this.Load += new System.EventHandler(this.frmManageItemWithRights_Load);
			((System.ComponentModel.ISupportInitialize)(this.gridRoles)).EndInit();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.tabControl1.ResumeLayout(false);
			this.tabProperties.ResumeLayout(false);
			this.tabProperties.PerformLayout();
			this.panelProperties.ResumeLayout(false);
			this.panelProperties.PerformLayout();
			this.panel3.ResumeLayout(false);
			this.panel3.PerformLayout();
			this.tabAssignRoles.ResumeLayout(false);
			this.tabAssignRights.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridRights)).EndInit();
			this.tabAssignRuleSets.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridRulesets)).EndInit();
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
