/*
 * The application's main menu form. The constructor sets every caption from CResourceHandler by
 * key. On load it shows a timed start-up splash and lays out the function icons. ShowIcons sets
 * each icon's visibility from its CConfigPersisted flag and packs the visible ones into a
 * two-column grid. It runs again whenever the form is activated and after the Options dialog
 * closes, so the layout follows changed settings. Each button opens its function as a modal
 * dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Patroller2
{
    /// <summary>
    /// The main menu: one icon per top-level function, shown when the administrator
    /// has enabled it (CConfigPersisted), plus Options, About and Exit.
    /// </summary>
    public partial class frmMain : Form
    {
        const int SPLASH_TIMER_INTERVAL = 100;
        /// <summary>
        /// The splash timer's Interval is in milliseconds, so the splash stays up for about three
        /// seconds.
        /// </summary>
        const int SPLASH_DISPLAY_TIME = 3000;
        /// <summary>
        /// Pixel sizes of each icon cell and the margin around and between cells, used by
        /// ShowIcons.
        /// </summary>
        const int ICON_WIDTH = 112;
        const int ICON_HEIGHT = 36;
        const int ICON_GAP = 6;

        /// <summary>
        /// Kept in a field so the timer tick can close the same splash that the load handler
        /// opened.
        /// </summary>
        private frmSplash _splash;

        public frmMain()
        {
            InitializeComponent();

            // Captions are looked up by key at construction, before the form is shown.
            this.Text = CResourceHandler.Instance.NameText("Main_Patroller_Sub_Txt");
            btnPatrol.Text = CResourceHandler.Instance.NameText("Icon_Patrol_Text");
            btnFastPatrol.Text = CResourceHandler.Instance.NameText("User_Patrol_Only");
            btnLiftAndShift.Text = CResourceHandler.Instance.NameText("LS_Form_Hdr");
            btnSetup.Text = CResourceHandler.Instance.NameText("Icon_PDASetup_Data");
            btnDMA.Text = CResourceHandler.Instance.NameText("DMASetup_Icon_Text");
            btnImport.Text = CResourceHandler.Instance.NameText("Icon_Import_Text");
            btnAqualog.Text = CResourceHandler.Instance.NameText("Aq_Form_Hdr");
            btnDeploy.Text = CResourceHandler.Instance.NameText("Icon_Deploy_Text");
            btnHistory.Text = CResourceHandler.Instance.NameText("Hist_Frm_Hdr");
            btnP4Setup.Text = CResourceHandler.Instance.NameText("Icon_P4Setup_Text");
            btnIFSetup.Text = CResourceHandler.Instance.NameText("Icon_IFSetup_Text");
            btnCowl.Text = CResourceHandler.Instance.NameText("Icon_Cowl_Text");
            btnDatabase.Text = CResourceHandler.Instance.NameText("Icon_LogData_Text");
            btnOptions.Text = CResourceHandler.Instance.NameText("Main_Options_Btn");
            btnAbout.Text = CResourceHandler.Instance.NameText("Icon_About_Text");
            mitemExit.Text = CResourceHandler.Instance.NameText("Main_Exit_Btn");
            mitemDataExport.Text = CResourceHandler.Instance.NameText("L_S_Menu_ExportData_Str");
        }

        private void frmMain_Load(object sender, EventArgs e)
        {
            //show the start-up splash until the display timer closes it
            _splash = new frmSplash(SPLASH_TIMER_INTERVAL);
            // Show is not modal, so loading carries on and the menu is built behind the splash.
            _splash.Show();
            tmrSplash.Interval = SPLASH_DISPLAY_TIME;
            tmrSplash.Enabled = true;
            // The grid is built here for the first display; the Activated handler rebuilds it
            // later.
            ShowIcons();
        }

        private void tmrSplash_Tick(object sender, EventArgs e)
        {
            // The timer is disabled first so the tick fires once and the splash is closed only
            // once.
            tmrSplash.Enabled = false;
            _splash.KillMe(sender, e);
        }

        private void frmMain_Activated(object sender, EventArgs e)
        {
            // Activation also happens when a modal dialog closes, so settings changed inside a
            // dialog show up in the menu.
            ShowIcons();
        }

        /// <summary>
        /// Shows the icon of each function that is enabled and lays them out in two columns.
        /// </summary>
        private void ShowIcons()
        {
            btnPatrol.Visible = CConfigPersisted.Patrol;
            btnFastPatrol.Visible = CConfigPersisted.FastPatrol;
            btnLiftAndShift.Visible = CConfigPersisted.LiftAndShift;
            btnSetup.Visible = CConfigPersisted.PDASetup;
            btnDMA.Visible = CConfigPersisted.DMAManagementDMA;
            btnImport.Visible = CConfigPersisted.DMAManagementImportDMA;
            btnAqualog.Visible = CConfigPersisted.Aqualog;
            btnDeploy.Visible = CConfigPersisted.Deploy;
            btnHistory.Visible = CConfigPersisted.History;
            btnP4Setup.Visible = CConfigPersisted.PplusSetup;
            btnIFSetup.Visible = CConfigPersisted.InterfaceSetup;
            btnCowl.Visible = CConfigPersisted.PermalogCowl;
            btnDatabase.Visible = CConfigPersisted.DataAnalysis;
            mitemDataExport.Visible = CConfigPersisted.MenuDatabaseDMATransfer;

            // Only visible controls advance index, so a hidden icon leaves no gap. Controls are
            // placed in pnlIcons.Controls order.
            int index = 0;
            foreach (Control icon in pnlIcons.Controls)
            {
                if (!icon.Visible)
                    continue;
                // Column is index % 2 and row is index / 2. For example, index 3 gives column 1
                // and row 1, so the icon sits at x = 6 + 118 = 124, y = 6 + 42 = 48.
                icon.Bounds = new Rectangle(ICON_GAP + (index % 2) * (ICON_WIDTH + ICON_GAP),
                    ICON_GAP + (index / 2) * (ICON_HEIGHT + ICON_GAP), ICON_WIDTH, ICON_HEIGHT);
                index++;
            }
        }

        private void btnPatrol_Click(object sender, EventArgs e)
        {
            new frmPatrol().ShowDialog();
        }

        private void btnFastPatrol_Click(object sender, EventArgs e)
        {
            // The same form serves both the Fast Patrol and Lift and Shift buttons; only the
            // constructor flag differs.
            new FormLiftAndShift(false).ShowDialog();
        }

        private void btnLiftAndShift_Click(object sender, EventArgs e)
        {
            new FormLiftAndShift(true).ShowDialog();
        }

        private void btnSetup_Click(object sender, EventArgs e)
        {
            new frmSetup().ShowDialog();
        }

        private void btnDMA_Click(object sender, EventArgs e)
        {
            new frmDMA().ShowDialog();
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            new FormAutoImportCSVFile().ShowDialog();
        }

        private void btnAqualog_Click(object sender, EventArgs e)
        {
            new frmAqualog().ShowDialog();
        }

        private void btnDeploy_Click(object sender, EventArgs e)
        {
            new frmDeploy().ShowDialog();
        }

        private void btnHistory_Click(object sender, EventArgs e)
        {
            new frmHistory().ShowDialog();
        }

        private void btnP4Setup_Click(object sender, EventArgs e)
        {
            new frmP4().ShowDialog();
        }

        private void btnIFSetup_Click(object sender, EventArgs e)
        {
            new frmEngineering().ShowDialog();
        }

        private void btnCowl_Click(object sender, EventArgs e)
        {
            new frmCowl().ShowDialog();
        }

        private void btnDatabase_Click(object sender, EventArgs e)
        {
            new frmDatabase().ShowDialog();
        }

        private void mitemDataExport_Click(object sender, EventArgs e)
        {
            new FormDataExport().ShowDialog();
        }

        private void btnOptions_Click(object sender, EventArgs e)
        {
            FormPatrollerSoftwarePasscodeEntry passcodeEntry = new FormPatrollerSoftwarePasscodeEntry();
            // This blocks until the passcode dialog closes. The dialog is then disposed and the
            // icons refreshed in case the options changed.
            passcodeEntry.ShowDialog();
            passcodeEntry.Dispose();
            ShowIcons();
        }

        private void btnAbout_Click(object sender, EventArgs e)
        {
            // About reuses the splash form through its parameterless constructor and shows it
            // modally.
            frmSplash about = new frmSplash();
            about.ShowDialog();
        }

        private void mitemExit_Click(object sender, EventArgs e)
        {
            // Closing the main form ends the menu.
            this.Close();
        }
    }
}
