/*
 * Shows a help page in a dialog. The constructor resolves a file name to a path, preferring the
 * copy in the help folder's subfolder for the current UI culture and otherwise the copy directly
 * in the help folder. On load the page goes into the browser, or into the read-only text box
 * stripped of tags when the browser holds no document. The dismiss menu item and the Back key both
 * close the dialog, sharing the _clicked flag.
 */
namespace Patroller2.UI {
    using System;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;
    using System.IO;
    using System.Reflection;

    public partial class OnlineHelp : Form {
        private static string helpFolder = "Help";
        private string _fileName;
        /// <summary>
        /// Set on the first close request, so a repeated menu click or Back key press does not call
        /// Close again.
        /// </summary>
        private bool _clicked;

        public OnlineHelp(string fileName) {
            InitializeComponent();
            this.ControlBox = false;
            this.MinimizeBox = false;
            this.menuItemDismiss.Text = CResourceHandler.Instance.NameText("Help_Dismiss_Str");
            this.Text = CResourceHandler.Instance.NameText("Help_Online_Str");
            this._fileName = GetLocalizedHelpfile(fileName);
            
        }

        /// <summary>
        /// For culture "fr-FR" and name "Start" this tries &lt;exe dir&gt;\Help\fr-FR\Start.htm and
        /// otherwise returns &lt;exe dir&gt;\Help\Start.htm; that fallback path is returned without
        /// checking that it exists.
        /// </summary>
        private static string GetLocalizedHelpfile(string fileName) {
            string uiCultureFile = null;
            StringBuilder screenLocation = new StringBuilder();

            string exeDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase) + @"\";

            //Create the path with executable location and help folder.
            screenLocation.Append(exeDir);
            screenLocation.Append(OnlineHelp.helpFolder);

            // Captured before the culture folder is appended, so it serves as the base of the
            // fallback path.
            string englishScreenLocation = screenLocation.ToString();

            //Append locale folder and file.
            screenLocation.Append(@"\");
            screenLocation.Append(System.Globalization.CultureInfo.CurrentUICulture.Name);
            screenLocation.Append(@"\");
            screenLocation.Append(fileName + ".htm");
            uiCultureFile = screenLocation.ToString();

            //English version of help.
            string englishFileLocation = englishScreenLocation + @"\" + fileName + ".htm";

            if (!File.Exists(uiCultureFile)) {
                return englishFileLocation;
            } else {
                return uiCultureFile;
            }
        }


        private void menuItemDismiss_Click(object sender, EventArgs e) {
            if (!this._clicked) {
                this._clicked = true;
                this.Close();
            }
        }

        private void OnlineHelpScreen_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Back) {
                if (!this._clicked) {
                    this._clicked = true;
                    this.Close();
                }
            }
        }

        private void OnlineHelpScreen_Load(object sender, EventArgs e) {
            // A missing or unreadable file is swallowed here, leaving the dialog without content.
            try {
                using (TextReader reader = new StreamReader(this._fileName)) {
                    string page = reader.ReadToEnd();
                    this.webBrowser.DocumentText = page;
                    //Without a browser engine (Mono) the browser holds no document: show the page's text instead.
                    if (this.webBrowser.Document == null && this.webBrowser.ReadyState == WebBrowserReadyState.Uninitialized) {
                        this.webBrowser.Visible = false;
                        // Removes everything between angle brackets, so "<p>Hi</p>" becomes "Hi".
                        this.helpContentTextBox.Text = System.Text.RegularExpressions.Regex.Replace(page, "<[^>]*>", "").Trim();
                    }
                }
            } catch (Exception) {
            }
        }
    }
}
