/*
 * Drives the Data Analysis form and the DMA exports end to end. Each test goes through Run, which
 * cleans the handheld, seeds four loggers and their readings, opens the form from the main menu
 * and closes it afterwards. Private fields and handlers are reached by reflection (Get) and
 * touched on the form's thread with Invoke, while menu items are clicked with BeginInvoke, so a
 * dialog they open doesn't hold the test thread. Rows reads the grid through its binding source,
 * Filter picks a combo entry and returns the rows it leaves, and SaveExport answers the file
 * dialog and the confirming message, then reads back and deletes the CSV. Guard closes whatever a
 * failing step leaves open before rethrowing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Patroller2.Tests
{
    /// <summary>
    /// Data Analysis (frmDatabase) and the DMA export (FormDataExport), opened from the main menu. DMA South holds
    /// 03123456 (readings today 40/8 L and yesterday 21/10 N), 03123457 (today 30/16 N) and 05000001 (none);
    /// North holds 04200001 (today 50/10 L).
    /// </summary>
    public class DatabaseTests
    {
        /// <summary>
        /// Dates in the form the export writes reading dates in; they are worked out once, when the
        /// class is first used, and compared with readings Seed stamps with the current time.
        /// </summary>
        static readonly string Today = DateTime.Now.ToString("yyyy/MM/dd"), Yesterday = DateTime.Now.AddDays(-1).ToString("yyyy/MM/dd");

        /// <summary>
        /// Reads a private instance field by name; a wrong name makes GetField return null, so
        /// GetValue throws, and a wrong T throws InvalidCastException.
        /// </summary>
        static T Get<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        /// <summary>
        /// Invoke waits until the action has run on the form's thread, so use it only for steps
        /// that open no modal dialog.
        /// </summary>
        static void OnUi(Form form, Action action) { form.Invoke(action); }

        /// <summary>
        /// BeginInvoke only posts the click, so a handler that shows a modal dialog or message box
        /// doesn't block the test thread; the caller then waits for that dialog, for example with
        /// Dialog or WaitFor.
        /// </summary>
        static void Click(Form form, string menuItem) { form.BeginInvoke(new MethodInvoker(Get<MenuItem>(form, menuItem).PerformClick)); }

        /// <summary>
        /// The program's own text for a resource key, so assertions compare with what the program
        /// shows rather than with a literal.
        /// </summary>
        static string T(string key) { return CResourceHandler.Instance.NameText(key); }

        /// <summary>The rows the grid shows, in its order: serial, then leak status where the table has one.</summary>
        static string Rows(frmDatabase form)
        {
            // The serial goes through Int64, so 03123456 reads as 3123456. A reading row gives
            // "3123456L", and a Permalog-only view, such as the missed filters, gives a bare
            // "5000001".
            return (string)form.Invoke(new Func<string>(() => string.Join(" ", Get<BindingSource>(form, "logBindingSource").Cast<DataRowView>()
                .Select(r => Convert.ToInt64(r["SerialNumber"]) + (r.DataView.Table.Columns.Contains("LeakStatus") ? (string)r["LeakStatus"] : "")))));
        }

        /// <summary>Taps a row of the grid (its serial) and waits for the program to make it the current one.</summary>
        static void TapRow(frmDatabase form, int row)
        {
            // A real tap through the display, so the grid's own mouse handling moves the current
            // row; setting Position directly would skip that.
            Device.TapCell(Get<DataGrid>(form, "logDataGrid"), row, 0);
            CommsTests.Until(() => (int)form.Invoke(new Func<int>(() => Get<BindingSource>(form, "logBindingSource").Position)) == row);
        }

        static string Filter(frmDatabase form, int option)
        {
            // Option numbers as these tests use them: 0 leak only, 1 by serial, 2 missed, 3 all, 4
            // by DMA, 5 missed by DMA, and 6 to 8 the pipe types. Rows is read as soon as Invoke
            // returns.
            OnUi(form, () => Get<ComboBox>(form, "cbSelectRecords").SelectedIndex = option);
            return Rows(form);
        }

        /// <summary>The open form whose type is named so (MessageBoxForm, the file dialog's DialogForm), once it shows.</summary>
        static Form Dialog(string typeName)
        {
            // Polls 150 times at 100 ms, about 15 s, before throwing TimeoutException.
            for (int i = 0; i < 150; i++)
            {
                // ToList copies the open forms first, so the search runs over a fixed list while
                // the program's thread may open or close forms. Only a visible form matches, and
                // only by its type name.
                Form found = Application.OpenForms.Cast<Form>().ToList().FirstOrDefault(f => f.GetType().Name == typeName && f.Visible);
                if (found != null)
                    return found;
                Thread.Sleep(100);
            }
            throw new TimeoutException(typeName + " did not show");
        }

        /// <summary>Answers a message box with its first button (OK, Yes); returns its text.</summary>
        static string CloseMessageBox()
        {
            Form box = Dialog("MessageBoxForm");
            // The text is read before the box is answered.
            string text = Get<string>(box, "msgbox_text");
            box.Invoke(new MethodInvoker(Get<Button[]>(box, "buttons")[0].PerformClick));
            // Waits until the box has hidden, so the next step doesn't find this box still open.
            Assert.True(CommsTests.Until(() => !box.Visible));
            return text;
        }

        /// <summary>Saves an export under the name it offers (DMA_name_HHmm_ddMMMyy.csv) and closes its "created" message
        /// (Filtered shows none); returns the file's lines, once it holds the loggers' lines.</summary>
        static string[] SaveExport(string name, int loggers, bool created = true)
        {
            Form save = Dialog("DialogForm");
            // Searches every nested control of the dialog. '&' is removed because it marks a
            // button's mnemonic and isn't shown.
            save.Invoke(new MethodInvoker(() => Controls(save).OfType<Button>().First(b => b.Text.Replace("&", "") == "Save").PerformClick()));
            // The Filtered export shows no "created" message, so its callers pass created false to
            // skip answering one.
            if (created)
                Assert.Contains(".csv " + T("DB_CSV_Fin"), CloseMessageBox());
            string file = null;
            string[] lines = null;
            // Waits for exactly one matching file that holds a title line, a header line and one
            // line per logger, for example 2 + 3 = 5 for All. SingleOrDefault throws if two files
            // match, so the file is deleted at once to keep later exports with the same name
            // single.
            Assert.True(CommsTests.Until(() => (file = Directory.GetFiles("/My Documents/Patroller Export", "DMA_" + name + "_*.csv").SingleOrDefault()) != null
                && (lines = File.ReadAllLines(file)).Length == 2 + loggers));
            File.Delete(file);
            // Only the path string is checked here: four digits for the time, then today's date as
            // ddMMMyy.
            Assert.Matches("DMA_" + name + "_[0-9]{4}_" + DateTime.Now.ToString("ddMMMyy") + ".csv$", file);
            Assert.Equal("\"Lantero Environmental Patroller V6.2.0\"", lines[0]);
            return lines;
        }

        static IEnumerable<Control> Controls(Control parent)
        {
            // Depth first: each child comes before its own descendants.
            return parent.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(Controls(child)));
        }

        /// <summary>
        /// Runs only once the program is running, since Clean deleted the database file. Only
        /// 3123456 gets a deployment TimeDate.
        /// </summary>
        static void Seed()
        {
            Device.Scalar("INSERT INTO Area (DMA) VALUES ('North'), ('South')");
            Device.Scalar("INSERT INTO Permalog (SerialNumber, Location, Address1, AdditionalInfo, Address2, DMA, TimeDate) VALUES " +
                "(3123456, '0012', '1 High St', 'by the gate', '51.5/-0.1', 'South', '2026-11-01 10:00:00'), (3123457, '0013', '3 High St', '', '', 'South', NULL), " +
                "(5000001, '0020', '9 High St', '', '', 'South', NULL), (4200001, '0100', '1 Low Rd', '', '', 'North', NULL)");
            Device.Scalar("INSERT INTO Log (GUID, SerialNumber, Level, Spread, LeakStatus, TimeDate) VALUES " +
                "('6f0c1d2e-0000-0000-0000-000000000001', 3123456, 40, 8, 'L', GETDATE()), ('6f0c1d2e-0000-0000-0000-000000000002', 3123456, 21, 10, 'N', datetime('now', 'localtime', '-1 day')), " +
                "('6f0c1d2e-0000-0000-0000-000000000003', 3123457, 30, 16, 'N', GETDATE()), ('6f0c1d2e-0000-0000-0000-000000000004', 4200001, 50, 10, 'L', GETDATE())");
        }

        /// <summary>Runs a step of the program; should it fail, its dialogs and forms are closed (the program's thread would keep the test run alive).</summary>
        static void Guard(frmMain main, Action step)
        {
            try
            {
                // Runs the step on the test thread; any exception reaches the catch below.
                step();
            }
            catch
            {
                // Up to 40 rounds of 500 ms, about 20 s, while the main form is still found. Each
                // round asks every open form, the last opened first, to cancel and close.
                for (int i = 0; i < 40 && Device.Find<frmMain>() != null; i++)
                {
                    foreach (Form open in Application.OpenForms.Cast<Form>().Reverse().ToList())
                        open.BeginInvoke(new MethodInvoker(() => { open.DialogResult = DialogResult.Cancel; open.Close(); }));
                    Thread.Sleep(500);
                }
                // A bare throw rethrows the step's own exception and keeps its stack.
                throw;
            }
        }

        /// <summary>A clean handheld with the loggers above and Data Analysis on (plus the given flags); the form opened from the main menu is handed to job, then closed.</summary>
        static void Run(Action<frmMain, frmDatabase> job, Action flags = null)
        {
            // Clean runs before any flag is set, so it can't erase the flags set below.
            Device.Clean();
            // as a new start of the program: the tables GetPatrollerData shares may hold an earlier test's unsaved rows
            typeof(Patroller2DataSet).GetField("_patrollerData", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            // Turns Data Analysis on, so the main form shows btnDatabase; the assertions below
            // check that.
            CConfigPersisted.DataAnalysis = true;
            // Extra flags, such as the delete menus, are applied after Clean and before the
            // program starts.
            if (flags != null)
                flags();
            Assert.True(Device.RunMain<frmMain>(main => Guard(main, () =>
            {
                Seed();
                Device.WaitFor<frmSplash>(false); // its closing would activate the form opened over it
                Button button = Get<Button>(main, "btnDatabase");
                Assert.True(button.Visible);
                Assert.Equal(T("Icon_LogData_Text"), button.Text);
                main.BeginInvoke(new MethodInvoker(button.PerformClick));
                // Waits up to 10 s for the form to show.
                frmDatabase form = Device.WaitFor<frmDatabase>(true);
                // it shows while its Load still runs (Invoke then runs on the caller's thread); Load ends choosing All
                Assert.True(CommsTests.Until(() => form.InvokeRequired && !Get<bool>(form, "_activated") && Get<ComboBox>(form, "cbSelectRecords").SelectedIndex == 3));
                // The finally closes the form even when the job fails, then waits until none is
                // open, so RunMain can go on to close the main form.
                try
                {
                    job(main, form);
                }
                finally
                {
                    form.Invoke(new MethodInvoker(form.Close));
                    Device.WaitFor<frmDatabase>(false);
                }
            })));
        }

        [Fact]
        public void Filters_ShowTheRowsTheyName_AHeaderTapSorts()
        {
            Run((main, form) =>
            {
                Assert.False(Get<MenuItem>(form, "mitemDBMaint").Enabled || Get<MenuItem>(form, "cmitemDeleteSerial").Enabled); // no admin flags
                // With All, the grid shows each of the four seeded readings; 5000001 has none and
                // isn't listed.
                Assert.Equal("3123456L 3123456N 3123457N 4200001L", Rows(form));
                // Leak only keeps the two readings with status L.
                Assert.Equal("3123456L 4200001L", Filter(form, 0));
                Filter(form, 1);
                // The serial is typed with its leading zero and still matches the stored 3123456.
                OnUi(form, () => { Get<TextBox>(form, "tbSerialNumber").Text = "03123456"; Get<Button>(form, "btnGoFilter").PerformClick(); });
                Assert.Equal("3123456L 3123456N", Rows(form));
                // Missed lists the one logger without readings; it has no status because the view
                // has no LeakStatus column.
                Assert.Equal("5000001", Filter(form, 2));
                Assert.Equal("4200001L", Filter(form, 4)); // by DMA: the first, North
                ComboBox dma = Get<ComboBox>(form, "cbDMAFilterSelection");
                // Index 1 is South, so the three South readings show.
                OnUi(form, () => dma.SelectedIndex = 1);
                Assert.Equal("3123456L 3123456N 3123457N", Rows(form));
                // Leak only within South leaves the one L reading.
                OnUi(form, () => Get<RadioButton>(form, "rbLeakOnly").Checked = true);
                Assert.Equal("3123456L", Rows(form));
                OnUi(form, () => { Get<RadioButton>(form, "rbLeakByDate").Checked = true; Get<Button>(form, "btnFilterTwo").PerformClick(); });
                Assert.Equal("3123456L", Rows(form));
                Assert.Equal("5000001", Filter(form, 5)); // missed by DMA: South
                OnUi(form, () => Get<RadioButton>(form, "rbShowAllDMA").Checked = true);
                // pipes: a leak is Level - Spread over 15 (normal), 12 (plastic) or 10 (sensitive)
                Assert.Equal("3123456L 3123456N 3123457N", Filter(form, 6));
                // Over 12, both 32 and 14 count as leaks, so 3123457 turns to L.
                Assert.Equal("3123456L 3123456N 3123457L", Filter(form, 7));
                // Over 10, all three values (32, 11 and 14) count as leaks.
                Assert.Equal("3123456L 3123456L 3123457L", Filter(form, 8));

                // Back to All, so the sort below runs over all four readings.
                Filter(form, 3);
                DataGrid grid = Get<DataGrid>(form, "logDataGrid");
                // The grid's mouse-up handler is called directly with a made-up event, rather than
                // through a real tap.
                MethodInfo mouseUp = typeof(frmDatabase).GetMethod("logDataGrid_MouseUp", BindingFlags.Instance | BindingFlags.NonPublic);
                Action tapLevelHeader = () => OnUi(form, () =>
                {
                    System.Drawing.Rectangle cell = grid.GetCellBounds(0, 1);
                    // The point is 3 pixels above the first row's Level cell (column 1), so it
                    // falls in that column's header.
                    mouseUp.Invoke(form, new object[] { grid, new MouseEventArgs(MouseButtons.Left, 1, cell.X + 2, cell.Y - 3, 0) });
                });
                tapLevelHeader();
                // The first tap sorts by Level ascending: 21, 30, 40, 50.
                Assert.Equal("3123456N 3123457N 3123456L 4200001L", Rows(form));
                tapLevelHeader();
                // A second tap on the same header reverses the order: 50, 40, 30, 21.
                Assert.Equal("4200001L 3123456L 3123457N 3123456N", Rows(form));
                OnUi(form, () => ((DataTable)Get<BindingSource>(form, "logBindingSource").DataSource).DefaultView.Sort = ""); // the Log table is shared
            });
        }

        [Fact]
        public void ShowInfoAndDeleteBySerial_ActOnTheTappedRow_AfterAFilter()
        {
            Run((main, form) =>
            {
                Filter(form, 4); // by DMA: South
                OnUi(form, () => Get<ComboBox>(form, "cbDMAFilterSelection").SelectedIndex = 1);
                Assert.Equal("3123456L 3123456N 3123457N", Rows(form));
                // Row 2 of the South view is 3123457, whose Permalog details the info box shows.
                TapRow(form, 2);
                Click(form, "mitemShowInfo");
                // The lines are DMA, location, Address1, then an empty Address2, each ending with
                // a newline.
                Assert.Equal(T("PermViewDlg_DMA") + "South\n" + T("PermViewDlg_Loc") + "0013\n" + T("PermViewDlg_Addr1") + "3 High St\n" + T("PermViewDlg_Addr2") + "\n", CloseMessageBox());

                Filter(form, 3);
                // Row 3 of All is 4200001. Deleting by serial removes its one reading once the
                // message is answered with the first button, leaving three readings.
                TapRow(form, 3);
                Click(form, "cmitemDeleteSerial");
                CloseMessageBox();
                Assert.True(CommsTests.Until(() => Rows(form) == "3123456L 3123456N 3123457N"));
                Assert.Equal(3L, Device.Scalar("SELECT COUNT(*) FROM Log"));

                // Deleting the logs empties the Log table, so both the grid and the count reach
                // zero.
                Click(form, "subDeleteLogs");
                CloseMessageBox();
                Assert.True(CommsTests.Until(() => Rows(form) == ""));
                Assert.Equal(0L, Device.Scalar("SELECT COUNT(*) FROM Log"));
            }, () => { CConfigPersisted.DataAnalysisMenuDMDeleteLogs = true; CConfigPersisted.DataAnalysisMenuDMDeleteLogsBySerial = true; });
        }

        [Fact]
        public void Exports_AllFilteredAndSelectDMA_WriteOneLinePerLoggerWithItsReadings()
        {
            Run((main, form) =>
            {
                Click(form, "mitemExportAll");
                // All writes the three loggers that have readings; 05000001 has none and gets no
                // line.
                string[] lines = SaveExport("All", 3);
                // Six logger fields, then 50 groups of Date, Status, Level and Spread, then
                // Additional Information and a trailing comma.
                Assert.Equal("\"Serial\",\"LocNum\",\"Address1\",\"Address2\",\"Deployed\",\"Received\"" + string.Concat(Enumerable.Repeat(",\"Date\",\"Status\",\"Level\",\"Spread\"", 50)) + ",\"Additional Information\",", lines[1]);
                // Serials are written as eight digits, with the leading zero.
                Assert.Equal(new[] { "03123456", "03123457", "04200001" }, lines.Skip(2).Select(l => l.Substring(0, 8)));
                // The location is written as "AA 0012 ____", Deployed comes from the seeded
                // TimeDate and Received is empty. The readings are today's then yesterday's,
                // followed by 48 empty groups to make 50, and the additional information ends the
                // line unquoted.
                Assert.Equal("03123456,\"AA 0012 ____\",\"1 High St\",\"51.5/-0.1\",\"2026/11/01\",,\"" + Today + "\",\"L\",40,8,\"" + Yesterday + "\",\"N\",21,10," +
                    string.Concat(Enumerable.Repeat("\"\",\"\",0,0,", 48)) + "by the gate", lines[2]);

                Filter(form, 4); // by DMA, then leak only
                // Leak only replaces the DMA filter, leaving one L reading each for 3123456 and
                // 4200001; the export then holds only that reading.
                Filter(form, 0);
                Click(form, "mitemExportFiltered");
                lines = SaveExport("Filtered", 2, false);
                Assert.Equal(new[] { "03123456", "04200001" }, lines.Skip(2).Select(l => l.Substring(0, 8)));
                Assert.StartsWith("03123456,\"AA 0012 ____\",\"1 High St\",\"51.5/-0.1\",\"2026/11/01\",,\"" + Today + "\",\"L\",40,8,\"\",\"\",0,0,", lines[2]);

                Click(form, "mitemSelectDMA");
                FormDataExport export = Device.WaitFor<FormDataExport>(true);
                // Index 1 is South, whose three loggers include 05000001, which has no readings.
                OnUi(export, () => Get<ComboBox>(export, "cbDMA").SelectedIndex = 1);
                Click(export, "mitemExport");
                lines = SaveExport("South", 3);
                // The lines are sorted first, because the order of the South export isn't
                // asserted.
                Assert.Equal(new[] { "03123456", "03123457", "05000001" }, lines.Skip(2).Select(l => l.Substring(0, 8)).OrderBy(s => s));
                // A logger without readings still gets a line, and it ends in empty reading
                // groups.
                Assert.EndsWith(",\"\",\"\",0,0,", lines.Single(l => l.StartsWith("05000001")));
                OnUi(export, Get<MenuItem>(export, "mitemClose").PerformClick);
            });
        }

        [Fact]
        public void MainMenuExport_ShownByItsFlag_WritesTheLatestReadingOfEachLoggerOfTheDMA()
        {
            // This test doesn't use Run, so Data Analysis stays off; only the DMA transfer flag is
            // set.
            Device.Clean();
            CConfigPersisted.MenuDatabaseDMATransfer = true;
            Assert.True(Device.RunMain<frmMain>(main => Guard(main, () =>
            {
                Seed();
                Device.WaitFor<frmSplash>(false);
                MenuItem item = Get<MenuItem>(main, "mitemDataExport");
                Assert.True(item.Visible);
                main.BeginInvoke(new MethodInvoker(item.PerformClick));
                FormDataExport export = Device.WaitFor<FormDataExport>(true);
                // With latest only, the header has a single reading group and only loggers with a
                // reading are written, so 05000001 is left out.
                OnUi(export, () => { Get<ComboBox>(export, "cbDMA").SelectedIndex = 1; Get<CheckBox>(export, "chkLatestOnly").Checked = true; });
                Click(export, "mitemExport");
                string[] lines = SaveExport("South", 2);
                Device.CloseDialog(main, export);
                Assert.Equal("\"Serial\",\"LocNum\",\"Address1\",\"Address2\",\"Deployed\",\"Received\",\"Date\",\"Status\",\"Level\",\"Spread\",\"Additional Information\"", lines[1]);
                // For 3123456, the latest reading is today's 40/8 L rather than yesterday's; the
                // lines are sorted before comparing.
                Assert.Equal(new[] { "03123456,\"AA 0012 ____\",\"1 High St\",\"51.5/-0.1\",\"2026/11/01\",,\"" + Today + "\",\"L\",40,8,by the gate",
                    "03123457,\"AA 0013 ____\",\"3 High St\",\"\",\"" + Today + "\",,\"" + Today + "\",\"N\",30,16," }, lines.Skip(2).OrderBy(l => l));
            })));
        }

        [Fact]
        public void Download_CountSetsTheBar_EachRecordIsStored_TheEndReloads_StopEndsIt()
        {
            // The simulated P4 device is disposed when the test ends, after Run has closed the
            // program.
            using (P4Interface p4 = new P4Interface())
                Run((main, form) =>
                {
                    CommsTests.NewInterface(main);
                    // Makes the simulator, at its own address, the device the download talks to.
                    CommsTests.SetDefaultDevice("P4", p4.Address);
                    Queue<byte[]> records = new Queue<byte[]>(new[] { CommsTests.Record(42, 22, 3, 6000001, 0), CommsTests.Record(42, 10, 5, 6000002, 0) });
                    // The command is in request byte 3. Command 40 is answered with 2, the count
                    // that sets pbDownload.Maximum (checked below). Command 42 gets the next
                    // queued record, or a Level 0xFF record once the queue is empty, which ends
                    // the download.
                    p4.Answer = request =>
                    {
                        if (request[3] == 40)
                            return CommsTests.Frame(0x00, 40, 2);
                        if (request[3] == 42)
                            lock (records)
                                return CommsTests.Frame(records.Count > 0 ? records.Dequeue() : CommsTests.Record(42, 0xFF, 0, 0, 0));
                        return CommsTests.Frame(0x00, request[3], 0, 0, 0, 0);
                    };
                    Click(form, "mitemPatrollerDownload");
                    // The download appends the two records to the grid, after the four seeded
                    // readings.
                    Assert.True(CommsTests.Until(() => Rows(form) == "3123456L 3123456N 3123457N 4200001L 6000001L 6000002N"));
                    Assert.Equal(2, Get<ProgressBar>(form, "pbDownload").Maximum);
                    Assert.Equal(T("Gen_DownLdComp_Msg"), Get<Label>(form, "lblMessage").Text);
                    Assert.Equal(0L, Device.Scalar("SELECT COUNT(*) FROM Log WHERE Level = 255")); // the end marker is no record

                    // Queues 397 more records (6000003 up to 6000399), so the second download is
                    // still running when Stop arrives.
                    lock (records)
                        for (uint serial = 6000003; serial < 6000400; serial++)
                            records.Enqueue(CommsTests.Record(42, 10, 5, serial, 0));
                    Click(form, "mitemPatrollerDownload");
                    // Stop is sent once more than five records have been requested.
                    Assert.True(CommsTests.Until(() => p4.Commands.Count(c => c == 42) > 5));
                    Click(form, "mitemStopDownload");
                    Assert.True(CommsTests.Until(() => !Get<ProgressBar>(form, "pbDownload").Visible));
                    // After a 500 ms settle, the request count must not grow during another
                    // second, so no request follows Stop.
                    Thread.Sleep(500);
                    int sent = p4.Requests.Count;
                    Thread.Sleep(1000);
                    Assert.Equal(sent, p4.Requests.Count);
                    // Closes the message interface on the form's thread before Run closes the
                    // form.
                    OnUi(form, CMessageInterface.Instance.Close);
                });
        }
    }
}
