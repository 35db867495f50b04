/*
 * Sets a new password on the UserProfile passed in through User. The Load handler shows the user's
 * name. OK checks the two entries, shows any failure in red on the form itself and keeps the
 * dialog open. Cancel closes without touching User.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using FileUtilities;
using GenericUtilities;

namespace RulesStudio
{
    /// <summary>
    /// Takes a new password for User, typed twice. OK closes the dialog only when both entries
    /// match and are at least RS_MinimumPasswordLength characters long, and then sets
    /// User.Password to the new password's hash; the caller stores it.
    /// </summary>
    public class frmChangePassword : Form
    {
        /// <summary>
        /// Read for the name on load and given the new hash on OK, so set it through User before
        /// showing the form.
        /// </summary>
        private UserProfile _user;

        private Label lblUser;
        private Label lblNewPassword;
        private TextBox txtNewPassword;
        private Label lblConfirmPassword;
        private TextBox txtConfirmPassword;
        private Label lblError;
        private Button btnOK;
        private Button btnCancel;

        public frmChangePassword()
        {
            InitializeComponent();
        }

        public UserProfile User
        {
            get { return _user; }
            set { _user = value; }
        }

        /// <summary>
        /// Why the entered password cannot be taken; empty when it can.
        /// </summary>
        private string _checkPassword()
        {
            // The mismatch test runs first, so two different short entries report the mismatch,
            // not the length.
            if (txtNewPassword.Text != txtConfirmPassword.Text)
            {
                return "The password and its confirmation differ";
            }

            // The minimum comes from the user symbol, cast to int; with 8, a 7-character password
            // is refused and an 8-character one passes.
            int minimumLength = (int)Utilities.GetNumericValue(Utilities.GetUserSymbol("RS_MinimumPasswordLength"));
            if (txtNewPassword.Text.Length < minimumLength)
            {
                return String.Format("The password must have at least {0} characters", minimumLength);
            }

            // An empty string is the "accepted" signal that btnOK_Click tests by length.
            return String.Empty;
        }

        private void frmChangePassword_Load(object sender, EventArgs e)
        {
            lblUser.Text = String.Format("User: {0}", _user.Name);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The message is stored in the label before the test, so a passing attempt also clears
            // an earlier error.
            lblError.Text = _checkPassword();
            if (lblError.Text.Length > 0)
            {
                return;
            }

            // Written before DialogResult is set, so a caller reading User after ShowDialog
            // returns OK finds the new hash.
            _user.Password = RulesDB.HashPassword(txtNewPassword.Text);
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Enter presses OK and Escape presses Cancel; Cancel needs no handler because its
        /// DialogResult closes the modal dialog.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblUser = new Label();
            this.lblNewPassword = new Label();
            this.txtNewPassword = new TextBox();
            this.lblConfirmPassword = new Label();
            this.txtConfirmPassword = new TextBox();
            this.lblError = new Label();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            //
            // lblUser
            //
            this.lblUser.AutoSize = true;
            this.lblUser.Location = new Point(12, 12);
            this.lblUser.Name = "lblUser";
            this.lblUser.Size = new Size(32, 13);
            this.lblUser.TabIndex = 4;
            this.lblUser.Text = "User:";
            //
            // lblNewPassword
            //
            this.lblNewPassword.AutoSize = true;
            this.lblNewPassword.Location = new Point(12, 39);
            this.lblNewPassword.Name = "lblNewPassword";
            this.lblNewPassword.Size = new Size(81, 13);
            this.lblNewPassword.TabIndex = 5;
            this.lblNewPassword.Text = "New Password:";
            //
            // txtNewPassword
            //
            this.txtNewPassword.Location = new Point(125, 36);
            this.txtNewPassword.Name = "txtNewPassword";
            this.txtNewPassword.PasswordChar = '*';
            this.txtNewPassword.Size = new Size(172, 20);
            this.txtNewPassword.TabIndex = 0;
            //
            // lblConfirmPassword
            //
            this.lblConfirmPassword.AutoSize = true;
            this.lblConfirmPassword.Location = new Point(12, 65);
            this.lblConfirmPassword.Name = "lblConfirmPassword";
            this.lblConfirmPassword.Size = new Size(94, 13);
            this.lblConfirmPassword.TabIndex = 6;
            this.lblConfirmPassword.Text = "Confirm Password:";
            //
            // txtConfirmPassword
            //
            this.txtConfirmPassword.Location = new Point(125, 62);
            this.txtConfirmPassword.Name = "txtConfirmPassword";
            this.txtConfirmPassword.PasswordChar = '*';
            this.txtConfirmPassword.Size = new Size(172, 20);
            this.txtConfirmPassword.TabIndex = 1;
            //
            // lblError
            //
            this.lblError.ForeColor = Color.Red;
            this.lblError.Location = new Point(12, 89);
            this.lblError.Name = "lblError";
            this.lblError.Size = new Size(285, 30);
            this.lblError.TabIndex = 7;
            //
            // btnOK
            //
            this.btnOK.Location = new Point(141, 124);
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
            this.btnCancel.Location = new Point(222, 124);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            //
            // frmChangePassword
            //
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(313, 159);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblError);
            this.Controls.Add(this.txtConfirmPassword);
            this.Controls.Add(this.lblConfirmPassword);
            this.Controls.Add(this.txtNewPassword);
            this.Controls.Add(this.lblNewPassword);
            this.Controls.Add(this.lblUser);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmChangePassword";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Change Password";
            this.Load += new EventHandler(this.frmChangePassword_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
