// Stands in for 32feet.NET (InTheHand.Net.Personal.dll) namespace InTheHand.Net.Bluetooth: the BluetoothService
// class of well-known service UUIDs, of which Patroller2 uses only SerialPort (SPP, the P4 interface's link).
using System;

namespace InTheHand.Net.Bluetooth
{
    public static class BluetoothService
    {
        /// <summary>Serial Port Profile, 00001101-0000-1000-8000-00805F9B34FB.</summary>
        public static readonly Guid SerialPort = new Guid("00001101-0000-1000-8000-00805F9B34FB");
    }
}
