// Stand-in for GeoFramework (GPS library), namespace GeoFramework: the position types and the event
// argument classes that Patroller2's GPSInterface receives from NmeaInterpreter and Devices.
// Written from the callers: PositionEventArgs.Position.Latitude/.Longitude.DecimalDegrees (double),
// ExceptionEventArgs.Exception, CancelableEventArgs (Connecting may be cancelled).
using System;

namespace GeoFramework
{
    /// <summary>A latitude in decimal degrees, north positive, south negative.</summary>
    public struct Latitude
    {
        private readonly double _decimalDegrees;

        public Latitude(double decimalDegrees)
        {
            _decimalDegrees = decimalDegrees;
        }

        public double DecimalDegrees
        {
            get { return _decimalDegrees; }
        }
    }

    /// <summary>A longitude in decimal degrees, east positive, west negative.</summary>
    public struct Longitude
    {
        private readonly double _decimalDegrees;

        public Longitude(double decimalDegrees)
        {
            _decimalDegrees = decimalDegrees;
        }

        public double DecimalDegrees
        {
            get { return _decimalDegrees; }
        }
    }

    /// <summary>A point on the earth: latitude and longitude.</summary>
    public struct Position
    {
        private readonly Latitude _latitude;
        private readonly Longitude _longitude;

        public Position(Latitude latitude, Longitude longitude)
        {
            _latitude = latitude;
            _longitude = longitude;
        }

        public Latitude Latitude
        {
            get { return _latitude; }
        }

        public Longitude Longitude
        {
            get { return _longitude; }
        }
    }

    /// <summary>Carries the new position of a PositionChanged event.</summary>
    public class PositionEventArgs : EventArgs
    {
        private readonly Position _position;

        public PositionEventArgs(Position position)
        {
            _position = position;
        }

        public Position Position
        {
            get { return _position; }
        }
    }

    /// <summary>Carries the exception behind a timeout or a detection failure.</summary>
    public class ExceptionEventArgs : EventArgs
    {
        private readonly Exception _exception;

        public ExceptionEventArgs(Exception exception)
        {
            _exception = exception;
        }

        public Exception Exception
        {
            get { return _exception; }
        }
    }

    /// <summary>Event arguments that a handler may set Cancel on to stop the operation being announced.</summary>
    public class CancelableEventArgs : EventArgs
    {
        public CancelableEventArgs()
        {
        }

        public CancelableEventArgs(bool cancel)
        {
            Cancel = cancel;
        }

        public bool Cancel { get; set; }
    }
}
