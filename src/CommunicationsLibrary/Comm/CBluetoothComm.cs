/*
 * Wraps a Bluetooth serial-port link built on the InTheHand BluetoothClient and reports it through
 * two events: received bytes and connection changes. Construction starts a 200 ms Windows Forms
 * timer. Each tick polls the stream, drains every available byte into one queue and raises
 * newMessage, or raises connectionEvent once after a live link has dropped. Callers find devices
 * by scanning or from registry maps, connect by hex address with ConnectToBTDevice, then send with
 * WriteToBTDevice. The single _btClient field is shared by all of these and is replaced on scan
 * and connect, so the timer always reads whichever client was created last.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Globalization;
using System.Collections.Generic;
using System.Collections;
using Microsoft.Win32;

namespace CommunicationsLibrary
{
    #region Events
    public class ReadCompletedEventArgs : System.EventArgs
    {
        /// <summary>
        /// Each read tick creates a fresh queue. It holds every byte that was available at that
        /// tick, in arrival order, and may be empty.
        /// </summary>
        public Queue<byte> byteMessage = new Queue<byte>();
    }
    
    
    public class DiscoveryCompletedEventArgs : EventArgs
    {
        /// <summary>
        /// True when ConnectToBTDevice succeeded; the read timer sends false with "Not Connected"
        /// when a live link drops.
        /// </summary>
        public bool connectionStatus;
        public string message;
    }
    #endregion
    
    public class CBluetoothComm : IDisposable
    {
    
        #region Fields
        InTheHand.Net.Sockets.BluetoothClient _btClient;
        string _connectedDevice;
        /// <summary>
        /// Set on any tick that sees a live connection and cleared when the drop event is raised,
        /// so a lost link is reported once rather than on every tick.
        /// </summary>
        bool _wasConnected;
        private System.Windows.Forms.Timer _readTimer;
        /// <summary>
        /// Static, so draining the stream is serialised across all instances, not just this one.
        /// </summary>
        private static object _sync = new object();
        private static object _syncConnect = new object();
            
        #endregion

        #region Events
        public event MessageEventHandler newMessage;
        public event ConnectionEventHandler connectionEvent;
        #endregion

        #region Constructors

        /// <summary>
        /// The timer is created here, and a Windows Forms timer ticks on the creating thread's
        /// message loop, so construct this on a thread that pumps messages.
        /// </summary>
        public CBluetoothComm()
        {
            StartTimedReads();
        }
        
        #endregion
        
        #region IDisposable members
        
        public void Dispose()
        {
            // This object will be cleaned up by the Dispose method.
            // Therefore, you should call GC.SupressFinalize to
            // take this object off the finalization queue
            // and prevent finalization code for this object
            // from executing a second time.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        // Dispose(bool disposing) executes in two distinct scenarios.
        // If disposing equals true, the method has been called directly
        // or indirectly by a user's code. Managed and unmanaged resources
        // can be disposed.
        // If disposing equals false, the method has been called by the
        // runtime from inside the finalizer and you should not reference
        // other objects. Only unmanaged resources can be disposed.
        protected virtual void Dispose(bool disposing)
        {
            // The connection is closed first, then the timer, then the client is disposed; each
            // field is nulled so a repeated call skips it.
            CloseStream();
            if (_readTimer != null)
            {
                _readTimer.Dispose();
                _readTimer = null;
            }
            if (_btClient != null)
            {
                _btClient.Dispose();
                _btClient = null;
            }
        }

        //Destructor
        ~CBluetoothComm()
        {
            // Do not re-create Dispose clean-up code here.
            // Calling Dispose(false) is optimal in terms of
            // readability and maintainability.
            Dispose(false);
        }
        
        #endregion

        #region Properties
        
        public String StackType
        {
            get { return ""; }
        }
            
        /// <summary>
        /// Checks both the field and the client's own flag, so it is false before the first scan or
        /// connect and after Dispose clears the client.
        /// </summary>
        public bool Connected
        {
            get { return (_btClient != null && _btClient.Connected); }
        }

        #endregion

        #region Methods
                
        /// <summary>
        /// Raises newMessage only when a handler is attached; the read timer calls this on every
        /// tick while connected.
        /// </summary>
        public void OnNewMessage(Object sender, ReadCompletedEventArgs me)
        {
            if (newMessage != null)
            {
                newMessage(sender, me);
            }
        }

        public void OnConnectionEvent(Object sender, DiscoveryCompletedEventArgs me)
        {
            if (connectionEvent != null)
            {
                connectionEvent(sender, me);
            }
        }
        
        public void CloseStream()
        {
            if(Connected) _btClient.Close();
        }

        /// <summary>
        /// Returns a map from device name to address string. A connected client is closed and
        /// discarded first, so scanning drops the current link and the next timer tick reports the
        /// disconnect. Devices sharing a name collapse to the last one found.
        /// </summary>
        public Dictionary<string, string> ScanForDevices()
        {
            Dictionary<string, string> devices = new Dictionary<string, string>();

            if (Connected)
            {
                CloseStream();
                _btClient = null;
            }

            if (_btClient == null) {
			    _btClient = new InTheHand.Net.Sockets.BluetoothClient();
		    }
             
            try
            {
                InTheHand.Net.Sockets.BluetoothDeviceInfo[] btDevices = _btClient.DiscoverDevices();
                foreach (InTheHand.Net.Sockets.BluetoothDeviceInfo device in btDevices)
                {
                    devices[device.DeviceName] = device.DeviceAddress.ToString();
                }
            }
            catch(NotSupportedException ex)
            {
                // This exact message means another lookup is already running, and the scan then
                // returns the empty dictionary; any other NotSupportedException is rethrown.
                if (ex.Message != "Currently support only one concurrent Service Lookup operation.")
                {
                    throw;
                }
            }

            return devices;
        }

        /// <summary>
        /// Builds a name-to-address map from three registry sources read in order. Later sources
        /// overwrite earlier entries with the same friendly name, so the user map wins.
        /// CreateSubKey opens or creates each key, so an absent key gives no entries rather than a
        /// null.
        /// </summary>
        public Dictionary<string, string> GetRegisteredDevices()
        {
            Dictionary<string, string> devices = new Dictionary<string, string>();

            //Windows
            RegistryKey btKeyUnmanaged = Registry.LocalMachine.CreateSubKey(@"Software\Microsoft\Bluetooth\Device");
            
            foreach (string subKey in btKeyUnmanaged.GetSubKeyNames())
            {
                // The subkey name itself is used as the address.
                string macID = subKey;
                RegistryKey sub = btKeyUnmanaged.OpenSubKey(subKey);
                try
                {
                    string[] namesInSub = sub.GetValueNames();
                    foreach (string name in namesInSub)
                    {
                        // Only subkeys that have a "name" value contribute; the rest are skipped.
                        if (name == "name")
                        {
                            string friendlyName = sub.GetValue("name").ToString();
                            devices[friendlyName] = macID;
                        }
                    }
                }
                finally
                {
                    if (sub != null) sub.Dispose();
                }
            }
            btKeyUnmanaged.Close();

            //Widcomm devices are also possible
            btKeyUnmanaged = Registry.LocalMachine.CreateSubKey(@"Software\Widcomm\Connections");

            // Each subkey here must hold a BDName value and a BDAddress binary value of at least
            // six bytes; a missing value throws out of this method, with the subkey still disposed
            // in finally.
            foreach (string subKey in btKeyUnmanaged.GetSubKeyNames())
            {
                RegistryKey sub = btKeyUnmanaged.OpenSubKey(subKey);
                try
                {
                    string friendlyName = sub.GetValue("BDName").ToString();
                    byte[] byteMAC = (byte[])sub.GetValue("BDAddress");
                    StringBuilder macIDStr = new StringBuilder();

                    CultureInfo invCulture = new CultureInfo("en", true);
                    // Each byte becomes two lowercase hex digits in stored order with no
                    // separators, e.g. bytes 00 1A 7D DA 71 13 give "001a7dda7113".
                    macIDStr.AppendFormat(invCulture, "{0}{1}{2}{3}{4}{5}", 
                                            byteMAC[0].ToString("x").PadLeft(2, '0'),
                                            byteMAC[1].ToString("x").PadLeft(2, '0'),
                                            byteMAC[2].ToString("x").PadLeft(2, '0'),
                                            byteMAC[3].ToString("x").PadLeft(2, '0'),
                                            byteMAC[4].ToString("x").PadLeft(2, '0'),
                                            byteMAC[5].ToString("x").PadLeft(2, '0'));

                    string macID = macIDStr.ToString();
                    devices[friendlyName] = macID;
                }
                finally
                {
                    if (sub != null) sub.Dispose();
                }
            }
            btKeyUnmanaged.Close();

            //Finally, any user-specified registry bindings we want
            RegistryKey btUserMap = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\LANLAVIO\BluetoothMap");
            // Each value name in this key is a friendly name and its data is the address, as
            // written by RegisterDevice.
            if (btUserMap != null)
            {
                string[] allNames = btUserMap.GetValueNames();
                foreach (string friendlyName in allNames)
                {
                    string macID = btUserMap.GetValue(friendlyName).ToString();
                    devices[friendlyName] = macID;
                }
            }
            return devices;
        }

        /// <summary>
        /// Stores or overwrites one name-to-address pair, creating the key if it is absent.
        /// </summary>
        public void RegisterDevice(string name, string address)
        {
            RegistryKey btUserMap = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\LANLAVIO\BluetoothMap");
            btUserMap.SetValue(name, address);
            btUserMap.Close();
        }

        public string GetRegisteredDevice(string name)
        {
            RegistryKey btUserMap = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\LANLAVIO\BluetoothMap");
            // An unregistered name yields an empty string.
            string address = btUserMap.GetValue(name, "").ToString();
            btUserMap.Close();
            return address;
        }
                
        /// <summary>
        /// Accepts a 12-digit hex address, optionally wrapped in colons or parentheses:
        /// "(00:1A:7D:DA:71:13)" becomes "001A7DDA7113". The client is always replaced, which drops
        /// any existing link. The connection event is raised with the result except when the
        /// address is malformed, which returns false silently, or when an unexpected exception
        /// propagates.
        /// </summary>
        public bool ConnectToBTDevice(string deviceToConnectTo)
        {
            //remove ':' if deviec string has them
            deviceToConnectTo = deviceToConnectTo.Replace(":", "").Replace("(", "").Replace(")", "").ToUpper();
            //reinitialise the bt client on each connect
            if (_btClient != null)
            {
                _btClient.Dispose();
            }
            _btClient = new InTheHand.Net.Sockets.BluetoothClient();

            //parse MAC HEX string into byte array
            byte[] btmacaddress = new byte[6];
            try
            {
                // Hex pairs are read left to right and stored from the end, so "001A7DDA7113"
                // yields bytes 13 71 DA 7D 1A 00. Fewer than 12 characters make Substring throw,
                // which the catch turns into false; characters after the twelfth are ignored.
                for (int i = 0; i < 6; i++)
                {
                    btmacaddress[5 - i] = Convert.ToByte(deviceToConnectTo.Substring(i * 2, 2), 16);
                }
            }
            catch (Exception oEx)
            {
                if ((oEx is ArgumentOutOfRangeException) ||
                    (oEx is ArgumentException) ||
                    (oEx is FormatException) ||
                    (oEx is OverflowException))
                {
                    return false;
                }
                else
                {
                    throw;
                }
            }

            //connect with specified endpoint
            InTheHand.Net.BluetoothAddress addr = new InTheHand.Net.BluetoothAddress(btmacaddress);
            // Targets the device's Serial Port profile service.
            InTheHand.Net.BluetoothEndPoint remoteEP = 
                new InTheHand.Net.BluetoothEndPoint(addr, InTheHand.Net.Bluetooth.BluetoothService.SerialPort);
            bool connected = false;
            // The loop body runs once: success sets connected, and both handled exceptions break
            // out.
            while (!connected)
            {
                try
                {
                    _btClient.Connect(remoteEP);
                    connected = true;
                    _connectedDevice = deviceToConnectTo;
                }
                catch (System.Net.Sockets.SocketException)
                {
                    break;
                }
                catch (NotSupportedException ex)
                {
                    // A concurrent lookup ends the attempt as not connected; any other
                    // NotSupportedException propagates with no event raised.
                    if (ex.Message != "Currently support only one concurrent Service Lookup operation.")
                    {
                        throw;
                    }
                    else 
                    {
                        break;
                    }
                }
            }

            DiscoveryCompletedEventArgs e = new DiscoveryCompletedEventArgs();
            e.connectionStatus = connected;
            e.message = connected ? "Connected" : "Not Connected";
            OnConnectionEvent(this, e);
            return connected;
        }
      
        public bool IsBluetoothSwitchedOn()
        {
          return true;
        }       
        
        
        /// <summary>
        /// Returns true only when the whole buffer was passed to the stream. It returns false when
        /// not connected, when the stream cannot write, or when the write throws a disposed-object,
        /// I/O or invalid-operation error.
        /// </summary>
        public bool WriteToBTDevice(byte[] data)
        {
            bool bSent = false;
            
            ReadCompletedEventArgs e = new ReadCompletedEventArgs();
            if (!this.Connected)
            {
                return false;
            }
            try
            {
                if (_btClient.GetStream().CanWrite)
                {
                    _btClient.GetStream().Write(data, 0, data.Length);
		            bSent = true;
                }
            }
            catch (ObjectDisposedException)
            {
      			bSent = false;
	        }
            catch (System.IO.IOException)
            {
      			bSent = false;
            }
            catch (InvalidOperationException)
            {
            }
            return bSent;
        }
      
        public void WriteToBTDevice()
        {
        }        
            
        #endregion

        #region Private Methods
        private void StartTimedReads()
        {
              _readTimer = new System.Windows.Forms.Timer();
              // Poll period in milliseconds.
              _readTimer.Interval = 200;
              _readTimer.Tick += new EventHandler(ReadFromBTDevice);
              _readTimer.Enabled = true;
        }

        private void StopTimedReads()
        {
            if (_readTimer != null)
            {
                _readTimer.Enabled = false;
            }
        }

        private void ReadFromBTDevice(Object source, EventArgs e)
        {
            // Disabled for the whole tick and re-enabled at the end, so a slow read or handler
            // cannot overlap the next tick.
            this._readTimer.Enabled = false;
            try
            {
                if (Connected)
                {
                    _wasConnected = true;
                    if (_btClient.GetStream().CanRead)
                    {
                        lock (CBluetoothComm._sync)
                        {
                            ReadCompletedEventArgs e2 = new ReadCompletedEventArgs();
                            // Drains, one byte at a time, whatever is available right now;
                            // newMessage is raised even when nothing arrived, with an empty queue.
                            while (_btClient.GetStream().DataAvailable)
                            {
                                e2.byteMessage.Enqueue((byte)(_btClient.GetStream().ReadByte()));
                            }
                            OnNewMessage(this, e2);
                        }
                    }
                }
                else if (_wasConnected)
                {
                    // Reached on the first tick after a live link is gone, including after a scan
                    // or reconnect has replaced the client.
                    _wasConnected = false;
                    DiscoveryCompletedEventArgs e2 = new DiscoveryCompletedEventArgs();
                    e2.connectionStatus = false;
                    e2.message = "Not Connected";
                    OnConnectionEvent(this, e2);
                }
            }
            catch (ObjectDisposedException)
            {
            }
            catch (System.Net.Sockets.SocketException)
            {
            }
            catch (NullReferenceException)
            {
            }
            catch (System.IO.IOException)
            {
            }

            // The four exception types above are swallowed so polling continues; any other
            // exception escapes before this line and leaves the timer disabled.
            this._readTimer.Enabled = true;
        }

        #endregion
        
    }
}
