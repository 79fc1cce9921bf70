/*
 * Drives the handheld's Import DMA dialog from start to finish. Each test resets the device with
 * Start and writes export-format CSV files into the auto-import folder. It then runs the main
 * form, opens the dialog through the main menu button and presses the dialog's buttons on the UI
 * thread. Finally it checks the folder, the backup database file and the tables through
 * Device.Scalar. Controls and message box text are reached by reflection on non-public instance
 * fields, so renaming those fields in the forms breaks these tests. WithImport closes the dialog
 * in a finally block, so a failed step still leaves the main form free.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Patroller2.Tests
{
    public class ImportTests
    {
        /// <summary>
        /// Write joins this to file names by plain concatenation, so the trailing slash must stay.
        /// </summary>
        private const string Folder = "/My Documents/Patroller AutoImport/";
        /// <summary>
        /// Recomputed from Device.ExeFolder on every read; Start deletes it so the later
        /// File.Exists check proves the import itself made it.
        /// </summary>
        private static string Backup { get { return Path.Combine(Device.ExeFolder, "Patroller2Backup.sdf"); } }

        // loggers as the export writes them: serial, location, addresses, deployed, received, readings (date, status, level, spread), info
        private const string North1 = "01123456,\"AA 1234 567_\",\"1 High St\",\"\",\"2026/12/01\",,\"2026/12/09\",\"L\",60,30,\"2026/12/08\",\"N\",40,35,\"\",\"\",0,0,\"hydrant\"";
        /// <summary>
        /// North2 has a single reading and no info; other tests reuse it as a template by replacing
        /// its serial or level text.
        /// </summary>
        private const string North2 = "02123457,\"AA 2222 333_\",\"2 Low Rd\",\"\",\"2026/12/02\",,\"2026/12/09\",\"N\",30,28,\"\",\"\",0,0,\"\",\"\",0,0,\"\"";
        private const string South1 = "03123458,\"AA 4444 555_\",\"9 Mill Ln\",\"\",\"2026/12/03\",,\"2026/12/09\",\"L\",70,20,\"2026/12/07\",\"L\",65,25,\"\",\"\",0,0,\"valve\"";

        private static void Write(string file, params string[] loggers)
        {
            File.WriteAllText(Folder + file, "\"Lantero Environmental Patroller V6.2.0\"\r\n\"Serial\",\"LocNum\",\"Address1\",\"Address2\",\"Deployed\",\"Received\"," +
                "\"Date\",\"Status\",\"Level\",\"Spread\",\"Additional Information\"\r\n" + string.Join("\r\n", loggers) + "\r\n");
        }

        /// <summary>
        /// GetField returns null for a wrong name, so a misspelt field shows up as a
        /// NullReferenceException rather than a clear assertion.
        /// </summary>
        private static T Field<T>(Form form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private static void Click(FormAutoImportCSVFile form, string button)
        {
            // Invoke blocks until the click handler returns on the UI thread; a handler that opens
            // a modal box would block it too, which is why tests expecting a message box use
            // BeginInvoke instead.
            form.Invoke(new MethodInvoker(Field<Button>(form, button).PerformClick));
        }

        /// <summary>A handheld where Import DMA is on, the folder holds no file and no backup was made.</summary>
        private static void Start()
        {
            Device.Clean();
            CConfigPersisted.DMAManagementImportDMA = true;
            // Only files are removed; Directory.GetFiles throws if the folder itself does not
            // exist.
            foreach (string file in Directory.GetFiles(Folder))
                File.Delete(file);
            // File.Delete does nothing when no backup is there.
            File.Delete(Backup);
        }

        /// <summary>Opens Import DMA from the main menu once the start-up splash has gone.</summary>
        private static FormAutoImportCSVFile Open(frmMain main)
        {
            // The click waits until no splash is open and goes through BeginInvoke, leaving this
            // thread free to wait for the dialog; Find with true also searches nested containers,
            // and [0] throws if the button is absent.
            Device.WaitFor<frmSplash>(false);
            Button import = (Button)main.Controls.Find("btnImport", true)[0];
            main.BeginInvoke(new MethodInvoker(import.PerformClick));
            return Device.WaitFor<FormAutoImportCSVFile>(true);
        }

        private static void Close(frmMain main, FormAutoImportCSVFile form)
        {
            // Skips closing when the dialog has already closed itself, as it does after an import
            // with auto-close ticked.
            if (form != null && Device.Find<FormAutoImportCSVFile>() != null)
                Device.CloseDialog(main, form);
        }

        /// <summary>Opens Import DMA, hands it to whileShown and makes sure it is closed after.</summary>
        private static void WithImport(frmMain main, Action<FormAutoImportCSVFile> whileShown)
        {
            FormAutoImportCSVFile form = Open(main);
            try
            {
                whileShown(form);
            }
            finally
            {
                Close(main, form);
            }
        }

        /// <summary>Waits for the MessageBox the form shows, closes it without a Yes and returns its text.</summary>
        private static string AnswerMessageBox(Form form)
        {
            Form box = null;
            // The box is matched by type name and accepted only once Modal is true, i.e. shown as
            // a dialog; ToList takes a snapshot of OpenForms before the search.
            Assert.True(CommsTests.Until(() => (box = Application.OpenForms.Cast<Form>().ToList().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm")) != null && box.Modal));
            string text = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
            // Closing through Device.CloseDialog presses no button, which is what leaves a
            // confirm-close question unanswered.
            Device.CloseDialog(form, box);
            return text;
        }

        [Fact]
        public void Import_LoadsTheListedFiles_DeletesThem_AfterABackup()
        {
            Start();
            Write("DMA_North.csv", North1, North2);
            Write("DMA_South.csv", South1);
            string[] listed = null;
            Assert.True(Device.RunMain<frmMain>(main => WithImport(main, form =>
            {
                // The list is read on the UI thread before the import runs, because a successful
                // import empties the folder.
                form.Invoke(new MethodInvoker(delegate { listed = Field<ListView>(form, "listViewAutoImportedFile").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray(); }));
                Click(form, "btn_Import");
            })));
            // Sorted first, since the order the list shows the files in is not checked.
            Assert.Equal(new[] { "DMA_North.csv", "DMA_South.csv" }, listed.OrderBy(f => f));
            Assert.Empty(Directory.GetFiles(Folder));
            Assert.True(File.Exists(Backup));
            // One Area row per file, named from the file name after "DMA_".
            Assert.Equal(2L, Device.Scalar("SELECT COUNT(*) FROM Area WHERE DMA IN ('North', 'South')"));
            Assert.Equal("North", Device.Scalar("SELECT DMA FROM Permalog WHERE SerialNumber = 2123457"));
            // Letters, spaces and the underscore are dropped from the location: "AA 1234 567_" is
            // stored as "1234567".
            Assert.Equal("1234567", Device.Scalar("SELECT Location FROM Permalog WHERE SerialNumber = 1123456"));
            // North1 has two filled readings (status L and N) and one empty one, so exactly two
            // Log rows.
            Assert.Equal(2L, Device.Scalar("SELECT COUNT(*) FROM Log WHERE SerialNumber = 1123456 AND LeakStatus IN ('L', 'N')"));
            Assert.Equal(2L, Device.Scalar("SELECT COUNT(*) FROM Log WHERE SerialNumber = 3123458"));
        }

        [Fact]
        public void ImportAgain_AddsOnlyTheNewReadings_NoLoggerTwice()
        {
            Start();
            Write("DMA_North.csv", North1);
            Assert.True(Device.RunMain<frmMain>(main =>
            {
                WithImport(main, form => Click(form, "btn_Import"));
                // The replaced text occurs once in North1, as its first reading's date, so this
                // puts a newer reading (level 61) ahead of it for the same logger; the second
                // import must add just that one reading and no second Permalog row.
                Write("DMA_North.csv", North1.Replace("\"2026/12/09\"", "\"2026/12/10\",\"L\",61,31,\"2026/12/09\""));
                WithImport(main, form => Click(form, "btn_Import"));
            }));
            Assert.Equal(1L, Device.Scalar("SELECT COUNT(*) FROM Permalog"));
            Assert.Equal(3L, Device.Scalar("SELECT COUNT(*) FROM Log WHERE SerialNumber = 1123456"));
            // Convert.ToInt64 accepts whatever numeric type Scalar returns for Level.
            Assert.Equal(61L, Convert.ToInt64(Device.Scalar("SELECT Level FROM Log WHERE TimeDate >= '2026-12-10'")));
        }

        [Fact]
        public void AutoClose_Persists_ClosesTheFormAfterImport_CloseAsksWhileFilesAreListed()
        {
            Start();
            Write("DMA_North.csv", North1);
            string asked = null;
            bool stayed = false, closedItself = false, shownTicked = false;
            Assert.True(Device.RunMain<frmMain>(main =>
            {
                WithImport(main, form =>
                {
                    form.Invoke(new MethodInvoker(delegate { Field<CheckBox>(form, "ckboxAutoClose").CheckState = CheckState.Checked; }));
                    // BeginInvoke, because Close asks a modal question while files are listed and
                    // Invoke would not return until it is answered.
                    form.BeginInvoke(new MethodInvoker(Field<Button>(form, "btn_Close").PerformClick));
                    asked = AnswerMessageBox(form);
                    // Dismissing the question without a Yes must leave the dialog open.
                    stayed = Device.Find<FormAutoImportCSVFile>() != null;
                    Click(form, "btn_Import");
                    // With auto-close ticked, the import closes the dialog by itself; WaitFor with
                    // false returns null once it is gone.
                    closedItself = Device.WaitFor<FormAutoImportCSVFile>(false) == null;
                });
                // Re-opening shows the box still ticked, taken from the persisted setting checked
                // below.
                WithImport(main, form => shownTicked = (bool)form.Invoke(new Func<bool>(() => Field<CheckBox>(form, "ckboxAutoClose").Checked)));
            }));
            Assert.Equal(CResourceHandler.Instance.NameText("AutoImport_ConfirmFormClose_Str"), asked);
            Assert.True(stayed);
            Assert.True(closedItself);
            Assert.True(CConfigPersisted.AutoImportAutoCloseForm);
            Assert.True(shownTicked);
        }

        [Fact]
        public void MalformedLine_IsReported_ItsFileIsNotLoaded_TheOtherFilesAre()
        {
            Start();
            Write("DMA_Bad.csv", North2.Replace("02123457", "04123459"), North2.Replace("02123457", "05123460").Replace(",30,28,", ",xx,28,"));
            Write("DMA_North.csv", North1);
            string reported = null;
            Assert.True(Device.RunMain<frmMain>(main => WithImport(main, form =>
            {
                form.BeginInvoke(new MethodInvoker(Field<Button>(form, "btn_Import").PerformClick));
                reported = AnswerMessageBox(form);
                // Waits for btn_Import to be enabled again before WithImport closes the dialog.
                Assert.True(CommsTests.Until(() => (bool)form.Invoke(new Func<bool>(() => Field<Button>(form, "btn_Import").Enabled))));
            })));
            Assert.StartsWith("Parse CSV Error: ", reported);
            Assert.EndsWith(" at line 4", reported);
            // No logger of the bad file is stored, not even its valid first line.
            Assert.Equal(0L, Device.Scalar("SELECT COUNT(*) FROM Permalog WHERE DMA = 'Bad'"));
            Assert.Equal(1L, Device.Scalar("SELECT COUNT(*) FROM Permalog WHERE DMA = 'North'"));
            // Both files, the bad one included, are removed from the folder.
            Assert.Empty(Directory.GetFiles(Folder));
        }
    }
}
