/*
 * Drives the Lift & Shift and Fast Patrol form against a simulated P4 interface. Run resets the
 * device, sets the mode flags, wires P4Interface.Answer and seeds DMA and logger rows. It then
 * opens the form from the main menu, hands it to the test body and closes it. Chirps is shared
 * between the test thread and the interface's answering callback: each queued serial is handed to
 * one chirp request, so enqueuing a serial makes that logger heard. Frames the form sends are kept
 * in p4.Requests and picked out by command byte with Sent. Message boxes and file dialogs are
 * found by type name and answered through their private fields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Patroller2.Tests
{
    /// <summary>
    /// Lift &amp; Shift and Fast Patrol (FormLiftAndShift), opened from the main menu, with the test
    /// playing the P4 interface. DMA South holds loggers 03123456, 03123457 and 03123458; North 04200001.
    /// </summary>
    public class LiftAndShiftTests
    {
        /// <summary>
        /// Run deletes this before calling flags, so a test that supplies saved settings writes
        /// them inside flags.
        /// </summary>
        static readonly string SettingsFile = Path.Combine(Device.ExeFolder, "LiftAndShift.bin");
        static readonly string ExportFolder = "/My Documents/Patroller Export";

        /// <summary>Chirps the interface hands out, one to each chirp request (0x2D).</summary>
        static readonly Queue<uint> Chirps = new Queue<uint>();

        /// <summary>The interface's answer: an ACK echoing the command, or for 0x2D the next chirp (none: the short reply).</summary>
        static byte[] Answer(byte[] request)
        {
            // request[3] is the command byte, the same index Sent filters on; the lock is needed
            // because the interface calls Answer on its own thread while the test enqueues and Run
            // clears.
            lock (Chirps)
                if (request[3] == 0x2D)
                    return CommsTests.Frame(Chirps.Count == 0 ? new byte[] { 0x00, 0x2D } : CommsTests.Record(0x2D, 10, 5, Chirps.Dequeue(), 0));
            // Every other command gets a six-byte ACK echoing its command byte.
            return CommsTests.Frame(0x00, request[3], 0, 0, 0, 0);
        }

        /// <summary>The payloads of the frames sent with this command.</summary>
        static List<byte[]> Sent(P4Interface p4, byte command)
        {
            lock (p4.Requests)
                return p4.Requests.Where(r => r[3] == command).Select(r => r.Skip(3).Take(r.Length - 4).ToArray()).ToList();
        }

        static object Call(Form form, string method, params object[] args)
        {
            // Finds public or non-public instance methods and runs the call inside form.Invoke, so
            // the method works on the UI thread; an exception it throws comes back wrapped in
            // TargetInvocationException.
            MethodInfo info = form.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            return form.Invoke(new Func<object>(() => info.Invoke(form, args)));
        }

        static T Get<T>(Form form, string field)
        {
            return (T)form.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        static void OnUi(Form form, Action action) { form.Invoke(action); }

        static void Chirp(uint serial) { lock (Chirps) Chirps.Enqueue(serial); }

        static void Until(Func<bool> done)
        {
            // Polls every 100 ms for up to 15 seconds, then asserts on one more evaluation, so a
            // condition that turns true right at the deadline still passes.
            DateTime end = DateTime.Now.AddSeconds(15);
            while (!done() && DateTime.Now < end)
                Thread.Sleep(100);
            Assert.True(done());
        }

        /// <summary>
        /// Convert.ToString gives an empty string for null or DBNull, so string comparisons on
        /// missing values do not throw.
        /// </summary>
        static string Text(string sql) { return Convert.ToString(Device.Scalar(sql)); }

        /// <summary>The open form whose type is named so (MessageBoxForm, the file dialog's DialogForm), or null.</summary>
        static Form Dialog(string typeName)
        {
            // Enumerating OpenForms while another thread opens or closes a form can throw; the
            // search then returns null and the caller's Until polls again.
            try
            {
                foreach (Form form in Application.OpenForms)
                    if (form.GetType().Name == typeName && form.Visible)
                        return form;
            }
            catch (InvalidOperationException) { }
            return null;
        }

        /// <summary>Answers a message box with its first button (OK); returns its text.</summary>
        static string CloseMessageBox()
        {
            Form box = null;
            Until(() => (box = Dialog("MessageBoxForm")) != null);
            string text = (string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
            // The first entry of the box's button array is taken as OK.
            Button ok = ((Button[])box.GetType().GetField("buttons", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box))[0];
            box.Invoke(new MethodInvoker(ok.PerformClick));
            // Waits until this box is gone, so the next CloseMessageBox cannot pick up the same
            // box again.
            Until(() => Dialog("MessageBoxForm") != box);
            return text;
        }

        /// <summary>Answers an export: its message, Save in the file dialog, the "created" message. Returns the file.</summary>
        static string AcceptExport()
        {
            Assert.Contains("exported", CloseMessageBox());
            Form save = null;
            Until(() => (save = Dialog("DialogForm")) != null);
            // The Save button is matched by its text with the mnemonic ampersand removed and
            // clicked on the dialog's UI thread.
            save.Invoke(new MethodInvoker(() => Controls(save).OfType<Button>().First(b => b.Text.Replace("&", "") == "Save").PerformClick()));
            string created = CloseMessageBox();
            // An overwrite question appears only when the target already exists; its first button
            // is pressed before reading the "created" message.
            if (created.Contains("overwrite"))
                created = CloseMessageBox();
            // The path is cut from the message up to and including ".csv", with backslashes turned
            // into forward slashes so File can open it.
            return created.Substring(0, created.IndexOf(".csv") + 4).Replace('\\', '/');
        }

        /// <summary>
        /// Depth-first, each control before its own children.
        /// </summary>
        static IEnumerable<Control> Controls(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandchild in Controls(child))
                    yield return grandchild;
            }
        }

        /// <summary>
        /// A clean handheld with the loggers above, the interface and the given flags (and settings), then the form opened from
        /// the main menu (Lift &amp; Shift or Fast Patrol) handed to job; the form is closed afterwards.
        /// </summary>
        static void Run(bool modeLS, Action<FormLiftAndShift, P4Interface> job, Action flags = null)
        {
            Device.Clean();
            File.Delete(SettingsFile);
            CConfigPersisted.LiftAndShift = modeLS;
            CConfigPersisted.FastPatrol = !modeLS;
            if (flags != null)
                flags();
            lock (Chirps)
                Chirps.Clear();
            using (P4Interface p4 = new P4Interface())
                Assert.True(Device.RunMain<frmMain>(main =>
                {
                    CommsTests.NewInterface(main);
                    CommsTests.SetDefaultDevice("P4", p4.Address);
                    p4.Answer = Answer;
                    // Seeding happens inside RunMain, after Device.Clean.
                    Device.Scalar("INSERT INTO Area (DMA) VALUES ('North'), ('South')");
                    Device.Scalar("INSERT INTO Permalog (SerialNumber, Location, Address1, AdditionalInfo, Address2, DMA) VALUES " +
                        "(3123456, '0012', '1 High St', '', '', 'South'), (3123457, '0013', '3 High St', '', '', 'South'), " +
                        "(3123458, '0014', '5 High St', '', '', 'South'), (4200001, '0100', '1 Low Rd', '', '', 'North')");
                    // The main form's Activated handler is called directly before the mode's
                    // button is required to be visible.
                    Call(main, "frmMain_Activated", main, EventArgs.Empty);
                    Button button = Get<Button>(main, modeLS ? "btnLiftAndShift" : "btnFastPatrol");
                    Assert.True(button.Visible);
                    main.BeginInvoke(new MethodInvoker(button.PerformClick));
                    FormLiftAndShift form = Device.WaitFor<FormLiftAndShift>(true);
                    job(form, p4);
                    // Closing the form is what the settings test relies on to write the settings
                    // file.
                    form.Invoke(new MethodInvoker(form.Close));
                    Device.WaitFor<FormLiftAndShift>(false);
                }));
        }

        static void ChooseDma(FormLiftAndShift form, string comboBox, string dma)
        {
            ComboBox combo = Get<ComboBox>(form, comboBox);
            // FindStringExact gives -1 when no item matches, which leaves nothing selected.
            OnUi(form, () => combo.SelectedIndex = combo.FindStringExact(dma));
        }

        [Fact]
        public void Shift_UpdateStoresTheGpsPositionAndNote_SkipMarksSkipped()
        {
            // Standard NMEA ddmm.mmm: 5130.444 N is 51 + 30.444/60 = 51.5074 and 00007.668 W is
            // -(7.668/60) = -0.1278, the position the address box must show; the sentences are
            // repeated so the reader keeps getting fixes.
            File.WriteAllText("/tmp/liftshift-test.nmea", string.Concat(Enumerable.Repeat(
                "$GPRMC,123519,A,5130.444,N,00007.668,W,000.0,000.0,101226,,*08\r\n" +
                "$GPGGA,123519,5130.444,N,00007.668,W,1,08,0.9,45.0,M,46.9,M,,*6A\r\n", 50)));
            Environment.SetEnvironmentVariable("GPS_NMEA", "/tmp/liftshift-test.nmea");
            try
            {
                Run(true, (form, p4) =>
                {
                    TextBox serial = Get<TextBox>(form, "tbSerial");
                    TextBox address2 = Get<TextBox>(form, "tbNewAddr2");
                    ChooseDma(form, "cbShiftDMA", "South");
                    // Choosing the shift DMA creates one LiftAndShift row for each of South's
                    // three loggers, none lifted or deployed yet.
                    Assert.Equal(3L, Convert.ToInt64(Device.Scalar("SELECT COUNT(*) FROM LiftAndShift WHERE DMA = 'South' AND LiftedStatus = 'F' AND DeployedStatus = 'N'")));
                    Assert.Equal("03123456", serial.Text);
                    Until(() => address2.Text == "51.507400/-0.127800");

                    // Update stores the position, adds a note starting "Shift:" and today's date,
                    // marks the logger T and moves on to the next serial.
                    OnUi(form, Get<Button>(form, "btnAddr2Update").PerformClick);
                    Assert.Equal("51.507400/-0.127800", Text("SELECT Address2 FROM Permalog WHERE SerialNumber = 3123456"));
                    Assert.StartsWith("Shift:" + DateTime.Now.ToString("dd-MMM-yy"), Text("SELECT AdditionalInfo FROM Permalog WHERE SerialNumber = 3123456"));
                    Assert.Equal("T", Text("SELECT DeployedStatus FROM LiftAndShift WHERE SerialNumber = 3123456"));
                    Assert.Equal("03123457", serial.Text);

                    // Skip marks S and leaves Address2 as a single space.
                    OnUi(form, Get<Button>(form, "btSerialSkip").PerformClick);
                    Assert.Equal("S", Text("SELECT DeployedStatus FROM LiftAndShift WHERE SerialNumber = 3123457"));
                    Assert.Equal(" ", Text("SELECT Address2 FROM Permalog WHERE SerialNumber = 3123457"));
                    Assert.Equal("03123458", serial.Text);
                }, () => CConfigPersisted.GPSDeploy = true);
            }
            finally
            {
                Environment.SetEnvironmentVariable("GPS_NMEA", null);
                File.Delete("/tmp/liftshift-test.nmea");
            }
        }

        [Fact]
        public void Lift_ChirpMarksLiftedAddsNoteClearsAndSleeps_LastOneExportsEachWithItsReading()
        {
            Run(true, (form, p4) =>
            {
                // Two South loggers are marked T and one N, and the list shows two: only the T
                // ones are offered for lifting.
                Device.Scalar("INSERT INTO LiftAndShift VALUES (3123456, 'South', 'F', 'T', GETDATE()), (3123457, 'South', 'F', 'N', GETDATE()), (3123458, 'South', 'F', 'T', GETDATE())");
                Device.Scalar("UPDATE Permalog SET Address2 = '51.507400/-0.127800' WHERE SerialNumber IN (3123456, 3123458)");   // shifted with a position
                OnUi(form, () => Get<TabControl>(form, "tbcLiftAndShift").SelectedIndex = 0);
                ChooseDma(form, "cbDMA", "South");
                ListView list = Get<ListView>(form, "lstDMAData");
                Assert.Equal(2, list.Items.Count);

                // The queued serial answers the form's next chirp request.
                Chirp(3123456);
                Until(() => list.Items.Count == 1);
                Until(() => Text("SELECT LiftedStatus FROM LiftAndShift WHERE SerialNumber = 3123456") == "T");
                Until(() => Text("SELECT AdditionalInfo FROM Permalog WHERE SerialNumber = 3123456").Contains(" Lift:" + DateTime.Now.ToString("dd-MMM-yy")));
                Until(() => Sent(p4, 0x92).Count == 1);
                // Five 0x7A frames are sent, which differ only at payload index 5 in the order
                // shown and share their first five bytes.
                Assert.Equal(new byte[] { 0x0A, 0x0B, 0x0C, 0x0D, 0x09 }, Sent(p4, 0x7A).Select(p => p[5]));
                Assert.All(Sent(p4, 0x7A), p => Assert.Equal(new byte[] { 0x7A, 0xCA, 0x2F, 0xA9, 0x00 }, p.Take(5)));
                Assert.Equal(new byte[] { 0x92, 0x09, 0x2F, 0xA9, 0x00 }, Sent(p4, 0x92)[0].Take(5));

                // Chirping the last listed logger leads to an export, which AcceptExport answers.
                Chirp(3123458);
                string file = AcceptExport();
                string[] lines = File.ReadAllLines(file);
                File.Delete(file);
                Assert.StartsWith(ExportFolder + "/DMA_South_", file);
                // The first two lines are title and header; each data line begins with the
                // eight-digit serial.
                Assert.Equal(new[] { "03123456", "03123458" }, lines.Skip(2).Select(l => l.Substring(0, 8)).OrderBy(l => l));
                // Each exported line carries the reading the chirp answer builds in Answer: status
                // N, level 10, spread 5.
                Assert.All(lines.Skip(2), l => Assert.Contains(",\"N\",10,5,", l));
            }, () => CConfigPersisted.LSSleep = true);
        }

        [Fact]
        public void FastPatrol_ChirpsMarkLoggersHeard_CountsFollow()
        {
            Run(false, (form, p4) =>
            {
                Label inDma = Get<Label>(form, "lblLoggersInDMA");
                Label remaining = Get<Label>(form, "lblLoggersRemaining");
                ChooseDma(form, "cbDMA", "South");
                Assert.Equal("3", inDma.Text);
                Assert.Equal("3", remaining.Text);

                // 4200001 belongs to North, so only 3123457 lowers the remaining count from 3 to
                // 2, while the DMA count stays 3.
                Chirp(4200001);
                Chirp(3123457);
                Until(() => remaining.Text == "2");
                Assert.Equal("3", inDma.Text);
                Assert.DoesNotContain("03123457", Get<ListView>(form, "lstDMAData").Items.Cast<ListViewItem>().Select(i => i.Text));
            });
        }

        [Fact]
        public void Export_AllWritesEveryLogger_LatestOnlyThoseWithAPosition()
        {
            Run(false, (form, p4) =>
            {
                // Only 3123456 gets a position, which decides what the Latest export writes.
                Device.Scalar("UPDATE Permalog SET Address2 = '51.5/-0.1' WHERE SerialNumber = 3123456");
                Device.Scalar("INSERT INTO Log (GUID, SerialNumber, Level, Spread, LeakStatus, TimeDate) VALUES " +
                    "('6f0c1d2e-0000-0000-0000-000000000001', 3123456, 10, 5, 'N', GETDATE()), ('6f0c1d2e-0000-0000-0000-000000000002', 3123457, 40, 8, 'L', GETDATE())");
                ChooseDma(form, "cbDMA", "South");
                foreach (string item in new[] { "mitemFastPatrolAll", "mitemFastPatrolLatest" })
                {
                    MenuItem menu = Get<MenuItem>(form, item);
                    form.BeginInvoke(new MethodInvoker(menu.PerformClick));
                    string file = AcceptExport();
                    string[] lines = File.ReadAllLines(file);
                    File.Delete(file);
                    // The file name is DMA_, the DMA, four digits and today's date as ddMMMyy; the
                    // unescaped dot in the pattern matches any character.
                    Assert.Matches(ExportFolder + "/DMA_South_[0-9]{4}_" + DateTime.Now.ToString("ddMMMyy") + ".csv", file);
                    if (item == "mitemFastPatrolAll")
                    {
                        Assert.Equal(new[] { "03123456", "03123457", "03123458" }, lines.Skip(2).Select(l => l.Substring(0, 8)).OrderBy(s => s));
                        Assert.Contains(",\"N\",10,5,", lines.First(l => l.StartsWith("03123456")));
                    }
                    else
                        Assert.Equal(new[] { "03123456" }, lines.Skip(2).Select(l => l.Substring(0, 8)));
                }
            }, () => CConfigPersisted.FastPatrolExportDataAll = true);
        }

        [Fact]
        public void Settings_PatrolWindowAndLoggingDays_AreSavedOnCloseAndReadBack()
        {
            string[] boxes = { "cb2AM", "cb3AM", "cb4AM", "cb5AM", "chkMon", "chkTue", "chkWed", "chkThu", "chkFri" };
            Run(true, (form, p4) => OnUi(form, () =>
            {
                Get<RadioButton>(form, "rbMonToFri").PerformClick();
                foreach (string box in boxes)
                    typeof(CheckBox).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Get<CheckBox>(form, box), new object[] { EventArgs.Empty });
                Get<ComboBox>(form, "cbLogStartTime").SelectedIndex = 3;
                Get<ComboBox>(form, "cbLeakConfTime").SelectedIndex = 1;
            }), () => CConfigPersisted.LSSetupLoggers = true);
            // Read after Run returns, i.e. after the form has been closed.
            byte[] saved = File.ReadAllBytes(SettingsFile);
            Assert.Equal(new byte[] { 0x0C, 0x3E, 0x04, 0, 0, 0, 0x3C, 0, 0, 0x3C, 0, 0, 0x3C, 0, 0, 0x3C, 0, 0, 0x3C, 0, 0, 0, 0, 0 }, saved);

            Run(true, (form, p4) =>
            {
                Assert.True(Get<RadioButton>(form, "rbMonToFri").Checked);
                Assert.All(boxes, box => Assert.True(Get<CheckBox>(form, box).Checked, box));
                Assert.False(Get<CheckBox>(form, "cb6AM").Checked || Get<CheckBox>(form, "chkSat").Checked);
                Assert.Equal(3, Get<ComboBox>(form, "cbLogStartTime").SelectedIndex);
                Assert.Equal(1, Get<ComboBox>(form, "cbLeakConfTime").SelectedIndex);
            }, () => { CConfigPersisted.LSSetupLoggers = true; File.WriteAllBytes(SettingsFile, saved); });
        }

        /// <summary>0x92 sent to a lifted logger: configuration bits, start, days, leak delay, then the hourly patrol
        /// window Sun..Sat (3 bytes each), as set up by the saved settings (null: none saved).</summary>
        [Theory]
        // sleep only: end of configuration + sleep, nothing else
        [InlineData(false, true, null, "92-09-2F-A9-00-00-00-00-00-00-00-00-00-00-00-00-00-00-00-00-00-00-00-00-00-00-00-00-00")]
        // set up and sleep: start 03:00 (quarter hours), Mon-Fri, 3 hours; window Mon-Fri 02-05, none on Sat and Sun
        [InlineData(true, true, "0C-3E-08-00-00-00-3C-00-00-3C-00-00-3C-00-00-3C-00-00-3C-00-00-00-00-00",
            "92-0F-2F-A9-00-0C-3E-0C-00-00-00-3C-00-00-3C-00-00-3C-00-00-3C-00-00-3C-00-00-00-00-00")]
        // set up, start 00:00 sent as 01, the 1-hour delay; window every day 00-03 but never Sunday 00:00
        [InlineData(true, false, "00-7F-00-0F-00-00-0F-00-00-0F-00-00-0F-00-00-0F-00-00-0F-00-00-0F-00-00",
            "92-07-2F-A9-00-01-7F-04-0E-00-00-0F-00-00-0F-00-00-0F-00-00-0F-00-00-0F-00-00-0F-00-00")]
        public void Multisetup_SendsTheSetupBytesOfTheOptionsAndSettings(bool setup, bool sleep, string settings, string expected)
        {
            Run(true, (form, p4) =>
            {
                // Multisetup is called directly with the serial as text, without waiting for a
                // chirp.
                Call(form, "Multisetup", "03123456");
                Until(() => Sent(p4, 0x92).Count == 1);
                // BitConverter.ToString writes dash-separated hex, the same format as the
                // InlineData strings.
                Assert.Equal(expected, BitConverter.ToString(Sent(p4, 0x92)[0]));
            }, () =>
            {
                CConfigPersisted.LSSetupLoggers = setup;
                CConfigPersisted.LSSleep = sleep;
                if (settings != null)
                    File.WriteAllBytes(SettingsFile, settings.Split('-').Select(b => Convert.ToByte(b, 16)).ToArray());
            });
        }
    }
}
