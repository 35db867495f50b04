/*
 * A modal dialog that collects a test case name and description, either for a new test case or to
 * replace an existing one. The caller sets TestCases, and optionally TestCaseName and Description,
 * before showing the form. Load copies these into the controls and fills the combo box with the
 * existing names. On Create, the name is trimmed and checked for content and allowed characters,
 * then compared case-insensitively with the existing names. After a DialogResult of OK, the caller
 * reads TestCaseName, Description and Replacement.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using FileUtilities;
using GenericUtilities;

namespace RulesStudio
{
	public class frmNewTestCase : Form
	{
		private string _testCaseName = String.Empty;

		private string _description = String.Empty;

		/// <summary>
		/// Both Load and the duplicate check enumerate its Values, so it must be assigned before
		/// the form is shown.
		/// </summary>
		private Dictionary<string, RuleTestCase> _testCases;

		private bool _replacement = false;

		private IContainer components;
		private TextBox txtTestCaseName;
		private Button btnCreate;
		private Label label1;
		private Button btnCancel;
		private Label label2;
		private TextBox txtDescription;
		private RadioButton radioNewTestCase;
		private RadioButton radioExistingTestCase;
		private ComboBox cboExistingTestCases;

		public frmNewTestCase()
		{
			InitializeComponent();
		}

		public string TestCaseName
		{
			get { return _testCaseName; }
			set { _testCaseName = value; }
		}

		public string Description
		{
			get { return _description; }
			set { _description = value; }
		}

		public Dictionary<string, RuleTestCase> TestCases
		{
			get { return _testCases; }
			set { _testCases = value; }
		}

		public bool Replacement
		{
			get { return _replacement; }
			set { _replacement = value; }
		}

		private void btnCreate_Click(object sender, EventArgs e)
		{
			if( txtTestCaseName.Text.Trim().Length == 0 )
			{
				MessageBox.Show("Test case name is missing");
				return;
			}
			else
			{
				if( Utilities.IsProperSymbolName(txtTestCaseName.Text.Trim(), false) == false )
				{
					MessageBox.Show("Test case can include only alphanumeric and underscore ('_') characters");
					return;
				}
			}
			// This is reset on every click, so a declined confirmation leaves Replacement false.
			_replacement = false;
			if( radioExistingTestCase.Checked )
			{
				// In Existing mode the name comes from the combo box. A matching name needs a Yes
				// confirmation and marks the result as a replacement. In New mode a match is
				// refused outright.
				if( _findTestCaseByName(txtTestCaseName.Text.Trim()) )
				{
					if( MessageBox.Show("Test case with this name already exists.\r\nDo you wish to replace it?", "Confirm", MessageBoxButtons.YesNo) != DialogResult.Yes )
					{
						return;
					}
					_replacement = true;
				}
			}
			else
			{
				if( _findTestCaseByName(txtTestCaseName.Text.Trim()) )
				{
					MessageBox.Show("The test case with this name already exists.");
					return;
				}
			}
			_testCaseName = txtTestCaseName.Text.Trim();
			_description = txtDescription.Text;
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// Lowercases both sides, so "Case_A" matches "case_a". Names that differ only by case
		/// therefore count as duplicates.
		/// </summary>
		private bool _findTestCaseByName(string name)
		{
			foreach( RuleTestCase testCase in _testCases.Values )
				if( testCase.Name.ToLower() == name.ToLower() )
					return true;
			return false;
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void frmNewTestCase_Load(object sender, EventArgs e)
		{
			txtTestCaseName.Text = _testCaseName;
			txtDescription.Text = _description;
			cboExistingTestCases.Items.Clear();
			foreach( RuleTestCase testCase in _testCases.Values )
			{
				cboExistingTestCases.Items.Add(testCase.Name);
			}
			// This raises the New handler, which starts the dialog with the text box enabled and
			// the combo box disabled.
			radioNewTestCase.Checked = true;
		}

		private void radioNewTestCase_CheckedChanged(object sender, EventArgs e)
		{
			txtTestCaseName.Enabled = true;
			cboExistingTestCases.Enabled = false;
			btnCreate.Text = "Create";
		}

		private void radioExistingTestCase_CheckedChanged(object sender, EventArgs e)
		{
			txtTestCaseName.Enabled = false;
			cboExistingTestCases.Enabled = true;
			btnCreate.Text = "Replace";
		}

		private void cboExistingTestCases_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Copies the chosen name into the disabled text box, so btnCreate_Click validates a
			// single field in either mode.
			txtTestCaseName.Text = (string)cboExistingTestCases.SelectedItem;
		}

		protected override void Dispose(bool disposing)
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.txtTestCaseName = new TextBox();
			this.btnCreate = new Button();
			this.label1 = new Label();
			this.btnCancel = new Button();
			this.label2 = new Label();
			this.txtDescription = new TextBox();
			this.radioNewTestCase = new RadioButton();
			this.radioExistingTestCase = new RadioButton();
			this.cboExistingTestCases = new ComboBox();
			this.SuspendLayout();
			//
			// txtTestCaseName
			//
			this.txtTestCaseName.Location = new Point(15, 93);
			this.txtTestCaseName.Name = "txtTestCaseName";
			this.txtTestCaseName.Size = new Size(282, 20);
			this.txtTestCaseName.TabIndex = 0;
			//
			// btnCreate
			//
			this.btnCreate.Location = new Point(141, 234);
			this.btnCreate.Name = "btnCreate";
			this.btnCreate.Size = new Size(75, 23);
			this.btnCreate.TabIndex = 2;
			this.btnCreate.Text = "Create";
			this.btnCreate.UseVisualStyleBackColor = true;
			this.btnCreate.Click += new EventHandler(this.btnCreate_Click);
			//
			// label1
			//
			this.label1.AutoSize = true;
			this.label1.Location = new Point(12, 77);
			this.label1.Name = "label1";
			this.label1.Size = new Size(89, 13);
			this.label1.TabIndex = 2;
			this.label1.Text = "Test Case Name:";
			//
			// btnCancel
			//
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(222, 234);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
			//
			// label2
			//
			this.label2.AutoSize = true;
			this.label2.Location = new Point(15, 126);
			this.label2.Name = "label2";
			this.label2.Size = new Size(60, 13);
			this.label2.TabIndex = 5;
			this.label2.Text = "Description";
			//
			// txtDescription
			//
			this.txtDescription.Location = new Point(15, 142);
			this.txtDescription.Multiline = true;
			this.txtDescription.Name = "txtDescription";
			this.txtDescription.Size = new Size(282, 86);
			this.txtDescription.TabIndex = 1;
			//
			// radioNewTestCase
			//
			this.radioNewTestCase.AutoSize = true;
			this.radioNewTestCase.Location = new Point(15, 12);
			this.radioNewTestCase.Name = "radioNewTestCase";
			this.radioNewTestCase.Size = new Size(47, 17);
			this.radioNewTestCase.TabIndex = 6;
			this.radioNewTestCase.TabStop = true;
			this.radioNewTestCase.Text = "New";
			this.radioNewTestCase.UseVisualStyleBackColor = true;
			this.radioNewTestCase.CheckedChanged += new EventHandler(this.radioNewTestCase_CheckedChanged);
			//
			// radioExistingTestCase
			//
			this.radioExistingTestCase.AutoSize = true;
			this.radioExistingTestCase.Location = new Point(94, 12);
			this.radioExistingTestCase.Name = "radioExistingTestCase";
			this.radioExistingTestCase.Size = new Size(61, 17);
			this.radioExistingTestCase.TabIndex = 7;
			this.radioExistingTestCase.TabStop = true;
			this.radioExistingTestCase.Text = "Existing";
			this.radioExistingTestCase.UseVisualStyleBackColor = true;
			this.radioExistingTestCase.CheckedChanged += new EventHandler(this.radioExistingTestCase_CheckedChanged);
			//
			// cboExistingTestCases
			//
			this.cboExistingTestCases.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cboExistingTestCases.FormattingEnabled = true;
			this.cboExistingTestCases.Location = new Point(15, 36);
			this.cboExistingTestCases.Name = "cboExistingTestCases";
			this.cboExistingTestCases.Size = new Size(282, 21);
			this.cboExistingTestCases.TabIndex = 8;
			this.cboExistingTestCases.SelectedIndexChanged += new EventHandler(this.cboExistingTestCases_SelectedIndexChanged);
			//
			// frmNewTestCase
			//
			this.AcceptButton = this.btnCreate;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(313, 269);
			this.Controls.Add(this.cboExistingTestCases);
			this.Controls.Add(this.radioExistingTestCase);
			this.Controls.Add(this.radioNewTestCase);
			this.Controls.Add(this.txtDescription);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnCreate);
			this.Controls.Add(this.txtTestCaseName);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmNewTestCase";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "Create New Test Case";
			this.Load += new EventHandler(this.frmNewTestCase_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
