// Stand-in for GeoFramework (GPS library), namespace GeoFramework.IO: Devices (GPS receiver detection) and
// DeviceEventArgs. Written from the callers (Program.Main and GPSInterface).
//
// Detect() returns at once and detects on a background thread; the events are raised on that thread:
//   DeviceDetectionStarted, then, when GPS_NMEA names a receiver (see GpsStream), DeviceDetectionAttempted and
//   either DeviceDetected (the file can be opened for reading / the TCP port accepts a connection within 3 s; the
//   probe connection is closed at once, so a TCP source sees one short connection) or DeviceFailure; then
//   DeviceDetectionCompleted. With GPS_NMEA unset there is nothing to attempt: only Started and Completed, and
//   IsDeviceDetected stays false. An unexpected error (including one thrown by a handler of the events above)
//   is raised as DeviceDetectionExceptionOccurred. A Detect() while a detection runs is ignored.
// CancelDetection() ends a running detection early (no DeviceDetected; DeviceDetectionCompleted is still raised).
// AllowBluetoothConnections is kept (default true) but changes nothing: the GPS_NMEA sources are not Bluetooth.
// Event senders are null (the class is static).
using System;
using System.Threading;

namespace GeoFramework.IO
{
    /// <summary>Arguments of the per-device detection events.</summary>
    public class DeviceEventArgs : EventArgs
    {
        public DeviceEventArgs()
        {
        }
    }

    /// <summary>Finds the GPS receiver.</summary>
    public static class Devices
    {
        private static readonly object Sync = new object();
        private static Thread _detectionThread;
        private static ManualResetEvent _cancel;
        private static volatile bool _isDeviceDetected;
        private static volatile bool _allowBluetoothConnections = true;

        public static event EventHandler DeviceDetectionStarted;
        public static event EventHandler DeviceDetectionCompleted;
        public static event EventHandler<DeviceEventArgs> DeviceDetected;
        public static event EventHandler<DeviceEventArgs> DeviceDetectionAttempted;
        public static event EventHandler<DeviceEventArgs> DeviceFailure;
        public static event EventHandler<ExceptionEventArgs> DeviceDetectionExceptionOccurred;

        /// <summary>Whether detection may use Bluetooth devices (kept; the GPS_NMEA sources are not Bluetooth).</summary>
        public static bool AllowBluetoothConnections
        {
            get { return _allowBluetoothConnections; }
            set { _allowBluetoothConnections = value; }
        }

        /// <summary>True when the last detection found the receiver.</summary>
        public static bool IsDeviceDetected
        {
            get { return _isDeviceDetected; }
        }

        /// <summary>Starts detecting the receiver in the background; returns at once.</summary>
        public static void Detect()
        {
            lock (Sync)
            {
                if (_detectionThread != null)
                    return;
                _cancel = new ManualResetEvent(false);
                _detectionThread = new Thread(DetectionThread);
                _detectionThread.IsBackground = true;
                _detectionThread.Name = "GeoFramework device detection";
                _detectionThread.Start(_cancel);
            }
        }

        /// <summary>Stops a running detection; does nothing when none runs.</summary>
        public static void CancelDetection()
        {
            lock (Sync)
            {
                if (_cancel != null)
                    _cancel.Set();
            }
        }

        private static void DetectionThread(object state)
        {
            ManualResetEvent cancel = (ManualResetEvent)state;
            try
            {
                _isDeviceDetected = false;
                Raise(DeviceDetectionStarted);

                GeoFramework.IO.Ports.NmeaSource source = GeoFramework.IO.Ports.NmeaSource.FromEnvironment();
                if (source != null && !cancel.WaitOne(0))
                {
                    Raise(DeviceDetectionAttempted, new DeviceEventArgs());
                    Exception failure = source.Probe(cancel);
                    if (!cancel.WaitOne(0))
                    {
                        if (failure == null)
                        {
                            _isDeviceDetected = true;
                            Raise(DeviceDetected, new DeviceEventArgs());
                        }
                        else
                        {
                            Raise(DeviceFailure, new DeviceEventArgs());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                RaiseException(ex);
            }
            finally
            {
                lock (Sync)
                {
                    _detectionThread = null;
                    _cancel = null;
                }
                try
                {
                    Raise(DeviceDetectionCompleted);
                }
                catch (Exception ex)
                {
                    RaiseException(ex);
                }
            }
        }

        private static void Raise(EventHandler handler)
        {
            if (handler != null)
                handler(null, EventArgs.Empty);
        }

        private static void Raise(EventHandler<DeviceEventArgs> handler, DeviceEventArgs e)
        {
            if (handler != null)
                handler(null, e);
        }

        private static void RaiseException(Exception ex)
        {
            EventHandler<ExceptionEventArgs> handler = DeviceDetectionExceptionOccurred;
            if (handler == null)
                return;
            try
            {
                handler(null, new ExceptionEventArgs(ex));
            }
            catch (Exception inner)
            {
                Console.Error.WriteLine("GeoFramework: a DeviceDetectionExceptionOccurred handler failed: " + inner);
            }
        }
    }
}
