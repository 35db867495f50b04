namespace RulesStudio
{
    using System.ComponentModel;
    using System.Windows.Forms;

    public partial class VariablesView : UserControl
    {
        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VariablesView));
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.gridTestCaseParameters = new System.Windows.Forms.DataGridView();
            this.gridColTestCaseParameterName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gridColTestCaseParameterBrowse = new System.Windows.Forms.DataGridViewImageColumn();
            this.gridColTestCaseParameterClear = new System.Windows.Forms.DataGridViewImageColumn();
            this.gridColTestCaseParameterValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gridColTestCaseParameterData = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gridColTestCaseParameterOriginalData = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.toolStrip3 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.splitContainer4 = new System.Windows.Forms.SplitContainer();
            this.gridTestCaseExpectedResults = new System.Windows.Forms.DataGridView();
            this.gridColTestCaseExpectedResultEnabled = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.gridColTestCaseExpectedResultName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gridColTestCaseExpectedResultValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gridColTestCaseExpectedResultOriginalData = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.toolStrip4 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.gridTestCaseActualResults = new System.Windows.Forms.DataGridView();
            this.gridColTestCaseActualResult = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gridColTestCaseActualResultName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gridColTestCaseActualResultValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gridColTestCaseActualResultOriginalData = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.toolStrip5 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
            this.panelNotes = new System.Windows.Forms.Panel();
            this.lblNotes = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.splitter1 = new System.Windows.Forms.Splitter();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).BeginInit();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridTestCaseParameters)).BeginInit();
            this.toolStrip3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer4)).BeginInit();
            this.splitContainer4.Panel1.SuspendLayout();
            this.splitContainer4.Panel2.SuspendLayout();
            this.splitContainer4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridTestCaseExpectedResults)).BeginInit();
            this.toolStrip4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridTestCaseActualResults)).BeginInit();
            this.toolStrip5.SuspendLayout();
            this.panelNotes.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer3
            // 
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.Location = new System.Drawing.Point(0, 0);
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer3.Panel1
            // 
            this.splitContainer3.Panel1.Controls.Add(this.gridTestCaseParameters);
            this.splitContainer3.Panel1.Controls.Add(this.toolStrip3);
            // 
            // splitContainer3.Panel2
            // 
            this.splitContainer3.Panel2.Controls.Add(this.splitContainer4);
            this.splitContainer3.Size = new System.Drawing.Size(785, 362);
            this.splitContainer3.SplitterDistance = 91;
            this.splitContainer3.TabIndex = 4;
            // 
            // gridTestCaseParameters
            // 
            this.gridTestCaseParameters.AllowUserToAddRows = false;
            this.gridTestCaseParameters.AllowUserToDeleteRows = false;
            this.gridTestCaseParameters.AllowUserToResizeRows = false;
            this.gridTestCaseParameters.BackgroundColor = System.Drawing.SystemColors.Window;
            this.gridTestCaseParameters.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridTestCaseParameters.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.gridColTestCaseParameterName,
            this.gridColTestCaseParameterBrowse,
            this.gridColTestCaseParameterClear,
            this.gridColTestCaseParameterValue,
            this.gridColTestCaseParameterData,
            this.gridColTestCaseParameterOriginalData});
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gridTestCaseParameters.DefaultCellStyle = dataGridViewCellStyle1;
            this.gridTestCaseParameters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridTestCaseParameters.GridColor = System.Drawing.Color.WhiteSmoke;
            this.gridTestCaseParameters.Location = new System.Drawing.Point(0, 25);
            this.gridTestCaseParameters.MultiSelect = false;
            this.gridTestCaseParameters.Name = "gridTestCaseParameters";
            this.gridTestCaseParameters.RowHeadersVisible = false;
            this.gridTestCaseParameters.Size = new System.Drawing.Size(785, 66);
            this.gridTestCaseParameters.TabIndex = 0;
            this.gridTestCaseParameters.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridTestCaseParameters_CellEndEdit);
            this.gridTestCaseParameters.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.gridTestCaseParameters_CellMouseClick);
            this.gridTestCaseParameters.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridTestCaseParameters_CellValueChanged);
            // 
            // gridColTestCaseParameterName
            // 
            this.gridColTestCaseParameterName.HeaderText = "Symbol";
            this.gridColTestCaseParameterName.Name = "gridColTestCaseParameterName";
            this.gridColTestCaseParameterName.ReadOnly = true;
            this.gridColTestCaseParameterName.Width = 150;
            // 
            // gridColTestCaseParameterBrowse
            // 
            this.gridColTestCaseParameterBrowse.HeaderText = "";
            this.gridColTestCaseParameterBrowse.Image = ((System.Drawing.Image)(resources.GetObject("gridColTestCaseParameterBrowse.Image")));
            this.gridColTestCaseParameterBrowse.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Stretch;
            this.gridColTestCaseParameterBrowse.Name = "gridColTestCaseParameterBrowse";
            this.gridColTestCaseParameterBrowse.ReadOnly = true;
            this.gridColTestCaseParameterBrowse.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.gridColTestCaseParameterBrowse.Width = 22;
            // 
            // gridColTestCaseParameterClear
            // 
            this.gridColTestCaseParameterClear.HeaderText = "";
            this.gridColTestCaseParameterClear.Image = ((System.Drawing.Image)(resources.GetObject("gridColTestCaseParameterClear.Image")));
            this.gridColTestCaseParameterClear.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Stretch;
            this.gridColTestCaseParameterClear.Name = "gridColTestCaseParameterClear";
            this.gridColTestCaseParameterClear.ReadOnly = true;
            this.gridColTestCaseParameterClear.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.gridColTestCaseParameterClear.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.gridColTestCaseParameterClear.Width = 22;
            // 
            // gridColTestCaseParameterValue
            // 
            this.gridColTestCaseParameterValue.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.gridColTestCaseParameterValue.HeaderText = "Value";
            this.gridColTestCaseParameterValue.Name = "gridColTestCaseParameterValue";
            // 
            // gridColTestCaseParameterData
            // 
            this.gridColTestCaseParameterData.HeaderText = "Data";
            this.gridColTestCaseParameterData.Name = "gridColTestCaseParameterData";
            this.gridColTestCaseParameterData.ReadOnly = true;
            this.gridColTestCaseParameterData.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.gridColTestCaseParameterData.Visible = false;
            // 
            // gridColTestCaseParameterOriginalData
            // 
            this.gridColTestCaseParameterOriginalData.HeaderText = "Original Data";
            this.gridColTestCaseParameterOriginalData.Name = "gridColTestCaseParameterOriginalData";
            this.gridColTestCaseParameterOriginalData.ReadOnly = true;
            this.gridColTestCaseParameterOriginalData.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.gridColTestCaseParameterOriginalData.Visible = false;
            // 
            // toolStrip3
            // 
            this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1});
            this.toolStrip3.Location = new System.Drawing.Point(0, 0);
            this.toolStrip3.Name = "toolStrip3";
            this.toolStrip3.Size = new System.Drawing.Size(785, 25);
            this.toolStrip3.TabIndex = 3;
            this.toolStrip3.Text = "toolStrip3";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.toolStripLabel1.ForeColor = System.Drawing.Color.Blue;
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(106, 22);
            this.toolStripLabel1.Text = "input parameters";
            // 
            // splitContainer4
            // 
            this.splitContainer4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer4.Location = new System.Drawing.Point(0, 0);
            this.splitContainer4.Name = "splitContainer4";
            this.splitContainer4.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer4.Panel1
            // 
            this.splitContainer4.Panel1.Controls.Add(this.gridTestCaseExpectedResults);
            this.splitContainer4.Panel1.Controls.Add(this.toolStrip4);
            // 
            // splitContainer4.Panel2
            // 
            this.splitContainer4.Panel2.Controls.Add(this.gridTestCaseActualResults);
            this.splitContainer4.Panel2.Controls.Add(this.toolStrip5);
            this.splitContainer4.Size = new System.Drawing.Size(785, 267);
            this.splitContainer4.SplitterDistance = 133;
            this.splitContainer4.TabIndex = 5;
            // 
            // gridTestCaseExpectedResults
            // 
            this.gridTestCaseExpectedResults.AllowUserToAddRows = false;
            this.gridTestCaseExpectedResults.AllowUserToDeleteRows = false;
            this.gridTestCaseExpectedResults.AllowUserToResizeRows = false;
            this.gridTestCaseExpectedResults.BackgroundColor = System.Drawing.SystemColors.Window;
            this.gridTestCaseExpectedResults.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridTestCaseExpectedResults.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.gridColTestCaseExpectedResultEnabled,
            this.gridColTestCaseExpectedResultName,
            this.gridColTestCaseExpectedResultValue,
            this.gridColTestCaseExpectedResultOriginalData});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gridTestCaseExpectedResults.DefaultCellStyle = dataGridViewCellStyle2;
            this.gridTestCaseExpectedResults.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridTestCaseExpectedResults.GridColor = System.Drawing.Color.WhiteSmoke;
            this.gridTestCaseExpectedResults.Location = new System.Drawing.Point(0, 25);
            this.gridTestCaseExpectedResults.MultiSelect = false;
            this.gridTestCaseExpectedResults.Name = "gridTestCaseExpectedResults";
            this.gridTestCaseExpectedResults.RowHeadersVisible = false;
            this.gridTestCaseExpectedResults.Size = new System.Drawing.Size(785, 108);
            this.gridTestCaseExpectedResults.TabIndex = 1;
            this.gridTestCaseExpectedResults.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridTestCaseExpectedResults_CellClick);
            this.gridTestCaseExpectedResults.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridTestCaseExpectedResults_CellEndEdit);
            this.gridTestCaseExpectedResults.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridTestCaseExpectedResults_CellValueChanged);
            // 
            // gridColTestCaseExpectedResultEnabled
            // 
            this.gridColTestCaseExpectedResultEnabled.HeaderText = "Enabled";
            this.gridColTestCaseExpectedResultEnabled.Name = "gridColTestCaseExpectedResultEnabled";
            this.gridColTestCaseExpectedResultEnabled.Width = 50;
            // 
            // gridColTestCaseExpectedResultName
            // 
            this.gridColTestCaseExpectedResultName.HeaderText = "Symbol";
            this.gridColTestCaseExpectedResultName.Name = "gridColTestCaseExpectedResultName";
            this.gridColTestCaseExpectedResultName.ReadOnly = true;
            this.gridColTestCaseExpectedResultName.Width = 150;
            // 
            // gridColTestCaseExpectedResultValue
            // 
            this.gridColTestCaseExpectedResultValue.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.gridColTestCaseExpectedResultValue.HeaderText = "Value";
            this.gridColTestCaseExpectedResultValue.Name = "gridColTestCaseExpectedResultValue";
            // 
            // gridColTestCaseExpectedResultOriginalData
            // 
            this.gridColTestCaseExpectedResultOriginalData.HeaderText = "Original Data";
            this.gridColTestCaseExpectedResultOriginalData.Name = "gridColTestCaseExpectedResultOriginalData";
            this.gridColTestCaseExpectedResultOriginalData.ReadOnly = true;
            this.gridColTestCaseExpectedResultOriginalData.Visible = false;
            // 
            // toolStrip4
            // 
            this.toolStrip4.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel2});
            this.toolStrip4.Location = new System.Drawing.Point(0, 0);
            this.toolStrip4.Name = "toolStrip4";
            this.toolStrip4.Size = new System.Drawing.Size(785, 25);
            this.toolStrip4.TabIndex = 4;
            this.toolStrip4.Text = "toolStrip4";
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.toolStripLabel2.ForeColor = System.Drawing.Color.Blue;
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(102, 22);
            this.toolStripLabel2.Text = "expected results";
            // 
            // gridTestCaseActualResults
            // 
            this.gridTestCaseActualResults.AllowUserToAddRows = false;
            this.gridTestCaseActualResults.AllowUserToDeleteRows = false;
            this.gridTestCaseActualResults.AllowUserToResizeRows = false;
            this.gridTestCaseActualResults.BackgroundColor = System.Drawing.SystemColors.Window;
            this.gridTestCaseActualResults.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridTestCaseActualResults.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.gridColTestCaseActualResult,
            this.gridColTestCaseActualResultName,
            this.gridColTestCaseActualResultValue,
            this.gridColTestCaseActualResultOriginalData});
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gridTestCaseActualResults.DefaultCellStyle = dataGridViewCellStyle3;
            this.gridTestCaseActualResults.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridTestCaseActualResults.GridColor = System.Drawing.Color.WhiteSmoke;
            this.gridTestCaseActualResults.Location = new System.Drawing.Point(0, 25);
            this.gridTestCaseActualResults.MultiSelect = false;
            this.gridTestCaseActualResults.Name = "gridTestCaseActualResults";
            this.gridTestCaseActualResults.ReadOnly = true;
            this.gridTestCaseActualResults.RowHeadersVisible = false;
            this.gridTestCaseActualResults.RowTemplate.Height = 20;
            this.gridTestCaseActualResults.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridTestCaseActualResults.Size = new System.Drawing.Size(785, 105);
            this.gridTestCaseActualResults.TabIndex = 2;
            // 
            // gridColTestCaseActualResult
            // 
            this.gridColTestCaseActualResult.HeaderText = "Result";
            this.gridColTestCaseActualResult.Name = "gridColTestCaseActualResult";
            this.gridColTestCaseActualResult.ReadOnly = true;
            this.gridColTestCaseActualResult.Width = 50;
            // 
            // gridColTestCaseActualResultName
            // 
            this.gridColTestCaseActualResultName.HeaderText = "Symbol";
            this.gridColTestCaseActualResultName.Name = "gridColTestCaseActualResultName";
            this.gridColTestCaseActualResultName.ReadOnly = true;
            this.gridColTestCaseActualResultName.Width = 150;
            // 
            // gridColTestCaseActualResultValue
            // 
            this.gridColTestCaseActualResultValue.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.gridColTestCaseActualResultValue.HeaderText = "Value";
            this.gridColTestCaseActualResultValue.Name = "gridColTestCaseActualResultValue";
            this.gridColTestCaseActualResultValue.ReadOnly = true;
            // 
            // gridColTestCaseActualResultOriginalData
            // 
            this.gridColTestCaseActualResultOriginalData.HeaderText = "Original Data";
            this.gridColTestCaseActualResultOriginalData.Name = "gridColTestCaseActualResultOriginalData";
            this.gridColTestCaseActualResultOriginalData.ReadOnly = true;
            this.gridColTestCaseActualResultOriginalData.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.gridColTestCaseActualResultOriginalData.Visible = false;
            // 
            // toolStrip5
            // 
            this.toolStrip5.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel3});
            this.toolStrip5.Location = new System.Drawing.Point(0, 0);
            this.toolStrip5.Name = "toolStrip5";
            this.toolStrip5.Size = new System.Drawing.Size(785, 25);
            this.toolStrip5.TabIndex = 0;
            this.toolStrip5.Text = "toolStrip5";
            // 
            // toolStripLabel3
            // 
            this.toolStripLabel3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.toolStripLabel3.ForeColor = System.Drawing.Color.Blue;
            this.toolStripLabel3.Name = "toolStripLabel3";
            this.toolStripLabel3.Size = new System.Drawing.Size(84, 22);
            this.toolStripLabel3.Text = "actual results";
            // 
            // panelNotes
            // 
            this.panelNotes.BackColor = System.Drawing.SystemColors.Window;
            this.panelNotes.Controls.Add(this.lblNotes);
            this.panelNotes.Controls.Add(this.panel2);
            this.panelNotes.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelNotes.Location = new System.Drawing.Point(0, 365);
            this.panelNotes.Name = "panelNotes";
            this.panelNotes.Size = new System.Drawing.Size(785, 188);
            this.panelNotes.TabIndex = 5;
            this.panelNotes.Visible = false;
            // 
            // lblNotes
            // 
            this.lblNotes.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lblNotes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblNotes.Location = new System.Drawing.Point(0, 21);
            this.lblNotes.Name = "lblNotes";
            this.lblNotes.Size = new System.Drawing.Size(785, 167);
            this.lblNotes.TabIndex = 1;
            this.lblNotes.Text = "label2";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel2.Controls.Add(this.label1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(785, 21);
            this.panel2.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.Blue;
            this.label1.Location = new System.Drawing.Point(2, 1);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(110, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "notes from the run";
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter1.Location = new System.Drawing.Point(0, 362);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(785, 3);
            this.splitter1.TabIndex = 6;
            this.splitter1.TabStop = false;
            // 
            // VariablesView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer3);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.panelNotes);
            this.Name = "VariablesView";
            this.Size = new System.Drawing.Size(785, 553);
            this.Load += new System.EventHandler(this.VariablesView_Load);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel1.PerformLayout();
            this.splitContainer3.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).EndInit();
            this.splitContainer3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridTestCaseParameters)).EndInit();
            this.toolStrip3.ResumeLayout(false);
            this.toolStrip3.PerformLayout();
            this.splitContainer4.Panel1.ResumeLayout(false);
            this.splitContainer4.Panel1.PerformLayout();
            this.splitContainer4.Panel2.ResumeLayout(false);
            this.splitContainer4.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer4)).EndInit();
            this.splitContainer4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridTestCaseExpectedResults)).EndInit();
            this.toolStrip4.ResumeLayout(false);
            this.toolStrip4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridTestCaseActualResults)).EndInit();
            this.toolStrip5.ResumeLayout(false);
            this.toolStrip5.PerformLayout();
            this.panelNotes.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private SplitContainer splitContainer3;
        private DataGridView gridTestCaseParameters;
        private ToolStrip toolStrip3;
        private ToolStripLabel toolStripLabel1;
        private SplitContainer splitContainer4;
        private DataGridView gridTestCaseExpectedResults;
        private ToolStrip toolStrip4;
        private ToolStripLabel toolStripLabel2;
        private DataGridView gridTestCaseActualResults;
        private ToolStrip toolStrip5;
        private ToolStripLabel toolStripLabel3;
        private Panel panelNotes;
        private Label lblNotes;
        private Panel panel2;
        private Label label1;
        private Splitter splitter1;
        private DataGridViewCheckBoxColumn gridColTestCaseExpectedResultEnabled;
        private DataGridViewTextBoxColumn gridColTestCaseExpectedResultName;
        private DataGridViewTextBoxColumn gridColTestCaseExpectedResultValue;
        private DataGridViewTextBoxColumn gridColTestCaseExpectedResultOriginalData;
        private DataGridViewTextBoxColumn gridColTestCaseActualResult;
        private DataGridViewTextBoxColumn gridColTestCaseActualResultName;
        private DataGridViewTextBoxColumn gridColTestCaseActualResultValue;
        private DataGridViewTextBoxColumn gridColTestCaseActualResultOriginalData;
        private DataGridViewTextBoxColumn gridColTestCaseParameterName;
        private DataGridViewImageColumn gridColTestCaseParameterBrowse;
        private DataGridViewImageColumn gridColTestCaseParameterClear;
        private DataGridViewTextBoxColumn gridColTestCaseParameterValue;
        private DataGridViewTextBoxColumn gridColTestCaseParameterData;
        private DataGridViewTextBoxColumn gridColTestCaseParameterOriginalData;
    }
}
