/*
 * Lets a distributor edit feature options and passwords on a tabbed form. The constructor stores
 * whether the user is a super-user, and Load fills every caption from CResourceHandler and every
 * check box and radio button from CConfigPersisted. After that, each check box and radio button
 * handler writes its new state straight back to CConfigPersisted, so there is no separate save
 * step. The Features page buttons and the Return buttons move between tab pages through
 * TabPageToView. The Password page checks the current distributor password against hashes read by
 * CPassword before writing a new one, and can reset the administrator password after a
 * confirmation.
 */
using System;
using System.Windows.Forms;
using Patroller2;

namespace Patroller2
{
    public partial class FormDistributorOptions : System.Windows.Forms.Form
    {
        /// <summary>
        /// The flag is stored after InitializeComponent and is only read later, in Load and in the
        /// apply-password handler, so its order relative to control creation does not matter.
        /// </summary>
        public FormDistributorOptions(bool bSuperUser)
        {
            InitializeComponent();
            _bSuperUser = bSuperUser;
        }

        /// <summary>
        /// When true, Load hides the original-password field and btnApplyNewDistPwd_Click accepts
        /// the change without checking the current distributor password.
        /// </summary>
        private bool _bSuperUser;

        private enum eDistNewPwd { oriPwd, newPwd, newPwdReEntered };

        #region General Code
        /// <summary>
        /// Selects a page by finding its position in the tab control's page collection, so
        /// navigation keeps working if pages are reordered in the designer.
        /// </summary>
        private void TabPageToView(TabPage tabpage_id)
        {
            tabControlDistributor.SelectedIndex = tabControlDistributor.TabPages.IndexOf(tabpage_id);
        } 
        #endregion

        /// <summary>
        /// The change handlers are attached in InitializeComponent, so assigning Checked here runs
        /// a handler whenever the state actually changes, and that handler writes the same value
        /// back to CConfigPersisted.
        /// </summary>
        private void FormDistributorOptions_Load(object sender, EventArgs e)
        {
                this.Text = CResourceHandler.Instance.NameText("DistInterfaceSetupAdditionalOpts");
                lblInterfaceSetupDistOptions.Text = CResourceHandler.Instance.NameText("DistInterfaceSetupAdditionalOpts");
                lblDistPplusOptions.Text = CResourceHandler.Instance.NameText("DistPplusSetupEnabledOpts");
                lblDistAqualogOpts.Text = CResourceHandler.Instance.NameText("DistAqualogEnabledOpts");
                lblDistPatrolWindowsRestriction.Text = CResourceHandler.Instance.NameText("DistRestrictPatrol_lbl");
                lbl_PermittedFeatures.Text = CResourceHandler.Instance.NameText("DistOptsAdditionalPermittedFeatures");
                lblSysAdditionalCmds.Text = CResourceHandler.Instance.NameText("DistInterfaceSysCmdsOpts_Str");

                ckboxInterfaceSetupProductionCmdPage.Text = CResourceHandler.Instance.NameText("DistInterfaceSetupShowProductionCmdPage");
                ckboxInterfaceSetupCustomCmdPage.Text = CResourceHandler.Instance.NameText("DistInterfaceSetupShowCustomCmdPage");
                ckboxPplusSetupDisableSensorCheck.Text = CResourceHandler.Instance.NameText("DistPplusSetupDisableSensorCheck");
                ckboxAqEnableLoggingTimeMinute.Text = CResourceHandler.Instance.NameText("DistEnableLoggingTimeMinute");

                ckboxRestrictLog.Text = CResourceHandler.Instance.NameText("AdminAqualogRestrictLogs");
                ckboxIFSetIFTime.Text = CResourceHandler.Instance.NameText("AdminSetInterfaceUnitTime");
                ckboxIFRadioPower.Text = CResourceHandler.Instance.NameText("Sys_Att_Radio");
                ckboxIFRadioRegion.Text = CResourceHandler.Instance.NameText("AdminRadioRegion");
                ckboxIFChangePplusLEDStatus.Text = CResourceHandler.Instance.NameText("AdminPplusLEDStatus");


                rbRestrictPatrolto8hr.Text = CResourceHandler.Instance.NameText("DistPplusSetupRestrictPatrol");
                rbRestrictPatrolto9hr.Text = CResourceHandler.Instance.NameText("DistPplusSetupRestrictPatrol9hr");
                rbNoRestrictionOnPatrolWindow.Text = CResourceHandler.Instance.NameText("DistPplusNoRestrictionOnPatrolWindow");

                tabPageFeatures.Text = CResourceHandler.Instance.NameText("GaltenixAdminFeaturesTab");
                tabPagePassword.Text = CResourceHandler.Instance.NameText("GaltenixAdminPasswordTab");
                tabPageInterfaceSetup.Text = CResourceHandler.Instance.NameText("Eng_Form_Lbl");
                tabPageAqualog.Text = CResourceHandler.Instance.NameText("Aq_Form_Hdr");
                tabPagePplusSetup.Text = CResourceHandler.Instance.NameText("Icon_P4Setup_Text");
                tabPagePatrolWindow.Text = CResourceHandler.Instance.NameText("P4_PatrolWindow_Str");

                btnRtnPatrolWindow.Text = CResourceHandler.Instance.NameText("AdminRtnToFeaturesPage");
                btnRtnAqualog.Text = CResourceHandler.Instance.NameText("AdminRtnToFeaturesPage");
                btnRtnInterfaceSetup.Text = CResourceHandler.Instance.NameText("AdminRtnToFeaturesPage");
                btnRtnPplusSetup.Text = CResourceHandler.Instance.NameText("AdminRtnToFeaturesPage");

                btnInterfaceSetup.Text = CResourceHandler.Instance.NameText("Eng_Form_Lbl");
                btnAqualog.Text = CResourceHandler.Instance.NameText("Aq_Form_Hdr");
                btnPatrolWindow.Text = CResourceHandler.Instance.NameText("P4_PatrolWindow_Str");
                btnPplusSetup.Text = CResourceHandler.Instance.NameText("Icon_P4Setup_Text");
                
                // The check boxes start unchecked in the designer, so only settings that are true
                // fire a handler here, and it stores true again.
                ckboxInterfaceSetupProductionCmdPage.Checked = CConfigPersisted.InterfaceSetupProductionTab;
                ckboxInterfaceSetupCustomCmdPage.Checked = CConfigPersisted.InterfaceSetupCustomTab;
                ckboxIFSetIFTime.Checked = CConfigPersisted.IFSetupSetIFRTC;
                ckboxIFRadioPower.Checked = CConfigPersisted.IFSetupRadioPower;
                ckboxIFRadioRegion.Checked = CConfigPersisted.IFSetupRadioRegion;
                ckboxIFChangePplusLEDStatus.Checked = CConfigPersisted.IFSetupPplusLEDStatus;

                ckboxPplusSetupDisableSensorCheck.Checked = CConfigPersisted.PplusSetupDisableSensorCheck;
                // The designer starts with the 9-hour button checked, and checking any other
                // button in the same page unchecks it. Both handlers then run. For example, if
                // both persisted flags are true, checking 8hr runs its handler, which clears
                // PplusSetupRestrictPatrol9hr. The test on the next line then reads false, so the
                // 8-hour setting is the one kept.
                if (CConfigPersisted.PplusSetupRestrictPatrol8hr) { rbRestrictPatrolto8hr.Checked = true; }
                if (CConfigPersisted.PplusSetupRestrictPatrol9hr) { rbRestrictPatrolto9hr.Checked = true; }
                // Only when neither restriction flag is set is "no restriction" checked. This
                // unchecks the designer's default 9-hour button, and its handler stores false.
                if (!CConfigPersisted.PplusSetupRestrictPatrol8hr && !CConfigPersisted.PplusSetupRestrictPatrol9hr) { rbNoRestrictionOnPatrolWindow.Checked = true; }
                
                ckboxAqEnableLoggingTimeMinute.Checked = CConfigPersisted.AqualogLoggingTimeMinute;
                ckboxRestrictLog.Checked = CConfigPersisted.AqualogRestrictLogsTo10_5_1;

                lblChangeDistPwd.Text = CResourceHandler.Instance.NameText("DistOpts_ChangeDistPwd_hdr");
                lblDistOriginalPwd.Text = CResourceHandler.Instance.NameText("GaltenixAdminOpts_OriginalPwd_lbl");
                lblNewPasscode.Text = CResourceHandler.Instance.NameText("GaltenixAdminOpts_NewPwd_lbl");
                lblNewPasscodeReEnter.Text = CResourceHandler.Instance.NameText("GaltenixAdminOpts_ReEnterNewPwd_lbl");
                btnApplyNewDistPwd.Text = CResourceHandler.Instance.NameText("DistApplyNewDistPwd_str");
                lblResetAdminPassword.Text = CResourceHandler.Instance.NameText("DistOpts_ResetAdminPwd");
                btnResetAdminPwd.Text = lblResetAdminPassword.Text;

                // A super-user changes the distributor password without entering the old one, so
                // the field and its label are hidden rather than left empty.
                if (_bSuperUser)
                {   // Super-user -- no onscreen input to original password
                    lblDistOriginalPwd.Visible = false;
                    txboxOriginalPwd.Visible = false;
                }
                else
                {   // non-super user
                    lblDistOriginalPwd.Visible = true;
                    txboxOriginalPwd.Visible = true;
                }
                // Every opening of the form starts on the Features page, whatever page was last
                // selected in the designer.
                tabControlDistributor.SelectedIndex = tabControlDistributor.TabPages.IndexOf(tabPageFeatures); //back to features page

        }

        #region CheckBox_StateChange

        private void ckboxInterfaceSetupProductionCmdPage_CheckStateChanged(object sender, EventArgs e)
        {
            CConfigPersisted.InterfaceSetupProductionTab = ckboxInterfaceSetupProductionCmdPage.Checked;
        }

        private void ckboxInterfaceSetupCustomCmdPage_CheckStateChanged(object sender, EventArgs e)
        {
            CConfigPersisted.InterfaceSetupCustomTab = ckboxInterfaceSetupCustomCmdPage.Checked;
        }

        private void ckboxPplusSetupDisableSensorCheck_CheckStateChanged(object sender, EventArgs e)
        {
            CConfigPersisted.PplusSetupDisableSensorCheck = ckboxPplusSetupDisableSensorCheck.Checked;
        }

        /// <summary>
        /// CheckedChanged fires both for the button being checked and for the one being unchecked,
        /// so the 8-hour flag follows the button's state. The 9-hour flag is cleared only when this
        /// button becomes checked, which keeps at most one of the two flags true.
        /// </summary>
        private void rbRestrictPatrolto8hr_CheckedChanged(object sender, EventArgs e)
        {
            CConfigPersisted.PplusSetupRestrictPatrol8hr = rbRestrictPatrolto8hr.Checked;
            if (rbRestrictPatrolto8hr.Checked == true)
            {
                CConfigPersisted.PplusSetupRestrictPatrol9hr = false;
            }
        }

        /// <summary>
        /// Mirrors the 8-hour handler. The button's state is stored in the 9-hour flag, and the
        /// 8-hour flag is cleared only when this button becomes checked.
        /// </summary>
        private void rbRestrictPatrolto9hr_CheckedChanged(object sender, EventArgs e)
        {
            CConfigPersisted.PplusSetupRestrictPatrol9hr = rbRestrictPatrolto9hr.Checked;
            if (rbRestrictPatrolto9hr.Checked == true)
            {
                CConfigPersisted.PplusSetupRestrictPatrol8hr = false;
            }
        }

        /// <summary>
        /// Only acts when this button becomes checked and clears both restriction flags. When it is
        /// unchecked, the handler of the newly checked button sets its own flag instead.
        /// </summary>
        private void rbNoRestrictionOnPatrolWindow_CheckedChanged(object sender, EventArgs e)
        {
            if (rbNoRestrictionOnPatrolWindow.Checked == true)
            {
                CConfigPersisted.PplusSetupRestrictPatrol8hr = false;
                CConfigPersisted.PplusSetupRestrictPatrol9hr = false;
            }
        }

        private void ckboxAqEnableLoggingTimeMinute_CheckStateChanged(object sender, EventArgs e)
        {
            CConfigPersisted.AqualogLoggingTimeMinute = ckboxAqEnableLoggingTimeMinute.Checked;
        }

        #endregion

        #region ManagementTabButton

        /// <summary>
        /// Hashes a per-install Guid entry from the passcode file together with the typed original
        /// password, then compares the result with the stored distributor hash. Only a match, or a
        /// super-user, lets the change go ahead.
        /// </summary>
        private void btnApplyNewDistPwd_Click(object sender, EventArgs e)
        {   // apply new passcode. first validate passcode and then write to file with new 

  
            bool bValidCurrentPassword = false;
            CPassword distPw = new CPassword();
            // The passcode array must be loaded from XML before any hash comparison. Otherwise the
            // Guid and stored hashes read below would not reflect the file.
            distPw.ReadPassCodeXML();

            string zMD5_currentPwd = distPw.MD5_Encryption_HashText(distPw._spasscodeArray[(int)CPassword.ePasscode.Guid] + txboxOriginalPwd.Text);

            if ((zMD5_currentPwd == distPw._spasscodeArray[(int)CPassword.ePasscode.Distributor]) || (_bSuperUser == true))
            {
                bValidCurrentPassword = true; //proceed only if current pwd validated
            }
            else
            {
                // When the password is wrong, answering Yes clears and refocuses the original
                // field for another try. Answering No leaves the fields unchanged, and in both
                // cases nothing is written.
                DialogResult result = MessageBox.Show(CResourceHandler.Instance.NameText("DistCurrentPwdEntryError_Str") + " " +
                                                      CResourceHandler.Instance.NameText("GaltenixAdminPwdRetry_Str"),
                                                        CResourceHandler.Instance.NameText("DistOpts_ChangeDistPwd_hdr"),
                                                        MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

                if (result == System.Windows.Forms.DialogResult.Yes) { txboxOriginalPwd.Text = ""; txboxOriginalPwd.Focus(); }
            }


            if (bValidCurrentPassword == true)
            {  // check validitymof the new password

       
                // The new password must be typed the same way twice before any further checks. A
                // mismatch clears both new-password boxes.
                if (txboxNewDistPassword.Text == txboxNewDistPasswordReEnter.Text)
                {   // the new password is confirmed. next is to validate the two passwords
                    // Removing spaces only serves to reject an all-blank entry. For example, "   "
                    // becomes "", so it is refused. The hash below and the stored value still use
                    // the text exactly as typed, spaces included.
                    string zNewDistPwdModified = txboxNewDistPassword.Text.Replace(" ", "");
                    string zChk_MD5 = distPw.MD5_Encryption_HashText(distPw._spasscodeArray[(int)CPassword.ePasscode.Guid] + txboxNewDistPassword.Text);

                    // Compares the new hash with every entry of the passcode array, one per
                    // ePasscode value. A new password whose hash equals any stored passcode is
                    // refused, as is an empty one, and the handler returns before anything is
                    // written.
                    for (int i = 0; i < OpenNETCF.Enum2.GetValues(typeof(CPassword.ePasscode)).Length; i++)
                    {
                        if ((zChk_MD5 == distPw._spasscodeArray[i]) ||
                           (txboxNewDistPassword.Text == "") ||
                           (zNewDistPwdModified == ""))
                        {
                            MessageBox.Show(CResourceHandler.Instance.NameText("GaltenixAdminOptsPasscodeEmptyorDuplication_Str"),
                                            CResourceHandler.Instance.NameText("DistOpts_ChangeDistPwd_hdr"),
                                           MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                            txboxNewDistPassword.Text = ""; txboxNewDistPasswordReEnter.Text = ""; txboxNewDistPassword.Focus(); //point back for new entry
                            return;
                        }
                    }

                    //write to xml
                    if (!distPw.UpdateModifiedPasswordToXml((int)CPassword.ePasscode.Distributor, txboxNewDistPassword.Text))
                    {
                        // If the XML update fails, the handler returns before the boxes are
                        // cleared, so the entered text stays for another attempt.
                        MessageBox.Show(CResourceHandler.Instance.NameText("GaltenixAdminFailureToUpdatePwd_str"),
                                        CResourceHandler.Instance.NameText("DistOpts_ChangeDistPwd_hdr"),
                                         MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                        return;
                    }
                    // The resource text uses '$' where a space belongs, so it is replaced before
                    // being appended to the user-type name.
                    MessageBox.Show(CResourceHandler.Instance.NameText("User_Distributor") + CResourceHandler.Instance.NameText("GaltenixAdminPasswordUpdatedSuccessfully").Replace('$', ' '),
                                     CResourceHandler.Instance.NameText("DistOpts_ChangeDistPwd_hdr"),
                                     MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);

                    //clear after writing to xml
                    txboxNewDistPassword.Text = ""; txboxNewDistPasswordReEnter.Text = ""; txboxOriginalPwd.Text = "";

                }
                else
                {
                    MessageBox.Show(CResourceHandler.Instance.NameText("GaltenixAdminNewPasswordsNotSame_str"),
                                     CResourceHandler.Instance.NameText("DistOpts_ChangeDistPwd_hdr"),
                                     MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                    txboxNewDistPassword.Text = ""; txboxNewDistPasswordReEnter.Text = ""; txboxNewDistPassword.Focus(); //point back for new entry

                }

            }
        }

        /// <summary>
        /// Asks for confirmation first. Only a Yes answer creates a CPassword and resets the
        /// Administrator entry to a fixed value, and the result decides between the success and
        /// failure messages.
        /// </summary>
        private void btnResetAdminPwd_Click(object sender, EventArgs e)
        {
            DialogResult result = MessageBox.Show(CResourceHandler.Instance.NameText("DistResetAdministratorPwd_Question"),
                                                  CResourceHandler.Instance.NameText("DistResetAdministratorPwd"),
                                                MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            if (result == System.Windows.Forms.DialogResult.Yes)
            {
                CPassword distPw = new CPassword();
                if (distPw.UpdateOrResetPassword((int)CPassword.ePasscode.Administrator, "admin") == true)
                {
                    MessageBox.Show(CResourceHandler.Instance.NameText("User_Administrator") + CResourceHandler.Instance.NameText("GaltenixAdminPasswordUpdatedSuccessfully").Replace('$', ' '),
                                    CResourceHandler.Instance.NameText("DistResetAdministratorPwd"),
                                     MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                }
                else
                {
                    MessageBox.Show(CResourceHandler.Instance.NameText("DistResetAdministratorPwd_Failure"),
                                    CResourceHandler.Instance.NameText("DistResetAdministratorPwd"),
                                     MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                }
            }

        }
        #endregion


        #region ButtonClick_ReturnToFeaturesPage
        /// <summary>
        /// Each Return button on the four option pages sends the user back to the Features page
        /// through the shared helper.
        /// </summary>
        private void btnRtnInterfaceSetup_Click(object sender, EventArgs e)
        {
            TabPageToView(tabPageFeatures);
        }

        private void btnRtnAqualog_Click(object sender, EventArgs e)
        {
            TabPageToView(tabPageFeatures);
        }

        private void btnRtnPplusSetup_Click(object sender, EventArgs e)
        {
            TabPageToView(tabPageFeatures);
        }

        private void btnRtnPatrolWindow_Click(object sender, EventArgs e)
        {
            TabPageToView(tabPageFeatures);
        }


        #endregion

        #region ButtonClick_ToEdit

        /// <summary>
        /// The Features page buttons open the matching option page. These buttons, together with
        /// the Return buttons, are how the user moves between pages.
        /// </summary>
        private void btnInterfaceSetup_Click(object sender, EventArgs e)
        {
            TabPageToView(tabPageInterfaceSetup);
        }
        private void btnAqualog_Click(object sender, EventArgs e)
        {
            TabPageToView(tabPageAqualog);
        }

        private void btnPplusSetup_Click(object sender, EventArgs e)
        {
            TabPageToView(tabPagePplusSetup);
        }

        private void btnPatrolWindow_Click(object sender, EventArgs e)
        {
            TabPageToView(tabPagePatrolWindow);
        }
        #endregion

        #region StateChange
        /// <summary>
        /// Like the other check box handlers, this one writes the new state to CConfigPersisted at
        /// once. Load also triggers it when it sets a stored value of true.
        /// </summary>
        private void ckboxIFSetIFTime_CheckStateChanged(object sender, EventArgs e)
        {
            CConfigPersisted.IFSetupSetIFRTC = this.ckboxIFSetIFTime.Checked;
        }

        private void ckboxIFRadioPower_CheckStateChanged(object sender, EventArgs e)
        {
            CConfigPersisted.IFSetupRadioPower = this.ckboxIFRadioPower.Checked;
        }

        private void ckboxIFChangePplusLEDStatus_CheckStateChanged(object sender, EventArgs e)
        {
            CConfigPersisted.IFSetupPplusLEDStatus = this.ckboxIFChangePplusLEDStatus.Checked;
        }

        private void ckboxIFRadioRegion_CheckStateChanged(object sender, EventArgs e)
        {
            CConfigPersisted.IFSetupRadioRegion = this.ckboxIFRadioRegion.Checked; 
        }

        /// <summary>
        /// Stores the 10-5-1 log restriction as soon as it is toggled. The info button next to it
        /// only shows an explanation and changes no setting.
        /// </summary>
        private void ckboxRestrictLog_CheckStateChanged(object sender, EventArgs e)
        {
            CConfigPersisted.AqualogRestrictLogsTo10_5_1 = ckboxRestrictLog.Checked;
        }

        private void btnAq10_5_1Info_Click(object sender, EventArgs e)
        {
            // The resource string marks line breaks with '$', which are turned into newlines for
            // the message box.
            MessageBox.Show(CResourceHandler.Instance.NameText("Aqualog10_5_1_info_Str").Replace('$', '\n'),
                            CResourceHandler.Instance.NameText("Aq_Form_Hdr"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
        }
        #endregion

        /// <summary>
        /// The soft input panel is enabled while any of the three password boxes has focus and
        /// disabled when focus leaves. The three boxes share the one panel.
        /// </summary>
        private void txboxOriginalPwd_GotFocus(object sender, EventArgs e)
        {
            this.inputPanelPasscode.Enabled = true;
        }

        private void txboxOriginalPwd_LostFocus(object sender, EventArgs e)
        {
            this.inputPanelPasscode.Enabled = false;
        }

        private void txboxNewDistPassword_GotFocus(object sender, EventArgs e)
        {
            this.inputPanelPasscode.Enabled = true;
        }

        private void txboxNewDistPassword_LostFocus(object sender, EventArgs e)
        {
            this.inputPanelPasscode.Enabled = false;
        }

        private void txboxNewDistPasswordReEnter_GotFocus(object sender, EventArgs e)
        {
            this.inputPanelPasscode.Enabled = true;
        }

        private void txboxNewDistPasswordReEnter_LostFocus(object sender, EventArgs e)
        {
            this.inputPanelPasscode.Enabled = false;
        }

    }
}
