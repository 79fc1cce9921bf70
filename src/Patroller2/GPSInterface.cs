/*
 * Wraps a GeoFramework NMEA interpreter and the static device-detection events behind one lazily
 * created instance, and turns the events callers care about into InterpreterEventArgs raised
 * through gpsEvent. Each message text comes from CResourceHandler. StartGPS chooses a real GPS
 * stream or an emulator as the interpreter's source and starts it. StopGPS stops the interpreter
 * only after a successful start. The interpreter's connection events also update a private status
 * field, which ConnectedStatus exposes.
 */
using GeoFramework;
using GeoFramework.Gps;
using GeoFramework.Gps.Emulators;
using GeoFramework.Gps.Nmea;
using GeoFramework.IO;
using GeoFramework.IO.Ports;
using System;
using System.IO;
using System.Windows.Forms;

namespace Patroller2
{

    public sealed class GPSInterface : IDisposable
    {

        public enum DeviceStatus
        {
            NotStarted,
            Started,
            Attempted,
            Detected,
            Completed,
            Failed
        }

        /// <summary>
        /// Set by the interpreter event handlers; Timeout stays until a later connect or disconnect
        /// event replaces it.
        /// </summary>
        public enum ConnectionStatus
        {
            Disconnected,
            Disconnecting,

            Connected,
            Connecting,

            Timeout

        }

        #region "Member Variables- GPS"

        /// <summary>
        /// StartGPS clears this at the beginning of each call and sets it only after
        /// Interpreter.Start returns without throwing, so any caught exception leaves it false.
        /// </summary>
        public bool b_GPSInitialised = false;

        #endregion

        #region "Singleton"

        /// <summary>
        /// Volatile, so the double-checked lock in GPSSingleton never hands out a reference before
        /// the constructor has finished.
        /// </summary>
        private static volatile GPSInterface instance;
        private static object syncRoot = new Object();
        private NmeaInterpreter Interpreter;
        /// <summary>
        /// Set only by a successful StartGPS and cleared by StopGPS, so Interpreter.Stop runs at
        /// most once per successful start.
        /// </summary>
        bool allowStopGPS;

        public static GPSInterface GPSSingleton
        {
            get
            {
                // The first check avoids taking the lock on every call; the second one, inside the
                // lock, stops two threads from both creating an instance.
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        if (instance == null)
                            instance = new GPSInterface();
                    }
                }

                return instance;
            }
        }

        private GPSInterface()
        {
            Interpreter = new NmeaInterpreter();
            Interpreter.IsFixRequired = false;
            Interpreter.MaximumReconnectionAttempts = -1; //infinite reconnection attempts

            //non gps hardware associated events
            Devices.DeviceDetectionStarted += Devices_DeviceDetectionStarted;
            Devices.DeviceDetected += Devices_DeviceDetected;
            Devices.DeviceDetectionAttempted += Devices_DeviceDetectionAttempted;
            Devices.DeviceDetectionCompleted += Devices_DeviceDetectionCompleted;
            Devices.DeviceDetectionExceptionOccurred += Devices_DeviceDetectionExceptionOccurred;
            Devices.DeviceFailure += Devices_DeviceFailure;

            //interpreter
            Interpreter.Disconnected += Interpreter_Disconnected;
            Interpreter.Disconnecting += Interpreter_Disconnecting;

            Interpreter.Connected += Interpreter_Connected;
            Interpreter.Connecting += Interpreter_Connecting;
            Interpreter.TimeoutOccurred += Interpreter_TimeoutOccurred;

            Interpreter.FixObtained += Interpreter_FixObtained;
            Interpreter.FixLost += Interpreter_FixLost;
            Interpreter.PositionChanged += Interpreter_PositionChanged;

        }

        /// <summary>
        /// Disposes the interpreter and cancels any device detection still running.
        /// </summary>
        public void Dispose()
        {
            if (Interpreter != null)
                Interpreter.Dispose();

            Devices.CancelDetection();
        }

        #endregion

        #region "Public Events"
        public event GPSEventHandler gpsEvent;
        #endregion

        #region "Public Properties"
        /// <summary>
        /// Before any interpreter event arrives this is Disconnected, the enum's default (zero)
        /// value.
        /// </summary>
        public ConnectionStatus ConnectedStatus
        {
            get
            {
                return interpreterConnectionStatus;
            }
        }

        public ExecutionState GpsState
        {
            get
            {
                return Interpreter.State;
            }
        }
        #endregion

        #region "Public Methods"

        /// <summary>
        /// Assign a stream before Start, because Start reads from Interpreter.BaseStream; each call
        /// replaces the previous stream.
        /// </summary>
        public void StartGPS(bool useEmulator)
        {
            Cursor.Current = Cursors.WaitCursor;
            b_GPSInitialised = false;
            bool deviceDetected = Devices.IsDeviceDetected;

            // False uses a GpsStream over real hardware; true feeds the interpreter from the
            // DeLorme Earthmate USB emulator.
            if (useEmulator == false)
                Interpreter.BaseStream = new GpsStream();

            else
                Interpreter.BaseStream = new DeLormeEarthmateUsbEmulator();

            try
            {

                //Startup the Gps interpreter.
                Interpreter.Start();
                // Reached only if Start did not throw, so both flags record a start that actually
                // happened.
                allowStopGPS = true;
                b_GPSInitialised = true;

            }
            catch (ArgumentException)
            {
                // In the resource text, '$' marks line breaks and becomes '\n' before display.
                string udMessage = CResourceHandler.Instance.NameText("GPS_COMPortUnspecified_Str").Replace('$', '\n');

                MessageBox.Show(udMessage, CResourceHandler.Instance.NameText("GPS_ArgumentException_Str"),
                      MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
            catch (IOException)
            {
                string udMessage = CResourceHandler.Instance.NameText("GPS_ExceptionIO_ChkGPSCapability_Str").Replace('$', '\n');

                MessageBox.Show(udMessage, CResourceHandler.Instance.NameText("GPS_IOEXCEPTION"),
                        MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);

            }
            catch (Exception ex)
            {

                // Any other failure shows the full exception text, with a localized caption.
                MessageBox.Show(ex.ToString(), CResourceHandler.Instance.NameText("GPS_UnabletoConnect_Str"),
                        MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);

            }
        }

        /// <summary>
        /// Calling this again after a stop, or before any successful start, does nothing.
        /// </summary>
        public void StopGPS()
        {
            if (allowStopGPS == true)
            {
                allowStopGPS = false;
                Interpreter.Stop();
            }
        }

        /// <summary>
        /// Results come back through the Devices_ handlers below; only detection and failure reach
        /// gpsEvent subscribers.
        /// </summary>
        public void SearchForGPSDevice()
        {

            Devices.Detect();

        }
        #endregion

        #region "Non Gps Delegate Events"
        private void Devices_DeviceDetectionStarted(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Reported to subscribers as DetectionInfo with the localized "no device found" text.
        /// </summary>
        private void Devices_DeviceFailure(object sender, DeviceEventArgs e)
        {
            InterpreterEventArgs devEvent = new InterpreterEventArgs();
            devEvent.eventType = EventType.DetectionInfo;
            devEvent.message = CResourceHandler.Instance.NameText("GPSInt_NoDeviceFound_Str");

            // A null gpsEvent means no subscribers, so nothing is raised.
            if (gpsEvent != null)
                gpsEvent(sender, devEvent);
        }

        /// <summary>
        /// Detection exceptions go straight to a message box and are not forwarded through
        /// gpsEvent.
        /// </summary>
        private void Devices_DeviceDetectionExceptionOccurred(object sender, ExceptionEventArgs e)
        {
            MessageBox.Show(e.Exception.ToString());
        }

        private void Devices_DeviceDetectionCompleted(object sender, EventArgs e)
        {

        }

        private void Devices_DeviceDetectionAttempted(object sender, DeviceEventArgs e)
        {

        }

        private void Devices_DeviceDetected(object sender, DeviceEventArgs e)
        {
            InterpreterEventArgs devEvent = new InterpreterEventArgs();
            devEvent.eventType = EventType.DetectionInfo;
            devEvent.message = CResourceHandler.Instance.NameText("GPSInt_DeviceFound_Str");

            if (gpsEvent != null)
                gpsEvent(sender, devEvent);
        }
        #endregion

        #region "Gps Interpreter Delegate Events"
        private ConnectionStatus interpreterConnectionStatus;

        /// <summary>
        /// Disconnected, Disconnecting, Connecting and Timeout only update
        /// interpreterConnectionStatus; Connected is the only connection change also raised to
        /// subscribers.
        /// </summary>
        private void Interpreter_Disconnected(object sender, EventArgs e)
        {
            interpreterConnectionStatus = ConnectionStatus.Disconnected;
        }

        private void Interpreter_Disconnecting(object sender, EventArgs e)
        {
            interpreterConnectionStatus = ConnectionStatus.Disconnecting;

        }

        private void Interpreter_Connected(object sender, EventArgs e)
        {
            interpreterConnectionStatus = ConnectionStatus.Connected;
            InterpreterEventArgs connectionEvent = new InterpreterEventArgs();
            connectionEvent.eventType = EventType.ConnectionInfo;
            connectionEvent.message = CResourceHandler.Instance.NameText("GPSInt_GPSConnected_Str");

            if (gpsEvent != null)
                gpsEvent(sender, connectionEvent);
        }



        /// <summary>
        /// The event is never cancelled here, so the connection attempt continues.
        /// </summary>
        private void Interpreter_Connecting(object sender, CancelableEventArgs e)
        {
            interpreterConnectionStatus = ConnectionStatus.Connecting;
        }

        private void Interpreter_TimeoutOccurred(object sender, ExceptionEventArgs e)
        {
            interpreterConnectionStatus = ConnectionStatus.Timeout;
        }

        private void Interpreter_FixLost(object sender, EventArgs e)
        {
            InterpreterEventArgs fixEvent = new InterpreterEventArgs();
            fixEvent.eventType = EventType.FixInfo;
            fixEvent.message = CResourceHandler.Instance.NameText("GPSInt_FixLost_Str");

            if (gpsEvent != null)
                gpsEvent(sender, fixEvent);
        }

        /// <summary>
        /// A fix with HDOP above 20 is reported with the fix-lost text. For example, HDOP 25.3
        /// gives the lost message, while exactly 20.0 gives the obtained message.
        /// </summary>
        private void Interpreter_FixObtained(object sender, EventArgs e)
        {
            InterpreterEventArgs fixEvent = new InterpreterEventArgs();
            fixEvent.eventType = EventType.FixInfo;

            if (Interpreter.HorizontalDilutionOfPrecision.Value > 20.0)
            {
                fixEvent.message = CResourceHandler.Instance.NameText("GPSInt_FixLost_Str"); ;
            }

            else
            {
                fixEvent.message = CResourceHandler.Instance.NameText("GPSInt_FixObtained_Str");
            }

            if (gpsEvent != null)
                gpsEvent(sender, fixEvent);
        }

        /// <summary>
        /// The message is "latitude/longitude" in decimal degrees with six places, for example
        /// "51.500000/-0.120000". ToString uses the current culture, so the decimal separator can
        /// differ.
        /// </summary>
        private void Interpreter_PositionChanged(object sender, PositionEventArgs e)
        {
            InterpreterEventArgs positionEvent = new InterpreterEventArgs();
            positionEvent.eventType = EventType.PositionInfo;
            positionEvent.message = e.Position.Latitude.DecimalDegrees.ToString("0.000000") + "/" +
                                    e.Position.Longitude.DecimalDegrees.ToString("0.000000");

            if (gpsEvent != null)
                gpsEvent(sender, positionEvent);
        }

        #endregion
    }
}
