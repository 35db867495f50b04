namespace RulesStudio
{
    partial class frmRuleStudio
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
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
            this.components = new System.ComponentModel.Container();
            GenericUtilities.GenericItem genericItem1 = new GenericUtilities.GenericItem();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmRuleStudio));
            this.rulesDebugger1 = new CommonControls.RulesDebugger();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnCreateNewRule = new System.Windows.Forms.ToolStripButton();
            this.btnRemoveItem = new System.Windows.Forms.ToolStripButton();
            this.btnSaveItem = new System.Windows.Forms.ToolStripButton();
            this.btnSaveAll = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripDropDownButton3 = new System.Windows.Forms.ToolStripDropDownButton();
            this.btnUndo = new System.Windows.Forms.ToolStripMenuItem();
            this.btnSaveItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.btnSaveAll2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.btnCutItem = new System.Windows.Forms.ToolStripMenuItem();
            this.btnCopyItem = new System.Windows.Forms.ToolStripMenuItem();
            this.btnPasteItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.btnFindItem = new System.Windows.Forms.ToolStripMenuItem();
            this.btnFindNextItem = new System.Windows.Forms.ToolStripMenuItem();
            this.btnFindPreviousItem = new System.Windows.Forms.ToolStripMenuItem();
            this.btnCancelFind = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.btnRestore = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripDropDownButton4 = new System.Windows.Forms.ToolStripDropDownButton();
            this.btnRequestToOverride = new System.Windows.Forms.ToolStripMenuItem();
            this.btnAllowOverride = new System.Windows.Forms.ToolStripMenuItem();
            this.btnViewEditOverrideRequesters = new System.Windows.Forms.ToolStripMenuItem();
            this.btnViewEditOverrideTargets = new System.Windows.Forms.ToolStripMenuItem();
            this.btnCancelOverrideRequest = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.btnManageRules = new System.Windows.Forms.ToolStripMenuItem();
            this.btnPurge = new System.Windows.Forms.ToolStripMenuItem();
            this.btnViewEventLog = new System.Windows.Forms.ToolStripMenuItem();
            this.btnConfiguration = new System.Windows.Forms.ToolStripMenuItem();
            this.btnSecurity = new System.Windows.Forms.ToolStripMenuItem();
            this.btnChangePassword = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripDropDownButton2 = new System.Windows.Forms.ToolStripDropDownButton();
            this.btnHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.btnSystemInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.btnLicense = new System.Windows.Forms.ToolStripMenuItem();
            this.btnAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.btnExit = new System.Windows.Forms.ToolStripButton();
            this.lblCompanySite = new System.Windows.Forms.ToolStripLabel();
            this.tabControlDesignerTestCases = new System.Windows.Forms.TabControl();
            this.tabTestCases = new System.Windows.Forms.TabPage();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.splitterTestCases = new System.Windows.Forms.SplitContainer();
            this.panel1 = new System.Windows.Forms.Panel();
            this.gridTestCases = new System.Windows.Forms.DataGridView();
            this.gridColTestCaseEnabled = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.gridColTestCaseName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.toolStrip6 = new System.Windows.Forms.ToolStrip();
            this.btnCollapseHistory = new System.Windows.Forms.ToolStripButton();
            this.btnExpandHistory = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel4 = new System.Windows.Forms.ToolStripLabel();
            this.gridHistoryLog = new System.Windows.Forms.DataGridView();
            this.gridColHistoryRunForVersion = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gridColHistoryRunStarted = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gridColHistoryRunFinished = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gridColHistoryRunID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gridColHistoryRunVariables = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gridColHistoryRunNotes = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.btnNewTestCase = new System.Windows.Forms.ToolStripButton();
            this.btnRemoveTestCase = new System.Windows.Forms.ToolStripButton();
            this.btnRestoreTestCase = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnRunTestCase = new System.Windows.Forms.ToolStripButton();
            this.btnRunAllTestCases = new System.Windows.Forms.ToolStripButton();
            this.btnStopTestCase = new System.Windows.Forms.ToolStripButton();
            this.tabControlTestingHistory = new System.Windows.Forms.TabControl();
            this.tabTesting = new System.Windows.Forms.TabPage();
            this.variablesViewTesting = new RulesStudio.VariablesView();
            this.tabHistory = new System.Windows.Forms.TabPage();
            this.variablesViewHistory = new RulesStudio.VariablesView();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.tvRules = new CommonControls.CustomTree();
            this.panel2 = new System.Windows.Forms.Panel();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.tabDesigner = new System.Windows.Forms.TabPage();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.btnRegistration = new System.Windows.Forms.ToolStripMenuItem();
            this.tabControlDesignerTestCases.SuspendLayout();
            this.tabDesigner.SuspendLayout();
            this.tabTestCases.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitterTestCases)).BeginInit();
            this.splitterTestCases.Panel1.SuspendLayout();
            this.splitterTestCases.Panel2.SuspendLayout();
            this.splitterTestCases.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridTestCases)).BeginInit();
            this.toolStrip6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridHistoryLog)).BeginInit();
            this.toolStrip2.SuspendLayout();
            this.tabControlTestingHistory.SuspendLayout();
            this.tabTesting.SuspendLayout();
            this.tabHistory.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // rulesDebugger1
            // 
            this.rulesDebugger1.CancelEvent = null;
            this.rulesDebugger1.ClientTextEvent = null;
            this.rulesDebugger1.CompilerEvent = null;
            this.rulesDebugger1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rulesDebugger1.DuplicatesAllowed = false;
            this.rulesDebugger1.Engine = null;
            this.rulesDebugger1.InterfaceSymbolName = "inboundData";
            this.rulesDebugger1.Location = new System.Drawing.Point(3, 3);
            this.rulesDebugger1.Margin = new System.Windows.Forms.Padding(4);
            this.rulesDebugger1.Name = "rulesDebugger1";
            this.rulesDebugger1.ReadOnly = false;
            this.rulesDebugger1.RuleID = "";
            genericItem1.Changed = false;
            genericItem1.ChangingState = false;
            genericItem1.Core = false;
            genericItem1.Created = new System.DateTime(((long)(0)));
            genericItem1.Database = null;
            genericItem1.DataType = "";
            genericItem1.DbParameters = "";
            genericItem1.Description = "";
            genericItem1.DisplayName = "";
            genericItem1.Enabled = true;
            genericItem1.ItemFullPath = "";
            genericItem1.ItemID = "0a00a1bf-cd13-43f5-bbe3-d2a529ce98d5";
            genericItem1.ItemName = "no_default_rule";
            genericItem1.ItemPath = "";
            genericItem1.ItemType = GenericUtilities.GenericItem.ItemTypes.none;
            genericItem1.ItemWasPersisted = false;
            genericItem1.Modified = new System.DateTime(((long)(0)));
            genericItem1.NewItem = false;
            genericItem1.Notes = "";
            genericItem1.ObjectTypeName = "";
            genericItem1.OriginalRemoved = false;
            genericItem1.ParentID = "";
            genericItem1.Protected = false;
            genericItem1.Removed = false;
            genericItem1.Replaceable = false;
            genericItem1.Restored = false;
            genericItem1.RootID = "";
            genericItem1.ScriptText = "";
            genericItem1.Tag = null;
            genericItem1.Version = -1;
            this.rulesDebugger1.RuleItem = genericItem1;
            this.rulesDebugger1.RulesDB = null;
            this.rulesDebugger1.SaveEvent = null;
            this.rulesDebugger1.Size = new System.Drawing.Size(780, 535);
            this.rulesDebugger1.SourceCode = "";
            this.rulesDebugger1.TabIndex = 1;
            this.rulesDebugger1.UseDefaultSourceCode = false;
            // 
            // toolStrip1
            // 
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnCreateNewRule,
            this.btnRemoveItem,
            this.btnSaveItem,
            this.btnSaveAll,
            this.toolStripSeparator4,
            this.toolStripDropDownButton3,
            this.toolStripDropDownButton4,
            this.toolStripSeparator2,
            this.toolStripDropDownButton1,
            this.toolStripDropDownButton2,
            this.toolStripSeparator3,
            this.btnExit,
            this.lblCompanySite});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1077, 52);
            this.toolStrip1.TabIndex = 2;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btnCreateNewRule
            // 
            this.btnCreateNewRule.Image = ((System.Drawing.Image)(resources.GetObject("btnCreateNewRule.Image")));
            this.btnCreateNewRule.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnCreateNewRule.Name = "btnCreateNewRule";
            this.btnCreateNewRule.Size = new System.Drawing.Size(56, 49);
            this.btnCreateNewRule.Text = "New Rule";
            this.btnCreateNewRule.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnCreateNewRule.ToolTipText = "Create new rule in folder in focus";
            this.btnCreateNewRule.Click += new System.EventHandler(this.btnCreateNewRule_Click);
            // 
            // btnRemoveItem
            // 
            this.btnRemoveItem.Image = ((System.Drawing.Image)(resources.GetObject("btnRemoveItem.Image")));
            this.btnRemoveItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRemoveItem.Name = "btnRemoveItem";
            this.btnRemoveItem.Size = new System.Drawing.Size(50, 49);
            this.btnRemoveItem.Text = "Remove";
            this.btnRemoveItem.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnRemoveItem.ToolTipText = "Remove folder/rule in focus";
            this.btnRemoveItem.Click += new System.EventHandler(this.btnRemoveItem_Click);
            // 
            // btnSaveItem
            // 
            this.btnSaveItem.Image = ((System.Drawing.Image)(resources.GetObject("btnSaveItem.Image")));
            this.btnSaveItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSaveItem.Name = "btnSaveItem";
            this.btnSaveItem.Size = new System.Drawing.Size(36, 49);
            this.btnSaveItem.Text = "Save";
            this.btnSaveItem.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnSaveItem.ToolTipText = "Save folder/rule in focus (Ctrl+S)";
            this.btnSaveItem.Click += new System.EventHandler(this.btnSaveItem_Click);
            // 
            // btnSaveAll
            // 
            this.btnSaveAll.Image = ((System.Drawing.Image)(resources.GetObject("btnSaveAll.Image")));
            this.btnSaveAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSaveAll.Name = "btnSaveAll";
            this.btnSaveAll.Size = new System.Drawing.Size(49, 49);
            this.btnSaveAll.Text = "Save All";
            this.btnSaveAll.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnSaveAll.ToolTipText = "Save all changed folders/rules (Ctrl+Shift+S)";
            this.btnSaveAll.Click += new System.EventHandler(this.btnSaveAll_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 52);
            // 
            // toolStripDropDownButton3
            // 
            this.toolStripDropDownButton3.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnUndo,
            this.btnSaveItem2,
            this.btnSaveAll2,
            this.toolStripSeparator6,
            this.btnCutItem,
            this.btnCopyItem,
            this.btnPasteItem,
            this.toolStripSeparator5,
            this.btnFindItem,
            this.btnFindNextItem,
            this.btnFindPreviousItem,
            this.btnCancelFind,
            this.toolStripSeparator7,
            this.btnRestore});
            this.toolStripDropDownButton3.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton3.Image")));
            this.toolStripDropDownButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton3.Name = "toolStripDropDownButton3";
            this.toolStripDropDownButton3.Size = new System.Drawing.Size(45, 49);
            this.toolStripDropDownButton3.Text = "Edit";
            this.toolStripDropDownButton3.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripDropDownButton3.ToolTipText = "Edit functions";
            // 
            // btnUndo
            // 
            this.btnUndo.Name = "btnUndo";
            this.btnUndo.Size = new System.Drawing.Size(209, 22);
            this.btnUndo.Text = "Undo                Ctrl+Z";
            this.btnUndo.Click += new System.EventHandler(this.btnUndo_Click);
            // 
            // btnSaveItem2
            // 
            this.btnSaveItem2.Name = "btnSaveItem2";
            this.btnSaveItem2.Size = new System.Drawing.Size(209, 22);
            this.btnSaveItem2.Text = "Save                Ctrl+S";
            this.btnSaveItem2.Click += new System.EventHandler(this.btnSaveItem2_Click);
            // 
            // btnSaveAll2
            // 
            this.btnSaveAll2.Name = "btnSaveAll2";
            this.btnSaveAll2.Size = new System.Drawing.Size(209, 22);
            this.btnSaveAll2.Text = "Save All            Ctrl+Shift+S";
            this.btnSaveAll2.Click += new System.EventHandler(this.btnSaveAll2_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(206, 6);
            // 
            // btnCutItem
            // 
            this.btnCutItem.Name = "btnCutItem";
            this.btnCutItem.Size = new System.Drawing.Size(209, 22);
            this.btnCutItem.Text = "Cut                   Ctrl+X";
            this.btnCutItem.Click += new System.EventHandler(this.btnCutItem_Click);
            // 
            // btnCopyItem
            // 
            this.btnCopyItem.Name = "btnCopyItem";
            this.btnCopyItem.Size = new System.Drawing.Size(209, 22);
            this.btnCopyItem.Text = "Copy                Ctrl+C";
            this.btnCopyItem.Click += new System.EventHandler(this.btnCopyItem_Click);
            // 
            // btnPasteItem
            // 
            this.btnPasteItem.Name = "btnPasteItem";
            this.btnPasteItem.Size = new System.Drawing.Size(209, 22);
            this.btnPasteItem.Text = "Paste                Ctrl+V";
            this.btnPasteItem.Click += new System.EventHandler(this.btnPasteItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(206, 6);
            // 
            // btnFindItem
            // 
            this.btnFindItem.Name = "btnFindItem";
            this.btnFindItem.Size = new System.Drawing.Size(209, 22);
            this.btnFindItem.Text = "Find                  Ctrl+F";
            this.btnFindItem.Click += new System.EventHandler(this.btnFindItem_Click);
            // 
            // btnFindNextItem
            // 
            this.btnFindNextItem.Name = "btnFindNextItem";
            this.btnFindNextItem.Size = new System.Drawing.Size(209, 22);
            this.btnFindNextItem.Text = "Find Next          F3";
            this.btnFindNextItem.Click += new System.EventHandler(this.btnFindNextItem_Click);
            // 
            // btnFindPreviousItem
            // 
            this.btnFindPreviousItem.Name = "btnFindPreviousItem";
            this.btnFindPreviousItem.Size = new System.Drawing.Size(209, 22);
            this.btnFindPreviousItem.Text = "Find Previous    Shift+F3";
            this.btnFindPreviousItem.Click += new System.EventHandler(this.btnFindPreviousItem_Click);
            // 
            // btnCancelFind
            // 
            this.btnCancelFind.Name = "btnCancelFind";
            this.btnCancelFind.Size = new System.Drawing.Size(209, 22);
            this.btnCancelFind.Text = "Cancel Find       Esc";
            this.btnCancelFind.Click += new System.EventHandler(this.btnCancelFind_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(206, 6);
            // 
            // btnRestore
            // 
            this.btnRestore.Name = "btnRestore";
            this.btnRestore.Size = new System.Drawing.Size(209, 22);
            this.btnRestore.Text = "Restore            Ctrl+R";
            this.btnRestore.Click += new System.EventHandler(this.btnRestore_Click);
            // 
            // toolStripDropDownButton4
            // 
            this.toolStripDropDownButton4.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnRequestToOverride,
            this.btnAllowOverride,
            this.btnViewEditOverrideRequesters,
            this.btnViewEditOverrideTargets,
            this.btnCancelOverrideRequest});
            this.toolStripDropDownButton4.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton4.Image")));
            this.toolStripDropDownButton4.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton4.Name = "toolStripDropDownButton4";
            this.toolStripDropDownButton4.Size = new System.Drawing.Size(67, 49);
            this.toolStripDropDownButton4.Text = "Overrides";
            this.toolStripDropDownButton4.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // btnRequestToOverride
            // 
            this.btnRequestToOverride.Name = "btnRequestToOverride";
            this.btnRequestToOverride.Size = new System.Drawing.Size(261, 22);
            this.btnRequestToOverride.Text = "Request to override                     Alt+R";
            this.btnRequestToOverride.Click += new System.EventHandler(this.btnRequestToOverride_Click);
            // 
            // btnAllowOverride
            // 
            this.btnAllowOverride.Name = "btnAllowOverride";
            this.btnAllowOverride.Size = new System.Drawing.Size(261, 22);
            this.btnAllowOverride.Text = "Allow override                              Alt+A";
            this.btnAllowOverride.Click += new System.EventHandler(this.btnAllowOverride_Click);
            // 
            // btnViewEditOverrideRequesters
            // 
            this.btnViewEditOverrideRequesters.Name = "btnViewEditOverrideRequesters";
            this.btnViewEditOverrideRequesters.Size = new System.Drawing.Size(261, 22);
            this.btnViewEditOverrideRequesters.Text = "View/Edit override requesters     Alt+V";
            this.btnViewEditOverrideRequesters.Click += new System.EventHandler(this.btnViewEditOverrideRequesters_Click);
            // 
            // btnViewEditOverrideTargets
            // 
            this.btnViewEditOverrideTargets.Name = "btnViewEditOverrideTargets";
            this.btnViewEditOverrideTargets.Size = new System.Drawing.Size(261, 22);
            this.btnViewEditOverrideTargets.Text = "View/Edit override targets           Alt+T";
            this.btnViewEditOverrideTargets.Click += new System.EventHandler(this.btnViewEditOverrideTargets_Click);
            // 
            // btnCancelOverrideRequest
            // 
            this.btnCancelOverrideRequest.Name = "btnCancelOverrideRequest";
            this.btnCancelOverrideRequest.Size = new System.Drawing.Size(261, 22);
            this.btnCancelOverrideRequest.Text = "Cancel override request              ESC";
            this.btnCancelOverrideRequest.Click += new System.EventHandler(this.btnCancelOverrideRequest_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 52);
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnManageRules,
            this.btnPurge,
            this.btnViewEventLog,
            this.btnConfiguration,
            this.btnSecurity,
            this.btnChangePassword});
            this.toolStripDropDownButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton1.Image")));
            this.toolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Size = new System.Drawing.Size(81, 49);
            this.toolStripDropDownButton1.Text = "Maintenance";
            this.toolStripDropDownButton1.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripDropDownButton1.ToolTipText = "Perform maintenance activities";
            // 
            // btnManageRules
            // 
            this.btnManageRules.Image = ((System.Drawing.Image)(resources.GetObject("btnManageRules.Image")));
            this.btnManageRules.Name = "btnManageRules";
            this.btnManageRules.Size = new System.Drawing.Size(176, 38);
            this.btnManageRules.Text = "Manage Rules";
            this.btnManageRules.Click += new System.EventHandler(this.btnManageRules_Click);
            // 
            // btnPurge
            // 
            this.btnPurge.Image = ((System.Drawing.Image)(resources.GetObject("btnPurge.Image")));
            this.btnPurge.Name = "btnPurge";
            this.btnPurge.Size = new System.Drawing.Size(176, 38);
            this.btnPurge.Text = "Purge";
            this.btnPurge.Click += new System.EventHandler(this.btnPurge_Click);
            // 
            // btnViewEventLog
            // 
            this.btnViewEventLog.Image = ((System.Drawing.Image)(resources.GetObject("btnViewEventLog.Image")));
            this.btnViewEventLog.Name = "btnViewEventLog";
            this.btnViewEventLog.Size = new System.Drawing.Size(176, 38);
            this.btnViewEventLog.Text = "View Event Log";
            this.btnViewEventLog.Click += new System.EventHandler(this.btnViewEventLog_Click);
            // 
            // btnConfiguration
            // 
            this.btnConfiguration.Image = ((System.Drawing.Image)(resources.GetObject("btnConfiguration.Image")));
            this.btnConfiguration.Name = "btnConfiguration";
            this.btnConfiguration.Size = new System.Drawing.Size(176, 38);
            this.btnConfiguration.Text = "Configuration";
            this.btnConfiguration.Click += new System.EventHandler(this.btnConfiguration_Click);
            // 
            // btnSecurity
            // 
            this.btnSecurity.Image = ((System.Drawing.Image)(resources.GetObject("btnSecurity.Image")));
            this.btnSecurity.Name = "btnSecurity";
            this.btnSecurity.Size = new System.Drawing.Size(176, 38);
            this.btnSecurity.Text = "Security";
            this.btnSecurity.Click += new System.EventHandler(this.btnSecurity_Click);
            // 
            // btnChangePassword
            // 
            this.btnChangePassword.Name = "btnChangePassword";
            this.btnChangePassword.Size = new System.Drawing.Size(176, 38);
            this.btnChangePassword.Text = "Change Password";
            this.btnChangePassword.Click += new System.EventHandler(this.btnChangePassword_Click);
            // 
            // toolStripDropDownButton2
            // 
            this.toolStripDropDownButton2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnHelp,
            this.btnSystemInfo,
            this.toolStripSeparator8,
            this.btnLicense,
            this.btnAbout,
            this.toolStripSeparator9,
            this.btnRegistration});
            this.toolStripDropDownButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton2.Image")));
            this.toolStripDropDownButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton2.Name = "toolStripDropDownButton2";
            this.toolStripDropDownButton2.Size = new System.Drawing.Size(45, 49);
            this.toolStripDropDownButton2.Text = "Help";
            this.toolStripDropDownButton2.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // btnHelp
            // 
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(152, 22);
            this.btnHelp.Text = "Help";
            this.btnHelp.Click += new System.EventHandler(this.btnMoreHelp_Click);
            // 
            // btnSystemInfo
            // 
            this.btnSystemInfo.Name = "btnSystemInfo";
            this.btnSystemInfo.Size = new System.Drawing.Size(152, 22);
            this.btnSystemInfo.Text = "System Info";
            this.btnSystemInfo.Click += new System.EventHandler(this.btnSystemInfo_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(149, 6);
            // 
            // btnLicense
            // 
            this.btnLicense.Name = "btnLicense";
            this.btnLicense.Size = new System.Drawing.Size(152, 22);
            this.btnLicense.Text = "License";
            this.btnLicense.Click += new System.EventHandler(this.btnLicense_Click);
            // 
            // btnAbout
            // 
            this.btnAbout.Name = "btnAbout";
            this.btnAbout.Size = new System.Drawing.Size(152, 22);
            this.btnAbout.Text = "About";
            this.btnAbout.Click += new System.EventHandler(this.btnMoreAbout_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 52);
            // 
            // btnExit
            // 
            this.btnExit.Image = ((System.Drawing.Image)(resources.GetObject("btnExit.Image")));
            this.btnExit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(36, 49);
            this.btnExit.Text = "Exit";
            this.btnExit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnExit.ToolTipText = "Close utility and exit.";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // lblCompanySite
            // 
            this.lblCompanySite.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.lblCompanySite.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCompanySite.ForeColor = System.Drawing.Color.Blue;
            this.lblCompanySite.IsLink = true;
            this.lblCompanySite.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.lblCompanySite.Name = "lblCompanySite";
            this.lblCompanySite.Size = new System.Drawing.Size(147, 49);
            this.lblCompanySite.Text = "www.ObtaTro.com";
            this.lblCompanySite.Click += new System.EventHandler(this.lblCompanySite_Click);
            // 
            // tabControlDesignerTestCases
            // 
            this.tabControlDesignerTestCases.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.tabControlDesignerTestCases.Controls.Add(this.tabDesigner);
            this.tabControlDesignerTestCases.Controls.Add(this.tabTestCases);
            this.tabControlDesignerTestCases.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlDesignerTestCases.ImageList = this.imageList1;
            this.tabControlDesignerTestCases.Location = new System.Drawing.Point(283, 52);
            this.tabControlDesignerTestCases.Name = "tabControlDesignerTestCases";
            this.tabControlDesignerTestCases.SelectedIndex = 0;
            this.tabControlDesignerTestCases.Size = new System.Drawing.Size(794, 568);
            this.tabControlDesignerTestCases.TabIndex = 3;
            this.tabControlDesignerTestCases.SelectedIndexChanged += new System.EventHandler(this.tabControlDesignerTestCases_SelectedIndexChanged);
            // 
            // tabTestCases
            // 
            this.tabTestCases.Controls.Add(this.splitContainer2);
            this.tabTestCases.ImageIndex = 2;
            this.tabTestCases.Location = new System.Drawing.Point(4, 4);
            this.tabTestCases.Name = "tabTestCases";
            this.tabTestCases.Padding = new System.Windows.Forms.Padding(3);
            this.tabTestCases.Size = new System.Drawing.Size(786, 541);
            this.tabTestCases.TabIndex = 0;
            this.tabTestCases.Text = "Test Cases";
            this.tabTestCases.UseVisualStyleBackColor = true;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(3, 3);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.splitterTestCases);
            this.splitContainer2.Panel1.Controls.Add(this.toolStrip2);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.tabControlTestingHistory);
            this.splitContainer2.Size = new System.Drawing.Size(780, 535);
            this.splitContainer2.SplitterDistance = 286;
            this.splitContainer2.TabIndex = 3;
            // 
            // splitterTestCases
            // 
            this.splitterTestCases.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitterTestCases.Location = new System.Drawing.Point(0, 25);
            this.splitterTestCases.Name = "splitterTestCases";
            this.splitterTestCases.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitterTestCases.Panel1
            // 
            this.splitterTestCases.Panel1.Controls.Add(this.panel1);
            // 
            // splitterTestCases.Panel2
            // 
            this.splitterTestCases.Panel2.Controls.Add(this.gridHistoryLog);
            this.splitterTestCases.Size = new System.Drawing.Size(286, 510);
            this.splitterTestCases.SplitterDistance = 253;
            this.splitterTestCases.TabIndex = 3;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gridTestCases);
            this.panel1.Controls.Add(this.toolStrip6);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(286, 253);
            this.panel1.TabIndex = 2;
            // 
            // gridTestCases
            // 
            this.gridTestCases.AllowUserToAddRows = false;
            this.gridTestCases.AllowUserToDeleteRows = false;
            this.gridTestCases.AllowUserToResizeRows = false;
            this.gridTestCases.BackgroundColor = System.Drawing.SystemColors.Window;
            this.gridTestCases.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridTestCases.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.gridColTestCaseEnabled,
            this.gridColTestCaseName});
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gridTestCases.DefaultCellStyle = dataGridViewCellStyle1;
            this.gridTestCases.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridTestCases.GridColor = System.Drawing.Color.WhiteSmoke;
            this.gridTestCases.Location = new System.Drawing.Point(0, 0);
            this.gridTestCases.MultiSelect = false;
            this.gridTestCases.Name = "gridTestCases";
            this.gridTestCases.RowHeadersVisible = false;
            this.gridTestCases.RowTemplate.Height = 20;
            this.gridTestCases.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridTestCases.Size = new System.Drawing.Size(286, 228);
            this.gridTestCases.TabIndex = 0;
            this.gridTestCases.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.gridTestCases_CellMouseClick);
            this.gridTestCases.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.gridTestCases_CellMouseDoubleClick);
            // 
            // gridColTestCaseEnabled
            // 
            this.gridColTestCaseEnabled.HeaderText = "Enabled";
            this.gridColTestCaseEnabled.Name = "gridColTestCaseEnabled";
            this.gridColTestCaseEnabled.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.gridColTestCaseEnabled.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.gridColTestCaseEnabled.Width = 50;
            // 
            // gridColTestCaseName
            // 
            this.gridColTestCaseName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.gridColTestCaseName.HeaderText = "Test Case Name";
            this.gridColTestCaseName.Name = "gridColTestCaseName";
            this.gridColTestCaseName.ReadOnly = true;
            // 
            // toolStrip6
            // 
            this.toolStrip6.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolStrip6.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnCollapseHistory,
            this.btnExpandHistory,
            this.toolStripLabel4});
            this.toolStrip6.Location = new System.Drawing.Point(0, 228);
            this.toolStrip6.Name = "toolStrip6";
            this.toolStrip6.Size = new System.Drawing.Size(286, 25);
            this.toolStrip6.TabIndex = 1;
            this.toolStrip6.Text = "toolStrip6";
            // 
            // btnCollapseHistory
            // 
            this.btnCollapseHistory.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.btnCollapseHistory.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnCollapseHistory.Image = ((System.Drawing.Image)(resources.GetObject("btnCollapseHistory.Image")));
            this.btnCollapseHistory.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnCollapseHistory.Name = "btnCollapseHistory";
            this.btnCollapseHistory.Size = new System.Drawing.Size(23, 22);
            this.btnCollapseHistory.Text = "toolStripButton2";
            this.btnCollapseHistory.ToolTipText = "Collapse history log view";
            this.btnCollapseHistory.Click += new System.EventHandler(this.btnCollapseHistory_Click);
            // 
            // btnExpandHistory
            // 
            this.btnExpandHistory.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.btnExpandHistory.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnExpandHistory.Image = ((System.Drawing.Image)(resources.GetObject("btnExpandHistory.Image")));
            this.btnExpandHistory.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnExpandHistory.Name = "btnExpandHistory";
            this.btnExpandHistory.Size = new System.Drawing.Size(23, 22);
            this.btnExpandHistory.Text = "toolStripButton1";
            this.btnExpandHistory.ToolTipText = "Expand history log view";
            this.btnExpandHistory.Click += new System.EventHandler(this.btnExpandHistory_Click);
            // 
            // toolStripLabel4
            // 
            this.toolStripLabel4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.toolStripLabel4.ForeColor = System.Drawing.Color.Blue;
            this.toolStripLabel4.Name = "toolStripLabel4";
            this.toolStripLabel4.Size = new System.Drawing.Size(67, 22);
            this.toolStripLabel4.Text = "history log";
            // 
            // gridHistoryLog
            // 
            this.gridHistoryLog.AllowUserToAddRows = false;
            this.gridHistoryLog.AllowUserToDeleteRows = false;
            this.gridHistoryLog.AllowUserToOrderColumns = true;
            this.gridHistoryLog.AllowUserToResizeRows = false;
            this.gridHistoryLog.BackgroundColor = System.Drawing.SystemColors.Window;
            this.gridHistoryLog.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridHistoryLog.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.gridColHistoryRunForVersion,
            this.gridColHistoryRunStarted,
            this.gridColHistoryRunFinished,
            this.gridColHistoryRunID,
            this.gridColHistoryRunVariables,
            this.gridColHistoryRunNotes});
            this.gridHistoryLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridHistoryLog.GridColor = System.Drawing.Color.WhiteSmoke;
            this.gridHistoryLog.Location = new System.Drawing.Point(0, 0);
            this.gridHistoryLog.MultiSelect = false;
            this.gridHistoryLog.Name = "gridHistoryLog";
            this.gridHistoryLog.ReadOnly = true;
            this.gridHistoryLog.RowHeadersVisible = false;
            this.gridHistoryLog.RowTemplate.Height = 20;
            this.gridHistoryLog.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridHistoryLog.Size = new System.Drawing.Size(286, 253);
            this.gridHistoryLog.TabIndex = 2;
            this.gridHistoryLog.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridHistoryLog_CellClick);
            this.gridHistoryLog.SelectionChanged += new System.EventHandler(this.gridHistoryLog_SelectionChanged);
            // 
            // gridColHistoryRunForVersion
            // 
            this.gridColHistoryRunForVersion.HeaderText = "Version";
            this.gridColHistoryRunForVersion.Name = "gridColHistoryRunForVersion";
            this.gridColHistoryRunForVersion.ReadOnly = true;
            this.gridColHistoryRunForVersion.Width = 50;
            // 
            // gridColHistoryRunStarted
            // 
            this.gridColHistoryRunStarted.HeaderText = "Started";
            this.gridColHistoryRunStarted.Name = "gridColHistoryRunStarted";
            this.gridColHistoryRunStarted.ReadOnly = true;
            this.gridColHistoryRunStarted.Width = 150;
            // 
            // gridColHistoryRunFinished
            // 
            this.gridColHistoryRunFinished.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.gridColHistoryRunFinished.HeaderText = "Finished";
            this.gridColHistoryRunFinished.Name = "gridColHistoryRunFinished";
            this.gridColHistoryRunFinished.ReadOnly = true;
            // 
            // gridColHistoryRunID
            // 
            this.gridColHistoryRunID.HeaderText = "RunID";
            this.gridColHistoryRunID.Name = "gridColHistoryRunID";
            this.gridColHistoryRunID.ReadOnly = true;
            this.gridColHistoryRunID.Visible = false;
            // 
            // gridColHistoryRunVariables
            // 
            this.gridColHistoryRunVariables.HeaderText = "Variables";
            this.gridColHistoryRunVariables.Name = "gridColHistoryRunVariables";
            this.gridColHistoryRunVariables.ReadOnly = true;
            this.gridColHistoryRunVariables.Visible = false;
            // 
            // gridColHistoryRunNotes
            // 
            this.gridColHistoryRunNotes.HeaderText = "Notes";
            this.gridColHistoryRunNotes.Name = "gridColHistoryRunNotes";
            this.gridColHistoryRunNotes.ReadOnly = true;
            this.gridColHistoryRunNotes.Visible = false;
            // 
            // toolStrip2
            // 
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnNewTestCase,
            this.btnRemoveTestCase,
            this.btnRestoreTestCase,
            this.toolStripSeparator1,
            this.btnRunTestCase,
            this.btnRunAllTestCases,
            this.btnStopTestCase});
            this.toolStrip2.Location = new System.Drawing.Point(0, 0);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(286, 25);
            this.toolStrip2.TabIndex = 2;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // btnNewTestCase
            // 
            this.btnNewTestCase.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnNewTestCase.Image = ((System.Drawing.Image)(resources.GetObject("btnNewTestCase.Image")));
            this.btnNewTestCase.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnNewTestCase.Name = "btnNewTestCase";
            this.btnNewTestCase.Size = new System.Drawing.Size(23, 22);
            this.btnNewTestCase.Text = "New";
            this.btnNewTestCase.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnNewTestCase.ToolTipText = "Create new test case.";
            this.btnNewTestCase.Click += new System.EventHandler(this.btnNewTestCase_Click);
            // 
            // btnRemoveTestCase
            // 
            this.btnRemoveTestCase.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRemoveTestCase.Image = ((System.Drawing.Image)(resources.GetObject("btnRemoveTestCase.Image")));
            this.btnRemoveTestCase.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRemoveTestCase.Name = "btnRemoveTestCase";
            this.btnRemoveTestCase.Size = new System.Drawing.Size(23, 22);
            this.btnRemoveTestCase.Text = "Remove";
            this.btnRemoveTestCase.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnRemoveTestCase.ToolTipText = "Remove test case.";
            this.btnRemoveTestCase.Click += new System.EventHandler(this.btnRemoveTestCase_Click);
            // 
            // btnRestoreTestCase
            // 
            this.btnRestoreTestCase.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRestoreTestCase.Image = ((System.Drawing.Image)(resources.GetObject("btnRestoreTestCase.Image")));
            this.btnRestoreTestCase.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRestoreTestCase.Name = "btnRestoreTestCase";
            this.btnRestoreTestCase.Size = new System.Drawing.Size(23, 22);
            this.btnRestoreTestCase.Text = "Restore";
            this.btnRestoreTestCase.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnRestoreTestCase.Click += new System.EventHandler(this.btnRestoreTestCase_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // btnRunTestCase
            // 
            this.btnRunTestCase.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRunTestCase.Image = ((System.Drawing.Image)(resources.GetObject("btnRunTestCase.Image")));
            this.btnRunTestCase.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRunTestCase.Name = "btnRunTestCase";
            this.btnRunTestCase.Size = new System.Drawing.Size(23, 22);
            this.btnRunTestCase.Text = "Execute";
            this.btnRunTestCase.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnRunTestCase.Click += new System.EventHandler(this.btnRunTestCase_Click);
            // 
            // btnRunAllTestCases
            // 
            this.btnRunAllTestCases.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRunAllTestCases.Image = ((System.Drawing.Image)(resources.GetObject("btnRunAllTestCases.Image")));
            this.btnRunAllTestCases.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRunAllTestCases.Name = "btnRunAllTestCases";
            this.btnRunAllTestCases.Size = new System.Drawing.Size(23, 22);
            this.btnRunAllTestCases.Text = "Execute all";
            this.btnRunAllTestCases.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnRunAllTestCases.ToolTipText = "Execute all test cases";
            this.btnRunAllTestCases.Click += new System.EventHandler(this.btnRunAllTestCases_Click);
            // 
            // btnStopTestCase
            // 
            this.btnStopTestCase.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnStopTestCase.Image = ((System.Drawing.Image)(resources.GetObject("btnStopTestCase.Image")));
            this.btnStopTestCase.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnStopTestCase.Name = "btnStopTestCase";
            this.btnStopTestCase.Size = new System.Drawing.Size(23, 22);
            this.btnStopTestCase.Text = "Stop";
            this.btnStopTestCase.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnStopTestCase.ToolTipText = "Stop rule execution";
            this.btnStopTestCase.Click += new System.EventHandler(this.btnStopTestCase_Click);
            // 
            // tabControlTestingHistory
            // 
            this.tabControlTestingHistory.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.tabControlTestingHistory.Controls.Add(this.tabTesting);
            this.tabControlTestingHistory.Controls.Add(this.tabHistory);
            this.tabControlTestingHistory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlTestingHistory.ImageList = this.imageList1;
            this.tabControlTestingHistory.Location = new System.Drawing.Point(0, 0);
            this.tabControlTestingHistory.Name = "tabControlTestingHistory";
            this.tabControlTestingHistory.SelectedIndex = 0;
            this.tabControlTestingHistory.Size = new System.Drawing.Size(490, 535);
            this.tabControlTestingHistory.TabIndex = 1;
            this.tabControlTestingHistory.SelectedIndexChanged += new System.EventHandler(this.tabControlTestingHistory_SelectedIndexChanged);
            // 
            // tabTesting
            // 
            this.tabTesting.Controls.Add(this.variablesViewTesting);
            this.tabTesting.ImageIndex = 5;
            this.tabTesting.Location = new System.Drawing.Point(4, 4);
            this.tabTesting.Name = "tabTesting";
            this.tabTesting.Padding = new System.Windows.Forms.Padding(3);
            this.tabTesting.Size = new System.Drawing.Size(482, 508);
            this.tabTesting.TabIndex = 0;
            this.tabTesting.Text = "Testing";
            this.tabTesting.UseVisualStyleBackColor = true;
            // 
            // variablesViewTesting
            // 
            this.variablesViewTesting.ClientChangeEvent = null;
            this.variablesViewTesting.Dock = System.Windows.Forms.DockStyle.Fill;
            this.variablesViewTesting.Location = new System.Drawing.Point(3, 3);
            this.variablesViewTesting.Margin = new System.Windows.Forms.Padding(4);
            this.variablesViewTesting.Name = "variablesViewTesting";
            this.variablesViewTesting.Notes = "";
            this.variablesViewTesting.ReadOnly = false;
            this.variablesViewTesting.RulesStudio = null;
            this.variablesViewTesting.Size = new System.Drawing.Size(476, 502);
            this.variablesViewTesting.TabIndex = 1;
            // 
            // tabHistory
            // 
            this.tabHistory.Controls.Add(this.variablesViewHistory);
            this.tabHistory.Controls.Add(this.splitter1);
            this.tabHistory.ImageIndex = 6;
            this.tabHistory.Location = new System.Drawing.Point(4, 4);
            this.tabHistory.Name = "tabHistory";
            this.tabHistory.Padding = new System.Windows.Forms.Padding(3);
            this.tabHistory.Size = new System.Drawing.Size(482, 508);
            this.tabHistory.TabIndex = 1;
            this.tabHistory.Text = "History";
            this.tabHistory.UseVisualStyleBackColor = true;
            // 
            // variablesViewHistory
            // 
            this.variablesViewHistory.ClientChangeEvent = null;
            this.variablesViewHistory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.variablesViewHistory.Location = new System.Drawing.Point(3, 3);
            this.variablesViewHistory.Margin = new System.Windows.Forms.Padding(4);
            this.variablesViewHistory.Name = "variablesViewHistory";
            this.variablesViewHistory.Notes = "";
            this.variablesViewHistory.ReadOnly = true;
            this.variablesViewHistory.RulesStudio = null;
            this.variablesViewHistory.Size = new System.Drawing.Size(476, 499);
            this.variablesViewHistory.TabIndex = 0;
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter1.Location = new System.Drawing.Point(3, 502);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(476, 3);
            this.splitter1.TabIndex = 2;
            this.splitter1.TabStop = false;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "check_list.gif");
            this.imageList1.Images.SetKeyName(1, "check_list.jpg");
            this.imageList1.Images.SetKeyName(2, "check_list2.jpg");
            this.imageList1.Images.SetKeyName(3, "diagram.png");
            this.imageList1.Images.SetKeyName(4, "edit.png");
            this.imageList1.Images.SetKeyName(5, "testing.png");
            this.imageList1.Images.SetKeyName(6, "history.png");
            // 
            // tvRules
            // 
            this.tvRules.ActiveNode = null;
            this.tvRules.AdjustItemEvent = null;
            this.tvRules.AllowSelection = false;
            this.tvRules.ClientSearchEvent = null;
            this.tvRules.ClientTextEvent = null;
            this.tvRules.CutNode = null;
            this.tvRules.Debugging = false;
            this.tvRules.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvRules.FolderControlEnabled = true;
            this.tvRules.GetNextIdEvent = null;
            this.tvRules.ImageIndex = 13;
            this.tvRules.ItemCheckedEvent = null;
            this.tvRules.ItemSelectedEvent = null;
            this.tvRules.Location = new System.Drawing.Point(0, 0);
            this.tvRules.Margin = new System.Windows.Forms.Padding(4);
            this.tvRules.Name = "tvRules";
            this.tvRules.ReadOnly = false;
            this.tvRules.SelectedImageIndex = 13;
            this.tvRules.Size = new System.Drawing.Size(278, 568);
            this.tvRules.TabIndex = 0;
            this.tvRules.UseImages = true;
            this.tvRules.VisibleProperties = true;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.tvRules);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel2.Location = new System.Drawing.Point(0, 52);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(278, 568);
            this.panel2.TabIndex = 4;
            // 
            // splitter2
            // 
            this.splitter2.BackColor = System.Drawing.Color.LightSteelBlue;
            this.splitter2.Location = new System.Drawing.Point(278, 52);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(5, 568);
            this.splitter2.TabIndex = 5;
            this.splitter2.TabStop = false;
            // 
            // tabDesigner
            // 
            this.tabDesigner.Controls.Add(this.rulesDebugger1);
            this.tabDesigner.ImageIndex = 4;
            this.tabDesigner.Location = new System.Drawing.Point(4, 4);
            this.tabDesigner.Name = "tabDesigner";
            this.tabDesigner.Padding = new System.Windows.Forms.Padding(3);
            this.tabDesigner.Size = new System.Drawing.Size(786, 541);
            this.tabDesigner.TabIndex = 1;
            this.tabDesigner.Text = "Designer";
            this.tabDesigner.UseVisualStyleBackColor = true;
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(149, 6);
            // 
            // btnRegistration
            // 
            this.btnRegistration.Name = "btnRegistration";
            this.btnRegistration.Size = new System.Drawing.Size(152, 22);
            this.btnRegistration.Text = "Register";
            this.btnRegistration.Click += new System.EventHandler(this.btnRegistration_Click);
            // 
            // frmRuleStudio
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1077, 620);
            this.Controls.Add(this.tabControlDesignerTestCases);
            this.Controls.Add(this.splitter2);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.toolStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmRuleStudio";
            this.Text = "X-RuleStudio";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmRuleStudio_FormClosing);
            this.Load += new System.EventHandler(this.frmRuleStudio_Load);
            this.tabControlDesignerTestCases.ResumeLayout(false);
            this.tabDesigner.ResumeLayout(false);
            this.tabTestCases.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel1.PerformLayout();
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.splitterTestCases.Panel1.ResumeLayout(false);
            this.splitterTestCases.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitterTestCases)).EndInit();
            this.splitterTestCases.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridTestCases)).EndInit();
            this.toolStrip6.ResumeLayout(false);
            this.toolStrip6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridHistoryLog)).EndInit();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.tabControlTestingHistory.ResumeLayout(false);
            this.tabTesting.ResumeLayout(false);
            this.tabHistory.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private CommonControls.RulesDebugger rulesDebugger1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.TabControl tabControlDesignerTestCases;
        private System.Windows.Forms.TabPage tabTestCases;
        private System.Windows.Forms.TabPage tabDesigner;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripButton btnNewTestCase;
        private System.Windows.Forms.ToolStripButton btnRunTestCase;
        private System.Windows.Forms.ToolStripButton btnRemoveTestCase;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton btnStopTestCase;
        private System.Windows.Forms.ToolStripButton btnExit;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton btnRestoreTestCase;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.SplitContainer splitterTestCases;
        private System.Windows.Forms.DataGridView gridHistoryLog;
        private System.Windows.Forms.ToolStrip toolStrip6;
        private System.Windows.Forms.ToolStripButton btnCollapseHistory;
        private System.Windows.Forms.ToolStripButton btnExpandHistory;
        private System.Windows.Forms.ToolStripLabel toolStripLabel4;
        private System.Windows.Forms.Panel panel1;
        private CommonControls.CustomTree tvRules;
        private RulesStudio.VariablesView variablesViewTesting;
        private System.Windows.Forms.TabControl tabControlTestingHistory;
        private System.Windows.Forms.TabPage tabTesting;
        private System.Windows.Forms.TabPage tabHistory;
        private RulesStudio.VariablesView variablesViewHistory;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.DataGridView gridTestCases;
        private System.Windows.Forms.DataGridViewCheckBoxColumn gridColTestCaseEnabled;
        private System.Windows.Forms.DataGridViewTextBoxColumn gridColTestCaseName;
        private FileUtilities.RulesEngine _rulesEngine = new FileUtilities.RulesEngine(null);
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.DataGridViewTextBoxColumn gridColHistoryRunForVersion;
        private System.Windows.Forms.DataGridViewTextBoxColumn gridColHistoryRunStarted;
        private System.Windows.Forms.DataGridViewTextBoxColumn gridColHistoryRunFinished;
        private System.Windows.Forms.DataGridViewTextBoxColumn gridColHistoryRunID;
        private System.Windows.Forms.DataGridViewTextBoxColumn gridColHistoryRunVariables;
        private System.Windows.Forms.DataGridViewTextBoxColumn gridColHistoryRunNotes;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
        private System.Windows.Forms.ToolStripMenuItem btnManageRules;
        private System.Windows.Forms.ToolStripMenuItem btnViewEventLog;
        private System.Windows.Forms.ToolStripMenuItem btnConfiguration;
        private System.Windows.Forms.ToolStripMenuItem btnSecurity;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton2;
        private System.Windows.Forms.ToolStripMenuItem btnAbout;
        private System.Windows.Forms.ToolStripMenuItem btnHelp;
        private System.Windows.Forms.ToolStripMenuItem btnChangePassword;
        private System.Windows.Forms.ToolStripMenuItem btnSystemInfo;
        private System.Windows.Forms.ToolStripButton btnCreateNewRule;
        private System.Windows.Forms.ToolStripButton btnRemoveItem;
        private System.Windows.Forms.ToolStripButton btnSaveItem;
        private System.Windows.Forms.ToolStripButton btnSaveAll;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton3;
        private System.Windows.Forms.ToolStripMenuItem btnFindItem;
        private System.Windows.Forms.ToolStripMenuItem btnFindNextItem;
        private System.Windows.Forms.ToolStripMenuItem btnFindPreviousItem;
        private System.Windows.Forms.ToolStripMenuItem btnCancelFind;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem btnSaveItem2;
        private System.Windows.Forms.ToolStripMenuItem btnSaveAll2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem btnCutItem;
        private System.Windows.Forms.ToolStripMenuItem btnCopyItem;
        private System.Windows.Forms.ToolStripMenuItem btnPasteItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem btnUndo;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton4;
        private System.Windows.Forms.ToolStripMenuItem btnRequestToOverride;
        private System.Windows.Forms.ToolStripMenuItem btnAllowOverride;
        private System.Windows.Forms.ToolStripMenuItem btnViewEditOverrideRequesters;
        private System.Windows.Forms.ToolStripMenuItem btnViewEditOverrideTargets;
        private System.Windows.Forms.ToolStripMenuItem btnCancelOverrideRequest;
        private GenericUtilities.GenericItem _itemRequestingOverride;
        private System.Windows.Forms.ToolStripMenuItem btnPurge;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem btnRestore;
        private FileUtilities.RulesDB _rulesDB = new FileUtilities.RulesDB(true);
        private CommonControls.TreeNavigationHelper _navigator = new CommonControls.TreeNavigationHelper();
        private System.Windows.Forms.ToolStripButton btnRunAllTestCases;
        private GenericUtilities.EventNotification _consoleEvent;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Splitter splitter2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem btnLicense;
        private System.Windows.Forms.ToolStripLabel lblCompanySite;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripMenuItem btnRegistration;

    }
}
