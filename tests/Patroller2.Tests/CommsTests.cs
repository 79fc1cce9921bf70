/*
 * Tests the program's handheld communications end to end against a loopback TCP peer that plays
 * the P4 interface. P4Interface accepts one connection on a background thread, un-escapes each
 * $-framed request into Requests, keeps the raw bytes in Wire and sends back whatever Answer
 * returns; tests build those replies with Frame and Record. Each test runs frmMain through
 * Device.RunMain, makes a fresh CMessageInterface on its UI thread with NewInterface, and stores
 * the peer's port-derived address as the default device. It then calls the interface or the state
 * machine through Invoke and polls for results with Until. Calls that open a message box go
 * through BeginInvoke, and CloseMessageBox closes that box from the test thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CommunicationsLibrary;
using Microsoft.Win32;
using Xunit;

namespace Patroller2.Tests
{
    /// <summary>
    /// Plays the P4 interface on a 127.0.0.1 port, where the InTheHand stand-in connects to the device
    /// whose address is that port in hex. Keeps every frame the handheld sends (un-escaped) and answers
    /// each through Answer.
    /// </summary>
    sealed class P4Interface : IDisposable
    {
        /// <summary>
        /// Port 0 lets the OS choose a free port; Address reads the chosen one back after Start.
        /// </summary>
        private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
        private Socket _socket;
        /// <summary>
        /// Raw bytes exactly as received, escapes included, so tests can check the wire encoding;
        /// guarded by its own lock because Serve appends from another thread.
        /// </summary>
        public readonly List<byte> Wire = new List<byte>();
        /// <summary>
        /// Un-escaped frames in arrival order, read by test threads under lock while Serve appends.
        /// </summary>
        public readonly List<byte[]> Requests = new List<byte[]>();
        /// <summary>
        /// Must return an already framed and escaped reply (as Frame builds), or null to stay
        /// silent; the default never answers.
        /// </summary>
        public Func<byte[], byte[]> Answer = request => null;

        public P4Interface()
        {
            // Started before the thread so that Address is valid and a connect attempt can queue
            // as soon as the constructor returns.
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        /// <summary>
        /// The port is printed as 12 hex digits, e.g. port 50000 gives "00000000C350", the form a
        /// device address takes in the registry.
        /// </summary>
        public string Address { get { return ((IPEndPoint)_listener.LocalEndpoint).Port.ToString("X12"); } }

        /// <summary>The requests' command bytes (payload[0]), in order.</summary>
        public byte[] Commands { get { lock (Requests) return Requests.Select(r => r[3]).ToArray(); } }

        /// <summary>
        /// Serves a single connection: accepts once, then reads frames until the peer closes or
        /// Dispose closes the socket.
        /// </summary>
        private void Serve()
        {
            try
            {
                _socket = _listener.AcceptSocket();
                while (true)
                {
                    // Any byte before a 0x24 start byte is skipped, which resynchronises after
                    // noise.
                    if (Next() != 0x24) continue;
                    List<byte> frame = new List<byte> { 0x24, Next() };
                    // LEN counts the un-escaped bytes after itself, so the loop stops at LEN + 2
                    // bytes; e.g. LEN 7 gives a 9-byte frame.
                    while (frame.Count < frame[1] + 2)
                    {
                        byte b = Next();
                        // 0xAA starts an escape: AA FE stands for 0x24 and AA followed by anything
                        // else for 0xAA.
                        frame.Add(b != 0xAA ? b : Next() == 0xFE ? (byte)0x24 : (byte)0xAA);
                    }
                    lock (Requests) Requests.Add(frame.ToArray());
                    // Called on this background thread, so Answer handlers run off the UI thread.
                    byte[] reply = Answer(frame.ToArray());
                    if (reply != null) _socket.Send(reply);
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        private byte Next()
        {
            byte[] b = new byte[1];
            // Receive returns 0 once the peer has shut the connection; turning that into an
            // exception stops Serve.
            if (_socket.Receive(b) == 0) throw new SocketException();
            lock (Wire) Wire.Add(b[0]);
            return b[0];
        }

        public void Send(byte[] frame)
        {
            _socket.Send(frame);
        }

        /// <summary>
        /// Stopping the listener and closing the socket wakes Serve out of its blocking call so the
        /// background thread ends.
        /// </summary>
        public void Dispose()
        {
            _listener.Stop();
            if (_socket != null) _socket.Close();
        }
    }

    public class CommsTests
    {
        /// <summary>
        /// Fixed time sent in the records of these tests and compared back after decoding.
        /// </summary>
        private static readonly uint Seconds = 1700000000; // 2023-11-14 22:13:20

        /// <summary>An interface-to-handheld frame: $ LEN body CK, body and CK escaped.</summary>
        internal static byte[] Frame(params byte[] body)
        {
            // LEN is the body length plus one for the checksum, counted before escaping.
            List<byte> frame = new List<byte> { 0x24, (byte)(body.Length + 1) };
            // The checksum byte is minus the body's sum, truncated to a byte, so body plus
            // checksum sums to 0 mod 256; e.g. Frame(0x00, 45) gives 24 03 00 2D D3.
            foreach (byte b in body.Concat(new[] { (byte)(-body.Sum(x => x)) }))
            {
                if (b == 0x24) frame.AddRange(new byte[] { 0xAA, 0xFE });
                else if (b == 0xAA) frame.AddRange(new byte[] { 0xAA, 0x22 });
                else frame.Add(b);
            }
            return frame.ToArray();
        }

        /// <summary>A record (41, 42) or chirp (45) reply body: level, spread, serial, leak flag, time, time difference.</summary>
        internal static byte[] Record(byte command, byte level, byte spread, uint serial, byte leak)
        {
            // Big-endian fields; the trailing 00 00 01 00 is the time difference, which decodes as
            // 256 (see Decode_MessageTypesFieldsAndErrors).
            return new byte[] { 0x00, command, level, spread, (byte)(serial >> 24), (byte)(serial >> 16), (byte)(serial >> 8), (byte)serial, leak,
                (byte)(Seconds >> 24), (byte)(Seconds >> 16), (byte)(Seconds >> 8), (byte)Seconds, 0, 0, 1, 0 };
        }

        /// <summary>
        /// Polls every 50 ms for up to 10 s and returns the condition's last value, so callers can
        /// assert on it.
        /// </summary>
        internal static bool Until(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!condition() && DateTime.Now < end)
                Thread.Sleep(50);
            // Evaluated once more after the loop, so a condition that turns true at the deadline
            // still counts.
            return condition();
        }

        private static void OnUI(Form form, MethodInvoker action)
        {
            // Invoke blocks until the action has run on the form's thread, so asserts inside it
            // fail the test on that thread before the caller continues.
            form.Invoke(action);
        }

        /// <summary>
        /// A new CMessageInterface, made on the program's UI thread so that its receive timer ticks there
        /// (the singleton of an earlier test belongs to a thread that has ended).
        /// </summary>
        internal static void NewInterface(Form form)
        {
            OnUI(form, delegate
            {
                // Clears the private singleton field so that the Instance getter, read next on
                // this thread, builds a new object here.
                typeof(CMessageInterface).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
                Assert.NotNull(CMessageInterface.Instance);
            });
        }

        /// <summary>The default device, as frmSetup's Save stores it.</summary>
        internal static void SetDefaultDevice(string name, string address)
        {
            // CreateSubKey opens the key if it already exists, so repeated tests overwrite the
            // same values.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(Patroller2.Properties.Resources.BT_PATROLLER2_KEY))
            {
                key.SetValue(Patroller2.Properties.Resources.BT_DEFAULT_DEVICE_KEY_NAME, name);
                key.SetValue(Patroller2.Properties.Resources.BT_DEFAULT_DEVICE_KEY_ADDR, address);
            }
        }

        /// <summary>Waits for a MessageBox, closes it and returns its text.</summary>
        internal static string CloseMessageBox(Form owner)
        {
            Form box = null;
            // OpenForms is copied first because the UI thread can add or remove forms while this
            // thread enumerates it.
            Until(() => (box = Application.OpenForms.Cast<Form>().ToList().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm")) != null);
            Assert.NotNull(box);
            string text = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
            // The box is closed on the form's thread through the owner; its text was read before
            // that.
            owner.Invoke(new MethodInvoker(box.Close));
            return text;
        }

        private static string Text(string key)
        {
            return CResourceHandler.Instance.NameText(key);
        }

        [Fact]
        public void PdaSetup_ListsScannedAndPairedDevices_SaveMakesTheNextConnectUseIt()
        {
            Device.Clean();
            // With PDA setup on, the main form shows the setup button with the PDA setup text, as
            // asserted below.
            CConfigPersisted.PDASetup = true;
            using (P4Interface p4 = new P4Interface())
            using (RegistryKey paired = Registry.LocalMachine.CreateSubKey(@"Software\Microsoft\Bluetooth\Device\0000000000FE"))
            {
                paired.SetValue("name", "P4 Paired");
                Environment.SetEnvironmentVariable("BLUETOOTH_DEVICES", "P4 Found=" + p4.Address);
                try
                {
                    Assert.True(Device.RunMain<frmMain>(form =>
                    {
                        NewInterface(form);
                        Button setup = (Button)form.Controls.Find("btnSetup", true)[0];
                        Assert.True(setup.Visible);
                        Assert.Equal(Text("Icon_PDASetup_Data"), setup.Text);
                        // BeginInvoke, because the click opens frmSetup as a dialog and an Invoke
                        // would wait until it closed.
                        form.BeginInvoke(new MethodInvoker(setup.PerformClick));
                        frmSetup setupForm = Device.WaitFor<frmSetup>(true);
                        OnUI(form, delegate
                        {
                            ComboBox devices = (ComboBox)setupForm.Controls.Find("cbPairedDevices", true)[0];
                            Assert.Contains("P4 Paired", devices.Items.Cast<string>());
                            Assert.Contains("P4 Found", devices.Items.Cast<string>());
                            devices.SelectedItem = "P4 Found";
                            ((MenuItem)typeof(frmSetup).GetField("mitemSave", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(setupForm)).PerformClick();
                            setupForm.Close();
                        });
                        Device.WaitFor<frmSetup>(false);

                        string name = "";
                        // Connect now uses the saved device: the returned name and a request
                        // arriving at the peer show it dialled the scanned address.
                        OnUI(form, delegate { Assert.True(CMessageInterface.Instance.Connect(ref name)); });
                        Assert.Equal("P4 Found", name);
                        Assert.True(Until(() => p4.Requests.Count > 0));
                        OnUI(form, CMessageInterface.Instance.Close);
                    }));
                }
                finally
                {
                    // Undone in finally so a failed assert leaves no extra devices for later
                    // tests.
                    Environment.SetEnvironmentVariable("BLUETOOTH_DEVICES", null);
                    Registry.LocalMachine.DeleteSubKeyTree(@"Software\Microsoft\Bluetooth\Device\0000000000FE");
                }
            }
        }

        [Fact]
        public void Connect_WithAPeer_SetsTheInterfaceClock_WithoutOne_ReportsNotConnected()
        {
            Device.Clean();
            List<ConnectionEventArgs> events = new List<ConnectionEventArgs>();
            Assert.True(Device.RunMain<frmMain>(form =>
            {
                NewInterface(form);
                // Each Connect result raises one event; events[0] is the success below and
                // events[1] the failure after the peer is gone.
                CMessageInterface.Instance.connectionEvent += (sender, args) => events.Add(args);
                using (P4Interface p4 = new P4Interface())
                {
                    SetDefaultDevice("P4", p4.Address);
                    string name = "";
                    OnUI(form, delegate { Assert.True(CMessageInterface.Instance.Connect(ref name)); });
                    Assert.True(CMessageInterface.Instance.ConnectionStatus);
                    Assert.Equal("P4", CMessageInterface.Instance.ConnectedDevice);
                    Assert.True(events[0].status);
                    Assert.Equal("Connected", events[0].message);

                    // The first thing sent after connecting is a set-time frame.
                    Assert.True(Until(() => p4.Requests.Count > 0));
                    byte[] setTime = p4.Requests[0];
                    // Start byte, LEN 7 (C1, command 0x32, four time bytes, checksum), then the C1
                    // marker and command 50.
                    Assert.Equal(new byte[] { 0x24, 0x07, 0xC1, 0x32 }, setTime.Take(4));
                    long seconds = (long)(DateTime.Now - new DateTime(1970, 1, 1)).TotalSeconds;
                    // The four time bytes are big-endian seconds since 1970, taken on this
                    // machine's clock and allowed up to 5 s behind the test's reading.
                    Assert.InRange((long)(uint)(setTime[4] << 24 | setTime[5] << 16 | setTime[6] << 8 | setTime[7]), seconds - 5, seconds);
                    // Everything after $ LEN, checksum included, sums to zero mod 256.
                    Assert.Equal(0, setTime.Skip(2).Sum(b => b) & 0xFF);
                    OnUI(form, CMessageInterface.Instance.Close);
                }

                bool connected = true;
                string device = "";
                // With the peer disposed nothing listens, so Connect shows a message box;
                // BeginInvoke keeps this thread free to close it.
                form.BeginInvoke(new MethodInvoker(delegate { connected = CMessageInterface.Instance.Connect(ref device); }));
                Assert.Equal(Text("MessInt_NoDev_Msg"), CloseMessageBox(form));
                // Connect only returns after the box is closed, so its result is polled.
                Assert.True(Until(() => !connected));
                Assert.False(events[1].status);
                Assert.Equal("Not Connected", events[1].message);
            }));
        }

        [Fact]
        public void FrameFromThePeer_ReachesTheFormsDecoded_EscapedBytesIncluded()
        {
            Device.Clean();
            List<ReadEventArgs> heard = new List<ReadEventArgs>();
            Assert.True(Device.RunMain<frmMain>(form =>
            {
                NewInterface(form);
                CMessageInterface.Instance.completeMessage += (sender, args) => heard.Add(args);
                using (P4Interface p4 = new P4Interface())
                {
                    SetDefaultDevice("P4", p4.Address);
                    string name = "";
                    OnUI(form, delegate { Assert.True(CMessageInterface.Instance.Connect(ref name)); });
                    Assert.True(Until(() => p4.Requests.Count > 0));

                    // serial 00 AA 22 24 and level 0x24 go escaped: AA 22 22 AA FE ... AA FE
                    p4.Send(Frame(Record(42, 0x24, 5, 0x00AA2224, 0)));
                    // The decoded record is raised through completeMessage once the escaped frame
                    // has been joined and checked.
                    Assert.True(Until(() => heard.Count == 1));
                    OnUI(form, CMessageInterface.Instance.Close);
                }
            }));

            ReadEventArgs record = heard[0];
            DateTime time = new DateTime(1970, 1, 1).AddSeconds(Seconds);
            Assert.Equal(42, record.messageType);
            Assert.Equal(0x00AA2224UL, record.serialNumber);
            // Level 0x24 is 36 and spread 5, and 36 - 5 = 31.
            Assert.True(record.leak); // level - spread > 15
            Assert.Equal(time, record.timeLogged);
            // Serial 0x00AA2224 is 11149860 in decimal, followed by the leak text, level 36,
            // spread 5 and the logged time.
            Assert.Equal(new[] { "11149860", Text("Gen_Lk_Str"), "36", "5", time.ToString("hh:mm ddMMyy") }, record.completeMessage.Take(5));
        }

        [Fact]
        public void StateMachine_PatrolAndDownload_SendTheirPolls_ReportTheLink_StopOnStopThread()
        {
            Device.Clean();
            List<string> reports = new List<string>();
            List<ReadEventArgs> heard = new List<ReadEventArgs>();
            Assert.True(Device.RunMain<frmMain>(form =>
            {
                NewInterface(form);
                // Stopped before the handlers and the peer exist, so the commands the peer sees
                // come from the StartThread calls below.
                CStateMachine.Instance.StopThread();
                CStateMachine.Instance.OnSMMessage += (sender, args) => { lock (reports) reports.Add(args.message); };
                CMessageInterface.Instance.completeMessage += (sender, args) => heard.Add(args);
                using (P4Interface p4 = new P4Interface())
                {
                    int records = 0;
                    p4.Answer = request =>
                    {
                        // request[3] is the command byte, after $, LEN and the C1 marker.
                        switch (request[3])
                        {
                            case 45: return Frame(0x00, 45);                           // no chirp
                            case 51: return Frame(0x00, 51, 0x65, 0x53, 0xF1, 0x00);   // clock
                            case 58: return Frame(0x00, 58, 2, 0x1F, 0x40);            // 8000 mV
                            case 40: return Frame(0x00, 40, 2);                        // 2 records
                            // The first two record requests get level 10 with serials 1 and 2;
                            // every later one gets level 0xFF, which the check on heard filters
                            // out.
                            case 42: return Frame(Record(42, ++records > 2 ? (byte)0xFF : (byte)10, 3, (uint)records, 0));
                            default: return Frame(0x00, request[3]);
                        }
                    };
                    SetDefaultDevice("P4", p4.Address);

                    bool started = false;
                    OnUI(form, delegate { started = CStateMachine.Instance.StartThread(CStateMachine.StateEnum.LeakPatrol); });
                    Assert.True(started);
                    // Patrol is left running until at least three chirp polls have arrived.
                    Assert.True(Until(() => p4.Commands.Count(c => c == 45) >= 3));
                    OnUI(form, CStateMachine.Instance.StopThread);
                    // The first pause lets a poll already in flight land; a count unchanged after
                    // another 500 ms shows polling stopped.
                    Thread.Sleep(300);
                    int polls = p4.Requests.Count;
                    Thread.Sleep(500);
                    Assert.Equal(polls, p4.Requests.Count);
                    // Patrol opens with set time (50), clock read (51) and voltage read (58), then
                    // repeats the chirp poll (45).
                    Assert.Equal(new byte[] { 50, 51, 58, 45, 45, 45 }, p4.Commands.Take(6));
                    Assert.Contains(Text("Msg_Connected") + "P4", reports);
                    // In the 58 reply completeBytes[5] and [6] are 0x1F and 0x40, big-endian 8000.
                    Assert.Contains(heard, a => a.messageType == 58 && (a.completeBytes[5] << 8 | a.completeBytes[6]) == 8000);

                    OnUI(form, delegate { started = CStateMachine.Instance.StartThread(CStateMachine.StateEnum.Database); });
                    Assert.True(started);
                    Assert.True(Until(() => p4.Commands.Count(c => c == 42) == 3));
                    Thread.Sleep(500);
                    // Download asks for the record count (40), then record after record; the third
                    // reply is the level 0xFF one.
                    Assert.Equal(new byte[] { 40, 42, 42, 42 }, p4.Commands.Skip(polls));
                    Assert.Equal(new[] { 1UL, 2UL }, heard.Where(a => a.messageType == 42 && a.completeBytes[4] != 0xFF).Select(a => a.serialNumber));
                    // Four "Send" reports, the same count as the four download requests asserted
                    // above.
                    lock (reports) Assert.Equal(4, reports.Count(r => r == "Send"));
                    OnUI(form, CStateMachine.Instance.StopThread);
                    OnUI(form, CMessageInterface.Instance.Close);
                }

                // no interface listening: StartThread fails with the not-connected text
                bool failed = false;
                // The peer is gone, so StartThread shows a message box; it runs under BeginInvoke
                // and the box is closed from this thread.
                form.BeginInvoke(new MethodInvoker(delegate { failed = !CStateMachine.Instance.StartThread(CStateMachine.StateEnum.LeakPatrol); }));
                CloseMessageBox(form);
                // Both the failed start and the error text are polled, since they are set on the
                // UI thread after the box closes.
                Assert.True(Until(() => failed && CErrorHandler.Instance.ErrorMessage == Text("Msg_Not_Connected") + "P4"));
            }));
        }
            [Fact]
        public void Framing_WriteEscapesPayloadAndChecksum_ReceiveDropsBadChecksumsAndJoinsSplitFrames()
        {
            Device.Clean();
            List<ReadEventArgs> heard = new List<ReadEventArgs>();
            Assert.True(Device.RunMain<frmMain>(form =>
            {
                NewInterface(form);
                CMessageInterface.Instance.completeMessage += (sender, args) => heard.Add(args);
                using (P4Interface p4 = new P4Interface())
                {
                    SetDefaultDevice("P4", p4.Address);
                    string name = "";
                    OnUI(form, delegate { Assert.True(CMessageInterface.Instance.Connect(ref name)); });
                    Assert.True(Until(() => p4.Requests.Count == 1));
                    // Only bytes after the set-time frame are compared below.
                    int start = p4.Wire.Count;

                    CMessageInterface.Instance.Write(new byte[] { 0x24, 0xAA, 0x10 });
                    CMessageInterface.Instance.Write(new byte[] { 0x1B });   // checksum 0x24
                    CMessageInterface.Instance.Write(new byte[] { 0x95 });   // checksum 0xAA
                    Assert.True(Until(() => p4.Requests.Count == 4));
                    // First frame: LEN 5, C1, payload 24 AA 10 escaped as AA FE AA 22 10, then
                    // checksum 0x61 (C1+24+AA+10 = 0x19F, minus gives 0x61).
                    Assert.Equal(new byte[] { 0x24, 0x05, 0xC1, 0xAA, 0xFE, 0xAA, 0x22, 0x10, 0x61, 0x24, 0x03, 0xC1, 0x1B, 0xAA, 0xFE,
                        0x24, 0x03, 0xC1, 0x95, 0xAA, 0x22 }, p4.Wire.Skip(start));

                    // a frame with a bad checksum, then a good one cut inside an escape, sent in two reads
                    byte[] bad = Frame(0x00, 51, 1, 2, 3, 4);
                    // Raising the last byte breaks the zero-sum checksum (C3 becomes C4; neither
                    // needs escaping).
                    bad[bad.Length - 1]++;
                    byte[] good = Frame(0x00, 51, 0x65, 0x24, 0xAA, 0x00);
                    // In good the first 0xAA is the escape lead for 0x24, so the first send ends
                    // on AA and the second starts with FE.
                    int cut = Array.IndexOf(good, (byte)0xAA) + 1;
                    p4.Send(bad.Concat(good.Take(cut)).ToArray());
                    // The pause makes the receiver read the first part on its own before the rest
                    // arrives.
                    Thread.Sleep(500);
                    p4.Send(good.Skip(cut).ToArray());
                    Assert.True(Until(() => heard.Count == 1));
                    // Extra wait so any second message, such as one from the bad frame, would have
                    // arrived before Close and failed Assert.Single.
                    Thread.Sleep(300);
                    OnUI(form, CMessageInterface.Instance.Close);
                }
            }));
            Assert.Single(heard);
            // The time bytes 65 24 AA 00 come through un-escaped, big-endian.
            Assert.Equal(new DateTime(1970, 1, 1).AddSeconds(0x6524AA00), heard[0].timeLogged);
        }

        /// <summary>
        /// Runs the same two steps the receive path uses on an un-escaped frame: the integrity
        /// check must pass, and null means Decode refused it.
        /// </summary>
        private static ReadEventArgs Decoded(byte[] frame)
        {
            ReadEventArgs args = new ReadEventArgs();
            Assert.True(CMessageInterface.Instance.CheckMessageIntegrity(frame, ref args));
            return CMessageInterface.Instance.Decode(ref args) ? args : null;
        }

        [Fact]
        public void Decode_MessageTypesFieldsAndErrors()
        {
            Device.Clean();
            // The run only builds the interface on its UI thread; the decodes below then run on
            // the test thread.
            Assert.True(Device.RunMain<frmMain>(NewInterface));

            // chirp poll: no chirp, full chirp (close), short chirp (graph only)
            Assert.Equal(232, Decoded(Frame(0x00, 45)).messageType);
            ReadEventArgs chirp = Decoded(Frame(Record(45, 20, 10, 1234567, 1)));
            Assert.Equal(CMessageInterface.RESPONSE_CLOSE, chirp.messageType);
            Assert.Equal(1234567UL, chirp.serialNumber);
            Assert.False(chirp.leak);   // level - spread <= 15 overrides the logger's leak flag
            Assert.Equal(256, chirp.messageTimeDiff);
            // A serial of 0xFFFFFFFE with spread 0 decodes as log history rather than close.
            Assert.Equal(CMessageInterface.RESPONSE_LOG_HISTORY, Decoded(Frame(Record(45, 20, 0, 0xFFFFFFFE, 0))).messageType);

            // records: 41 reads as 42; a long logger ID is refused
            Assert.Equal(42, Decoded(Frame(Record(41, 1, 1, 7, 0))).messageType);
            Assert.Null(Decoded(Frame(Record(42, 1, 1, 0x01000007, 0))));
            Assert.Equal(Patroller2.Properties.Resources.MIDecodeBitError, CErrorHandler.Instance.ErrorMessage);

            // clock; a NAK with error is refused
            Assert.Equal(new DateTime(1970, 1, 1).AddSeconds(Seconds).ToString("h:mm tt %d-MMM-yyyy"),
                Decoded(Frame(0x00, 51, (byte)(Seconds >> 24), (byte)(Seconds >> 16), (byte)(Seconds >> 8), (byte)Seconds)).completeMessage[0]);
            Assert.Null(Decoded(Frame(0x20, 45, 0)));
            Assert.Equal(Patroller2.Properties.Resources.MINAKError, CErrorHandler.Instance.ErrorMessage);
        }
    }
}
