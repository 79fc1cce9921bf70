/*
 * Runs the program's GPS singleton against NMEA sentences read from a file named by the GPS_NMEA
 * environment variable. It records each GPS event as its type and message. RunGps sets the
 * variable, starts the program, optionally runs detection and starts GPS on the UI thread,
 * collects events, then stops GPS and clears the variable. Sentence builds lines with a valid or
 * deliberately spoiled checksum, so the tests can check fix, position and rejection events in
 * order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using GeoFramework.Gps;
using GeoFramework.IO;
using Xunit;

namespace Patroller2.Tests
{
    public class GpsTests
    {
        /// <summary>
        /// The sentence file is written to the program's own folder, and each test overwrites it
        /// before running.
        /// </summary>
        private static readonly string NmeaFile = Path.Combine(Device.ExeFolder, "gps-test.nmea");

        private static string Text(string key)
        {
            return CResourceHandler.Instance.NameText(key);
        }

        /// <summary>The sentence with its *hh checksum (plus wrong to spoil it) and line end.</summary>
        private static string Sentence(string body, int wrong = 0)
        {
            // The NMEA checksum is the XOR of every character between $ and *. A nonzero wrong,
            // such as 0x10, flips bits so that the check fails.
            int sum = 0;
            foreach (char c in body)
                sum ^= c;
            return "$" + body + "*" + (sum ^ wrong).ToString("X2") + "\r\n";
        }

        /// <summary>
        /// Runs the program with GPS_NMEA = source and, on its UI thread as the forms do, asks for detection
        /// (when detect is set) and starts GPS; collects gpsEvent as "type message" until count have come
        /// (at most seconds), then stops GPS.
        /// </summary>
        private static List<string> RunGps(string source, bool detect, int count, int seconds)
        {
            List<string> events = new List<string>();
            // The handler and the final copy lock the same list.
            GPSEventHandler handler = (sender, e) => { lock (events) events.Add(e.eventType + " " + e.message); };
            GPSInterface gps = GPSInterface.GPSSingleton;
            // Set before the program starts, so GPS reads from this source.
            Environment.SetEnvironmentVariable("GPS_NMEA", source);
            try
            {
                Device.Clean();
                Assert.True(Device.RunMain<frmMain>(form =>
                {
                    gps.gpsEvent += handler;
                    // Detection and StartGPS run on the UI thread through Invoke.
                    form.Invoke(new MethodInvoker(delegate
                    {
                        if (detect)
                            gps.SearchForGPSDevice();
                        gps.StartGPS(false);
                    }));
                    // Polls every 100 ms, up to seconds × 10 times, and stops early once count
                    // events have arrived.
                    for (int i = 0; i < seconds * 10 && events.Count < count; i++)
                        Thread.Sleep(100);
                    // Asserts that the GPS code opened no MessageBox.
                    Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f.GetType().Name == "MessageBoxForm");
                    form.Invoke(new MethodInvoker(gps.StopGPS));
                }));
            }
            finally
            {
                // The singleton outlives each run, so the handler is removed and the variable
                // cleared even when an assertion fails.
                gps.gpsEvent -= handler;
                Environment.SetEnvironmentVariable("GPS_NMEA", null);
            }
            lock (events)
                return new List<string>(events);
        }

        [Fact]
        public void FileOfSentences_GivesPositionAndFix_HdopOver20IsFixLost_StopStops()
        {
            // Three GGA lines: a fix with 8 satellites, quality 0, then a fix with HDOP 25.0.
            File.WriteAllText(NmeaFile,
                Sentence("GPGGA,120000.00,5130.000,N,00007.500,W,1,08,1.0,20.0,M,47.0,M,,") +
                Sentence("GPGGA,120001.00,5130.000,N,00007.500,W,0,00,1.0,20.0,M,47.0,M,,") +
                Sentence("GPGGA,120002.00,5130.000,N,00007.500,W,1,03,25.0,20.0,M,47.0,M,,"));

            // Waits for five events, or at most 10 seconds.
            List<string> events = RunGps(NmeaFile, false, 5, 10);

            Assert.Equal(new[]
            {
                EventType.ConnectionInfo + " " + Text("GPSInt_GPSConnected_Str"),
                EventType.FixInfo + " " + Text("GPSInt_FixObtained_Str"),
                EventType.PositionInfo + " 51.500000/-0.125000",
                EventType.FixInfo + " " + Text("GPSInt_FixLost_Str"),
                EventType.FixInfo + " " + Text("GPSInt_FixLost_Str")
            }, events);
            // After StopGPS, the state is Stopped and the connection Disconnected.
            Assert.Equal(ExecutionState.Stopped, GPSInterface.GPSSingleton.GpsState);
            Assert.Equal(GPSInterface.ConnectionStatus.Disconnected, GPSInterface.GPSSingleton.ConnectedStatus);
        }

        [Fact]
        public void NoReceiver_DetectionReportsNone_AndGpsRunsWithoutAPosition()
        {
            string missing = Path.Combine(Device.ExeFolder, "no-receiver.nmea");
            // A null source and a path with no file are each run with detection.
            foreach (string source in new[] { null, missing })
            {
                // Asking for 99 events means the wait always runs the full 2 seconds, collecting
                // every event sent.
                List<string> events = RunGps(source, true, 99, 2);

                // Only the missing file gives a "no device" detection event; a null source gives
                // no events at all.
                Assert.Equal(source == null ? new string[0] : new[] { EventType.DetectionInfo + " " + Text("GPSInt_NoDeviceFound_Str") }, events);
                Assert.False(Devices.IsDeviceDetected);
                Assert.Equal(ExecutionState.Stopped, GPSInterface.GPSSingleton.GpsState);
            }
        }

        [Fact]
        public void Sentences_BadChecksumRefused_SouthAndWestNegative_StatusVIsNoFix()
        {
            // The first line is spoiled with 0x10, so its N/E position must never appear.
            File.WriteAllText(NmeaFile,
                Sentence("GPRMC,120000.00,A,5130.000,N,00007.500,E,0.0,0.0,010114,,,A", 0x10) +
                Sentence("GPGGA,120001.00,3330.000,S,07030.000,W,1,08,1.0,20.0,M,47.0,M,,") +
                Sentence("GPRMC,120002.00,V,3330.000,S,07030.000,W,0.0,0.0,010114,,,N"));

            List<string> events = RunGps(NmeaFile, false, 4, 10);

            // The first event is left out of the comparison. The GGA line yields the fix and
            // -33.5/-70.5; the RMC line with status V yields fix lost.
            Assert.Equal(new[]
            {
                EventType.FixInfo + " " + Text("GPSInt_FixObtained_Str"),
                EventType.PositionInfo + " -33.500000/-70.500000",
                EventType.FixInfo + " " + Text("GPSInt_FixLost_Str")
            }, events.Skip(1));
        }
    }
}
