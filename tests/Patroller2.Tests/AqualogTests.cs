/*
 * Drives the Aqualog form end to end against a P4Interface that the test plays, checking what the
 * form shows and the exact payloads it sends. WithAqualog sets the persisted configuration, opens
 * the form from the main menu, discovers two loggers and selects the first before each test body
 * runs, then closes the form in a finally block. Answer builds every reply the interface gives,
 * and Sent turns the recorded requests back into hex payloads for string comparison. Buttons that
 * open a message box are clicked through BeginInvoke and the box is answered afterwards, since
 * Invoke would not return while the modal box is up.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Patroller2.UI;
using Xunit;

namespace Patroller2.Tests
{
    public class AqualogTests
    {
        /// <summary>
        /// Folder where Save and Save as AQ80 write; the save test deletes it first so only this
        /// run's files are read.
        /// </summary>
        private const string Folder = "/My Documents/Patroller Aqualog/";
        /// <summary>
        /// Three-byte serials: 0x01E240 is 123456 and 0x0F4240 is 1000000, listed by the form as
        /// "00123456" and "01000000".
        /// </summary>
        private static readonly byte[] Serial1 = { 0x01, 0xE2, 0x40 }, Serial2 = { 0x0F, 0x42, 0x40 };

        /// <summary>The interface's answer: loggers 00123456 and 01000000, in Aqualog mode, three Aqualog histograms each.</summary>
        private static byte[] Answer(byte[] request)
        {
            // Drops the 3-byte frame header and the one trailing byte, leaving the payload whose
            // first byte picks the reply; Sent unwraps requests the same way.
            byte[] p = request.Skip(3).Take(request.Length - 4).ToArray();
            // For logger commands the serial follows the two command bytes, and replies echo it so
            // each logger answers for itself.
            byte[] serial = p.Skip(2).Take(3).ToArray();
            byte[] reply = null;
            // A command matched by none of these branches leaves reply null, and null is returned
            // instead of a frame.
            if (p[0] == 0x78)
                reply = new byte[] { 0x78, 2, 0 }.Concat(Serial1).Concat(new byte[] { 0 }).Concat(Serial2).ToArray();
            else if (p[0] == 0x7A && p[1] == 0xC8)
                reply = new byte[] { 0x7B, 0xC9 }.Concat(serial).Concat(new byte[] { 7, 0, 0, 0, 0, 0, 0, 0xAA }).ToArray();
            else if (p[0] == 0x7A && p[1] == 0xCA)
                reply = new byte[] { 0x7B, 0xCB }.Concat(serial).Concat(new byte[] { 7 }).ToArray();
            else if (p[0] == 0x7A && p[1] == 0xEC)
                reply = new byte[] { 0x7B, 0xED }.Concat(serial).ToArray();
            else if (p[0] == 0x7A && p[1] == 0xEA)
                reply = new byte[] { 0x7B, 0xEB }.Concat(serial).Concat(new byte[] { 0, 3 }).ToArray();
            else if (p[0] == 0x7F)
                reply = p.Take(4).Concat(new byte[] { 0, 0, 0 }).ToArray();
            else if (p[0] == 0x80)
            {
                // histogram k: 60 in bin 40+k, 40 in bin 41+k; taken at 14:30-k on 5 March
                reply = new byte[209];
                // Echoes the command, serial and histogram index p[5] at the head of the reply.
                Array.Copy(p, reply, 6);
                // Bins are 2 bytes each from offset 6 with the count in the second byte: for k =
                // 0, bin 40 is reply[87] = 60 and bin 41 is reply[89] = 40.
                reply[6 + 2 * (40 + p[5]) + 1] = 60;
                reply[6 + 2 * (41 + p[5]) + 1] = 40;
                // 100 two-byte bins fill offsets 6 to 205, so the time stamp takes the last three
                // of the 209 bytes; the minute byte 30 - k gives each histogram its own time.
                reply[206] = (3 << 3) | 1;
                reply[207] = (1 << 6) | 14;
                reply[208] = (byte)(30 - p[5]);
            }
            // A zero byte goes ahead of the reply payload before CommsTests.Frame wraps it.
            return reply == null ? null : CommsTests.Frame(new byte[] { 0 }.Concat(reply).ToArray());
        }

        /// <summary>The payloads the handheld sent after connecting, in hex.</summary>
        private static string[] Sent(P4Interface p4)
        {
            // Skips the first request, the one sent on connecting, and reads the list under its
            // lock since requests may still be arriving.
            lock (p4.Requests)
                return p4.Requests.Skip(1).Select(r => BitConverter.ToString(r, 3, r.Length - 4).Replace("-", "")).ToArray();
        }

        private static T Get<T>(frmAqualog form, string name)
        {
            return (T)HistoryTests.Field(form, name);
        }

        /// <summary>Runs an action on the form's thread.</summary>
        private static void OnUI(Form form, MethodInvoker action)
        {
            form.Invoke(action);
        }

        /// <summary>Presses a button of the MessageBox that the form shows until the box has gone.</summary>
        private static void Press(Form form, string button)
        {
            Form box = HistoryTests.Dialog(form, "MessageBoxForm");
            // Up to 30 clicks 300 ms apart, about 9 seconds, stopping once the box is hidden.
            for (int i = 0; i < 30 && box.Visible; i++)
            {
                // Matches by caption, so the box must show a button with exactly that text.
                OnUI(form, delegate { box.Controls.OfType<Button>().First(b => b.Text == button).PerformClick(); });
                Thread.Sleep(300);
            }
        }

        /// <summary>Opens Aqualog from the main menu, with the interface played by the test, discovers the loggers and selects the first.</summary>
        private static void WithAqualog(Action<frmAqualog, P4Interface> whileShown, bool restrictLogs = false)
        {
            Device.Clean();
            // Aqualog is on with histogram deletion allowed; restrictLogs turns on the 10-5-1
            // restriction and turns off minute-level logging time, or the reverse.
            CConfigPersisted.Aqualog = true;
            CConfigPersisted.AqualogAllowDeleteHistograms = true;
            CConfigPersisted.AqualogRestrictLogsTo10_5_1 = restrictLogs;
            CConfigPersisted.AqualogLoggingTimeMinute = !restrictLogs;
            using (P4Interface p4 = new P4Interface())
            {
                // Makes the test's interface the default P4 device, so the form connects to it.
                CommsTests.SetDefaultDevice("P4", p4.Address);
                p4.Answer = Answer;
                Assert.True(Device.RunMain<frmMain>(main =>
                {
                    CommsTests.NewInterface(main);
                    Button aqualog = (Button)main.Controls.Find("btnAqualog", true)[0];
                    // BeginInvoke lets the test thread go on to wait for the form the click opens.
                    main.BeginInvoke(new MethodInvoker(aqualog.PerformClick));
                    frmAqualog form = Device.WaitFor<frmAqualog>(true);
                    try
                    {
                        // Waits for the request sent on connecting, which Sent skips, before
                        // discovering.
                        HistoryTests.WaitUntil(form, () => p4.Requests.Count > 0);
                        OnUI(form, Get<Button>(form, "btnDiscoverAq").PerformClick);
                        ListView loggers = Get<ListView>(form, "lvLoggers");
                        // Discover Aq sends 7802; the 0x78 reply lists the two serials.
                        HistoryTests.WaitUntil(form, () => loggers.Items.Count == 2);
                        OnUI(form, delegate { loggers.Items[0].Selected = true; });
                        whileShown(form, p4);
                    }
                    finally
                    {
                        // Closing in finally leaves no form open for the next test even when an
                        // assertion fails.
                        OnUI(form, form.Close);
                        Device.WaitFor<frmAqualog>(false);
                    }
                }));
            }
        }

        /// <summary>Downloads the first logger's histograms and shows their graph.</summary>
        private static void DownloadAndGraph(frmAqualog form)
        {
            OnUI(form, Get<Button>(form, "btnDownload").PerformClick);
            // The count reaches 3 only after all three 0x80 histogram replies are taken in.
            HistoryTests.WaitUntil(form, () => Get<List<PermalogPlus>>(form, "_permalogs")[0].AqHistogramCount == 3);
            OnUI(form, Get<Button>(form, "btnGraph").PerformClick);
            // One tab page per downloaded histogram.
            HistoryTests.WaitUntil(form, () => Get<TabControl>(form, "tbcAqualog").TabPages.Count == 3);
        }

        [Fact]
        public void DiscoverAndStatus_ListTheLoggersAndTheirMode_LogsRestrictedTo10_5_1()
        {
            WithAqualog((form, p4) =>
            {
                ListView loggers = Get<ListView>(form, "lvLoggers");
                // Discover sends 7800 where Discover Aq sent 7802; both get the same two-logger
                // reply.
                OnUI(form, Get<Button>(form, "btnDiscover").PerformClick);
                OnUI(form, delegate { Assert.Equal(new[] { "00123456", "01000000" }, loggers.Items.Cast<ListViewItem>().Select(i => i.Text)); });
                // Waiting for the second entry keeps the status request third in the assertion
                // below.
                HistoryTests.WaitUntil(form, () => Sent(p4).Length == 2);
                OnUI(form, delegate { loggers.Items[1].Selected = true; });
                OnUI(form, Get<MenuItem>(form, "mitemGetStatus").PerformClick);
                HistoryTests.WaitUntil(form, () => loggers.Items[1].SubItems[3].Text == "A");
                // 7AC8 carries the serial of the second, selected logger, 0F4240.
                Assert.Equal(new[] { "7802", "7800", "7AC80F424007" }, Sent(p4));
                // the administrator's default: logging fixed at 10 logs of 5 minutes, 1 minute apart, on the quarter hour
                OnUI(form, delegate
                {
                    // With restrictLogs set, duration, logs per day and start minute cannot be
                    // edited.
                    Assert.False(Get<ComboBox>(form, "cbLogDuration").Enabled || Get<NumericUpDown>(form, "nudLogPerDay").Enabled);
                    Assert.False(Get<NumericUpDown>(form, "nudLogStartMin").Enabled);
                });
            }, true);
        }

        [Fact]
        public void Send_ProgramsTheLoggerFromTheFields_SundayMidnightRefused_DefaultAndStop()
        {
            WithAqualog((form, p4) =>
            {
                ComboBox day = Get<ComboBox>(form, "cbLogDay");
                NumericUpDown hour = Get<NumericUpDown>(form, "nudLogStartHour"), minute = Get<NumericUpDown>(form, "nudLogStartMin");
                NumericUpDown logsPerDay = Get<NumericUpDown>(form, "nudLogPerDay"), days = Get<NumericUpDown>(form, "nudNoLogDays");
                OnUI(form, delegate
                {
                    Get<TabControl>(form, "tbcAqualog").SelectedIndex = 1;
                    // Index 0 with hour 0 is Sunday midnight, which the form refuses by raising
                    // the minute's minimum to 15 and moving the value up to it.
                    day.SelectedIndex = 0;
                    hour.Value = 0;
                    Assert.Equal(new[] { 15m, 15m }, new[] { minute.Minimum, minute.Value });
                    day.SelectedIndex = 3;
                    hour.Value = 6;
                    minute.Value = 30;
                    Get<ComboBox>(form, "cbLogDuration").SelectedIndex = 2;
                    Get<ComboBox>(form, "cbnudLogInterval").SelectedIndex = 3;
                    logsPerDay.Value = 12;
                    days.Value = 2;
                });
                // Send shows a message box, so the click goes through BeginInvoke and Press
                // answers OK.
                form.BeginInvoke(new MethodInvoker(Get<Button>(form, "btnSendAqualogSetup").PerformClick));
                Press(form, "OK");
                Label info = Get<Label>(form, "lblLoggerInfo");
                // In the payload checked next, 03 is day index 3, 1A is 26 = 6 × 4 + 2 for 06:30,
                // 0C is 12 logs a day and 02 is 2 days.
                HistoryTests.WaitUntil(form, () => info.Text == "00123456: success");
                // Wednesday, 06:30 = 26 quarter hours, 15 minutes every 30 minutes, 12 a day, 2 days
                Assert.Equal("7ACA01E240070007031A0F0F0C02AC", Sent(p4).Last());

                OnUI(form, Get<Button>(form, "btnAqDefault").PerformClick);
                OnUI(form, delegate
                {
                    // Day indexes follow DayOfWeek, Sunday being 0, and the default picks
                    // tomorrow.
                    Assert.Equal((int)DateTime.Now.AddDays(1).DayOfWeek, day.SelectedIndex);
                    Assert.Equal(new[] { 1m, 0m, 10m }, new[] { hour.Value, minute.Value, logsPerDay.Value });
                    Assert.Equal(0, Get<ComboBox>(form, "cbLogDuration").SelectedIndex);
                });
                OnUI(form, Get<Button>(form, "btnStopAqualog").PerformClick);
                // Stop sends the same 7ACA command for the logger with a shorter body.
                HistoryTests.WaitUntil(form, () => Sent(p4).Last() == "7ACA01E24007060100");
            });
        }

        [Fact]
        public void DownloadAndGraph_FetchTheHistograms_DeleteSendsItsRequest()
        {
            WithAqualog((form, p4) =>
            {
                DownloadAndGraph(form);
                // Skip(1) also drops Discover Aq's 7802; then one 0x80 request per histogram, its
                // last byte counting 00 to 02.
                Assert.Equal(new[] { "81", "7AEA01E240", "7F01E240010002", "8001E2400100", "8001E2400101", "8001E2400102" }, Sent(p4).Skip(1));
                PermalogPlus logger = Get<List<PermalogPlus>>(form, "_permalogs")[0];
                // Level and Spread expected for the bins Answer builds.
                Assert.Equal(new object[] { 41, 4 }, new object[] { logger.Level, logger.Spread });
                OnUI(form, delegate { Assert.Equal("Aq: 00123456", Get<TabControl>(form, "tbcAqualog").SelectedTab.Text); });

                // Delete also confirms through a message box, hence BeginInvoke and Press.
                form.BeginInvoke(new MethodInvoker(Get<MenuItem>(form, "mitemDeleteHist").PerformClick));
                Press(form, "OK");
                Label message = Get<Label>(form, "lblAqualogDownloadMsg");
                HistoryTests.WaitUntil(form, () => message.Text == "00123456: histogram overwritten");
                Assert.Equal("7AEC01E240ED", Sent(p4).Last());
            });
        }

        [Fact]
        public void SaveAndSaveAsAQ80_WriteTheFiles_OpenDrawsTheSavedCsv()
        {
            if (Directory.Exists(Folder))
                Directory.Delete(Folder, true);
            WithAqualog((form, p4) =>
            {
                DownloadAndGraph(form);
                foreach (string item in new[] { "mitemSave", "mitemSaveAsAQ80" })
                {
                    form.BeginInvoke(new MethodInvoker(Get<MenuItem>(form, item).PerformClick));
                    // Each save shows a message box that CloseDialog dismisses before the next
                    // save starts.
                    Device.CloseDialog(form, HistoryTests.Dialog(form, "MessageBoxForm"));
                }
                // ddMMMMyy gives the day, the full month name and a two-digit year.
                string name = "00123456_" + DateTime.Now.ToString("ddMMMMyy");
                string[] csv = File.ReadAllLines(Folder + "A" + name + ".csv");
                // Substring(0, 15) leaves the year out of the time of histogram 0.
                Assert.Equal(new[] { "Aqualog V1.01", "14:30:00 05/03/" }, new[] { csv[0], csv[1].Substring(0, 15) });
                // Values 60 and 40 appear as fields 43 and 44 of this row.
                Assert.Equal(new[] { "60", "40" }, csv[3].Split(',').Skip(43).Take(2));
                byte[] aq = File.ReadAllBytes(Folder + name + ".aql");
                // The last 800 bytes of the .aql are left out of the text check; the text before
                // them ends with the ident and log data headers.
                Assert.EndsWith("[IDENT]\n00123456\n[LOG DATA]\n", System.Text.Encoding.ASCII.GetString(aq, 0, aq.Length - 800));

                // Open... the saved CSV: the same graph, its last histogram too
                TabControl tabs = Get<TabControl>(form, "tbcAqualog");
                Bitmap downloaded = null;
                OnUI(form, delegate
                {
                    // The tab selected after graphing holds the last histogram; its image is kept
                    // to compare with the reopened file.
                    downloaded = (Bitmap)tabs.SelectedTab.Controls.OfType<PictureBox>().Single().Image;
                    tabs.SelectedIndex = 0;
                });
                form.BeginInvoke(new MethodInvoker(Get<MenuItem>(form, "mitemOpen").PerformClick));
                HistoryTests.Dialog(form, "DialogForm");
                OnUI(form, delegate
                {
                    // The open-file dialog's private controls are set by reflection to pick the
                    // saved CSV.
                    object fileDialog = HistoryTests.Field(form, "openFileDialog");
                    ((Control)HistoryTests.Field(fileDialog, "fileNameComboBox")).Text = "A" + name + ".csv";
                    ((Button)HistoryTests.Field(fileDialog, "openSaveButton")).PerformClick();
                });
                // Opening adds a fourth tab after the three downloaded ones.
                HistoryTests.WaitUntil(form, () => tabs.TabPages.Count == 4);
                OnUI(form, delegate
                {
                    Bitmap opened = (Bitmap)tabs.TabPages[3].Controls.OfType<PictureBox>().Single().Image;
                    // Every third pixel in each direction must match, so the CSV round trip draws
                    // the same graph.
                    for (int x = 0; x < opened.Width; x += 3)
                        for (int y = 0; y < opened.Height; y += 3)
                            Assert.Equal(downloaded.GetPixel(x, y), opened.GetPixel(x, y));
                });
            });
        }

        [Fact]
        public void HelpLink_ShowsTheAqualogPage_DismissClosesIt()
        {
            WithAqualog((form, p4) =>
            {
                LinkLabel link = Get<LinkLabel>(form, "linkHelp");
                // Control.OnClick is protected, so it is invoked by reflection to raise the link's
                // click.
                form.BeginInvoke(new MethodInvoker(delegate { typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(link, new object[] { EventArgs.Empty }); }));
                OnlineHelp help = Device.WaitFor<OnlineHelp>(true);
                try
                {
                    Assert.NotNull(help);
                    string text = null;
                    OnUI(help, delegate { text = ((TextBox)HistoryTests.Field(help, "helpContentTextBox")).Text; });
                    Assert.Contains("Discover Aq lists the Aqualog loggers.", text);
                    Assert.DoesNotContain("<", text);
                    Thread.Sleep(500);
                    OnUI(help, ((MenuItem)HistoryTests.Field(help, "menuItemDismiss")).PerformClick);
                    // WaitFor returns null once the help window has gone.
                    Assert.Null(Device.WaitFor<OnlineHelp>(false));
                }
                finally
                {
                    // If an assertion failed before Dismiss, the help window is closed here so it
                    // does not outlive the test.
                    if (Device.Find<OnlineHelp>() != null)
                        Device.CloseDialog(form, help);
                }
            });
        }
    }
}
