/*
 * Drives the options screens through the main form's Options button and the passcode entry form,
 * then checks the passcode XML file and the persisted settings they leave behind. The helpers
 * reach private controls and handlers by reflection and run each change on the owning form's
 * thread with Invoke or BeginInvoke. BeginInvoke is used where a handler may show a modal message
 * box; Answer then finds that box among Application.OpenForms, reads its text and dismisses it.
 * The UI tests start from Device.Clean, run their steps inside Device.RunMain, store results in
 * captured locals and assert once RunMain returns. The last two tests call CPassword directly
 * without any form.
 */
using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace Patroller2.Tests
{
    public class OptionsTests
    {
        /// <summary>
        /// Typed both as the passcode and as the original password on the distributor form; the
        /// distributor test expects it to open FormDistributorOptions.
        /// </summary>
        private const string DistributorPasscode = "DISTRIBUTOR_PASSCODE_PLACEHOLDER";

        private static T Get<T>(Form form, string field)
        {
            // Looks the field up by exact name among private instance fields. A wrong name makes
            // GetField return null, so GetValue throws NullReferenceException, and a wrong T
            // throws InvalidCastException.
            return (T)form.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        private static void SetTexts(Form form, params string[] fieldsAndTexts)
        {
            // Takes field name and text pairs, so the array must have even length, or the last
            // fieldsAndTexts[i + 1] throws IndexOutOfRangeException. All pairs are set in one
            // synchronous call on the form's thread, in the order given.
            form.Invoke(new MethodInvoker(delegate
            {
                for (int i = 0; i < fieldsAndTexts.Length; i += 2)
                    Get<Control>(form, fieldsAndTexts[i]).Text = fieldsAndTexts[i + 1];
            }));
        }

        private static void Tick(Form form, string checkBox, bool on)
        {
            // Sets CheckState synchronously on the form's thread, so any change handlers on the
            // box have run before Tick returns.
            form.Invoke(new MethodInvoker(delegate { Get<CheckBox>(form, checkBox).CheckState = on ? CheckState.Checked : CheckState.Unchecked; }));
        }

        /// <summary>Calls a form's event handler on its UI thread without waiting (it may show a dialog).</summary>
        private static void Handle(Form form, string handler)
        {
            // Handlers are private instance methods taking a sender and EventArgs; the form itself
            // is passed as the sender.
            MethodInfo method = form.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic);
            // BeginInvoke returns at once, so the caller can go on to Answer a box the handler
            // opens; Invoke would block until that modal box closed.
            form.BeginInvoke(new MethodInvoker(delegate { method.Invoke(form, new object[] { form, EventArgs.Empty }); }));
        }

        /// <summary>Main menu -> Options, types the passcode and confirms it; returns the passcode form.</summary>
        private static FormPatrollerSoftwarePasscodeEntry EnterPasscode(frmMain main, string passcode)
        {
            // An entry form still open from an earlier step, such as after a refused passcode, is
            // reused instead of pressing Options again, so a retry types into the same form.
            FormPatrollerSoftwarePasscodeEntry entry = Device.Find<FormPatrollerSoftwarePasscodeEntry>();
            if (entry == null)
            {
                // The button is searched for by name through main's whole control tree, and its
                // click is queued so this thread can wait for the entry form to appear.
                main.BeginInvoke(new MethodInvoker(((Button)main.Controls.Find("btnOptions", true)[0]).PerformClick));
                entry = Device.WaitFor<FormPatrollerSoftwarePasscodeEntry>(true);
            }
            SetTexts(entry, "txtBoxPasscode", passcode);
            // The confirm handler is only started, so the caller decides what follows: OpenOptions
            // waits for an options form, and a refused or special passcode leaves a message box
            // for Answer.
            Handle(entry, "btn_ConfirmPasscode_Click");
            return entry;
        }

        private static T OpenOptions<T>(frmMain main, string passcode) where T : Form
        {
            // T names the options form the passcode is expected to open; the wait is for that
            // form, not for the entry form to close.
            EnterPasscode(main, passcode);
            return Device.WaitFor<T>(true);
        }

        private static void Close(Form form)
        {
            // The options form is closed synchronously, then the helper waits for the passcode
            // form to be gone, so the next EnterPasscode starts again from the main menu.
            form.Invoke(new MethodInvoker(form.Close));
            Device.WaitFor<FormPatrollerSoftwarePasscodeEntry>(false);
        }

        /// <summary>Waits for a message box, answers it and returns its text.</summary>
        private static string Answer(DialogResult answer)
        {
            Form box = null;
            // Polls every 100 ms for up to 10 s. If no box appears, box stays null and the field
            // read below throws NullReferenceException.
            for (DateTime end = DateTime.Now.AddSeconds(10); box == null && DateTime.Now < end; Thread.Sleep(100))
                try
                {
                    // Enumerating OpenForms while a form opens or closes can throw
                    // InvalidOperationException; the catch just lets the next poll try again.
                    foreach (Form form in Application.OpenForms)
                        if (form.GetType().Name == "MessageBoxForm" && form.Visible)
                            box = form;
                }
                catch (InvalidOperationException) { }
            // The text is read from the box's private msgbox_text field before the box is
            // answered.
            string text = (string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
            // Setting DialogResult on the modal box closes it; the loop below waits until it is
            // hidden so the next Answer cannot pick up the same box.
            box.Invoke(new MethodInvoker(delegate { box.DialogResult = answer; }));
            while (box.Visible)
                Thread.Sleep(100);
            return text;
        }

        private static string Text(string key)
        {
            // Assertions compare against the same resource text the program looks up, not against
            // literal strings.
            return CResourceHandler.Instance.NameText(key);
        }

        private static string Passcode(string node)
        {
            // The file is loaded again on every call, so values written by the program since the
            // last read are seen. A missing node makes SelectSingleNode return null and InnerText
            // throw.
            XmlDocument doc = new XmlDocument();
            doc.Load(Device.PasscodeFile);
            return doc.SelectSingleNode("//" + node).InnerText;
        }

        private static string Hash(string password)
        {
            // Rebuilds the stored form of a user password: the file's Guid text followed by the
            // password, hashed with MD5_Encryption_HashText. Comparing this with the Administrator
            // and Distributor nodes shows that stored passwords are salted with the Guid.
            return new CPassword().MD5_Encryption_HashText(Passcode("Guid") + password);
        }

        [Fact]
        public void AdminPasscode_OpensAdminOptions_FeatureAndSubTabOptionPersistAndReadBack()
        {
            Device.Clean();
            bool historyTabShown = false, deleteHistoryShown = false;
            Assert.True(Device.RunMain<frmMain>(main =>
            {
                FormAdministratorOptions admin = OpenOptions<FormAdministratorOptions>(main, "admin");
                Tick(admin, "ckboxHistory", true);
                Tick(admin, "ckboxAllowDeleteHistory", true);
                Close(admin);

                admin = OpenOptions<FormAdministratorOptions>(main, "admin");
                admin.Invoke(new MethodInvoker(delegate
                {
                    // Read on the form's thread; the History tab page is expected in the tab
                    // control only when History was saved on.
                    historyTabShown = Get<TabControl>(admin, "tabControlAdministrator").TabPages.Contains(Get<TabPage>(admin, "tabPageHistory"));
                    deleteHistoryShown = Get<CheckBox>(admin, "ckboxAllowDeleteHistory").Checked;
                }));
                Tick(admin, "ckboxHistory", false);
                Close(admin);
            }));
            Assert.True(historyTabShown);
            Assert.True(deleteHistoryShown);
            Assert.False(CConfigPersisted.History);
            Assert.True(CConfigPersisted.HistoryDeleteLevelSpreadHistory);
        }

        [Fact]
        public void AdminChangesAdminPasscode_OldRefused_NewAccepted()
        {
            Device.Clean();
            string saved = null, oldRefused = null;
            FormAdministratorOptions reopened = null, spaced = null;
            Assert.True(Device.RunMain<frmMain>(main =>
            {
                FormAdministratorOptions admin = OpenOptions<FormAdministratorOptions>(main, "admin");
                SetTexts(admin, "txboxOriginalPwd", "admin", "txboxNewAdminPassword", "ward3n", "txboxNewAdminPasswordReEnter", "ward3n");
                Handle(admin, "btnApplyNewAdminPwd_Click");
                // The confirmation box is expected to start with the User_Administrator text.
                saved = Answer(DialogResult.OK);
                Close(admin);

                EnterPasscode(main, "admin");
                // The refused passcode leaves the entry form open behind the box, and the
                // following OpenOptions types ward3n into that same form.
                oldRefused = Answer(DialogResult.OK);
                reopened = OpenOptions<FormAdministratorOptions>(main, "ward3n");
                // a password with a space is kept as typed
                SetTexts(reopened, "txboxOriginalPwd", "ward3n", "txboxNewAdminPassword", "ward 3n", "txboxNewAdminPasswordReEnter", "ward 3n");
                Handle(reopened, "btnApplyNewAdminPwd_Click");
                Answer(DialogResult.OK);
                Close(reopened);
                spaced = OpenOptions<FormAdministratorOptions>(main, "ward 3n");
                if (spaced != null)
                    Close(spaced);
            }));
            Assert.StartsWith(Text("User_Administrator"), saved);
            Assert.Equal(Text("InvalidPasscodeOrNullEntryStr"), oldRefused);
            Assert.NotNull(reopened);
            Assert.NotNull(spaced);
        }

        [Fact]
        public void DistributorPasscode_OpensDistributorOptions_TicksPersist_PasswordNeedsOriginalAndTwoSameEntries()
        {
            Device.Clean();
            string wrongOriginal = null, notSame = null, saved = null;
            Assert.True(Device.RunMain<frmMain>(main =>
            {
                FormDistributorOptions dist = OpenOptions<FormDistributorOptions>(main, DistributorPasscode);
                Tick(dist, "ckboxPplusSetupDisableSensorCheck", true);

                SetTexts(dist, "txboxOriginalPwd", "wrong", "txboxNewDistPassword", "dealer1", "txboxNewDistPasswordReEnter", "dealer1");
                Handle(dist, "btnApplyNewDistPwd_Click");
                wrongOriginal = Answer(DialogResult.No);
                // Only the fields named change; txboxNewDistPassword still holds dealer1 from the
                // first attempt.
                SetTexts(dist, "txboxOriginalPwd", DistributorPasscode, "txboxNewDistPasswordReEnter", "dealer2");
                Handle(dist, "btnApplyNewDistPwd_Click");
                notSame = Answer(DialogResult.OK);
                SetTexts(dist, "txboxNewDistPassword", "dealer1", "txboxNewDistPasswordReEnter", "dealer1");
                Handle(dist, "btnApplyNewDistPwd_Click");
                saved = Answer(DialogResult.OK);
                Close(dist);
            }));
            Assert.True(CConfigPersisted.PplusSetupDisableSensorCheck);
            Assert.StartsWith(Text("DistCurrentPwdEntryError_Str"), wrongOriginal);
            Assert.Equal(Text("GaltenixAdminNewPasswordsNotSame_str"), notSame);
            Assert.StartsWith(Text("User_Distributor"), saved);
            Assert.Equal(Hash("dealer1"), Passcode("Distributor"));
        }

        [Fact]
        public void DailyCode_OpensDistributorOptionsAsSuperUser_NoOriginalPasswordNeeded()
        {
            Device.Clean();
            DateTime today = DateTime.Now;
            string saved = null;
            Assert.True(Device.RunMain<frmMain>(main =>
            {
                // The day, month and year are multiplied, 395200 is added, and the result is
                // written as upper-case hexadecimal padded to at least six digits.
                FormDistributorOptions dist = OpenOptions<FormDistributorOptions>(main, (395200 + today.Day * today.Month * today.Year).ToString("X6"));
                SetTexts(dist, "txboxNewDistPassword", "dealer9", "txboxNewDistPasswordReEnter", "dealer9");
                Handle(dist, "btnApplyNewDistPwd_Click");
                saved = Answer(DialogResult.OK);
                Close(dist);
            }));
            Assert.StartsWith(Text("User_Distributor"), saved);
            Assert.Equal(Hash("dealer9"), Passcode("Distributor"));
        }

        [Fact]
        public void RemoteWord_SetsItsSettingAndSaysSo_WrongPasscodeOpensNothing()
        {
            Device.Clean();
            string enabled = null, invalid = null;
            bool optionsOpened = true;
            Assert.True(Device.RunMain<frmMain>(main =>
            {
                EnterPasscode(main, "PALPPDSC");
                enabled = Answer(DialogResult.OK);
                FormPatrollerSoftwarePasscodeEntry entry = EnterPasscode(main, "nimda");
                invalid = Answer(DialogResult.OK);
                // Checked while the entry form is still open, before Close removes it.
                optionsOpened = Device.Find<FormAdministratorOptions>() != null || Device.Find<FormDistributorOptions>() != null;
                Close(entry);
            }));
            Assert.Equal(Text("DistRemoteAccessEnabled_Str") + ": " + Text("Icon_P4Setup_Text") + " " + Text("DistPplusSetupDisableSensorCheck"), enabled);
            Assert.True(CConfigPersisted.PplusSetupDisableSensorCheck);
            Assert.Equal(Text("InvalidPasscodeOrNullEntryStr"), invalid);
            Assert.False(optionsOpened);
        }

        [Fact]
        public void ProductionWord_ThenAdminReset_WriteConfigXmlAndLiftShiftSettingsCConfigPersistedReads()
        {
            Device.Clean();
            bool setupLoggersAfterProduction = false;
            Assert.True(Device.RunMain<frmMain>(main =>
            {
                EnterPasscode(main, "PALPRODMOLLY");
                Answer(DialogResult.OK);
                setupLoggersAfterProduction = CConfigPersisted.LSSetupLoggers;
                FormPatrollerSoftwarePasscodeEntry entry = EnterPasscode(main, "PALADMINRESET");
                Answer(DialogResult.OK);
                Close(entry);
            }));
            Assert.True(setupLoggersAfterProduction);
            Assert.False(CConfigPersisted.LSSetupLoggers);
            Assert.True(CConfigPersisted.LSAutoInc);
            Assert.Equal("E0000003", Passcode("AdminCfg"));
            Assert.Equal("FCBC0000", Passcode("DistCfg"));
            Assert.Equal("FFA4", Passcode("GenCfg"));
        }

        [Fact]
        public void UpdateModifiedPasswordToXml_HashesUsersWithTheSalt_StoresConfigsAsTyped_IgnoresOtherIds()
        {
            Device.Clean();
            CPassword password = new CPassword();
            password.CreatePasscodeXML();
            string guid = Passcode("Guid");

            // The unsalted hash of admin is pinned to a fixed value.
            Assert.Equal("ISMvKXpXpadDiUoOSoAfww==", password.MD5_Encryption_HashText("admin"));
            Assert.True(password.UpdateModifiedPasswordToXml((int)CPassword.ePasscode.Administrator, "ward3n"));
            Assert.True(password.UpdateModifiedPasswordToXml((int)CPassword.ePasscode.Distributor, "dealer1"));
            Assert.True(password.UpdateModifiedPasswordToXml((int)eConfigAdminDistPass.iFlagForDistConfig, "FCBC0000"));
            Assert.True(password.UpdateModifiedPasswordToXml((int)eConfigAdminDistPass.iFlagForLiftShiftConfig, "FFB4"));
            Assert.False(password.UpdateModifiedPasswordToXml((int)CPassword.ePasscode.Guid, "other"));
            Assert.False(password.UpdateModifiedPasswordToXml(6, "other"));

            // None of the calls changes the Guid that the salt comes from.
            Assert.Equal(guid, Passcode("Guid"));
            Assert.Equal(Hash("ward3n"), Passcode("Administrator"));
            Assert.Equal(Hash("dealer1"), Passcode("Distributor"));
            // No call here writes AdminCfg, so it keeps the value CreatePasscodeXML gave it; the
            // lift and shift flag is the one that writes GenCfg.
            Assert.Equal("E0000003", Passcode("AdminCfg"));
            Assert.Equal("FCBC0000", Passcode("DistCfg"));
            Assert.Equal("FFB4", Passcode("GenCfg"));
        }

        [Fact]
        public void UpdateOrResetPassword_ResetsUsersOnly()
        {
            Device.Clean();
            CPassword password = new CPassword();
            password.CreatePasscodeXML();
            password.UpdateModifiedPasswordToXml((int)CPassword.ePasscode.Administrator, "ward3n");

            Assert.True(password.UpdateOrResetPassword((int)CPassword.ePasscode.Administrator, "admin"));
            Assert.True(password.UpdateOrResetPassword((int)CPassword.ePasscode.Distributor, "dealer1"));
            Assert.False(password.UpdateOrResetPassword((int)CPassword.ePasscode.Guid, "other"));
            Assert.False(password.UpdateOrResetPassword((int)CPassword.ePasscode.AdminCfg, "other"));

            Assert.Equal(Hash("admin"), Passcode("Administrator"));
            Assert.Equal(Hash("dealer1"), Passcode("Distributor"));
            Assert.Equal("E0000003", Passcode("AdminCfg"));
        }
    }
}
