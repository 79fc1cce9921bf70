// Stands in for 32feet.NET (InTheHand.Net.Personal.dll) namespace InTheHand.Net: BluetoothAddress and
// BluetoothEndPoint. Only the members Patroller2 calls (CBluetoothComm) plus Parse, which the stand-in's
// BLUETOOTH_DEVICES list uses. The address's low 16 bits pick the 127.0.0.1 port that BluetoothClient.Connect uses.
using System;
using System.Globalization;

namespace InTheHand.Net
{
    /// <summary>A 48-bit Bluetooth device address, printed as 12 upper-case hex digits ("00000000C350").</summary>
    public sealed class BluetoothAddress
    {
        private readonly long _value;

        /// <summary>From 6 bytes, little-endian as in 32feet: byte 0 is the last hex pair of the printed form.</summary>
        public BluetoothAddress(byte[] address)
        {
            if (address == null) throw new ArgumentNullException("address");
            if (address.Length != 6) throw new ArgumentException("A Bluetooth address is 6 bytes.", "address");
            long v = 0;
            for (int i = 5; i >= 0; i--) v = (v << 8) | address[i];
            _value = v;
        }

        private BluetoothAddress(long value)
        {
            _value = value;
        }

        /// <summary>Parses 12 hex digits, optionally separated by ':' or '-' ("00:00:00:00:C3:50").</summary>
        public static BluetoothAddress Parse(string bluetoothString)
        {
            if (bluetoothString == null) throw new ArgumentNullException("bluetoothString");
            string s = bluetoothString.Trim().Replace(":", "").Replace("-", "");
            long v;
            if (s.Length != 12 || !long.TryParse(s, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out v))
                throw new FormatException("Not a Bluetooth address (12 hex digits): \"" + bluetoothString + "\".");
            return new BluetoothAddress(v);
        }

        /// <summary>Port on 127.0.0.1 that plays this device: the low 16 bits of the address.</summary>
        internal int Port
        {
            get { return (int)(_value & 0xFFFF); }
        }

        /// <summary>12 upper-case hex digits, no separators, as 32feet prints it.</summary>
        public override string ToString()
        {
            return _value.ToString("X12", CultureInfo.InvariantCulture);
        }
    }

    /// <summary>A remote device address and the service (SDP UUID) to reach on it.</summary>
    public class BluetoothEndPoint
    {
        public BluetoothEndPoint(BluetoothAddress address, Guid service)
        {
            if (address == null) throw new ArgumentNullException("address");
            Address = address;
            Service = service;
        }

        /// <summary>
        /// Internal in this stub, so code outside the assembly cannot read Address or Service; in
        /// 32feet both are public properties.
        /// </summary>
        internal BluetoothAddress Address { get; private set; }

        internal Guid Service { get; private set; }
    }
}
