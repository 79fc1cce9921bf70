/*
 * Defines two event payloads made only of public fields with no behaviour: one carries a message
 * read from the device as split text and raw bytes, plus its type, serial number and timing
 * details; the other carries a connection status flag and message.
 */
using System;
using System.Data.SqlServerCe;
using InTheHand.Net.Bluetooth;
using InTheHand.Net.Sockets;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Patroller2
{
    /// <summary>
    /// Event data for a message read from the device.
    /// </summary>
    /// <remarks></remarks>
    public class ReadEventArgs : EventArgs
    {
        public string[] completeMessage;
        public byte[] completeBytes;
        public bool leak;
        public int messageType;
        public int chirpType;
        public ulong serialNumber;
        public DateTime timeLogged;
        public long messageTimeDiff;
        public string time;
        public string date;
    }

    public class ConnectionEventArgs : EventArgs
    {
        public bool status;
        public string message;
    }
}
