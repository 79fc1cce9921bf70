/*
 * Declares the delegate signatures and enumerations shared by Patroller2, plus two delegates
 * placed in the CommunicationsLibrary namespace.
 */
using CommunicationsLibrary;
using Patroller2.Utilities;

namespace Patroller2
{
    public delegate void CompleteMessageEventHandler(object sender, ReadEventArgs re);
    /// <summary>
    /// Within Patroller2, this delegate takes precedence over the same-named CommunicationsLibrary
    /// one brought in by the using directive.
    /// </summary>
    public delegate void ConnectionEventHandler(object sender, ConnectionEventArgs ce);
    public delegate void GPSEventHandler(object sender, InterpreterEventArgs e);
    #region enumerations
    enum HistogramType { Aqualog = 0, Normal = 1 };
    public enum EventType { PositionInfo = 0, ConnectionInfo = 1, DetectionInfo = 2, FixInfo = 3 };
    /// <summary>
    /// Log and Permalog take the implicit values 1 and 2.
    /// </summary>
    public enum DataTables { Area = 0, Log, Permalog };
    #endregion
}
namespace CommunicationsLibrary
{
    #region Event Handler Delegation
    public delegate void ConnectionEventHandler(object sender, DiscoveryCompletedEventArgs me);
    public delegate void MessageEventHandler(object sender, ReadCompletedEventArgs me);
    #endregion
}
