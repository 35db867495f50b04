/*
 * Collects a new rule set's details and checks the name before closing. btnCreate_Click trims the
 * name, runs the shared name check, and then compares the name with every loaded rule set. Any
 * failure shows a message box and keeps the dialog open. Only a passing name fills the read-only
 * properties, so after Cancel they stay empty and false.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GenericUtilities;
using FileUtilities;

namespace RulesStudio
{
    /// <summary>
    /// Asks the name, description and protection of a new rule set. The name must be a proper
    /// symbol name used by none of the rule sets loaded in Rules (case-insensitive), which must be
    /// set before Create is pressed. After OK read RuleSetName, Description and IsProtected.
    /// </summary>
    public class frmNewRuleSet : Form
    {
        /// <summary>
        /// Only btnCreate_Click reads it, to walk the loaded databases.
        /// </summary>
        private RulesDB _rules;
        private string _ruleSetName = String.Empty;
        private string _description = String.Empty;
        private bool _isProtected;

        private Label label1;
        private TextBox txtRuleSetName;
        private Label label2;
        private TextBox txtDescription;
        private CheckBox chkProtected;
        private Button btnCreate;
        private Button btnCancel;

        public frmNewRuleSet()
        {
            InitializeComponent();
        }

        public RulesDB Rules
        {
            get { return _rules; }
            set { _rules = value; }
        }

        public string RuleSetName
        {
            get { return _ruleSetName; }
        }

        public string Description
        {
            get { return _description; }
        }

        public bool IsProtected
        {
            get { return _isProtected; }
        }

        private void btnCreate_Click(object sender, EventArgs e)
        {
            // The trimmed name is both checked and returned, so " Sales " is tested and stored as
            // "Sales".
            string name = txtRuleSetName.Text.Trim();
            // A non-empty result means rejection; the duplicate scan runs only after this check
            // passes.
            string error = CommonControls.frmNew.CheckName("Rule set", name);
            if (error.Length > 0)
            {
                MessageBox.Show(error);
                return;
            }

            foreach (GenericItemDatabase db in _rules.Databases.Values)
            {
                // Ordinal ignore-case comparison, so "sales" collides with an existing "Sales";
                // the returned name keeps its own casing.
                if (String.Equals(db.RuleSetInfo.Name, name, StringComparison.OrdinalIgnoreCase))
                {
                    MessageBox.Show("A rule set with this name already exists.");
                    return;
                }
            }

            _ruleSetName = name;
            // The description is taken untrimmed, unlike the name.
            _description = txtDescription.Text;
            _isProtected = chkProtected.Checked;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Create is the accept button, so Enter runs the same checks. No Load handler is wired
        /// because nothing is prefilled.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.txtRuleSetName = new TextBox();
            this.label2 = new Label();
            this.txtDescription = new TextBox();
            this.chkProtected = new CheckBox();
            this.btnCreate = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new Size(86, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "Rule Set Name:";
            //
            // txtRuleSetName
            //
            this.txtRuleSetName.Location = new Point(15, 28);
            this.txtRuleSetName.Name = "txtRuleSetName";
            this.txtRuleSetName.Size = new Size(282, 20);
            this.txtRuleSetName.TabIndex = 0;
            //
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 58);
            this.label2.Name = "label2";
            this.label2.Size = new Size(60, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "Description";
            //
            // txtDescription
            //
            this.txtDescription.Location = new Point(15, 74);
            this.txtDescription.Multiline = true;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new Size(282, 86);
            this.txtDescription.TabIndex = 1;
            //
            // chkProtected
            //
            this.chkProtected.AutoSize = true;
            this.chkProtected.Location = new Point(15, 170);
            this.chkProtected.Name = "chkProtected";
            this.chkProtected.Size = new Size(72, 17);
            this.chkProtected.TabIndex = 2;
            this.chkProtected.Text = "Protected";
            this.chkProtected.UseVisualStyleBackColor = true;
            //
            // btnCreate
            //
            this.btnCreate.Location = new Point(141, 200);
            this.btnCreate.Name = "btnCreate";
            this.btnCreate.Size = new Size(75, 23);
            this.btnCreate.TabIndex = 3;
            this.btnCreate.Text = "Create";
            this.btnCreate.UseVisualStyleBackColor = true;
            this.btnCreate.Click += new EventHandler(this.btnCreate_Click);
            //
            // btnCancel
            //
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(222, 200);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            //
            // frmNewRuleSet
            //
            this.AcceptButton = this.btnCreate;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(313, 235);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnCreate);
            this.Controls.Add(this.chkProtected);
            this.Controls.Add(this.txtDescription);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtRuleSetName);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmNewRuleSet";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Create New Rule Set";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
