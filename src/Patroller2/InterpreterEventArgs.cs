/*
 * Event data carrying a category and display text for gpsEvent subscribers.
 */
using System;

namespace Patroller2
{
    public class InterpreterEventArgs : EventArgs
    {
        public EventType eventType;
        public string message;
    }
}
