/*
 * Drives the Patrol window end to end against a scripted interface. Each test queues chirp records
 * and sets the battery and clock that the fake interface reports. Patrol then starts the main
 * form, gives one logger a Permalog address, points the default P4 device at the fake and opens
 * the window. Answer is the fake's only reply logic, so _chirps, _clock and _battery are the state
 * shared between a test and the polls that read them. Helpers find the window's controls by name,
 * click its private menu items through reflection and read the list back on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Patroller2.Tests
{
    public class PatrolTests
    {
        /// <summary>
        /// Known matches the serial that Patrol inserts into Permalog; Unknown has no row there.
        /// </summary>
        private const uint Known = 1234567, Unknown = 7654321;
        /// <summary>
        /// The window writes the heard loggers here when it closes and reads them back when it
        /// opens; Patrol deletes the file so each run starts with an empty list.
        /// </summary>
        private static readonly string PatrolLogs = Path.Combine(Device.ExeFolder, "PatrolLogs.xml");

        /// <summary>What the interface answers next to a chirp poll (45); then "no chirp".</summary>
        private readonly Queue<byte[]> _chirps = new Queue<byte[]>();
        /// <summary>
        /// Reported through command 51; tests move it back so the interface clock lags the PC's.
        /// </summary>
        private DateTime _clock = DateTime.Now;
        /// <summary>
        /// Reported through command 58 as two bytes, high byte first; 8000 goes out as 0x1F, 0x40.
        /// </summary>
        private int _battery = 8000;

        /// <summary>
        /// Replies according to the command byte at index 3, and status 0x00 leads every reply.
        /// </summary>
        private byte[] Answer(byte[] request)
        {
            // Counts seconds since 1970 from local time, so a clock 31 minutes behind gives 1860
            // fewer seconds than the PC's.
            uint seconds = (uint)(_clock - new DateTime(1970, 1, 1)).TotalSeconds;
            switch (request[3])
            {
                // The lock is shared with Chirp, which enqueues from the test while polls dequeue;
                // each queued chirp is answered once, in order.
                case 45: lock (_chirps) return CommsTests.Frame(_chirps.Count > 0 ? _chirps.Dequeue() : new byte[] { 0x00, 45 });
                // Seconds go out high byte first, so 0x01020304 is sent as 1, 2, 3, 4.
                case 51: return CommsTests.Frame(0x00, 51, (byte)(seconds >> 24), (byte)(seconds >> 16), (byte)(seconds >> 8), (byte)seconds);
                // A 2 comes before the level's two bytes; 7500 is sent as 0x1D, 0x4C.
                case 58: return CommsTests.Frame(0x00, 58, 2, (byte)(_battery >> 8), (byte)_battery);
                // Any other command gets a bare acknowledgement that echoes its code.
                default: return CommsTests.Frame(0x00, request[3]);
            }
        }

        private void Chirp(uint serial, byte level, byte leak)
        {
            // Spread is fixed at 5, which is why every expected row ends in 5.
            lock (_chirps) _chirps.Enqueue(CommsTests.Record(45, level, 5, serial, leak));
        }

        /// <summary>
        /// Starts the program with the interface played here and a logger in the Permalog table, opens Patrol
        /// from the main menu, hands it to patrol and closes it.
        /// </summary>
        private void Patrol(Action<frmMain, frmPatrol, P4Interface> patrol)
        {
            // Needs a clean device, no saved logs and Patrol switched on; without the switch,
            // Open's check that btnPatrol is visible fails.
            Device.Clean();
            File.Delete(PatrolLogs);
            CConfigPersisted.Patrol = true;
            Assert.True(Device.RunMain<frmMain>(form =>
            {
                CommsTests.NewInterface(form);
                // Gives Known an address for the window to show; Unknown stays out of the table.
                Device.Scalar("INSERT INTO Permalog (SerialNumber, Address1, Address2, AdditionalInfo) VALUES (1234567, '1 High St', 'Leeds', 'Hydrant')");
                using (P4Interface p4 = new P4Interface())
                {
                    // The fake is hooked up and made the default device before Open, because the
                    // window polls as soon as it opens.
                    p4.Answer = Answer;
                    CommsTests.SetDefaultDevice("P4", p4.Address);
                    patrol(form, Open(form), p4);
                    // Closes the message interface on the UI thread before p4 is disposed at the
                    // end of the using block.
                    form.Invoke(new MethodInvoker(CMessageInterface.Instance.Close));
                }
            }));
        }

        /// <summary>
        /// messageBoxes is the number of boxes the click raises before the window appears; each one
        /// is closed in turn, then the call waits for frmPatrol.
        /// </summary>
        private static frmPatrol Open(frmMain form, int messageBoxes = 0)
        {
            Button button = (Button)form.Controls.Find("btnPatrol", true)[0];
            Assert.True(button.Visible);
            // BeginInvoke returns at once, which leaves this thread free to close any modal boxes
            // the click shows.
            form.BeginInvoke(new MethodInvoker(button.PerformClick));
            for (int i = 0; i < messageBoxes; i++)
                CommsTests.CloseMessageBox(form);
            return Device.WaitFor<frmPatrol>(true);
        }

        private static T Get<T>(frmPatrol patrol, string name) where T : Control
        {
            return (T)patrol.Controls.Find(name, true)[0];
        }

        private static void Click(frmPatrol patrol, string menu)
        {
            // The menu items are private fields, so they are read by field name through reflection
            // and clicked on the UI thread.
            MenuItem item = (MenuItem)typeof(frmPatrol).GetField(menu, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(patrol);
            patrol.Invoke(new MethodInvoker(item.PerformClick));
        }

        /// <summary>The list's rows as "serial leak level spread", after count rows show.</summary>
        private static string[] Rows(frmPatrol patrol, int count)
        {
            ListView list = Get<ListView>(patrol, "lvLogs");
            // Waits until the row count is reached, so rows that a poll adds later are not missed.
            CommsTests.Until(() => (int)patrol.Invoke(new Func<int>(() => list.Items.Count)) == count);
            // Only the first four subitems are joined, so later columns do not affect the
            // comparisons.
            return (string[])patrol.Invoke(new Func<string[]>(() => list.Items.Cast<ListViewItem>()
                .Select(i => string.Join(" ", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Take(4).Select(s => s.Text))).ToArray()));
        }

        private static string Text(string key)
        {
            return CResourceHandler.Instance.NameText(key);
        }

        [Fact]
        public void Patrol_AFullChirpAddsARowAndShowsTheAddresses_ASecondRefreshesTheRow()
        {
            // Queued before the window opens, so the first poll hears it.
            Chirp(Known, 40, 1);
            Patrol((form, patrol, p4) =>
            {
                // The serial is padded to eight digits, and leak 1 shows the leak text.
                Assert.Equal(new[] { "01234567 " + Text("Gen_Lk_Str") + " 40 5" }, Rows(patrol, 1));
                Assert.Equal("1 High St", Get<Label>(patrol, "lblAddr1").Text);
                Assert.Equal("Leeds", Get<Label>(patrol, "lblAddr2").Text);
                Assert.Equal(Text("P4_Level_Str") + ": 40 " + Text("P4_Spread_Str") + ": 5", Get<Label>(patrol, "lblLevelSpread").Text);
                ListViewItem row = Get<ListView>(patrol, "lvLogs").Items[0];
                // The leak row is red; the next chirp, with leak 0, turns the same row LimeGreen
                // instead of adding a second row.
                Assert.Equal(Color.Red, row.BackColor);

                Chirp(Known, 10, 0);
                Assert.True(CommsTests.Until(() => row.BackColor == Color.LimeGreen));
                Assert.Single(Rows(patrol, 1));
                // Two chirps from one logger still leave a single Log row.
                Assert.Equal(1L, Convert.ToInt64(Device.Scalar("SELECT COUNT(*) FROM Log WHERE SerialNumber = 1234567")));
                Device.CloseDialog(form, patrol);
            });
        }

        [Fact]
        public void Patrol_ShowsTheBatteryLevel_WarnsWhenTheInterfaceClockIsOffByMoreThan30Minutes()
        {
            // 7500 should show the half-level battery image, and 29 minutes behind gives no
            // warning box.
            _battery = 7500;
            _clock = DateTime.Now.AddMinutes(-29);
            Patrol((form, patrol, p4) =>
            {
                PictureBox battery = Get<PictureBox>(patrol, "pbBattery");
                Assert.True(CommsTests.Until(() => battery.Visible));
                // Images are compared by their top-left pixel.
                Assert.Equal(Properties.Resources.BattLev50.GetPixel(0, 0), ((Bitmap)battery.Image).GetPixel(0, 0));
                Assert.DoesNotContain(Application.OpenForms.Cast<Form>().ToList(), f => f.GetType().Name == "MessageBoxForm");

                // The first click stops the patrol; the second starts it again, and at that start
                // the new clock and battery values are checked.
                Click(patrol, "mnuStart");
                _battery = 7000;
                _clock = DateTime.Now.AddMinutes(-31);
                Click(patrol, "mnuStart");
                // The resource text uses $ for line breaks, so those are converted before it is
                // compared with the box text.
                Assert.StartsWith(Text("Patrol_TimeDiff_P1_Str").Replace('$', '\n'), CommsTests.CloseMessageBox(patrol));
                Assert.True(CommsTests.Until(() => ((Bitmap)battery.Image).GetPixel(0, 0) == Properties.Resources.BattLev0.GetPixel(0, 0)));
                Device.CloseDialog(form, patrol);
            });
        }

        [Fact]
        public void Patrol_StopClearAndClose_SavesTheHeardLoggers_TheNextOpenReadsThemBack()
        {
            // The Unknown row is cleared before Known is heard, so the list holds only Known when
            // the patrol is stopped.
            Chirp(Unknown, 10, 0);
            Patrol((form, patrol, p4) =>
            {
                Rows(patrol, 1);
                Click(patrol, "mitemClear");
                Assert.Empty(Rows(patrol, 0));
                Chirp(Known, 40, 1);
                Rows(patrol, 1);

                Click(patrol, "mnuStart");
                Assert.StartsWith(Text("Gen_Stopped_Str"), Get<Label>(patrol, "lblMessage").Text);
                // After stopping, at most one more request may arrive from a poll already under
                // way; more would mean polling went on.
                int polls = p4.Requests.Count;
                System.Threading.Thread.Sleep(500);
                Assert.InRange(p4.Requests.Count, polls, polls + 1);
                Device.CloseDialog(form, patrol);
                // Closing the window wrote Known to the saved file.
                Assert.Contains("<Serial>1234567</Serial>", File.ReadAllText(PatrolLogs));

                // No chirps are queued now, so the row seen on reopening can only come from the
                // saved file.
                patrol = Open(form);
                Assert.Equal(new[] { "01234567 " + Text("Gen_Lk_Str") + " 40 5" }, Rows(patrol, 1));
                Device.CloseDialog(form, patrol);
            });
        }

        [Fact]
        public void Patrol_ASavedLogCutShort_IsReported_ThePatrolOpensWithAnEmptyList()
        {
            Device.Clean();
            // The XML stops partway through an element; opening should report it in one message
            // box and then show an empty list.
            File.WriteAllText(PatrolLogs, "<?xml version=\"1.0\"?><ArrayOfPatrolLog><PatrolLog><Serial>1234567</Serial>");
            CConfigPersisted.Patrol = true;
            Assert.True(Device.RunMain<frmMain>(form =>
            {
                CommsTests.NewInterface(form);
                using (P4Interface p4 = new P4Interface())
                {
                    p4.Answer = Answer;
                    CommsTests.SetDefaultDevice("P4", p4.Address);
                    frmPatrol patrol = Open(form, 1);
                    Assert.NotNull(patrol);
                    Assert.Empty(Rows(patrol, 0));
                    Device.CloseDialog(form, patrol);
                    form.Invoke(new MethodInvoker(CMessageInterface.Instance.Close));
                }
            }));
        }

        [Fact]
        public void Patrol_ALoggerNotInThePermalogTable_ShowsWithEmptyAddresses()
        {
            Chirp(Known, 40, 1);
            Patrol((form, patrol, p4) =>
            {
                Rows(patrol, 1);
                Chirp(Unknown, 10, 0);
                // The newer row comes first; Unknown has no leak and level 10.
                Assert.Equal("07654321 " + Text("Gen_NoLk_Str") + " 10 5", Rows(patrol, 2)[0]);
                // Unknown has no Permalog row, so the address labels are blank while the serial
                // label still shows the logger.
                Assert.Equal("", Get<Label>(patrol, "lblAddr1").Text);
                Assert.Equal("", Get<Label>(patrol, "lblAddr2").Text);
                Assert.Equal("07654321", Get<Label>(patrol, "lblSerial").Text);
                Device.CloseDialog(form, patrol);
            });
        }

        [Fact]
        public void Patrol_WithNoInterface_DoesNotStart_StopThenStops()
        {
            Device.Clean();
            CConfigPersisted.Patrol = true;
            Assert.True(Device.RunMain<frmMain>(form =>
            {
                CommsTests.NewInterface(form);
                // p4 is disposed as soon as it becomes the default, so nothing answers at that
                // address.
                using (P4Interface p4 = new P4Interface())
                    CommsTests.SetDefaultDevice("P4", p4.Address);
                // Opening without an interface raises two message boxes.
                frmPatrol patrol = Open(form, 2);
                Assert.Equal(Text("Msg_Not_Connected") + "P4", CErrorHandler.Instance.ErrorMessage);
                // With no connection, clicking start still leaves the window stopped.
                Click(patrol, "mnuStart");
                Assert.StartsWith(Text("Gen_Stopped_Str"), Get<Label>(patrol, "lblMessage").Text);
                Device.CloseDialog(form, patrol);
            }));
        }
    }
}
