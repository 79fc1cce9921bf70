/*
 * Tests the DMA setup screens, the CDatabase queries, CSVSplit and the typed dataset against the
 * program's database. The UI tests drive private event handlers and fields by reflection on each
 * form's own thread, use BeginInvoke for any handler that opens a dialog, and wait for dialogs
 * with Device.WaitFor and WaitEnded. Data entered in one run of frmMain is checked in a second run
 * and by SQL through Device.Scalar. The remaining tests seed tables directly and compare what the
 * query methods and Patroller2DataSet return.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Patroller2.Patroller2DataSetTableAdapters;
using Patroller2.Utilities;
using Xunit;

namespace Patroller2.Tests
{
    public class DataTests
    {
        /// <summary>
        /// Static is included so the same flags also find static fields, such as the cached dialogs
        /// read in CloseDMA.
        /// </summary>
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        private static T Field<T>(object target, string name)
        {
            // The lookup uses the object's runtime type, so it reads fields declared on the form
            // class itself.
            return (T)target.GetType().GetField(name, Private).GetValue(target);
        }

        /// <summary>Runs a handler of the form on its thread; one that shows a dialog is only started.</summary>
        private static void Handler(Form form, string name, bool showsDialog = false)
        {
            MethodInfo handler = form.GetType().GetMethod(name, Private);
            // The handler gets the form as sender and EventArgs.Empty, as a click would.
            MethodInvoker call = delegate { handler.Invoke(form, new object[] { form, EventArgs.Empty }); };
            // ShowDialog blocks until the dialog closes, so a dialog-opening handler is only
            // queued; Invoke would never return.
            if (showsDialog)
                form.BeginInvoke(call);
            else
                form.Invoke(call);
        }

        private static string CloseMessageBox()
        {
            // Polls 100 times at 100 ms, about 10 s, and returns null if no visible box appears.
            for (int i = 0; i < 100; i++)
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().ToArray())
                    if (box.GetType().Name == "MessageBoxForm" && box.Visible)
                    {
                        // The box is closed on its own thread; its text field can still be read
                        // afterwards.
                        box.Invoke(new MethodInvoker(box.Close));
                        return Field<string>(box, "msgbox_text");
                    }
                System.Threading.Thread.Sleep(100);
            }
            return null;
        }

        private static void SetText(Form form, string box, string text)
        {
            form.Invoke(new MethodInvoker(delegate { Field<TextBox>(form, box).Text = text; }));
        }

        /// <summary>Opens DMA setup from the main menu once the start-up splash has gone (none stays behind the run).</summary>
        private static frmDMA OpenDMA(frmMain main)
        {
            // The splash must be gone first so the DMA button is reachable.
            Device.WaitFor<frmSplash>(false);
            Button button = Field<Button>(main, "btnDMA");
            main.BeginInvoke(new MethodInvoker(button.PerformClick));
            return Device.WaitFor<frmDMA>(true);
        }

        /// <summary>Waits until the dialog's ShowDialog has returned: a Close that arrives inside its loop is lost under Mono.</summary>
        private static void WaitEnded(Form dialog)
        {
            // Modal stays true while ShowDialog runs; polling stops after about 10 s.
            for (int i = 0; i < 100 && dialog.Modal; i++)
                System.Threading.Thread.Sleep(100);
        }

        /// <summary>Closes DMA setup, then disposes it and the dialogs it cached: their thread ends with the run.</summary>
        private static void CloseDMA(frmMain main, frmDMA dma)
        {
            // Close, wait for ShowDialog to return, then dispose on the main form's thread, in
            // that order.
            dma.Invoke(new MethodInvoker(dma.Close));
            WaitEnded(dma);
            main.Invoke(new MethodInvoker(delegate
            {
                dma.Dispose();
                foreach (Type dialog in new[] { typeof(AreaEditViewDialog), typeof(AreaSummaryViewDialog) })
                    ((Form)dialog.GetField("defaultInstance", Private).GetValue(null))?.Dispose();
            }));
        }

        [Fact]
        public void DMASetup_NewIsSavedAndListedAfterRestart_SummaryEditsIt_EmptyNameIsRefused()
        {
            Device.Clean();
            Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\LANLAVIO\Patroller").SetValue("DMAManagementDMA", 1);
            string refusal = null;
            Assert.True(Device.RunMain<frmMain>(main =>
            {
                frmDMA dma = OpenDMA(main);
                Handler(dma, "mitemNew_Click", true);
                AreaEditViewDialog edit = Device.WaitFor<AreaEditViewDialog>(true);
                // OK with an empty DMA name shows a refusal box, so it is only queued and the box
                // is closed next.
                Handler(edit, "mitemOK_Click", true);
                refusal = CloseMessageBox();
                SetText(edit, "tbDMA", "North");
                SetText(edit, "tbGridRef", "TQ 123 456");
                // With a name filled in, OK closes the dialog without a box, so a blocking Invoke
                // is safe.
                Handler(edit, "mitemOK_Click");
                WaitEnded(edit);
                Handler(dma, "frmDMA_Activated"); // as the handheld does when the dialog closes
                Handler(dma, "mitemSave_Click");
                CloseDMA(main, dma);
            }));
            Assert.Contains("DMA", refusal);
            // The new area was written to the database by Save.
            Assert.Equal("TQ 123 456", Device.Scalar("SELECT GridRef FROM Area WHERE DMA = 'North'"));

            object listed = null;
            string summaryPostCode = null;
            Assert.True(Device.RunMain<frmMain>(main =>
            {
                frmDMA dma = OpenDMA(main);
                DataGrid grid = Field<DataGrid>(dma, "areaDataGrid");
                // The cell is read on the form's thread; the Func's return value comes back
                // through Invoke.
                listed = dma.Invoke(new Func<object>(() => grid[0, 0]));
                Handler(dma, "areaDataGrid_Click", true);
                AreaSummaryViewDialog summary = Device.WaitFor<AreaSummaryViewDialog>(true);
                Handler(summary, "mitemEdit_Click", true);
                AreaEditViewDialog edit = Device.WaitFor<AreaEditViewDialog>(true);
                SetText(edit, "tbPostCode", "AB1 2CD");
                Handler(edit, "mitemOK_Click");
                WaitEnded(edit);
                // The summary shows the post code entered in the edit dialog without being
                // reopened.
                summaryPostCode = (string)summary.Invoke(new Func<object>(() => Field<Label>(summary, "lblPostCodeValue").Text));
                Handler(summary, "mitemOK_Click");
                WaitEnded(summary);
                Handler(dma, "mitemSave_Click");
                CloseDMA(main, dma);
            }));
            Assert.Equal("North", listed);
            Assert.Equal("AB1 2CD", summaryPostCode);
            Assert.Equal("AB1 2CD", Device.Scalar("SELECT PostCode FROM Area WHERE DMA = 'North'"));
        }

        [Fact]
        public void CDatabaseQueries_ReturnWhatTheTablesHold()
        {
            Device.Clean();
            new DBHelper().CreateDB();
            Device.Scalar("INSERT INTO Area (DMA) VALUES ('South')");
            Device.Scalar("INSERT INTO Area (DMA) VALUES ('North')");
            Device.Scalar("INSERT INTO Permalog (SerialNumber, DMA, AdditionalInfo) VALUES (12345678, 'North', 'Lift:01-Jan-24')");
            Device.Scalar("INSERT INTO Permalog (SerialNumber, DMA) VALUES (87654321, 'South')");
            // North's logger has three logs: L today, N yesterday and L two days ago; South's has
            // one.
            DateTime today = DateTime.Now;
            LogTableAdapter logs = new LogTableAdapter();
            logs.InsertNewLog(12345678, 60, 30, "L", today, Guid.NewGuid());
            logs.InsertNewLog(12345678, 40, 35, "N", today.AddDays(-1), Guid.NewGuid());
            logs.InsertNewLog(12345678, 70, 20, "L", today.AddDays(-2), Guid.NewGuid());
            logs.InsertNewLog(87654321, 80, 10, "L", today, Guid.NewGuid());
            CDatabase db = CDatabase.Instance;

            // Inserted South first, returned North first, so GetDmas sorts by name.
            Assert.Equal(new[] { "North", "South" }, db.GetDmas().Cast<Patroller2DataSet.AreaRow>().Select(r => r.DMA));
            Assert.Equal(2, db.GetPermalogs().Count);
            Assert.Equal(3, db.GetLogsByDMA("North").Rows.Count);
            // With true only the two L logs remain; they are sorted here because the test does not
            // depend on their order.
            Assert.Equal(new[] { 60, 70 }, db.GetLogsByDMA("North", true).Cast<Patroller2DataSet.LogRow>().Select(r => r.Level).OrderBy(l => l));
            Assert.Equal(60, db.GetLogsByDMA("North", true, today).Cast<Patroller2DataSet.LogRow>().Single().Level);
            // Yesterday's only log is the N one, so the filtered result is empty.
            Assert.Empty(db.GetLogsByDMA("North", true, today.AddDays(-1)).Rows);

            // Each call updates one logger and returns the count of rows changed.
            Assert.Equal(1, db.UpdateDeployInfo(12345678, "51.5/-0.1", "1234567"));
            Assert.Equal(1, db.UpdateDeployInfo(87654321, "52.0/-1.0", null));
            // GetLocation returns the third argument given to UpdateDeployInfo.
            Assert.Equal("1234567", db.GetLocation(12345678));
            // The second argument lands in Address2.
            Assert.Equal("52.0/-1.0", Device.Scalar("SELECT Address2 FROM Permalog WHERE SerialNumber = 87654321"));
            Assert.Equal("Lift:01-Jan-24", db.GetAdditionalInfo(12345678));
            Assert.Equal("", db.GetAdditionalInfo(87654321)); // NULL
        }

        [Fact]
        public void CSVSplit_KeepsCommasInsideQuotes_EmptyFields_AndDropsTheQuotes()
        {
            MethodInfo split = typeof(CDatabase).GetMethod("CSVSplit", Private);
            // Fields: a plain number, two quoted ones (one containing a comma), an empty one, one
            // with doubled quotes and an empty quoted one.
            string[] fields = (string[])split.Invoke(null, new object[] { "01234567,\"AA 1234 567_\",\"1, High St\",,\"say \"\"hi\"\"\",\"\"" });
            // Quotes are removed and a doubled quote inside a quoted field becomes a single quote.
            Assert.Equal(new[] { "01234567", "AA 1234 567_", "1, High St", "", "say \"hi\"", "" }, fields);
        }

        [Fact]
        public void TypedTables_SelectGivesTypedRows_LogRowsFindTheirPermalog()
        {
            Patroller2DataSet ds = new Patroller2DataSet();
            Patroller2DataSet.PermalogRow logger = ds.Permalog.NewPermalogRow();
            logger.SerialNumber = 12345678;
            ds.Permalog.AddPermalogRow(logger);
            Patroller2DataSet.LogRow log = ds.Log.NewLogRow();
            log.GUID = Guid.NewGuid();
            log.SerialNumber = 12345678;
            ds.Log.AddLogRow(log);

            // A string filter on the numeric column still matches, and the result casts to the
            // typed row array.
            Patroller2DataSet.PermalogRow[] found = ds.Permalog.Select("SerialNumber= '12345678'") as Patroller2DataSet.PermalogRow[];
            Assert.Same(logger, found.Single());
            // An Address1 never set reads as an empty string rather than throwing.
            Assert.Equal("", found[0].Address1);
            // The Log_Permalog relation leads from the log row to its logger through GetChildRows.
            Assert.Same(logger, log.GetChildRows(ds.Relations["Log_Permalog"]).Single());
        }

        [Fact]
        public void GetPatrollerData_KeepsAnUnsavedRow_RereadsTablesWithoutChanges()
        {
            Device.Clean();
            new DBHelper().CreateDB();
            Patroller2DataSet ds = Patroller2DataSet.GetPatrollerData();
            Patroller2DataSet.AreaRow area = ds.Area.NewAreaRow();
            area.DMA = "Unsaved";
            ds.Area.AddAreaRow(area);
            // Rows added with SQL after the first load show whether a later call rereads each
            // table.
            Device.Scalar("INSERT INTO Area (DMA) VALUES ('Saved')");
            Device.Scalar("INSERT INTO Permalog (SerialNumber) VALUES (1)");

            // A second call returns the same dataset object.
            Assert.Same(ds, Patroller2DataSet.GetPatrollerData());
            // Area, which holds an unsaved row, is not reread, so the SQL row is not seen yet.
            Assert.Equal(new[] { "Unsaved" }, ds.Area.Cast<Patroller2DataSet.AreaRow>().Select(r => r.DMA));
            // Permalog has no changes, so it is reread and picks up the SQL row.
            Assert.Equal(1, ds.Permalog.Count);

            // Saving the pending row leaves Area unchanged, so the next call rereads it and gets
            // both rows.
            new AreaTableAdapter().Update(ds);
            Patroller2DataSet.GetPatrollerData();
            Assert.Equal(new[] { "Saved", "Unsaved" }, ds.Area.Cast<Patroller2DataSet.AreaRow>().Select(r => r.DMA).OrderBy(d => d));
        }
    }
}
