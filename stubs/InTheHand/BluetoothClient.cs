// Stands in for 32feet.NET (InTheHand.Net.Personal.dll) namespace InTheHand.Net.Sockets: BluetoothClient and
// BluetoothDeviceInfo. This machine has no Bluetooth: Connect opens TCP to 127.0.0.1 on the port given by the low
// 16 bits of the device address (00000000C350 is port 50000), where a test or a person plays the P4 interface;
// DiscoverDevices lists the devices named in the environment variable BLUETOOTH_DEVICES
// ("Name=AABBCCDDEEFF;Other=..."), none when it is unset.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;

namespace InTheHand.Net.Sockets
{
    /// <summary>A device found by BluetoothClient.DiscoverDevices.</summary>
    public class BluetoothDeviceInfo
    {
        internal BluetoothDeviceInfo(BluetoothAddress address, string name)
        {
            DeviceAddress = address;
            DeviceName = name;
        }

        public string DeviceName { get; private set; }

        public BluetoothAddress DeviceAddress { get; private set; }
    }

    /// <summary>An RFCOMM (serial) client connection, here a TCP connection to 127.0.0.1.</summary>
    public class BluetoothClient : IDisposable
    {
        /// <summary>Name of the environment variable that lists the discoverable devices.</summary>
        internal const string DevicesVariable = "BLUETOOTH_DEVICES";

        private const int ConnectTimeoutMs = 5000;

        private TcpClient _tcp;
        private bool _disposed;

        public BluetoothClient()
        {
        }

        /// <summary>The devices in BLUETOOTH_DEVICES ("Name=AABBCCDDEEFF;..."); empty when unset.</summary>
        public BluetoothDeviceInfo[] DiscoverDevices()
        {
            List<BluetoothDeviceInfo> devices = new List<BluetoothDeviceInfo>();
            string list = Environment.GetEnvironmentVariable(DevicesVariable);
            if (string.IsNullOrEmpty(list)) return devices.ToArray();

            foreach (string entry in list.Split(';'))
            {
                if (entry.Trim().Length == 0) continue;
                int eq = entry.LastIndexOf('=');
                if (eq <= 0)
                    throw new FormatException(DevicesVariable + " entry \"" + entry + "\" is not Name=AABBCCDDEEFF.");
                string name = entry.Substring(0, eq).Trim();
                BluetoothAddress address = BluetoothAddress.Parse(entry.Substring(eq + 1));
                devices.Add(new BluetoothDeviceInfo(address, name));
            }
            return devices.ToArray();
        }

        /// <summary>Connects to 127.0.0.1:(low 16 bits of the address); throws SocketException when refused
        /// or when nothing answers within 5 seconds.</summary>
        public void Connect(BluetoothEndPoint remoteEP)
        {
            if (remoteEP == null) throw new ArgumentNullException("remoteEP");
            if (_disposed) throw new ObjectDisposedException(GetType().FullName);
            CloseTcp();

            TcpClient tcp = new TcpClient(AddressFamily.InterNetwork);
            try
            {
                IAsyncResult ar = tcp.BeginConnect(IPAddress.Loopback, remoteEP.Address.Port, null, null);
                if (!ar.AsyncWaitHandle.WaitOne(ConnectTimeoutMs))
                    throw new SocketException((int)SocketError.TimedOut);
                tcp.EndConnect(ar);
            }
            catch
            {
                tcp.Close();
                throw;
            }
            _tcp = tcp;
        }

        /// <summary>True while the link is up; a peer that has closed its end reads as not connected.</summary>
        public bool Connected
        {
            get
            {
                TcpClient tcp = _tcp;
                if (tcp == null) return false;
                try
                {
                    Socket s = tcp.Client;
                    if (s == null || !s.Connected) return false;
                    // Readable with nothing to read means the peer closed (or reset) the connection.
                    if (s.Poll(0, SelectMode.SelectRead) && s.Available == 0) return false;
                    return true;
                }
                catch (ObjectDisposedException)
                {
                    return false;
                }
                catch (SocketException)
                {
                    return false;
                }
            }
        }

        /// <summary>The connection's stream; throws InvalidOperationException when not connected.</summary>
        public NetworkStream GetStream()
        {
            if (_disposed) throw new ObjectDisposedException(GetType().FullName);
            if (_tcp == null) throw new InvalidOperationException("The BluetoothClient is not connected.");
            return _tcp.GetStream();
        }

        /// <summary>Closes the connection and releases the client, as 32feet's Close does.</summary>
        public void Close()
        {
            Dispose();
        }

        public void Dispose()
        {
            _disposed = true;
            CloseTcp();
        }

        private void CloseTcp()
        {
            TcpClient tcp = _tcp;
            _tcp = null;
            if (tcp != null) tcp.Close();
        }
    }
}
