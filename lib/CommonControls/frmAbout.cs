/*
 * Loads an HTML page when the dialog opens and shows it as plain text in a read-only box. The load
 * handler joins BasePath and FileName, reads the file through Utilities, strips the markup with
 * _pageText, then replaces symbols with _fillSymbols, in that order. Title, BasePath, FileName and
 * AllowResize are read only in the load handler, so they must be set before the form is shown. If
 * reading fails, the box shows an error message instead of the page.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using GenericUtilities;

namespace CommonControls
{
    /// <summary>
    /// Shows a plain HTML page as text: FileName, taken from BasePath (the program's folder when
    /// not set), with each X_ symbol replaced by its system symbol and each RS_ symbol by its user
    /// symbol (Utilities). The caption is Title; AllowResize lets the user resize the dialog.
    /// </summary>
    public class frmAbout : Form
    {
        private string _title = String.Empty;
        /// <summary>
        /// Defaults to the folder the program runs from, so a bare FileName is looked up there.
        /// </summary>
        private string _basePath = AppDomain.CurrentDomain.BaseDirectory;
        private string _fileName = String.Empty;
        private bool _allowResize;

        private TextBox txtPage;
        private Button btnOK;

        public frmAbout()
        {
            InitializeComponent();
        }

        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        public string BasePath
        {
            get { return _basePath; }
            set { _basePath = value; }
        }

        /// <summary>
        /// The page, relative to BasePath; '\' separates folders too.
        /// </summary>
        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }

        public bool AllowResize
        {
            get { return _allowResize; }
            set { _allowResize = value; }
        }

        private void frmAbout_Load(object sender, EventArgs e)
        {
            Text = _title;
            // The designer makes the dialog a fixed size; only AllowResize makes it sizable and
            // enables maximizing.
            if (_allowResize)
            {
                FormBorderStyle = FormBorderStyle.Sizable;
                MaximizeBox = true;
            }

            string fileName = Utilities.ConvertFilePath(Path.Combine(_basePath, _fileName));
            // Any exception from reading or converting is caught, and its message and the full
            // path replace the page, so the dialog still opens.
            try
            {
                txtPage.Text = _fillSymbols(_pageText(Utilities.GetFileData(fileName, true)));
            }
            catch (Exception ex)
            {
                txtPage.Text = String.Format("The page {0} can't be read: {1}", fileName, ex.Message);
            }

            // Leaves the caret at the start with nothing selected.
            txtPage.Select(0, 0);
        }

        /// <summary>
        /// The text of a page: its head and tags dropped, a line break for br and li, an empty line
        /// after a paragraph, heading or list.
        /// </summary>
        private static string _pageText(string html)
        {
            // The head is removed first so its title and style text never reach the output.
            string text = Regex.Replace(html, @"<head.*?</head>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            // Whitespace is collapsed before any breaks are added, so the source's own line breaks
            // never show and only the breaks inserted below survive.
            text = Regex.Replace(text, @"\s+", " ");
            text = Regex.Replace(text, @"<br\s*/?>", "\r\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"<li[^>]*>", "\r\n- ", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"</(p|h\d|ul|ol)>", "\r\n\r\n", RegexOptions.IgnoreCase);
            // Entities are decoded after the remaining tags are stripped, so an encoded &lt;b&gt;
            // stays as visible text.
            text = WebUtility.HtmlDecode(Regex.Replace(text, @"<[^>]*>", ""));
            // Drops spaces around each break, e.g. 'a </p> b' became 'a \r\n\r\n b' and is now
            // 'a\r\n\r\nb'.
            text = Regex.Replace(text, @" *\r\n *", "\r\n");
            // A run of three or more breaks, such as the four from '</ul></p>', shrinks to one
            // empty line.
            return Regex.Replace(text, @"(\r\n){3,}", "\r\n\r\n").Trim();
        }

        private static string _fillSymbols(string text)
        {
            // The \b means a symbol must start at a word boundary, so 'MAX_SIZE' is left alone.
            // The symbol runs up to the next non-word character. Each match starts with X_ or RS_,
            // so anything that does not start with X_ goes to the user symbols.
            return Regex.Replace(text, @"\b(X|RS)_\w+", m => m.Value.StartsWith("X_") ?
                                 Utilities.GetSystemSymbol(m.Value) : Utilities.GetUserSymbol(m.Value));
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            this.txtPage = new TextBox();
            this.btnOK = new Button();
            this.SuspendLayout();
            //
            // txtPage
            //
            this.txtPage.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtPage.BackColor = SystemColors.Window;
            this.txtPage.Location = new Point(12, 12);
            this.txtPage.Multiline = true;
            this.txtPage.Name = "txtPage";
            this.txtPage.ReadOnly = true;
            this.txtPage.ScrollBars = ScrollBars.Vertical;
            this.txtPage.Size = new Size(436, 288);
            this.txtPage.TabIndex = 1;
            //
            // btnOK
            //
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.Location = new Point(373, 310);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            //
            // frmAbout
            //
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnOK;
            this.ClientSize = new Size(460, 345);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtPage);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAbout";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Load += new EventHandler(this.frmAbout_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
