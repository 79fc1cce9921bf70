/*
 * Runs the Interface Setup and Permalog Cowl forms end to end. Each test starts the program, turns
 * on feature flags and clicks the form's main-menu button while a P4Interface plays the device. It
 * then works the form's private controls through reflection. Answer builds each reply from the
 * first payload byte, Sent and Sends read back what the program wrote, and SysCommand and General
 * each do one pick-and-send step. Control access goes onto the form's UI thread through On or
 * Until, while waiting stays on the test thread. With catches a failing test body so message
 * boxes, the form and the message interface still close before the failure is rethrown.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Patroller2.Tests
{
    /// <summary>
    /// Interface Setup (frmEngineering) and Permalog Cowl (frmCowl), opened from the main menu,
    /// with the test playing the P4 interface (and the Cowl behind it).
    /// </summary>
    public class EngineeringTests
    {
        /// <summary>
        /// Private instance fields only; Get adds Static so that static fields of a form are found
        /// too.
        /// </summary>
        const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;
        /// <summary>
        /// A count of seconds since 1970-01-01. The tests compare the form's time and date against
        /// new DateTime(1970, 1, 1).AddSeconds(Seconds).
        /// </summary>
        const uint Seconds = 1700000000; // 2023-11-14 22:13:20

        private P4Interface _face;
        /// <summary>
        /// Counts noise requests (first byte 11). xUnit builds a new instance of the class for each
        /// test, so the count starts at 0 in every test.
        /// </summary>
        private int _noise;

        /// <summary>
        /// Packs the seconds into four bytes, most significant first. Seconds comes out as 65 53 F1
        /// 00, the bytes the Cowl date change is expected to send.
        /// </summary>
        private static byte[] Time(uint seconds)
        {
            return new byte[] { (byte)(seconds >> 24), (byte)(seconds >> 16), (byte)(seconds >> 8), (byte)seconds };
        }

        /// <summary>The interface's (and the Cowl's) reply to a request.</summary>
        private byte[] Answer(byte[] frame)
        {
            // Takes frame[1] - 2 bytes starting at offset 3 as the payload. p[0] is the command
            // that picks the reply, and p[1] is its parameter where there is one.
            byte[] p = frame.Skip(3).Take(frame[1] - 2).ToArray();
            byte[] reply;
            switch (p[0])
            {
                // The version reply echoes 75 (0x4B) and 0x22, then carries the ASCII text that
                // the form is expected to show exactly, "P4 V2.05".
                case 75: reply = new byte[] { 75, 0x22 }.Concat(Encoding.ASCII.GetBytes("P4 V2.05")).Concat(new byte[] { 0, 0 }).ToArray(); break;
                // Both the Interface Setup time request (0x33) and the Cowl's command 2 get
                // Seconds back as four big-endian bytes.
                case 51: case 2: reply = new[] { p[0] }.Concat(Time(Seconds)).ToArray(); break;
                // Parameter 1 gets 0x8000, which the form shows as "32.38 ºC". Any other parameter
                // gets 0x1E78 = 7800, shown as "7.80 V".
                case 58: reply = p[1] == 1 ? new byte[] { 58, 1, 0x80, 0x00 } : new byte[] { 58, p[1], 0x1E, 0x78 }; break;
                // 0x0BB8 = 3000, which the backup battery reading is expected to show as "3.00 V".
                case 57: reply = new byte[] { 57, 2, 0x0B, 0xB8 }; break;
                // Radio attenuation (0x64), LED status (0xA4) and the production command (0x46)
                // echo their two bytes and add 3. For "46 14" the raw reply therefore holds 0x46
                // 0x14 0x03.
                case 100: case 164: case 70: reply = new byte[] { p[0], p[1], 3 }; break;
                // The link command 110 (0x6E) is answered 1 only when its parameter is the ASCII
                // digit '1' (0x31), as WithCowl sends it.
                case 110: reply = new byte[] { 110, (byte)(p[1] == '1' ? 1 : 0) }; break;
                // The setup reply expected in the display text holds 2 and 7 (Firmware Version
                // 2.7) and 0x01E240 = 123456 (the serial number).
                case 0: reply = new byte[] { 0, 0, 2, 7, 0x01, 0xE2, 0x40, 15, 3, 24, 13, 45, 30 }; break;
                // Each noise poll gets 20, 40, 60, and so on. The Cowl test expects the first
                // three to be listed as 10, 20, 30.
                case 11: reply = new byte[] { 11, (byte)(20 * ++_noise) }; break;
                // The histogram reply has 100 bins of two bytes each, high byte 0 and low byte i.
                // The histogram list is therefore expected to read 0 to 99.
                case 8: reply = new byte[] { 8 }.Concat(Enumerable.Range(0, 100).SelectMany(i => new byte[] { 0, (byte)i })).ToArray(); break;
                // 0x2A sets bits 1, 3 and 5, which the log-days boxes show as Monday, Wednesday
                // and Friday with bit 0 as Sunday. Checking Sunday then sends 0x2B.
                case 18: reply = new byte[] { 18, 0x2A }; break;
                // The transmit-rate and threshold reply. Its bytes come back as "05 0A 03 06 02 00
                // 00" when the pipe is set after a read, and the form shows them as rates 10 and
                // 30.
                case 4: reply = new byte[] { 4, 10, 3, 6, 2 }; break;
                // Twelve level/spread pairs, level 20 + i and spread 5 + i. The history list shows
                // them as 31 down to 20 and 16 down to 5.
                case 7: reply = new byte[] { 7 }.Concat(Enumerable.Range(0, 12).SelectMany(i => new[] { (byte)(20 + i), (byte)(5 + i) })).ToArray(); break;
                // Any other command, such as 0x0D or 0x7D, is echoed with a 0.
                default: reply = new byte[] { p[0], 0 }; break;
            }
            // A 0 byte goes in front of every reply before it is framed.
            return CommsTests.Frame(new byte[] { 0 }.Concat(reply).ToArray());
        }

        /// <summary>The payloads sent after connecting (the interface clock set on connecting aside), in hex.</summary>
        private string[] Sent()
        {
            // Skips the first request and prints each payload, from offset 3 up to the last byte,
            // as spaced hex such as "4B 22". The copy is taken while holding the list's lock.
            lock (_face.Requests)
                return _face.Requests.Skip(1).Select(r => BitConverter.ToString(r, 3, r.Length - 4).Replace("-", " ")).ToArray();
        }

        /// <summary>Waits until the last payload sent is the one given.</summary>
        private void Sends(string payload)
        {
            // The assert after the wait reports the actual last payload if the wait ended without
            // a match.
            CommsTests.Until(() => Sent().LastOrDefault() == payload);
            Assert.Equal(payload, Sent().LastOrDefault());
        }

        /// <summary>Opens a form from its main menu icon, with the given features on and the test playing the interface.</summary>
        private void With<T>(string icon, Action<T> test, params string[] features) where T : Form
        {
            // Resets the program's persisted state, so only the flags listed for this test are on.
            Device.Clean();
            // Each name is a static bool property of CConfigPersisted, set through reflection.
            foreach (string feature in features)
                typeof(CConfigPersisted).GetProperty(feature).SetValue(null, true);
            Exception failure = null;
            // Answer is installed and the device address registered before the program starts, so
            // the first connection is already answered.
            using (_face = new P4Interface())
            {
                _face.Answer = Answer;
                CommsTests.SetDefaultDevice("P4", _face.Address);
                Assert.True(Device.RunMain<frmMain>(main =>
                {
                    CommsTests.NewInterface(main);
                    // BeginInvoke keeps the test thread free while the click opens the form and
                    // runs its loop on the UI thread.
                    main.BeginInvoke(new MethodInvoker(((Button)typeof(frmMain).GetField(icon, Private).GetValue(main)).PerformClick));
                    T form = Device.WaitFor<T>(true);
                    try
                    {
                        // Waits for the clock set sent on connecting, the request that Sent skips,
                        // before the test body runs.
                        CommsTests.Until(() => _face.Requests.Count > 0);
                        test(form);
                    }
                    catch (Exception e)
                    {
                        failure = e;    // the program still ends
                    }
                    // Retries up to 20 times, 300 ms apart, because closing one box can let
                    // another open. The loop stops after the first pass that finds none.
                    for (int i = 0; i < 20 && CloseMessageBoxes(main); i++)
                        Thread.Sleep(300);  // one left open by a failure would keep the form from closing
                    Device.CloseDialog(main, form);
                    // Closes the message interface on the UI thread as the last step, after the
                    // form, so the program can end.
                    main.Invoke(new MethodInvoker(CMessageInterface.Instance.Close));
                }));
            }
            // The failure is rethrown only after the program has ended and the P4Interface has
            // been disposed.
            if (failure != null)
                throw failure;
        }

        /// <summary>Closes the MessageBoxes open; returns whether there were any.</summary>
        private static bool CloseMessageBoxes(Form main)
        {
            bool any = false;
            main.Invoke(new MethodInvoker(() =>
            {
                // The matching forms are copied with ToList before closing, because closing a box
                // changes Application.OpenForms during the loop.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    any = true;
                    box.Close();
                }
            }));
            return any;
        }

        private static T Get<T>(Form form, string field)
        {
            // Reads a private field by name, static or instance, and casts it. A wrong name or
            // type fails the test with an exception.
            return (T)form.GetType().GetField(field, Private | BindingFlags.Static).GetValue(form);
        }

        private static void On(Form form, MethodInvoker action)
        {
            form.Invoke(action);
        }

        private static void Until(Form form, Func<bool> done)
        {
            bool ok = false;
            // Checks the condition on the UI thread each time the wait polls. The assert fails the
            // test if the wait ended with the condition still false.
            CommsTests.Until(() => { form.Invoke(new MethodInvoker(() => ok = done())); return ok; });
            Assert.True(ok);
        }

        private static string Text(string key)
        {
            return CResourceHandler.Instance.NameText(key);
        }

        /// <summary>Picks a System command (and its parameter) and sends it; waits for its bytes and the reply shown.</summary>
        private void SysCommand(frmEngineering form, string command, int parameter, string payload, string reply)
        {
            On(form, () =>
            {
                Get<ComboBox>(form, "cbSysCommands").SelectedItem = Text(command);
                // A parameter of -1 leaves the sub-command list as it is, for commands that take
                // none.
                if (parameter >= 0)
                    Get<ComboBox>(form, "cbSysSubCommands").SelectedIndex = parameter;
                Get<MenuItem>(form, "itemSend").PerformClick();
            });
            // A null payload skips the byte check, for commands whose bytes vary, such as Set
            // Time.
            if (payload != null)
                Sends(payload);
            Until(form, () => Get<string>(form, "_graphicsText") == reply);
        }

        [Fact]
        public void InterfaceSetup_SystemCommands_SendTheirBytesAndShowTheReplies_DistributorItemsHidden()
        {
            With<frmEngineering>("btnIFSetup", form =>
            {
                On(form, () =>
                {
                    // With only InterfaceSetup on, the Production and Custom tabs are absent, and
                    // just the four commands below are listed.
                    Assert.Equal(1, Get<TabControl>(form, "tbcCommands").TabPages.Count);
                    Assert.Equal(new[] { "Sys_CmdList_SWGetVersion", "Sys_CmdList_GetTime", "Sys_Cmd_RdMainBatt", "Sys_Cmd_Sounder" }.Select(Text),
                        Get<ComboBox>(form, "cbSysCommands").Items.Cast<string>());
                });
                SysCommand(form, "Sys_CmdList_SWGetVersion", -1, "4B 22", "P4 V2.05");
                // The expected text comes from the same seconds that Answer returned, formatted as
                // the form shows it.
                SysCommand(form, "Sys_CmdList_GetTime", -1, "33", new DateTime(1970, 1, 1).AddSeconds(Seconds).ToString("h:mm tt %d-MMM-yyyy"));
                // Sub-command index 0 sends parameter 1 and index 1 sends parameter 2, which
                // select the two 0x3A readings in Answer.
                SysCommand(form, "Sys_Cmd_RdMainBatt", 0, "3A 01", "32.38 ºC");
                SysCommand(form, "Sys_Cmd_RdMainBatt", 1, "3A 02", "7.80 V");
                SysCommand(form, "Sys_Cmd_Sounder", 2, "3B 14", Text("Eng_Sounder_Set"));
            }, "InterfaceSetup");
        }

        [Fact]
        public void InterfaceSetup_DistributorFlags_ShowSetTimeAttenuateRegionAndLedCommands()
        {
            With<frmEngineering>("btnIFSetup", form =>
            {
                // Turning on the four distributor flags grows the System list to 15 commands.
                On(form, () => Assert.Equal(15, Get<ComboBox>(form, "cbSysCommands").Items.Count));
                SysCommand(form, "Sys_Att_Radio", 1, "64 01", Text("Eng_RadioAttenuated_Reply"));
                // The current time is taken just before Set Time, so the check below allows 5
                // seconds either way.
                long now = (long)(DateTime.Now - new DateTime(1970, 1, 1)).TotalSeconds;
                SysCommand(form, "Sys_CmdList_SetTime", -1, null, Text("Eng_Time_Reply"));
                // Set Time sends five bytes: a 0x32 command byte, then four bytes of seconds.
                Assert.Equal(5, Sent().Last().Split(' ').Length);
                // Reads the five bytes as one big-endian number. For example, 32 65 53 F1 00 gives
                // (0x32 << 32) + 0x6553F100.
                long sent = Sent().Last().Split(' ').Select(b => Convert.ToByte(b, 16)).Aggregate(0L, (t, b) => (t << 8) | b);
                // Subtracting 50 << 32 removes the 0x32 command byte, leaving the seconds, which
                // must be within 5 of the local time counted from 1970.
                Assert.InRange(sent - (50L << 32), now - 5, now + 5);
                // 0x7D is not a case in Answer, so it gets the default echo, and the form still
                // shows its Attenuated reply.
                SysCommand(form, "Eng_JapanRadioPermalog_Str", -1, "7D 51", Text("Eng_Att_Reply"));
                SysCommand(form, "Eng_PermalogLEDOn_Str", -1, "A4 01", Text("Eng_PermalogLEDStatusOn_Str"));
            }, "InterfaceSetup", "IFSetupSetIFRTC", "IFSetupRadioPower", "IFSetupRadioRegion", "IFSetupPplusLEDStatus");
        }

        [Fact]
        public void InterfaceSetup_ProductionAndCustomTabs_SendTheirBytes_BackupBatteryShown_AMalformedByteIsRefused()
        {
            With<frmEngineering>("btnIFSetup", form =>
            {
                TabControl tabs = Get<TabControl>(form, "tbcCommands");
                On(form, () =>
                {
                    // With both tab flags on, the System, Production and Custom tabs are present.
                    Assert.Equal(3, tabs.TabPages.Count);
                    tabs.SelectedIndex = 1;
                    Get<ComboBox>(form, "cbProdCmds").SelectedIndex = 1;
                    Get<MenuItem>(form, "itemSend").PerformClick();
                });
                Sends("46 14");
                // Production replies are shown as their raw frame bytes in 0x.. form. Only the
                // start of the text is checked.
                Until(form, () => Get<string>(form, "_graphicsText").StartsWith("0x24 0x05 0x00 0x46 0x14 0x03 "));
                On(form, () =>
                {
                    Get<ComboBox>(form, "cbProdCmds").SelectedItem = Text("Sys_Cmd_RdBackBatt");
                    Get<MenuItem>(form, "itemSend").PerformClick();
                });
                Sends("39");
                // Reply 0x0BB8 = 3000 is shown as 3.00 V.
                Until(form, () => Get<string>(form, "_graphicsText") == "3.00 V");
                On(form, () =>
                {
                    tabs.SelectedIndex = 2;
                    // The Custom tab takes comma-separated hex bytes, so "4B,22" is sent as the
                    // payload 4B 22.
                    Get<TextBox>(form, "tbCommandEdit").Text = "4B,22";
                    Get<MenuItem>(form, "itemSend").PerformClick();
                });
                Sends("4B 22");
                Until(form, () => Get<string>(form, "_graphicsText") == "P4 V2.05");
                On(form, () => Get<TextBox>(form, "tbCommandEdit").Text = "4B,1FF");
                // BeginInvoke is used because the error box is modal and would block an Invoke
                // until it closed.
                form.BeginInvoke(new MethodInvoker(Get<MenuItem>(form, "itemSend").PerformClick));
                string overflow = null;
                // The expected text is the message of the same parse error, 1FF being too big for
                // a byte, so it matches the form whatever the culture.
                try { byte.Parse("1FF", NumberStyles.HexNumber); } catch (OverflowException e) { overflow = e.Message; }
                Assert.Equal(overflow, CommsTests.CloseMessageBox(form));
                // Nothing is sent for the refused line; the last payload is still the earlier
                // version request.
                Assert.Equal("4B 22", Sent().Last());
            }, "InterfaceSetup", "InterfaceSetupProductionTab", "InterfaceSetupCustomTab");
        }

        /// <summary>Picks a General command (and its parameter) and presses Send.</summary>
        private static void General(frmCowl form, int command, int parameter)
        {
            On(form, () =>
            {
                // Commands are picked by index in the Cowl's list, not by their text as in
                // SysCommand.
                Get<ComboBox>(form, "cbCommands").SelectedIndex = command;
                if (parameter >= 0)
                    Get<ComboBox>(form, "cbCommandParam").SelectedIndex = parameter;
                Get<Button>(form, "btnSend").PerformClick();
            });
        }

        /// <summary>Opens the Cowl form from the main menu and links to the Cowl.</summary>
        private void WithCowl(Action<frmCowl> test)
        {
            With<frmCowl>("btnCowl", form =>
            {
                // Command 0 with parameter 0 links to the Cowl; Answer replies 1 to its "6E 31",
                // and the form shows OK.
                General(form, 0, 0);
                Sends("6E 31");
                Until(form, () => Get<string>(form, "_graphicsText") == Text("Gen_Str_OK"));
                test(form);
            }, "PermalogCowl");
        }

        [Fact]
        public void Cowl_DisplayDataMonitorNoiseStandbyHistogram_SetPipeRefusedBeforeASetupRead()
        {
            WithCowl(form =>
            {
                General(form, 1, -1);
                Sends("00");
                // The display data text is built from the setup reply: firmware 2.7 and serial
                // 123456.
                Until(form, () => Get<string>(form, "_graphicsText").StartsWith("Firmware Version 2.7\nSerial Number 123456\n"));
                On(form, () => Assert.Equal("123456", Get<TextBox>(form, "tbSerial").Text));

                // Only selecting the noise command starts the polling; no Send is pressed.
                On(form, () => Get<ComboBox>(form, "cbCommands").SelectedIndex = 2);
                // Waits for at least three readings, fed by successive 0x0B requests.
                Until(form, () => Get<List<int>>(form, "_noiseList").Count >= 3);
                General(form, 3, -1);   // stops the noise polling
                On(form, () => Assert.Equal(new[] { 10, 20, 30 }, Get<List<int>>(form, "_noiseList").Take(3)));
                Sends("0D");
                Until(form, () => Get<string>(form, "_graphicsText") == Text("Gen_Str_OK"));

                // No read from the Setup tab has happened yet in this test, so Set Pipe sends
                // nothing.
                General(form, 4, 0);
                // Nothing is awaited here, so a fixed 500 ms sleep gives a refused send time to
                // show up before the check.
                Thread.Sleep(500);
                Assert.Equal("0D", Sent().Last());

                General(form, 5, -1);
                Sends("08");
                // Histogram bytes 0, i for i in 0..99 become the list 0 to 99.
                Until(form, () => Get<List<int>>(form, "_histogramList").SequenceEqual(Enumerable.Range(0, 100)));
            });
        }

        [Fact]
        public void CowlSetup_ReadFillsTheSetup_SerialDateTxRateLogDaysAndPipeSendTheirBytes()
        {
            WithCowl(form =>
            {
                On(form, () =>
                {
                    Get<TabControl>(form, "tabCowl").SelectedIndex = 1;
                    Get<Button>(form, "btnRead").PerformClick();
                });
                Until(form, () => Get<bool>(form, "_loggerReadOK"));
                // Skip(1) leaves out the link command. The Setup read then sends log days (0x12),
                // setup (0x00), time (0x02) and thresholds (0x04), in that order.
                Assert.Equal(new[] { "12", "00", "02", "04" }, Sent().Skip(1));
                On(form, () =>
                {
                    // Checked from Sunday to Saturday, matching the 0x2A log-days reply.
                    Assert.Equal(new[] { false, true, false, true, false, true, false },
                        new[] { "chkSun", "chkMon", "chkTue", "chkWed", "chkThu", "chkFri", "chkSat" }.Select(c => Get<CheckBox>(form, c).Checked));
                    Assert.Equal("123456", Get<TextBox>(form, "tbSerial").Text);
                    // The date picker holds the time read by command 2, Seconds counted from 1970.
                    Assert.Equal(new DateTime(1970, 1, 1).AddSeconds(Seconds), Get<DateTimePicker>(form, "dtpDate").Value);
                    Assert.Equal("10", Get<TextBox>(form, "tbLeakTxRate").Text);
                    Assert.Equal("30", Get<TextBox>(form, "tbNoLeakTxRate").Text);
                    Get<TextBox>(form, "tbSerial").Text = "03123457";
                    Get<Button>(form, "btnChangeSerial").PerformClick();
                });
                // Serial 3123457 is sent as FC, then 00 2F A9 01 (0x002FA901 = 3123457), then 00.
                Sends("FC 00 2F A9 01 00");
                On(form, () => Get<Button>(form, "btnChangeDate").PerformClick());
                // The date is sent as 03, then the big-endian Seconds 65 53 F1 00, then 00.
                Sends("03 65 53 F1 00");

                On(form, () => Get<TextBox>(form, "tbLeakTxRate").Text = "65");
                // Validation runs through BeginInvoke, because 65 is refused with a modal error
                // box.
                form.BeginInvoke(new MethodInvoker(() => form.ValidateChildren()));
                Assert.Equal(Text("Cowl_ValidTx_Error"), CommsTests.CloseMessageBox(form));
                On(form, () =>
                {
                    Get<TextBox>(form, "tbLeakTxRate").Text = "15";
                    Get<Button>(form, "btnChangeTxRate").PerformClick();
                });
                // The second byte 0x0F is the new leak rate 15.
                Sends("05 0F 03 06 03 00 00");
                Assert.Equal(Text("Cowl_Tx_Set_Str"), CommsTests.CloseMessageBox(form));

                On(form, () =>
                {
                    Get<CheckBox>(form, "chkSun").Checked = true;
                    Get<Button>(form, "btnChgLogDays").PerformClick();
                });
                // Sunday adds bit 0 to the Monday/Wednesday/Friday 0x2A read earlier.
                Sends("11 2B");

                On(form, () => Get<TabControl>(form, "tabCowl").SelectedIndex = 0);
                // Now that a Setup read has succeeded, Set Pipe is sent, unlike in the earlier
                // test.
                General(form, 4, 0);
                Sends("05 0A 03 06 02 00 00");  // the thresholds as read, in 5 sec units
            });
        }

        [Fact]
        public void CowlHistory_ReadListsTheTwelveLevelAndSpreadPairs()
        {
            WithCowl(form =>
            {
                On(form, () =>
                {
                    Get<TabControl>(form, "tabCowl").SelectedIndex = 2;
                    Get<Button>(form, "btnReadHistory").PerformClick();
                });
                // Read History asks for the histogram (0x08) and then the level and spread (0x07).
                Sends("07");
                // The histogram request is checked as the payload just before the last one.
                Assert.Equal("08", Sent()[Sent().Length - 2]);
                ListView list = Get<ListView>(form, "lvLevelAndSpread");
                // Waits for the last column of the spread row, filled once both replies have been
                // handled.
                Until(form, () => list.Items[1].SubItems[12].Text != "");
                On(form, () =>
                {
                    // Columns after the first show the pairs in reverse reply order: levels 31
                    // down to 20 in row 0 and spreads 16 down to 5 in row 1.
                    Assert.Equal(Enumerable.Range(20, 12).Reverse().Select(i => i.ToString()), list.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Skip(1).Select(s => s.Text));
                    Assert.Equal(Enumerable.Range(5, 12).Reverse().Select(i => i.ToString()), list.Items[1].SubItems.Cast<ListViewItem.ListViewSubItem>().Skip(1).Select(s => s.Text));
                });
            });
        }
    }
}
