/*
 * Passcode entry form that turns one typed string into one of several outcomes: opening the
 * distributor or administrator options dialog, or changing persisted configuration switches and
 * reporting the change. Confirm first compares a salted hash of the entry with hashes stored by
 * CPassword, then a passcode derived from today's date, then the literal member names of
 * eRemoteDistEnabledPasscode. A matched name is dispatched to a helper that flips CConfigPersisted
 * flags, or to one that writes default or production config strings through both
 * Services.SetAppSetting and CPassword's XML store. Activation and deactivation show and hide the
 * on-screen input panel.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;

namespace Patroller2
{
	public class FormPatrollerSoftwarePasscodeEntry : Form
	{
		private IContainer					components;
		private TextBox						txtBoxPasscode;
		private Label						lbl_Passcode;
		private Button						btn_ConfirmPasscode;
		private InputPanel					inputPanelPasscode;
		private MainMenu					mainMenu1;

		public FormPatrollerSoftwarePasscodeEntry()
		{
			InitializeComponent();

			// The resource strings overwrite the designer's fixed English texts, so the designer
			// values show only if a key is missing.
			this.Text				= CResourceHandler.Instance.NameText("PatollerIIPasscodeAccess_hdr");
			lbl_Passcode.Text		= CResourceHandler.Instance.NameText("Passcode_label");
			btn_ConfirmPasscode.Text= CResourceHandler.Instance.NameText("Passcode_Confirmation");
			// Masks typed characters because the box receives passcodes.
			txtBoxPasscode.PasswordChar = '*';
		}

		protected override void Dispose(bool disposing)
		{
			// components owns the InputPanel created in InitializeComponent, so disposing it
			// releases the panel.
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.components						= new Container();
			ComponentResourceManager resources	= new ComponentResourceManager(typeof(FormPatrollerSoftwarePasscodeEntry));
			this.txtBoxPasscode					= new TextBox();
			this.lbl_Passcode					= new Label();
			this.btn_ConfirmPasscode			= new Button();
			this.inputPanelPasscode				= new InputPanel(this.components);
			this.mainMenu1						= new MainMenu();
			this.SuspendLayout();
			//
			// txtBoxPasscode
			//
			this.txtBoxPasscode.Location		= new Point(22, 93);
			this.txtBoxPasscode.Name			= "txtBoxPasscode";
			this.txtBoxPasscode.Size			= new Size(198, 21);
			this.txtBoxPasscode.TabIndex		= 0;
			//
			// lbl_Passcode
			//
			this.lbl_Passcode.Font				= new Font("Tahoma", 9F, FontStyle.Bold);
			this.lbl_Passcode.Location			= new Point(22, 70);
			this.lbl_Passcode.Name				= "lbl_Passcode";
			this.lbl_Passcode.Size				= new Size(198, 20);
			this.lbl_Passcode.Text				= "Passcode:";
			//
			// btn_ConfirmPasscode
			//
			this.btn_ConfirmPasscode.Location	= new Point(147, 120);
			this.btn_ConfirmPasscode.Name		= "btn_ConfirmPasscode";
			this.btn_ConfirmPasscode.Size		= new Size(73, 26);
			this.btn_ConfirmPasscode.TabIndex	= 2;
			this.btn_ConfirmPasscode.Text		= "Confirm";
			this.btn_ConfirmPasscode.Click		+= new EventHandler(this.btn_ConfirmPasscode_Click);
			//
			// inputPanelPasscode
			//
			this.inputPanelPasscode.Enabled		= true;
			//
			// FormPatrollerSoftwarePasscodeEntry
			//
			this.AutoScaleDimensions			= new SizeF(96F, 96F);
			this.AutoScaleMode					= AutoScaleMode.Dpi;
			this.AutoScroll						= true;
			this.ClientSize						= new Size(240, 268);
			this.Controls.Add(this.btn_ConfirmPasscode);
			this.Controls.Add(this.lbl_Passcode);
			this.Controls.Add(this.txtBoxPasscode);
			this.Icon							= ((Icon)(resources.GetObject("$this.Icon")));
			this.Menu							= this.mainMenu1;
			this.MinimizeBox					= false;
			this.Name							= "FormPatrollerSoftwarePasscodeEntry";
			this.Text							= "Patroller II Passcode Access";
			this.Deactivate						+= new EventHandler(this.FormPatrollerSoftwarePasscodeEntry_Deactivate);
			this.Activated						+= new EventHandler(this.FormPatrollerSoftwarePasscodeEntry_Activated);
			this.ResumeLayout(false);
		}
		#endregion

		#region PasscodeRemoteAccessItems
		/// <summary>
		/// Each value is the ASCII code of its member's letter.
		/// </summary>
		private enum eAlphaPAL
		{
			A				= 0x41,
			P				= 0x50,
			L				= 0x4C
		}
		/// <summary>
		/// The member names are the passcodes a user types, matched through ToString in the Confirm
		/// handler; the numeric values are the keys the two switch helpers dispatch on.
		/// </summary>
		private enum eRemoteDistEnabledPasscode
		{
			PALISSPCP		= 0x00,
			PALISSCCP		= 0x01,
			PALAQELTM		= 0x02,
			PALPPDSC		= 0x03,
			PALPPREHPD		= 0x04,
			PALPPRNHPD		= 0x05,
			PALPPNRPD		= 0x06,
			PALHWMRESET		= 0x07,
			PALADMINRESET	= 0x08,
			PALPRODMOLLY	= 0x09,
			PALPDASETUP		= 0x0A,
			PALISSIUT		= 0x0B,
			PALISRFPWR		= 0x0C,
			PALISRFREG		= 0x0D,
			PALISCPPLS		= 0x0E,
			PALAQNRLTFO		= 0x0F,
			PALAQRLTFO		= 0x10,
			PALPPESC		= 0x11,
			PALSWMNUDMA		= 0x12,
			PALHIDEMNUDMA	= 0x13
		}
		/// <summary>
		/// Selects which config string is written: AdminUpdate and DistUpdate pick one,
		/// AdminAndDistUpdate means both in the reset path.
		/// </summary>
		private enum eUpdateGaltenixAdminConfig
		{
			AdminUpdate		= 0x00,
			DistUpdate		= 0x01,
			AdminAndDistUpdate= 0x02
		}
		/// <summary>
		/// Only the member names matter to the shown code: ToString turns them into the strings
		/// written as config values.
		/// </summary>
		private enum eDefaultAndProdConfig
		{
			E0000003		= 0,
			F2420000		= 1,
			FFA4			= 2,
			FFFFFC3F		= 3,
			FCBC0000		= 4,
			FFB4			= 5
		}


		/// <summary>
		/// Maps a distributor passcode value to CConfigPersisted writes and returns true only for
		/// the values it handles; values reserved for resets and admin items fall to default and
		/// return false.
		/// </summary>
		private bool RemoteDistPasscodeEnabledItems(int iDistItemToEnable)
		{
			bool bItemSucessfullyEnabled		= false;
			switch(iDistItemToEnable)
			{
				case (int)eRemoteDistEnabledPasscode.PALISSPCP:
					CConfigPersisted.InterfaceSetupProductionTab			= true;
					bItemSucessfullyEnabled									= true;
					break;
				case (int)eRemoteDistEnabledPasscode.PALISSCCP:
					CConfigPersisted.InterfaceSetupCustomTab				= true;
					bItemSucessfullyEnabled									= true;
					break;
				case (int)eRemoteDistEnabledPasscode.PALAQELTM:
					CConfigPersisted.AqualogLoggingTimeMinute				= true;
					bItemSucessfullyEnabled									= true;
					break;
				case (int)eRemoteDistEnabledPasscode.PALPPDSC:
					CConfigPersisted.PplusSetupDisableSensorCheck			= true;
					bItemSucessfullyEnabled									= true;
					break;
				// Clears the flag that PALPPDSC sets, so the two passcodes toggle the same
				// setting.
				case (int)eRemoteDistEnabledPasscode.PALPPESC:
					CConfigPersisted.PplusSetupDisableSensorCheck			= false;
					bItemSucessfullyEnabled									= true;
					break;
				// The 8 hr and 9 hr restrictions are written as a pair so at most one is set;
				// PALPPNRPD clears both.
				case (int)eRemoteDistEnabledPasscode.PALPPREHPD:
					CConfigPersisted.PplusSetupRestrictPatrol8hr			= true;
					CConfigPersisted.PplusSetupRestrictPatrol9hr			= false;
					bItemSucessfullyEnabled									= true;
					break;
				case (int)eRemoteDistEnabledPasscode.PALPPRNHPD:
					CConfigPersisted.PplusSetupRestrictPatrol8hr			= false;
					CConfigPersisted.PplusSetupRestrictPatrol9hr			= true;
					bItemSucessfullyEnabled									= true;
					break;
				case (int)eRemoteDistEnabledPasscode.PALPPNRPD:
					CConfigPersisted.PplusSetupRestrictPatrol8hr			= false;
					CConfigPersisted.PplusSetupRestrictPatrol9hr			= false;
					bItemSucessfullyEnabled									= true;
					break;
				case (int)eRemoteDistEnabledPasscode.PALISSIUT:
					CConfigPersisted.IFSetupSetIFRTC						= true;
					bItemSucessfullyEnabled									= true;
					break;
				case (int)eRemoteDistEnabledPasscode.PALISRFPWR:
					CConfigPersisted.IFSetupRadioPower						= true;
					bItemSucessfullyEnabled									= true;
					break;
				case (int)eRemoteDistEnabledPasscode.PALISRFREG:
					CConfigPersisted.IFSetupRadioRegion						= true;
					bItemSucessfullyEnabled									= true;
					break;
				case (int)eRemoteDistEnabledPasscode.PALISCPPLS:
					CConfigPersisted.IFSetupPplusLEDStatus					= true;
					bItemSucessfullyEnabled									= true;
					break;
				// PALAQNRLTFO and PALAQRLTFO form another on/off pair on one setting.
				case (int)eRemoteDistEnabledPasscode.PALAQNRLTFO:
					CConfigPersisted.AqualogRestrictLogsTo10_5_1			= false;
					bItemSucessfullyEnabled									= true;
					break;
				case (int)eRemoteDistEnabledPasscode.PALAQRLTFO:
					CConfigPersisted.AqualogRestrictLogsTo10_5_1			= true;
					bItemSucessfullyEnabled									= true;
					break;
			default:
				break;
			}
			return bItemSucessfullyEnabled;
		}
		/// <summary>
		/// Converts a char array of binary digits to a lowercase hex string and saves it under the
		/// distributor or admin key in both the app settings and the password XML.
		/// </summary>
		private void UpdateAdminorDistConfig(char[] cUpdatedGaltenixAdminCharArray, int iAdminorDist)
		{
			const int				hex								= 16;			
			const int				bin								= 2;

			string					sConfig							= "";
			string					strDist							= "";

			sConfig													= new string(cUpdatedGaltenixAdminCharArray);
			// Example: chars "1010" parse to 10 and give "a"; a 32-digit input with a leading 1
			// parses to a negative int and is written as its two's complement hex. Input longer
			// than 32 digits or containing other characters makes Convert throw.
			strDist													= Convert.ToString(Convert.ToInt32(sConfig, bin), hex);
			CPassword				passwordCfg						= new CPassword();
			// Any iAdminorDist other than DistUpdate or AdminUpdate writes nothing,
			// AdminAndDistUpdate included.
			if(iAdminorDist == (int)eUpdateGaltenixAdminConfig.DistUpdate)
			{
				Patroller2.Utilities.Services.SetAppSetting("DistOptsConfig", strDist);
				passwordCfg.UpdateModifiedPasswordToXml((int)eConfigAdminDistPass.iFlagForDistConfig, strDist);
			}
			else if(iAdminorDist == (int)eUpdateGaltenixAdminConfig.AdminUpdate)
			{
				Patroller2.Utilities.Services.SetAppSetting("AdminOptsConfig", strDist);
				passwordCfg.UpdateModifiedPasswordToXml((int)eConfigAdminDistPass.iFlagForAdminConfig, strDist);
			}
		}
		/// <summary>
		/// Admin counterpart of RemoteDistPasscodeEnabledItems: only PALPDASETUP, PALSWMNUDMA and
		/// PALHIDEMNUDMA return true, the last two setting and clearing the same flag.
		/// </summary>
		private bool RemoteAdminPasscodeEnabledItems(int iAdminItemToEnable)
		{
			bool bItemSucessfullyEnabled		= false;
			switch(iAdminItemToEnable)
			{
				case (int)eRemoteDistEnabledPasscode.PALPDASETUP:
					CConfigPersisted.PDASetup								= true;
					bItemSucessfullyEnabled									= true;
					break;
				case (int)eRemoteDistEnabledPasscode.PALSWMNUDMA:
					CConfigPersisted.MenuDatabaseDMATransfer				= true;
					bItemSucessfullyEnabled									= true;
					break;
				case (int)eRemoteDistEnabledPasscode.PALHIDEMNUDMA:
					CConfigPersisted.MenuDatabaseDMATransfer				= false;
					bItemSucessfullyEnabled									= true;
					break;
			default:
				break;
			}
			return bItemSucessfullyEnabled;
		}
		/// <summary>
		/// Writes the default config names to both stores for the chosen scope; the two checks are
		/// independent ifs so AdminAndDistUpdate runs both blocks. bSucessfulReset is never
		/// changed, so every call returns true.
		/// </summary>
		private bool ResetToFactoryDefaultAdminDistConfig(int iResetID)
		{		
			bool		bSucessfulReset		= true;
			CPassword				passwordCfg					= new CPassword();
			if((iResetID == (int)eUpdateGaltenixAdminConfig.DistUpdate)
			||	(iResetID == (int)eUpdateGaltenixAdminConfig.AdminAndDistUpdate))
			{
				Patroller2.Utilities.Services.SetAppSetting("DistOptsConfig", eDefaultAndProdConfig.F2420000.ToString());
				passwordCfg.UpdateModifiedPasswordToXml((int)eConfigAdminDistPass.iFlagForDistConfig, eDefaultAndProdConfig.F2420000.ToString());
			}
			if((iResetID == (int)eUpdateGaltenixAdminConfig.AdminUpdate)
			||	(iResetID == (int)eUpdateGaltenixAdminConfig.AdminAndDistUpdate))
			{
				// The admin reset also resets the lift-shift app settings and writes the
				// lift-shift default to the XML store; the distributor reset does not touch them.
				Patroller2.Utilities.Services.SetAppSetting("AdminOptsConfig", eDefaultAndProdConfig.E0000003.ToString());

				passwordCfg.UpdateModifiedPasswordToXml((int)eConfigAdminDistPass.iFlagForAdminConfig, eDefaultAndProdConfig.E0000003.ToString());
				
				ResetLiftShiftOptionalsToDefaultValues();
				passwordCfg.UpdateModifiedPasswordToXml((int)eConfigAdminDistPass.iFlagForLiftShiftConfig, eDefaultAndProdConfig.FFA4.ToString());
			}
			return bSucessfulReset;
		}
		/// <summary>
		/// Writes the lift-shift app settings as "1"/"0" strings; only the XML side is written by
		/// the caller.
		/// </summary>
		private void ResetLiftShiftOptionalsToDefaultValues()
		{
			Patroller2.Utilities.Services.SetAppSetting("LSAutoInc", "1");
			Patroller2.Utilities.Services.SetAppSetting("LSAddTimestamp", "1");
			Patroller2.Utilities.Services.SetAppSetting("LSClearLsInfo", "1");
			Patroller2.Utilities.Services.SetAppSetting("LSSetupLoggers", "0");
			Patroller2.Utilities.Services.SetAppSetting("LSSleep", "0");
		}
		#endregion
		/// <summary>
		/// btn_ConfirmPasscode_Click
		/// </summary>
		private void btn_ConfirmPasscode_Click(object sender, EventArgs e)
		{
			// The stored passcode data must be read before _spasscodeArray is indexed below.
			CPassword					passwordHashMethod	= new CPassword();
			passwordHashMethod.ReadPassCodeXML();

			// Element 0 is prepended to the entry before hashing, and the result is compared with
			// stored hashes at elements 2 and 1.
			string						adminHashText		= passwordHashMethod.MD5_Encryption_HashText(passwordHashMethod._spasscodeArray[0] + txtBoxPasscode.Text);

			// Element 2 is checked first, so if both stored hashes matched the distributor dialog
			// would win over the administrator dialog.
			if(adminHashText == passwordHashMethod._spasscodeArray[2])
			{
				// The form closes only after the modal dialog returns, and the dialog is disposed
				// before that.
				FormDistributorOptions				fdo				= new FormDistributorOptions(false);
				fdo.ShowDialog();
				fdo.Dispose();
				this.Close();
			}
			else if(adminHashText == passwordHashMethod._spasscodeArray[1])
			{
				FormAdministratorOptions			fao				= new FormAdministratorOptions();
				fao.ShowDialog();
				fao.Dispose();
				this.Close();
			}
			else//  check for either dist password based on DateTime result, or remote passcode items
			{
				DateTime dtNow					= DateTime.Now;

				const int iHexPdaPasscodeBase	= 395200;

				// Derived from today's local date: 395200 plus the product of day, month and
				// four-digit year, so the expected code changes daily and the typed entry must be
				// made on the same date.
				int iPasscodeHex				= iHexPdaPasscodeBase
								+ dtNow.Day * dtNow.Month * dtNow.Year;

				// X6 gives uppercase hex padded to at least six digits, and the comparison is
				// exact, so lowercase hex letters do not match.
				String sPasscode				= iPasscodeHex.ToString("X6");
				if(sPasscode == txtBoxPasscode.Text)
				{
					// Passing true marks this dialog as opened by the date passcode, unlike the
					// stored-hash route above.
					FormDistributorOptions				fdo				= new FormDistributorOptions(true);
					fdo.ShowDialog();
					fdo.Dispose();
					this.Close();
				}
				else
				{
					// Stays empty when no known name matches, which later selects the
					// invalid-entry message.
					bool						remoteDistPassCodeEnabledItemOk	= false;
					string						sAdminOrDistSuccessfulPasscode	= "";
					bool						bResetCaseSelected				= false;

					// Matching is against the exact enum member name, case included; each matched
					// branch builds the text for the confirmation message before calling the
					// helper.
					if(txtBoxPasscode.Text == eRemoteDistEnabledPasscode.PALISSPCP.ToString())
					{
						sAdminOrDistSuccessfulPasscode							= ": " + CResourceHandler.Instance.NameText("DistInterfaceSetupShowProductionCmdPage");
						if(RemoteDistPasscodeEnabledItems((int)eRemoteDistEnabledPasscode.PALISSPCP) == true)
						{
							remoteDistPassCodeEnabledItemOk						= true;
						}
					}
					else if(txtBoxPasscode.Text == eRemoteDistEnabledPasscode.PALISSCCP.ToString())
					{
						sAdminOrDistSuccessfulPasscode							= ": " + CResourceHandler.Instance.NameText("DistInterfaceSetupShowCustomCmdPage");
						if(RemoteDistPasscodeEnabledItems((int)eRemoteDistEnabledPasscode.PALISSCCP) == true)
						{
							remoteDistPassCodeEnabledItemOk						= true;
						}
					}
					else if(txtBoxPasscode.Text == eRemoteDistEnabledPasscode.PALISSIUT.ToString())
					{
						sAdminOrDistSuccessfulPasscode							= ": " + CResourceHandler.Instance.NameText("Eng_Form_Lbl") + " " + CResourceHandler.Instance.NameText("AdminSetInterfaceUnitTime");
						if(RemoteDistPasscodeEnabledItems((int)eRemoteDistEnabledPasscode.PALISSIUT) == true)
						{
							remoteDistPassCodeEnabledItemOk						= true;
						}
					}
					else if(txtBoxPasscode.Text == eRemoteDistEnabledPasscode.PALISRFPWR.ToString())
					{
						sAdminOrDistSuccessfulPasscode							= ": " + CResourceHandler.Instance.NameText("Eng_Form_Lbl") + " " + CResourceHandler.Instance.NameText("Sys_Att_Radio");
						if(RemoteDistPasscodeEnabledItems((int)eRemoteDistEnabledPasscode.PALISRFPWR)  == true)
						{
							remoteDistPassCodeEnabledItemOk						= true;
						}
					}
					else if(txtBoxPasscode.Text == eRemoteDistEnabledPasscode.PALISRFREG.ToString())
					{
						sAdminOrDistSuccessfulPasscode							= ": " + CResourceHandler.Instance.NameText("Eng_Form_Lbl") + " " + CResourceHandler.Instance.NameText("AdminRadioRegion");
						if(RemoteDistPasscodeEnabledItems((int)eRemoteDistEnabledPasscode.PALISRFREG) == true)
						{
							remoteDistPassCodeEnabledItemOk						= true;
						}
					}
					else if(txtBoxPasscode.Text == eRemoteDistEnabledPasscode.PALISCPPLS.ToString())
					{
						sAdminOrDistSuccessfulPasscode							= ": " + CResourceHandler.Instance.NameText("Eng_Form_Lbl") + " " + CResourceHandler.Instance.NameText("AdminPplusLEDStatus");
						if(RemoteDistPasscodeEnabledItems((int)eRemoteDistEnabledPasscode.PALISCPPLS) == true)
						{
							remoteDistPassCodeEnabledItemOk						= true;
						}
					}
					else if(txtBoxPasscode.Text == eRemoteDistEnabledPasscode.PALAQELTM.ToString())
					{
						sAdminOrDistSuccessfulPasscode							= ": " + CResourceHandler.Instance.NameText("Aq_Form_Hdr") + " " + CResourceHandler.Instance.NameText("DistEnableLoggingTimeMinute");
						if(RemoteDistPasscodeEnabledItems((int)eRemoteDistEnabledPasscode.PALAQELTM) == true)
						{
							remoteDistPassCodeEnabledItemOk						= true;
						}
					}
					else if(txtBoxPasscode.Text == eRemoteDistEnabledPasscode.PALAQRLTFO.ToString())
					{
						sAdminOrDistSuccessfulPasscode							= ": " + CResourceHandler.Instance.NameText("Aq_Form_Hdr") + " " + CResourceHandler.Instance.NameText("AdminAqualogRestrictLogs");
						if(RemoteDistPasscodeEnabledItems((int)eRemoteDistEnabledPasscode.PALAQRLTFO) == true)
						{
							remoteDistPassCodeEnabledItemOk						= true;
						}
					}
					else if(txtBoxPasscode.Text == eRemoteDistEnabledPasscode.PALAQNRLTFO.ToString())
					{
						sAdminOrDistSuccessfulPasscode							= ": " + CResourceHandler.Instance.NameText("Aq_Form_Hdr") + " " + CResourceHandler.Instance.NameText("Gen_Stop") + " " + CResourceHandler.Instance.NameText("AdminAqualogRestrictLogs");
						if(RemoteDistPasscodeEnabledItems((int)eRemoteDistEnabledPasscode.PALAQNRLTFO) == true)
						{
							remoteDistPassCodeEnabledItemOk						= true;
						}
					}
					else if(txtBoxPasscode.Text == eRemoteDistEnabledPasscode.PALPPDSC.ToString())
					{
						sAdminOrDistSuccessfulPasscode							= ": " + CResourceHandler.Instance.NameText("Icon_P4Setup_Text") + " " + CResourceHandler.Instance.NameText("DistPplusSetupDisableSensorCheck");
						if(RemoteDistPasscodeEnabledItems((int)eRemoteDistEnabledPasscode.PALPPDSC) == true)
						{
							remoteDistPassCodeEnabledItemOk						= true;
						}
					}
					else if(txtBoxPasscode.Text == eRemoteDistEnabledPasscode.PALPPESC.ToString())
					{
						sAdminOrDistSuccessfulPasscode							= ": " + CResourceHandler.Instance.NameText("Icon_P4Setup_Text") + " " + CResourceHandler.Instance.NameText("P4_SensorCheck_Str");
						if(RemoteDistPasscodeEnabledItems((int)eRemoteDistEnabledPasscode.PALPPESC) == true)
						{
							remoteDistPassCodeEnabledItemOk						= true;
						}
					}
					else if(txtBoxPasscode.Text == eRemoteDistEnabledPasscode.PALPPREHPD.ToString())
					{
						sAdminOrDistSuccessfulPasscode							= ": " + CResourceHandler.Instance.NameText("DistPplusSetupRestrictPatrol");
						if(RemoteDistPasscodeEnabledItems((int)eRemoteDistEnabledPasscode.PALPPREHPD) == true)
						{
							remoteDistPassCodeEnabledItemOk						= true;
						}
					}
					else if(txtBoxPasscode.Text == eRemoteDistEnabledPasscode.PALPPRNHPD.ToString())
					{
						sAdminOrDistSuccessfulPasscode							= ": " + CResourceHandler.Instance.NameText("DistPplusSetupRestrictPatrol9hr");
						if(RemoteDistPasscodeEnabledItems((int)eRemoteDistEnabledPasscode.PALPPRNHPD) == true)
						{
							remoteDistPassCodeEnabledItemOk						= true;
						}
					}
					else if(txtBoxPasscode.Text == eRemoteDistEnabledPasscode.PALPPNRPD.ToString())
					{
						sAdminOrDistSuccessfulPasscode							= ": " + CResourceHandler.Instance.NameText("DistPplusNoRestrictionOnPatrolWindow");
						if(RemoteDistPasscodeEnabledItems((int)eRemoteDistEnabledPasscode.PALPPNRPD) == true)
						{
							remoteDistPassCodeEnabledItemOk						= true;
						}
					}
					else if(txtBoxPasscode.Text == eRemoteDistEnabledPasscode.PALHWMRESET.ToString())
					{
						// Reset branches set bResetCaseSelected so the message shows the reset
						// text alone, without the remote-access prefix.
						if(ResetToFactoryDefaultAdminDistConfig((int)eUpdateGaltenixAdminConfig.AdminAndDistUpdate) == true)
						{
							bResetCaseSelected									= true;
							remoteDistPassCodeEnabledItemOk						= true;
							sAdminOrDistSuccessfulPasscode						= CResourceHandler.Instance.NameText("Passcode_FactoryReset_SuccessfulStr");
						}
					}
					else if(txtBoxPasscode.Text == eRemoteDistEnabledPasscode.PALADMINRESET.ToString())
					{
						if(ResetToFactoryDefaultAdminDistConfig((int)eUpdateGaltenixAdminConfig.AdminUpdate) == true)
						{
							bResetCaseSelected									= true;
							remoteDistPassCodeEnabledItemOk						= true;
							sAdminOrDistSuccessfulPasscode						= CResourceHandler.Instance.NameText("Passcode_AdminFactoryReset_SuccessfulStr");
						}
					}
					else if(txtBoxPasscode.Text == eRemoteDistEnabledPasscode.PALPRODMOLLY.ToString())
					{
						// Production settings are written directly here: admin and distributor
						// config names to both stores, LSSetupLoggers switched on in app settings,
						// and a separate lift-shift name to the XML store.
						Patroller2.Utilities.Services.SetAppSetting("AdminOptsConfig", eDefaultAndProdConfig.FFFFFC3F.ToString());

						passwordHashMethod.UpdateModifiedPasswordToXml((int)eConfigAdminDistPass.iFlagForAdminConfig, eDefaultAndProdConfig.FFFFFC3F.ToString());

						Patroller2.Utilities.Services.SetAppSetting("DistOptsConfig", eDefaultAndProdConfig.FCBC0000.ToString());

						passwordHashMethod.UpdateModifiedPasswordToXml((int)eConfigAdminDistPass.iFlagForDistConfig, eDefaultAndProdConfig.FCBC0000.ToString());
						
						Patroller2.Utilities.Services.SetAppSetting("LSSetupLoggers", "1");

						passwordHashMethod.UpdateModifiedPasswordToXml((int)eConfigAdminDistPass.iFlagForLiftShiftConfig, eDefaultAndProdConfig.FFB4.ToString());

						bResetCaseSelected										= true;
						remoteDistPassCodeEnabledItemOk							= true;
						sAdminOrDistSuccessfulPasscode							= CResourceHandler.Instance.NameText("Passcode_ProductionSetting_SuccessfulStr");
					}
					else if(txtBoxPasscode.Text == eRemoteDistEnabledPasscode.PALPDASETUP.ToString())
					{
						// Admin items go through RemoteAdminPasscodeEnabledItems; their values are
						// not handled by the distributor helper.
						sAdminOrDistSuccessfulPasscode							= ": " + CResourceHandler.Instance.NameText("Icon_PDASetup_Data");
						if(RemoteAdminPasscodeEnabledItems((int)eRemoteDistEnabledPasscode.PALPDASETUP) == true)
						{
							remoteDistPassCodeEnabledItemOk						= true;
						}
					}
					else if(txtBoxPasscode.Text == eRemoteDistEnabledPasscode.PALSWMNUDMA.ToString())
					{
						sAdminOrDistSuccessfulPasscode							= ": " + CResourceHandler.Instance.NameText("AdminMenuDMAImportOrExport");
						if(RemoteAdminPasscodeEnabledItems((int)eRemoteDistEnabledPasscode.PALSWMNUDMA) == true)
						{
							remoteDistPassCodeEnabledItemOk						= true;
						}
					}
					else if(txtBoxPasscode.Text == eRemoteDistEnabledPasscode.PALHIDEMNUDMA.ToString())
					{
						sAdminOrDistSuccessfulPasscode							= ": " + CResourceHandler.Instance.NameText("Hide_Str") + " " + CResourceHandler.Instance.NameText("AdminMenuDMAImportOrExport");;
						if(RemoteAdminPasscodeEnabledItems((int)eRemoteDistEnabledPasscode.PALHIDEMNUDMA) == true)
						{
							remoteDistPassCodeEnabledItemOk						= true;
						}
					}
					// Three outcomes: a recognized entry that succeeded, a recognized entry whose
					// helper returned false, and no match at all (an empty entry included), which
					// shows the invalid-entry warning.
					if(remoteDistPassCodeEnabledItemOk  && sAdminOrDistSuccessfulPasscode.Length != 0)
					{
						if(bResetCaseSelected == false)
						{
							MessageBox.Show(
							CResourceHandler.Instance.NameText("DistRemoteAccessEnabled_Str") + sAdminOrDistSuccessfulPasscode,
							CResourceHandler.Instance.NameText("PasscodeEntryMsgBoxHeader"),
							MessageBoxButtons.OK, MessageBoxIcon.Asterisk,
							MessageBoxDefaultButton.Button1);
						}
						else
						{
							MessageBox.Show(sAdminOrDistSuccessfulPasscode,
							CResourceHandler.Instance.NameText("PasscodeEntryMsgBoxHeader"),
							MessageBoxButtons.OK, MessageBoxIcon.Asterisk,
							MessageBoxDefaultButton.Button1);
						}
					}
					else if(remoteDistPassCodeEnabledItemOk == false  && sAdminOrDistSuccessfulPasscode.Length != 0)
					{
						// Shown only when a name matched but its helper did not report success.
						MessageBox.Show(CResourceHandler.Instance.NameText("DistRemoteAccessFailedToEnable_Str") + sAdminOrDistSuccessfulPasscode,
							CResourceHandler.Instance.NameText("PasscodeEntryMsgBoxHeader"),
							MessageBoxButtons.OK, MessageBoxIcon.Error,
							MessageBoxDefaultButton.Button1);			
					}
					else
					{
						MessageBox.Show(CResourceHandler.Instance.NameText("InvalidPasscodeOrNullEntryStr"),
							CResourceHandler.Instance.NameText("PasscodeEntryMsgBoxHeader"),
							MessageBoxButtons.OK, MessageBoxIcon.Warning,
							MessageBoxDefaultButton.Button1);			
					}
					// The form stays open after these messages, so the box is cleared and
					// refocused for another try.
					txtBoxPasscode.Text					= "";
					txtBoxPasscode.Focus();
				}
			}
		}
		#region FormPatrollerSoftwarePasscodeEntry_Activated
		/// <summary>
		/// Runs on every activation, including returning from a message box, so focus and the
		/// on-screen keyboard come back each time.
		/// </summary>
		private void FormPatrollerSoftwarePasscodeEntry_Activated(object sender, EventArgs e)
		{
			txtBoxPasscode.Focus();
			inputPanelPasscode.Enabled		= true;
		}
		#endregion
		#region FormPatrollerSoftwarePasscodeEntry_Deactivate
		/// <summary>
		/// Disables the input panel when another window takes over, such as the options dialogs or
		/// message boxes.
		/// </summary>
		private void FormPatrollerSoftwarePasscodeEntry_Deactivate(object sender, EventArgs e)
		{
			inputPanelPasscode.Enabled		= false;
		}
		#endregion

	}
}
