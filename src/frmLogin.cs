/*
 * Collects login credentials in a modal dialog whose caption is built from the module name.
 * Callers may prefill Username and Password and pass the last failure in ErrorMessage. The Load
 * handler copies these into the controls and hides the error and connection labels when there is
 * nothing to show. OK copies the entries back into the properties before closing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using GenericUtilities;

namespace RulesStudio
{
    /// <summary>
    /// Asks for a username and password. ErrorMessage, when set, is shown in red (the previous
    /// attempt's failure); ConnInfo, when set, names the server and catalog being logged in to.
    /// OK returns DialogResult.OK with Username (trimmed) and Password (as typed); Cancel returns
    /// DialogResult.Cancel.
    /// </summary>
    public class frmLogin : Form
    {
        private ConnectionInfo _connInfo;
        private string _errorMessage = String.Empty;
        private string _username = String.Empty;
        private string _password = String.Empty;

        private Label lblUsername;
        private TextBox txtUsername;
        private Label lblPassword;
        private TextBox txtPassword;
        private Label lblError;
        private Label lblConnection;
        private Button btnOK;
        private Button btnCancel;

        public frmLogin(string moduleName)
        {
            InitializeComponent();
            // Must follow InitializeComponent, which sets the caption to "Login"; a module name
            // "Studio" gives "Studio Login".
            Text = String.Format("{0} Login", moduleName);
        }

        public ConnectionInfo ConnInfo
        {
            get { return _connInfo; }
            set { _connInfo = value; }
        }

        public string ErrorMessage
        {
            get { return _errorMessage; }
            set { _errorMessage = value; }
        }

        public string Username
        {
            get { return _username; }
            set { _username = value; }
        }

        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        private void frmLogin_Load(object sender, EventArgs e)
        {
            txtUsername.Text = _username;
            txtPassword.Text = _password;
            lblError.Text = _errorMessage;
            // A null or empty message keeps the red label hidden, as on a first attempt.
            lblError.Visible = !String.IsNullOrEmpty(_errorMessage);
            // ConnInfo is optional: when it is null the label stays hidden and Server is never
            // read.
            if (_connInfo != null)
            {
                lblConnection.Text = String.Format("Server: {0}   Catalog: {1}", _connInfo.Server.IpAddress, _connInfo.Catalog);
            }
            lblConnection.Visible = _connInfo != null;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Only the username is trimmed; spaces count as part of the password, so " ab " stays
            // four characters.
            _username = txtUsername.Text.Trim();
            _password = txtPassword.Text;
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// The error label sits between the password box and the buttons, with the connection line
        /// in small gray text below them.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblUsername = new Label();
            this.txtUsername = new TextBox();
            this.lblPassword = new Label();
            this.txtPassword = new TextBox();
            this.lblError = new Label();
            this.lblConnection = new Label();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            //
            // lblUsername
            //
            this.lblUsername.AutoSize = true;
            this.lblUsername.Location = new Point(12, 15);
            this.lblUsername.Name = "lblUsername";
            this.lblUsername.Size = new Size(58, 13);
            this.lblUsername.TabIndex = 4;
            this.lblUsername.Text = "Username:";
            //
            // txtUsername
            //
            this.txtUsername.Location = new Point(85, 12);
            this.txtUsername.Name = "txtUsername";
            this.txtUsername.Size = new Size(212, 20);
            this.txtUsername.TabIndex = 0;
            //
            // lblPassword
            //
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new Point(12, 41);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new Size(56, 13);
            this.lblPassword.TabIndex = 5;
            this.lblPassword.Text = "Password:";
            //
            // txtPassword
            //
            this.txtPassword.Location = new Point(85, 38);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new Size(212, 20);
            this.txtPassword.TabIndex = 1;
            //
            // lblError
            //
            this.lblError.ForeColor = Color.Red;
            this.lblError.Location = new Point(12, 66);
            this.lblError.Name = "lblError";
            this.lblError.Size = new Size(285, 17);
            this.lblError.TabIndex = 6;
            //
            // lblConnection
            //
            this.lblConnection.Font = new Font("Microsoft Sans Serif", 7F);
            this.lblConnection.ForeColor = SystemColors.GrayText;
            this.lblConnection.Location = new Point(12, 114);
            this.lblConnection.Name = "lblConnection";
            this.lblConnection.Size = new Size(285, 13);
            this.lblConnection.TabIndex = 7;
            //
            // btnOK
            //
            this.btnOK.Location = new Point(141, 86);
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
            this.btnCancel.Location = new Point(222, 86);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            //
            // frmLogin
            //
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(313, 133);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblConnection);
            this.Controls.Add(this.lblError);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.txtUsername);
            this.Controls.Add(this.lblUsername);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLogin";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Login";
            this.Load += new EventHandler(this.frmLogin_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
