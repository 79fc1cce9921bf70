// Stand-in for GeoFramework (GPS library): NmeaInterpreter (namespace GeoFramework.Gps.Nmea), and ExecutionState
// and DilutionOfPrecision (namespace GeoFramework.Gps). Written from the caller, Patroller2's GPSInterface.
//
// Start() returns at once (State = Starting) and runs a background reader thread; all events but Disconnecting
// and Disconnected (raised by Stop() on the caller's thread) are raised on that thread:
//   - Connecting (a handler may Cancel: the interpreter then stops), open the source, State = Executing, Connected.
//     A GpsStream base stream opens the receiver named by GPS_NMEA anew on each connection; any other Stream is
//     read as it is. If the source cannot be opened, or the connection is lost, the thread waits 1 s and
//     tries again (State back to Starting), up to MaximumReconnectionAttempts attempts in a row (-1: for
//     ever); when they are used up it stops (State = Stopped, Disconnected).
//   - Lines are read one by one and parsed (see NmeaParser below): only $--RMC, $--GGA and $--GSA with a correct
//     *hh checksum are used; a wrong or missing checksum refuses the sentence, anything else is ignored.
//   - From each sentence: HDOP first (GGA field 8, GSA field 16; an empty field keeps the last value), then the
//     fix (RMC status A/V, GGA quality >0/0, GSA mode 2-3/1): FixObtained when it goes from none to a fix,
//     FixLost when it goes from a fix to none; then the position (RMC/GGA latitude and longitude): PositionChanged
//     when it differs from the last one raised, with or without a fix when IsFixRequired is false, only with a
//     fix when it is true. HorizontalDilutionOfPrecision is NaN until a sentence gives one. The interpreter
//     makes no judgement of precision: GPSInterface treats a fix obtained with HDOP > 20 as lost.
//   - Silence on a TCP receiver (5 s) raises TimeoutOccurred and reconnects; a receiver that closes the
//     connection is reconnected (Connecting/Connected again). The end of a file, or of any other stream, is a
//     receiver that has gone quiet: the last state is kept, and reading is retried every 250 ms.
//   - An exception thrown by an event handler is written to standard error and reading goes on.
// Stop() (and Dispose()) raise Disconnecting, close the source (a GpsStream's connection, or the BaseStream
// itself when it is another stream), set State = Stopped and raise Disconnected; no
// event of that run is raised after Stop() returns except one already under way. Start() while running stops
// the current run first. Each Start() forgets the previous fix, HDOP and position.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using GeoFramework.IO.Ports;

namespace GeoFramework.Gps
{
    /// <summary>What the interpreter is doing.</summary>
    public enum ExecutionState
    {
        /// <summary>Not started, or stopped.</summary>
        Stopped,
        /// <summary>Started, connecting to the receiver.</summary>
        Starting,
        /// <summary>Connected and reading sentences.</summary>
        Executing
    }

    /// <summary>A dilution of precision (HDOP); NaN when not known.</summary>
    public class DilutionOfPrecision
    {
        private readonly double _value;

        public DilutionOfPrecision(double value)
        {
            _value = value;
        }

        public double Value
        {
            get { return _value; }
        }
    }
}

namespace GeoFramework.Gps.Nmea
{
    /// <summary>Reads NMEA sentences from BaseStream and raises fix and position events.</summary>
    public class NmeaInterpreter : IDisposable
    {
        private const int ReconnectDelayMs = 1000;
        private const int QuietPollMs = 250;
        private const int MaxLineLength = 512;

        private readonly object _sync = new object();
        private Run _run;                      // the current run; null when stopped
        private volatile ExecutionState _state = ExecutionState.Stopped;
        private volatile DilutionOfPrecision _hdop = new DilutionOfPrecision(double.NaN);
        private volatile bool _isFixRequired;
        private int _maximumReconnectionAttempts = -1;

        public event EventHandler Connected;
        public event EventHandler Disconnected;
        public event EventHandler Disconnecting;
        public event EventHandler FixObtained;
        public event EventHandler FixLost;
        public event EventHandler<CancelableEventArgs> Connecting;
        public event EventHandler<ExceptionEventArgs> TimeoutOccurred;
        public event EventHandler<PositionEventArgs> PositionChanged;

        public NmeaInterpreter()
        {
        }

        /// <summary>The stream of NMEA text read by Start(): a GpsStream, or any readable stream.</summary>
        public Stream BaseStream { get; set; }

        /// <summary>When true, PositionChanged is raised only while there is a fix.</summary>
        public bool IsFixRequired
        {
            get { return _isFixRequired; }
            set { _isFixRequired = value; }
        }

        /// <summary>Further connection attempts after a failure; -1 for no limit.</summary>
        public int MaximumReconnectionAttempts
        {
            get { return _maximumReconnectionAttempts; }
            set { _maximumReconnectionAttempts = value; }
        }

        public ExecutionState State
        {
            get { return _state; }
        }

        /// <summary>The last horizontal dilution of precision reported (Value NaN until one is).</summary>
        public DilutionOfPrecision HorizontalDilutionOfPrecision
        {
            get { return _hdop; }
        }

        /// <summary>Starts reading BaseStream on a background thread; returns at once.</summary>
        public void Start()
        {
            Stream baseStream = BaseStream;
            if (baseStream == null)
                throw new ArgumentNullException("BaseStream", "No GPS stream was given to the interpreter.");

            Stop();
            lock (_sync)
            {
                _hdop = new DilutionOfPrecision(double.NaN);
                _run = new Run(this, baseStream);
                _state = ExecutionState.Starting;
                _run.Thread.Start();
            }
        }

        /// <summary>Stops reading: raises Disconnecting, closes the source, raises Disconnected.</summary>
        public void Stop()
        {
            Run run;
            lock (_sync)
            {
                run = _run;
                if (run == null)
                    return;
            }
            SafeRaise(Disconnecting, EventArgs.Empty);
            lock (_sync)
            {
                if (_run != run)
                    return;      // stopped meanwhile (by a handler, or by the reader giving up)
                _run = null;
                _state = ExecutionState.Stopped;
            }
            run.Close();
            SafeRaise(Disconnected, EventArgs.Empty);
        }

        public void Dispose()
        {
            Stop();
        }

        private bool IsCurrent(Run run)
        {
            lock (_sync)
                return _run == run;
        }

        private void SetState(Run run, ExecutionState state)
        {
            lock (_sync)
            {
                if (_run == run)
                    _state = state;
            }
        }

        /// <summary>The reader gives up: stops as Stop() does, from the reader thread.</summary>
        private void GiveUp(Run run)
        {
            lock (_sync)
            {
                if (_run != run)
                    return;
                _run = null;
                _state = ExecutionState.Stopped;
            }
            run.Close();
            SafeRaise(Disconnected, EventArgs.Empty);
        }

        private void SafeRaise<T>(EventHandler<T> handler, T e)
        {
            if (handler == null)
                return;
            try
            {
                handler(this, e);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("GeoFramework: an NmeaInterpreter event handler failed: " + ex);
            }
        }

        private void SafeRaise(EventHandler handler, EventArgs e)
        {
            if (handler == null)
                return;
            try
            {
                handler(this, e);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("GeoFramework: an NmeaInterpreter event handler failed: " + ex);
            }
        }

        /// <summary>One Start()..Stop(): the reader thread, its source and what it has seen.</summary>
        private sealed class Run
        {
            private readonly NmeaInterpreter _owner;
            private readonly Stream _baseStream;
            private readonly ManualResetEvent _stopped = new ManualResetEvent(false);
            private readonly object _sourceSync = new object();
            private Stream _source;
            private bool _hasFix;
            private bool _hasPosition;
            private Position _lastPosition;
            internal readonly Thread Thread;

            internal Run(NmeaInterpreter owner, Stream baseStream)
            {
                _owner = owner;
                _baseStream = baseStream;
                Thread = new Thread(ThreadMain);
                Thread.IsBackground = true;
                Thread.Name = "GeoFramework NMEA interpreter";
            }

            private bool Live
            {
                get { return !_stopped.WaitOne(0) && _owner.IsCurrent(this); }
            }

            internal void Close()
            {
                _stopped.Set();
                Stream source;
                lock (_sourceSync)
                {
                    source = _source;
                    _source = null;
                }
                // A GpsStream hands out connections that belong to the run; other streams are closed as given.
                if (source != null)
                {
                    try { source.Dispose(); }
                    catch (Exception) { }
                }
            }

            private void ThreadMain()
            {
                int failures = 0;
                while (Live)
                {
                    CancelableEventArgs connecting = new CancelableEventArgs();
                    Raise(_owner.Connecting, connecting);
                    if (connecting.Cancel)
                    {
                        _owner.GiveUp(this);
                        return;
                    }

                    Stream source;
                    try
                    {
                        GpsStream gps = _baseStream as GpsStream;
                        source = gps != null ? gps.OpenSource() : _baseStream;
                    }
                    catch (Exception)
                    {
                        failures++;
                        int max = _owner.MaximumReconnectionAttempts;
                        if (max >= 0 && failures > max)
                        {
                            _owner.GiveUp(this);
                            return;
                        }
                        if (_stopped.WaitOne(ReconnectDelayMs))
                            return;
                        continue;
                    }

                    lock (_sourceSync)
                    {
                        if (_stopped.WaitOne(0))
                        {
                            if (source != _baseStream)
                                source.Dispose();
                            return;
                        }
                        _source = source;
                    }
                    failures = 0;
                    _owner.SetState(this, ExecutionState.Executing);
                    Raise(_owner.Connected, EventArgs.Empty);

                    Exception lost = ReadLines(source);
                    if (!Live)
                        return;

                    // The connection was lost: close it (a GpsStream connection) and connect again.
                    _owner.SetState(this, ExecutionState.Starting);
                    if (lost is TimeoutException)
                        Raise(_owner.TimeoutOccurred, new ExceptionEventArgs(lost));
                    lock (_sourceSync)
                        _source = null;
                    if (source != _baseStream)
                    {
                        try { source.Dispose(); }
                        catch (Exception) { }
                    }
                    failures++;
                    int maxAttempts = _owner.MaximumReconnectionAttempts;
                    if (maxAttempts >= 0 && failures > maxAttempts)
                    {
                        _owner.GiveUp(this);
                        return;
                    }
                    if (_stopped.WaitOne(ReconnectDelayMs))
                        return;
                }
            }

            /// <summary>Reads lines until the run stops (returns null) or the connection is lost.</summary>
            private Exception ReadLines(Stream source)
            {
                byte[] buffer = new byte[256];
                StringBuilder line = new StringBuilder();
                bool overlong = false;
                while (Live)
                {
                    int n;
                    try
                    {
                        n = source.Read(buffer, 0, buffer.Length);
                    }
                    catch (Exception ex)
                    {
                        return Live ? ex : null;
                    }
                    if (n <= 0)
                    {
                        // Nothing more for now: a quiet receiver. Keep the state, look again shortly.
                        if (_stopped.WaitOne(QuietPollMs))
                            return null;
                        continue;
                    }
                    for (int i = 0; i < n; i++)
                    {
                        char c = (char)buffer[i];
                        if (c == '\n' || c == '\r')
                        {
                            if (line.Length > 0 && !overlong)
                                Interpret(line.ToString());
                            line.Length = 0;
                            overlong = false;
                            if (!Live)
                                return null;
                        }
                        else if (line.Length < MaxLineLength)
                        {
                            line.Append(c);
                        }
                        else
                        {
                            overlong = true;
                        }
                    }
                }
                return null;
            }

            private void Interpret(string text)
            {
                NmeaSentence s = NmeaParser.Parse(text);
                if (s == null)
                    return;

                if (!double.IsNaN(s.Hdop))
                    _owner._hdop = new DilutionOfPrecision(s.Hdop);

                if (s.Fix.HasValue && s.Fix.Value != _hasFix)
                {
                    _hasFix = s.Fix.Value;
                    Raise(_hasFix ? _owner.FixObtained : _owner.FixLost, EventArgs.Empty);
                }

                if (s.Position.HasValue && (_hasFix || !_owner.IsFixRequired))
                {
                    Position p = s.Position.Value;
                    if (!_hasPosition
                        || p.Latitude.DecimalDegrees != _lastPosition.Latitude.DecimalDegrees
                        || p.Longitude.DecimalDegrees != _lastPosition.Longitude.DecimalDegrees)
                    {
                        _hasPosition = true;
                        _lastPosition = p;
                        Raise(_owner.PositionChanged, new PositionEventArgs(p));
                    }
                }
            }

            private void Raise(EventHandler handler, EventArgs e)
            {
                if (Live)
                    _owner.SafeRaise(handler, e);
            }

            private void Raise<T>(EventHandler<T> handler, T e)
            {
                if (Live)
                    _owner.SafeRaise(handler, e);
            }
        }
    }

    /// <summary>What one checked sentence says; null fields are not given by it.</summary>
    internal sealed class NmeaSentence
    {
        internal string Type;                  // RMC, GGA or GSA
        internal bool? Fix;
        internal double Hdop = double.NaN;
        internal Position? Position;
    }

    /// <summary>Parses $--RMC, $--GGA and $--GSA sentences (any two-letter talker, e.g. GP).</summary>
    internal static class NmeaParser
    {
        /// <summary>
        /// The sentence's content, or null when it is not one of the three, has no checksum or a wrong one,
        /// or is malformed. A malformed position or HDOP field is left out rather than refusing the sentence.
        /// </summary>
        internal static NmeaSentence Parse(string line)
        {
            if (line == null)
                return null;
            int dollar = line.IndexOf('$');
            if (dollar < 0)
                return null;
            int star = line.IndexOf('*', dollar);
            if (star < 0 || star + 3 > line.Length)
                return null;           // no checksum: refused
            string hex = line.Substring(star + 1, 2);
            int expected;
            if (!int.TryParse(hex, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out expected))
                return null;
            int sum = 0;
            for (int i = dollar + 1; i < star; i++)
                sum ^= line[i];
            if (sum != expected)
                return null;           // bad checksum: refused

            string[] f = line.Substring(dollar + 1, star - dollar - 1).Split(',');
            if (f[0].Length != 5)
                return null;
            string type = f[0].Substring(2);
            NmeaSentence s = new NmeaSentence();
            s.Type = type;
            switch (type)
            {
                case "RMC":
                    // RMC,time,status,lat,N/S,lon,E/W,speed,course,date,...
                    if (f.Length < 7)
                        return null;
                    if (f[2] == "A")
                        s.Fix = true;
                    else if (f[2] == "V")
                        s.Fix = false;
                    s.Position = ParsePosition(f[3], f[4], f[5], f[6]);
                    return s;
                case "GGA":
                    // GGA,time,lat,N/S,lon,E/W,quality,satellites,hdop,altitude,...
                    if (f.Length < 9)
                        return null;
                    int quality;
                    if (int.TryParse(f[6], NumberStyles.None, CultureInfo.InvariantCulture, out quality))
                        s.Fix = quality > 0;
                    s.Hdop = ParseDouble(f[8]);
                    s.Position = ParsePosition(f[2], f[3], f[4], f[5]);
                    return s;
                case "GSA":
                    // GSA,mode A/M,fix 1/2/3,12 satellite ids,pdop,hdop,vdop
                    if (f.Length < 17)
                        return null;
                    int mode;
                    if (int.TryParse(f[2], NumberStyles.None, CultureInfo.InvariantCulture, out mode) && mode >= 1 && mode <= 3)
                        s.Fix = mode >= 2;
                    s.Hdop = ParseDouble(f[16]);
                    return s;
                default:
                    return null;
            }
        }

        private static double ParseDouble(string text)
        {
            double value;
            if (double.TryParse(text, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out value))
                return value;
            return double.NaN;
        }

        /// <summary>ddmm.mmm,N/S and dddmm.mmm,E/W to decimal degrees (south and west negative).</summary>
        internal static Position? ParsePosition(string lat, string ns, string lon, string ew)
        {
            double latitude, longitude;
            if (!ParseAngle(lat, 90, out latitude) || !ParseAngle(lon, 180, out longitude))
                return null;
            if (ns == "S")
                latitude = -latitude;
            else if (ns != "N")
                return null;
            if (ew == "W")
                longitude = -longitude;
            else if (ew != "E")
                return null;
            return new Position(new Latitude(latitude), new Longitude(longitude));
        }

        private static bool ParseAngle(string text, double limit, out double degrees)
        {
            // (d)ddmm.mmm: the two digits before the decimal point and what follows are minutes.
            degrees = 0;
            if (string.IsNullOrEmpty(text))
                return false;
            int dot = text.IndexOf('.');
            if (dot < 0)
                dot = text.Length;
            if (dot < 3)
                return false;
            int whole;
            double minutes;
            if (!int.TryParse(text.Substring(0, dot - 2), NumberStyles.None, CultureInfo.InvariantCulture, out whole)
                || !double.TryParse(text.Substring(dot - 2), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out minutes)
                || minutes >= 60)
                return false;
            degrees = whole + minutes / 60;
            return degrees <= limit;
        }
    }
}
