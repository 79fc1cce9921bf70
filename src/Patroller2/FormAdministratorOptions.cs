/*
 * Gives an administrator a tabbed screen that maps each checkbox, radio button and text box to a
 * static CConfigPersisted setting, writing the setting on every change. The constructor builds the
 * controls and fills their captions from CResourceHandler resource strings. The Load handler then
 * removes seven per-feature detail pages and copies the persisted settings into the controls.
 * Those assignments raise the same change handlers the user triggers, so a feature that is
 * switched on gets its detail page added back to tabControlAdministrator. The tab control's page
 * list is the shared state that most handlers edit, and the History page stays while either
 * History or upload reports is checked. A separate page checks the current administrator password
 * against a hash read by CPassword before it stores a new one.
 */
using System;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using OpenNETCF;

namespace Patroller2
{
    /// <summary>
    /// The form allows the administrator to access some advance features and limit the menu
    /// options available to the users.
    /// </summary>
    public class FormAdministratorOptions : System.Windows.Forms.Form
    {
        #region Private member components
        /// <summary>
        /// Container passed to the InputPanel constructor in InitializeComponent, so disposing it
        /// in Dispose also releases the input panel.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabPage tabPageHistory;
        private System.Windows.Forms.Button btnRtnHistory;
        private System.Windows.Forms.Label lblHistoryOptions;
        private System.Windows.Forms.CheckBox ckboxAllowDeleteHistory;
        private System.Windows.Forms.TabPage tabPageAqualog;
        private System.Windows.Forms.Button btnRtnAqualog;
        private System.Windows.Forms.CheckBox ckboxAqualogStatus;
        private System.Windows.Forms.CheckBox ckboxAllowDeleteHistograms;
        private System.Windows.Forms.Label lblAqualogMenuOptions;
        private System.Windows.Forms.Label lblAqualog;
        private System.Windows.Forms.TabPage tabPageLiftAndShiftOptionalSettings;
        private System.Windows.Forms.Label lblLiftShiftAdditionalOpts;
        private System.Windows.Forms.Button btnRtnLSOptional;
        private System.Windows.Forms.CheckBox chkClearLevelAndSpread;
        private System.Windows.Forms.CheckBox cbAddTimestamp;
        private System.Windows.Forms.CheckBox chkSleep;
        private System.Windows.Forms.Label lblLiftOptions;
        private System.Windows.Forms.CheckBox cbAutoIncrement;
        private System.Windows.Forms.Label lblShiftOptions;
        private System.Windows.Forms.CheckBox chkSetup;
        private System.Windows.Forms.TabPage tabPageLiftAndShift;
        private System.Windows.Forms.RadioButton rbLSExportDataLatest;
        private System.Windows.Forms.RadioButton rbLSExportDataAll;
        private System.Windows.Forms.Label lblAdminControlledOptions;
        private System.Windows.Forms.CheckBox ckboxLSOptionalSettings;
        private System.Windows.Forms.Label lblMenuOpt;
        private System.Windows.Forms.Button btnRtnLiftAndShift;
        private System.Windows.Forms.Label lblLiftAndShiftAdditionalOpts;
        private System.Windows.Forms.TabPage tabPageDataAnalysis;
        private System.Windows.Forms.Button btnRtnDataAnalysis;
        private System.Windows.Forms.CheckBox ckboxContextMenuShowInfo;
        private System.Windows.Forms.Label lblDataAnalysisRightclickContextMenu;
        private System.Windows.Forms.CheckBox ckboxMenuDMDeleteSerial;
        private System.Windows.Forms.CheckBox ckboxMenuDMDeleteLogs;   
        private System.Windows.Forms.Label lblMenuDatabaseMaintainence;
        private System.Windows.Forms.Label lblDataAnalysis;
        private System.Windows.Forms.TabPage tabPageDeploy;
        private System.Windows.Forms.Button btnRtnDeploy;
        private System.Windows.Forms.CheckBox ckboxSetPplusClkOnDeploy;
        private System.Windows.Forms.CheckBox ckboxDeleteLogger;
        private System.Windows.Forms.Label lblDeploy;
        private System.Windows.Forms.TabPage tabPageFastPatrol;
        private System.Windows.Forms.Button btnRtnFastPatrol;
        private System.Windows.Forms.CheckBox ckboxExportDataLatest;
        private System.Windows.Forms.CheckBox ckboxExportDataAll;
        private System.Windows.Forms.Label lblFastPatrol;
        private System.Windows.Forms.TabPage tabPageAdminPassword;
        private System.Windows.Forms.Button btnApplyNewAdminPwd;
        private System.Windows.Forms.TextBox txboxNewAdminPasswordReEnter;
        private System.Windows.Forms.TextBox txboxNewAdminPassword;
        private System.Windows.Forms.TextBox txboxOriginalPwd;
        private System.Windows.Forms.Label lblNewPasscodeReEnter;
        private System.Windows.Forms.Label lblNewPasscode;
        private System.Windows.Forms.Label lblAdminOriginalPwd;
        private System.Windows.Forms.Label lblChangeAdminPwd;
        /// <summary>
        /// Hub page of the form: Load selects it at the end, and the return buttons and the cleared
        /// feature checkboxes send the view back here.
        /// </summary>
        private System.Windows.Forms.TabPage tabPageFeature;

        private System.Windows.Forms.CheckBox ckboxImportDMA;
        private System.Windows.Forms.CheckBox ckboxDMA;       
        private System.Windows.Forms.CheckBox ckboxPermalogCowl;
        private System.Windows.Forms.CheckBox ckboxInterfaceSetup;
        private System.Windows.Forms.CheckBox ckboxPDASetup;
        private System.Windows.Forms.CheckBox ckboxPplusSetup;
        private System.Windows.Forms.CheckBox ckboxHistory;
        private System.Windows.Forms.CheckBox ckboxAqualog;
        private System.Windows.Forms.CheckBox ckboxLiftAndShift;
        private System.Windows.Forms.CheckBox ckboxDataAnalysis;
        private System.Windows.Forms.CheckBox ckboxDeploy;
        private System.Windows.Forms.CheckBox ckboxFastPatrol;
        private System.Windows.Forms.CheckBox ckboxPatrol;
        private System.Windows.Forms.Label lbl_PermittedFeatures;
        /// <summary>
        /// Its page list changes at run time as detail pages are removed and re-added, so a page's
        /// position is never stored and is looked up with IndexOf each time it is needed.
        /// </summary>
        private System.Windows.Forms.TabControl tabControlAdministrator;
        private System.Windows.Forms.CheckBox ckboxAdd29DayLSToDB;
        /// <summary>
        /// One soft input panel shared by five text boxes: the three password boxes and the two
        /// server boxes. Each GotFocus handler enables it and each LostFocus handler disables it.
        /// </summary>
        private InputPanel inputPanelPasscode;

        private CheckBox ckboxMenuDMATransfer;

        /// <summary>
        /// Linked to the History page: while this box is checked, clearing History does not remove
        /// that page, and checking this box adds the page if it is missing.
        /// </summary>
        private CheckBox checkBoxEmailResults;

        private Label label1;
        private TextBox textBoxServerAccount;
        private Label label2;
        private TextBox textBoxServerURL;
        private Label label3;
        private MainMenu mainMenu1;
        private TabPage tabPagePatrol;
        private Label lblPatrol;
        private Label lblLeakStatus;
        private RadioButton rbLeakStatusLogger;
        private RadioButton rbLeakStatusDerive;
        #endregion

        #region Constructors and destructors
        /// <summary>
        /// Form constructor
        /// </summary>        
        public FormAdministratorOptions()
        {
            // Creates every control and wires every event, so it must run before
            // LoadResourceStringFunc, which writes into those controls' Text properties.
            InitializeComponent();

            // Runs in the constructor, before the Load event removes any tab pages, so every page,
            // including the hidden detail pages, gets its caption here.
            LoadResourceStringFunc();
        }         
        #endregion

        #region Public Methods

        #endregion

        #region Private Methods
        /// <summary>
        /// A help function to switch the currently visible tab page
        /// </summary>
        /// <param name="tabpage_id">tabPage object</param>
        private void TabPageToView(TabPage tabpage_id)
        {
            // The page must be in TabPages at the moment of the call. Callers that show a detail
            // page add it first, and the Features, Password and Patrol pages are never removed.
            tabControlAdministrator.SelectedIndex = tabControlAdministrator.TabPages.IndexOf(tabpage_id);
        }

        /// <summary>
        /// This function loads the UI text from the resource file into the UI components.
        /// </summary>
        private void LoadResourceStringFunc()
        {
            // Every caption comes from CResourceHandler.Instance.NameText by key, and the
            // designer's English text is replaced. Some keys are reused so that a feature checkbox
            // and its tab share one caption, for example Icon_Deploy_Text for both ckboxDeploy and
            // tabPageDeploy.
            this.Text = CResourceHandler.Instance.NameText("AdminOpts_Title_Str"); 
            
            #region Features Tab
            // Feature tab UI text
            lbl_PermittedFeatures.Text = CResourceHandler.Instance.NameText("AdminOptsPermittedFeatures");
            ckboxPatrol.Text = CResourceHandler.Instance.NameText("Icon_Patrol_Text");
            // The same key also titles tabPageFastPatrol and the warning box raised by the Fast
            // Patrol export checkboxes.
            ckboxFastPatrol.Text = CResourceHandler.Instance.NameText("User_Patrol_Only");
            ckboxDeploy.Text = CResourceHandler.Instance.NameText("Icon_Deploy_Text");
            // The DMA-related checkboxes on the Features page have no detail tab; they only carry
            // a caption and a persisted flag.
            ckboxMenuDMATransfer.Text = CResourceHandler.Instance.NameText("AdminMenuDMAImportOrExport");

            ckboxDataAnalysis.Text = CResourceHandler.Instance.NameText("Main_Data_Sub_Txt");
            ckboxLiftAndShift.Text = CResourceHandler.Instance.NameText("LS_Form_Hdr");
            ckboxAqualog.Text = CResourceHandler.Instance.NameText("Aq_Form_Hdr");
            ckboxHistory.Text = CResourceHandler.Instance.NameText("Hist_Frm_Hdr");
            ckboxPplusSetup.Text = CResourceHandler.Instance.NameText("Icon_P4Setup_Text");
            ckboxPDASetup.Text = CResourceHandler.Instance.NameText("Icon_PDASetup_Data");
            ckboxInterfaceSetup.Text = CResourceHandler.Instance.NameText("AdminOptsPatrollerInterfaceSetup");
            ckboxPermalogCowl.Text = CResourceHandler.Instance.NameText("Main_Cowl_Sub_Txt");
            // Title of the Features tab; the Password tab title comes next.
            tabPageFeature.Text = CResourceHandler.Instance.NameText("GaltenixAdminFeaturesTab");
            #endregion

            // Galtenix Administrator Options Password tab: UI text
            tabPageAdminPassword.Text = CResourceHandler.Instance.NameText("GaltenixAdminPasswordTab");

            #region Patrol tab
            // The Patrol page is never removed, so this title is always visible.
            tabPagePatrol.Text = CResourceHandler.Instance.NameText("Patrol_Frm_Hdr");
            #endregion

            #region FastPatrol Tab
            // FastPatrol Tab UI Text
            tabPageFastPatrol.Text = CResourceHandler.Instance.NameText("User_Patrol_Only");
            #endregion

            #region Deploy Tab
            // Deploy Tab UI text
            tabPageDeploy.Text = CResourceHandler.Instance.NameText("Icon_Deploy_Text"); 
            #endregion

            #region Data Analysis Tab
            // Data analysis tab page UI text
            tabPageDataAnalysis.Text = CResourceHandler.Instance.NameText("Main_Data_Sub_Txt");  
            #endregion

            #region Lift And Shift
            // Lift And Shift tab page UI text
            tabPageLiftAndShift.Text = CResourceHandler.Instance.NameText("LS_Form_Hdr"); 
 
            #region Lift And Shift -- Optional Settings
            // Title of the optional-settings page, which is shown only while
            // ckboxLSOptionalSettings is checked.
            tabPageLiftAndShiftOptionalSettings.Text = CResourceHandler.Instance.NameText("DistLSOptionalStr"); 
            #endregion
            #endregion

            #region Aqualog
            // Aqualog tab page UI text
            tabPageAqualog.Text = CResourceHandler.Instance.NameText("Aq_Form_Hdr");
            #endregion

            #region History
            // History tab page UI text
            tabPageHistory.Text = CResourceHandler.Instance.NameText("Hist_Frm_Hdr");
            #endregion

            #region PATROL
            // Captions for the Patrol page, which holds the two radio buttons that choose the leak
            // status source.
            lblPatrol.Text = CResourceHandler.Instance.NameText("AdminPatrolAdditionalOpts");
			lblLeakStatus.Text = CResourceHandler.Instance.NameText("LeakStatus_Str");
			rbLeakStatusDerive.Text = CResourceHandler.Instance.NameText("LeakDerive_Str");
			rbLeakStatusLogger.Text = CResourceHandler.Instance.NameText("LeakLogger_Str");
            #endregion
            #region FASTPATROL
            lblFastPatrol.Text = CResourceHandler.Instance.NameText("AdminFastPatrolTabAdditionalOpts");
            // Joins the shared Export Data string and the All string with " -> ", matching the
            // designer's "Export Data -> All" layout. The same pair is used again for the Lift +
            // Shift radio button.
            ckboxExportDataAll.Text = CResourceHandler.Instance.NameText("L_S_Menu_ExportData_Str") + " -> " + CResourceHandler.Instance.NameText("P4_All_Str");
            ckboxExportDataLatest.Text = CResourceHandler.Instance.NameText("L_S_Menu_ExportData_Str") + " -> " + CResourceHandler.Instance.NameText("P4_Today_Str");
            // All return-to-features buttons share this key. The optional-settings return button
            // uses a different key because it goes back to the Lift + Shift page instead.
            btnRtnFastPatrol.Text = CResourceHandler.Instance.NameText("AdminRtnToFeaturesPage");
            #endregion

            #region DMA
            // Captions only; these checkboxes write their flags directly in their handlers.
            ckboxImportDMA.Text = CResourceHandler.Instance.NameText("Icon_Import_Text");
            ckboxDMA.Text = CResourceHandler.Instance.NameText("DMASetup_Icon_Text");

            #endregion

            #region DEPLOY
            lblDeploy.Text = CResourceHandler.Instance.NameText("AdminDeployAdditionalOpts");


            // Caption for the Deploy page option that lets users delete a logger.
            ckboxDeleteLogger.Text = CResourceHandler.Instance.NameText("AdminOptsAllowLoggerDeleteion_Str");
            // Caption for the Deploy page option whose handler writes DeploySetPplusRTCOnDeploy.
            ckboxSetPplusClkOnDeploy.Text = CResourceHandler.Instance.NameText("Deploy_SetPermalogRTC_onDeploy_Str");

            btnRtnDeploy.Text = CResourceHandler.Instance.NameText("AdminRtnToFeaturesPage");
            #endregion

            #region DATA ANALYSIS
            lblDataAnalysis.Text = CResourceHandler.Instance.NameText("AdminDataAnalysisAdditionalOpts");

            // Menu-> Database Maintainence UI text
            lblMenuDatabaseMaintainence.Text = CResourceHandler.Instance.NameText("AdminDataAnalysisMenuDatabaseMaintenance");
            ckboxMenuDMDeleteLogs.Text = CResourceHandler.Instance.NameText("DB_Del_Logs");
            ckboxMenuDMDeleteSerial.Text = CResourceHandler.Instance.NameText("DeleteLogsBySerial_Str");

            // Right-Button Menu
            lblDataAnalysisRightclickContextMenu.Text = CResourceHandler.Instance.NameText("AdminDataAnalysisMenuRightclickContextMenu").Replace('$', '\n');
            // The designer leaves this checkbox checked and disabled and wires no handler to it,
            // so only its caption is set here.
            ckboxContextMenuShowInfo.Text = CResourceHandler.Instance.NameText("AdminDataAnalysisDMShowLoggerInfo");

            btnRtnDataAnalysis.Text = CResourceHandler.Instance.NameText("AdminRtnToFeaturesPage");
            #endregion

            #region LIFTANDSHIFT
            // Header of the main Lift + Shift page; a later assignment in the optional-settings
            // region writes this same label again.
            lblLiftAndShiftAdditionalOpts.Text = CResourceHandler.Instance.NameText("AdminLSAdditionalOpts");

            // Menu Options
            lblMenuOpt.Text = CResourceHandler.Instance.NameText("AdminLSMenuOpts");
            rbLSExportDataAll.Text = CResourceHandler.Instance.NameText("L_S_Menu_ExportData_Str") + " -> " + CResourceHandler.Instance.NameText("P4_All_Str");
            // Same " -> " composition as the Fast Patrol checkbox, with the Today string instead
            // of All.
            rbLSExportDataLatest.Text = CResourceHandler.Instance.NameText("L_S_Menu_ExportData_Str") + " -> " + CResourceHandler.Instance.NameText("P4_Today_Str");

            lblAdminControlledOptions.Text = CResourceHandler.Instance.NameText("AdminLSOptionalSettings");
            // Caption of the checkbox whose handler shows or hides the optional-settings page.
            ckboxLSOptionalSettings.Text = CResourceHandler.Instance.NameText("AdminLSEnableLSOptionalSettings");


            btnRtnLiftAndShift.Text = CResourceHandler.Instance.NameText("AdminRtnToFeaturesPage");
            #endregion

            #region LIFTANDSHIFT -> Administrator Controlled Optional Settings
            // Assigns the same label as the Lift + Shift region above, so this key's text is the
            // one that ends up displayed.
            lblLiftAndShiftAdditionalOpts.Text = CResourceHandler.Instance.NameText("AdminLiftAndShiftControlledOptions");
            // Header of the optional-settings page itself.
            lblLiftShiftAdditionalOpts.Text = CResourceHandler.Instance.NameText("AdminLiftAndShiftControlledOptions");
            lblShiftOptions.Text = CResourceHandler.Instance.NameText("L_S_ShiftOptions_Str");
            cbAutoIncrement.Text = CResourceHandler.Instance.NameText("L_S_CB_AutoIncrementDuringDeploy_Str");
            cbAddTimestamp.Text = CResourceHandler.Instance.NameText("L_S_CB_Add_L_S_Timestamps_Str");
            lblLiftOptions.Text = CResourceHandler.Instance.NameText("L_S_LiftOptions_Str");
            chkClearLevelAndSpread.Text = CResourceHandler.Instance.NameText("L_S_ClearAllDataAfterLift_Str");
            chkSleep.Text = CResourceHandler.Instance.NameText("LS_Sleep_Str");
            // The remaining captions label the five optional Lift + Shift settings that the
            // optional-settings handler resets to their defaults.
            chkSetup.Text = CResourceHandler.Instance.NameText("AdminLSChangeLoggerSetupAfterLift");

            // This button returns to the Lift + Shift page, not to Features, hence its own key.
            btnRtnLSOptional.Text = CResourceHandler.Instance.NameText("AdminRtnToLiftShiftPage");
            #endregion

            #region AQUALOG
            lblAqualog.Text = CResourceHandler.Instance.NameText("AdminAqualogAdditionalOpts");
            lblAqualogMenuOptions.Text = CResourceHandler.Instance.NameText("AdminAqualogMenuOptions");
            ckboxAllowDeleteHistograms.Text = CResourceHandler.Instance.NameText("AdminAqualogAllowDeleteHistogram");
            // The Status checkbox is checked and disabled in the designer with no handler, so only
            // its text changes.
            ckboxAqualogStatus.Text = CResourceHandler.Instance.NameText("Aq_Status_Str");

            btnRtnAqualog.Text = CResourceHandler.Instance.NameText("AdminRtnToFeaturesPage");
            #endregion

            #region HISTORY
            lblHistoryOptions.Text = CResourceHandler.Instance.NameText("AdminHistoryAdditionalOptions");
            ckboxAllowDeleteHistory.Text = CResourceHandler.Instance.NameText("AdminHistoryAllowDeleteHistory");

            btnRtnHistory.Text = CResourceHandler.Instance.NameText("AdminRtnToFeaturesPage");
            // The 29-day checkbox sits on the History page with the upload-server fields.
            ckboxAdd29DayLSToDB.Text = CResourceHandler.Instance.NameText("HistAdd29DayLevelSpreadtoDB");
            #endregion

            #region Galtenix Administrator Options Password tab: More UI text
            
            // Administrator Options -> Change Administrator's Password
            lblChangeAdminPwd.Text = CResourceHandler.Instance.NameText("AdminOpts_ChangeAdminPwd_hdr");
            // Captions for the password page labels; the text boxes themselves keep PasswordChar
            // '*' from the designer.
            lblAdminOriginalPwd.Text = CResourceHandler.Instance.NameText("GaltenixAdminOpts_OriginalPwd_lbl");
            lblNewPasscode.Text = CResourceHandler.Instance.NameText("GaltenixAdminOpts_NewPwd_lbl");
            lblNewPasscodeReEnter.Text = CResourceHandler.Instance.NameText("GaltenixAdminOpts_ReEnterNewPwd_lbl");
            // The success message built in btnApplyNewAdminPwd_Click uses separate keys, not this
            // one.
            btnApplyNewAdminPwd.Text = CResourceHandler.Instance.NameText("AdminApplyNewAdminPwd_str");
            #endregion
        }
        #endregion

        #region UI events
        /// <summary>
        /// Administrator process when UI page is loaded into system memory:
        ///     Shows the persisted configuration in the controls
        /// </summary>
        /// <param name="sender">GUI Layer</param>
        /// <param name="e">System based event</param>        
        private void FormAdministratorOptions_Load(object sender, System.EventArgs e)
        {
            // Sets visibility of the array of tabs
            tabControlAdministrator.TabPages.RemoveAt(tabControlAdministrator.TabPages.IndexOf(tabPageFastPatrol));
            // These removals come before any control is loaded. A checkbox assignment below raises
            // CheckStateChanged only when the state actually changes, and a checked feature's
            // handler adds its page back, so removing first keeps a page from being added twice
            // and leaves the pages of disabled features hidden.
            tabControlAdministrator.TabPages.RemoveAt(tabControlAdministrator.TabPages.IndexOf(tabPageDeploy));
            tabControlAdministrator.TabPages.RemoveAt(tabControlAdministrator.TabPages.IndexOf(tabPageDataAnalysis));
            tabControlAdministrator.TabPages.RemoveAt(tabControlAdministrator.TabPages.IndexOf(tabPageLiftAndShift));
            tabControlAdministrator.TabPages.RemoveAt(tabControlAdministrator.TabPages.IndexOf(tabPageLiftAndShiftOptionalSettings));
            tabControlAdministrator.TabPages.RemoveAt(tabControlAdministrator.TabPages.IndexOf(tabPageAqualog));
            // The designer adds ten pages, so after these seven removals only Features, Password
            // and Patrol remain.
            tabControlAdministrator.TabPages.RemoveAt(tabControlAdministrator.TabPages.IndexOf(tabPageHistory));

            #region Feature Page                          
            // Updates the features visibility bases on the persisted configuration
            ckboxPatrol.Checked = CConfigPersisted.Patrol;
			// Exactly one of the two radio buttons is set from the flag, and its CheckedChanged
			// handler then writes a value back to the same setting.
			if (CConfigPersisted.PatrolLeakStatusFromLevelSpread)
				rbLeakStatusDerive.Checked = true;
			else rbLeakStatusLogger.Checked = true;

            // Example: with FastPatrol persisted true, the checkbox starts unchecked from the
            // designer, so this assignment raises CheckStateChanged. The handler writes true back,
            // re-adds tabPageFastPatrol and selects it. With false, nothing changes, no event
            // fires, and the page stays removed. Deploy, Data Analysis, Lift + Shift, Aqualog and
            // History load the same way.
            ckboxFastPatrol.CheckState = CConfigPersisted.FastPatrol ? CheckState.Checked : CheckState.Unchecked;
            // Both export boxes start unchecked, so if both persisted flags are false neither
            // assignment changes state. The "at least one" warning in their handlers therefore
            // cannot fire during Load.
            ckboxExportDataAll.Checked = CConfigPersisted.FastPatrolExportDataAll;
            ckboxExportDataLatest.Checked = CConfigPersisted.FastPatrolExportDataToday;

            // No tab is tied to these three flags; their handlers only write the values back.
            ckboxImportDMA.Checked = CConfigPersisted.DMAManagementImportDMA;
            ckboxMenuDMATransfer.Checked = CConfigPersisted.MenuDatabaseDMATransfer;
            ckboxDMA.Checked = CConfigPersisted.DMAManagementDMA;            

            // When Deploy is persisted true, this assignment raises the handler, which re-adds and
            // selects the Deploy page, as in the Fast Patrol example.
            ckboxDeploy.CheckState = CConfigPersisted.Deploy ? CheckState.Checked : CheckState.Unchecked;
            ckboxDeleteLogger.Checked = CConfigPersisted.DeployAllowDeleteLogger;
            ckboxSetPplusClkOnDeploy.Checked = CConfigPersisted.DeploySetPplusRTCOnDeploy;

            ckboxDataAnalysis.CheckState = CConfigPersisted.DataAnalysis ? CheckState.Checked : CheckState.Unchecked;
            ckboxMenuDMDeleteLogs.Checked = CConfigPersisted.DataAnalysisMenuDMDeleteLogs;
            ckboxMenuDMDeleteSerial.Checked = CConfigPersisted.DataAnalysisMenuDMDeleteLogsBySerial;

            ckboxLiftAndShift.CheckState = CConfigPersisted.LiftAndShift ? CheckState.Checked : CheckState.Unchecked;
            // A false LiftShiftExportDataTodayOnly selects All and true selects Today. The radio
            // pair on the Lift + Shift page keeps exactly one selected.
            if (!CConfigPersisted.LiftShiftExportDataTodayOnly)
                rbLSExportDataAll.Checked = true;
            else rbLSExportDataLatest.Checked = true;

            // If this flag is true, the handler adds the optional-settings page. The checkbox can
            // only go from unchecked to checked here, so its default-restoring branch does not run
            // during Load, and the five optional values loaded next show the persisted state.
            ckboxLSOptionalSettings.CheckState = CConfigPersisted.LiftAndShiftAdditionalOptions ? CheckState.Checked : CheckState.Unchecked;
            cbAutoIncrement.Checked = CConfigPersisted.LSAutoInc;
            cbAddTimestamp.Checked = CConfigPersisted.LSAddTimestamp;
            chkClearLevelAndSpread.Checked = CConfigPersisted.LSClearLsInfo;
            chkSetup.Checked = CConfigPersisted.LSSetupLoggers;
            // Each optional-settings checkbox whose value changes writes the same value back
            // through its handler.
            chkSleep.Checked = CConfigPersisted.LSSleep;

            ckboxAqualog.CheckState = CConfigPersisted.Aqualog ? CheckState.Checked : CheckState.Unchecked;
            ckboxAllowDeleteHistograms.Checked = CConfigPersisted.AqualogAllowDeleteHistograms;

            // The History page can be re-added both here and by the upload-reports box below. The
            // Contains checks in both handlers keep a single copy when both flags are true.
            ckboxHistory.CheckState = CConfigPersisted.History ? CheckState.Checked : CheckState.Unchecked;
            ckboxAllowDeleteHistory.Checked = CConfigPersisted.HistoryDeleteLevelSpreadHistory;
            // Loaded after the History checkbox, so the page already exists if History is on.
            ckboxAdd29DayLSToDB.Checked = CConfigPersisted.HistoryAdd29DayLevelSpreadToDB;

            ckboxPplusSetup.Checked = CConfigPersisted.PplusSetup;
            ckboxPDASetup.Checked = CConfigPersisted.PDASetup;
            ckboxInterfaceSetup.Checked = CConfigPersisted.InterfaceSetup;
            ckboxPermalogCowl.Checked = CConfigPersisted.PermalogCowl;
            
            // If EmailResults is true, this adds the History page when it is missing and selects
            // it, even with History off.
            checkBoxEmailResults.CheckState = CConfigPersisted.EmailResults ? CheckState.Checked : CheckState.Unchecked;
            textBoxServerAccount.Text = CConfigPersisted.ServerAccount;
            // Setting Text raises TextChanged, whose handler writes the same string straight back.
            // After this, Load selects the Features page, overriding whichever detail page the
            // handlers above last selected.
            textBoxServerURL.Text = CConfigPersisted.ServerURL;

            // By default, set tabControlAdministrator to point to the tabPageFeature
            tabControlAdministrator.SelectedIndex = tabControlAdministrator.TabPages.IndexOf(tabPageFeature);

            #endregion
        }

        #region Feature Page        
        /// <summary>
        /// When checked, the Patrol feature will be visible in the operational software
        /// </summary>
        /// <param name="sender">GUI Layer</param>
        /// <param name="e">System based event</param>
        private void ckboxPatrol_CheckStateChanged(object sender, System.EventArgs e)
        {
            // No tab work here: tabPagePatrol is never removed, so the Patrol options page stays
            // whether or not Patrol is permitted.
            CConfigPersisted.Patrol = ckboxPatrol.Checked;
        }


        /// <summary>
        /// When checked, the Fast Patrol feature will be visible
        /// </summary>
        /// <param name="sender">GUI Layer</param>
        /// <param name="e">System based event</param>
        private void ckboxFastPatrol_CheckStateChanged(object sender, System.EventArgs e)
        {
            // The setting is persisted before the tabs change. Add appends at the end, so a
            // re-enabled page lands after the others rather than in its designer position.
            CConfigPersisted.FastPatrol = ckboxFastPatrol.Checked;

            // The page is present exactly while the checkbox is checked: Load leaves it out while
            // unchecked, each check adds it and each uncheck removes it.
            if (ckboxFastPatrol.Checked)
            {
                tabControlAdministrator.TabPages.Add(tabPageFastPatrol);
                TabPageToView(tabPageFastPatrol);
            }
            else
            {
                // Safe to look up by IndexOf because the page was added when the box became
                // checked; the view then returns to Features.
                tabControlAdministrator.TabPages.RemoveAt(tabControlAdministrator.TabPages.IndexOf(tabPageFastPatrol));
                TabPageToView(tabPageFeature);
            }
        }
        
        /// <summary>
        /// When checked, the Deploy feature will be visible
        /// </summary>
        /// <param name="sender">GUI Layer</param>
        /// <param name="e">System based event</param>
        private void ckboxDeploy_CheckStateChanged(object sender, System.EventArgs e)
        {
            // Persisted first; the Deploy page then follows the checkbox the same way as the Fast
            // Patrol page.
            CConfigPersisted.Deploy = ckboxDeploy.Checked;

            if (ckboxDeploy.Checked)
            {
                tabControlAdministrator.TabPages.Add(tabPageDeploy);
                TabPageToView(tabPageDeploy);
            }
            else
            {
                tabControlAdministrator.TabPages.RemoveAt(tabControlAdministrator.TabPages.IndexOf(tabPageDeploy));
                TabPageToView(tabPageFeature);
            }
        }

        /// <summary>
        /// When checked, the Deploy feature will allow logger deletion
        /// </summary>
        /// <param name="sender">GUI Layer</param>
        /// <param name="e">System based event</param>
        private void ckboxDeleteLogger_CheckStateChanged(object sender, System.EventArgs e)
        {
            // Flag shown on the Deploy page; it has no effect on tabs.
            CConfigPersisted.DeployAllowDeleteLogger = ckboxDeleteLogger.Checked;
        }

        /// <summary>
        /// When checked, the Patroller unit will set the Permalog's timestamp when 
        /// a user deploys the logger
        /// </summary>
        /// <param name="sender">GUI Layer</param>
        /// <param name="e">System based event</param>
        private void ckboxSetPplusClkOnDeploy_CheckStateChanged(object sender, System.EventArgs e)
        {
            // Written directly from the checkbox state on every change.
            CConfigPersisted.DeploySetPplusRTCOnDeploy = ckboxSetPplusClkOnDeploy.Checked;
        }

        /// <summary>
        /// When checked, the Data Analysis feature will be visible
        /// </summary>
        /// <param name="sender">GUI Layer</param>
        /// <param name="e">System based event</param>
        private void ckboxDataAnalysis_CheckStateChanged(object sender, System.EventArgs e)
        {
            // Same add-and-select or remove-and-return pattern as the other feature pages.
            CConfigPersisted.DataAnalysis = ckboxDataAnalysis.Checked;

            if (ckboxDataAnalysis.Checked)
            {
                tabControlAdministrator.TabPages.Add(tabPageDataAnalysis);
                TabPageToView(tabPageDataAnalysis);
            }
            else
            {
                tabControlAdministrator.TabPages.RemoveAt(tabControlAdministrator.TabPages.IndexOf(tabPageDataAnalysis));
                TabPageToView(tabPageFeature);
            }
        }

        /// <summary>
        /// When checked, the Lift and Shift feature will be visible
        /// </summary>
        /// <param name="sender">GUI Layer</param>
        /// <param name="e">System based event</param>
        private void ckboxLiftAndShift_CheckStateChanged(object sender, System.EventArgs e)
        {
            // Persisted first; turning the feature off also turns off its optional settings below.
            CConfigPersisted.LiftAndShift = ckboxLiftAndShift.Checked;

            if (ckboxLiftAndShift.Checked)
            {
                tabControlAdministrator.TabPages.Add(tabPageLiftAndShift);
                TabPageToView(tabPageLiftAndShift);
            }
            else
            {
                // Disable Lift And Shift Optional Settings if Lift + Shift is disabled
                if (ckboxLSOptionalSettings.Checked == true)
                    ckboxLSOptionalSettings.CheckState = CheckState.Unchecked;

                // Unchecking ckboxLSOptionalSettings just above runs its handler, which removes
                // the optional page and restores its defaults before the main Lift + Shift page is
                // removed.
                tabControlAdministrator.TabPages.RemoveAt(tabControlAdministrator.TabPages.IndexOf(tabPageLiftAndShift));
                TabPageToView(tabPageFeature);
            }
        }

        /// <summary>
        /// When checked, the Lift and Shift optional settings page will be visible.
        /// When unchecked, the optional settings return to their default values.
        /// </summary>
        /// <param name="sender">GUI Layer</param>
        /// <param name="e">System based event</param>
        private void ckboxLSOptionalSettings_CheckStateChanged(object sender, System.EventArgs e)
        {
            // This flag only decides whether the optional page is shown. The five settings keep
            // their own flags.
            CConfigPersisted.LiftAndShiftAdditionalOptions = ckboxLSOptionalSettings.Checked;

            if (ckboxLSOptionalSettings.Checked)
            {
                // Shows and selects the optional page for editing.
                tabControlAdministrator.TabPages.Add(tabPageLiftAndShiftOptionalSettings);
                TabPageToView(tabPageLiftAndShiftOptionalSettings);
            }
            else
            {
                // Removes the page; no other page is selected afterwards.
                tabControlAdministrator.TabPages.RemoveAt(tabControlAdministrator.TabPages.IndexOf(tabPageLiftAndShiftOptionalSettings));

                // Restore the default optional settings
                cbAutoIncrement.Checked = true;
                // Each control is set and its setting written directly. Setting Checked raises a
                // handler only when the value changes, so the direct writes also cover controls
                // already at the default. The defaults are auto increment, timestamp and clear
                // turned on, with setup and sleep turned off.
                CConfigPersisted.LSAutoInc = true;
                cbAddTimestamp.Checked = true;
                CConfigPersisted.LSAddTimestamp = true;
                chkClearLevelAndSpread.Checked = true;
                CConfigPersisted.LSClearLsInfo = true;
                chkSetup.Checked = false;
                CConfigPersisted.LSSetupLoggers = false;
                chkSleep.Checked = false;
                CConfigPersisted.LSSleep = false;
            }
        }


        /// <summary>
        /// When checked, the Aqualog feature will be visible
        /// </summary>
        /// <param name="sender">GUI Layer</param>
        /// <param name="e">System based event</param>
        private void ckboxAqualog_CheckStateChanged(object sender, System.EventArgs e)
        {
            // Same add-and-select or remove-and-return pattern as Deploy.
            CConfigPersisted.Aqualog = ckboxAqualog.Checked;

            if (ckboxAqualog.Checked)
            {
                tabControlAdministrator.TabPages.Add(tabPageAqualog);
                TabPageToView(tabPageAqualog);
            }
            else
            {
                tabControlAdministrator.TabPages.RemoveAt(tabControlAdministrator.TabPages.IndexOf(tabPageAqualog));
                TabPageToView(tabPageFeature);
            }
        }

        /// <summary>
        /// When checked, the History feature will be visible
        /// </summary>
        /// <param name="sender">GUI Layer</param>
        /// <param name="e">System based event</param>
        private void ckboxHistory_CheckStateChanged(object sender, System.EventArgs e)
        {
            // The History flag is persisted even when the page is kept below.
            CConfigPersisted.History = ckboxHistory.Checked;

            if (ckboxHistory.Checked)
            {
                // The upload-reports handler may already have added the page, so Contains prevents
                // a duplicate.
                if (!tabControlAdministrator.TabPages.Contains(tabPageHistory))
                {
                    tabControlAdministrator.TabPages.Add(tabPageHistory);
                }
                TabPageToView(tabPageHistory);
            }
            else
            {
                // Don't let the user remove history page if email is enabled
                if (!checkBoxEmailResults.Checked)
                {
                    // Runs only when upload reports is also off. Otherwise the page stays until
                    // that box is cleared, and its handler removes it then.
                    tabControlAdministrator.TabPages.RemoveAt(tabControlAdministrator.TabPages.IndexOf(tabPageHistory));
                    TabPageToView(tabPageFeature);
                }
            }
        }

        /// <summary>
        /// When checked, the P+ Setup will be visible
        /// </summary>
        /// <param name="sender">GUI Layer</param>
        /// <param name="e">System based event</param>
        private void ckboxPplusSetup_CheckStateChanged(object sender, System.EventArgs e)
        {
            // Plain flag, with no tab behind it; the next four handlers work the same way.
            CConfigPersisted.PplusSetup = ckboxPplusSetup.Checked;
        }

        /// <summary>
        /// When checked, the PDA Setup will be visible
        /// </summary>
        /// <param name="sender">GUI Layer</param>
        /// <param name="e">System based event</param>
        private void ckboxPDASetup_CheckStateChanged(object sender, System.EventArgs e)
        {
            CConfigPersisted.PDASetup = ckboxPDASetup.Checked;
        }

        /// <summary>
        /// When checked, the Interface Setup will be visible
        /// </summary>
        /// <param name="sender">GUI Layer</param>
        /// <param name="e">System based event</param>
        private void ckboxInterfaceSetup_CheckStateChanged(object sender, System.EventArgs e)
        {
            CConfigPersisted.InterfaceSetup = ckboxInterfaceSetup.Checked;      
        }

        /// <summary>
        /// When checked, the PermaLogCowl Setup will be visible
        /// </summary>
        /// <param name="sender">GUI Layer</param>
        /// <param name="e">System based event</param>
        private void ckboxPermalogCowl_CheckStateChanged(object sender, System.EventArgs e)
        {
            CConfigPersisted.PermalogCowl = ckboxPermalogCowl.Checked;
        }
        
        /// <summary>
        /// When checked, the Import DMA will be visible.
        /// </summary>
        /// <param name="sender">GUI Layer</param>
        /// <param name="e">System based event</param>
        private void ckboxImportDMA_CheckStateChanged(object sender, System.EventArgs e)
        {
            // Writes DMAManagementImportDMA from the checkbox state; there is no tab to manage.
            CConfigPersisted.DMAManagementImportDMA = ckboxImportDMA.Checked;
        }

        /// <summary>
        /// When checked, the DMA will be visible.
        /// </summary>
        /// <param name="sender">GUI Layer</param>
        /// <param name="e">System based event</param>
        private void ckboxDMA_CheckStateChanged(object sender, System.EventArgs e)
        {
            // Writes DMAManagementDMA from the checkbox state on every change.
            CConfigPersisted.DMAManagementDMA = ckboxDMA.Checked;
        }



        #region MENU EVENT
        #region Database Maintainence
        /// <summary>
        /// When checked, users will be allowed to delete logs from the database
        /// </summary>
        /// <param name="sender">GUI Layer</param>
        /// <param name="e">System based event</param>
        private void ckboxMenuDMDeleteLogs_CheckStateChanged(object sender, System.EventArgs e)
        {
            // Data Analysis page option, written on every change.
            CConfigPersisted.DataAnalysisMenuDMDeleteLogs = ckboxMenuDMDeleteLogs.Checked;
        }

        /// <summary>
        /// When checked, users will be allowed to delete logs by serial number from the database
        /// </summary>
        /// <param name="sender">GUI Layer</param>
        /// <param name="e">System based event</param>
        private void ckboxMenuDMDeleteSerial_CheckStateChanged(object sender, System.EventArgs e)
        {
            // Data Analysis page option, written on every change.
            CConfigPersisted.DataAnalysisMenuDMDeleteLogsBySerial = ckboxMenuDMDeleteSerial.Checked;
        }
        #endregion
        #endregion

        #region HISTORY
        /// <summary>
        /// When checked, users will be allowed to delete the Patrol's level and spread
        /// results from the Patrol module.        
        /// </summary>
        /// <param name="sender">GUI Layer</param>
        /// <param name="e">System based event</param>
        private void ckboxAllowDeleteHistory_CheckStateChanged(object sender, System.EventArgs e)
        {
            // History page option, written on every change.
            CConfigPersisted.HistoryDeleteLevelSpreadHistory = ckboxAllowDeleteHistory.Checked;
        }

        /// <summary>
        /// When checked, Added 29 days level spread to database via Patrol's context button using right-click and hold "Add 29 Days Level && Spread to Database" 
        /// </summary>
        /// <param name="sender">GUI Layer</param>
        /// <param name="e">System based event</param>
        private void ckboxAdd29DayLSToDB_CheckStateChanged(object sender, System.EventArgs e)
        {
            // History page option, written on every change.
            CConfigPersisted.HistoryAdd29DayLevelSpreadToDB = ckboxAdd29DayLSToDB.Checked;
        }
        #endregion

        #region AQUALOG
        /// <summary>
        /// When checked, users will be allowed to delete an aqualog histogram from Data Management screen
        /// </summary>
        /// <param name="sender">GUI Layer</param>
        /// <param name="e">System based event</param>
        private void ckboxAllowDeleteHistograms_CheckStateChanged(object sender, System.EventArgs e)
        {
            // Aqualog page option, written on every change.
            CConfigPersisted.AqualogAllowDeleteHistograms = ckboxAllowDeleteHistograms.Checked;
        }
        #endregion

        /// <summary>
        /// When checked, Menu control will include a menu option to import or export DMA
        /// data.
        /// </summary>
        /// <param name="sender">GUI Layer</param>
        /// <param name="e">System based event</param>
        private void ckboxMenuDMATransfer_CheckStateChanged(object sender, System.EventArgs e)
        {
            // Features page flag with no detail tab.
            CConfigPersisted.MenuDatabaseDMATransfer = ckboxMenuDMATransfer.Checked;
        }
        #endregion

        #region Fast Patrol Tab
        /// <summary>
        /// When true, all logs currently stored in the Logger will be exported.
        /// </summary>
        /// <param name="sender">GUI layer</param>
        /// <param name="e">System based event</param>
        private void ckboxExportDataAll_CheckStateChanged(object sender, System.EventArgs e)
        {
            // Keeps at least one export box checked. Example: both are checked and the user clears
            // All, so Latest is still checked and All becomes false. If Latest was already clear,
            // a warning is shown and All is checked again.
            if (ckboxExportDataAll.Checked)
                CConfigPersisted.FastPatrolExportDataAll = true;
            else
            {
                if (ckboxExportDataLatest.Checked)
                    CConfigPersisted.FastPatrolExportDataAll = false;
                else
                {
                    MessageBox.Show(CResourceHandler.Instance.NameText("AdminFastPatrolExportCheckBoxConfigNotApplied_Str"), CResourceHandler.Instance.NameText("User_Patrol_Only"), MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    // Re-checking raises this handler again, which takes the first branch and
                    // writes true once more.
                    CConfigPersisted.FastPatrolExportDataAll = true;
                    ckboxExportDataAll.Checked = true;
                }
            }
        }

        /// <summary>
        /// When true, only logs pertaining to "today" will be exported.
        /// </summary>
        /// <param name="sender">GUI layer</param>
        /// <param name="e">System based event</param>
        private void ckboxExportDataLatest_CheckStateChanged(object sender, System.EventArgs e)
        {
            // Mirror of the All handler with the roles of the two boxes swapped.
            if (ckboxExportDataLatest.Checked)
                CConfigPersisted.FastPatrolExportDataToday = true;
            else
            {
                if (ckboxExportDataAll.Checked)
                    CConfigPersisted.FastPatrolExportDataToday = false;
                else
                {
                    MessageBox.Show(CResourceHandler.Instance.NameText("AdminFastPatrolExportCheckBoxConfigNotApplied_Str"), CResourceHandler.Instance.NameText("User_Patrol_Only"), MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    // The persisted flag and the checkbox are both restored to true.
                    CConfigPersisted.FastPatrolExportDataToday = true;
                    ckboxExportDataLatest.Checked = true;
                }
            }
        }
        #endregion

        #region Lift Tab
        /// <summary>
        /// When true, Lift And Shift will export all the logs in the logger to the Patroller's file system.
        /// </summary>
        /// <param name="sender">GUI layer</param>
        /// <param name="e">System based event</param>
        private void rbLSExportDataAll_CheckedChanged(object sender, System.EventArgs e)
        {
            // Handler for the All radio button; it writes false to LiftShiftExportDataTodayOnly,
            // the flag Load reads to pick the button.
            CConfigPersisted.LiftShiftExportDataTodayOnly = false;
        }

        /// <summary>
        /// When true, Lift And Shift will export today's logs to the Patroller's file system.
        /// </summary>
        /// <param name="sender">GUI layer</param>
        /// <param name="e">System based event</param>
        private void rbLSExportDataLatest_CheckedChanged(object sender, System.EventArgs e)
        {
            // Handler for the Today radio button; it writes true to the same flag.
            CConfigPersisted.LiftShiftExportDataTodayOnly = true;
        }
        #endregion
        
        #region Return to Features page
        /// <summary>
        /// Returns to the features page (user selects this button).
        /// </summary>
        /// <param name="sender">GUI Layer</param>
        /// <param name="e">System based event</param>
        private void btnRtnFastPatrol_Click(object sender, System.EventArgs e)
        {
            // Fast Patrol page button; it only changes the selected page.
            TabPageToView(tabPageFeature);
        }

        /// <summary>
        /// Returns to the features page (user selects this button).
        /// </summary>
        /// <param name="sender">GUI Layer</param>
        /// <param name="e">System based event</param>
        private void btnRtnDMAManagement_Click(object sender, System.EventArgs e)
        {
            // Switches to the Features page like the other return buttons.
            TabPageToView(tabPageFeature);
        }

        /// <summary>
        /// Returns to the features page (user selects this button).
        /// </summary>
        /// <param name="sender">GUI Layer</param>
        /// <param name="e">System based event</param>
        private void btnRtnDeploy_Click(object sender, System.EventArgs e)
        {
            // Deploy page button; it only changes the selected page.
            TabPageToView(tabPageFeature);
        }

        /// <summary>
        /// Returns to the features page (user selects this button).
        /// </summary>
        /// <param name="sender">GUI Layer</param>
        /// <param name="e">System based event</param>
        private void btnRtnDataAnalysis_Click(object sender, System.EventArgs e)
        {
            // Data Analysis page button; it only changes the selected page.
            TabPageToView(tabPageFeature);
        }

        /// <summary>
        /// Returns to the features page (user selects this button).
        /// </summary>
        /// <param name="sender">GUI Layer</param>
        /// <param name="e">System based event</param>
        private void btnRtnLiftAndShift_Click(object sender, System.EventArgs e)
        {
            // Lift + Shift page button; it only changes the selected page.
            TabPageToView(tabPageFeature);
        }

        /// <summary>
        /// Returns to the lift and shift page (user selects this button).
        /// </summary>
        /// <param name="sender">GUI Layer</param>
        /// <param name="e">System based event</param>
        private void btnRtnLSOptional_Click(object sender, System.EventArgs e)
        {
            // Goes back to the main Lift + Shift page, which must be present because the optional
            // page is only shown while Lift + Shift is on.
            TabPageToView(tabPageLiftAndShift);
        }

        /// <summary>
        /// Returns to the features page (user selects this button).
        /// </summary>
        /// <param name="sender">GUI Layer</param>
        /// <param name="e">System based event</param>
        private void btnRtnAqualog_Click(object sender, System.EventArgs e)
        {
            // Aqualog page button; it only changes the selected page.
            TabPageToView(tabPageFeature); ;
        }

        /// <summary>
        /// Returns to the features page (user selects this button).
        /// </summary>
        /// <param name="sender">GUI Layer</param>
        /// <param name="e">System based event</param>
        private void btnRtnHistory_Click(object sender, System.EventArgs e)
        {
            // History page button; it only changes the selected page.
            TabPageToView(tabPageFeature);
        }

        /// <summary>
        /// Returns to the features page (user selects this button).
        /// </summary>
        /// <param name="sender">GUI Layer</param>
        /// <param name="e">System based event</param>
        private void btnRtnInterfaceSetup_Click(object sender, System.EventArgs e)
        {
            // Switches to the Features page like the other return buttons.
            TabPageToView(tabPageFeature);
        }
        #endregion
        #region Change Administrator's Password
        /// <summary>
        /// This function validates the current administrator password and stores
        /// the new administrator password
        /// </summary>        
        private void btnApplyNewAdminPwd_Click(object sender, System.EventArgs e)
        {
            // Set only when the typed original password hashes to the stored value; it gates the
            // whole update.
            bool bContinue = false;

            #region Check Current Admin Password Entry
            // Defines the class to read the official password for validation
            CPassword objClsPwdMan = new CPassword();
            // Loads the stored passcode array from XML before the array is indexed.
            objClsPwdMan.ReadPassCodeXML();

            // Concatenates and hash the current administrator's password for matching
            string hashedCode = objClsPwdMan.MD5_Encryption_HashText(objClsPwdMan._spasscodeArray[0] + txboxOriginalPwd.Text);

            // Element 0 of the array is prepended to the typed text before hashing, and element 1
            // holds the stored hash for the administrator, so the check passes only when prefix
            // plus typed text hashes to that entry.
            if (hashedCode == objClsPwdMan._spasscodeArray[1])
            {
                bContinue = true;
            }
            else
            {
                // Yes clears the box and refocuses it for a retry. No leaves the text as typed.
                // Either way bContinue stays false and the method ends without any change.
                DialogResult dlgRsltInputPasscode = MessageBox.Show(CResourceHandler.Instance.NameText("AdminCurrentPwdEntryError_Str") + " " + CResourceHandler.Instance.NameText("GaltenixAdminPwdRetry_Str"),
                                                                CResourceHandler.Instance.NameText("AdminOpts_ChangeAdminPwd_hdr"),
                                                                MessageBoxButtons.YesNo,
                                                                MessageBoxIcon.Question,
                                                                MessageBoxDefaultButton.Button1);

                if (dlgRsltInputPasscode == DialogResult.Yes)
                {
                    // Clears textbox and gives user access to re-enter the correct password
                    txboxOriginalPwd.Text = "";
                    txboxOriginalPwd.Focus();
                }
            }
            #endregion


            // The update runs only after the original password has matched.
            if (bContinue == true)
            {
                #region Update New Admin Password
                // Verifies if it is needed to update a new administrator password
                if (txboxNewAdminPassword.Text == txboxNewAdminPasswordReEnter.Text)
                {
                    // Spaces are stripped only for the emptiness test; the stored password keeps
                    // them. For example, "a b" is accepted and stored as "a b", while "   "
                    // becomes "" and is rejected.
                    string strAdmNewPwdWithoutSpaces = txboxNewAdminPassword.Text.Replace(" ", ""); // Removes spaces from the entered password

                    // For every passcode, check if new data is a duplication of former data                    
                    string hashedCode1 = objClsPwdMan.MD5_Encryption_HashText(objClsPwdMan._spasscodeArray[0] + txboxNewAdminPassword.Text);
                    // One pass per ePasscode value compares the new hash with each stored entry,
                    // so the new password cannot equal any existing passcode, including the
                    // current administrator one. The array needs at least that many entries.
                    for (int i = 0; i < Enum2.GetValues(typeof(CPassword.ePasscode)).Length; i++)
                    {
                        // The two emptiness tests do not depend on i, so an empty or all-space
                        // entry is rejected on the first pass.
                        if (hashedCode1 == objClsPwdMan._spasscodeArray[i] || txboxNewAdminPassword.Text == "" || strAdmNewPwdWithoutSpaces == "")  // When user inputs uses the same old Administrator's password OR OR already exists, etc..
                        {
                            MessageBox.Show(CResourceHandler.Instance.NameText("GaltenixAdminOptsPasscodeEmptyorDuplication_Str"),
                                            CResourceHandler.Instance.NameText("AdminOpts_ChangeAdminPwd_hdr"),
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Hand,
                                            MessageBoxDefaultButton.Button1);

                            // Clears out new password textbox       
                            txboxNewAdminPassword.Text = "";
                            txboxNewAdminPasswordReEnter.Text = "";
                            txboxNewAdminPassword.Focus(); // Give user access to re-enter new password
                            // Returning here leaves the password file untouched and only the
                            // new-password boxes cleared.
                            return;
                        }
                    }

                    // Update the hashed re-entered password in the administrator's password 
                    // configuration file
                    if (objClsPwdMan.UpdateModifiedPasswordToXml(1, txboxNewAdminPassword.Text) == false)
                    {
                        // The new password is written to slot 1, the entry compared during the
                        // original-password check, so later changes must use it. On a false result
                        // all three boxes keep their text so the user can retry.
                        MessageBox.Show(CResourceHandler.Instance.NameText("GaltenixAdminFailureToUpdatePwd_str"),
                                        CResourceHandler.Instance.NameText("AdminOpts_ChangeAdminPwd_hdr"),
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Hand,
                                        MessageBoxDefaultButton.Button1);
                        return;
                    }
                    else
                    {
                        // Builds the message by joining two resource strings and replacing each
                        // '$' in the second with a space. On success all three boxes are then
                        // cleared.
                        MessageBox.Show(CResourceHandler.Instance.NameText("User_Administrator") + CResourceHandler.Instance.NameText("GaltenixAdminPasswordUpdatedSuccessfully").Replace('$',' '),
                                        CResourceHandler.Instance.NameText("AdminOpts_ChangeAdminPwd_hdr"),
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Asterisk,
                                        MessageBoxDefaultButton.Button1);

                        // Clears out textboxes
                        txboxNewAdminPassword.Text = "";
                        txboxNewAdminPasswordReEnter.Text = "";
                        txboxOriginalPwd.Text = "";
                    }
                }
                else
                {
                    // On a mismatch only the two new-password boxes are cleared; the original
                    // password stays so it need not be retyped.
                    MessageBox.Show(CResourceHandler.Instance.NameText("GaltenixAdminNewPasswordsNotSame_str"),
                                    CResourceHandler.Instance.NameText("AdminOpts_ChangeAdminPwd_hdr"),
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Hand,
                                    MessageBoxDefaultButton.Button1);

                    // Clears out new password textboxes for user to see they need to type it 
                    // in correctly
                    txboxNewAdminPassword.Text = "";
                    txboxNewAdminPasswordReEnter.Text = "";
                    txboxNewAdminPassword.Focus();   // Let the user type the new password again
                }
                #endregion
            }
        }
        #endregion

        #region Lift Tab
        #region Optional Settings Tab
        /// <summary>
        /// When true, &ldquo;LIFT + SHIFT&rdquo; will compute the two letter code related to Temporal
        /// information
        /// </summary>
        /// <param name="sender">GUI Layer</param>
        /// <param name="e">System based event</param>
        private void cbAutoIncrement_CheckStateChanged(object sender, System.EventArgs e)
        {
            // Optional Lift + Shift setting written on every change. The optional-settings handler
            // resets it to true when the page is disabled.
            CConfigPersisted.LSAutoInc = cbAutoIncrement.Checked;
        }

        /// <summary>
        /// When true, &ldquo;LIFT + SHIFT&rdquo; will save the annotated systime timestamp.
        /// </summary>
        /// <param name="sender">GUI Layer</param>
        /// <param name="e">System based event</param>
        private void cbAddTimestamp_CheckStateChanged(object sender, System.EventArgs e)
        {
            // Reset to true when the optional settings are disabled.
            CConfigPersisted.LSAddTimestamp = cbAddTimestamp.Checked;
        }

        /// <summary>
        /// When true, &ldquo;LIFT + SHIFT&rdquo; will compute the Leak data, and will clear the
        /// Level and Spread values stored within the Permalog.
        /// </summary>
        /// <param name="sender">GUI Layer</param>
        /// <param name="e">System based event</param>
        private void chkClearLevelAndSpread_CheckStateChanged(object sender, System.EventArgs e)
        {
            // Reset to true when the optional settings are disabled.
            CConfigPersisted.LSClearLsInfo = chkClearLevelAndSpread.Checked;
        }

        /// <summary>
        /// When true, &ldquo;LIFT + SHIFT&rdquo; will make the logger sleep.
        /// </summary>
        /// <param name="sender">GUI Layer</param>
        /// <param name="e">System based event</param>
        private void chkSleep_CheckStateChanged(object sender, System.EventArgs e)
        {
            // Reset to false when the optional settings are disabled.
            CConfigPersisted.LSSleep = chkSleep.Checked;
        }
        
        /// <summary>
        /// When true, &ldquo;LIFT + SHIFT&rdquo; will compute the shift variables, and will determine
        /// if it will be required to compute the leak data via the factory algorithm.
        /// </summary>
        /// <param name="sender">GUI Layer</param>
        /// <param name="e">System based event</param>
        private void chkSetup_CheckStateChanged(object sender, System.EventArgs e)
        {
            // Reset to false when the optional settings are disabled.
            CConfigPersisted.LSSetupLoggers = chkSetup.Checked;
        }
        #endregion
        #endregion

        #region Change Administrator Password TEXTBOX EVENT
        /// <summary>
        /// These six handlers show the soft input panel while a password box has focus and hide it
        /// when focus leaves. Moving between boxes raises LostFocus on one and GotFocus on the
        /// next.
        /// </summary>
        private void txboxOriginalPwd_GotFocus(object sender, System.EventArgs e)
        {
            inputPanelPasscode.Enabled = true;
        }

        private void txboxOriginalPwd_LostFocus(object sender, System.EventArgs e)
        {
            inputPanelPasscode.Enabled = false;
        }

        private void txboxNewAdminPassword_GotFocus(object sender, System.EventArgs e)
        {
            inputPanelPasscode.Enabled = true;
        }

        private void txboxNewAdminPassword_LostFocus(object sender, System.EventArgs e)
        {
            inputPanelPasscode.Enabled = false;
        }

        private void txboxNewAdminPasswordReEnter_GotFocus(object sender, System.EventArgs e)
        {
            inputPanelPasscode.Enabled = true;
        }

        private void txboxNewAdminPasswordReEnter_LostFocus(object sender, System.EventArgs e)
        {
            inputPanelPasscode.Enabled = false;
        }
        #endregion

        /// <summary>
        /// Settings \ Email Results \ Upload Results: History tab tracking
        /// </summary>
        private void checkBoxEmailResults_CheckStateChanged(object sender, EventArgs e)
        {
            // Mirrors the History handler, so the History page is present while either box is
            // checked.
            if (checkBoxEmailResults.Checked)
            {
                CConfigPersisted.EmailResults = true;
                // if history is not already visible, show it to the administrator
                if (!tabControlAdministrator.TabPages.Contains(tabPageHistory))
                {
                    tabControlAdministrator.TabPages.Add(tabPageHistory);
                }
                TabPageToView(tabPageHistory);
            }
            else
            {
                CConfigPersisted.EmailResults = false;
                // Removes the page only if History is also off; otherwise the page stays for the
                // History feature.
                if (!ckboxHistory.Checked) {
                    tabControlAdministrator.TabPages.RemoveAt(tabControlAdministrator.TabPages.IndexOf(tabPageHistory));
                    TabPageToView(tabPageFeature);
                }
            }
        }

        /// <summary>
        /// Server account text box change event
        /// </summary>
        private void textBoxServerAccount_TextChanged(object sender, EventArgs e)
        {
            // Persists the text on every keystroke, so partial entries are stored as typed.
            CConfigPersisted.ServerAccount = textBoxServerAccount.Text;
        }

        /// <summary>
        /// Server URL text box change event
        /// </summary>
        private void textBoxServerURL_TextChanged(object sender, EventArgs e)
        {
            // Same as the account box: every change to the URL text is written at once.
            CConfigPersisted.ServerURL = textBoxServerURL.Text;
        }

        /// <summary>
        /// The server text boxes share the password boxes' input panel with the same enable and
        /// disable pattern.
        /// </summary>
        private void textBoxServerURL_GotFocus(object sender, System.EventArgs e)
        {
            inputPanelPasscode.Enabled = true;
        }

        private void textBoxServerURL_LostFocus(object sender, System.EventArgs e)
        {
            inputPanelPasscode.Enabled = false;
        }

        private void textBoxServerAccount_GotFocus(object sender, System.EventArgs e)
        {
            inputPanelPasscode.Enabled = true;
        }

        private void textBoxServerAccount_LostFocus(object sender, System.EventArgs e)
        {
            inputPanelPasscode.Enabled = false;
        }

		/// <summary>
		/// Writes true, the value Load reads to check the Derive button.
		/// </summary>
		private void rbLeakStatusDerive_CheckedChanged(object sender, EventArgs e)
		{
			CConfigPersisted.PatrolLeakStatusFromLevelSpread = true;
		}

		/// <summary>
		/// Writes false, the value Load reads to check the Logger button.
		/// </summary>
		private void rbLeakStatusLogger_CheckedChanged(object sender, EventArgs e)
		{
			CConfigPersisted.PatrolLeakStatusFromLevelSpread = false;
		}

        #endregion

        #region Visual Studio 2010 Generated Code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is created in InitializeComponent, and disposing it releases the input
            // panel. base.Dispose then disposes the form and its child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

#region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabPageHistory = new System.Windows.Forms.TabPage();
            this.textBoxServerURL = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxServerAccount = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.ckboxAdd29DayLSToDB = new System.Windows.Forms.CheckBox();
            this.btnRtnHistory = new System.Windows.Forms.Button();
            this.lblHistoryOptions = new System.Windows.Forms.Label();
            this.ckboxAllowDeleteHistory = new System.Windows.Forms.CheckBox();
            this.tabPageAqualog = new System.Windows.Forms.TabPage();
            this.btnRtnAqualog = new System.Windows.Forms.Button();
            this.ckboxAqualogStatus = new System.Windows.Forms.CheckBox();
            this.ckboxAllowDeleteHistograms = new System.Windows.Forms.CheckBox();
            this.lblAqualogMenuOptions = new System.Windows.Forms.Label();
            this.lblAqualog = new System.Windows.Forms.Label();
            this.tabPageLiftAndShiftOptionalSettings = new System.Windows.Forms.TabPage();
            this.lblLiftShiftAdditionalOpts = new System.Windows.Forms.Label();
            this.btnRtnLSOptional = new System.Windows.Forms.Button();
            this.chkClearLevelAndSpread = new System.Windows.Forms.CheckBox();
            this.cbAddTimestamp = new System.Windows.Forms.CheckBox();
            this.chkSleep = new System.Windows.Forms.CheckBox();
            this.lblLiftOptions = new System.Windows.Forms.Label();
            this.cbAutoIncrement = new System.Windows.Forms.CheckBox();
            this.lblShiftOptions = new System.Windows.Forms.Label();
            this.chkSetup = new System.Windows.Forms.CheckBox();
            this.tabPageLiftAndShift = new System.Windows.Forms.TabPage();
            this.rbLSExportDataLatest = new System.Windows.Forms.RadioButton();
            this.rbLSExportDataAll = new System.Windows.Forms.RadioButton();
            this.lblAdminControlledOptions = new System.Windows.Forms.Label();
            this.ckboxLSOptionalSettings = new System.Windows.Forms.CheckBox();
            this.lblMenuOpt = new System.Windows.Forms.Label();
            this.btnRtnLiftAndShift = new System.Windows.Forms.Button();
            this.lblLiftAndShiftAdditionalOpts = new System.Windows.Forms.Label();
            this.tabPageDataAnalysis = new System.Windows.Forms.TabPage();
            this.btnRtnDataAnalysis = new System.Windows.Forms.Button();
            this.ckboxContextMenuShowInfo = new System.Windows.Forms.CheckBox();
            this.lblDataAnalysisRightclickContextMenu = new System.Windows.Forms.Label();
            this.ckboxMenuDMDeleteSerial = new System.Windows.Forms.CheckBox();
            this.ckboxMenuDMDeleteLogs = new System.Windows.Forms.CheckBox();
            this.lblMenuDatabaseMaintainence = new System.Windows.Forms.Label();
            this.lblDataAnalysis = new System.Windows.Forms.Label();
            this.tabPageDeploy = new System.Windows.Forms.TabPage();
            this.btnRtnDeploy = new System.Windows.Forms.Button();
            this.ckboxSetPplusClkOnDeploy = new System.Windows.Forms.CheckBox();
            this.ckboxDeleteLogger = new System.Windows.Forms.CheckBox();
            this.lblDeploy = new System.Windows.Forms.Label();
            this.tabPageFastPatrol = new System.Windows.Forms.TabPage();
            this.btnRtnFastPatrol = new System.Windows.Forms.Button();
            this.ckboxExportDataLatest = new System.Windows.Forms.CheckBox();
            this.ckboxExportDataAll = new System.Windows.Forms.CheckBox();
            this.lblFastPatrol = new System.Windows.Forms.Label();
            this.tabPageAdminPassword = new System.Windows.Forms.TabPage();
            this.btnApplyNewAdminPwd = new System.Windows.Forms.Button();
            this.txboxNewAdminPasswordReEnter = new System.Windows.Forms.TextBox();
            this.txboxNewAdminPassword = new System.Windows.Forms.TextBox();
            this.txboxOriginalPwd = new System.Windows.Forms.TextBox();
            this.lblNewPasscodeReEnter = new System.Windows.Forms.Label();
            this.lblNewPasscode = new System.Windows.Forms.Label();
            this.lblAdminOriginalPwd = new System.Windows.Forms.Label();
            this.lblChangeAdminPwd = new System.Windows.Forms.Label();
            this.tabPageFeature = new System.Windows.Forms.TabPage();
            this.checkBoxEmailResults = new System.Windows.Forms.CheckBox();
            this.ckboxMenuDMATransfer = new System.Windows.Forms.CheckBox();
            this.ckboxImportDMA = new System.Windows.Forms.CheckBox();
            this.ckboxDMA = new System.Windows.Forms.CheckBox();
            this.ckboxPermalogCowl = new System.Windows.Forms.CheckBox();
            this.ckboxInterfaceSetup = new System.Windows.Forms.CheckBox();
            this.ckboxPDASetup = new System.Windows.Forms.CheckBox();
            this.ckboxPplusSetup = new System.Windows.Forms.CheckBox();
            this.ckboxHistory = new System.Windows.Forms.CheckBox();
            this.ckboxAqualog = new System.Windows.Forms.CheckBox();
            this.ckboxLiftAndShift = new System.Windows.Forms.CheckBox();
            this.ckboxDataAnalysis = new System.Windows.Forms.CheckBox();
            this.ckboxDeploy = new System.Windows.Forms.CheckBox();
            this.ckboxFastPatrol = new System.Windows.Forms.CheckBox();
            this.ckboxPatrol = new System.Windows.Forms.CheckBox();
            this.lbl_PermittedFeatures = new System.Windows.Forms.Label();
            this.tabControlAdministrator = new System.Windows.Forms.TabControl();
            this.tabPagePatrol = new System.Windows.Forms.TabPage();
            this.rbLeakStatusLogger = new System.Windows.Forms.RadioButton();
            this.rbLeakStatusDerive = new System.Windows.Forms.RadioButton();
            this.lblLeakStatus = new System.Windows.Forms.Label();
            this.lblPatrol = new System.Windows.Forms.Label();
            this.inputPanelPasscode = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.tabPageHistory.SuspendLayout();
            this.tabPageAqualog.SuspendLayout();
            this.tabPageLiftAndShiftOptionalSettings.SuspendLayout();
            this.tabPageLiftAndShift.SuspendLayout();
            this.tabPageDataAnalysis.SuspendLayout();
            this.tabPageDeploy.SuspendLayout();
            this.tabPageFastPatrol.SuspendLayout();
            this.tabPageAdminPassword.SuspendLayout();
            this.tabPageFeature.SuspendLayout();
            this.tabControlAdministrator.SuspendLayout();
            this.tabPagePatrol.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabPageHistory
            // 
            this.tabPageHistory.Controls.Add(this.textBoxServerURL);
            this.tabPageHistory.Controls.Add(this.label3);
            this.tabPageHistory.Controls.Add(this.label1);
            this.tabPageHistory.Controls.Add(this.textBoxServerAccount);
            this.tabPageHistory.Controls.Add(this.label2);
            this.tabPageHistory.Controls.Add(this.ckboxAdd29DayLSToDB);
            this.tabPageHistory.Controls.Add(this.btnRtnHistory);
            this.tabPageHistory.Controls.Add(this.lblHistoryOptions);
            this.tabPageHistory.Controls.Add(this.ckboxAllowDeleteHistory);
            this.tabPageHistory.Location = new System.Drawing.Point(0, 0);
            this.tabPageHistory.Name = "tabPageHistory";
            this.tabPageHistory.Size = new System.Drawing.Size(232, 242);
            this.tabPageHistory.Text = "History";
            // 
            // textBoxServerURL
            // 
            this.textBoxServerURL.Location = new System.Drawing.Point(7, 43);
            this.textBoxServerURL.Name = "textBoxServerURL";
            this.textBoxServerURL.Size = new System.Drawing.Size(225, 21);
            this.textBoxServerURL.TabIndex = 17;
            this.textBoxServerURL.TextChanged += new System.EventHandler(this.textBoxServerURL_TextChanged);
            this.textBoxServerURL.GotFocus += new System.EventHandler(this.textBoxServerURL_GotFocus);
            this.textBoxServerURL.LostFocus += new System.EventHandler(this.textBoxServerURL_LostFocus);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(7, 23);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(225, 20);
            this.label3.Text = "Server URL:";
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(240, 19);
            this.label1.Text = "Upload Results Options";
            // 
            // textBoxServerAccount
            // 
            this.textBoxServerAccount.Location = new System.Drawing.Point(8, 93);
            this.textBoxServerAccount.Name = "textBoxServerAccount";
            this.textBoxServerAccount.Size = new System.Drawing.Size(225, 21);
            this.textBoxServerAccount.TabIndex = 13;
            this.textBoxServerAccount.TextChanged += new System.EventHandler(this.textBoxServerAccount_TextChanged);
            this.textBoxServerAccount.GotFocus += new System.EventHandler(this.textBoxServerAccount_GotFocus);
            this.textBoxServerAccount.LostFocus += new System.EventHandler(this.textBoxServerAccount_LostFocus);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 73);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(225, 20);
            this.label2.Text = "Server Account:";
            // 
            // ckboxAdd29DayLSToDB
            // 
            this.ckboxAdd29DayLSToDB.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.ckboxAdd29DayLSToDB.Location = new System.Drawing.Point(0, 187);
            this.ckboxAdd29DayLSToDB.Name = "ckboxAdd29DayLSToDB";
            this.ckboxAdd29DayLSToDB.Size = new System.Drawing.Size(234, 28);
            this.ckboxAdd29DayLSToDB.TabIndex = 4;
            this.ckboxAdd29DayLSToDB.Text = "Add 29 Days Level && Spread to Database";
            this.ckboxAdd29DayLSToDB.CheckStateChanged += new System.EventHandler(this.ckboxAdd29DayLSToDB_CheckStateChanged);
            // 
            // btnRtnHistory
            // 
            this.btnRtnHistory.Location = new System.Drawing.Point(6, 221);
            this.btnRtnHistory.Name = "btnRtnHistory";
            this.btnRtnHistory.Size = new System.Drawing.Size(226, 20);
            this.btnRtnHistory.TabIndex = 2;
            this.btnRtnHistory.Text = "Return to Feature Page";
            this.btnRtnHistory.Click += new System.EventHandler(this.btnRtnHistory_Click);
            // 
            // lblHistoryOptions
            // 
            this.lblHistoryOptions.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblHistoryOptions.Location = new System.Drawing.Point(0, 133);
            this.lblHistoryOptions.Name = "lblHistoryOptions";
            this.lblHistoryOptions.Size = new System.Drawing.Size(240, 33);
            this.lblHistoryOptions.Text = "History Screen Additional Options";
            // 
            // ckboxAllowDeleteHistory
            // 
            this.ckboxAllowDeleteHistory.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.ckboxAllowDeleteHistory.Location = new System.Drawing.Point(0, 169);
            this.ckboxAllowDeleteHistory.Name = "ckboxAllowDeleteHistory";
            this.ckboxAllowDeleteHistory.Size = new System.Drawing.Size(234, 20);
            this.ckboxAllowDeleteHistory.TabIndex = 0;
            this.ckboxAllowDeleteHistory.Text = "Allow Delete History";
            this.ckboxAllowDeleteHistory.CheckStateChanged += new System.EventHandler(this.ckboxAllowDeleteHistory_CheckStateChanged);
            // 
            // tabPageAqualog
            // 
            this.tabPageAqualog.Controls.Add(this.btnRtnAqualog);
            this.tabPageAqualog.Controls.Add(this.ckboxAqualogStatus);
            this.tabPageAqualog.Controls.Add(this.ckboxAllowDeleteHistograms);
            this.tabPageAqualog.Controls.Add(this.lblAqualogMenuOptions);
            this.tabPageAqualog.Controls.Add(this.lblAqualog);
            this.tabPageAqualog.Location = new System.Drawing.Point(0, 0);
            this.tabPageAqualog.Name = "tabPageAqualog";
            this.tabPageAqualog.Size = new System.Drawing.Size(232, 242);
            this.tabPageAqualog.Text = "Aqualog";
            // 
            // btnRtnAqualog
            // 
            this.btnRtnAqualog.Location = new System.Drawing.Point(7, 222);
            this.btnRtnAqualog.Name = "btnRtnAqualog";
            this.btnRtnAqualog.Size = new System.Drawing.Size(226, 20);
            this.btnRtnAqualog.TabIndex = 5;
            this.btnRtnAqualog.Text = "Return to Features Page";
            this.btnRtnAqualog.Click += new System.EventHandler(this.btnRtnAqualog_Click);
            // 
            // ckboxAqualogStatus
            // 
            this.ckboxAqualogStatus.Checked = true;
            this.ckboxAqualogStatus.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckboxAqualogStatus.Enabled = false;
            this.ckboxAqualogStatus.Location = new System.Drawing.Point(7, 92);
            this.ckboxAqualogStatus.Name = "ckboxAqualogStatus";
            this.ckboxAqualogStatus.Size = new System.Drawing.Size(226, 20);
            this.ckboxAqualogStatus.TabIndex = 4;
            this.ckboxAqualogStatus.Text = "Status";
            // 
            // ckboxAllowDeleteHistograms
            // 
            this.ckboxAllowDeleteHistograms.Location = new System.Drawing.Point(7, 74);
            this.ckboxAllowDeleteHistograms.Name = "ckboxAllowDeleteHistograms";
            this.ckboxAllowDeleteHistograms.Size = new System.Drawing.Size(226, 20);
            this.ckboxAllowDeleteHistograms.TabIndex = 3;
            this.ckboxAllowDeleteHistograms.Text = "Allow Delete Histograms";
            this.ckboxAllowDeleteHistograms.CheckStateChanged += new System.EventHandler(this.ckboxAllowDeleteHistograms_CheckStateChanged);
            // 
            // lblAqualogMenuOptions
            // 
            this.lblAqualogMenuOptions.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
            this.lblAqualogMenuOptions.Location = new System.Drawing.Point(7, 51);
            this.lblAqualogMenuOptions.Name = "lblAqualogMenuOptions";
            this.lblAqualogMenuOptions.Size = new System.Drawing.Size(226, 20);
            this.lblAqualogMenuOptions.Text = "Menu Option";
            // 
            // lblAqualog
            // 
            this.lblAqualog.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
            this.lblAqualog.Location = new System.Drawing.Point(0, 0);
            this.lblAqualog.Name = "lblAqualog";
            this.lblAqualog.Size = new System.Drawing.Size(240, 43);
            this.lblAqualog.Text = "Aqualog Additional Options";
            // 
            // tabPageLiftAndShiftOptionalSettings
            // 
            this.tabPageLiftAndShiftOptionalSettings.Controls.Add(this.lblLiftShiftAdditionalOpts);
            this.tabPageLiftAndShiftOptionalSettings.Controls.Add(this.btnRtnLSOptional);
            this.tabPageLiftAndShiftOptionalSettings.Controls.Add(this.chkClearLevelAndSpread);
            this.tabPageLiftAndShiftOptionalSettings.Controls.Add(this.cbAddTimestamp);
            this.tabPageLiftAndShiftOptionalSettings.Controls.Add(this.chkSleep);
            this.tabPageLiftAndShiftOptionalSettings.Controls.Add(this.lblLiftOptions);
            this.tabPageLiftAndShiftOptionalSettings.Controls.Add(this.cbAutoIncrement);
            this.tabPageLiftAndShiftOptionalSettings.Controls.Add(this.lblShiftOptions);
            this.tabPageLiftAndShiftOptionalSettings.Controls.Add(this.chkSetup);
            this.tabPageLiftAndShiftOptionalSettings.Location = new System.Drawing.Point(0, 0);
            this.tabPageLiftAndShiftOptionalSettings.Name = "tabPageLiftAndShiftOptionalSettings";
            this.tabPageLiftAndShiftOptionalSettings.Size = new System.Drawing.Size(232, 242);
            this.tabPageLiftAndShiftOptionalSettings.Text = "L+S Optional";
            // 
            // lblLiftShiftAdditionalOpts
            // 
            this.lblLiftShiftAdditionalOpts.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblLiftShiftAdditionalOpts.Location = new System.Drawing.Point(1, 4);
            this.lblLiftShiftAdditionalOpts.Name = "lblLiftShiftAdditionalOpts";
            this.lblLiftShiftAdditionalOpts.Size = new System.Drawing.Size(236, 39);
            this.lblLiftShiftAdditionalOpts.Text = "Administrator Controlled Lift + Shift Options:";
            // 
            // btnRtnLSOptional
            // 
            this.btnRtnLSOptional.Location = new System.Drawing.Point(7, 222);
            this.btnRtnLSOptional.Name = "btnRtnLSOptional";
            this.btnRtnLSOptional.Size = new System.Drawing.Size(226, 20);
            this.btnRtnLSOptional.TabIndex = 19;
            this.btnRtnLSOptional.Text = "Return to Lift + Shift Page";
            this.btnRtnLSOptional.Click += new System.EventHandler(this.btnRtnLSOptional_Click);
            // 
            // chkClearLevelAndSpread
            // 
            this.chkClearLevelAndSpread.ForeColor = System.Drawing.Color.Blue;
            this.chkClearLevelAndSpread.Location = new System.Drawing.Point(1, 145);
            this.chkClearLevelAndSpread.Name = "chkClearLevelAndSpread";
            this.chkClearLevelAndSpread.Size = new System.Drawing.Size(236, 24);
            this.chkClearLevelAndSpread.TabIndex = 13;
            this.chkClearLevelAndSpread.Text = "Clear all leak data after lift";
            this.chkClearLevelAndSpread.CheckStateChanged += new System.EventHandler(this.chkClearLevelAndSpread_CheckStateChanged);
            // 
            // cbAddTimestamp
            // 
            this.cbAddTimestamp.ForeColor = System.Drawing.SystemColors.ActiveBorder;
            this.cbAddTimestamp.Location = new System.Drawing.Point(2, 88);
            this.cbAddTimestamp.Name = "cbAddTimestamp";
            this.cbAddTimestamp.Size = new System.Drawing.Size(231, 20);
            this.cbAddTimestamp.TabIndex = 14;
            this.cbAddTimestamp.Text = "Add lift + shift timestamps";
            this.cbAddTimestamp.CheckStateChanged += new System.EventHandler(this.cbAddTimestamp_CheckStateChanged);
            // 
            // chkSleep
            // 
            this.chkSleep.ForeColor = System.Drawing.Color.Blue;
            this.chkSleep.Location = new System.Drawing.Point(1, 165);
            this.chkSleep.Name = "chkSleep";
            this.chkSleep.Size = new System.Drawing.Size(237, 24);
            this.chkSleep.TabIndex = 12;
            this.chkSleep.Text = "Put logger to sleep after lift";
            this.chkSleep.CheckStateChanged += new System.EventHandler(this.chkSleep_CheckStateChanged);
            // 
            // lblLiftOptions
            // 
            this.lblLiftOptions.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
            this.lblLiftOptions.ForeColor = System.Drawing.Color.Blue;
            this.lblLiftOptions.Location = new System.Drawing.Point(3, 127);
            this.lblLiftOptions.Name = "lblLiftOptions";
            this.lblLiftOptions.Size = new System.Drawing.Size(231, 15);
            this.lblLiftOptions.Text = "Lift Options:";
            // 
            // cbAutoIncrement
            // 
            this.cbAutoIncrement.ForeColor = System.Drawing.SystemColors.ActiveBorder;
            this.cbAutoIncrement.Location = new System.Drawing.Point(2, 70);
            this.cbAutoIncrement.Name = "cbAutoIncrement";
            this.cbAutoIncrement.Size = new System.Drawing.Size(231, 20);
            this.cbAutoIncrement.TabIndex = 16;
            this.cbAutoIncrement.Text = "Auto increment during deploy";
            this.cbAutoIncrement.CheckStateChanged += new System.EventHandler(this.cbAutoIncrement_CheckStateChanged);
            // 
            // lblShiftOptions
            // 
            this.lblShiftOptions.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
            this.lblShiftOptions.ForeColor = System.Drawing.SystemColors.ActiveBorder;
            this.lblShiftOptions.Location = new System.Drawing.Point(2, 52);
            this.lblShiftOptions.Name = "lblShiftOptions";
            this.lblShiftOptions.Size = new System.Drawing.Size(237, 15);
            this.lblShiftOptions.Text = "Shift Options:";
            // 
            // chkSetup
            // 
            this.chkSetup.ForeColor = System.Drawing.Color.Blue;
            this.chkSetup.Location = new System.Drawing.Point(1, 186);
            this.chkSetup.Name = "chkSetup";
            this.chkSetup.Size = new System.Drawing.Size(237, 21);
            this.chkSetup.TabIndex = 9;
            this.chkSetup.Text = "Change logger setup after lift";
            this.chkSetup.CheckStateChanged += new System.EventHandler(this.chkSetup_CheckStateChanged);
            // 
            // tabPageLiftAndShift
            // 
            this.tabPageLiftAndShift.Controls.Add(this.rbLSExportDataLatest);
            this.tabPageLiftAndShift.Controls.Add(this.rbLSExportDataAll);
            this.tabPageLiftAndShift.Controls.Add(this.lblAdminControlledOptions);
            this.tabPageLiftAndShift.Controls.Add(this.ckboxLSOptionalSettings);
            this.tabPageLiftAndShift.Controls.Add(this.lblMenuOpt);
            this.tabPageLiftAndShift.Controls.Add(this.btnRtnLiftAndShift);
            this.tabPageLiftAndShift.Controls.Add(this.lblLiftAndShiftAdditionalOpts);
            this.tabPageLiftAndShift.Location = new System.Drawing.Point(0, 0);
            this.tabPageLiftAndShift.Name = "tabPageLiftAndShift";
            this.tabPageLiftAndShift.Size = new System.Drawing.Size(232, 242);
            this.tabPageLiftAndShift.Text = "Lift + Shift";
            // 
            // rbLSExportDataLatest
            // 
            this.rbLSExportDataLatest.Location = new System.Drawing.Point(7, 86);
            this.rbLSExportDataLatest.Name = "rbLSExportDataLatest";
            this.rbLSExportDataLatest.Size = new System.Drawing.Size(226, 20);
            this.rbLSExportDataLatest.TabIndex = 11;
            this.rbLSExportDataLatest.Text = "Export Data -> Today";
            this.rbLSExportDataLatest.CheckedChanged += new System.EventHandler(this.rbLSExportDataLatest_CheckedChanged);
            // 
            // rbLSExportDataAll
            // 
            this.rbLSExportDataAll.Location = new System.Drawing.Point(7, 60);
            this.rbLSExportDataAll.Name = "rbLSExportDataAll";
            this.rbLSExportDataAll.Size = new System.Drawing.Size(223, 20);
            this.rbLSExportDataAll.TabIndex = 10;
            this.rbLSExportDataAll.Text = "Export Data -> All";
            this.rbLSExportDataAll.CheckedChanged += new System.EventHandler(this.rbLSExportDataAll_CheckedChanged);
            // 
            // lblAdminControlledOptions
            // 
            this.lblAdminControlledOptions.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
            this.lblAdminControlledOptions.Location = new System.Drawing.Point(7, 128);
            this.lblAdminControlledOptions.Name = "lblAdminControlledOptions";
            this.lblAdminControlledOptions.Size = new System.Drawing.Size(223, 32);
            this.lblAdminControlledOptions.Text = "Administrator Lift + Shift Optional Settings";
            // 
            // ckboxLSOptionalSettings
            // 
            this.ckboxLSOptionalSettings.Location = new System.Drawing.Point(4, 163);
            this.ckboxLSOptionalSettings.Name = "ckboxLSOptionalSettings";
            this.ckboxLSOptionalSettings.Size = new System.Drawing.Size(226, 20);
            this.ckboxLSOptionalSettings.TabIndex = 7;
            this.ckboxLSOptionalSettings.Text = "Enable Lift && Shift Optional Settings";
            this.ckboxLSOptionalSettings.CheckStateChanged += new System.EventHandler(this.ckboxLSOptionalSettings_CheckStateChanged);
            // 
            // lblMenuOpt
            // 
            this.lblMenuOpt.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
            this.lblMenuOpt.Location = new System.Drawing.Point(3, 37);
            this.lblMenuOpt.Name = "lblMenuOpt";
            this.lblMenuOpt.Size = new System.Drawing.Size(234, 20);
            this.lblMenuOpt.Text = "Menu Options";
            // 
            // btnRtnLiftAndShift
            // 
            this.btnRtnLiftAndShift.Location = new System.Drawing.Point(7, 222);
            this.btnRtnLiftAndShift.Name = "btnRtnLiftAndShift";
            this.btnRtnLiftAndShift.Size = new System.Drawing.Size(226, 20);
            this.btnRtnLiftAndShift.TabIndex = 1;
            this.btnRtnLiftAndShift.Text = "Return to Features Page";
            this.btnRtnLiftAndShift.Click += new System.EventHandler(this.btnRtnLiftAndShift_Click);
            // 
            // lblLiftAndShiftAdditionalOpts
            // 
            this.lblLiftAndShiftAdditionalOpts.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblLiftAndShiftAdditionalOpts.Location = new System.Drawing.Point(0, 0);
            this.lblLiftAndShiftAdditionalOpts.Name = "lblLiftAndShiftAdditionalOpts";
            this.lblLiftAndShiftAdditionalOpts.Size = new System.Drawing.Size(240, 34);
            this.lblLiftAndShiftAdditionalOpts.Text = "Lift + Shift Additional Options";
            // 
            // tabPageDataAnalysis
            // 
            this.tabPageDataAnalysis.Controls.Add(this.btnRtnDataAnalysis);
            this.tabPageDataAnalysis.Controls.Add(this.ckboxContextMenuShowInfo);
            this.tabPageDataAnalysis.Controls.Add(this.lblDataAnalysisRightclickContextMenu);
            this.tabPageDataAnalysis.Controls.Add(this.ckboxMenuDMDeleteSerial);
            this.tabPageDataAnalysis.Controls.Add(this.ckboxMenuDMDeleteLogs);
            this.tabPageDataAnalysis.Controls.Add(this.lblMenuDatabaseMaintainence);
            this.tabPageDataAnalysis.Controls.Add(this.lblDataAnalysis);
            this.tabPageDataAnalysis.Location = new System.Drawing.Point(0, 0);
            this.tabPageDataAnalysis.Name = "tabPageDataAnalysis";
            this.tabPageDataAnalysis.Size = new System.Drawing.Size(232, 242);
            this.tabPageDataAnalysis.Text = "Data Analysis";
            // 
            // btnRtnDataAnalysis
            // 
            this.btnRtnDataAnalysis.Location = new System.Drawing.Point(7, 223);
            this.btnRtnDataAnalysis.Name = "btnRtnDataAnalysis";
            this.btnRtnDataAnalysis.Size = new System.Drawing.Size(226, 20);
            this.btnRtnDataAnalysis.TabIndex = 11;
            this.btnRtnDataAnalysis.Text = "Return to Features Page";
            this.btnRtnDataAnalysis.Click += new System.EventHandler(this.btnRtnDataAnalysis_Click);
            // 
            // ckboxContextMenuShowInfo
            // 
            this.ckboxContextMenuShowInfo.Checked = true;
            this.ckboxContextMenuShowInfo.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckboxContextMenuShowInfo.Enabled = false;
            this.ckboxContextMenuShowInfo.Location = new System.Drawing.Point(7, 167);
            this.ckboxContextMenuShowInfo.Name = "ckboxContextMenuShowInfo";
            this.ckboxContextMenuShowInfo.Size = new System.Drawing.Size(226, 21);
            this.ckboxContextMenuShowInfo.TabIndex = 6;
            this.ckboxContextMenuShowInfo.Text = "Show Info";
            // 
            // lblDataAnalysisRightclickContextMenu
            // 
            this.lblDataAnalysisRightclickContextMenu.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
            this.lblDataAnalysisRightclickContextMenu.Location = new System.Drawing.Point(5, 133);
            this.lblDataAnalysisRightclickContextMenu.Name = "lblDataAnalysisRightclickContextMenu";
            this.lblDataAnalysisRightclickContextMenu.Size = new System.Drawing.Size(230, 28);
            this.lblDataAnalysisRightclickContextMenu.Text = "Right-click && hold Context Menu Options";
            // 
            // ckboxMenuDMDeleteSerial
            // 
            this.ckboxMenuDMDeleteSerial.Location = new System.Drawing.Point(7, 105);
            this.ckboxMenuDMDeleteSerial.Name = "ckboxMenuDMDeleteSerial";
            this.ckboxMenuDMDeleteSerial.Size = new System.Drawing.Size(229, 20);
            this.ckboxMenuDMDeleteSerial.TabIndex = 3;
            this.ckboxMenuDMDeleteSerial.Text = "Delete Logs By Serial";
            this.ckboxMenuDMDeleteSerial.CheckStateChanged += new System.EventHandler(this.ckboxMenuDMDeleteSerial_CheckStateChanged);
            // 
            // ckboxMenuDMDeleteLogs
            // 
            this.ckboxMenuDMDeleteLogs.Location = new System.Drawing.Point(7, 87);
            this.ckboxMenuDMDeleteLogs.Name = "ckboxMenuDMDeleteLogs";
            this.ckboxMenuDMDeleteLogs.Size = new System.Drawing.Size(226, 20);
            this.ckboxMenuDMDeleteLogs.TabIndex = 2;
            this.ckboxMenuDMDeleteLogs.Text = "Delete Logs";
            this.ckboxMenuDMDeleteLogs.CheckStateChanged += new System.EventHandler(this.ckboxMenuDMDeleteLogs_CheckStateChanged);
            // 
            // lblMenuDatabaseMaintainence
            // 
            this.lblMenuDatabaseMaintainence.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
            this.lblMenuDatabaseMaintainence.Location = new System.Drawing.Point(3, 51);
            this.lblMenuDatabaseMaintainence.Name = "lblMenuDatabaseMaintainence";
            this.lblMenuDatabaseMaintainence.Size = new System.Drawing.Size(230, 33);
            this.lblMenuDatabaseMaintainence.Text = "Menu -> Database Maintainence";
            // 
            // lblDataAnalysis
            // 
            this.lblDataAnalysis.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblDataAnalysis.Location = new System.Drawing.Point(2, 2);
            this.lblDataAnalysis.Name = "lblDataAnalysis";
            this.lblDataAnalysis.Size = new System.Drawing.Size(234, 38);
            this.lblDataAnalysis.Text = "Data Analysis Additional Options";
            // 
            // tabPageDeploy
            // 
            this.tabPageDeploy.Controls.Add(this.btnRtnDeploy);
            this.tabPageDeploy.Controls.Add(this.ckboxSetPplusClkOnDeploy);
            this.tabPageDeploy.Controls.Add(this.ckboxDeleteLogger);
            this.tabPageDeploy.Controls.Add(this.lblDeploy);
            this.tabPageDeploy.Location = new System.Drawing.Point(0, 0);
            this.tabPageDeploy.Name = "tabPageDeploy";
            this.tabPageDeploy.Size = new System.Drawing.Size(232, 242);
            this.tabPageDeploy.Text = "Deploy";
            // 
            // btnRtnDeploy
            // 
            this.btnRtnDeploy.Location = new System.Drawing.Point(7, 222);
            this.btnRtnDeploy.Name = "btnRtnDeploy";
            this.btnRtnDeploy.Size = new System.Drawing.Size(222, 20);
            this.btnRtnDeploy.TabIndex = 4;
            this.btnRtnDeploy.Text = "Return to Features Page";
            this.btnRtnDeploy.Click += new System.EventHandler(this.btnRtnDeploy_Click);
            // 
            // ckboxSetPplusClkOnDeploy
            // 
            this.ckboxSetPplusClkOnDeploy.Location = new System.Drawing.Point(3, 62);
            this.ckboxSetPplusClkOnDeploy.Name = "ckboxSetPplusClkOnDeploy";
            this.ckboxSetPplusClkOnDeploy.Size = new System.Drawing.Size(226, 20);
            this.ckboxSetPplusClkOnDeploy.TabIndex = 2;
            this.ckboxSetPplusClkOnDeploy.Text = "Set P+ Clock on Deploy";
            this.ckboxSetPplusClkOnDeploy.CheckStateChanged += new System.EventHandler(this.ckboxSetPplusClkOnDeploy_CheckStateChanged);
            // 
            // ckboxDeleteLogger
            // 
            this.ckboxDeleteLogger.Location = new System.Drawing.Point(3, 44);
            this.ckboxDeleteLogger.Name = "ckboxDeleteLogger";
            this.ckboxDeleteLogger.Size = new System.Drawing.Size(230, 20);
            this.ckboxDeleteLogger.TabIndex = 1;
            this.ckboxDeleteLogger.Text = "Allow Logger Deletion";
            this.ckboxDeleteLogger.CheckStateChanged += new System.EventHandler(this.ckboxDeleteLogger_CheckStateChanged);
            // 
            // lblDeploy
            // 
            this.lblDeploy.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblDeploy.Location = new System.Drawing.Point(0, 0);
            this.lblDeploy.Name = "lblDeploy";
            this.lblDeploy.Size = new System.Drawing.Size(240, 38);
            this.lblDeploy.Text = "Deploy Additional Options";
            // 
            // tabPageFastPatrol
            // 
            this.tabPageFastPatrol.Controls.Add(this.btnRtnFastPatrol);
            this.tabPageFastPatrol.Controls.Add(this.ckboxExportDataLatest);
            this.tabPageFastPatrol.Controls.Add(this.ckboxExportDataAll);
            this.tabPageFastPatrol.Controls.Add(this.lblFastPatrol);
            this.tabPageFastPatrol.Location = new System.Drawing.Point(0, 0);
            this.tabPageFastPatrol.Name = "tabPageFastPatrol";
            this.tabPageFastPatrol.Size = new System.Drawing.Size(232, 242);
            this.tabPageFastPatrol.Text = "Fast Patrol";
            // 
            // btnRtnFastPatrol
            // 
            this.btnRtnFastPatrol.Location = new System.Drawing.Point(7, 222);
            this.btnRtnFastPatrol.Name = "btnRtnFastPatrol";
            this.btnRtnFastPatrol.Size = new System.Drawing.Size(226, 20);
            this.btnRtnFastPatrol.TabIndex = 4;
            this.btnRtnFastPatrol.Text = "Return to Features Page";
            this.btnRtnFastPatrol.Click += new System.EventHandler(this.btnRtnFastPatrol_Click);
            // 
            // ckboxExportDataLatest
            // 
            this.ckboxExportDataLatest.Location = new System.Drawing.Point(7, 63);
            this.ckboxExportDataLatest.Name = "ckboxExportDataLatest";
            this.ckboxExportDataLatest.Size = new System.Drawing.Size(226, 20);
            this.ckboxExportDataLatest.TabIndex = 2;
            this.ckboxExportDataLatest.Text = "Export Data -> Today";
            this.ckboxExportDataLatest.CheckStateChanged += new System.EventHandler(this.ckboxExportDataLatest_CheckStateChanged);
            // 
            // ckboxExportDataAll
            // 
            this.ckboxExportDataAll.Location = new System.Drawing.Point(7, 45);
            this.ckboxExportDataAll.Name = "ckboxExportDataAll";
            this.ckboxExportDataAll.Size = new System.Drawing.Size(226, 20);
            this.ckboxExportDataAll.TabIndex = 1;
            this.ckboxExportDataAll.Text = "Export Data -> All";
            this.ckboxExportDataAll.CheckStateChanged += new System.EventHandler(this.ckboxExportDataAll_CheckStateChanged);
            // 
            // lblFastPatrol
            // 
            this.lblFastPatrol.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblFastPatrol.Location = new System.Drawing.Point(0, 0);
            this.lblFastPatrol.Name = "lblFastPatrol";
            this.lblFastPatrol.Size = new System.Drawing.Size(240, 33);
            this.lblFastPatrol.Text = "Fast Patrol Features Additional Options";
            // 
            // tabPageAdminPassword
            // 
            this.tabPageAdminPassword.Controls.Add(this.btnApplyNewAdminPwd);
            this.tabPageAdminPassword.Controls.Add(this.txboxNewAdminPasswordReEnter);
            this.tabPageAdminPassword.Controls.Add(this.txboxNewAdminPassword);
            this.tabPageAdminPassword.Controls.Add(this.txboxOriginalPwd);
            this.tabPageAdminPassword.Controls.Add(this.lblNewPasscodeReEnter);
            this.tabPageAdminPassword.Controls.Add(this.lblNewPasscode);
            this.tabPageAdminPassword.Controls.Add(this.lblAdminOriginalPwd);
            this.tabPageAdminPassword.Controls.Add(this.lblChangeAdminPwd);
            this.tabPageAdminPassword.Location = new System.Drawing.Point(0, 0);
            this.tabPageAdminPassword.Name = "tabPageAdminPassword";
            this.tabPageAdminPassword.Size = new System.Drawing.Size(232, 242);
            this.tabPageAdminPassword.Text = "Password";
            // 
            // btnApplyNewAdminPwd
            // 
            this.btnApplyNewAdminPwd.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.btnApplyNewAdminPwd.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.btnApplyNewAdminPwd.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.btnApplyNewAdminPwd.Location = new System.Drawing.Point(7, 144);
            this.btnApplyNewAdminPwd.Name = "btnApplyNewAdminPwd";
            this.btnApplyNewAdminPwd.Size = new System.Drawing.Size(224, 26);
            this.btnApplyNewAdminPwd.TabIndex = 20;
            this.btnApplyNewAdminPwd.Text = "Apply New Administrator's  Password";
            this.btnApplyNewAdminPwd.Click += new System.EventHandler(this.btnApplyNewAdminPwd_Click);
            // 
            // txboxNewAdminPasswordReEnter
            // 
            this.txboxNewAdminPasswordReEnter.Location = new System.Drawing.Point(135, 100);
            this.txboxNewAdminPasswordReEnter.Name = "txboxNewAdminPasswordReEnter";
            this.txboxNewAdminPasswordReEnter.PasswordChar = '*';
            this.txboxNewAdminPasswordReEnter.Size = new System.Drawing.Size(100, 21);
            this.txboxNewAdminPasswordReEnter.TabIndex = 19;
            this.txboxNewAdminPasswordReEnter.GotFocus += new System.EventHandler(this.txboxNewAdminPasswordReEnter_GotFocus);
            this.txboxNewAdminPasswordReEnter.LostFocus += new System.EventHandler(this.txboxNewAdminPasswordReEnter_LostFocus);
            // 
            // txboxNewAdminPassword
            // 
            this.txboxNewAdminPassword.Location = new System.Drawing.Point(135, 73);
            this.txboxNewAdminPassword.Name = "txboxNewAdminPassword";
            this.txboxNewAdminPassword.PasswordChar = '*';
            this.txboxNewAdminPassword.Size = new System.Drawing.Size(100, 21);
            this.txboxNewAdminPassword.TabIndex = 18;
            this.txboxNewAdminPassword.GotFocus += new System.EventHandler(this.txboxNewAdminPassword_GotFocus);
            this.txboxNewAdminPassword.LostFocus += new System.EventHandler(this.txboxNewAdminPassword_LostFocus);
            // 
            // txboxOriginalPwd
            // 
            this.txboxOriginalPwd.Location = new System.Drawing.Point(135, 46);
            this.txboxOriginalPwd.Name = "txboxOriginalPwd";
            this.txboxOriginalPwd.PasswordChar = '*';
            this.txboxOriginalPwd.Size = new System.Drawing.Size(100, 21);
            this.txboxOriginalPwd.TabIndex = 17;
            this.txboxOriginalPwd.GotFocus += new System.EventHandler(this.txboxOriginalPwd_GotFocus);
            this.txboxOriginalPwd.LostFocus += new System.EventHandler(this.txboxOriginalPwd_LostFocus);
            // 
            // lblNewPasscodeReEnter
            // 
            this.lblNewPasscodeReEnter.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.lblNewPasscodeReEnter.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.lblNewPasscodeReEnter.Location = new System.Drawing.Point(9, 100);
            this.lblNewPasscodeReEnter.Name = "lblNewPasscodeReEnter";
            this.lblNewPasscodeReEnter.Size = new System.Drawing.Size(120, 41);
            this.lblNewPasscodeReEnter.Text = "Re-Enter New Password:";
            // 
            // lblNewPasscode
            // 
            this.lblNewPasscode.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.lblNewPasscode.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.lblNewPasscode.Location = new System.Drawing.Point(9, 73);
            this.lblNewPasscode.Name = "lblNewPasscode";
            this.lblNewPasscode.Size = new System.Drawing.Size(114, 30);
            this.lblNewPasscode.Text = "New Password:";
            // 
            // lblAdminOriginalPwd
            // 
            this.lblAdminOriginalPwd.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.lblAdminOriginalPwd.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.lblAdminOriginalPwd.Location = new System.Drawing.Point(9, 46);
            this.lblAdminOriginalPwd.Name = "lblAdminOriginalPwd";
            this.lblAdminOriginalPwd.Size = new System.Drawing.Size(126, 21);
            this.lblAdminOriginalPwd.Text = "Original Password:";
            // 
            // lblChangeAdminPwd
            // 
            this.lblChangeAdminPwd.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lblChangeAdminPwd.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.lblChangeAdminPwd.Location = new System.Drawing.Point(5, 6);
            this.lblChangeAdminPwd.Name = "lblChangeAdminPwd";
            this.lblChangeAdminPwd.Size = new System.Drawing.Size(230, 37);
            this.lblChangeAdminPwd.Text = "Change Administrator\'s Password";
            // 
            // tabPageFeature
            // 
            this.tabPageFeature.AutoScroll = true;
            this.tabPageFeature.Controls.Add(this.checkBoxEmailResults);
            this.tabPageFeature.Controls.Add(this.ckboxMenuDMATransfer);
            this.tabPageFeature.Controls.Add(this.ckboxImportDMA);
            this.tabPageFeature.Controls.Add(this.ckboxDMA);
            this.tabPageFeature.Controls.Add(this.ckboxPermalogCowl);
            this.tabPageFeature.Controls.Add(this.ckboxInterfaceSetup);
            this.tabPageFeature.Controls.Add(this.ckboxPDASetup);
            this.tabPageFeature.Controls.Add(this.ckboxPplusSetup);
            this.tabPageFeature.Controls.Add(this.ckboxHistory);
            this.tabPageFeature.Controls.Add(this.ckboxAqualog);
            this.tabPageFeature.Controls.Add(this.ckboxLiftAndShift);
            this.tabPageFeature.Controls.Add(this.ckboxDataAnalysis);
            this.tabPageFeature.Controls.Add(this.ckboxDeploy);
            this.tabPageFeature.Controls.Add(this.ckboxFastPatrol);
            this.tabPageFeature.Controls.Add(this.ckboxPatrol);
            this.tabPageFeature.Controls.Add(this.lbl_PermittedFeatures);
            this.tabPageFeature.Location = new System.Drawing.Point(0, 0);
            this.tabPageFeature.Name = "tabPageFeature";
            this.tabPageFeature.Size = new System.Drawing.Size(240, 245);
            this.tabPageFeature.Text = "Features";
            // 
            // checkBoxEmailResults
            // 
            this.checkBoxEmailResults.Location = new System.Drawing.Point(3, 295);
            this.checkBoxEmailResults.Name = "checkBoxEmailResults";
            this.checkBoxEmailResults.Size = new System.Drawing.Size(220, 20);
            this.checkBoxEmailResults.TabIndex = 20;
            this.checkBoxEmailResults.Text = "Upload reports";
            this.checkBoxEmailResults.CheckStateChanged += new System.EventHandler(this.checkBoxEmailResults_CheckStateChanged);
            // 
            // ckboxMenuDMATransfer
            // 
            this.ckboxMenuDMATransfer.Location = new System.Drawing.Point(3, 114);
            this.ckboxMenuDMATransfer.Name = "ckboxMenuDMATransfer";
            this.ckboxMenuDMATransfer.Size = new System.Drawing.Size(220, 20);
            this.ckboxMenuDMATransfer.TabIndex = 18;
            this.ckboxMenuDMATransfer.Text = "Menu->DMA Import/Export";
            this.ckboxMenuDMATransfer.CheckStateChanged += new System.EventHandler(this.ckboxMenuDMATransfer_CheckStateChanged);
            // 
            // ckboxImportDMA
            // 
            this.ckboxImportDMA.Location = new System.Drawing.Point(3, 96);
            this.ckboxImportDMA.Name = "ckboxImportDMA";
            this.ckboxImportDMA.Size = new System.Drawing.Size(220, 20);
            this.ckboxImportDMA.TabIndex = 16;
            this.ckboxImportDMA.Text = "Import DMA";
            this.ckboxImportDMA.CheckStateChanged += new System.EventHandler(this.ckboxImportDMA_CheckStateChanged);
            // 
            // ckboxDMA
            // 
            this.ckboxDMA.Location = new System.Drawing.Point(3, 78);
            this.ckboxDMA.Name = "ckboxDMA";
            this.ckboxDMA.Size = new System.Drawing.Size(220, 20);
            this.ckboxDMA.TabIndex = 15;
            this.ckboxDMA.Text = "DMA";
            this.ckboxDMA.CheckStateChanged += new System.EventHandler(this.ckboxDMA_CheckStateChanged);
            // 
            // ckboxPermalogCowl
            // 
            this.ckboxPermalogCowl.Location = new System.Drawing.Point(3, 277);
            this.ckboxPermalogCowl.Name = "ckboxPermalogCowl";
            this.ckboxPermalogCowl.Size = new System.Drawing.Size(220, 20);
            this.ckboxPermalogCowl.TabIndex = 13;
            this.ckboxPermalogCowl.Text = "Permalog (Cowl)";
            this.ckboxPermalogCowl.CheckStateChanged += new System.EventHandler(this.ckboxPermalogCowl_CheckStateChanged);
            // 
            // ckboxInterfaceSetup
            // 
            this.ckboxInterfaceSetup.Location = new System.Drawing.Point(3, 259);
            this.ckboxInterfaceSetup.Name = "ckboxInterfaceSetup";
            this.ckboxInterfaceSetup.Size = new System.Drawing.Size(220, 20);
            this.ckboxInterfaceSetup.TabIndex = 11;
            this.ckboxInterfaceSetup.Text = "Patroller Interface Setup";
            this.ckboxInterfaceSetup.CheckStateChanged += new System.EventHandler(this.ckboxInterfaceSetup_CheckStateChanged);
            // 
            // ckboxPDASetup
            // 
            this.ckboxPDASetup.Location = new System.Drawing.Point(3, 241);
            this.ckboxPDASetup.Name = "ckboxPDASetup";
            this.ckboxPDASetup.Size = new System.Drawing.Size(220, 20);
            this.ckboxPDASetup.TabIndex = 10;
            this.ckboxPDASetup.Text = "PDA Setup";
            this.ckboxPDASetup.CheckStateChanged += new System.EventHandler(this.ckboxPDASetup_CheckStateChanged);
            // 
            // ckboxPplusSetup
            // 
            this.ckboxPplusSetup.Location = new System.Drawing.Point(3, 223);
            this.ckboxPplusSetup.Name = "ckboxPplusSetup";
            this.ckboxPplusSetup.Size = new System.Drawing.Size(220, 20);
            this.ckboxPplusSetup.TabIndex = 9;
            this.ckboxPplusSetup.Text = "P+ Setup";
            this.ckboxPplusSetup.CheckStateChanged += new System.EventHandler(this.ckboxPplusSetup_CheckStateChanged);
            // 
            // ckboxHistory
            // 
            this.ckboxHistory.Location = new System.Drawing.Point(3, 205);
            this.ckboxHistory.Name = "ckboxHistory";
            this.ckboxHistory.Size = new System.Drawing.Size(220, 20);
            this.ckboxHistory.TabIndex = 8;
            this.ckboxHistory.Text = "History";
            this.ckboxHistory.CheckStateChanged += new System.EventHandler(this.ckboxHistory_CheckStateChanged);
            // 
            // ckboxAqualog
            // 
            this.ckboxAqualog.Location = new System.Drawing.Point(3, 187);
            this.ckboxAqualog.Name = "ckboxAqualog";
            this.ckboxAqualog.Size = new System.Drawing.Size(220, 20);
            this.ckboxAqualog.TabIndex = 7;
            this.ckboxAqualog.Text = "Aqualog";
            this.ckboxAqualog.CheckStateChanged += new System.EventHandler(this.ckboxAqualog_CheckStateChanged);
            // 
            // ckboxLiftAndShift
            // 
            this.ckboxLiftAndShift.Location = new System.Drawing.Point(3, 168);
            this.ckboxLiftAndShift.Name = "ckboxLiftAndShift";
            this.ckboxLiftAndShift.Size = new System.Drawing.Size(220, 20);
            this.ckboxLiftAndShift.TabIndex = 6;
            this.ckboxLiftAndShift.Text = "Lift + Shift";
            this.ckboxLiftAndShift.CheckStateChanged += new System.EventHandler(this.ckboxLiftAndShift_CheckStateChanged);
            // 
            // ckboxDataAnalysis
            // 
            this.ckboxDataAnalysis.Location = new System.Drawing.Point(3, 150);
            this.ckboxDataAnalysis.Name = "ckboxDataAnalysis";
            this.ckboxDataAnalysis.Size = new System.Drawing.Size(220, 20);
            this.ckboxDataAnalysis.TabIndex = 5;
            this.ckboxDataAnalysis.Text = "Data Analysis";
            this.ckboxDataAnalysis.CheckStateChanged += new System.EventHandler(this.ckboxDataAnalysis_CheckStateChanged);
            // 
            // ckboxDeploy
            // 
            this.ckboxDeploy.Location = new System.Drawing.Point(3, 132);
            this.ckboxDeploy.Name = "ckboxDeploy";
            this.ckboxDeploy.Size = new System.Drawing.Size(220, 20);
            this.ckboxDeploy.TabIndex = 4;
            this.ckboxDeploy.Text = "Deploy";
            this.ckboxDeploy.CheckStateChanged += new System.EventHandler(this.ckboxDeploy_CheckStateChanged);
            // 
            // ckboxFastPatrol
            // 
            this.ckboxFastPatrol.Location = new System.Drawing.Point(3, 60);
            this.ckboxFastPatrol.Name = "ckboxFastPatrol";
            this.ckboxFastPatrol.Size = new System.Drawing.Size(220, 20);
            this.ckboxFastPatrol.TabIndex = 2;
            this.ckboxFastPatrol.Text = "Fast Patrol";
            this.ckboxFastPatrol.CheckStateChanged += new System.EventHandler(this.ckboxFastPatrol_CheckStateChanged);
            // 
            // ckboxPatrol
            // 
            this.ckboxPatrol.Location = new System.Drawing.Point(3, 42);
            this.ckboxPatrol.Name = "ckboxPatrol";
            this.ckboxPatrol.Size = new System.Drawing.Size(220, 20);
            this.ckboxPatrol.TabIndex = 1;
            this.ckboxPatrol.Text = "Patrol";
            this.ckboxPatrol.CheckStateChanged += new System.EventHandler(this.ckboxPatrol_CheckStateChanged);
            // 
            // lbl_PermittedFeatures
            // 
            this.lbl_PermittedFeatures.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbl_PermittedFeatures.Location = new System.Drawing.Point(3, 4);
            this.lbl_PermittedFeatures.Name = "lbl_PermittedFeatures";
            this.lbl_PermittedFeatures.Size = new System.Drawing.Size(220, 35);
            this.lbl_PermittedFeatures.Text = "Administrator Options: Select Permitted Features";
            // 
            // tabControlAdministrator
            // 
            this.tabControlAdministrator.Controls.Add(this.tabPageFeature);
            this.tabControlAdministrator.Controls.Add(this.tabPageAdminPassword);
            this.tabControlAdministrator.Controls.Add(this.tabPagePatrol);
            this.tabControlAdministrator.Controls.Add(this.tabPageFastPatrol);
            this.tabControlAdministrator.Controls.Add(this.tabPageDeploy);
            this.tabControlAdministrator.Controls.Add(this.tabPageDataAnalysis);
            this.tabControlAdministrator.Controls.Add(this.tabPageLiftAndShift);
            this.tabControlAdministrator.Controls.Add(this.tabPageLiftAndShiftOptionalSettings);
            this.tabControlAdministrator.Controls.Add(this.tabPageAqualog);
            this.tabControlAdministrator.Controls.Add(this.tabPageHistory);
            this.tabControlAdministrator.Location = new System.Drawing.Point(0, 0);
            this.tabControlAdministrator.Name = "tabControlAdministrator";
            this.tabControlAdministrator.SelectedIndex = 0;
            this.tabControlAdministrator.Size = new System.Drawing.Size(240, 268);
            this.tabControlAdministrator.TabIndex = 0;
            // 
            // tabPagePatrol
            // 
            this.tabPagePatrol.Controls.Add(this.rbLeakStatusLogger);
            this.tabPagePatrol.Controls.Add(this.rbLeakStatusDerive);
            this.tabPagePatrol.Controls.Add(this.lblLeakStatus);
            this.tabPagePatrol.Controls.Add(this.lblPatrol);
            this.tabPagePatrol.Location = new System.Drawing.Point(0, 0);
            this.tabPagePatrol.Name = "tabPagePatrol";
            this.tabPagePatrol.Size = new System.Drawing.Size(240, 245);
            this.tabPagePatrol.Text = "Patrol";
            // 
            // rbLeakStatusLogger
            // 
            this.rbLeakStatusLogger.Location = new System.Drawing.Point(7, 89);
            this.rbLeakStatusLogger.Name = "rbLeakStatusLogger";
            this.rbLeakStatusLogger.Size = new System.Drawing.Size(230, 20);
            this.rbLeakStatusLogger.TabIndex = 12;
            this.rbLeakStatusLogger.TabStop = false;
            this.rbLeakStatusLogger.Text = "Use Logger Value";
            this.rbLeakStatusLogger.CheckedChanged += new System.EventHandler(this.rbLeakStatusLogger_CheckedChanged);
            // 
            // rbLeakStatusDerive
            // 
            this.rbLeakStatusDerive.Location = new System.Drawing.Point(7, 63);
            this.rbLeakStatusDerive.Name = "rbLeakStatusDerive";
            this.rbLeakStatusDerive.Size = new System.Drawing.Size(230, 20);
            this.rbLeakStatusDerive.TabIndex = 11;
            this.rbLeakStatusDerive.TabStop = false;
            this.rbLeakStatusDerive.Text = "Derive from Level && Spread";
            this.rbLeakStatusDerive.CheckedChanged += new System.EventHandler(this.rbLeakStatusDerive_CheckedChanged);
            // 
            // lblLeakStatus
            // 
            this.lblLeakStatus.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
            this.lblLeakStatus.Location = new System.Drawing.Point(0, 39);
            this.lblLeakStatus.Name = "lblLeakStatus";
            this.lblLeakStatus.Size = new System.Drawing.Size(230, 21);
            this.lblLeakStatus.Text = "Leak Status Value";
            // 
            // lblPatrol
            // 
            this.lblPatrol.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblPatrol.Location = new System.Drawing.Point(-1, 0);
            this.lblPatrol.Name = "lblPatrol";
            this.lblPatrol.Size = new System.Drawing.Size(240, 39);
            this.lblPatrol.Text = "Patrol Additional Options";
            // 
            // FormAdministratorOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.tabControlAdministrator);
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "FormAdministratorOptions";
            this.Text = "Administrator Options";
            this.Load += new System.EventHandler(this.FormAdministratorOptions_Load);
            this.tabPageHistory.ResumeLayout(false);
            this.tabPageAqualog.ResumeLayout(false);
            this.tabPageLiftAndShiftOptionalSettings.ResumeLayout(false);
            this.tabPageLiftAndShift.ResumeLayout(false);
            this.tabPageDataAnalysis.ResumeLayout(false);
            this.tabPageDeploy.ResumeLayout(false);
            this.tabPageFastPatrol.ResumeLayout(false);
            this.tabPageAdminPassword.ResumeLayout(false);
            this.tabPageFeature.ResumeLayout(false);
            this.tabControlAdministrator.ResumeLayout(false);
            this.tabPagePatrol.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }
}
