/*
 * Drives the Deploy form end to end. WithDeploy starts the program, adds the areas and any given
 * loggers, opens Deploy from the main menu and hands it to the test step. Afterwards it closes the
 * summary and edit dialogs and Deploy, then disposes them on the main form's thread. Handlers are
 * called by reflection; one that shows a modal dialog is only posted with BeginInvoke, so the test
 * thread can find and drive the dialog, and WaitEnded waits until a ShowDialog has returned. Each
 * test calls Enable first, and checks the database with Device.Scalar after Deploy has closed and
 * saved.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using GeoFramework.Gps;
using Xunit;

namespace Patroller2.Tests
{
    public class DeployTests
    {
        /// <summary>
        /// Both instance and static members are included, so the same flags also find the dialogs'
        /// static defaultInstance field.
        /// </summary>
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        /// <summary>
        /// An NMEA file, named by the GPS_NMEA variable that the GPS test sets.
        /// </summary>
        const string Nmea = "/tmp/deploy-test.nmea";

        private static T Field<T>(Form form, string name)
        {
            // A wrong name makes GetField return null, so GetValue throws.
            return (T)form.GetType().GetField(name, Private).GetValue(form);
        }

        private static void OnUi(Form form, MethodInvoker action)
        {
            form.Invoke(action);
        }

        /// <summary>Runs a handler of the form on its thread; one that shows a dialog is only started.</summary>
        private static void Handler(Form form, string name, bool showsDialog = false)
        {
            MethodInfo handler = form.GetType().GetMethod(name, Private);
            // Calls the handler with the form as sender and EventArgs.Empty, as an event would.
            MethodInvoker call = delegate { handler.Invoke(form, new object[] { form, EventArgs.Empty }); };
            // Invoke would wait until the modal dialog closes, and only the test thread can close
            // it; BeginInvoke avoids that.
            if (showsDialog)
                form.BeginInvoke(call);
            else
                form.Invoke(call);
        }

        /// <summary>Waits until the dialog's ShowDialog has returned.</summary>
        private static void WaitEnded(Form dialog)
        {
            // Gives up after 100 checks of 100 ms, about 10 s, without failing.
            for (int i = 0; i < 100 && dialog.Modal; i++)
                System.Threading.Thread.Sleep(100);
        }

        /// <summary>
        /// Runs the program with Deploy on and areas North and South (and the loggers given, as SQL values), opens
        /// Deploy from the main menu, hands it over, then closes it (which saves) and disposes the dialogs it cached.
        /// </summary>
        private static void WithDeploy(string loggers, Action<frmDeploy> whileShown)
        {
            Assert.True(Device.RunMain<frmMain>(main =>
            {
                Device.WaitFor<frmSplash>(false);
                // Loggers go straight into the database once the splash has closed, before Deploy
                // is opened.
                if (loggers != null)
                    Device.Scalar("INSERT INTO Permalog (SerialNumber, DMA, Location) VALUES " + loggers);
                // The areas are added only when none exist, so a second WithDeploy on the same
                // database doesn't add them twice.
                if (Device.Scalar("SELECT COUNT(*) FROM Area").ToString() == "0")
                    Device.Scalar("INSERT INTO Area (DMA) VALUES ('North'), ('South')");
                main.BeginInvoke(new MethodInvoker(Field<Button>(main, "btnDeploy").PerformClick));
                frmDeploy deploy = Device.WaitFor<frmDeploy>(true);
                try
                {
                    whileShown(deploy);
                }
                finally
                {
                    // Dialogs left open by a step are closed before Deploy.
                    foreach (Form dialog in new Form[] { Device.Find<PermalogEditViewDialog>(), Device.Find<PermalogSummaryViewDialog>() })
                        if (dialog != null)
                            Device.CloseDialog(deploy, dialog);
                    // Closing Deploy saves its changes; WaitEnded then waits for its ShowDialog to
                    // return.
                    OnUi(deploy, deploy.Close);
                    WaitEnded(deploy);
                    OnUi(main, delegate
                    {
                        deploy.Dispose();
                        foreach (Type dialog in new[] { typeof(PermalogEditViewDialog), typeof(PermalogSummaryViewDialog) })
                            ((Form)dialog.GetField("defaultInstance", Private).GetValue(null))?.Dispose();
                    });
                }
            }));
        }

        /// <summary>New, then the edit dialog it opens.</summary>
        private static PermalogEditViewDialog New(frmDeploy deploy, string serial)
        {
            Handler(deploy, "newMenuItemMenuItem_Click", true);
            PermalogEditViewDialog edit = Device.WaitFor<PermalogEditViewDialog>(true);
            OnUi(edit, delegate { Field<TextBox>(edit, "tbSerial").Text = serial; });
            return edit;
        }

        private static void Enable(bool gpsDeploy)
        {
            // Clean runs first, so the flags set next survive.
            Device.Clean();
            CConfigPersisted.Deploy = true;
            CConfigPersisted.GPSDeploy = gpsDeploy;
        }

        [Fact]
        public void New_IsSavedOnClose_ListedAfterRestart_FilteredByDmaAndSerialWithItsCount()
        {
            Enable(false);
            WithDeploy(null, deploy =>
            {
                // Typed with a leading zero, the serial is stored as 1234567, as the checks below
                // show.
                PermalogEditViewDialog edit = New(deploy, "01234567");
                OnUi(edit, delegate
                {
                    Field<ComboBox>(edit, "cbDMA").SelectedItem = "South";
                    Field<TextBox>(edit, "tbLocation").Text = "Hydrant 7";
                    Field<TextBox>(edit, "tbAddress1").Text = "12 High Street";
                });
                Handler(edit, "mitemOK_Click");
                WaitEnded(edit);
                // The count label updates as soon as the new logger is accepted.
                OnUi(deploy, delegate { Assert.Equal("1", Field<Label>(deploy, "lblLoggerCount").Text); });
            });
            Assert.Equal("South", Device.Scalar("SELECT DMA FROM Permalog WHERE SerialNumber = 1234567"));
            Assert.Equal("12 High Street", Device.Scalar("SELECT Address1 FROM Permalog WHERE SerialNumber = 1234567"));
            // Saving stamps TimeDate with today's date.
            Assert.Equal(DateTime.Now.Date, ((DateTime)Device.Scalar("SELECT TimeDate FROM Permalog WHERE SerialNumber = 1234567")).Date);

            // Runs without Clean, so the logger saved above is still there beside the inserted
            // 2345678, giving a count of 2.
            WithDeploy("(2345678, 'North', 'Kerb')", deploy => OnUi(deploy, delegate
            {
                BindingSource loggers = Field<BindingSource>(deploy, "permalogBindingSource");
                Label count = Field<Label>(deploy, "lblLoggerCount");
                Assert.Equal("2", count.Text);
                Field<RadioButton>(deploy, "rbDMA").Checked = true;
                // Index 1 is South, which holds only the logger added by New.
                Field<ComboBox>(deploy, "cbArea").SelectedIndex = 1;
                Assert.Equal("1", count.Text);
                Assert.Equal("Hydrant 7", ((System.Data.DataRowView)loggers[0])["Location"]);
                Field<RadioButton>(deploy, "rbSerial").Checked = true;
                // The serial filter matches 2345678 though it is typed with a leading zero.
                Field<TextBox>(deploy, "tbSerial").Text = "02345678";
                Field<Button>(deploy, "btnShowAll").PerformClick();
                Assert.Equal("Kerb", ((System.Data.DataRowView)loggers[0])["Location"]);
                Assert.Equal(1, loggers.Count);
            }));
        }

        [Fact]
        public void New_InvalidSerialIsRefusedWithCUtilitysMessage_AnExistingOneByTheKey_CancelAddsNothing()
        {
            Enable(false);
            WithDeploy("(1234567, 'North', 'Kerb')", deploy =>
            {
                PermalogEditViewDialog edit = New(deploy, "13345678");
                Handler(edit, "mitemOK_Click", true);
                // The serial 13345678 is refused with the Util_Serial_Error text, with each '$'
                // turned into a line break.
                Assert.Equal(CResourceHandler.Instance.NameText("Util_Serial_Error").Replace('$', '\n'), CommsTests.CloseMessageBox(edit));
                OnUi(edit, delegate { Field<TextBox>(edit, "tbSerial").Text = "01234567"; });
                Handler(edit, "mitemOK_Click", true);
                // An existing serial is refused too, and the dialog stays modal for another try.
                Assert.Contains("1234567", CommsTests.CloseMessageBox(edit));
                Assert.True(edit.Modal);
                // Cancel closes the dialog without adding a row, so the count stays 1.
                Handler(edit, "mitemCancel_Click");
                WaitEnded(edit);
                OnUi(deploy, delegate { Assert.Equal("1", Field<Label>(deploy, "lblLoggerCount").Text); });
            });
            Assert.Equal(1L, Convert.ToInt64(Device.Scalar("SELECT COUNT(*) FROM Permalog")));
        }

        [Fact]
        public void New_WithGpsDeploy_Address2FollowsTheGpsPosition_CloseStopsTheGps()
        {
            // The first position is written before Deploy opens.
            File.WriteAllText(Nmea, "$GPRMC,123519,A,5130.444,N,00007.668,W,000.0,000.0,101226,,*08\r\n");
            Environment.SetEnvironmentVariable("GPS_NMEA", Nmea);
            try
            {
                Enable(true);
                WithDeploy(null, deploy =>
                {
                    // Waits until the GPS is running before New opens the edit dialog.
                    CommsTests.Until(() => GPSInterface.GPSSingleton.GpsState == ExecutionState.Executing);
                    PermalogEditViewDialog edit = New(deploy, "01234567");
                    TextBox address2 = Field<TextBox>(edit, "tbAddress2");
                    // the receiver moves
                    File.AppendAllText(Nmea, "$GPRMC,123521,A,5130.600,N,00007.800,W,000.0,000.0,101226,,*01\r\n");
                    // 5130.600,N is 51 degrees and 30.600 minutes, 51 + 30.6 / 60 = 51.51;
                    // 00007.800,W is 7.8 / 60 = 0.13 west, so -0.13. Each is shown with six
                    // decimals, joined by '/'.
                    Assert.True(CommsTests.Until(() => (string)edit.Invoke(new Func<string>(() => address2.Text)) == "51.510000/-0.130000"));
                    Handler(edit, "mitemOK_Click");
                    WaitEnded(edit);
                });
                Assert.Equal("51.510000/-0.130000", Device.Scalar("SELECT Address2 FROM Permalog WHERE SerialNumber = 1234567"));
                // After Deploy has closed, the GPS is stopped.
                Assert.Equal(ExecutionState.Stopped, GPSInterface.GPSSingleton.GpsState);
            }
            finally
            {
                // The finally removes the variable and the file even when the test fails.
                Environment.SetEnvironmentVariable("GPS_NMEA", null);
                File.Delete(Nmea);
            }
        }

        [Fact]
        public void TappingTheThirdRow_ShowsItsSummary_EditChangesIt()
        {
            Enable(false);
            string shown = null, changed = null;
            WithDeploy("(1111111, 'North', 'Gate'), (2222222, 'North', 'Lane'), (1234567, 'North', 'Kerb')", deploy =>
            {
                Device.TapCell(Field<DataGrid>(deploy, "permalogDataGrid"), 2, 0);   // the third row's serial
                PermalogSummaryViewDialog summary = Device.WaitFor<PermalogSummaryViewDialog>(true);
                // The summary shows the serial as eight digits, with its leading zero.
                shown = (string)summary.Invoke(new Func<string>(() => Field<Label>(summary, "lblSerialValue").Text + " " + Field<Label>(summary, "lblLocationValue").Text));
                // Edit opens the edit dialog over the summary, so it is only posted.
                Handler(summary, "mitemEdit_Click", true);
                PermalogEditViewDialog edit = Device.WaitFor<PermalogEditViewDialog>(true);
                OnUi(edit, delegate { Field<TextBox>(edit, "tbLocation").Text = "Hydrant 9"; });
                Handler(edit, "mitemOK_Click");
                WaitEnded(edit);
                // Once the edit has closed, the summary shows the new location.
                changed = (string)summary.Invoke(new Func<string>(() => Field<Label>(summary, "lblLocationValue").Text));
                Handler(summary, "mitemOK_Click");
                WaitEnded(summary);
            });
            Assert.Equal("01234567 Kerb", shown);
            Assert.Equal("Hydrant 9", changed);
            // The change reaches the database when Deploy closes.
            Assert.Equal("Hydrant 9", Device.Scalar("SELECT Location FROM Permalog WHERE SerialNumber = 1234567"));
        }
    }
}
