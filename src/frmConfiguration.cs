using System;
using System.Drawing;
using System.Windows.Forms;
using GenericUtilities;

namespace RulesStudio
{
    /// <summary>
    /// Shows the database connection (ConnInfo, without its password) and edits the rule engine's
    /// settings: Optimization (the RE_Optimizer value, "ON" or "OFF") and DuplicatesAllowed. Set
    /// them before the form loads; after OK read the edited values.
    /// </summary>
    public class frmConfiguration : Form
    {
        private ConnectionInfo _connInfo;
        private string _optimization = String.Empty;
        private bool _duplicatesAllowed;

        private GroupBox grpConnection;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private TextBox txtType;
        private TextBox txtServer;
        private TextBox txtCatalog;
        private TextBox txtUsername;
        private GroupBox grpEngine;
        private Label label5;
        private ComboBox cboOptimization;
        private CheckBox chkDuplicatesAllowed;
        private Button btnOK;
        private Button btnCancel;

        public frmConfiguration()
        {
            InitializeComponent();
        }

        public ConnectionInfo ConnInfo
        {
            get { return _connInfo; }
            set { _connInfo = value; }
        }

        public string Optimization
        {
            get { return _optimization; }
            set { _optimization = value; }
        }

        public bool DuplicatesAllowed
        {
            get { return _duplicatesAllowed; }
            set { _duplicatesAllowed = value; }
        }

        private void frmConfiguration_Load(object sender, EventArgs e)
        {
            txtType.Text = _connInfo.Server.Type;
            txtServer.Text = _connInfo.Server.IpAddress;
            txtCatalog.Text = _connInfo.Catalog;
            txtUsername.Text = _connInfo.Server.Username;
            cboOptimization.Text = _optimization;
            chkDuplicatesAllowed.Checked = _duplicatesAllowed;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            _optimization = cboOptimization.Text.Trim();
            _duplicatesAllowed = chkDuplicatesAllowed.Checked;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void InitializeComponent()
        {
            this.grpConnection = new GroupBox();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.txtType = new TextBox();
            this.txtServer = new TextBox();
            this.txtCatalog = new TextBox();
            this.txtUsername = new TextBox();
            this.grpEngine = new GroupBox();
            this.label5 = new Label();
            this.cboOptimization = new ComboBox();
            this.chkDuplicatesAllowed = new CheckBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.grpConnection.SuspendLayout();
            this.grpEngine.SuspendLayout();
            this.SuspendLayout();
            //
            // grpConnection
            //
            this.grpConnection.Controls.Add(this.label1);
            this.grpConnection.Controls.Add(this.txtType);
            this.grpConnection.Controls.Add(this.label2);
            this.grpConnection.Controls.Add(this.txtServer);
            this.grpConnection.Controls.Add(this.label3);
            this.grpConnection.Controls.Add(this.txtCatalog);
            this.grpConnection.Controls.Add(this.label4);
            this.grpConnection.Controls.Add(this.txtUsername);
            this.grpConnection.Location = new Point(12, 12);
            this.grpConnection.Name = "grpConnection";
            this.grpConnection.Size = new Size(300, 130);
            this.grpConnection.TabIndex = 0;
            this.grpConnection.TabStop = false;
            this.grpConnection.Text = "Database Connection";
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Location = new Point(10, 22);
            this.label1.Name = "label1";
            this.label1.Size = new Size(34, 13);
            this.label1.Text = "Type:";
            //
            // txtType
            //
            this.txtType.Location = new Point(90, 19);
            this.txtType.Name = "txtType";
            this.txtType.ReadOnly = true;
            this.txtType.Size = new Size(200, 20);
            this.txtType.TabIndex = 0;
            //
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.Location = new Point(10, 48);
            this.label2.Name = "label2";
            this.label2.Size = new Size(41, 13);
            this.label2.Text = "Server:";
            //
            // txtServer
            //
            this.txtServer.Location = new Point(90, 45);
            this.txtServer.Name = "txtServer";
            this.txtServer.ReadOnly = true;
            this.txtServer.Size = new Size(200, 20);
            this.txtServer.TabIndex = 1;
            //
            // label3
            //
            this.label3.AutoSize = true;
            this.label3.Location = new Point(10, 74);
            this.label3.Name = "label3";
            this.label3.Size = new Size(46, 13);
            this.label3.Text = "Catalog:";
            //
            // txtCatalog
            //
            this.txtCatalog.Location = new Point(90, 71);
            this.txtCatalog.Name = "txtCatalog";
            this.txtCatalog.ReadOnly = true;
            this.txtCatalog.Size = new Size(200, 20);
            this.txtCatalog.TabIndex = 2;
            //
            // label4
            //
            this.label4.AutoSize = true;
            this.label4.Location = new Point(10, 100);
            this.label4.Name = "label4";
            this.label4.Size = new Size(58, 13);
            this.label4.Text = "Username:";
            //
            // txtUsername
            //
            this.txtUsername.Location = new Point(90, 97);
            this.txtUsername.Name = "txtUsername";
            this.txtUsername.ReadOnly = true;
            this.txtUsername.Size = new Size(200, 20);
            this.txtUsername.TabIndex = 3;
            //
            // grpEngine
            //
            this.grpEngine.Controls.Add(this.label5);
            this.grpEngine.Controls.Add(this.cboOptimization);
            this.grpEngine.Controls.Add(this.chkDuplicatesAllowed);
            this.grpEngine.Location = new Point(12, 150);
            this.grpEngine.Name = "grpEngine";
            this.grpEngine.Size = new Size(300, 78);
            this.grpEngine.TabIndex = 1;
            this.grpEngine.TabStop = false;
            this.grpEngine.Text = "Rules Engine";
            //
            // label5
            //
            this.label5.AutoSize = true;
            this.label5.Location = new Point(10, 22);
            this.label5.Name = "label5";
            this.label5.Size = new Size(70, 13);
            this.label5.Text = "Optimization:";
            //
            // cboOptimization
            //
            this.cboOptimization.Items.AddRange(new object[] { "ON", "OFF" });
            this.cboOptimization.Location = new Point(90, 19);
            this.cboOptimization.Name = "cboOptimization";
            this.cboOptimization.Size = new Size(100, 21);
            this.cboOptimization.TabIndex = 0;
            //
            // chkDuplicatesAllowed
            //
            this.chkDuplicatesAllowed.AutoSize = true;
            this.chkDuplicatesAllowed.Location = new Point(13, 50);
            this.chkDuplicatesAllowed.Name = "chkDuplicatesAllowed";
            this.chkDuplicatesAllowed.Size = new Size(115, 17);
            this.chkDuplicatesAllowed.TabIndex = 1;
            this.chkDuplicatesAllowed.Text = "Duplicates allowed";
            this.chkDuplicatesAllowed.UseVisualStyleBackColor = true;
            //
            // btnOK
            //
            this.btnOK.Location = new Point(156, 238);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            //
            // btnCancel
            //
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(237, 238);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            //
            // frmConfiguration
            //
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(324, 273);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.grpEngine);
            this.Controls.Add(this.grpConnection);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmConfiguration";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Configuration";
            this.Load += new EventHandler(this.frmConfiguration_Load);
            this.grpConnection.ResumeLayout(false);
            this.grpConnection.PerformLayout();
            this.grpEngine.ResumeLayout(false);
            this.grpEngine.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
