/*
 * Plays the P4 interface against the P+ Setup form. A P4Interface object collects every frame the
 * program sends in its Requests list, and its Send delivers replies; Next and Reply strip and add
 * the framing around payloads. WithP4 sets up the device, opens frmP4 from the main menu, can
 * answer a discovery so the logger list fills, runs the test body and then closes the form and the
 * message interface before rethrowing any failure. The tests call handlers by reflection on the
 * form's thread, read the request each one produces, and check the bytes, the list cells and the
 * controls filled from replies. Requests must be taken in the order they were sent, because _read
 * is a single cursor over them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Patroller2.Tests
{
    /// <summary>
    /// P+ Setup (frmP4), opened from the main menu, with the test playing the P4 interface.
    /// </summary>
    public class P4Tests
    {
        /// <summary>
        /// S packs serials as three big-endian bytes, and the list shows them in decimal padded to
        /// eight digits: 0x012345 is 74565, shown as 00074565, and 0x054321 is 344865, shown as
        /// 00344865.
        /// </summary>
        const int LoggerA = 0x012345, LoggerB = 0x054321;
        const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

        /// <summary>
        /// _face is set by WithP4 for one run. _read counts the recorded requests Next has taken;
        /// xunit builds a new instance for each test, so it starts at zero.
        /// </summary>
        private P4Interface _face;
        private int _read;

        /// <summary>The payload of the next request the handheld sent (the interface clock set on connecting aside).</summary>
        private byte[] Next()
        {
            byte[] frame = null;
            // Frames whose byte at index 3 is 0x32 are skipped and the loop waits for the next
            // request.
            while (frame == null || frame[3] == 0x32)
            {
                DateTime end = DateTime.Now.AddSeconds(10);
                // Waits up to 10 s for a request past the cursor. On timeout the indexer below
                // throws ArgumentOutOfRangeException, which fails the test.
                while (_face.Requests.Count <= _read && DateTime.Now < end)
                    Thread.Sleep(50);
                lock (_face.Requests) frame = _face.Requests[_read++];
            }
            // The payload starts at index 3 and runs for frame[1] minus 2 bytes; a frame whose
            // byte 1 is 5 yields the bytes at indices 3 to 5.
            return frame.Skip(3).Take(frame[1] - 2).ToArray();
        }

        /// <summary>Sends a reply from the interface.</summary>
        private void Reply(params byte[] payload)
        {
            // A zero byte is put before the payload, and the result is wrapped by CommsTests.Frame
            // before being sent.
            _face.Send(CommsTests.Frame(new byte[] { 0x00 }.Concat(payload).ToArray()));
        }

        /// <summary>Opens P+ Setup from the main menu with the test playing the interface, and discovers the loggers.</summary>
        private void WithP4(Action<frmP4> test, params int[] loggers)
        {
            // The persisted flag and the default device are both set before RunMain, so the
            // program starts with P4 at the interface's address.
            CConfigPersisted.PplusSetup = true;
            Exception failure = null;
            using (_face = new P4Interface())
            {
                CommsTests.SetDefaultDevice("P4", _face.Address);
                Assert.True(Device.RunMain<frmMain>(main =>
                {
                    CommsTests.NewInterface(main);
                    Button icon = (Button)typeof(frmMain).GetField("btnP4Setup", Private).GetValue(main);
                    // The private icon button is clicked through BeginInvoke, so this thread is
                    // free to wait for frmP4 to open.
                    main.BeginInvoke(new MethodInvoker(icon.PerformClick));
                    frmP4 p4 = Device.WaitFor<frmP4>(true);
                    try
                    {
                        if (loggers.Length > 0)
                        {
                            Call(p4, "btnDiscover_Click");
                            // The discovery request is expected to be the single byte 0x78. The
                            // reply echoes 0x78, then gives the count, then a zero byte and three
                            // serial bytes per logger; for LoggerA alone that is 78 01 00 01 23
                            // 45.
                            Assert.Equal(new byte[] { 0x78 }, Next());
                            List<byte> reply = new List<byte> { 0x78, (byte)loggers.Length };
                            foreach (int serial in loggers)
                                reply.AddRange(new byte[] { 0 }.Concat(S(serial)));
                            Reply(reply.ToArray());
                            // Waits until the form has added one list row per serial.
                            Until(p4, () => Get<ListView>(p4, "lvPermalogList").Items.Count == loggers.Length);
                        }
                        test(p4);
                    }
                    catch (Exception e)
                    {
                        failure = e;    // the program still ends
                    }
                    On(p4, () => Get<System.ComponentModel.IContainer>(p4, "components").Dispose());  // no timer outlives this run's thread
                    p4.Invoke(new MethodInvoker(p4.Close));
                    main.Invoke(new MethodInvoker(CMessageInterface.Instance.Close));
                }));
            }
            // Rethrown only after the using block has disposed the interface, so a failing test
            // still releases it.
            if (failure != null)
                throw failure;
        }

        private static T Get<T>(frmP4 p4, string field)
        {
            return (T)typeof(frmP4).GetField(field, Private).GetValue(p4);
        }

        /// <summary>Runs a handler of the form on its thread.</summary>
        private static void Call(frmP4 p4, string handler)
        {
            MethodInfo method = typeof(frmP4).GetMethod(handler, Private);
            // Unlike Handle in the options tests, this waits for the handler and passes null as
            // the sender. It suits handlers that show no modal box; MessageAfter covers the ones
            // that do.
            p4.Invoke(new MethodInvoker(() => method.Invoke(p4, new object[] { null, EventArgs.Empty })));
        }

        private static void On(frmP4 p4, Action action)
        {
            p4.Invoke(new MethodInvoker(action));
        }

        private static void Until(frmP4 p4, Func<bool> done)
        {
            // Checks the condition on the form's thread every 100 ms for up to 10 s and fails the
            // test if it never holds. The first check comes only after the first sleep.
            DateTime end = DateTime.Now.AddSeconds(10);
            bool ok = false;
            while (!ok && DateTime.Now < end)
            {
                Thread.Sleep(100);
                p4.Invoke(new MethodInvoker(() => ok = done()));
            }
            Assert.True(ok);
        }

        private static void Tick(frmP4 p4, string box, bool check)
        {
            On(p4, () => Get<CheckBox>(p4, box).Checked = check);
        }

        private static void TickLogger(frmP4 p4, int index)
        {
            On(p4, () => Get<ListView>(p4, "lvPermalogList").Items[index].Checked = true);
        }

        private static string Cell(frmP4 p4, int item, int column)
        {
            string text = null;
            // Column 0 holds the serial, column 1 the status and column 2 the reason, as the
            // multisetup test reads them.
            On(p4, () => text = Get<ListView>(p4, "lvPermalogList").Items[item].SubItems[column].Text);
            return text;
        }

        private static byte[] S(int serial, params byte[] rest)
        {
            // The low three bytes of serial, most significant first: 0x012345 gives 01 23 45. Any
            // higher byte is dropped, and rest follows.
            return new byte[] { (byte)(serial >> 16), (byte)(serial >> 8), (byte)serial }.Concat(rest).ToArray();
        }

        private static byte[] Msg(byte command, byte sub, int serial, params byte[] rest)
        {
            // Logger messages in these tests are laid out as the command, the sub-command, three
            // serial bytes, then the rest.
            return new byte[] { command, sub }.Concat(S(serial, rest)).ToArray();
        }

        private static byte[] StayAwake(int serial)
        {
            // The fixed message every write and read to a logger is expected to start with.
            return Msg(0x7A, 0xCA, serial, 0x05, 0x02, 0x01, 0x0C);
        }

        private static string Text(string key)
        {
            return CResourceHandler.Instance.NameText(key);
        }

        /// <summary>Ticks the logger and presses Write: returns the setup message sent after the stay-awake.</summary>
        private byte[] Write(frmP4 p4)
        {
            // Only the first logger is ticked. The stay-awake must come first, and the request
            // after it is returned for the caller to check.
            TickLogger(p4, 0);
            Call(p4, "btnEdit_Click");
            Assert.Equal(StayAwake(LoggerA), Next());
            return Next();
        }

        /// <summary>Ticks the logger and the options and presses Read: returns the read request sent after the stay-awake.</summary>
        private byte[] Read(frmP4 p4, params string[] options)
        {
            // The first logger and each named option box are ticked before Read is pressed; the
            // stay-awake is checked here and the request after it is returned.
            TickLogger(p4, 0);
            foreach (string option in options)
                Tick(p4, option, true);
            Call(p4, "btnRead_Click");
            Assert.Equal(StayAwake(LoggerA), Next());
            return Next();
        }

        private static void Choose(frmP4 p4, string day)
        {
            // Setting Checked in code does not raise the radio button's Click event, so the
            // handler named day + _Click is called afterwards.
            On(p4, () => Get<RadioButton>(p4, day).Checked = true);
            Call(p4, day + "_Click");
        }

        private static void Hour(frmP4 p4, string box, bool check)
        {
            Tick(p4, box, check);
            // For the same reason the shared cbGeneral_Click handler is called after each hour box
            // changes, so the form reacts to the new tick.
            Call(p4, "cbGeneral_Click");
        }

        /// <summary>The same window (MSB 12AM-7AM, MID 8AM-3PM, LSB 4PM-11PM) for each day, Sunday first.</summary>
        private static byte[] Week(byte msb, byte mid, byte lsb)
        {
            // Gives 21 bytes, with day d at indices 3d to 3d+2: Monday is 3 to 5, Wednesday 9 to
            // 11 and Saturday 18 to 20.
            return Enumerable.Repeat(new[] { msb, mid, lsb }, 7).SelectMany(day => day).ToArray();
        }

        [Fact]
        public void Discover_FillsTheLoggerList()
        {
            Device.Clean();
            WithP4(p4 =>
            {
                // Both rows come from the discovery reply in WithP4, in reply order, and the
                // message label ends with the count.
                Assert.Equal("00074565", Cell(p4, 0, 0));
                Assert.Equal("00344865", Cell(p4, 1, 0));
                On(p4, () => Assert.Equal(Text("P4_AvailableP_Str") + " 2", Get<Label>(p4, "lblDiscoverMessage").Text));
            }, LoggerA, LoggerB);
        }

        [Fact]
        public void MultisetupWrite_SendsStayAwakeAndSetup_ListShowsQueuedSuccessfulAndFailed()
        {
            Device.Clean();
            WithP4(p4 =>
            {
                TickLogger(p4, 0);
                TickLogger(p4, 1);
                Call(p4, "btnSetDefault_Click");
                Tick(p4, "chkPatrolWindow", true);
                Call(p4, "btnEdit_Click");

                // the defaults: Mon-Fri 8AM-4PM
                byte[] window = Week(0x00, 0xFF, 0x01);
                // Clearing Sunday (bytes 0 to 2) and Saturday (bytes 18 to 20) leaves the five
                // weekdays.
                Array.Clear(window, 0, 3);
                Array.Clear(window, 18, 3);
                foreach (int serial in new[] { LoggerA, LoggerB })
                {
                    Assert.Equal(StayAwake(serial), Next());
                    Assert.Equal(new byte[] { 0x92, 0x04 }.Concat(S(serial, 0, 0, 0)).Concat(window), Next());
                }

                // LoggerA's acknowledgement alone moves its row to queued.
                Reply(new byte[] { 0x93 }.Concat(S(LoggerA, 0x04)).ToArray());
                Until(p4, () => Cell(p4, 0, 1) == Text("P4_Queued_Str"));
                Reply(Msg(0x91, 0xC9, LoggerA, new byte[] { 0x02 }.Concat(window).ToArray()));
                // The label is expected to end with LoggerA's serial in decimal, 74565, once its
                // window comes back.
                Until(p4, () => Get<Label>(p4, "lblDiscoverMessage").Text.EndsWith(LoggerA.ToString()));

                // LoggerB never answers: after 60 s the wait ends
                for (int i = 0; i < 70 && Get<System.Windows.Forms.Timer>(p4, "tmrMultisetup").Enabled; i++)
                    Call(p4, "tmrMultisetup_Tick");
                Assert.Equal(Text("P4_Successful_Str"), Cell(p4, 0, 1));
                Assert.Equal(Text("P4_Failed_Str"), Cell(p4, 1, 1));
                Assert.Equal(Text("P4_TimeOut_Str"), Cell(p4, 1, 2));
            }, LoggerA, LoggerB);
        }

        [Fact]
        public void MultisetupRead_FillsPatrolWindowLoggingDaysAndDate()
        {
            Device.Clean();
            WithP4(p4 =>
            {
                // Reading all three options is expected to send a single request, 90 07 followed
                // by the serial.
                Assert.Equal(new byte[] { 0x90, 0x07 }.Concat(S(LoggerA)), Read(p4, "chkPatrolWindow", "chkLoggingDays", "chkRtc"));

                byte[] window = Week(0x00, 0x3C, 0x00);    // Mon-Fri 10AM-1PM
                Array.Clear(window, 0, 3);
                Array.Clear(window, 18, 3);
                // One reply per option, each tagged by the byte after the serial: 02 carries the
                // window, 03 the logging days and 01 the clock.
                Reply(Msg(0x91, 0xC9, LoggerA, new byte[] { 0x02 }.Concat(window).ToArray()));
                Reply(Msg(0x91, 0xC9, LoggerA, 0x03, 26, 0x0A, 13));
                Reply(Msg(0x91, 0xC9, LoggerA, 0x01, 0xFA, 0x7E, 0xF7, 0xF9, 0x03));
                Until(p4, () => Get<DateTimePicker>(p4, "dtpDate").Value == new DateTime(2031, 12, 31, 23, 59, 58));

                On(p4, () =>
                {
                    Assert.True(Get<RadioButton>(p4, "rbMonToFri").Checked);
                    foreach (string box in new[] { "cb10AM", "cb11AM", "cb12PM", "cb1PM" })
                        Assert.True(Get<CheckBox>(p4, box).Checked, box);
                    Assert.False(Get<CheckBox>(p4, "cb9AM").Checked || Get<CheckBox>(p4, "cb2PM").Checked);
                    // 06:30, Mon and Wed, delay 3 h 15
                    Assert.Equal(6, Get<ComboBox>(p4, "cbLogStartTimeHour").SelectedIndex);
                    Assert.Equal(2, Get<ComboBox>(p4, "cbLogStartTimeMinutes").SelectedIndex);
                    Assert.Equal(new[] { false, true, false, true, false, false, false },
                        new[] { "chkSun", "chkMon", "chkTue", "chkWed", "chkThu", "chkFri", "chkSat" }.Select(c => Get<CheckBox>(p4, c).Checked));
                    Assert.Equal(2, Get<ComboBox>(p4, "cbLeakConfTimeHour").SelectedIndex);
                    Assert.Equal(1, Get<ComboBox>(p4, "cbLeakConfTimeMinutes").SelectedIndex);
                });
            }, LoggerA);
        }

        [Fact]
        public void DefaultsLoggingDaysAndTime_SendTheirBytes()
        {
            Device.Clean();
            WithP4(p4 =>
            {
                // a read chooses the logger that the pages send to
                Read(p4, "chkLoggingDays");

                Call(p4, "btnSetDefault_Click");
                On(p4, () =>
                {
                    Assert.True(Get<RadioButton>(p4, "rbMonToFri").Checked);
                    string[] hours = { "cb7AM", "cb8AM", "cb9AM", "cb10AM", "cb11AM", "cb12PM", "cb1PM", "cb2PM", "cb3PM", "cb4PM", "cb5PM" };
                    // The defaults tick 8AM to 4PM from Monday to Friday, with 7AM and 5PM outside
                    // that range.
                    Assert.Equal(new[] { false, true, true, true, true, true, true, true, true, true, false },
                        hours.Select(c => Get<CheckBox>(p4, c).Checked));
                });
                Call(p4, "btnSendLogging_Click");
                // The three bytes after 03 00 03 are the packed start, the day bits and the delay,
                // built as the logging days test traces.
                Assert.Equal(Msg(0x7A, 0xCA, LoggerA, 0x03, 0x00, 0x03, 0x08, 0x7F, 0x04), Next());

                On(p4, () => Get<DateTimePicker>(p4, "dtpDate").Value = new DateTime(2031, 12, 31, 23, 59, 58));
                Call(p4, "btnSendTime_Click");
                Assert.Equal(Msg(0x7A, 0xD0, LoggerA, 0xFA, 0x7E, 0xF7, 0xF9, 0x03), Next());

                Call(p4, "btnSetTimeNow_Click");
                byte[] now = Next();
                Assert.Equal(Msg(0x7A, 0xD0, LoggerA), now.Take(5));
                // Seconds are the low 6 bits of byte 5 and minutes its top 2 bits plus the low 4
                // bits of byte 6. Hours are the top 4 bits of byte 6 plus bit 0 of byte 7, the day
                // is the top 4 bits of byte 7 plus bit 0 of byte 8, the month is bits 1 to 4 of
                // byte 8, and the year is 2000 plus byte 8's top 3 bits and byte 9 shifted left by
                // 3.
                DateTime sent = new DateTime(2000 + (now[8] >> 5 | now[9] << 3), (now[8] >> 1) & 0x0F, (now[7] >> 4) | (now[8] & 1) << 4,
                    (now[6] >> 4) | (now[7] & 1) << 4, (now[5] >> 6) | (now[6] & 0x0F) << 2, now[5] & 0x3F);
                // Allows up to 30 s between the form reading the clock and this check.
                Assert.InRange((DateTime.Now - sent).TotalSeconds, 0, 30);
                // The weekday is packed in bits 1 to 3 of byte 7, with Sunday as 0.
                Assert.Equal((int)sent.DayOfWeek, (now[7] >> 1) & 7);
            }, LoggerA);
        }

        [Fact]
        public void Utility_SensorCheckShowsEachLevel_ModesAreSetAndRead()
        {
            Device.Clean();
            // Sensor checks are listed only while this is false, as the theory below checks, so it
            // is cleared before the form opens.
            CConfigPersisted.PplusSetupDisableSensorCheck = false;
            WithP4(p4 =>
            {
                TickLogger(p4, 0);
                Action<string> send = key =>
                {
                    On(p4, () => Get<ComboBox>(p4, "cbP4Commands").SelectedItem = Text(key));
                    Call(p4, "btnSend_Click");
                };

                send("P4_SensorCheck_Str");
                foreach (byte level in new byte[] { 37, 40 })
                {
                    Assert.Equal(Msg(0x7A, 0xD4, LoggerA, 0x02), Next());
                    Reply(Msg(0x7B, 0xD5, LoggerA, level, 0x07));
                    Until(p4, () => Get<string>(p4, "_graphicsText").Trim() == Text("P4_Level_Str") + ": " + level);
                }
                Assert.Equal(Msg(0x7A, 0xD4, LoggerA, 0x02), Next());   // the timer asks again
                send("P4_StopSensorCheck_Str");
                Assert.Equal(Msg(0x7A, 0xD4, LoggerA, 0x07, 0x00, 0x00), Next());

                // patrol mode, fixed network mode: read the mode, then set it
                foreach (var mode in new[] { new { Key = "P4_PatrolMode_Str", Set = new byte[] { 0x40, 0x0A, 0x14 }, Done = "P4_SetToPatrolMode_Str" },
                                             new { Key = "P4_FixedNetwork_Str", Set = new byte[] { 0xFF, 0x0A, 0x02 }, Done = "P4_SetToFixedNetworkMode_Str" } })
                {
                    send(mode.Key);
                    Assert.Equal(Msg(0x7A, 0xC8, LoggerA, 0x05), Next());
                    Reply(Msg(0x7B, 0xC9, LoggerA, 0x05, 0x00, 0x40, 0x0A, 0x14));
                    Assert.Equal(Msg(0x7A, 0xCA, LoggerA, new byte[] { 0x05, 0x01, 0x03 }.Concat(mode.Set).ToArray()), Next());
                    Reply(Msg(0x7B, 0xCB, LoggerA, 0x05));
                    // The label starts with the logger's decimal serial and then the done text of
                    // the mode just set.
                    Until(p4, () => Get<Label>(p4, "lblUtilityMessage").Text == "00074565: " + Text(mode.Done));
                }

                send("P4_ReadOperationalMode_Str");
                Assert.Equal(Msg(0x7A, 0xC8, LoggerA, 0x05), Next());
                Reply(Msg(0x7B, 0xC9, LoggerA, 0x05, 0x00, 0xFF, 0x0A, 0x02));
                Until(p4, () => Get<Label>(p4, "lblUtilityMessage").Text == "00074565: " + Text("P4_InFixedNetworkMode_Str"));
            }, LoggerA);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void Utility_OffersTheSensorChecksOnlyWhenNotDisabled(bool disabled)
        {
            Device.Clean();
            CConfigPersisted.PplusSetupDisableSensorCheck = disabled;
            WithP4(p4 => On(p4, () =>
            {
                string[] modes = { "P4_PatrolMode_Str", "P4_FixedNetwork_Str", "P4_ReadOperationalMode_Str" };
                string[] sensor = { "P4_SensorCheck_Str", "P4_SensorBarChart_Str", "P4_StopSensorCheck_Str" };
                // With the option disabled only the three mode commands are listed; otherwise the
                // three sensor commands come first.
                Assert.Equal((disabled ? modes : sensor.Concat(modes)).Select(Text), Get<ComboBox>(p4, "cbP4Commands").Items.Cast<string>());
            }));
        }

        [Fact]
        public void LoggingDaysAndTime_SentBeforeAnyLoggerIsChosen_SayNoneIsSelected()
        {
            Device.Clean();
            WithP4(p4 =>
            {
                // No logger is discovered here and no read has chosen one, so each send handler is
                // expected to show the not-selected box while the form stays open.
                foreach (string send in new[] { "btnSendLogging_Click", "btnSendTime_Click", "btnSetTimeNow_Click" })
                    Assert.Equal(Text("P4_NotSelected_Msg"), MessageAfter(p4, send));
                On(p4, () => Assert.True(p4.Visible));
            });
        }

        [Fact]
        public void ReadWithNoLoggerOrSeveral_SaysSo()
        {
            Device.Clean();
            WithP4(p4 =>
            {
                Tick(p4, "chkPatrolWindow", true);
                // With no logger ticked and then with two ticked, Read shows a box instead of
                // sending a request.
                Assert.Equal(Text("P4_NoLoggerSelected_Str"), MessageAfter(p4, "btnRead_Click"));
                TickLogger(p4, 0);
                TickLogger(p4, 1);
                Assert.Equal(Text("P4_MoreThanOneLogger_Str"), MessageAfter(p4, "btnRead_Click"));
            }, LoggerA, LoggerB);
        }

        [Fact]
        public void PatrolWindow_ThreeBytesADay_SundayMidnightMasked_HoursCapped_LiftAndShiftEmpty()
        {
            Device.Clean();
            WithP4(p4 =>
            {
                // a window read back from the logger: 12AM, 1AM, 8AM, 4PM and 11PM every day
                Read(p4, "chkPatrolWindow");
                // Every day carries 03 01 81, so the form is expected to select rbAll.
                Reply(Msg(0x91, 0xC9, LoggerA, new byte[] { 0x02 }.Concat(Week(0x03, 0x01, 0x81)).ToArray()));
                Until(p4, () => Get<RadioButton>(p4, "rbAll").Checked);
                byte[] window = Week(0x03, 0x01, 0x81);
                window[0] = 0x02;               // written back without Sunday's 12AM
                Assert.Equal(new byte[] { 0x92, 0x04 }.Concat(S(LoggerA, 0, 0, 0)).Concat(window), Write(p4));

                // Wednesday without 8AM, each day on its own
                Choose(p4, "rbWed");
                Hour(p4, "cb8AM", false);
                // Wednesday's middle byte is at 3*3+1. 8AM was its only middle hour, so that byte
                // becomes zero.
                window[3 * 3 + 1] = 0x00;
                // Skip(8) drops 92 04, the serial and the three zero bytes, leaving the 21-byte
                // window.
                Assert.Equal(window, Write(p4).Skip(8));

                // Monday: 9 hours at most, 8 with that option; the boxes left are disabled
                Choose(p4, "rbMon");
                // Monday already has five hours (12AM, 1AM, 8AM, 4PM, 11PM). Three more make eight
                // with 12PM still enabled, and 12PM as the ninth disables every box left.
                foreach (string box in new[] { "cb9AM", "cb10AM", "cb11AM" })
                    Hour(p4, box, true);
                On(p4, () => Assert.True(Get<CheckBox>(p4, "cb12PM").Enabled));
                Hour(p4, "cb12PM", true);
                On(p4, () => Assert.False(Get<CheckBox>(p4, "cb1PM").Enabled || Get<CheckBox>(p4, "cb2AM").Enabled));
                // With the 8-hour restriction on, unticking 12PM leaves eight hours ticked, so
                // 12PM itself is disabled.
                CConfigPersisted.PplusSetupRestrictPatrol8hr = true;
                Hour(p4, "cb12PM", false);
                On(p4, () => Assert.False(Get<CheckBox>(p4, "cb12PM").Enabled));

                // lift and shift: logging from 02:00 every day, 1 h delay, no windows
                Tick(p4, "chkLiftAndShift", true);
                Call(p4, "chkLiftAndShift_Click");
                // With lift and shift the message uses sub-command 06, carries the logging bytes
                // after the serial and has 21 zero bytes in place of the window.
                Assert.Equal(new byte[] { 0x92, 0x06 }.Concat(S(LoggerA, 0x08, 0x7F, 0x04)).Concat(new byte[21]), Write(p4));
            }, LoggerA);
        }

        [Fact]
        public void LoggingDays_StartInQuarters_DaysAsBits_DelayListShrinksLate()
        {
            Device.Clean();
            WithP4(p4 =>
            {
                Read(p4, "chkLoggingDays");
                string[] days = { "chkSun", "chkMon", "chkTue", "chkWed", "chkThu", "chkFri", "chkSat" };
                // hour, quarter, days, delay hours, delay quarter -> start, days, delay
                foreach (int[] c in new[] { new[] { 0, 0, 0x01, 1, 0, 0x01, 0x01, 0x04 }, new[] { 0, 2, 0x40, 1, 0, 0x02, 0x40, 0x04 },
                                            new[] { 13, 3, 0x22, 5, 3, 0x37, 0x22, 0x17 }, new[] { 21, 0, 0x7F, 5, 0, 0x54, 0x7F, 0x0C },
                                            new[] { 23, 0, 0x7F, 3, 0, 0x5C, 0x7F, 0x04 } })
                {
                    On(p4, () =>
                    {
                        // The start hour is reset to 0 first, so the delay list is full again
                        // before a delay index is chosen; the late start is applied afterwards.
                        Get<ComboBox>(p4, "cbLogStartTimeHour").SelectedIndex = 0;
                        Get<ComboBox>(p4, "cbLeakConfTimeHour").SelectedIndex = c[3] - 1;
                        Get<ComboBox>(p4, "cbLeakConfTimeMinutes").SelectedIndex = c[4];
                        Get<ComboBox>(p4, "cbLogStartTimeHour").SelectedIndex = c[0];
                        Get<ComboBox>(p4, "cbLogStartTimeMinutes").SelectedIndex = c[1];
                        for (int d = 0; d < 7; d++)
                            Get<CheckBox>(p4, days[d]).Checked = (c[2] & 1 << d) != 0;
                    });
                    Call(p4, "btnSendLogging_Click");
                    Assert.Equal(Msg(0x7A, 0xCA, LoggerA, 0x03, 0x00, 0x03, (byte)c[5], (byte)c[6], (byte)c[7]), Next());
                }
                // After the 23:00 start only one delay entry is left.
                On(p4, () => Assert.Single(Get<ComboBox>(p4, "cbLeakConfTimeHour").Items));
            }, LoggerA);
        }

        [Fact]
        public void Time_PackedIntoFiveBytes_ReadsBackTheSame()
        {
            Device.Clean();
            WithP4(p4 =>
            {
                Read(p4, "chkRtc");
                // Each time is sent and then fed back as a clock reply. The picker is first moved
                // to another date, so the wait proves that the reply set it.
                foreach (DateTime time in new[] { new DateTime(2000, 1, 1), new DateTime(2024, 2, 29, 12, 34, 56), new DateTime(2031, 12, 31, 23, 59, 58) })
                {
                    On(p4, () => Get<DateTimePicker>(p4, "dtpDate").Value = time);
                    Call(p4, "btnSendTime_Click");
                    byte[] sent = Next();
                    Assert.Equal((int)time.DayOfWeek, (sent[7] >> 1) & 7);

                    On(p4, () => Get<DateTimePicker>(p4, "dtpDate").Value = new DateTime(2010, 6, 15));
                    // sent.Skip(5) is the five packed clock bytes after the command, the
                    // sub-command and the serial.
                    Reply(Msg(0x91, 0xC9, LoggerA, new byte[] { 0x01 }.Concat(sent.Skip(5)).ToArray()));
                    Until(p4, () => Get<DateTimePicker>(p4, "dtpDate").Value == time);
                }
            }, LoggerA);
        }

        /// <summary>Starts a handler that shows a message box; returns the box's text and closes it.</summary>
        private static string MessageAfter(frmP4 p4, string handler)
        {
            MethodInfo method = typeof(frmP4).GetMethod(handler, Private);
            // BeginInvoke lets the handler's modal box open while this thread calls
            // CommsTests.CloseMessageBox to read and close it.
            p4.BeginInvoke(new MethodInvoker(() => method.Invoke(p4, new object[] { null, EventArgs.Empty })));
            return CommsTests.CloseMessageBox(p4);
        }
    }
}
