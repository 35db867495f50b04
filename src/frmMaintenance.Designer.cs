namespace RulesStudio
{
    partial class frmMaintenance
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMaintenance));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabManageRules = new System.Windows.Forms.TabPage();
            this.customTreeEx1 = new CommonControls.CustomTreeEx();
            this.tabPurge = new System.Windows.Forms.TabPage();
            this.customTreeEx2 = new CommonControls.CustomTreeEx();
            this.tabEventLog = new System.Windows.Forms.TabPage();
            this.gridEventLog = new System.Windows.Forms.DataGridView();
            this.gridColCreated = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gridColEventType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gridColEventDetails = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnViewGO = new System.Windows.Forms.Button();
            this.btnViewToDate = new System.Windows.Forms.Button();
            this.btnViewFromDate = new System.Windows.Forms.Button();
            this.txtViewToDate = new System.Windows.Forms.TextBox();
            this.txtViewFromDate = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnSave = new System.Windows.Forms.ToolStripButton();
            this.btnNewRuleSet = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnCancel = new System.Windows.Forms.ToolStripButton();
            this.btnOK = new System.Windows.Forms.ToolStripButton();
            this.tabControl1.SuspendLayout();
            this.tabManageRules.SuspendLayout();
            this.tabPurge.SuspendLayout();
            this.tabEventLog.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridEventLog)).BeginInit();
            this.panel1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.tabControl1.Controls.Add(this.tabManageRules);
            this.tabControl1.Controls.Add(this.tabPurge);
            this.tabControl1.Controls.Add(this.tabEventLog);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 36);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(698, 481);
            this.tabControl1.TabIndex = 1;
            // 
            // tabManageRules
            // 
            this.tabManageRules.Controls.Add(this.customTreeEx1);
            this.tabManageRules.Location = new System.Drawing.Point(4, 4);
            this.tabManageRules.Name = "tabManageRules";
            this.tabManageRules.Padding = new System.Windows.Forms.Padding(3);
            this.tabManageRules.Size = new System.Drawing.Size(690, 455);
            this.tabManageRules.TabIndex = 0;
            this.tabManageRules.Text = "Manage Rules";
            this.tabManageRules.UseVisualStyleBackColor = true;
            // 
            // customTreeEx1
            // 
            this.customTreeEx1.AllowSelection = false;
            this.customTreeEx1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.customTreeEx1.ItemSelectionChangedEvent = null;
            this.customTreeEx1.Location = new System.Drawing.Point(3, 3);
            this.customTreeEx1.Name = "customTreeEx1";
            this.customTreeEx1.ReadOnly = false;
            this.customTreeEx1.Size = new System.Drawing.Size(684, 449);
            this.customTreeEx1.TabIndex = 0;
            this.customTreeEx1.ValueChangeEvent = null;
            // 
            // tabPurge
            // 
            this.tabPurge.Controls.Add(this.customTreeEx2);
            this.tabPurge.Location = new System.Drawing.Point(4, 4);
            this.tabPurge.Name = "tabPurge";
            this.tabPurge.Padding = new System.Windows.Forms.Padding(3);
            this.tabPurge.Size = new System.Drawing.Size(690, 455);
            this.tabPurge.TabIndex = 2;
            this.tabPurge.Text = "Purge";
            this.tabPurge.UseVisualStyleBackColor = true;
            // 
            // customTreeEx2
            // 
            this.customTreeEx2.AllowSelection = false;
            this.customTreeEx2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.customTreeEx2.ItemSelectionChangedEvent = null;
            this.customTreeEx2.Location = new System.Drawing.Point(3, 3);
            this.customTreeEx2.Name = "customTreeEx2";
            this.customTreeEx2.ReadOnly = false;
            this.customTreeEx2.Size = new System.Drawing.Size(684, 449);
            this.customTreeEx2.TabIndex = 0;
            this.customTreeEx2.ValueChangeEvent = null;
            // 
            // tabEventLog
            // 
            this.tabEventLog.Controls.Add(this.gridEventLog);
            this.tabEventLog.Controls.Add(this.panel1);
            this.tabEventLog.Location = new System.Drawing.Point(4, 4);
            this.tabEventLog.Name = "tabEventLog";
            this.tabEventLog.Size = new System.Drawing.Size(690, 455);
            this.tabEventLog.TabIndex = 1;
            this.tabEventLog.Text = "Event Log";
            this.tabEventLog.UseVisualStyleBackColor = true;
            // 
            // gridEventLog
            // 
            this.gridEventLog.AllowUserToAddRows = false;
            this.gridEventLog.AllowUserToDeleteRows = false;
            this.gridEventLog.AllowUserToOrderColumns = true;
            this.gridEventLog.AllowUserToResizeRows = false;
            this.gridEventLog.BackgroundColor = System.Drawing.SystemColors.Window;
            this.gridEventLog.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridEventLog.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.gridColCreated,
            this.gridColEventType,
            this.gridColEventDetails});
            this.gridEventLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridEventLog.GridColor = System.Drawing.Color.WhiteSmoke;
            this.gridEventLog.Location = new System.Drawing.Point(0, 48);
            this.gridEventLog.MultiSelect = false;
            this.gridEventLog.Name = "gridEventLog";
            this.gridEventLog.ReadOnly = true;
            this.gridEventLog.RowHeadersVisible = false;
            this.gridEventLog.RowTemplate.Height = 18;
            this.gridEventLog.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridEventLog.Size = new System.Drawing.Size(690, 407);
            this.gridEventLog.TabIndex = 0;
            // 
            // gridColCreated
            // 
            this.gridColCreated.HeaderText = "Created";
            this.gridColCreated.Name = "gridColCreated";
            this.gridColCreated.ReadOnly = true;
            this.gridColCreated.Width = 150;
            // 
            // gridColEventType
            // 
            this.gridColEventType.HeaderText = "Event Type";
            this.gridColEventType.Name = "gridColEventType";
            this.gridColEventType.ReadOnly = true;
            this.gridColEventType.Width = 130;
            // 
            // gridColEventDetails
            // 
            this.gridColEventDetails.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.gridColEventDetails.HeaderText = "Event Details";
            this.gridColEventDetails.Name = "gridColEventDetails";
            this.gridColEventDetails.ReadOnly = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnViewGO);
            this.panel1.Controls.Add(this.btnViewToDate);
            this.panel1.Controls.Add(this.btnViewFromDate);
            this.panel1.Controls.Add(this.txtViewToDate);
            this.panel1.Controls.Add(this.txtViewFromDate);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(690, 48);
            this.panel1.TabIndex = 1;
            // 
            // btnViewGO
            // 
            this.btnViewGO.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnViewGO.Location = new System.Drawing.Point(395, 20);
            this.btnViewGO.Name = "btnViewGO";
            this.btnViewGO.Size = new System.Drawing.Size(35, 20);
            this.btnViewGO.TabIndex = 36;
            this.btnViewGO.Text = "GO";
            this.btnViewGO.UseVisualStyleBackColor = true;
            this.btnViewGO.Click += new System.EventHandler(this.btnViewGO_Click);
            // 
            // btnViewToDate
            // 
            this.btnViewToDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnViewToDate.Location = new System.Drawing.Point(343, 21);
            this.btnViewToDate.Name = "btnViewToDate";
            this.btnViewToDate.Size = new System.Drawing.Size(28, 20);
            this.btnViewToDate.TabIndex = 35;
            this.btnViewToDate.Text = "...";
            this.btnViewToDate.UseVisualStyleBackColor = true;
            this.btnViewToDate.Click += new System.EventHandler(this.btnViewToDate_Click);
            // 
            // btnViewFromDate
            // 
            this.btnViewFromDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnViewFromDate.Location = new System.Drawing.Point(146, 21);
            this.btnViewFromDate.Name = "btnViewFromDate";
            this.btnViewFromDate.Size = new System.Drawing.Size(28, 20);
            this.btnViewFromDate.TabIndex = 34;
            this.btnViewFromDate.Text = "...";
            this.btnViewFromDate.UseVisualStyleBackColor = true;
            this.btnViewFromDate.Click += new System.EventHandler(this.btnViewFromDate_Click);
            // 
            // txtViewToDate
            // 
            this.txtViewToDate.Location = new System.Drawing.Point(205, 21);
            this.txtViewToDate.Name = "txtViewToDate";
            this.txtViewToDate.Size = new System.Drawing.Size(137, 20);
            this.txtViewToDate.TabIndex = 3;
            // 
            // txtViewFromDate
            // 
            this.txtViewFromDate.Location = new System.Drawing.Point(7, 21);
            this.txtViewFromDate.Name = "txtViewFromDate";
            this.txtViewFromDate.Size = new System.Drawing.Size(138, 20);
            this.txtViewFromDate.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(202, 4);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(20, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "To";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(4, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(30, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "From";
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnSave,
            this.btnNewRuleSet,
            this.toolStripSeparator1,
            this.btnCancel,
            this.btnOK});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(698, 36);
            this.toolStrip1.TabIndex = 2;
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
            this.btnSave.ToolTipText = "Save pending changes";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnNewRuleSet
            // 
            this.btnNewRuleSet.Image = ((System.Drawing.Image)(resources.GetObject("btnNewRuleSet.Image")));
            this.btnNewRuleSet.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnNewRuleSet.Name = "btnNewRuleSet";
            this.btnNewRuleSet.Size = new System.Drawing.Size(72, 33);
            this.btnNewRuleSet.Text = "New RuleSet";
            this.btnNewRuleSet.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnNewRuleSet.Click += new System.EventHandler(this.btnNewRuleSet_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 36);
            // 
            // btnCancel
            // 
            this.btnCancel.Image = ((System.Drawing.Image)(resources.GetObject("btnCancel.Image")));
            this.btnCancel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(43, 33);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnCancel.ToolTipText = "Exit maintenance";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Image = ((System.Drawing.Image)(resources.GetObject("btnOK.Image")));
            this.btnOK.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(25, 33);
            this.btnOK.Text = "OK";
            this.btnOK.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnOK.ToolTipText = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // frmMaintenance
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(698, 517);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.toolStrip1);
            this.MinimizeBox = false;
            this.Name = "frmMaintenance";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Maintenance";
            this.Load += new System.EventHandler(this.frmMaintenance_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabManageRules.ResumeLayout(false);
            this.tabPurge.ResumeLayout(false);
            this.tabEventLog.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridEventLog)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabManageRules;
        private CommonControls.CustomTreeEx customTreeEx1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton btnCancel;
        private System.Windows.Forms.TabPage tabEventLog;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox txtViewToDate;
        private System.Windows.Forms.TextBox txtViewFromDate;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DataGridView gridEventLog;
        private System.Windows.Forms.Button btnViewToDate;
        private System.Windows.Forms.Button btnViewFromDate;
        private System.Windows.Forms.Button btnViewGO;
        private System.Windows.Forms.ToolStripButton btnSave;
        private System.Windows.Forms.DataGridViewTextBoxColumn gridColCreated;
        private System.Windows.Forms.DataGridViewTextBoxColumn gridColEventType;
        private System.Windows.Forms.DataGridViewTextBoxColumn gridColEventDetails;
        private System.Windows.Forms.TabPage tabPurge;
        private CommonControls.CustomTreeEx customTreeEx2;
        private System.Windows.Forms.ToolStripButton btnNewRuleSet;
        private System.Windows.Forms.ToolStripButton btnOK;
    }
}
