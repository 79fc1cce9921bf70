/*
 * Tests the History form, and the logger and graph classes behind it. WithHistory starts the
 * program with History on, plays the interface through Answer and discovers two loggers, whose
 * serial numbers are packed in Serial1 and Serial2. The tests then click the form's private
 * buttons and menu items, found with Field. They check the requests Sent records, the tabs, lists
 * and files produced, and the rows written to the Log table. Field, WaitUntil and Dialog are
 * internal helpers, and the last three tests call PermalogPlus and Graph directly with no program
 * running.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GraphLib;
using Xunit;

namespace Patroller2.Tests
{
    public class HistoryTests
    {
        /// <summary>
        /// Save writes here and Open reads from here; the save test deletes the folder first.
        /// </summary>
        private const string Folder = "/My Documents/Patroller History/";
        /// <summary>
        /// Three big-endian bytes each: 0x01E240 = 123456 and 0x0F4240 = 1000000, listed as
        /// 00123456 and 01000000.
        /// </summary>
        private static readonly byte[] Serial1 = { 0x01, 0xE2, 0x40 }, Serial2 = { 0x0F, 0x42, 0x40 };

        /// <summary>The interface's answer: loggers 00123456 and 01000000, three histograms each, 29 days of level and spread.</summary>
        private static byte[] Answer(byte[] request)
        {
            // The payload runs from offset 3 to the byte before last. For per-logger commands,
            // bytes 2..4 are the serial that the replies echo.
            byte[] p = request.Skip(3).Take(request.Length - 4).ToArray();
            byte[] serial = p.Skip(2).Take(3).ToArray();
            List<byte[]> replies = new List<byte[]>();
            // Discovery 'x' answers count 2 and then both serials, each preceded by a 0.
            if (p[0] == 'x')
                replies.Add(new byte[] { 0x78, 2, 0 }.Concat(Serial1).Concat(new byte[] { 0 }).Concat(Serial2).ToArray());
            else if (p[0] == 'z' && p[1] == 0xEA)
                replies.Add(new byte[] { 0x7B, 0xEB }.Concat(serial).Concat(new byte[] { 3, 0 }).ToArray());
            else if (p[0] == 0x7F)
                replies.Add(p.Take(4).Concat(new byte[] { 0, 0, 0 }).ToArray());
            else if (p[0] == 0x80)
            {
                // histogram k: 60 in bin 40+k, 40 in bin 41+k; taken at 14:30-k on 5 March
                byte[] reply = new byte[209];
                // The histogram reply echoes command and serial, with the histogram index k from
                // p[5] at offset 5. The bins start at offset 6, two bytes each, with the count in
                // the low byte: bin b is at 6 + 2b + 1.
                Array.Copy(p, reply, 4);
                reply[5] = p[5];
                reply[6 + 2 * (40 + p[5]) + 1] = 60;
                reply[6 + 2 * (41 + p[5]) + 1] = 40;
                // The last three bytes hold the packed time fields; byte 208 is the minute, 30 -
                // k.
                reply[206] = (3 << 3) | 1;
                reply[207] = (1 << 6) | 14;
                reply[208] = (byte)(30 - p[5]);
                replies.Add(reply);
            }
            else if (p[0] == 'z' && p[1] == 0xC8)
                replies.Add(new byte[] { 0x7B, 0xC9 }.Concat(serial).Concat(new byte[] { 9, 2, 40, 24 }).ToArray());
            else if (p[0] == 0x8E)
            {
                // day d: spread 10 + d % 5, level - spread 16, 13, 11, 9 in turn
                byte[] spread = Enumerable.Range(1, 28).Select(d => (byte)(10 + d % 5)).ToArray();
                // Day 1, for example: spread 10 + 1 = 11, level 11 + 13 = 24. Days 2 to 4 give
                // levels 23, 22 and 30.
                byte[] level = Enumerable.Range(1, 28).Select(d => (byte)(spread[d - 1] + new[] { 16, 13, 11, 9 }[d % 4])).ToArray();
                // Four pages: 0A and 0B carry levels of days 1-14 and 15-28, and 0C and 0D the
                // spreads; even pages start at day 1.
                for (byte page = 0x0A; page <= 0x0D; page++)
                    replies.Add(new byte[] { 0x8F, 2 }.Concat(serial).Concat(new[] { page })
                        .Concat((page < 0x0C ? level : spread).Skip(page % 2 == 0 ? 0 : 14).Take(14)).ToArray());
            }
            // Returns null for requests it doesn't know. Otherwise every reply is framed
            // separately, with a leading 0, and the frames are joined.
            return replies.Count == 0 ? null : replies.SelectMany(reply => CommsTests.Frame(new byte[] { 0 }.Concat(reply).ToArray())).ToArray();
        }

        /// <summary>The payloads the handheld sent after connecting, in hex.</summary>
        private static string[] Sent(P4Interface p4)
        {
            // Skips the request sent on connecting, and prints payloads as unspaced hex, such as
            // "7800".
            lock (p4.Requests)
                return p4.Requests.Skip(1).Select(r => BitConverter.ToString(r, 3, r.Length - 4).Replace("-", "")).ToArray();
        }

        internal static object Field(object o, string name)
        {
            // Walks up the base types, because GetField with NonPublic does not return private
            // fields declared on a base class.
            for (Type t = o.GetType(); ; t = t.BaseType)
            {
                FieldInfo field = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
                if (field != null)
                    return field.GetValue(o);
            }
        }

        internal static void WaitUntil(Form form, Func<bool> done)
        {
            // Polls every 100 ms for at most 20 seconds, running the check on the form's UI
            // thread.
            DateTime end = DateTime.Now.AddSeconds(20);
            bool result = false;
            while (!result && DateTime.Now < end)
            {
                Thread.Sleep(100);
                form.Invoke(new MethodInvoker(delegate { result = done(); }));
            }
            Assert.True(result);
        }

        /// <summary>The dialog (a MessageBox or the file dialog) that the form shows, once its loop runs.</summary>
        internal static Form Dialog(Form form, string typeName)
        {
            Form dialog = null;
            // Keeps looking, for at most about 10 seconds, until a form of that type name is open
            // and modal. Only then is its loop running and closing it safe.
            for (int i = 0; i < 100 && (dialog == null || !dialog.Modal); i++)
            {
                Thread.Sleep(100);
                form.Invoke(new MethodInvoker(delegate { dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == typeName); }));
            }
            Assert.NotNull(dialog);
            return dialog;
        }

        /// <summary>Opens History from the main menu, with the interface played by the test, and discovers the loggers.</summary>
        private static void WithHistory(Action<frmHistory, P4Interface> whileShown, bool daysToLog = false)
        {
            Device.Clean();
            // Turns History on and sets whether the 29 days of level and spread go to the
            // database.
            CConfigPersisted.History = true;
            CConfigPersisted.HistoryAdd29DayLevelSpreadToDB = daysToLog;
            using (P4Interface p4 = new P4Interface())
            {
                CommsTests.SetDefaultDevice("P4", p4.Address);
                p4.Answer = Answer;
                Assert.True(Device.RunMain<frmMain>(main =>
                {
                    CommsTests.NewInterface(main);
                    // The button is found by name through the whole control tree.
                    Button history = (Button)main.Controls.Find("btnHistory", true)[0];
                    main.BeginInvoke(new MethodInvoker(history.PerformClick));
                    frmHistory form = Device.WaitFor<frmHistory>(true);
                    // Waits for the connect-time request, which Sent skips, before discovering.
                    WaitUntil(form, () => p4.Requests.Count > 0);
                    form.Invoke(new MethodInvoker(((Button)Field(form, "btnDiscover")).PerformClick));
                    // Both loggers from the discovery reply must be listed before the test body
                    // runs.
                    WaitUntil(form, () => ((ListView)Field(form, "lvLoggers")).Items.Count == 2);
                    whileShown(form, p4);
                    form.Invoke(new MethodInvoker(form.Close));
                    // Waits until the form is gone, so the program can end.
                    Device.WaitFor<frmHistory>(false);
                }));
            }
        }

        private static List<PermalogPlus> Loggers(frmHistory form)
        {
            return (List<PermalogPlus>)Field(form, "_permalogs");
        }

        private static TabControl Tabs(frmHistory form)
        {
            return (TabControl)Field(form, "tbcAqualog");
        }

        /// <summary>Selects a discovered logger and clicks one of its buttons; waits for the graph tab.</summary>
        private static void ViewGraph(frmHistory form, int logger, string button)
        {
            // The tab count is read before the click, so the wait below can look for exactly one
            // new tab.
            int tabs = 0;
            form.Invoke(new MethodInvoker(delegate
            {
                tabs = Tabs(form).TabPages.Count;
                Tabs(form).SelectedIndex = 0;
                ((ListView)Field(form, "lvLoggers")).Items[logger].Selected = true;
                ((Button)Field(form, button)).PerformClick();
            }));
            WaitUntil(form, () => Tabs(form).TabPages.Count == tabs + 1);
        }

        [Fact]
        public void Discover_ListsTheLoggersOfTheReply()
        {
            WithHistory((form, p4) =>
            {
                ListView loggers = (ListView)Field(form, "lvLoggers");
                form.Invoke(new MethodInvoker(delegate
                {
                    Assert.Equal(new[] { "00123456", "01000000" }, loggers.Items.Cast<ListViewItem>().Select(i => i.Text));
                }));
                // Discovery sends only 'x' followed by 0.
                Assert.Equal(new[] { "7800" }, Sent(p4));
            });
        }

        [Fact]
        public void ViewAllGraphs_DrawsEveryHistogram_ViewLatest_TheNewest_XClosesTheTab()
        {
            WithHistory((form, p4) =>
            {
                ViewGraph(form, 0, "btnViewAllGraphs");
                PermalogPlus logger = Loggers(form).Single(l => l.SerialNumber == 123456);
                // bins 40..43 hold 60/100/100/40: level 41, 1%..99% spans 40..43, one histogram of three peaks at 41
                Assert.Equal(new object[] { 3, 41, 4, 33f }, new object[] { logger.NormHistogramCount, logger.Level, logger.Spread, (float)Math.Round(logger.Peak) });
                // 7F and 80 carry the serial and then 00 00 k, one 80 request per histogram 0..2.
                Assert.Equal(new[] { "7800", "81", "7AEA01E240", "7F01E240000002", "8001E2400000", "8001E2400001", "8001E2400002" }, Sent(p4));
                form.Invoke(new MethodInvoker(delegate { Assert.Equal("N: 00123456", Tabs(form).SelectedTab.Text); }));

                ViewGraph(form, 1, "btnViewLatestGraph");
                PermalogPlus latest = Loggers(form).Single(l => l.SerialNumber == 1000000);
                // View Latest reads only histogram 0: bins 40 and 41 hold 60 and 40, giving level
                // 40, spread 2 and peak 100.
                Assert.Equal(new object[] { 1, 40, 2, 100f }, new object[] { latest.NormHistogramCount, latest.Level, latest.Spread, latest.Peak });
                // Skip(7) leaves out the requests already sent by View All.
                Assert.Equal(new[] { "81", "7AEA0F4240", "7F0F4240000000", "800F42400000" }, Sent(p4).Skip(7));

                Button x = null;
                form.Invoke(new MethodInvoker(delegate { x = Tabs(form).SelectedTab.Controls.OfType<Button>().Single(); }));
                Assert.Equal("X", x.Text);
                // The X click opens a modal MessageBox, so it goes through BeginInvoke, and the
                // box is closed before the tab count is checked.
                form.BeginInvoke(new MethodInvoker(x.PerformClick));
                Device.CloseDialog(form, Dialog(form, "MessageBoxForm"));
                // The closed graph tab is gone, leaving three tabs, and the first tab is selected
                // again.
                WaitUntil(form, () => Tabs(form).TabPages.Count == 3 && Tabs(form).SelectedIndex == 0);
            });
        }

        [Fact]
        public void ViewLatest_AHistogramReplyCutShort_IsReportedIncomplete_AndStillCounted()
        {
            WithHistory((form, p4) =>
            {
                // 20 of the 100 bins, and no time
                p4.Answer = request => request[3] == 0x80
                    ? CommsTests.Frame(new byte[] { 0 }.Concat(request.Skip(3).Take(6)).Concat(new byte[40]).ToArray())
                    : Answer(request);
                ListView loggers = (ListView)Field(form, "lvLoggers");
                form.BeginInvoke(new MethodInvoker(delegate
                {
                    loggers.Items[1].Selected = true;
                    ((Button)Field(form, "btnViewLatestGraph")).PerformClick();
                }));
                Form box = Dialog(form, "MessageBoxForm");
                Assert.Equal(CResourceHandler.Instance.NameText("Grph_HistIncomplete_Msg"), Field(box, "msgbox_text"));
                Device.CloseDialog(form, box);
                // The logger's histogram count column still shows 1 for the short histogram.
                WaitUntil(form, () => loggers.Items[1].SubItems[2].Text == "1");
                Device.CloseDialog(form, Dialog(form, "MessageBoxForm"));    // the graph of 20 bins is not drawn
            });
        }

        [Fact]
        public void SaveAsCsvAndAq_WriteTheFiles_OpenDrawsTheSavedGraph()
        {
            if (Directory.Exists(Folder))
                Directory.Delete(Folder, true);
            WithHistory((form, p4) =>
            {
                ViewGraph(form, 0, "btnViewAllGraphs");
                // Each save shows a MessageBox that must be closed before the next save.
                foreach (string item in new[] { "mitemSave", "mitemSaveAsAQ80" })
                {
                    form.BeginInvoke(new MethodInvoker(((MenuItem)Field(form, item)).PerformClick));
                    Device.CloseDialog(form, Dialog(form, "MessageBoxForm"));
                }
                // Both names use today's date with the full month name; the CSV name also starts
                // with N.
                string name = "00123456_" + DateTime.Now.ToString("ddMMMMyy");
                string[] csv = File.ReadAllLines(Folder + "N" + name + ".csv");
                Assert.Equal("History V1.0", csv[0]);
                Assert.StartsWith("14:30:00 05/03/", csv[1]);
                // Column 0 is the time, so bin b is column b + 1, and bins 40 and 41 of histogram
                // 0 are columns 41 and 42.
                Assert.Equal(new[] { "60", "40" }, csv[1].Split(',').Skip(41).Take(2));
                Assert.StartsWith("14:28:00 05/03/", csv[3]);
                byte[] aq = File.ReadAllBytes(Folder + name + ".aql");
                // Everything before the last 800 bytes is read as ASCII header text.
                string header = System.Text.Encoding.ASCII.GetString(aq, 0, aq.Length - 800);
                Assert.Contains("[GRAPHS]\n3\n", header);
                Assert.EndsWith("[IDENT]\n00123456\n[LOG DATA]\n", header);
                // Reads two 16-bit big-endian counts at offset 80 of the block that starts 600
                // bytes from the end: 60 and then 40.
                Assert.Equal(new byte[] { 0, 60, 0, 40 }, aq.Skip(aq.Length - 600 + 80).Take(4));

                // Open... the saved CSV: the same graph; a file whose last line ends it is read to the end
                File.WriteAllText(Folder + "N00654321_01May24.csv", "History V1.0\n" + csv[1] + "\n" + csv[2]);
                Bitmap downloaded = null;
                foreach (string file in new[] { "N" + name + ".csv", "N00654321_01May24.csv" })
                {
                    form.Invoke(new MethodInvoker(delegate
                    {
                        // The bitmap of the downloaded graph is taken only on the first pass,
                        // before tab 0 is selected.
                        downloaded = downloaded ?? (Bitmap)Tabs(form).SelectedTab.Controls.OfType<PictureBox>().Single().Image;
                        Tabs(form).SelectedIndex = 0;
                    }));
                    form.BeginInvoke(new MethodInvoker(((MenuItem)Field(form, "mitemOpen")).PerformClick));
                    // The Open menu shows a file dialog; its private name box is filled and its
                    // Open button pressed.
                    Dialog(form, "DialogForm");
                    form.Invoke(new MethodInvoker(delegate
                    {
                        object fileDialog = Field(form, "openFileDialog");
                        ((Control)Field(fileDialog, "fileNameComboBox")).Text = file;
                        ((Button)Field(fileDialog, "openSaveButton")).PerformClick();
                    }));
                    // A graph tab is selected once the file has been read.
                    WaitUntil(form, () => Tabs(form).SelectedIndex > 0);
                }
                form.Invoke(new MethodInvoker(delegate
                {
                    // Tab 3 holds the graph opened from the first file; every third pixel must
                    // match the downloaded graph.
                    Bitmap opened = (Bitmap)Tabs(form).TabPages[3].Controls.OfType<PictureBox>().Single().Image;
                    for (int x = 0; x < opened.Width; x += 3)
                        for (int y = 0; y < opened.Height; y += 3)
                            Assert.Equal(downloaded.GetPixel(x, y), opened.GetPixel(x, y));
                }));
                // The second file has two histogram lines, so its logger counts 2.
                Assert.Equal(2, Loggers(form).Single(l => l.SerialNumber == 654321).NormHistogramCount);
            });
        }

        [Fact]
        public void DownloadLandS_FillsTheTable_PipeTypeChangesTheVerdicts_DaysGoToTheLog()
        {
            WithHistory((form, p4) =>
            {
                ListView table = (ListView)Field(form, "lstLevelSpread");
                form.Invoke(new MethodInvoker(delegate
                {
                    ((ListView)Field(form, "lvLoggers")).Items[0].Selected = true;
                    Tabs(form).SelectedIndex = 1;
                    ((Button)Field(form, "btnDownloadLandS")).PerformClick();
                }));
                // The table has three rows: levels, spreads and leak verdicts.
                WaitUntil(form, () => table.Items.Count == 3);
                string leak = CResourceHandler.Instance.NameText("Gen_Lk_Str"), none = CResourceHandler.Instance.NameText("Gen_NoLk_Str");
                // days 0..4 differ by 16, 13, 11, 9, 16: pipe Normal, Plastic, Sensitive call a leak above 15, 12, 10
                string[][] verdicts = { new[] { leak, none, none, none, leak }, new[] { leak, leak, none, none, leak }, new[] { leak, leak, leak, none, leak } };
                form.Invoke(new MethodInvoker(delegate
                {
                    // Day 0 comes from the 0xC8 reply and days 1 to 4 from page 0A.
                    Assert.Equal(new[] { "40", "24", "23", "22", "30" }, table.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Take(5).Select(i => i.Text));
                }));
                // Changing the pipe type refreshes the verdict row at once on the UI thread.
                for (int pipe = 0; pipe < 3; pipe++)
                    form.Invoke(new MethodInvoker(delegate
                    {
                        ((ComboBox)Field(form, "cbPipeType")).SelectedIndex = pipe;
                        Assert.Equal(verdicts[pipe], table.Items[2].SubItems.Cast<ListViewItem.ListViewSubItem>().Take(5).Select(i => i.Text));
                    }));
                // 29 days are logged: day 0 plus 28 from the pages. The row with spread 24 is day
                // 0, at level 40.
                Assert.Equal(29L, Convert.ToInt64(Device.Scalar("SELECT COUNT(*) FROM Log WHERE SerialNumber = 123456")));
                Assert.Equal(40L, Convert.ToInt64(Device.Scalar("SELECT Level FROM Log WHERE Spread = 24")));
            }, true);
        }

        private static PermalogHistogram Histogram(HistogramType type, params int[] binAndCount)
        {
            // 100 zero bins, with bin and count given in pairs.
            List<int> data = new List<int>(new int[100]);
            for (int i = 0; i < binAndCount.Length; i += 2)
                data[binAndCount[i]] = binAndCount[i + 1];
            PermalogHistogram histogram = new PermalogHistogram(type);
            histogram.SetData(data);
            return histogram;
        }

        [Fact]
        public void LevelAndSpread_ComeFromTheSummedBinsOfOneType()
        {
            PermalogPlus logger = new PermalogPlus(123456);
            logger.AddHistogram(Histogram(HistogramType.Normal, 40, 60, 41, 30, 42, 10));
            logger.AddHistogram(Histogram(HistogramType.Normal, 40, 20, 41, 50, 42, 30));
            logger.AddHistogram(Histogram(HistogramType.Aqualog, 90, 100));

            // totals 80/80/40: the first highest bin is the level, 1%..99% of the samples span the spread
            logger.CalculateLevelAndSpread(HistogramType.Normal);
            Assert.Equal(new object[] { 40, 3, 80, 200, 40f, 50f },
                new object[] { logger.Level, logger.Spread, logger.HighSamples, logger.TotalSamples, logger.SamplesP, logger.Peak });

            // Only the Aqualog histogram counts now: one bin at 90 gives level 90 and spread 1.
            logger.CalculateLevelAndSpread(HistogramType.Aqualog);
            Assert.Equal(new object[] { 90, 1, 100f }, new object[] { logger.Level, logger.Spread, logger.Peak });

            logger.DeleteHistograms();
            // With no histograms, level, spread and peak are all zero.
            logger.CalculateLevelAndSpread(HistogramType.Normal);
            Assert.Equal(new object[] { 0, 0, 0f }, new object[] { logger.Level, logger.Spread, logger.Peak });
        }

        [Fact]
        public void Graph_RefusesMissingOrTooMuchData_AndDrawsItsTexts()
        {
            Bitmap bitmap = new Bitmap(240, 200);
            Graphics g = Graphics.FromImage(bitmap);
            Graph graph = new Graph("x", "y", "z", new Rectangle(0, 0, 240, 200));
            // An empty list is refused by setData; drawing with no Graphics, or before any data is
            // set, is refused by drawGraph.
            Assert.Throws<NullDataException>(() => graph.setData(new List<int[]>()));
            Assert.Throws<NullGraphicsException>(() => graph.drawGraph(null));
            Assert.Throws<NoDataException>(() => graph.drawGraph(g));

            List<int[]> data = new List<int[]>();
            // 30 histograms of 100 bins are accepted and drawn.
            for (int i = 0; i < 30; i++)
                data.Add(new int[100]);
            data[0][50] = 9;
            graph.setData(data);
            graph.setTextColour(Color.Black);
            graph.setTextLeft1("Level 50dB");
            graph.drawGraph(g);
            bool textDrawn = false;
            // Searches the top-left band, x below 120 and y from 7 to 13, for a dark pixel from
            // the black text.
            for (int x = 0; x < 120 && !textDrawn; x++)
                for (int y = 7; y < 14 && !textDrawn; y++)
                    textDrawn = bitmap.GetPixel(x, y).GetBrightness() < 0.3f;
            Assert.True(textDrawn);

            // A 31st histogram is still taken by setData, but drawGraph refuses it.
            data.Add(new int[100]);
            graph.setData(data);
            Assert.Throws<DataExceedsMaximumException>(() => graph.drawGraph(g));
        }
    }
}
