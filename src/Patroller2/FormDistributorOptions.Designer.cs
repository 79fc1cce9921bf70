namespace Patroller2
{
    partial class FormDistributorOptions
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabControlDistributor = new System.Windows.Forms.TabControl();
            this.tabPageFeatures = new System.Windows.Forms.TabPage();
            this.btnPatrolWindow = new System.Windows.Forms.Button();
            this.btnPplusSetup = new System.Windows.Forms.Button();
            this.btnAqualog = new System.Windows.Forms.Button();
            this.btnInterfaceSetup = new System.Windows.Forms.Button();
            this.lbl_PermittedFeatures = new System.Windows.Forms.Label();
            this.tabPagePassword = new System.Windows.Forms.TabPage();
            this.btnResetAdminPwd = new System.Windows.Forms.Button();
            this.btnApplyNewDistPwd = new System.Windows.Forms.Button();
            this.lblResetAdminPassword = new System.Windows.Forms.Label();
            this.txboxNewDistPasswordReEnter = new System.Windows.Forms.TextBox();
            this.lblNewPasscodeReEnter = new System.Windows.Forms.Label();
            this.txboxNewDistPassword = new System.Windows.Forms.TextBox();
            this.lblNewPasscode = new System.Windows.Forms.Label();
            this.txboxOriginalPwd = new System.Windows.Forms.TextBox();
            this.lblDistOriginalPwd = new System.Windows.Forms.Label();
            this.lblChangeDistPwd = new System.Windows.Forms.Label();
            this.tabPageInterfaceSetup = new System.Windows.Forms.TabPage();
            this.ckboxIFChangePplusLEDStatus = new System.Windows.Forms.CheckBox();
            this.ckboxIFRadioRegion = new System.Windows.Forms.CheckBox();
            this.ckboxIFRadioPower = new System.Windows.Forms.CheckBox();
            this.ckboxIFSetIFTime = new System.Windows.Forms.CheckBox();
            this.lblSysAdditionalCmds = new System.Windows.Forms.Label();
            this.btnRtnInterfaceSetup = new System.Windows.Forms.Button();
            this.ckboxInterfaceSetupCustomCmdPage = new System.Windows.Forms.CheckBox();
            this.ckboxInterfaceSetupProductionCmdPage = new System.Windows.Forms.CheckBox();
            this.lblInterfaceSetupDistOptions = new System.Windows.Forms.Label();
            this.tabPageAqualog = new System.Windows.Forms.TabPage();
            this.btnAq10_5_1Info = new System.Windows.Forms.Button();
            this.ckboxRestrictLog = new System.Windows.Forms.CheckBox();
            this.btnRtnAqualog = new System.Windows.Forms.Button();
            this.ckboxAqEnableLoggingTimeMinute = new System.Windows.Forms.CheckBox();
            this.lblDistAqualogOpts = new System.Windows.Forms.Label();
            this.tabPagePplusSetup = new System.Windows.Forms.TabPage();
            this.btnRtnPplusSetup = new System.Windows.Forms.Button();
            this.ckboxPplusSetupDisableSensorCheck = new System.Windows.Forms.CheckBox();
            this.lblDistPplusOptions = new System.Windows.Forms.Label();
            this.tabPagePatrolWindow = new System.Windows.Forms.TabPage();
            this.btnRtnPatrolWindow = new System.Windows.Forms.Button();
            this.lblDistPatrolWindowsRestriction = new System.Windows.Forms.Label();
            this.rbNoRestrictionOnPatrolWindow = new System.Windows.Forms.RadioButton();
            this.rbRestrictPatrolto9hr = new System.Windows.Forms.RadioButton();
            this.rbRestrictPatrolto8hr = new System.Windows.Forms.RadioButton();
            this.ckboxPplusLED = new System.Windows.Forms.CheckBox();
            this.button1 = new System.Windows.Forms.Button();
            this.ckboxSetRegion = new System.Windows.Forms.CheckBox();
            this.ckboxRadioPower = new System.Windows.Forms.CheckBox();
            this.lblInterfaceSetupAdditionalOpts = new System.Windows.Forms.Label();
            this.ckboxSetInterfaceTime = new System.Windows.Forms.CheckBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.button2 = new System.Windows.Forms.Button();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.checkBox4 = new System.Windows.Forms.CheckBox();
            this.checkBox5 = new System.Windows.Forms.CheckBox();
            this.button3 = new System.Windows.Forms.Button();
            this.checkBox6 = new System.Windows.Forms.CheckBox();
            this.checkBox7 = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.checkBox8 = new System.Windows.Forms.CheckBox();
            this.inputPanelPasscode = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
            this.tabControlDistributor.SuspendLayout();
            this.tabPageFeatures.SuspendLayout();
            this.tabPagePassword.SuspendLayout();
            this.tabPageInterfaceSetup.SuspendLayout();
            this.tabPageAqualog.SuspendLayout();
            this.tabPagePplusSetup.SuspendLayout();
            this.tabPagePatrolWindow.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControlDistributor
            // 
            this.tabControlDistributor.Controls.Add(this.tabPageFeatures);
            this.tabControlDistributor.Controls.Add(this.tabPagePassword);
            this.tabControlDistributor.Controls.Add(this.tabPageInterfaceSetup);
            this.tabControlDistributor.Controls.Add(this.tabPageAqualog);
            this.tabControlDistributor.Controls.Add(this.tabPagePplusSetup);
            this.tabControlDistributor.Controls.Add(this.tabPagePatrolWindow);
            this.tabControlDistributor.Location = new System.Drawing.Point(0, 0);
            this.tabControlDistributor.Name = "tabControlDistributor";
            this.tabControlDistributor.SelectedIndex = 0;
            this.tabControlDistributor.Size = new System.Drawing.Size(240, 294);
            this.tabControlDistributor.TabIndex = 0;
            // 
            // tabPageFeatures
            // 
            this.tabPageFeatures.AutoScroll = true;
            this.tabPageFeatures.Controls.Add(this.btnPatrolWindow);
            this.tabPageFeatures.Controls.Add(this.btnPplusSetup);
            this.tabPageFeatures.Controls.Add(this.btnAqualog);
            this.tabPageFeatures.Controls.Add(this.btnInterfaceSetup);
            this.tabPageFeatures.Controls.Add(this.lbl_PermittedFeatures);
            this.tabPageFeatures.Location = new System.Drawing.Point(0, 0);
            this.tabPageFeatures.Name = "tabPageFeatures";
            this.tabPageFeatures.Size = new System.Drawing.Size(240, 271);
            this.tabPageFeatures.Text = "Features";
            // 
            // btnPatrolWindow
            // 
            this.btnPatrolWindow.Location = new System.Drawing.Point(7, 131);
            this.btnPatrolWindow.Name = "btnPatrolWindow";
            this.btnPatrolWindow.Size = new System.Drawing.Size(226, 20);
            this.btnPatrolWindow.TabIndex = 5;
            this.btnPatrolWindow.Text = "Patrol Window";
            this.btnPatrolWindow.Click += new System.EventHandler(this.btnPatrolWindow_Click);
            // 
            // btnPplusSetup
            // 
            this.btnPplusSetup.Location = new System.Drawing.Point(7, 105);
            this.btnPplusSetup.Name = "btnPplusSetup";
            this.btnPplusSetup.Size = new System.Drawing.Size(226, 20);
            this.btnPplusSetup.TabIndex = 4;
            this.btnPplusSetup.Text = "P+ Setup";
            this.btnPplusSetup.Click += new System.EventHandler(this.btnPplusSetup_Click);
            // 
            // btnAqualog
            // 
            this.btnAqualog.Location = new System.Drawing.Point(7, 79);
            this.btnAqualog.Name = "btnAqualog";
            this.btnAqualog.Size = new System.Drawing.Size(226, 20);
            this.btnAqualog.TabIndex = 3;
            this.btnAqualog.Text = "Aqualog";
            this.btnAqualog.Click += new System.EventHandler(this.btnAqualog_Click);
            // 
            // btnInterfaceSetup
            // 
            this.btnInterfaceSetup.Location = new System.Drawing.Point(7, 53);
            this.btnInterfaceSetup.Name = "btnInterfaceSetup";
            this.btnInterfaceSetup.Size = new System.Drawing.Size(226, 20);
            this.btnInterfaceSetup.TabIndex = 2;
            this.btnInterfaceSetup.Text = "Interface Setup";
            this.btnInterfaceSetup.Click += new System.EventHandler(this.btnInterfaceSetup_Click);
            // 
            // lbl_PermittedFeatures
            // 
            this.lbl_PermittedFeatures.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbl_PermittedFeatures.Location = new System.Drawing.Point(3, 4);
            this.lbl_PermittedFeatures.Name = "lbl_PermittedFeatures";
            this.lbl_PermittedFeatures.Size = new System.Drawing.Size(230, 46);
            this.lbl_PermittedFeatures.Text = "Distributor Options: Select Additional Permitted Features";
            // 
            // tabPagePassword
            // 
            this.tabPagePassword.Controls.Add(this.btnResetAdminPwd);
            this.tabPagePassword.Controls.Add(this.btnApplyNewDistPwd);
            this.tabPagePassword.Controls.Add(this.lblResetAdminPassword);
            this.tabPagePassword.Controls.Add(this.txboxNewDistPasswordReEnter);
            this.tabPagePassword.Controls.Add(this.lblNewPasscodeReEnter);
            this.tabPagePassword.Controls.Add(this.txboxNewDistPassword);
            this.tabPagePassword.Controls.Add(this.lblNewPasscode);
            this.tabPagePassword.Controls.Add(this.txboxOriginalPwd);
            this.tabPagePassword.Controls.Add(this.lblDistOriginalPwd);
            this.tabPagePassword.Controls.Add(this.lblChangeDistPwd);
            this.tabPagePassword.Location = new System.Drawing.Point(0, 0);
            this.tabPagePassword.Name = "tabPagePassword";
            this.tabPagePassword.Size = new System.Drawing.Size(232, 245);
            this.tabPagePassword.Text = "Password";
            // 
            // btnResetAdminPwd
            // 
            this.btnResetAdminPwd.BackColor = System.Drawing.Color.Maroon;
            this.btnResetAdminPwd.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.btnResetAdminPwd.Location = new System.Drawing.Point(6, 216);
            this.btnResetAdminPwd.Name = "btnResetAdminPwd";
            this.btnResetAdminPwd.Size = new System.Drawing.Size(226, 20);
            this.btnResetAdminPwd.TabIndex = 13;
            this.btnResetAdminPwd.Text = "Reset Administrator's Password";
            this.btnResetAdminPwd.Click += new System.EventHandler(this.btnResetAdminPwd_Click);
            // 
            // btnApplyNewDistPwd
            // 
            this.btnApplyNewDistPwd.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.btnApplyNewDistPwd.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.btnApplyNewDistPwd.Location = new System.Drawing.Point(7, 134);
            this.btnApplyNewDistPwd.Name = "btnApplyNewDistPwd";
            this.btnApplyNewDistPwd.Size = new System.Drawing.Size(226, 24);
            this.btnApplyNewDistPwd.TabIndex = 12;
            this.btnApplyNewDistPwd.Text = "Apply New Distributor's Password";
            this.btnApplyNewDistPwd.Click += new System.EventHandler(this.btnApplyNewDistPwd_Click);
            // 
            // lblResetAdminPassword
            // 
            this.lblResetAdminPassword.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lblResetAdminPassword.ForeColor = System.Drawing.Color.Maroon;
            this.lblResetAdminPassword.Location = new System.Drawing.Point(3, 172);
            this.lblResetAdminPassword.Name = "lblResetAdminPassword";
            this.lblResetAdminPassword.Size = new System.Drawing.Size(230, 35);
            this.lblResetAdminPassword.Text = "Reset Administrator's Password";
            // 
            // txboxNewDistPasswordReEnter
            // 
            this.txboxNewDistPasswordReEnter.Location = new System.Drawing.Point(133, 97);
            this.txboxNewDistPasswordReEnter.Name = "txboxNewDistPasswordReEnter";
            this.txboxNewDistPasswordReEnter.PasswordChar = '*';
            this.txboxNewDistPasswordReEnter.Size = new System.Drawing.Size(100, 21);
            this.txboxNewDistPasswordReEnter.TabIndex = 8;
            this.txboxNewDistPasswordReEnter.GotFocus += new System.EventHandler(this.txboxNewDistPasswordReEnter_GotFocus);
            this.txboxNewDistPasswordReEnter.LostFocus += new System.EventHandler(this.txboxNewDistPasswordReEnter_LostFocus);
            // 
            // lblNewPasscodeReEnter
            // 
            this.lblNewPasscodeReEnter.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.lblNewPasscodeReEnter.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.lblNewPasscodeReEnter.Location = new System.Drawing.Point(7, 97);
            this.lblNewPasscodeReEnter.Name = "lblNewPasscodeReEnter";
            this.lblNewPasscodeReEnter.Size = new System.Drawing.Size(120, 41);
            this.lblNewPasscodeReEnter.Text = "Re-Enter New Password:";
            // 
            // txboxNewDistPassword
            // 
            this.txboxNewDistPassword.Location = new System.Drawing.Point(133, 70);
            this.txboxNewDistPassword.Name = "txboxNewDistPassword";
            this.txboxNewDistPassword.PasswordChar = '*';
            this.txboxNewDistPassword.Size = new System.Drawing.Size(100, 21);
            this.txboxNewDistPassword.TabIndex = 6;
            this.txboxNewDistPassword.GotFocus += new System.EventHandler(this.txboxNewDistPassword_GotFocus);
            this.txboxNewDistPassword.LostFocus += new System.EventHandler(this.txboxNewDistPassword_LostFocus);
            // 
            // lblNewPasscode
            // 
            this.lblNewPasscode.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.lblNewPasscode.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.lblNewPasscode.Location = new System.Drawing.Point(7, 70);
            this.lblNewPasscode.Name = "lblNewPasscode";
            this.lblNewPasscode.Size = new System.Drawing.Size(114, 30);
            this.lblNewPasscode.Text = "New Password:";
            // 
            // txboxOriginalPwd
            // 
            this.txboxOriginalPwd.Location = new System.Drawing.Point(133, 43);
            this.txboxOriginalPwd.Name = "txboxOriginalPwd";
            this.txboxOriginalPwd.PasswordChar = '*';
            this.txboxOriginalPwd.Size = new System.Drawing.Size(100, 21);
            this.txboxOriginalPwd.TabIndex = 2;
            this.txboxOriginalPwd.GotFocus += new System.EventHandler(this.txboxOriginalPwd_GotFocus);
            this.txboxOriginalPwd.LostFocus += new System.EventHandler(this.txboxOriginalPwd_LostFocus);
            // 
            // lblDistOriginalPwd
            // 
            this.lblDistOriginalPwd.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.lblDistOriginalPwd.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.lblDistOriginalPwd.Location = new System.Drawing.Point(7, 43);
            this.lblDistOriginalPwd.Name = "lblDistOriginalPwd";
            this.lblDistOriginalPwd.Size = new System.Drawing.Size(126, 21);
            this.lblDistOriginalPwd.Text = "Original Password:";
            // 
            // lblChangeDistPwd
            // 
            this.lblChangeDistPwd.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lblChangeDistPwd.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.lblChangeDistPwd.Location = new System.Drawing.Point(2, 3);
            this.lblChangeDistPwd.Name = "lblChangeDistPwd";
            this.lblChangeDistPwd.Size = new System.Drawing.Size(225, 37);
            this.lblChangeDistPwd.Text = "Change Distributor's Password";
            // 
            // tabPageInterfaceSetup
            // 
            this.tabPageInterfaceSetup.Controls.Add(this.ckboxIFChangePplusLEDStatus);
            this.tabPageInterfaceSetup.Controls.Add(this.ckboxIFRadioRegion);
            this.tabPageInterfaceSetup.Controls.Add(this.ckboxIFRadioPower);
            this.tabPageInterfaceSetup.Controls.Add(this.ckboxIFSetIFTime);
            this.tabPageInterfaceSetup.Controls.Add(this.lblSysAdditionalCmds);
            this.tabPageInterfaceSetup.Controls.Add(this.btnRtnInterfaceSetup);
            this.tabPageInterfaceSetup.Controls.Add(this.ckboxInterfaceSetupCustomCmdPage);
            this.tabPageInterfaceSetup.Controls.Add(this.ckboxInterfaceSetupProductionCmdPage);
            this.tabPageInterfaceSetup.Controls.Add(this.lblInterfaceSetupDistOptions);
            this.tabPageInterfaceSetup.Location = new System.Drawing.Point(0, 0);
            this.tabPageInterfaceSetup.Name = "tabPageInterfaceSetup";
            this.tabPageInterfaceSetup.Size = new System.Drawing.Size(232, 245);
            this.tabPageInterfaceSetup.Text = "Interface Setup";
            // 
            // ckboxIFChangePplusLEDStatus
            // 
            this.ckboxIFChangePplusLEDStatus.Location = new System.Drawing.Point(7, 187);
            this.ckboxIFChangePplusLEDStatus.Name = "ckboxIFChangePplusLEDStatus";
            this.ckboxIFChangePplusLEDStatus.Size = new System.Drawing.Size(226, 18);
            this.ckboxIFChangePplusLEDStatus.TabIndex = 21;
            this.ckboxIFChangePplusLEDStatus.Text = "Change P+ LED Status";
            this.ckboxIFChangePplusLEDStatus.CheckStateChanged += new System.EventHandler(this.ckboxIFChangePplusLEDStatus_CheckStateChanged);
            // 
            // ckboxIFRadioRegion
            // 
            this.ckboxIFRadioRegion.Location = new System.Drawing.Point(7, 169);
            this.ckboxIFRadioRegion.Name = "ckboxIFRadioRegion";
            this.ckboxIFRadioRegion.Size = new System.Drawing.Size(226, 20);
            this.ckboxIFRadioRegion.TabIndex = 20;
            this.ckboxIFRadioRegion.Text = "Radio Region";
            this.ckboxIFRadioRegion.CheckStateChanged += new System.EventHandler(this.ckboxIFRadioRegion_CheckStateChanged);
            // 
            // ckboxIFRadioPower
            // 
            this.ckboxIFRadioPower.Location = new System.Drawing.Point(7, 151);
            this.ckboxIFRadioPower.Name = "ckboxIFRadioPower";
            this.ckboxIFRadioPower.Size = new System.Drawing.Size(226, 20);
            this.ckboxIFRadioPower.TabIndex = 19;
            this.ckboxIFRadioPower.Text = "Radio Power";
            this.ckboxIFRadioPower.CheckStateChanged += new System.EventHandler(this.ckboxIFRadioPower_CheckStateChanged);
            // 
            // ckboxIFSetIFTime
            // 
            this.ckboxIFSetIFTime.Location = new System.Drawing.Point(7, 133);
            this.ckboxIFSetIFTime.Name = "ckboxIFSetIFTime";
            this.ckboxIFSetIFTime.Size = new System.Drawing.Size(226, 20);
            this.ckboxIFSetIFTime.TabIndex = 18;
            this.ckboxIFSetIFTime.Text = "Set Interface Unit Time";
            this.ckboxIFSetIFTime.CheckStateChanged += new System.EventHandler(this.ckboxIFSetIFTime_CheckStateChanged);
            // 
            // lblSysAdditionalCmds
            // 
            this.lblSysAdditionalCmds.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblSysAdditionalCmds.Location = new System.Drawing.Point(6, 97);
            this.lblSysAdditionalCmds.Name = "lblSysAdditionalCmds";
            this.lblSysAdditionalCmds.Size = new System.Drawing.Size(229, 29);
            this.lblSysAdditionalCmds.Text = "System Tabpage Additional Commands Options";
            // 
            // btnRtnInterfaceSetup
            // 
            this.btnRtnInterfaceSetup.Location = new System.Drawing.Point(7, 216);
            this.btnRtnInterfaceSetup.Name = "btnRtnInterfaceSetup";
            this.btnRtnInterfaceSetup.Size = new System.Drawing.Size(226, 20);
            this.btnRtnInterfaceSetup.TabIndex = 14;
            this.btnRtnInterfaceSetup.Text = "Return to Features Page";
            this.btnRtnInterfaceSetup.Click += new System.EventHandler(this.btnRtnInterfaceSetup_Click);
            // 
            // ckboxInterfaceSetupCustomCmdPage
            // 
            this.ckboxInterfaceSetupCustomCmdPage.Location = new System.Drawing.Point(3, 57);
            this.ckboxInterfaceSetupCustomCmdPage.Name = "ckboxInterfaceSetupCustomCmdPage";
            this.ckboxInterfaceSetupCustomCmdPage.Size = new System.Drawing.Size(234, 20);
            this.ckboxInterfaceSetupCustomCmdPage.TabIndex = 12;
            this.ckboxInterfaceSetupCustomCmdPage.Text = "Show Custom Commands Page";
            this.ckboxInterfaceSetupCustomCmdPage.CheckStateChanged += new System.EventHandler(this.ckboxInterfaceSetupCustomCmdPage_CheckStateChanged);
            // 
            // ckboxInterfaceSetupProductionCmdPage
            // 
            this.ckboxInterfaceSetupProductionCmdPage.Location = new System.Drawing.Point(3, 38);
            this.ckboxInterfaceSetupProductionCmdPage.Name = "ckboxInterfaceSetupProductionCmdPage";
            this.ckboxInterfaceSetupProductionCmdPage.Size = new System.Drawing.Size(234, 20);
            this.ckboxInterfaceSetupProductionCmdPage.TabIndex = 11;
            this.ckboxInterfaceSetupProductionCmdPage.Text = "Show Production Commands Page";
            this.ckboxInterfaceSetupProductionCmdPage.CheckStateChanged += new System.EventHandler(this.ckboxInterfaceSetupProductionCmdPage_CheckStateChanged);
            // 
            // lblInterfaceSetupDistOptions
            // 
            this.lblInterfaceSetupDistOptions.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblInterfaceSetupDistOptions.Location = new System.Drawing.Point(4, 6);
            this.lblInterfaceSetupDistOptions.Name = "lblInterfaceSetupDistOptions";
            this.lblInterfaceSetupDistOptions.Size = new System.Drawing.Size(229, 29);
            this.lblInterfaceSetupDistOptions.Text = "Interface Setup Dsitributor Enabled Additional Options:";
            // 
            // tabPageAqualog
            // 
            this.tabPageAqualog.Controls.Add(this.btnAq10_5_1Info);
            this.tabPageAqualog.Controls.Add(this.ckboxRestrictLog);
            this.tabPageAqualog.Controls.Add(this.btnRtnAqualog);
            this.tabPageAqualog.Controls.Add(this.ckboxAqEnableLoggingTimeMinute);
            this.tabPageAqualog.Controls.Add(this.lblDistAqualogOpts);
            this.tabPageAqualog.Location = new System.Drawing.Point(0, 0);
            this.tabPageAqualog.Name = "tabPageAqualog";
            this.tabPageAqualog.Size = new System.Drawing.Size(232, 245);
            this.tabPageAqualog.Text = "Aqualog";
            // 
            // btnAq10_5_1Info
            // 
            this.btnAq10_5_1Info.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.btnAq10_5_1Info.ForeColor = System.Drawing.Color.Lavender;
            this.btnAq10_5_1Info.Location = new System.Drawing.Point(211, 74);
            this.btnAq10_5_1Info.Name = "btnAq10_5_1Info";
            this.btnAq10_5_1Info.Size = new System.Drawing.Size(23, 20);
            this.btnAq10_5_1Info.TabIndex = 22;
            this.btnAq10_5_1Info.Text = " i";
            this.btnAq10_5_1Info.Click += new System.EventHandler(this.btnAq10_5_1Info_Click);
            // 
            // ckboxRestrictLog
            // 
            this.ckboxRestrictLog.Location = new System.Drawing.Point(4, 74);
            this.ckboxRestrictLog.Name = "ckboxRestrictLog";
            this.ckboxRestrictLog.Size = new System.Drawing.Size(201, 20);
            this.ckboxRestrictLog.TabIndex = 21;
            this.ckboxRestrictLog.Text = "Restrict Logs to 10-5-1";
            this.ckboxRestrictLog.CheckStateChanged += new System.EventHandler(this.ckboxRestrictLog_CheckStateChanged);
            // 
            // btnRtnAqualog
            // 
            this.btnRtnAqualog.Location = new System.Drawing.Point(7, 223);
            this.btnRtnAqualog.Name = "btnRtnAqualog";
            this.btnRtnAqualog.Size = new System.Drawing.Size(226, 20);
            this.btnRtnAqualog.TabIndex = 19;
            this.btnRtnAqualog.Text = "Return to Features Page";
            this.btnRtnAqualog.Click += new System.EventHandler(this.btnRtnAqualog_Click);
            // 
            // ckboxAqEnableLoggingTimeMinute
            // 
            this.ckboxAqEnableLoggingTimeMinute.ForeColor = System.Drawing.Color.Black;
            this.ckboxAqEnableLoggingTimeMinute.Location = new System.Drawing.Point(4, 48);
            this.ckboxAqEnableLoggingTimeMinute.Name = "ckboxAqEnableLoggingTimeMinute";
            this.ckboxAqEnableLoggingTimeMinute.Size = new System.Drawing.Size(229, 20);
            this.ckboxAqEnableLoggingTimeMinute.TabIndex = 17;
            this.ckboxAqEnableLoggingTimeMinute.Text = "Enable Logging Time Minute";
            this.ckboxAqEnableLoggingTimeMinute.CheckStateChanged += new System.EventHandler(this.ckboxAqEnableLoggingTimeMinute_CheckStateChanged);
            // 
            // lblDistAqualogOpts
            // 
            this.lblDistAqualogOpts.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblDistAqualogOpts.ForeColor = System.Drawing.Color.Black;
            this.lblDistAqualogOpts.Location = new System.Drawing.Point(3, 4);
            this.lblDistAqualogOpts.Name = "lblDistAqualogOpts";
            this.lblDistAqualogOpts.Size = new System.Drawing.Size(234, 41);
            this.lblDistAqualogOpts.Text = "Aqualog Setup Enabled Options:";
            // 
            // tabPagePplusSetup
            // 
            this.tabPagePplusSetup.Controls.Add(this.btnRtnPplusSetup);
            this.tabPagePplusSetup.Controls.Add(this.ckboxPplusSetupDisableSensorCheck);
            this.tabPagePplusSetup.Controls.Add(this.lblDistPplusOptions);
            this.tabPagePplusSetup.Location = new System.Drawing.Point(0, 0);
            this.tabPagePplusSetup.Name = "tabPagePplusSetup";
            this.tabPagePplusSetup.Size = new System.Drawing.Size(232, 245);
            this.tabPagePplusSetup.Text = "P+ Setup";
            // 
            // btnRtnPplusSetup
            // 
            this.btnRtnPplusSetup.Location = new System.Drawing.Point(8, 225);
            this.btnRtnPplusSetup.Name = "btnRtnPplusSetup";
            this.btnRtnPplusSetup.Size = new System.Drawing.Size(226, 20);
            this.btnRtnPplusSetup.TabIndex = 20;
            this.btnRtnPplusSetup.Text = "Return to Features Page";
            this.btnRtnPplusSetup.Click += new System.EventHandler(this.btnRtnPplusSetup_Click);
            // 
            // ckboxPplusSetupDisableSensorCheck
            // 
            this.ckboxPplusSetupDisableSensorCheck.Location = new System.Drawing.Point(4, 39);
            this.ckboxPplusSetupDisableSensorCheck.Name = "ckboxPplusSetupDisableSensorCheck";
            this.ckboxPplusSetupDisableSensorCheck.Size = new System.Drawing.Size(230, 20);
            this.ckboxPplusSetupDisableSensorCheck.TabIndex = 12;
            this.ckboxPplusSetupDisableSensorCheck.Text = "Disable Sensor Check";
            this.ckboxPplusSetupDisableSensorCheck.CheckStateChanged += new System.EventHandler(this.ckboxPplusSetupDisableSensorCheck_CheckStateChanged);
            // 
            // lblDistPplusOptions
            // 
            this.lblDistPplusOptions.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblDistPplusOptions.Location = new System.Drawing.Point(3, 4);
            this.lblDistPplusOptions.Name = "lblDistPplusOptions";
            this.lblDistPplusOptions.Size = new System.Drawing.Size(234, 34);
            this.lblDistPplusOptions.Text = "P+ Setup Distributor Enabled Options:";
            // 
            // tabPagePatrolWindow
            // 
            this.tabPagePatrolWindow.Controls.Add(this.btnRtnPatrolWindow);
            this.tabPagePatrolWindow.Controls.Add(this.lblDistPatrolWindowsRestriction);
            this.tabPagePatrolWindow.Controls.Add(this.rbNoRestrictionOnPatrolWindow);
            this.tabPagePatrolWindow.Controls.Add(this.rbRestrictPatrolto9hr);
            this.tabPagePatrolWindow.Controls.Add(this.rbRestrictPatrolto8hr);
            this.tabPagePatrolWindow.Location = new System.Drawing.Point(0, 0);
            this.tabPagePatrolWindow.Name = "tabPagePatrolWindow";
            this.tabPagePatrolWindow.Size = new System.Drawing.Size(232, 245);
            this.tabPagePatrolWindow.Text = "Patrol Window";
            // 
            // btnRtnPatrolWindow
            // 
            this.btnRtnPatrolWindow.Location = new System.Drawing.Point(7, 225);
            this.btnRtnPatrolWindow.Name = "btnRtnPatrolWindow";
            this.btnRtnPatrolWindow.Size = new System.Drawing.Size(226, 20);
            this.btnRtnPatrolWindow.TabIndex = 30;
            this.btnRtnPatrolWindow.Text = "Return to Features Page";
            this.btnRtnPatrolWindow.Click += new System.EventHandler(this.btnRtnPatrolWindow_Click);
            // 
            // lblDistPatrolWindowsRestriction
            // 
            this.lblDistPatrolWindowsRestriction.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblDistPatrolWindowsRestriction.ForeColor = System.Drawing.Color.Black;
            this.lblDistPatrolWindowsRestriction.Location = new System.Drawing.Point(3, 3);
            this.lblDistPatrolWindowsRestriction.Name = "lblDistPatrolWindowsRestriction";
            this.lblDistPatrolWindowsRestriction.Size = new System.Drawing.Size(234, 45);
            this.lblDistPatrolWindowsRestriction.Text = "Distributor Patrol Windows Restriction Applied to P+ Setup && Lift + Shift Options:";
            // 
            // rbNoRestrictionOnPatrolWindow
            // 
            this.rbNoRestrictionOnPatrolWindow.ForeColor = System.Drawing.Color.Black;
            this.rbNoRestrictionOnPatrolWindow.Location = new System.Drawing.Point(5, 92);
            this.rbNoRestrictionOnPatrolWindow.Name = "rbNoRestrictionOnPatrolWindow";
            this.rbNoRestrictionOnPatrolWindow.Size = new System.Drawing.Size(229, 20);
            this.rbNoRestrictionOnPatrolWindow.TabIndex = 29;
            this.rbNoRestrictionOnPatrolWindow.TabStop = false;
            this.rbNoRestrictionOnPatrolWindow.Text = "No Restriction on patrol/day";
            this.rbNoRestrictionOnPatrolWindow.CheckedChanged += new System.EventHandler(this.rbNoRestrictionOnPatrolWindow_CheckedChanged);
            // 
            // rbRestrictPatrolto9hr
            // 
            this.rbRestrictPatrolto9hr.Checked = true;
            this.rbRestrictPatrolto9hr.ForeColor = System.Drawing.Color.Black;
            this.rbRestrictPatrolto9hr.Location = new System.Drawing.Point(5, 73);
            this.rbRestrictPatrolto9hr.Name = "rbRestrictPatrolto9hr";
            this.rbRestrictPatrolto9hr.Size = new System.Drawing.Size(232, 20);
            this.rbRestrictPatrolto9hr.TabIndex = 28;
            this.rbRestrictPatrolto9hr.Text = "Restrict to 9 hour patrol/day";
            this.rbRestrictPatrolto9hr.CheckedChanged += new System.EventHandler(this.rbRestrictPatrolto9hr_CheckedChanged);
            // 
            // rbRestrictPatrolto8hr
            // 
            this.rbRestrictPatrolto8hr.ForeColor = System.Drawing.Color.Black;
            this.rbRestrictPatrolto8hr.Location = new System.Drawing.Point(5, 54);
            this.rbRestrictPatrolto8hr.Name = "rbRestrictPatrolto8hr";
            this.rbRestrictPatrolto8hr.Size = new System.Drawing.Size(232, 20);
            this.rbRestrictPatrolto8hr.TabIndex = 27;
            this.rbRestrictPatrolto8hr.TabStop = false;
            this.rbRestrictPatrolto8hr.Text = "Restrict to 8 hour patrol/day";
            this.rbRestrictPatrolto8hr.CheckedChanged += new System.EventHandler(this.rbRestrictPatrolto8hr_CheckedChanged);
            // 
            // ckboxPplusLED
            // 
            this.ckboxPplusLED.Location = new System.Drawing.Point(7, 118);
            this.ckboxPplusLED.Name = "ckboxPplusLED";
            this.ckboxPplusLED.Size = new System.Drawing.Size(226, 18);
            this.ckboxPplusLED.TabIndex = 4;
            this.ckboxPplusLED.Text = "Change P+ LED Status";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(7, 222);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(226, 20);
            this.button1.TabIndex = 5;
            this.button1.Text = "Return to Features Page";
            // 
            // ckboxSetRegion
            // 
            this.ckboxSetRegion.Location = new System.Drawing.Point(7, 100);
            this.ckboxSetRegion.Name = "ckboxSetRegion";
            this.ckboxSetRegion.Size = new System.Drawing.Size(226, 20);
            this.ckboxSetRegion.TabIndex = 3;
            this.ckboxSetRegion.Text = "Radio Region";
            // 
            // ckboxRadioPower
            // 
            this.ckboxRadioPower.Location = new System.Drawing.Point(7, 82);
            this.ckboxRadioPower.Name = "ckboxRadioPower";
            this.ckboxRadioPower.Size = new System.Drawing.Size(226, 20);
            this.ckboxRadioPower.TabIndex = 2;
            this.ckboxRadioPower.Text = "Radio Power";
            // 
            // lblInterfaceSetupAdditionalOpts
            // 
            this.lblInterfaceSetupAdditionalOpts.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblInterfaceSetupAdditionalOpts.Location = new System.Drawing.Point(0, 0);
            this.lblInterfaceSetupAdditionalOpts.Name = "lblInterfaceSetupAdditionalOpts";
            this.lblInterfaceSetupAdditionalOpts.Size = new System.Drawing.Size(240, 47);
            this.lblInterfaceSetupAdditionalOpts.Text = "Patroller Interface Setup Additional Options";
            // 
            // ckboxSetInterfaceTime
            // 
            this.ckboxSetInterfaceTime.Location = new System.Drawing.Point(7, 64);
            this.ckboxSetInterfaceTime.Name = "ckboxSetInterfaceTime";
            this.ckboxSetInterfaceTime.Size = new System.Drawing.Size(226, 20);
            this.ckboxSetInterfaceTime.TabIndex = 0;
            this.ckboxSetInterfaceTime.Text = "Set Interface Unit Time";
            // 
            // checkBox1
            // 
            this.checkBox1.Location = new System.Drawing.Point(7, 118);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(226, 18);
            this.checkBox1.TabIndex = 4;
            this.checkBox1.Text = "Change P+ LED Status";
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(7, 222);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(226, 20);
            this.button2.TabIndex = 5;
            this.button2.Text = "Return to Features Page";
            // 
            // checkBox2
            // 
            this.checkBox2.Location = new System.Drawing.Point(7, 100);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(226, 20);
            this.checkBox2.TabIndex = 3;
            this.checkBox2.Text = "Radio Region";
            // 
            // checkBox3
            // 
            this.checkBox3.Location = new System.Drawing.Point(7, 82);
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Size = new System.Drawing.Size(226, 20);
            this.checkBox3.TabIndex = 2;
            this.checkBox3.Text = "Radio Power";
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(240, 47);
            this.label1.Text = "Patroller Interface Setup Additional Options";
            // 
            // checkBox4
            // 
            this.checkBox4.Location = new System.Drawing.Point(7, 64);
            this.checkBox4.Name = "checkBox4";
            this.checkBox4.Size = new System.Drawing.Size(226, 20);
            this.checkBox4.TabIndex = 0;
            this.checkBox4.Text = "Set Interface Unit Time";
            // 
            // checkBox5
            // 
            this.checkBox5.Location = new System.Drawing.Point(7, 118);
            this.checkBox5.Name = "checkBox5";
            this.checkBox5.Size = new System.Drawing.Size(226, 18);
            this.checkBox5.TabIndex = 4;
            this.checkBox5.Text = "Change P+ LED Status";
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(7, 222);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(226, 20);
            this.button3.TabIndex = 5;
            this.button3.Text = "Return to Features Page";
            // 
            // checkBox6
            // 
            this.checkBox6.Location = new System.Drawing.Point(7, 100);
            this.checkBox6.Name = "checkBox6";
            this.checkBox6.Size = new System.Drawing.Size(226, 20);
            this.checkBox6.TabIndex = 3;
            this.checkBox6.Text = "Radio Region";
            // 
            // checkBox7
            // 
            this.checkBox7.Location = new System.Drawing.Point(7, 82);
            this.checkBox7.Name = "checkBox7";
            this.checkBox7.Size = new System.Drawing.Size(226, 20);
            this.checkBox7.TabIndex = 2;
            this.checkBox7.Text = "Radio Power";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(0, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(240, 47);
            this.label2.Text = "Patroller Interface Setup Additional Options";
            // 
            // checkBox8
            // 
            this.checkBox8.Location = new System.Drawing.Point(7, 64);
            this.checkBox8.Name = "checkBox8";
            this.checkBox8.Size = new System.Drawing.Size(226, 20);
            this.checkBox8.TabIndex = 0;
            this.checkBox8.Text = "Set Interface Unit Time";
            // 
            // FormDistributorOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 294);
            this.Controls.Add(this.tabControlDistributor);
            this.MinimizeBox = false;
            this.Name = "FormDistributorOptions";
            this.Text = "Distributor Options";
            this.Load += new System.EventHandler(this.FormDistributorOptions_Load);
            this.tabControlDistributor.ResumeLayout(false);
            this.tabPageFeatures.ResumeLayout(false);
            this.tabPagePassword.ResumeLayout(false);
            this.tabPageInterfaceSetup.ResumeLayout(false);
            this.tabPageAqualog.ResumeLayout(false);
            this.tabPagePplusSetup.ResumeLayout(false);
            this.tabPagePatrolWindow.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabControlDistributor;
        private System.Windows.Forms.TabPage tabPageFeatures;
        private System.Windows.Forms.TabPage tabPagePassword;
        private System.Windows.Forms.Label lblChangeDistPwd;
        private System.Windows.Forms.Label lblDistOriginalPwd;
        private System.Windows.Forms.TextBox txboxOriginalPwd;
        private System.Windows.Forms.Label lblNewPasscode;
        private System.Windows.Forms.Label lblResetAdminPassword;
        private System.Windows.Forms.TextBox txboxNewDistPasswordReEnter;
        private System.Windows.Forms.Label lblNewPasscodeReEnter;
        private System.Windows.Forms.TextBox txboxNewDistPassword;
        private System.Windows.Forms.Button btnApplyNewDistPwd;
        private System.Windows.Forms.Button btnResetAdminPwd;
        private System.Windows.Forms.TabPage tabPageInterfaceSetup;
        private System.Windows.Forms.TabPage tabPageAqualog;
        private System.Windows.Forms.TabPage tabPagePplusSetup;
        private System.Windows.Forms.TabPage tabPagePatrolWindow;
        private System.Windows.Forms.Label lblDistPatrolWindowsRestriction;
        private System.Windows.Forms.RadioButton rbNoRestrictionOnPatrolWindow;
        private System.Windows.Forms.RadioButton rbRestrictPatrolto9hr;
        private System.Windows.Forms.RadioButton rbRestrictPatrolto8hr;
        private System.Windows.Forms.CheckBox ckboxInterfaceSetupCustomCmdPage;
        private System.Windows.Forms.CheckBox ckboxInterfaceSetupProductionCmdPage;
        private System.Windows.Forms.Label lblInterfaceSetupDistOptions;
        private System.Windows.Forms.CheckBox ckboxAqEnableLoggingTimeMinute;
        private System.Windows.Forms.Label lblDistAqualogOpts;
        private System.Windows.Forms.CheckBox ckboxPplusSetupDisableSensorCheck;
        private System.Windows.Forms.Label lblDistPplusOptions;
        private System.Windows.Forms.Label lbl_PermittedFeatures;
        private System.Windows.Forms.Button btnPatrolWindow;
        private System.Windows.Forms.Button btnPplusSetup;
        private System.Windows.Forms.Button btnAqualog;
        private System.Windows.Forms.Button btnInterfaceSetup;
        private System.Windows.Forms.Button btnRtnInterfaceSetup;
        private System.Windows.Forms.Button btnRtnAqualog;
        private System.Windows.Forms.Button btnRtnPplusSetup;
        private System.Windows.Forms.Button btnRtnPatrolWindow;
        private System.Windows.Forms.CheckBox ckboxPplusLED;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.CheckBox ckboxSetRegion;
        private System.Windows.Forms.CheckBox ckboxRadioPower;
        private System.Windows.Forms.Label lblInterfaceSetupAdditionalOpts;
        private System.Windows.Forms.CheckBox ckboxSetInterfaceTime;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.CheckBox checkBox2;
        private System.Windows.Forms.CheckBox checkBox3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox checkBox4;
        private System.Windows.Forms.CheckBox checkBox5;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.CheckBox checkBox6;
        private System.Windows.Forms.CheckBox checkBox7;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox checkBox8;
        private System.Windows.Forms.Label lblSysAdditionalCmds;
        private System.Windows.Forms.CheckBox ckboxIFChangePplusLEDStatus;
        private System.Windows.Forms.CheckBox ckboxIFRadioRegion;
        private System.Windows.Forms.CheckBox ckboxIFRadioPower;
        private System.Windows.Forms.CheckBox ckboxIFSetIFTime;
        private System.Windows.Forms.Button btnAq10_5_1Info;
        private System.Windows.Forms.CheckBox ckboxRestrictLog;
        private Microsoft.WindowsCE.Forms.InputPanel inputPanelPasscode;
    }
}
