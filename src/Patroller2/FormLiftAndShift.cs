/*
 * Loads the loggers of a chosen area into _deployList and tracks them as they are lifted or
 * re-placed. In lift mode, logger messages from the comms singleton are marshalled to the UI
 * thread, matched by serial and marked lifted in the list and the LiftAndShift table, and may
 * trigger clearing, setup frames and a one-time export; in fast patrol mode only flags and
 * counters change. The shift tab steps through unplaced loggers and stores a new Address2. Patrol
 * hours and logging days persist to LiftAndShift.bin. The constructor subscribes and starts the
 * state machine thread, Load fills and trims the tabs, and Closing unsubscribes and saves.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using System.Text;

using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Xml.Serialization;
using System.Reflection;

using InTheHand.Net.Sockets;
using InTheHand.Net.Bluetooth;

using GeoFramework.Gps;

using static Patroller2.GPSInterface;
using Patroller2;
using Patroller2.Utilities;

#endregion

namespace Patroller2
{
    /// <summary>
    /// Windows Forms form used in two modes chosen by the constructor flag: lift and shift, or fast
    /// patrol. Handlers from the comms, state machine and GPS singletons fire on their own threads,
    /// so each one hands its work to the UI thread through Invoke or BeginInvoke before touching
    /// controls or _deployList.
    /// </summary>
    public class FormLiftAndShift : System.Windows.Forms.Form
    {
        #region  Private Member Declarations

        #region Named Controls

        /// <summary>
        /// Owns the binding sources created in InitializeComponent, so Dispose releases them
        /// through this container.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private MainMenu mainMenu1;
        /// <summary>
        /// Serves as the data source of the two binding sources; the table adapters below return
        /// fresh tables of their own rather than filling this set.
        /// </summary>
        private Patroller2DataSet patroller2DataSet;
        private BindingSource patroller2DataSetBindingSource;
        /// <summary>
        /// Bound in Load to the area table returned by CDatabase.GetDmas, and itself the data
        /// source of cbShiftDMA, so the shift combo lists one row per area with its DMA column
        /// shown.
        /// </summary>
        private BindingSource areaBindingSource;
        private Patroller2DataSetTableAdapters.AreaTableAdapter areaTableAdapter;
        private MenuItem menuItem1;
        private StatusBar stbStatusBar;
        private TabControl tbcLiftAndShift;
        private TabPage tabMain;
        private Label lblStatus;
        private Label lblLoggersRemaining;
        private Label lblLoggersInDMA;
        private Label lblRemaining;
        private Label lblInDMA;
        /// <summary>
        /// Filled by hand in Load with a prompt at index 0 followed by one area name per row, so
        /// index 0 always means no area chosen and the handlers test SelectedIndex against 0.
        /// </summary>
        private ComboBox cbDMA;
        /// <summary>
        /// Shows the visible part of _deployList; UpdateListView clears and refills it, and its
        /// four columns are serial, Address1, Address2 and location in that order.
        /// </summary>
        private ListView lstDMAData;
        private ColumnHeader clmSerial;
        private ColumnHeader clmAddr1;
        private ColumnHeader clmAddr2;
        private ColumnHeader clmLocNum;
        private TabPage tabOptions;
        private Panel panel1;
        private RadioButton rdoLocation;
        private RadioButton rdoSerial;
        private Label lblDisplayOptions;
        private TabPage tabPatrolWindow;
        private TabPage tabLoggingDays;
        private Label label15;
        private CheckBox cb11PM;
        private Label label16;
        private CheckBox cb10PM;
        private Label label17;
        private CheckBox cb9PM;
        private Label label18;
        private CheckBox cb8PM;
        private Label label19;
        private Label label20;
        private CheckBox cb7PM;
        private Label label21;
        private CheckBox cb6PM;
        private Label label22;
        private CheckBox cb5PM;
        private Label label23;
        private CheckBox cb4PM;
        private Label label24;
        private CheckBox cb3PM;
        private Label label25;
        private CheckBox cb2PM;
        private Label label26;
        private CheckBox cb1PM;
        private Label label27;
        private CheckBox cb12PM;
        private Label label10;
        private CheckBox cb11AM;
        private Label label11;
        private CheckBox cb10AM;
        private Label label12;
        private CheckBox cb9AM;
        private Label label13;
        private CheckBox cb8AM;
        private Label lblAM;
        private Label label8;
        private CheckBox cb7AM;
        private Label label5;
        private CheckBox cb6AM;
        private Label label6;
        private CheckBox cb5AM;
        private Label label7;
        private CheckBox cb4AM;
        private Label label9;
        private CheckBox cb3AM;
        private Label label14;
        private CheckBox cb2AM;
        private Label label28;
        private CheckBox cb1AM;
        private Label label29;
        private CheckBox cb12AM;
        private Label lblSerialNumber;
        private Panel panel3;
        private RadioButton rbAll;
        private RadioButton rbMonToFri;
        private RadioButton rbSat;
        private RadioButton rbFri;
        private RadioButton rbThu;
        private RadioButton rbWed;
        private RadioButton rbTue;
        private RadioButton rbMon;
        private RadioButton rbSunday;
        private Label lblLogDaysMessage;
        private ComboBox cbLeakConfTime;
        private Label lblLeakConfHours;
        private Label lblLeakConfDelay;
        private ComboBox cbLogStartTime;
        private Label lblLogStTime;
        private Label lblSat;
        private CheckBox chkSat;
        private Label lblFri;
        private CheckBox chkFri;
        private Label lblThu;
        private CheckBox chkThu;
        private Label lblWed;
        private CheckBox chkWed;
        private Label lblTue;
        private CheckBox chkTue;
        private Label lblMon;
        private CheckBox chkMon;
        private Label lblSun;
        private CheckBox chkSun;
        private Label lblLoggingDays;
        private Button btnReloadDMA;
        private TabPage tbpShift;
        private Label lblCurrentDMA;
        /// <summary>
        /// Holds the zero-padded serial used on the shift tab; CheckSerialNumber and
        /// btnAddr2Update_Click act only when the text is exactly 8 characters long.
        /// </summary>
        private TextBox tbSerial;
        private Button btnAddr2Update;
        private TextBox tbNewAddr2;
        private Label lblGPSCoords;
        private Label lblSerial;
        /// <summary>
        /// Reads and updates Permalog rows: loggers by area, Address2 and additional-info updates.
        /// </summary>
        private Patroller2DataSetTableAdapters.PermalogTableAdapter permalogTableAdapter;
        private Label lblGpsStatus;
        private Label lblLocation;
        private TextBox tbLocation;
        private Button btnShiftReload;
        private Button btSerialSkip;
        private Button btnSerialBack;
        /// <summary>
        /// Data-bound to areaBindingSource, so its Items are DataRowView objects rather than
        /// strings, which is why GetAndSetCurrentDma reads row.Row["DMA"].
        /// </summary>
        private ComboBox cbShiftDMA;
        private BindingSource liftAndShiftBindingSource;
        /// <summary>
        /// Reads and writes the LiftAndShift table that holds each logger's lifted and deployed
        /// letters for an area.
        /// </summary>
        private Patroller2DataSetTableAdapters.LiftAndShiftTableAdapter liftAndShiftTableAdapter;
        private Button btnClear;
        private Panel panel2;
        /// <summary>
        /// Export submenu items; FormLiftAndShift_Activated clears mitemExport and re-adds
        /// whichever of these the current configuration allows, every time the form is activated.
        /// </summary>
        private MenuItem mitemFastPatrolAll;
        private MenuItem mitemFastPatrolLatest;
        private MenuItem mitemExport;

        #endregion

        #region StaticStuff
        /// <summary>
        /// Static counter driving the star animation in UpdateGpsInfo; being static it is shared by
        /// every instance of this form, and it cycles from 0 to 5.
        /// </summary>
        private static int gpsDataCount = 0;
        /// <summary>
        /// BitVector32.CreateMask() returns 1 and each CreateMask(previous) doubles it, so these 24
        /// masks are bits 0 to 23 in declaration order: 4PM is 0x1, 8AM is 1&lt;&lt;8 = 0x100, 12AM
        /// is 1&lt;&lt;16 = 0x10000, 7AM is 1&lt;&lt;23 = 0x800000. Static initializers run in text
        /// order, so moving a line renumbers every later hour and changes what stored files and
        /// sent frames mean.
        /// </summary>
        private static int bit4PM = BitVector32.CreateMask();
        private static int bit5PM = BitVector32.CreateMask(bit4PM);
        private static int bit6PM = BitVector32.CreateMask(bit5PM);
        private static int bit7PM = BitVector32.CreateMask(bit6PM);
        private static int bit8PM = BitVector32.CreateMask(bit7PM);
        private static int bit9PM = BitVector32.CreateMask(bit8PM);
        private static int bit10PM = BitVector32.CreateMask(bit9PM);
        private static int bit11PM = BitVector32.CreateMask(bit10PM);
        private static int bit8AM = BitVector32.CreateMask(bit11PM);
        private static int bit9AM = BitVector32.CreateMask(bit8AM);
        private static int bit10AM = BitVector32.CreateMask(bit9AM);
        private static int bit11AM = BitVector32.CreateMask(bit10AM);
        private static int bit12PM = BitVector32.CreateMask(bit11AM);
        private static int bit1PM = BitVector32.CreateMask(bit12PM);
        private static int bit2PM = BitVector32.CreateMask(bit1PM);
        private static int bit3PM = BitVector32.CreateMask(bit2PM);
        /// <summary>
        /// 12AM sits at bit 16, the lowest bit of the top byte (Data &gt;&gt; 16); Multisetup
        /// clears the low bit of the first window byte, which is Sunday's 12AM bit.
        /// </summary>
        private static int bit12AM = BitVector32.CreateMask(bit3PM);
        private static int bit1AM = BitVector32.CreateMask(bit12AM);
        private static int bit2AM = BitVector32.CreateMask(bit1AM);
        private static int bit3AM = BitVector32.CreateMask(bit2AM);
        private static int bit4AM = BitVector32.CreateMask(bit3AM);
        private static int bit5AM = BitVector32.CreateMask(bit4AM);
        private static int bit6AM = BitVector32.CreateMask(bit5AM);
        /// <summary>
        /// Bit 23 is the highest one used, so every day's window fits in 24 bits and is stored and
        /// sent as three bytes, high byte first.
        /// </summary>
        private static int bit7AM = BitVector32.CreateMask(bit6AM);
        /// <summary>
        /// Backs cbLeakConfTime; each entry pairs a display text "1" to "5" with a value 4 to 20,
        /// and cbLogStartTime_SelectedIndexChanged shortens the list for late start times. Being a
        /// plain List, changes reach the combo only when DataSource is reset.
        /// </summary>
        private List<ComboValueData> _comboConfDelayValues = new List<ComboValueData>();
        private static object _syncRoot = new object();

        #endregion
        #region MembersPrivate
        /// <summary>
        /// Set when the shift tab stops the state machine thread in lift mode; the main tab reads
        /// it to restart the thread once and then clears it.
        /// </summary>
        private bool patrolStopped = false;
        //bit vector class
        private BitVector32 _bvSun;
        /// <summary>
        /// Per-day patrol windows, one bit per hour as laid out by the masks above. As structs they
        /// start at 0 (no hours) until ParsePatrolWindow reads the settings file, and they are
        /// updated in place through SetPWData's ref parameter.
        /// </summary>
        private BitVector32 _bvMon;
        private BitVector32 _bvTue;
        private BitVector32 _bvWed;
        private BitVector32 _bvThu;
        private BitVector32 _bvFri;
        private BitVector32 _bvSat;
        /// <summary>
        /// Group windows: _bvMonToFri is used while the M-F radio is selected, _bvAll while All is
        /// selected. ParsePatrolWindow fills them only when the stored days match; otherwise they
        /// keep their previous value, 0 on a fresh form.
        /// </summary>
        private BitVector32 _bvMonToFri;
        private BitVector32 _bvAll;
        //patrol window data
        private List<string[]> _permalogList = new List<string[]>();
        //define data holders
        private List<string> _availableDMAs = new List<string>();

        /// <summary>
        /// One LED status entry per logger serial seen in Chirp, found by linear search; only a
        /// change of status updates an entry and the label text. SerializeLEDStatusData and
        /// DeSerializeLEDStatusData store it as PPlusLEDStatus.xml.
        /// </summary>
        private List<frmPatrol.PermalogLEDStatus> _stackLEDStatusLogs = new List<frmPatrol.PermalogLEDStatus>();
        /// <summary>
        /// Loggers still deployed in the lift list, recomputed by SetLiftScreen in lift mode; Chirp
        /// runs the automatic export when it reaches 0.
        /// </summary>
        private int _numberOfLoggersLeft = 0;

        /// <summary>
        /// In-memory record of one logger in the loaded area: serial, addresses, location and the
        /// flags that drive lifting, shifting and the list view. Instances live in _deployList and
        /// are rebuilt from the database on each load.
        /// </summary>
        public class PPlus : IComparable
        {
            #region MembersPublic
            /// <summary>
            /// Stored as long but filled from an int by the constructor; ToString pads it to eight
            /// digits.
            /// </summary>
            private long serialNumber;
            private int level;
            private int spread;
            private bool leak;
            private bool deployed;
            /// <summary>
            /// Letter code copied from or written to the LiftAndShift table: this file writes "N"
            /// on load and lift, "T" after an address update and "S" on skip, and LoadLiftDMA
            /// treats "T" as planned for lifting.
            /// </summary>
            private string deployedStatus;
            private bool lifted;
            /// <summary>
            /// Marks the logger currently shown on the shift tab; set by SkipSerial and
            /// btnShiftReload_Click, cleared when SkipSerial moves away from it.
            /// </summary>
            private bool current;
            private string area;
            private string address1;
            private string address2;
            private string location;

            #endregion

            #region Constructor
            /// <summary>
            /// Leaves every field at its default: strings null, numbers 0, flags false.
            /// </summary>
            public PPlus()
            {
            }
            /// <summary>
            /// Starts a logger as deployed, not lifted, with empty status and area; address and
            /// location fields stay null until the caller sets them, and every caller in this file
            /// overrides Deployed.
            /// </summary>
            public PPlus(int serial)
            {
                serialNumber = serial;
                level = 0;
                spread = 0;
                leak = false;
                deployed = true;
                deployedStatus = String.Empty;
                lifted = false;
                current = false;
                area = string.Empty;
            }
            #endregion

            #region PublicPlusProperties

            public string DeployedStatus
            {
                get
                {
                    return deployedStatus;
                }
                set
                {
                    deployedStatus = value;
                }
            }
            public string Address1
            {
                get
                {
                    return address1;
                }
                set
                {
                    address1 = value;
                }
            }
            public string Address2
            {
                get
                {
                    return address2;
                }
                set
                {
                    address2 = value;
                }
            }
            public string Location
            {
                get
                {
                    return location;
                }
                set
                {
                    location = value;
                }
            }
            public string Area
            {
                get
                {
                    return area;
                }
                set
                {
                    area = value;
                }
            }
            public long SerialNumber
            {
                get
                {
                    return serialNumber;
                }
                set
                {
                    serialNumber = value;
                }
            }
            public int Level
            {
                get
                {
                    return level;
                }
                set
                {
                    level = value;
                }
            }
            public int Spread
            {
                get
                {
                    return spread;
                }
                set
                {
                    spread = value;
                }
            }
            public bool Leak
            {
                get
                {
                    return leak;
                }
                set
                {
                    leak = value;
                }
            }
            /// <summary>
            /// True while the logger counts as in the ground: SetLiftScreen counts these as
            /// remaining in lift mode, UpdateListView shows them in lift mode, and SkipSerial stops
            /// only at entries where it is false.
            /// </summary>
            public bool Deployed
            {
                get
                {
                    return deployed;
                }
                set
                {
                    deployed = value;
                }
            }
            /// <summary>
            /// Set by SetLiftedStatus when a message from the logger arrives; the list view hides
            /// lifted loggers in both modes.
            /// </summary>
            public bool Lifted
            {
                get
                {
                    return lifted;
                }
                set
                {
                    lifted = value;
                }
            }
            public bool Current
            {
                get
                {
                    return current;
                }
                set
                {
                    current = value;
                }
            }

            #endregion

            #region PublicPlusMethodOverrides

            /// <summary>
            /// Zero-padded eight-digit form, for example 1234 becomes "00001234". SerialInDMA,
            /// SetLiftedStatus and SkipSerial compare this text with serial strings from the logger
            /// or tbSerial, so both sides must use the same padding.
            /// </summary>
            public override string ToString()
            {
                return serialNumber.ToString("00000000");
            }

            int IComparable.CompareTo(object obj)
            {
                PPlus that = (PPlus)obj;

                if (this.serialNumber > that.serialNumber)
                {
                    return 1;
                }
                if (that.serialNumber < this.serialNumber)
                {
                    return -1;
                }
                return 0;
            }
            #endregion

            #region PublicPlusMethodsSorting
            /// <summary>
            /// Each factory returns a fresh comparer for Array.Sort over PPlus arrays; the cast to
            /// IComparer only widens the helper type.
            /// </summary>
            public static IComparer sortSerialAscending()
            {
                return (IComparer)new sortBySerialAscendingHelper();
            }

            /// <summary>
            /// Despite the method name, the helper orders by string CompareTo from low to high,
            /// with null or empty locations first.
            /// </summary>
            public static IComparer sortLocationDescending()
            {
                return (IComparer)new sortByLocationHelper();
            }
            public static IComparer sortAddress1Descending()
            {
                return (IComparer)new sortByAddress1Helper();
            }
            public static IComparer sortAddress2Descending()
            {
                return (IComparer)new sortByAddress2Helper();
            }
            #endregion

            #region PublicPlusMethodsComparers
            /// <summary>
            /// Orders by the numeric serial, low to high, so the text padding plays no part.
            /// </summary>
            private class sortBySerialAscendingHelper : IComparer
            {
                int IComparer.Compare(object a, object b)
                {
                    PPlus p1 = (PPlus)a;
                    PPlus p2 = (PPlus)b;
                    if (p1.serialNumber > p2.serialNumber)
                    {
                        return 1;
                    }
                    if (p1.serialNumber < p2.serialNumber)
                    {
                        return -1;
                    }
                    return 0;
                }
            }
            /// <summary>
            /// Null and empty locations count as equal and sort before any non-empty one; non-empty
            /// values use culture-sensitive string.CompareTo.
            /// </summary>
            private class sortByLocationHelper : IComparer
            {
                int IComparer.Compare(object a, object b)
                {
                    PPlus p1 = (PPlus)a;
                    PPlus p2 = (PPlus)b;

                    if (string.IsNullOrEmpty(p1.location))
                    {
                        if (string.IsNullOrEmpty(p2.location))
                            return 0;

                        return -1;
                    }

                    if (string.IsNullOrEmpty(p2.location))
                        return 1;

                    return p1.location.CompareTo(p2.location);
                }
            }
            /// <summary>
            /// Same rule as the location comparer applied to Address1: blanks first, then
            /// string.CompareTo order.
            /// </summary>
            private class sortByAddress1Helper : IComparer
            {
                int IComparer.Compare(object a, object b)
                {
                    PPlus p1 = (PPlus)a;
                    PPlus p2 = (PPlus)b;

                    if (string.IsNullOrEmpty(p1.address1))
                    {
                        if (string.IsNullOrEmpty(p2.address1))
                            return 0;

                        return -1;
                    }

                    if (string.IsNullOrEmpty(p2.address1))
                        return 1;

                    return p1.address1.CompareTo(p2.address1);
                }
            }
            /// <summary>
            /// Same rule applied to Address2, which can hold GPS text after a shift, so loggers
            /// with no Address2 gather at the top.
            /// </summary>
            private class sortByAddress2Helper : IComparer
            {
                int IComparer.Compare(object a, object b)
                {
                    PPlus p1 = (PPlus)a;
                    PPlus p2 = (PPlus)b;

                    if (string.IsNullOrEmpty(p1.address2))
                    {
                        if (string.IsNullOrEmpty(p2.address2))
                            return 0;

                        return -1;
                    }

                    if (string.IsNullOrEmpty(p2.address2))
                        return 1;

                    return p1.address2.CompareTo(p2.address2);
                }
            }
            #endregion
        }
        /// <summary>
        /// Working list of loggers for the loaded area. Load methods clear and refill it, sorts
        /// replace its contents in a new order, and the list view, counters, serial checks,
        /// skipping and export all read it; every method touching it runs on the UI thread.
        /// </summary>
        private List<FormLiftAndShift.PPlus> _deployList = new List<FormLiftAndShift.PPlus>();

        /// <summary>
        /// True until the end of FormLiftAndShift_Load; LoadLiftDMA and
        /// cbShiftDMA_SelectedIndexChanged ignore events raised while the form is being set up and
        /// bound.
        /// </summary>
        private bool _firstRun = true;
        /// <summary>
        /// Last serial handled in Chirp's lift branch; a repeat message from the same logger skips
        /// the timestamp, clear and setup steps. The tab handler resets it to empty.
        /// </summary>
        private string _currentSerial = String.Empty;

        private struct ExportStatus
        {
            private string dmaName;
            private bool exported;
            private DateTime timeExported;

            public string DmaName
            {
                get
                {
                    return dmaName;
                }

                set
                {
                    dmaName = value;
                }
            }

            public bool Exported
            {
                get
                {
                    return exported;
                }

                set
                {
                    exported = value;
                }
            }

            public DateTime TimeExported
            {
                get
                {
                    return timeExported;
                }

                set
                {
                    timeExported = value;
                }
            }
        }

        #endregion

        #region MemberOthers
        //display options
        private enum displayBy
        {
            serial,
            location
        }

        private enum LSMode
        {
            /// <summary>
            /// Selects which saved setting and which combo GetAndSetCurrentDma uses.
            /// </summary>
            Lift,
            Shift
        }

        private enum ControlState
        {
            /// <summary>
            /// Shift tab button layouts applied by SetControls.
            /// </summary>
            AutoIncrementOn,
            AutoIncrementOff,
            LastLogger
        }

        /// <summary>
        /// Sort order for newly loaded lists; set from config in LoadSettings and from the radios
        /// in rdoSerial_CheckedChanged, and read by LoadNewDma and LoadShiftDma.
        /// </summary>
        private displayBy _sortOption;
        //convert dma to string for searches.
        private string _currentDMA = "";
        //Lift and shift flag, default to lift.
        private bool _modeLS = false;
        //Allow the lifting of loggers.
        private bool _allowLift = false;
        //export flag
        private bool _exportedFlag;
        #endregion

        #region Delegates (Events)
        private delegate void AddTimestampDelegate(string serialNum);
        /// <summary>
        /// Delegate types for Invoke and BeginInvoke, so event payloads from worker threads reach
        /// UI-thread methods with matching signatures.
        /// </summary>
        private delegate void ConnectionHandler(ConnectionEventArgs args);
        private delegate void MHandler(ReadEventArgs args);
        private delegate void SMMessageHandler(SMEventArgs smeArgs);
        private delegate void gpsMessageHandler(InterpreterEventArgs Args);

        #endregion

        #endregion

        #region Constructor, Dispose

        /// <summary>
        /// Order matters: InitializeComponent must run before any control is touched, the three
        /// singleton subscriptions are undone in FormLiftAndShift_Closing, and the handle is
        /// created before the state machine thread starts so its first events can be invoked onto
        /// this form.
        /// </summary>
        public FormLiftAndShift(bool modeLS)
        {
            InitializeComponent();
            // True selects lift and shift, false fast patrol; it stays fixed for the life of the
            // form.
            _modeLS = modeLS;

            //State machine event handler
            CStateMachine.Instance.OnSMMessage += new CStateMachine.SMMessageEventHandler(NewMessage);
            //Message interface event handler
            CMessageInterface.Instance.completeMessage += new CompleteMessageEventHandler(NewMessage);
            //Connection event handler
            CMessageInterface.Instance.connectionEvent += new ConnectionEventHandler(ConnectionEvent);
            #region CheckBoxEvents
            //Patrol Window
            cb12AM.Click += new EventHandler(cbGeneral_Click);
            // Every hour box shares cbGeneral_Click, which copies all 24 boxes into the vector of
            // the selected day, so one handler serves any box.
            cb1AM.Click += new EventHandler(cbGeneral_Click);
            cb2AM.Click += new EventHandler(cbGeneral_Click);
            cb3AM.Click += new EventHandler(cbGeneral_Click);
            cb4AM.Click += new EventHandler(cbGeneral_Click);
            cb5AM.Click += new EventHandler(cbGeneral_Click);
            cb6AM.Click += new EventHandler(cbGeneral_Click);
            cb7AM.Click += new EventHandler(cbGeneral_Click);
            cb8AM.Click += new EventHandler(cbGeneral_Click);
            cb9AM.Click += new EventHandler(cbGeneral_Click);
            cb10AM.Click += new EventHandler(cbGeneral_Click);
            cb12AM.Click += new EventHandler(cbGeneral_Click);
            cb12PM.Click += new EventHandler(cbGeneral_Click);
            cb1PM.Click += new EventHandler(cbGeneral_Click);
            cb2PM.Click += new EventHandler(cbGeneral_Click);
            cb3PM.Click += new EventHandler(cbGeneral_Click);
            cb4PM.Click += new EventHandler(cbGeneral_Click);
            cb5PM.Click += new EventHandler(cbGeneral_Click);
            cb6PM.Click += new EventHandler(cbGeneral_Click);
            cb7PM.Click += new EventHandler(cbGeneral_Click);
            cb8PM.Click += new EventHandler(cbGeneral_Click);
            cb9PM.Click += new EventHandler(cbGeneral_Click);
            cb10PM.Click += new EventHandler(cbGeneral_Click);
            cb11PM.Click += new EventHandler(cbGeneral_Click);

            // Each day radio loads its own stored vector into the boxes; these are wired here, not
            // in InitializeComponent.
            rbMon.Click += new EventHandler(rbMon_Click);
            rbTue.Click += new EventHandler(rbTue_Click);
            rbWed.Click += new EventHandler(rbWed_Click);
            rbThu.Click += new EventHandler(rbThu_Click);
            rbFri.Click += new EventHandler(rbFri_Click);
            rbSat.Click += new EventHandler(rbSat_Click);
            rbSunday.Click += new EventHandler(rbSunday_Click);
            rbMonToFri.Click += new EventHandler(rbMonToFri_Click);
            rbAll.Click += new EventHandler(rbAll_Click);
            #endregion
            //Display options need values first, these set the default options should
            //the config file provide nothing
            _sortOption = displayBy.serial;
            //Set the controls up for mode type
            if (_modeLS)
            {
                // Titles come from the resource handler by key, so the visible text depends on the
                // loaded language resources.
                this.Text = CResourceHandler.Instance.NameText("LS_Form_Hdr");
                tabMain.Text = CResourceHandler.Instance.NameText("LS_Lift_Str");
            }
            else
            {
                this.Text = CResourceHandler.Instance.NameText("User_Patrol_Only");
                tabMain.Text = CResourceHandler.Instance.NameText("Icon_Patrol_Text");
            }

            btnReloadDMA.Text = CResourceHandler.Instance.NameText("LS_BtnReload_Str");
            btnSerialBack.Text = CResourceHandler.Instance.NameText("L_S_Back_Btn_Str");
            btSerialSkip.Text = CResourceHandler.Instance.NameText("L_S_Skip_Btn_Str");
            btnAddr2Update.Text = CResourceHandler.Instance.NameText("L_S_Update_Btn_Str");
            btnShiftReload.Text = CResourceHandler.Instance.NameText("LS_BtnReload_Str");
            lblSerial.Text = CResourceHandler.Instance.NameText("LS_Serial_Str");
            lblGPSCoords.Text = CResourceHandler.Instance.NameText("L_S_Coordinates_or_Address2_Str");
            lblRemaining.Text = CResourceHandler.Instance.NameText("LS_LoggersRemaining_Str");
            lblInDMA.Text = CResourceHandler.Instance.NameText("L_S_Loggers_in_Database_Str");
            lblCurrentDMA.Text = CResourceHandler.Instance.NameText("Main_Database_Btn");
            lblLocation.Text = CResourceHandler.Instance.NameText("LS_Location_Str");
            lblDisplayOptions.Text = CResourceHandler.Instance.NameText("L_S_DisplayOptions_Str");
            lblLogStTime.Text = CResourceHandler.Instance.NameText("P4_LogStTime_Str");
            lblLoggingDays.Text = CResourceHandler.Instance.NameText("Gen_LogDays_Str");
            lblSun.Text = CResourceHandler.Instance.NameText("Day_Abbr_Sun");
            lblMon.Text = CResourceHandler.Instance.NameText("Day_Abbr_Mon");
            lblTue.Text = CResourceHandler.Instance.NameText("Day_Abbr_Tue");
            lblWed.Text = CResourceHandler.Instance.NameText("Day_Abbr_Wed");
            lblThu.Text = CResourceHandler.Instance.NameText("Day_Abbr_Thu");
            lblFri.Text = CResourceHandler.Instance.NameText("Day_Abbr_Fri");
            lblSat.Text = CResourceHandler.Instance.NameText("Day_Abbr_Sat");

            lblLeakConfDelay.Text = CResourceHandler.Instance.NameText("P4_LkConfDly_Str");
            lblLeakConfHours.Text = CResourceHandler.Instance.NameText("P4_LkConfHours_Str");
            menuItem1.Text = CResourceHandler.Instance.NameText("Eng_Mnu_Connect");
            mitemExport.Text = CResourceHandler.Instance.NameText("L_S_Menu_ExportData_Str");
            mitemFastPatrolLatest.Text = CResourceHandler.Instance.NameText("P4_Today_Str");
            mitemFastPatrolAll.Text = CResourceHandler.Instance.NameText("P4_All_Str");
            // Columns are set by position: 0 serial, 1 Address1, 2 Address2, 3 location, matching
            // the item arrays built in UpdateListView.
            lstDMAData.Columns[0].Text = CResourceHandler.Instance.NameText("Dep_Grid_Col_0_Header");
            lstDMAData.Columns[1].Text = CResourceHandler.Instance.NameText("Dep_Grid_Col_2_Header");
            lstDMAData.Columns[2].Text = CResourceHandler.Instance.NameText("Dep_Grid_Col_3_Header");
            lstDMAData.Columns[3].Text = CResourceHandler.Instance.NameText("Dep_Grid_Col_4_Header");

            tabOptions.Text = CResourceHandler.Instance.NameText("LS_Options_Str");
            tabLoggingDays.Text = CResourceHandler.Instance.NameText("LS_LoggingDays_Str");
            tabPatrolWindow.Text = CResourceHandler.Instance.NameText("LS_PatrolWindow_Str");
            tbpShift.Text = CResourceHandler.Instance.NameText("LS_Shift_Str");
            rbSunday.Text = CResourceHandler.Instance.NameText("P4_Sun_Str");
            rbMon.Text = CResourceHandler.Instance.NameText("P4_Mon_Str");
            rbTue.Text = CResourceHandler.Instance.NameText("P4_Tue_Str");
            rbWed.Text = CResourceHandler.Instance.NameText("P4_Wed_Str");
            rbThu.Text = CResourceHandler.Instance.NameText("P4_Thu_Str");
            rbFri.Text = CResourceHandler.Instance.NameText("P4_Fri_Str");
            rbSat.Text = CResourceHandler.Instance.NameText("P4_Sat_Str");
            rbAll.Text = CResourceHandler.Instance.NameText("P4_All_Str");
            rbMonToFri.Text = CResourceHandler.Instance.NameText("P4_MtoF_Str");
            rdoLocation.Text = CResourceHandler.Instance.NameText("LS_ByLocation_Str");
            rdoSerial.Text = CResourceHandler.Instance.NameText("LS_BySerial_Str");
            //comboboxes data binding
            _comboConfDelayValues.Add(new ComboValueData("1", 4));
            // Values step by 4 from 4 to 20 while the display text counts 1 to 5; Multisetup reads
            // the selected entry into its delay byte, and SaveSettings stores the index times 4.
            _comboConfDelayValues.Add(new ComboValueData("2", 8));
            _comboConfDelayValues.Add(new ComboValueData("3", 12));
            _comboConfDelayValues.Add(new ComboValueData("4", 16));
            _comboConfDelayValues.Add(new ComboValueData("5", 20));

            // Binding replaces the string items added in InitializeComponent; DisplayMember shows
            // ValueName.
            cbLeakConfTime.DataSource = _comboConfDelayValues;
            cbLeakConfTime.DisplayMember = "ValueName";

            //by default select ...
            cbLogStartTime.SelectedIndex = 2;

            //the link events below are invoked on the window, which the handheld creates with the form
            CreateHandle();
            // Starts the logger state machine in LeakPatrol; its messages come back through
            // NewMessage and are invoked onto the handle created just above.
            StartMessageThread();
        }

        /// <summary>
        /// Disposes the component container, which owns the binding sources, before the base form
        /// disposes its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds every control, its layout and event wiring. Tab order in tbcLiftAndShift is main,
        /// shift, options, patrol window, logging days, and FormLiftAndShift_Load and the
        /// SelectedIndex checks elsewhere rely on those positions.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.mitemExport = new System.Windows.Forms.MenuItem();
            this.mitemFastPatrolAll = new System.Windows.Forms.MenuItem();
            this.mitemFastPatrolLatest = new System.Windows.Forms.MenuItem();
            this.areaBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.stbStatusBar = new System.Windows.Forms.StatusBar();
            this.tbcLiftAndShift = new System.Windows.Forms.TabControl();
            this.tabMain = new System.Windows.Forms.TabPage();
            this.btnReloadDMA = new System.Windows.Forms.Button();
            this.lblStatus = new System.Windows.Forms.Label();
            this.lblLoggersRemaining = new System.Windows.Forms.Label();
            this.lblLoggersInDMA = new System.Windows.Forms.Label();
            this.lblRemaining = new System.Windows.Forms.Label();
            this.lblInDMA = new System.Windows.Forms.Label();
            this.cbDMA = new System.Windows.Forms.ComboBox();
            this.lstDMAData = new System.Windows.Forms.ListView();
            this.clmSerial = new System.Windows.Forms.ColumnHeader();
            this.clmAddr1 = new System.Windows.Forms.ColumnHeader();
            this.clmAddr2 = new System.Windows.Forms.ColumnHeader();
            this.clmLocNum = new System.Windows.Forms.ColumnHeader();
            this.tbpShift = new System.Windows.Forms.TabPage();
            this.cbShiftDMA = new System.Windows.Forms.ComboBox();
            this.btSerialSkip = new System.Windows.Forms.Button();
            this.btnSerialBack = new System.Windows.Forms.Button();
            this.btnShiftReload = new System.Windows.Forms.Button();
            this.lblLocation = new System.Windows.Forms.Label();
            this.tbLocation = new System.Windows.Forms.TextBox();
            this.lblGpsStatus = new System.Windows.Forms.Label();
            this.btnAddr2Update = new System.Windows.Forms.Button();
            this.tbNewAddr2 = new System.Windows.Forms.TextBox();
            this.lblGPSCoords = new System.Windows.Forms.Label();
            this.lblSerial = new System.Windows.Forms.Label();
            this.lblCurrentDMA = new System.Windows.Forms.Label();
            this.tbSerial = new System.Windows.Forms.TextBox();
            this.btnClear = new System.Windows.Forms.Button();
            this.tabOptions = new System.Windows.Forms.TabPage();
            this.lblDisplayOptions = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rdoLocation = new System.Windows.Forms.RadioButton();
            this.rdoSerial = new System.Windows.Forms.RadioButton();
            this.tabPatrolWindow = new System.Windows.Forms.TabPage();
            this.label15 = new System.Windows.Forms.Label();
            this.cb11PM = new System.Windows.Forms.CheckBox();
            this.label16 = new System.Windows.Forms.Label();
            this.cb10PM = new System.Windows.Forms.CheckBox();
            this.label17 = new System.Windows.Forms.Label();
            this.cb9PM = new System.Windows.Forms.CheckBox();
            this.label18 = new System.Windows.Forms.Label();
            this.cb8PM = new System.Windows.Forms.CheckBox();
            this.label19 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.cb7PM = new System.Windows.Forms.CheckBox();
            this.label21 = new System.Windows.Forms.Label();
            this.cb6PM = new System.Windows.Forms.CheckBox();
            this.label22 = new System.Windows.Forms.Label();
            this.cb5PM = new System.Windows.Forms.CheckBox();
            this.label23 = new System.Windows.Forms.Label();
            this.cb4PM = new System.Windows.Forms.CheckBox();
            this.label24 = new System.Windows.Forms.Label();
            this.cb3PM = new System.Windows.Forms.CheckBox();
            this.label25 = new System.Windows.Forms.Label();
            this.cb2PM = new System.Windows.Forms.CheckBox();
            this.label26 = new System.Windows.Forms.Label();
            this.cb1PM = new System.Windows.Forms.CheckBox();
            this.label27 = new System.Windows.Forms.Label();
            this.cb12PM = new System.Windows.Forms.CheckBox();
            this.label10 = new System.Windows.Forms.Label();
            this.cb11AM = new System.Windows.Forms.CheckBox();
            this.label11 = new System.Windows.Forms.Label();
            this.cb10AM = new System.Windows.Forms.CheckBox();
            this.label12 = new System.Windows.Forms.Label();
            this.cb9AM = new System.Windows.Forms.CheckBox();
            this.label13 = new System.Windows.Forms.Label();
            this.cb8AM = new System.Windows.Forms.CheckBox();
            this.lblAM = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.cb7AM = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cb6AM = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.cb5AM = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.cb4AM = new System.Windows.Forms.CheckBox();
            this.label9 = new System.Windows.Forms.Label();
            this.cb3AM = new System.Windows.Forms.CheckBox();
            this.label14 = new System.Windows.Forms.Label();
            this.cb2AM = new System.Windows.Forms.CheckBox();
            this.label28 = new System.Windows.Forms.Label();
            this.cb1AM = new System.Windows.Forms.CheckBox();
            this.label29 = new System.Windows.Forms.Label();
            this.cb12AM = new System.Windows.Forms.CheckBox();
            this.lblSerialNumber = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.rbAll = new System.Windows.Forms.RadioButton();
            this.rbMonToFri = new System.Windows.Forms.RadioButton();
            this.rbSat = new System.Windows.Forms.RadioButton();
            this.rbFri = new System.Windows.Forms.RadioButton();
            this.rbThu = new System.Windows.Forms.RadioButton();
            this.rbWed = new System.Windows.Forms.RadioButton();
            this.rbTue = new System.Windows.Forms.RadioButton();
            this.rbMon = new System.Windows.Forms.RadioButton();
            this.rbSunday = new System.Windows.Forms.RadioButton();
            this.tabLoggingDays = new System.Windows.Forms.TabPage();
            this.lblLogDaysMessage = new System.Windows.Forms.Label();
            this.cbLeakConfTime = new System.Windows.Forms.ComboBox();
            this.lblLeakConfHours = new System.Windows.Forms.Label();
            this.lblLeakConfDelay = new System.Windows.Forms.Label();
            this.cbLogStartTime = new System.Windows.Forms.ComboBox();
            this.lblLogStTime = new System.Windows.Forms.Label();
            this.lblSat = new System.Windows.Forms.Label();
            this.chkSat = new System.Windows.Forms.CheckBox();
            this.lblFri = new System.Windows.Forms.Label();
            this.chkFri = new System.Windows.Forms.CheckBox();
            this.lblThu = new System.Windows.Forms.Label();
            this.chkThu = new System.Windows.Forms.CheckBox();
            this.lblWed = new System.Windows.Forms.Label();
            this.chkWed = new System.Windows.Forms.CheckBox();
            this.lblTue = new System.Windows.Forms.Label();
            this.chkTue = new System.Windows.Forms.CheckBox();
            this.lblMon = new System.Windows.Forms.Label();
            this.chkMon = new System.Windows.Forms.CheckBox();
            this.lblSun = new System.Windows.Forms.Label();
            this.chkSun = new System.Windows.Forms.CheckBox();
            this.lblLoggingDays = new System.Windows.Forms.Label();
            this.patroller2DataSetBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.patroller2DataSet = new Patroller2DataSet();
            this.areaTableAdapter = new Patroller2.Patroller2DataSetTableAdapters.AreaTableAdapter();
            this.permalogTableAdapter = new Patroller2.Patroller2DataSetTableAdapters.PermalogTableAdapter();
            this.liftAndShiftBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.liftAndShiftTableAdapter = new Patroller2.Patroller2DataSetTableAdapters.LiftAndShiftTableAdapter();
            ((System.ComponentModel.ISupportInitialize)(this.areaBindingSource)).BeginInit();
            this.tbcLiftAndShift.SuspendLayout();
            this.tabMain.SuspendLayout();
            this.tbpShift.SuspendLayout();
            this.tabOptions.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabPatrolWindow.SuspendLayout();
            this.panel3.SuspendLayout();
            this.tabLoggingDays.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.patroller2DataSetBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.patroller2DataSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.liftAndShiftBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            this.mainMenu1.MenuItems.Add(this.mitemExport);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "Connect";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // mitemExport
            // 
            this.mitemExport.Enabled = false;
            this.mitemExport.MenuItems.Add(this.mitemFastPatrolAll);
            this.mitemExport.MenuItems.Add(this.mitemFastPatrolLatest);
            this.mitemExport.Text = "Export Data";
            // 
            // mitemFastPatrolAll
            // 
            this.mitemFastPatrolAll.Text = "All";
            this.mitemFastPatrolAll.Click += new System.EventHandler(this.mitemAll_Click);
            // 
            // mitemFastPatrolLatest
            // 
            this.mitemFastPatrolLatest.Text = "Latest";
            this.mitemFastPatrolLatest.Click += new System.EventHandler(this.mitemLatest_Click);
            // 
            // stbStatusBar
            // 
            this.stbStatusBar.Location = new System.Drawing.Point(0, 246);
            this.stbStatusBar.Name = "stbStatusBar";
            this.stbStatusBar.Size = new System.Drawing.Size(240, 22);
            // 
            // tbcLiftAndShift
            // 
            this.tbcLiftAndShift.Controls.Add(this.tabMain);
            this.tbcLiftAndShift.Controls.Add(this.tbpShift);
            this.tbcLiftAndShift.Controls.Add(this.tabOptions);
            this.tbcLiftAndShift.Controls.Add(this.tabPatrolWindow);
            this.tbcLiftAndShift.Controls.Add(this.tabLoggingDays);
            this.tbcLiftAndShift.Location = new System.Drawing.Point(0, 0);
            this.tbcLiftAndShift.Name = "tbcLiftAndShift";
            this.tbcLiftAndShift.SelectedIndex = 0;
            this.tbcLiftAndShift.Size = new System.Drawing.Size(240, 246);
            this.tbcLiftAndShift.TabIndex = 6;
            this.tbcLiftAndShift.SelectedIndexChanged += new System.EventHandler(this.tbcLiftAndShift_SelectedIndexChanged);
            // 
            // tabMain
            // 
            this.tabMain.Controls.Add(this.btnReloadDMA);
            this.tabMain.Controls.Add(this.lblStatus);
            this.tabMain.Controls.Add(this.lblLoggersRemaining);
            this.tabMain.Controls.Add(this.lblLoggersInDMA);
            this.tabMain.Controls.Add(this.lblRemaining);
            this.tabMain.Controls.Add(this.lblInDMA);
            this.tabMain.Controls.Add(this.cbDMA);
            this.tabMain.Controls.Add(this.lstDMAData);
            this.tabMain.Location = new System.Drawing.Point(0, 0);
            this.tabMain.Name = "tabMain";
            this.tabMain.Size = new System.Drawing.Size(240, 223);
            this.tabMain.Text = "Lift";
            // 
            // btnReloadDMA
            // 
            this.btnReloadDMA.Location = new System.Drawing.Point(173, 30);
            this.btnReloadDMA.Name = "btnReloadDMA";
            this.btnReloadDMA.Size = new System.Drawing.Size(63, 20);
            this.btnReloadDMA.TabIndex = 8;
            this.btnReloadDMA.Text = "Reset";
            this.btnReloadDMA.Visible = false;
            this.btnReloadDMA.Click += new System.EventHandler(this.btnReloadDMA_Click);
            // 
            // lblStatus
            // 
            this.lblStatus.Location = new System.Drawing.Point(2, 4);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(235, 18);
            // 
            // lblLoggersRemaining
            // 
            this.lblLoggersRemaining.Location = new System.Drawing.Point(182, 181);
            this.lblLoggersRemaining.Name = "lblLoggersRemaining";
            this.lblLoggersRemaining.Size = new System.Drawing.Size(54, 18);
            // 
            // lblLoggersInDMA
            // 
            this.lblLoggersInDMA.Location = new System.Drawing.Point(184, 201);
            this.lblLoggersInDMA.Name = "lblLoggersInDMA";
            this.lblLoggersInDMA.Size = new System.Drawing.Size(49, 22);
            // 
            // lblRemaining
            // 
            this.lblRemaining.Location = new System.Drawing.Point(2, 182);
            this.lblRemaining.Name = "lblRemaining";
            this.lblRemaining.Size = new System.Drawing.Size(187, 18);
            this.lblRemaining.Text = "Loggers Remaining:";
            // 
            // lblInDMA
            // 
            this.lblInDMA.Location = new System.Drawing.Point(2, 199);
            this.lblInDMA.Name = "lblInDMA";
            this.lblInDMA.Size = new System.Drawing.Size(187, 24);
            this.lblInDMA.Text = "Loggers in database:";
            // 
            // cbDMA
            // 
            this.cbDMA.Location = new System.Drawing.Point(2, 29);
            this.cbDMA.Name = "cbDMA";
            this.cbDMA.Size = new System.Drawing.Size(234, 22);
            this.cbDMA.TabIndex = 7;
            this.cbDMA.SelectedIndexChanged += new System.EventHandler(this.cbDMA_SelectedIndexChanged);
            // 
            // lstDMAData
            // 
            this.lstDMAData.Columns.Add(this.clmSerial);
            this.lstDMAData.Columns.Add(this.clmAddr1);
            this.lstDMAData.Columns.Add(this.clmAddr2);
            this.lstDMAData.Columns.Add(this.clmLocNum);
            this.lstDMAData.Location = new System.Drawing.Point(2, 60);
            this.lstDMAData.Name = "lstDMAData";
            this.lstDMAData.Size = new System.Drawing.Size(235, 117);
            this.lstDMAData.TabIndex = 5;
            this.lstDMAData.View = System.Windows.Forms.View.Details;
            this.lstDMAData.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lstDMAData_ColumnClick);
            // 
            // clmSerial
            // 
            this.clmSerial.Text = "Serial";
            this.clmSerial.Width = 80;
            // 
            // clmAddr1
            // 
            this.clmAddr1.Text = "Addr1";
            this.clmAddr1.Width = 60;
            // 
            // clmAddr2
            // 
            this.clmAddr2.Text = "Addr2";
            this.clmAddr2.Width = 60;
            // 
            // clmLocNum
            // 
            this.clmLocNum.Text = "LocNum";
            this.clmLocNum.Width = 60;
            // 
            // tbpShift
            // 
            this.tbpShift.Controls.Add(this.cbShiftDMA);
            this.tbpShift.Controls.Add(this.btSerialSkip);
            this.tbpShift.Controls.Add(this.btnSerialBack);
            this.tbpShift.Controls.Add(this.btnShiftReload);
            this.tbpShift.Controls.Add(this.lblLocation);
            this.tbpShift.Controls.Add(this.tbLocation);
            this.tbpShift.Controls.Add(this.lblGpsStatus);
            this.tbpShift.Controls.Add(this.btnAddr2Update);
            this.tbpShift.Controls.Add(this.tbNewAddr2);
            this.tbpShift.Controls.Add(this.lblGPSCoords);
            this.tbpShift.Controls.Add(this.lblSerial);
            this.tbpShift.Controls.Add(this.lblCurrentDMA);
            this.tbpShift.Controls.Add(this.tbSerial);
            this.tbpShift.Controls.Add(this.btnClear);
            this.tbpShift.Location = new System.Drawing.Point(0, 0);
            this.tbpShift.Name = "tbpShift";
            this.tbpShift.Size = new System.Drawing.Size(240, 223);
            this.tbpShift.Text = "Shift";
            // 
            // cbShiftDMA
            // 
            this.cbShiftDMA.DataSource = this.areaBindingSource;
            this.cbShiftDMA.DisplayMember = "DMA";
            this.cbShiftDMA.Location = new System.Drawing.Point(3, 22);
            this.cbShiftDMA.Name = "cbShiftDMA";
            this.cbShiftDMA.Size = new System.Drawing.Size(164, 22);
            this.cbShiftDMA.TabIndex = 29;
            this.cbShiftDMA.SelectedIndexChanged += new System.EventHandler(this.cbShiftDMA_SelectedIndexChanged);
            // 
            // btSerialSkip
            // 
            this.btSerialSkip.Location = new System.Drawing.Point(158, 101);
            this.btSerialSkip.Name = "btSerialSkip";
            this.btSerialSkip.Size = new System.Drawing.Size(72, 22);
            this.btSerialSkip.TabIndex = 23;
            this.btSerialSkip.Text = "Skip";
            this.btSerialSkip.Click += new System.EventHandler(this.btSerialSkip_Click);
            // 
            // btnSerialBack
            // 
            this.btnSerialBack.Location = new System.Drawing.Point(76, 101);
            this.btnSerialBack.Name = "btnSerialBack";
            this.btnSerialBack.Size = new System.Drawing.Size(72, 22);
            this.btnSerialBack.TabIndex = 22;
            this.btnSerialBack.Text = "Back";
            this.btnSerialBack.Click += new System.EventHandler(this.btnSerialBack_Click);
            // 
            // btnShiftReload
            // 
            this.btnShiftReload.Location = new System.Drawing.Point(173, 23);
            this.btnShiftReload.Name = "btnShiftReload";
            this.btnShiftReload.Size = new System.Drawing.Size(64, 20);
            this.btnShiftReload.TabIndex = 21;
            this.btnShiftReload.Text = "Reload";
            this.btnShiftReload.Visible = false;
            this.btnShiftReload.Click += new System.EventHandler(this.btnShiftReload_Click);
            // 
            // lblLocation
            // 
            this.lblLocation.Location = new System.Drawing.Point(5, 179);
            this.lblLocation.Name = "lblLocation";
            this.lblLocation.Size = new System.Drawing.Size(213, 20);
            this.lblLocation.Text = "Location:";
            // 
            // tbLocation
            // 
            this.tbLocation.Location = new System.Drawing.Point(3, 199);
            this.tbLocation.MaxLength = 12;
            this.tbLocation.Name = "tbLocation";
            this.tbLocation.ReadOnly = true;
            this.tbLocation.Size = new System.Drawing.Size(124, 21);
            this.tbLocation.TabIndex = 12;
            // 
            // lblGpsStatus
            // 
            this.lblGpsStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblGpsStatus.Location = new System.Drawing.Point(3, 49);
            this.lblGpsStatus.Name = "lblGpsStatus";
            this.lblGpsStatus.Size = new System.Drawing.Size(242, 21);
            // 
            // btnAddr2Update
            // 
            this.btnAddr2Update.Location = new System.Drawing.Point(133, 199);
            this.btnAddr2Update.Name = "btnAddr2Update";
            this.btnAddr2Update.Size = new System.Drawing.Size(100, 22);
            this.btnAddr2Update.TabIndex = 5;
            this.btnAddr2Update.Text = "Update";
            this.btnAddr2Update.Click += new System.EventHandler(this.btnAddr2Update_Click);
            // 
            // tbNewAddr2
            // 
            this.tbNewAddr2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbNewAddr2.Location = new System.Drawing.Point(3, 152);
            this.tbNewAddr2.Name = "tbNewAddr2";
            this.tbNewAddr2.Size = new System.Drawing.Size(230, 21);
            this.tbNewAddr2.TabIndex = 4;
            this.tbNewAddr2.TextChanged += new System.EventHandler(this.tbNewAddr2_TextChanged);
            // 
            // lblGPSCoords
            // 
            this.lblGPSCoords.Location = new System.Drawing.Point(5, 129);
            this.lblGPSCoords.Name = "lblGPSCoords";
            this.lblGPSCoords.Size = new System.Drawing.Size(225, 20);
            this.lblGPSCoords.Text = "Co-ordinates/Address 2:";
            // 
            // lblSerial
            // 
            this.lblSerial.Location = new System.Drawing.Point(5, 74);
            this.lblSerial.Name = "lblSerial";
            this.lblSerial.Size = new System.Drawing.Size(65, 32);
            this.lblSerial.Text = "Serial:";
            // 
            // lblCurrentDMA
            // 
            this.lblCurrentDMA.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblCurrentDMA.Location = new System.Drawing.Point(0, 0);
            this.lblCurrentDMA.Name = "lblCurrentDMA";
            this.lblCurrentDMA.Size = new System.Drawing.Size(240, 20);
            this.lblCurrentDMA.Text = "Database";
            // 
            // tbSerial
            // 
            this.tbSerial.Location = new System.Drawing.Point(76, 73);
            this.tbSerial.MaxLength = 8;
            this.tbSerial.Name = "tbSerial";
            this.tbSerial.Size = new System.Drawing.Size(154, 21);
            this.tbSerial.TabIndex = 0;
            this.tbSerial.TextChanged += new System.EventHandler(this.tbSerial_TextChanged);
            // 
            // btnClear
            // 
            this.btnClear.Location = new System.Drawing.Point(158, 101);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(72, 22);
            this.btnClear.TabIndex = 35;
            this.btnClear.Text = "Clear";
            this.btnClear.Visible = false;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // tabOptions
            // 
            this.tabOptions.Controls.Add(this.lblDisplayOptions);
            this.tabOptions.Controls.Add(this.panel2);
            this.tabOptions.Controls.Add(this.panel1);
            this.tabOptions.Location = new System.Drawing.Point(0, 0);
            this.tabOptions.Name = "tabOptions";
            this.tabOptions.Size = new System.Drawing.Size(232, 220);
            this.tabOptions.Text = "Options";
            // 
            // lblDisplayOptions
            // 
            this.lblDisplayOptions.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblDisplayOptions.Location = new System.Drawing.Point(0, 0);
            this.lblDisplayOptions.Name = "lblDisplayOptions";
            this.lblDisplayOptions.Size = new System.Drawing.Size(232, 21);
            this.lblDisplayOptions.Text = "Display Options:";
            // 
            // panel2
            // 
            this.panel2.Location = new System.Drawing.Point(0, 132);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(240, 91);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.rdoLocation);
            this.panel1.Controls.Add(this.rdoSerial);
            this.panel1.Location = new System.Drawing.Point(0, 15);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(240, 48);
            // 
            // rdoLocation
            // 
            this.rdoLocation.Location = new System.Drawing.Point(3, 23);
            this.rdoLocation.Name = "rdoLocation";
            this.rdoLocation.Size = new System.Drawing.Size(232, 24);
            this.rdoLocation.TabIndex = 1;
            this.rdoLocation.TabStop = false;
            this.rdoLocation.Text = "Display loggers by location";
            this.rdoLocation.CheckedChanged += new System.EventHandler(this.rdoSerial_CheckedChanged);
            // 
            // rdoSerial
            // 
            this.rdoSerial.Checked = true;
            this.rdoSerial.Location = new System.Drawing.Point(3, 2);
            this.rdoSerial.Name = "rdoSerial";
            this.rdoSerial.Size = new System.Drawing.Size(235, 24);
            this.rdoSerial.TabIndex = 0;
            this.rdoSerial.Text = "Display loggers by serial number";
            this.rdoSerial.CheckedChanged += new System.EventHandler(this.rdoSerial_CheckedChanged);
            // 
            // tabPatrolWindow
            // 
            this.tabPatrolWindow.Controls.Add(this.label15);
            this.tabPatrolWindow.Controls.Add(this.cb11PM);
            this.tabPatrolWindow.Controls.Add(this.label16);
            this.tabPatrolWindow.Controls.Add(this.cb10PM);
            this.tabPatrolWindow.Controls.Add(this.label17);
            this.tabPatrolWindow.Controls.Add(this.cb9PM);
            this.tabPatrolWindow.Controls.Add(this.label18);
            this.tabPatrolWindow.Controls.Add(this.cb8PM);
            this.tabPatrolWindow.Controls.Add(this.label19);
            this.tabPatrolWindow.Controls.Add(this.label20);
            this.tabPatrolWindow.Controls.Add(this.cb7PM);
            this.tabPatrolWindow.Controls.Add(this.label21);
            this.tabPatrolWindow.Controls.Add(this.cb6PM);
            this.tabPatrolWindow.Controls.Add(this.label22);
            this.tabPatrolWindow.Controls.Add(this.cb5PM);
            this.tabPatrolWindow.Controls.Add(this.label23);
            this.tabPatrolWindow.Controls.Add(this.cb4PM);
            this.tabPatrolWindow.Controls.Add(this.label24);
            this.tabPatrolWindow.Controls.Add(this.cb3PM);
            this.tabPatrolWindow.Controls.Add(this.label25);
            this.tabPatrolWindow.Controls.Add(this.cb2PM);
            this.tabPatrolWindow.Controls.Add(this.label26);
            this.tabPatrolWindow.Controls.Add(this.cb1PM);
            this.tabPatrolWindow.Controls.Add(this.label27);
            this.tabPatrolWindow.Controls.Add(this.cb12PM);
            this.tabPatrolWindow.Controls.Add(this.label10);
            this.tabPatrolWindow.Controls.Add(this.cb11AM);
            this.tabPatrolWindow.Controls.Add(this.label11);
            this.tabPatrolWindow.Controls.Add(this.cb10AM);
            this.tabPatrolWindow.Controls.Add(this.label12);
            this.tabPatrolWindow.Controls.Add(this.cb9AM);
            this.tabPatrolWindow.Controls.Add(this.label13);
            this.tabPatrolWindow.Controls.Add(this.cb8AM);
            this.tabPatrolWindow.Controls.Add(this.lblAM);
            this.tabPatrolWindow.Controls.Add(this.label8);
            this.tabPatrolWindow.Controls.Add(this.cb7AM);
            this.tabPatrolWindow.Controls.Add(this.label5);
            this.tabPatrolWindow.Controls.Add(this.cb6AM);
            this.tabPatrolWindow.Controls.Add(this.label6);
            this.tabPatrolWindow.Controls.Add(this.cb5AM);
            this.tabPatrolWindow.Controls.Add(this.label7);
            this.tabPatrolWindow.Controls.Add(this.cb4AM);
            this.tabPatrolWindow.Controls.Add(this.label9);
            this.tabPatrolWindow.Controls.Add(this.cb3AM);
            this.tabPatrolWindow.Controls.Add(this.label14);
            this.tabPatrolWindow.Controls.Add(this.cb2AM);
            this.tabPatrolWindow.Controls.Add(this.label28);
            this.tabPatrolWindow.Controls.Add(this.cb1AM);
            this.tabPatrolWindow.Controls.Add(this.label29);
            this.tabPatrolWindow.Controls.Add(this.cb12AM);
            this.tabPatrolWindow.Controls.Add(this.lblSerialNumber);
            this.tabPatrolWindow.Controls.Add(this.panel3);
            this.tabPatrolWindow.Location = new System.Drawing.Point(0, 0);
            this.tabPatrolWindow.Name = "tabPatrolWindow";
            this.tabPatrolWindow.Size = new System.Drawing.Size(232, 220);
            this.tabPatrolWindow.Text = "Patrol Window";
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(124, 169);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(26, 13);
            this.label15.Text = "23";
            this.label15.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // cb11PM
            // 
            this.cb11PM.Location = new System.Drawing.Point(126, 185);
            this.cb11PM.Name = "cb11PM";
            this.cb11PM.Size = new System.Drawing.Size(26, 20);
            this.cb11PM.TabIndex = 168;
            this.cb11PM.Click += new System.EventHandler(this.cbGeneral_Click);
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(104, 169);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(26, 13);
            this.label16.Text = "22";
            this.label16.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // cb10PM
            // 
            this.cb10PM.Location = new System.Drawing.Point(106, 185);
            this.cb10PM.Name = "cb10PM";
            this.cb10PM.Size = new System.Drawing.Size(26, 20);
            this.cb10PM.TabIndex = 167;
            this.cb10PM.Click += new System.EventHandler(this.cbGeneral_Click);
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(84, 169);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(26, 13);
            this.label17.Text = "21";
            this.label17.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // cb9PM
            // 
            this.cb9PM.Location = new System.Drawing.Point(86, 185);
            this.cb9PM.Name = "cb9PM";
            this.cb9PM.Size = new System.Drawing.Size(26, 20);
            this.cb9PM.TabIndex = 166;
            this.cb9PM.Click += new System.EventHandler(this.cbGeneral_Click);
            // 
            // label18
            // 
            this.label18.Location = new System.Drawing.Point(65, 169);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(26, 13);
            this.label18.Text = "20";
            this.label18.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // cb8PM
            // 
            this.cb8PM.Location = new System.Drawing.Point(66, 185);
            this.cb8PM.Name = "cb8PM";
            this.cb8PM.Size = new System.Drawing.Size(26, 20);
            this.cb8PM.TabIndex = 165;
            this.cb8PM.Click += new System.EventHandler(this.cbGeneral_Click);
            // 
            // label19
            // 
            this.label19.Location = new System.Drawing.Point(66, 117);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(26, 16);
            this.label19.Text = "PM";
            // 
            // label20
            // 
            this.label20.Location = new System.Drawing.Point(207, 133);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(20, 13);
            this.label20.Text = "19";
            this.label20.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // cb7PM
            // 
            this.cb7PM.Location = new System.Drawing.Point(206, 149);
            this.cb7PM.Name = "cb7PM";
            this.cb7PM.Size = new System.Drawing.Size(23, 20);
            this.cb7PM.TabIndex = 164;
            this.cb7PM.Click += new System.EventHandler(this.cbGeneral_Click);
            // 
            // label21
            // 
            this.label21.Location = new System.Drawing.Point(187, 133);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(20, 13);
            this.label21.Text = "18";
            this.label21.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // cb6PM
            // 
            this.cb6PM.Location = new System.Drawing.Point(186, 149);
            this.cb6PM.Name = "cb6PM";
            this.cb6PM.Size = new System.Drawing.Size(26, 20);
            this.cb6PM.TabIndex = 163;
            this.cb6PM.Click += new System.EventHandler(this.cbGeneral_Click);
            // 
            // label22
            // 
            this.label22.Location = new System.Drawing.Point(163, 133);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(26, 13);
            this.label22.Text = "17";
            this.label22.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // cb5PM
            // 
            this.cb5PM.Location = new System.Drawing.Point(166, 149);
            this.cb5PM.Name = "cb5PM";
            this.cb5PM.Size = new System.Drawing.Size(26, 20);
            this.cb5PM.TabIndex = 162;
            this.cb5PM.Click += new System.EventHandler(this.cbGeneral_Click);
            // 
            // label23
            // 
            this.label23.Location = new System.Drawing.Point(144, 133);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(26, 13);
            this.label23.Text = "16";
            this.label23.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // cb4PM
            // 
            this.cb4PM.Location = new System.Drawing.Point(146, 149);
            this.cb4PM.Name = "cb4PM";
            this.cb4PM.Size = new System.Drawing.Size(26, 20);
            this.cb4PM.TabIndex = 161;
            this.cb4PM.Click += new System.EventHandler(this.cbGeneral_Click);
            // 
            // label24
            // 
            this.label24.Location = new System.Drawing.Point(123, 133);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(26, 13);
            this.label24.Text = "15";
            this.label24.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // cb3PM
            // 
            this.cb3PM.Location = new System.Drawing.Point(126, 149);
            this.cb3PM.Name = "cb3PM";
            this.cb3PM.Size = new System.Drawing.Size(26, 20);
            this.cb3PM.TabIndex = 160;
            this.cb3PM.Click += new System.EventHandler(this.cbGeneral_Click);
            // 
            // label25
            // 
            this.label25.Location = new System.Drawing.Point(103, 133);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(26, 13);
            this.label25.Text = "14";
            this.label25.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // cb2PM
            // 
            this.cb2PM.Location = new System.Drawing.Point(106, 149);
            this.cb2PM.Name = "cb2PM";
            this.cb2PM.Size = new System.Drawing.Size(26, 20);
            this.cb2PM.TabIndex = 159;
            this.cb2PM.Click += new System.EventHandler(this.cbGeneral_Click);
            // 
            // label26
            // 
            this.label26.Location = new System.Drawing.Point(83, 133);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(26, 13);
            this.label26.Text = "13";
            this.label26.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // cb1PM
            // 
            this.cb1PM.Location = new System.Drawing.Point(86, 149);
            this.cb1PM.Name = "cb1PM";
            this.cb1PM.Size = new System.Drawing.Size(26, 20);
            this.cb1PM.TabIndex = 158;
            this.cb1PM.Click += new System.EventHandler(this.cbGeneral_Click);
            // 
            // label27
            // 
            this.label27.Location = new System.Drawing.Point(64, 133);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(26, 13);
            this.label27.Text = "12";
            this.label27.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // cb12PM
            // 
            this.cb12PM.Location = new System.Drawing.Point(66, 149);
            this.cb12PM.Name = "cb12PM";
            this.cb12PM.Size = new System.Drawing.Size(26, 20);
            this.cb12PM.TabIndex = 157;
            this.cb12PM.Click += new System.EventHandler(this.cbGeneral_Click);
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(125, 79);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(26, 13);
            this.label10.Text = "11";
            this.label10.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // cb11AM
            // 
            this.cb11AM.Location = new System.Drawing.Point(126, 94);
            this.cb11AM.Name = "cb11AM";
            this.cb11AM.Size = new System.Drawing.Size(26, 20);
            this.cb11AM.TabIndex = 156;
            this.cb11AM.Click += new System.EventHandler(this.cbGeneral_Click);
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(105, 79);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(26, 13);
            this.label11.Text = "10";
            this.label11.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // cb10AM
            // 
            this.cb10AM.Location = new System.Drawing.Point(106, 94);
            this.cb10AM.Name = "cb10AM";
            this.cb10AM.Size = new System.Drawing.Size(26, 20);
            this.cb10AM.TabIndex = 155;
            this.cb10AM.Click += new System.EventHandler(this.cbGeneral_Click);
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(84, 79);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(26, 13);
            this.label12.Text = "9";
            this.label12.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // cb9AM
            // 
            this.cb9AM.Location = new System.Drawing.Point(86, 94);
            this.cb9AM.Name = "cb9AM";
            this.cb9AM.Size = new System.Drawing.Size(26, 20);
            this.cb9AM.TabIndex = 154;
            this.cb9AM.Click += new System.EventHandler(this.cbGeneral_Click);
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(65, 79);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(26, 13);
            this.label13.Text = "8";
            this.label13.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // cb8AM
            // 
            this.cb8AM.Location = new System.Drawing.Point(66, 94);
            this.cb8AM.Name = "cb8AM";
            this.cb8AM.Size = new System.Drawing.Size(26, 20);
            this.cb8AM.TabIndex = 153;
            this.cb8AM.Click += new System.EventHandler(this.cbGeneral_Click);
            // 
            // lblAM
            // 
            this.lblAM.Location = new System.Drawing.Point(66, 24);
            this.lblAM.Name = "lblAM";
            this.lblAM.Size = new System.Drawing.Size(26, 19);
            this.lblAM.Text = "AM";
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(208, 43);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(20, 13);
            this.label8.Text = "7";
            this.label8.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // cb7AM
            // 
            this.cb7AM.Location = new System.Drawing.Point(206, 59);
            this.cb7AM.Name = "cb7AM";
            this.cb7AM.Size = new System.Drawing.Size(23, 20);
            this.cb7AM.TabIndex = 152;
            this.cb7AM.Click += new System.EventHandler(this.cbGeneral_Click);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(188, 43);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(20, 13);
            this.label5.Text = "6";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // cb6AM
            // 
            this.cb6AM.Location = new System.Drawing.Point(186, 59);
            this.cb6AM.Name = "cb6AM";
            this.cb6AM.Size = new System.Drawing.Size(26, 20);
            this.cb6AM.TabIndex = 151;
            this.cb6AM.Click += new System.EventHandler(this.cbGeneral_Click);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(164, 43);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(26, 13);
            this.label6.Text = "5";
            this.label6.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // cb5AM
            // 
            this.cb5AM.Location = new System.Drawing.Point(166, 59);
            this.cb5AM.Name = "cb5AM";
            this.cb5AM.Size = new System.Drawing.Size(26, 20);
            this.cb5AM.TabIndex = 150;
            this.cb5AM.Click += new System.EventHandler(this.cbGeneral_Click);
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(145, 43);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(26, 13);
            this.label7.Text = "4";
            this.label7.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // cb4AM
            // 
            this.cb4AM.Location = new System.Drawing.Point(146, 59);
            this.cb4AM.Name = "cb4AM";
            this.cb4AM.Size = new System.Drawing.Size(26, 20);
            this.cb4AM.TabIndex = 149;
            this.cb4AM.Click += new System.EventHandler(this.cbGeneral_Click);
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(124, 43);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(26, 13);
            this.label9.Text = "3";
            this.label9.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // cb3AM
            // 
            this.cb3AM.Location = new System.Drawing.Point(126, 59);
            this.cb3AM.Name = "cb3AM";
            this.cb3AM.Size = new System.Drawing.Size(26, 20);
            this.cb3AM.TabIndex = 148;
            this.cb3AM.Click += new System.EventHandler(this.cbGeneral_Click);
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(104, 43);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(26, 13);
            this.label14.Text = "2";
            this.label14.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // cb2AM
            // 
            this.cb2AM.Location = new System.Drawing.Point(106, 59);
            this.cb2AM.Name = "cb2AM";
            this.cb2AM.Size = new System.Drawing.Size(26, 20);
            this.cb2AM.TabIndex = 147;
            this.cb2AM.Click += new System.EventHandler(this.cbGeneral_Click);
            // 
            // label28
            // 
            this.label28.Location = new System.Drawing.Point(84, 43);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(26, 13);
            this.label28.Text = "1";
            this.label28.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // cb1AM
            // 
            this.cb1AM.Location = new System.Drawing.Point(86, 59);
            this.cb1AM.Name = "cb1AM";
            this.cb1AM.Size = new System.Drawing.Size(26, 20);
            this.cb1AM.TabIndex = 146;
            this.cb1AM.Click += new System.EventHandler(this.cbGeneral_Click);
            // 
            // label29
            // 
            this.label29.Location = new System.Drawing.Point(65, 43);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(26, 13);
            this.label29.Text = "00";
            this.label29.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // cb12AM
            // 
            this.cb12AM.Enabled = false;
            this.cb12AM.Location = new System.Drawing.Point(66, 59);
            this.cb12AM.Name = "cb12AM";
            this.cb12AM.Size = new System.Drawing.Size(26, 20);
            this.cb12AM.TabIndex = 145;
            this.cb12AM.Click += new System.EventHandler(this.cbGeneral_Click);
            // 
            // lblSerialNumber
            // 
            this.lblSerialNumber.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblSerialNumber.Location = new System.Drawing.Point(0, 0);
            this.lblSerialNumber.Name = "lblSerialNumber";
            this.lblSerialNumber.Size = new System.Drawing.Size(232, 20);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.rbAll);
            this.panel3.Controls.Add(this.rbMonToFri);
            this.panel3.Controls.Add(this.rbSat);
            this.panel3.Controls.Add(this.rbFri);
            this.panel3.Controls.Add(this.rbThu);
            this.panel3.Controls.Add(this.rbWed);
            this.panel3.Controls.Add(this.rbTue);
            this.panel3.Controls.Add(this.rbMon);
            this.panel3.Controls.Add(this.rbSunday);
            this.panel3.Location = new System.Drawing.Point(0, 32);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(60, 179);
            // 
            // rbAll
            // 
            this.rbAll.Location = new System.Drawing.Point(7, 141);
            this.rbAll.Name = "rbAll";
            this.rbAll.Size = new System.Drawing.Size(50, 20);
            this.rbAll.TabIndex = 8;
            this.rbAll.TabStop = false;
            this.rbAll.Text = "All";
            // 
            // rbMonToFri
            // 
            this.rbMonToFri.Location = new System.Drawing.Point(7, 124);
            this.rbMonToFri.Name = "rbMonToFri";
            this.rbMonToFri.Size = new System.Drawing.Size(50, 20);
            this.rbMonToFri.TabIndex = 7;
            this.rbMonToFri.TabStop = false;
            this.rbMonToFri.Text = "M-F";
            // 
            // rbSat
            // 
            this.rbSat.Location = new System.Drawing.Point(7, 106);
            this.rbSat.Name = "rbSat";
            this.rbSat.Size = new System.Drawing.Size(50, 20);
            this.rbSat.TabIndex = 6;
            this.rbSat.TabStop = false;
            this.rbSat.Text = "Sat";
            // 
            // rbFri
            // 
            this.rbFri.Location = new System.Drawing.Point(7, 88);
            this.rbFri.Name = "rbFri";
            this.rbFri.Size = new System.Drawing.Size(50, 20);
            this.rbFri.TabIndex = 5;
            this.rbFri.TabStop = false;
            this.rbFri.Text = "Fri";
            // 
            // rbThu
            // 
            this.rbThu.Location = new System.Drawing.Point(7, 70);
            this.rbThu.Name = "rbThu";
            this.rbThu.Size = new System.Drawing.Size(50, 20);
            this.rbThu.TabIndex = 4;
            this.rbThu.TabStop = false;
            this.rbThu.Text = "Thu";
            // 
            // rbWed
            // 
            this.rbWed.Location = new System.Drawing.Point(7, 52);
            this.rbWed.Name = "rbWed";
            this.rbWed.Size = new System.Drawing.Size(50, 20);
            this.rbWed.TabIndex = 3;
            this.rbWed.TabStop = false;
            this.rbWed.Text = "Wed";
            // 
            // rbTue
            // 
            this.rbTue.Location = new System.Drawing.Point(7, 34);
            this.rbTue.Name = "rbTue";
            this.rbTue.Size = new System.Drawing.Size(50, 20);
            this.rbTue.TabIndex = 2;
            this.rbTue.TabStop = false;
            this.rbTue.Text = "Tue";
            // 
            // rbMon
            // 
            this.rbMon.Checked = true;
            this.rbMon.Location = new System.Drawing.Point(7, 16);
            this.rbMon.Name = "rbMon";
            this.rbMon.Size = new System.Drawing.Size(50, 20);
            this.rbMon.TabIndex = 1;
            this.rbMon.Text = "Mon";
            // 
            // rbSunday
            // 
            this.rbSunday.Location = new System.Drawing.Point(7, -2);
            this.rbSunday.Name = "rbSunday";
            this.rbSunday.Size = new System.Drawing.Size(50, 20);
            this.rbSunday.TabIndex = 0;
            this.rbSunday.TabStop = false;
            this.rbSunday.Text = "Sun";
            // 
            // tabLoggingDays
            // 
            this.tabLoggingDays.Controls.Add(this.lblLogDaysMessage);
            this.tabLoggingDays.Controls.Add(this.cbLeakConfTime);
            this.tabLoggingDays.Controls.Add(this.lblLeakConfHours);
            this.tabLoggingDays.Controls.Add(this.lblLeakConfDelay);
            this.tabLoggingDays.Controls.Add(this.cbLogStartTime);
            this.tabLoggingDays.Controls.Add(this.lblLogStTime);
            this.tabLoggingDays.Controls.Add(this.lblSat);
            this.tabLoggingDays.Controls.Add(this.chkSat);
            this.tabLoggingDays.Controls.Add(this.lblFri);
            this.tabLoggingDays.Controls.Add(this.chkFri);
            this.tabLoggingDays.Controls.Add(this.lblThu);
            this.tabLoggingDays.Controls.Add(this.chkThu);
            this.tabLoggingDays.Controls.Add(this.lblWed);
            this.tabLoggingDays.Controls.Add(this.chkWed);
            this.tabLoggingDays.Controls.Add(this.lblTue);
            this.tabLoggingDays.Controls.Add(this.chkTue);
            this.tabLoggingDays.Controls.Add(this.lblMon);
            this.tabLoggingDays.Controls.Add(this.chkMon);
            this.tabLoggingDays.Controls.Add(this.lblSun);
            this.tabLoggingDays.Controls.Add(this.chkSun);
            this.tabLoggingDays.Controls.Add(this.lblLoggingDays);
            this.tabLoggingDays.Location = new System.Drawing.Point(0, 0);
            this.tabLoggingDays.Name = "tabLoggingDays";
            this.tabLoggingDays.Size = new System.Drawing.Size(232, 220);
            this.tabLoggingDays.Text = "Logging Days";
            // 
            // lblLogDaysMessage
            // 
            this.lblLogDaysMessage.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblLogDaysMessage.Location = new System.Drawing.Point(0, 0);
            this.lblLogDaysMessage.Name = "lblLogDaysMessage";
            this.lblLogDaysMessage.Size = new System.Drawing.Size(232, 20);
            // 
            // cbLeakConfTime
            // 
            this.cbLeakConfTime.Items.Add("1");
            this.cbLeakConfTime.Items.Add("2");
            this.cbLeakConfTime.Items.Add("3");
            this.cbLeakConfTime.Items.Add("4");
            this.cbLeakConfTime.Items.Add("5");
            this.cbLeakConfTime.Location = new System.Drawing.Point(81, 166);
            this.cbLeakConfTime.Name = "cbLeakConfTime";
            this.cbLeakConfTime.Size = new System.Drawing.Size(76, 22);
            this.cbLeakConfTime.TabIndex = 95;
            // 
            // lblLeakConfHours
            // 
            this.lblLeakConfHours.Location = new System.Drawing.Point(161, 170);
            this.lblLeakConfHours.Name = "lblLeakConfHours";
            this.lblLeakConfHours.Size = new System.Drawing.Size(76, 20);
            this.lblLeakConfHours.Text = "Hours";
            // 
            // lblLeakConfDelay
            // 
            this.lblLeakConfDelay.Location = new System.Drawing.Point(1, 143);
            this.lblLeakConfDelay.Name = "lblLeakConfDelay";
            this.lblLeakConfDelay.Size = new System.Drawing.Size(236, 20);
            this.lblLeakConfDelay.Text = "Leak Confirmation Delay:";
            // 
            // cbLogStartTime
            // 
            this.cbLogStartTime.Items.Add("00:00");
            this.cbLogStartTime.Items.Add("01:00");
            this.cbLogStartTime.Items.Add("02:00");
            this.cbLogStartTime.Items.Add("03:00");
            this.cbLogStartTime.Items.Add("04:00");
            this.cbLogStartTime.Items.Add("05:00");
            this.cbLogStartTime.Items.Add("06:00");
            this.cbLogStartTime.Items.Add("07:00");
            this.cbLogStartTime.Items.Add("08:00");
            this.cbLogStartTime.Items.Add("09:00");
            this.cbLogStartTime.Items.Add("10:00");
            this.cbLogStartTime.Items.Add("11:00");
            this.cbLogStartTime.Items.Add("12:00");
            this.cbLogStartTime.Items.Add("13:00");
            this.cbLogStartTime.Items.Add("14:00");
            this.cbLogStartTime.Items.Add("15:00");
            this.cbLogStartTime.Items.Add("16:00");
            this.cbLogStartTime.Items.Add("17:00");
            this.cbLogStartTime.Items.Add("18:00");
            this.cbLogStartTime.Items.Add("19:00");
            this.cbLogStartTime.Items.Add("20:00");
            this.cbLogStartTime.Items.Add("21:00");
            this.cbLogStartTime.Items.Add("22:00");
            this.cbLogStartTime.Items.Add("23:00");
            this.cbLogStartTime.Location = new System.Drawing.Point(81, 51);
            this.cbLogStartTime.Name = "cbLogStartTime";
            this.cbLogStartTime.Size = new System.Drawing.Size(76, 22);
            this.cbLogStartTime.TabIndex = 93;
            this.cbLogStartTime.SelectedIndexChanged += new System.EventHandler(this.cbLogStartTime_SelectedIndexChanged);
            // 
            // lblLogStTime
            // 
            this.lblLogStTime.Location = new System.Drawing.Point(0, 28);
            this.lblLogStTime.Name = "lblLogStTime";
            this.lblLogStTime.Size = new System.Drawing.Size(240, 20);
            this.lblLogStTime.Text = "Logging Start Time:";
            // 
            // lblSat
            // 
            this.lblSat.Location = new System.Drawing.Point(169, 99);
            this.lblSat.Name = "lblSat";
            this.lblSat.Size = new System.Drawing.Size(20, 13);
            this.lblSat.Text = "S";
            this.lblSat.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // chkSat
            // 
            this.chkSat.Location = new System.Drawing.Point(166, 115);
            this.chkSat.Name = "chkSat";
            this.chkSat.Size = new System.Drawing.Size(26, 20);
            this.chkSat.TabIndex = 92;
            // 
            // lblFri
            // 
            this.lblFri.Location = new System.Drawing.Point(145, 99);
            this.lblFri.Name = "lblFri";
            this.lblFri.Size = new System.Drawing.Size(26, 13);
            this.lblFri.Text = "F";
            this.lblFri.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // chkFri
            // 
            this.chkFri.Location = new System.Drawing.Point(146, 115);
            this.chkFri.Name = "chkFri";
            this.chkFri.Size = new System.Drawing.Size(26, 20);
            this.chkFri.TabIndex = 91;
            // 
            // lblThu
            // 
            this.lblThu.Location = new System.Drawing.Point(126, 99);
            this.lblThu.Name = "lblThu";
            this.lblThu.Size = new System.Drawing.Size(26, 13);
            this.lblThu.Text = "T";
            this.lblThu.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // chkThu
            // 
            this.chkThu.Location = new System.Drawing.Point(126, 115);
            this.chkThu.Name = "chkThu";
            this.chkThu.Size = new System.Drawing.Size(26, 20);
            this.chkThu.TabIndex = 90;
            // 
            // lblWed
            // 
            this.lblWed.Location = new System.Drawing.Point(105, 99);
            this.lblWed.Name = "lblWed";
            this.lblWed.Size = new System.Drawing.Size(26, 13);
            this.lblWed.Text = "W";
            this.lblWed.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // chkWed
            // 
            this.chkWed.Location = new System.Drawing.Point(106, 115);
            this.chkWed.Name = "chkWed";
            this.chkWed.Size = new System.Drawing.Size(26, 20);
            this.chkWed.TabIndex = 89;
            // 
            // lblTue
            // 
            this.lblTue.Location = new System.Drawing.Point(85, 99);
            this.lblTue.Name = "lblTue";
            this.lblTue.Size = new System.Drawing.Size(26, 13);
            this.lblTue.Text = "T";
            this.lblTue.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // chkTue
            // 
            this.chkTue.Location = new System.Drawing.Point(86, 115);
            this.chkTue.Name = "chkTue";
            this.chkTue.Size = new System.Drawing.Size(26, 20);
            this.chkTue.TabIndex = 88;
            // 
            // lblMon
            // 
            this.lblMon.Location = new System.Drawing.Point(65, 99);
            this.lblMon.Name = "lblMon";
            this.lblMon.Size = new System.Drawing.Size(26, 13);
            this.lblMon.Text = "M";
            this.lblMon.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // chkMon
            // 
            this.chkMon.Location = new System.Drawing.Point(66, 115);
            this.chkMon.Name = "chkMon";
            this.chkMon.Size = new System.Drawing.Size(26, 20);
            this.chkMon.TabIndex = 87;
            // 
            // lblSun
            // 
            this.lblSun.Location = new System.Drawing.Point(46, 99);
            this.lblSun.Name = "lblSun";
            this.lblSun.Size = new System.Drawing.Size(26, 13);
            this.lblSun.Text = "S";
            this.lblSun.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // chkSun
            // 
            this.chkSun.Location = new System.Drawing.Point(46, 115);
            this.chkSun.Name = "chkSun";
            this.chkSun.Size = new System.Drawing.Size(26, 20);
            this.chkSun.TabIndex = 86;
            // 
            // lblLoggingDays
            // 
            this.lblLoggingDays.Location = new System.Drawing.Point(2, 78);
            this.lblLoggingDays.Name = "lblLoggingDays";
            this.lblLoggingDays.Size = new System.Drawing.Size(235, 20);
            this.lblLoggingDays.Text = "Logging Days:";
            // 
            // patroller2DataSetBindingSource
            // 
            this.patroller2DataSetBindingSource.DataSource = this.patroller2DataSet;
            this.patroller2DataSetBindingSource.Position = 0;
            // 
            // patroller2DataSet
            // 
            this.patroller2DataSet.DataSetName = "Patroller2DataSet";
            this.patroller2DataSet.Prefix = AppResource.String1;
            this.patroller2DataSet.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // areaTableAdapter
            // 
            this.areaTableAdapter.ClearBeforeFill = true;
            // 
            // permalogTableAdapter
            // 
            this.permalogTableAdapter.ClearBeforeFill = true;
            // 
            // liftAndShiftBindingSource
            // 
            this.liftAndShiftBindingSource.DataMember = "LiftAndShift";
            this.liftAndShiftBindingSource.DataSource = this.patroller2DataSet;
            // 
            // liftAndShiftTableAdapter
            // 
            this.liftAndShiftTableAdapter.ClearBeforeFill = true;
            // 
            // FormLiftAndShift
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.tbcLiftAndShift);
            this.Controls.Add(this.stbStatusBar);
            this.KeyPreview = true;
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "FormLiftAndShift";
            this.Text = "Lift + Shift";
            this.Load += new System.EventHandler(this.FormLiftAndShift_Load);
            this.Activated += new System.EventHandler(this.FormLiftAndShift_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FormLiftAndShift_Closing);
            ((System.ComponentModel.ISupportInitialize)(this.areaBindingSource)).EndInit();
            this.tbcLiftAndShift.ResumeLayout(false);
            this.tabMain.ResumeLayout(false);
            this.tbpShift.ResumeLayout(false);
            this.tabOptions.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.tabPatrolWindow.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.tabLoggingDays.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.patroller2DataSetBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.patroller2DataSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.liftAndShiftBindingSource)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// BeginInvoke queues the update and returns at once, so the comms thread does not wait for
        /// the UI.
        /// </summary>
        private void ConnectionEvent(object sender, ConnectionEventArgs args)
        {
            this.BeginInvoke(new ConnectionHandler(UpdateConnectionStatus), new object[] { args });
        }

        /// <summary>
        /// Starts the shared state machine thread in LeakPatrol mode; menuItem1_Click and the tab
        /// handler start it the same way.
        /// </summary>
        private void StartMessageThread()
        {
            CStateMachine.Instance.StartThread(CStateMachine.StateEnum.LeakPatrol);
        }
        
        //New message from Logger Comms (Statemachine) thread
        private void NewMessage(object sender, SMEventArgs smeArgs)
        {

            // Invoke blocks the state machine thread until UpdateForm has run on the UI thread.
            this.Invoke(new SMMessageHandler(UpdateForm), new object[] { smeArgs });

        }

        //New message from Message Interface (comms) thread (contains actual logger messages)
        private void NewMessage(object sender, ReadEventArgs args)
        {
            // A NullReferenceException from the invoke or from Chirp is swallowed so that it does
            // not propagate into the comms thread.
            try
            {
                this.Invoke(new MHandler(Chirp), new object[] { args });
            } catch (NullReferenceException)
            {
            }
        }
        /// <summary>
        /// Event fires whenever there is update from the GPS
        /// </summary>
        /// <param name="sender">Object in which started the event</param>
        /// <param name="e">Event arguments</param>
        private void GPSSingleton_gpsEvent(object sender, InterpreterEventArgs e)
        {
            // Invoke marshals each GPS event to UpdateGpsInfo; the handler is attached in Load
            // only when GPS initialised, and detached in Closing.
            this.Invoke(new gpsMessageHandler(UpdateGpsInfo), new object[] { e });
        }
        //Parse the reading as required.
        //This section changes the status and sets the update status to the LED status.
        private void Chirp(ReadEventArgs args)
        {
            // Only frames whose fourth byte is 0x2d and that are longer than 10 bytes are handled.
            // The serial is rebuilt from bytes 7 to 9, and byte 17 carries the LED status: 0x00
            // and 0x01 map to the off and on texts, anything else to a default text.
            if (args.completeBytes[3] == 0x2d &&
                args.completeBytes.Length > 10)
            {
                // Three serial bytes, high first, converted to the text form that is compared
                // against PPlus.ToString.
                byte[] b = new byte[3] { args.completeBytes[7], args.completeBytes[8], args.completeBytes[9] };
                string serNum = CUtility.Instance.BytesToSerial(b);
                bool found = false;
                int i = 0;
                string ledState = "";
                // Looks up the LED entry by args.serialNumber; after the loop i is the index of
                // the match, or the list count when none matched.
                foreach (frmPatrol.PermalogLEDStatus p in _stackLEDStatusLogs)
                {
                    if (p.Serial == args.serialNumber)
                    {
                        found = true;
                        break;
                    }
                    ++i;
                }
                // First message from this logger: record its status and time and always produce a
                // status text.
                if (!found)
                {
                    frmPatrol.PermalogLEDStatus p = new frmPatrol.PermalogLEDStatus(args.serialNumber);
                    p.Status = args.completeBytes[17];
                    p.Time = DateTime.Now;
                    _stackLEDStatusLogs.Add(p);
                    if (p.Status == 0x00)
                    {
                        ledState = CResourceHandler.Instance.NameText("Eng_ProdList_TestLEDOff");
                    }
                    else if (p.Status == 0x01)
                    {
                        ledState = CResourceHandler.Instance.NameText("Eng_ProdList_TestLEDOn");
                    }
                    else
                    {
                        ledState = CResourceHandler.Instance.NameText("L_S_LED_Default_Str");
                    }
                }
                else
                {
                    // Known logger: the text is produced only when the status byte changed, so an
                    // unchanged status leaves ledState empty and the label ends after the received
                    // text.
                    if (_stackLEDStatusLogs[i].Status != args.completeBytes[17])
                    {
                        _stackLEDStatusLogs[i].Status = args.completeBytes[17];
                        if (_stackLEDStatusLogs[i].Status == 0x00)
                        {
                            ledState = CResourceHandler.Instance.NameText("Eng_ProdList_TestLEDOff");
                        }
                        else if (_stackLEDStatusLogs[i].Status == 0x01)
                        {
                            ledState = CResourceHandler.Instance.NameText("Eng_ProdList_TestLEDOn");
                        }
                        else
                        {
                            ledState = CResourceHandler.Instance.NameText("L_S_LED_Default_Str");
                        }
                    }
                }
                // Shown for every handled frame, whichever tab is active.
                lblStatus.Text = serNum + " " + CResourceHandler.Instance.NameText("LS_Recieved_Str") + " " + ledState;

                // Lifting happens only while the main tab (index 0) is selected and the serial
                // belongs to the loaded list.
                if (tbcLiftAndShift.SelectedIndex == 0)
                {
                    if (SerialInDMA(serNum))
                    {
                        if (_modeLS)
                        {
                            // _allowLift becomes true only when an area is picked in cbDMA in lift
                            // mode and is reset when the main tab is reselected, so messages
                            // before a selection change nothing.
                            if (_allowLift)
                            {
                                // Marking lifted and redrawing happen on every message from the
                                // logger, while the steps below run once per new serial.
                                SetLiftedStatus(serNum);
                                SetLiftScreen();

                                // Runs only for a serial different from the previous one: messages
                                // from 00001234, 00001234, 00005678 run the steps for the first
                                // and third only.
                                if (_currentSerial.CompareTo(serNum) != 0)
                                {
                                    _currentSerial = serNum;

                                    // Appends a lift stamp to the logger's additional info unless
                                    // it already holds one.
                                    if (CConfigPersisted.LSAddTimestamp)
                                        AddTimestamp(long.Parse(serNum), false);

                                    if (CConfigPersisted.LSClearLsInfo)
                                        ClearLevelAndSpread(serNum);

                                    // One setup frame covers both the sleep and the logger setup
                                    // options; Multisetup sets the flag bits for each.
                                    if (CConfigPersisted.LSSleep || CConfigPersisted.LSSetupLoggers)
                                        Multisetup(serNum);
                                }

                                // When no deployed loggers remain the area is exported once;
                                // _exportedFlag then blocks repeats until LoadLiftDMA resets it.
                                // _bLSForceExportLatest, set in Activated, is passed both as
                                // latest-only and as exclude-without-GPS.
                                if (_numberOfLoggersLeft == 0 && !_exportedFlag)
                                {
                                    ExportData(cbDMA.Text, false, _bLSForceExportLatest, _bLSForceExportLatest);
                                    _exportedFlag = true;
                                }
                            }
                        }//Fast Patrol
                        else
                        {
                            // Fast patrol only marks the logger lifted and refreshes; no commands
                            // are sent.
                            SetLiftedStatus(serNum);
                            SetLiftScreen();
                        }
                    }
                }
            }
        }

        public void UpdateConnectionStatus(ConnectionEventArgs args)
        {
            // args.status true means connected; the connected device text is appended in both
            // cases.
            if (args.status)
            {
                stbStatusBar.Text = CResourceHandler.Instance.NameText("Msg_Connected") + CMessageInterface.Instance.ConnectedDevice;
            }
            else
            {
                stbStatusBar.Text = CResourceHandler.Instance.NameText("Msg_Not_Connected") + CMessageInterface.Instance.ConnectedDevice;
            }
        }
        //Update form with message from the StateMachine (singleton)
        public void UpdateForm(SMEventArgs smeArgs)
        {
            // Only connection messages, recognised by their localised prefix, reach the status
            // bar; other state machine messages are ignored here.
            if (smeArgs.message.StartsWith(CResourceHandler.Instance.NameText("Msg_Connected")) ||
                smeArgs.message.StartsWith(CResourceHandler.Instance.NameText("Msg_Not_Connected")))
            {
                stbStatusBar.Text = smeArgs.message;
            }
        }
        //Update form with message from the GPS Interp (singleton)

        public void UpdateGpsInfo(InterpreterEventArgs e)
        {
            // Each position event advances the star string from one to six stars and then wraps:
            // counts 0 to 5 give * up to ******, and the next event shows * again.
            if (e.eventType == EventType.PositionInfo)
            {
                string loadingStr = "";
                if (FormLiftAndShift.gpsDataCount == 0)
                {
                    loadingStr = "*";
                    FormLiftAndShift.gpsDataCount++;
                }
                else if (FormLiftAndShift.gpsDataCount == 1)
                {
                    loadingStr = "**";
                    FormLiftAndShift.gpsDataCount++;
                }
                else if (FormLiftAndShift.gpsDataCount == 2)
                {
                    loadingStr = "***";
                    FormLiftAndShift.gpsDataCount++;
                }
                else if (FormLiftAndShift.gpsDataCount == 3)
                {
                    loadingStr = "****";
                    FormLiftAndShift.gpsDataCount++;
                }
                else if (FormLiftAndShift.gpsDataCount == 4)
                {
                    loadingStr = "*****";
                    FormLiftAndShift.gpsDataCount++;
                }
                else
                {
                    loadingStr = "******";
                    FormLiftAndShift.gpsDataCount = 0;
                }
                // The resource text has '$' replaced by spaces before the stars are appended.
                lblGpsStatus.Text = CResourceHandler.Instance.NameText("L_S_GPS_ReceivingData_Str").Replace('$', ' ') + loadingStr;
                // Writing the fix text fires tbNewAddr2_TextChanged, which, with GPS deploy on,
                // enables the update button only if the text parses as latitude/longitude.
                this.tbNewAddr2.Text = e.message;

            }
            else if (e.eventType == EventType.DetectionInfo)
            {
                lblGpsStatus.Text = CResourceHandler.Instance.NameText("L_S_GPS_Unknown_Str");
            }
            else if (e.eventType == EventType.FixInfo)
            {
                // A fix event sets the counter to 1, so the next position event shows two stars.
                FormLiftAndShift.gpsDataCount = 1;
                lblGpsStatus.Text = CResourceHandler.Instance.NameText("L_S_GPS_Unknown_Str");
            }
            else
            {

                lblGpsStatus.Text = CResourceHandler.Instance.NameText("L_S_GPS_Unknown_Str");
            }
        }
        //Is the serial number in the currently loaded list
        private bool SerialInDMA(string serial)
        {
            // Linear scan comparing text; the serial must be in the eight-digit padded form, so
            // "1234" never matches the entry shown as 00001234. An empty list returns false.
            if (_deployList.Count > 0)
            {
                foreach (FormLiftAndShift.PPlus p in _deployList)
                {
                    if (serial == p.ToString())
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Export is disabled while the confirmation is open and enabled again afterwards, whatever
        /// the answer.
        /// </summary>
        private void btnReloadDMA_Click(object sender, EventArgs e)
        {
            mitemExport.Enabled = false;
            DialogResult dr = MessageBox.Show(CResourceHandler.Instance.NameText("LS_ReloadDMA_Str"), CResourceHandler.Instance.NameText("LS_Reload_Str"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            if (dr == DialogResult.Yes)
            {
                // ReloadLSTable branches on the selected tab; this button sits on the main tab, so
                // it takes the index 0 branch.
                if (!string.IsNullOrEmpty(cbDMA.Text))
                {
                    ReloadLSTable(cbDMA.Text);
                }
                else
                {
                    MessageBox.Show(CResourceHandler.Instance.NameText("L_S_Pls_SelDMA_Str"));
                }
                // Redraws list and counters even when no area was chosen.
                SetLiftScreen();
            }
            mitemExport.Enabled = true;
        }
        #endregion
        #region Form event
        /// <summary>
        /// Index 0 is the prompt entry. In lift mode choosing an area loads it through LoadLiftDMA
        /// and allows lifting; in fast patrol it loads every Permalog row for the area and shows it
        /// at once.
        /// </summary>
        private void cbDMA_SelectedIndexChanged(object sender, EventArgs e)
            {
                //reload setting from database
                if (cbDMA.SelectedIndex != 0)
                {
                    if (_modeLS)
                    {
                        // Export becomes available before LoadLiftDMA, which may disable it again
                        // if no logger is planned.
                        mitemExport.Enabled = true;
                        LoadLiftDMA(cbDMA.Text);
                        _allowLift = true;
                    }
                    else //Fast Patrol
                    {
                        LoadNewDma(cbDMA.Text);
                        SetLiftScreen();
                        mitemExport.Enabled = true;
                    }
                }
                else
                {
                    // Selecting the prompt, as the tab handler does, disables the export menu.
                    mitemExport.Enabled = false;
                }
            }
            #endregion
        /// <summary>
        /// Load deployment data when switching to a new DMA or the application
        /// has restarted after premature closing.
        /// </summary>
        /// <param name="dmaName">Name of DMA</param>
        private void LoadLiftDMA(string dmaName)
        {
            // Works only after Load and on the main tab; the chosen area is saved under
            // LSCurrentLiftDma, the setting GetAndSetCurrentDma reads back.
            if (!_firstRun && tbcLiftAndShift.SelectedIndex == 0)
            {
                //If lift and shift -- store last used dma for use next time.
                Services.SetAppSetting("LSCurrentLiftDma", dmaName);
                if (_modeLS)
                {
                    if (!String.IsNullOrEmpty(dmaName))
                    {
                        LoadDeployData(dmaName);
                        //Checking for loggers that may be planned for deployment.
                        if (_deployList.Count > 0)
                        {
                            // _exportedFlag starts true, nothing to export, and becomes false when
                            // any logger marked "T" is not yet lifted, which lets Chirp export
                            // once the count reaches zero. anyPlanned records whether any "T"
                            // exists at all.
                            bool anyPlanned = false;
                            //Reset export
                            _exportedFlag = true;
                            //Are they really planned?
                            foreach (FormLiftAndShift.PPlus p in _deployList)
                            {
                                // "T" in the letter code marks a logger planned for lifting.
                                if (p.DeployedStatus.CompareTo("T") == 0)
                                    anyPlanned = true;

                                if (!p.Lifted && p.DeployedStatus.CompareTo("T") == 0)
                                {
                                    _exportedFlag = false;
                                }
                            }
                            // With no planned logger the user is told, and export is disabled once
                            // the box is acknowledged.
                            if (!anyPlanned)
                            {
                                DialogResult dr = MessageBox.Show(CResourceHandler.Instance.NameText("L_S_NoLoggersDeployedinSelDMA_Str"), CResourceHandler.Instance.NameText("L_S_Lift_Msg_Str"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                                if (dr == DialogResult.OK)
                                {
                                    mitemExport.Enabled = false;
                                }
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show(CResourceHandler.Instance.NameText("L_S_Pls_SelDMA_Str"));
                    }
                }
                else //Fast patrol
                {
                    // The fast patrol branch loads the same table without the planned check.
                    LoadDeployData(dmaName);
                }
                // Redraws even when the area name was empty.
                SetLiftScreen();
            }
        }
        /// <summary>
        /// Update fields and control elements on main screens up to suit the
        /// processing required.
        /// </summary>
        private void SetLiftScreen()
        {
            //Equate deployList to lstDMAData
            UpdateListView();

            //Set up the required fields.
                int loggersInDMA = _deployList.Count;
                // In lift mode remaining equals the loggers still Deployed, because
                // SetLiftedStatus clears Deployed: 10 in the area, 6 deployed, 2 of those lifted
                // shows 10 and 4. In fast patrol everything counts as deployed, so 10 loggers with
                // 3 lifted shows 10 and 7.
                int lifted = 0;
                int loggersRemaining = 0;
                int deployed = 0;
                if (_modeLS)
                {
                    foreach (PPlus p in _deployList)
                    {
                        if (p.Lifted)
                        {
                            ++lifted;
                        }
                        if (p.Deployed)
                        {
                            ++deployed;
                        }
                    }
                }
                else
                {
                    deployed = loggersInDMA;
                    foreach (PPlus p in _deployList)
                    {
                        if (p.Lifted)
                        {
                            ++lifted;
                        }
                    }
                }
                if (_modeLS)
                {
                    // Only lift mode keeps the count, for Chirp's automatic export.
                    _numberOfLoggersLeft = loggersRemaining = deployed;
                }
                else
                {
                    loggersRemaining = deployed - lifted;
                }
                lblLoggersInDMA.Text = loggersInDMA.ToString();
                lblLoggersRemaining.Text = loggersRemaining.ToString();
        }
        /// <summary>
        /// When not connected the state machine thread is stopped before connecting; it is then
        /// started again in every case.
        /// </summary>
        private void menuItem1_Click(object sender, EventArgs e)
        {
            if (!CMessageInterface.Instance.ConnectionStatus)
            {
                CStateMachine.Instance.StopThread();
                Connect();
            }
            //Logger state machine thread
            CStateMachine.Instance.StartThread(CStateMachine.StateEnum.LeakPatrol);
        }
        
        /// <summary>
        /// Connects only when not already connected, and resets the cursor afterwards.
        /// </summary>
        private void Connect()
        {
            string errorMessage = "";
            if (!CMessageInterface.Instance.ConnectionStatus)
            {
                CMessageInterface.Instance.Connect(ref errorMessage);
            }
            Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// Sends five frames to one logger: four 22-byte frames with command bytes 0x0a to 0x0d and
        /// fourteen zero data bytes, then an 11-byte frame with command 0x09 and three zero bytes.
        /// Each write happens only if the link is up at that moment, so a drop part-way sends only
        /// the earlier frames.
        /// </summary>
        private void ClearLevelAndSpread(string serial)
        {
            byte[] memClear = new byte[22];
            memClear[0] = 0x7a;//Prefix
            memClear[1] = 0xCA;//Prefix
            // The serial goes out as three bytes, high first: "00123456" is 123456 = 0x01E240,
            // giving 0x01, 0xE2, 0x40. Only the low 24 bits fit, so serials above 16777215 lose
            // their top bits.
            int temp = int.Parse(serial);
            memClear[2] = (byte)(temp >> 16);//SerialNumber
            memClear[3] = (byte)(temp >> 8);//SerialNumber
            memClear[4] = (byte)(temp);//SerialNumber
            #region 0
            memClear[5] = 0x0a;//Command Byte
            memClear[6] = 0x00;//Command Data
            memClear[7] = 0x0e;//Command Length (Not Used)
            // The data area is zeroed before each send; only byte 5 changes between the first four
            // frames.
            for (int i = 8; i < 22; ++i)
            {
                memClear[i] = 0x00;
            }
            if (CMessageInterface.Instance.ConnectionStatus)
            {
                CMessageInterface.Instance.Write(memClear);
            }
            #endregion
            #region 1
            memClear[5] = 0x0b;//Command Byte
            for (int i = 8; i < 22; ++i)
            {
                memClear[i] = 0x00;
            }
            if (CMessageInterface.Instance.ConnectionStatus)
            {
                CMessageInterface.Instance.Write(memClear);
            }
            #endregion
            #region 2
            memClear[5] = 0x0c;//Command Byte
            for (int i = 8; i < 22; ++i)
            {
                memClear[i] = 0x00;
            }
            if (CMessageInterface.Instance.ConnectionStatus)
            {
                CMessageInterface.Instance.Write(memClear);
            }
            #endregion
            #region 3
            memClear[5] = 0x0d;//Command Byte
            for (int i = 8; i < 22; ++i)
            {
                memClear[i] = 0x00;
            }
            if (CMessageInterface.Instance.ConnectionStatus)
            {
                CMessageInterface.Instance.Write(memClear);
            }
            #endregion
            // A new, shorter buffer for the last frame; its serial bytes are encoded the same way.
            memClear = new byte[11];
            memClear[0] = 0x7a;//Prefix
            memClear[1] = 0xCA;//Prefix
            temp = int.Parse(serial);
            memClear[2] = (byte)(temp >> 16);//SerialNumber
            memClear[3] = (byte)(temp >> 8);//SerialNumber
            memClear[4] = (byte)(temp);//SerialNumber
            memClear[5] = 0x09;
            memClear[6] = 0x00;
            memClear[7] = 0x03;
            for (int i = 8; i < 11; ++i)
            {
                memClear[i] = 0x00;
            }
            if (CMessageInterface.Instance.ConnectionStatus)
            {
                CMessageInterface.Instance.Write(memClear);
            }
        }
        //should be obsolete now
        private void LoggerSetup(string serial)
        {
            // Builds a 29-byte frame with header 0x92, 0x07, the 3-byte serial, command 0x08 and
            // zeros in bytes 8 to 28, written only when connected.
            byte[] ls = new byte[29];
            ls[0] = 0x92;
            ls[1] = 0x07;
            int temp = int.Parse(serial);
            //SerialNumber
            ls[2] = (byte)(temp >> 16);
            ls[3] = (byte)(temp >> 8);
            ls[4] = (byte)(temp);
            ls[5] = 0x08;//Command Byte
            ls[6] = 0x7f;//Command Data
            ls[7] = 0x08;
            // Steps of three from 8 reach 26, so the last pass writes bytes 26 to 28 and stays
            // inside the array.
            for (int i = 8; i < 29; i += 3)
            {
                ls[i] = 0x00;
                ls[i + 1] = 0x00;
                ls[i + 2] = 0x00;
            }
            if (CMessageInterface.Instance.ConnectionStatus)
                CMessageInterface.Instance.Write(ls);
        }
        /// <summary>
        /// Reads a List&lt;string[]&gt; from XML into _permalogList. With opening true it reads
        /// LiftAndShift.xml and takes the area from column 4 of the first row; otherwise it reads
        /// ls plus _currentDMA plus .xml. Returns false, leaving the list as it was, when the file
        /// is missing or empty.
        /// </summary>
        private bool DeSerializePatrolData(bool opening)
        {
            XmlSerializer ser = new XmlSerializer(typeof(List<string[]>));
            // The folder of the executing assembly, taken from its CodeBase, holds every file this
            // form reads or writes.
            string appPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase);
            string gpsFilePathName = string.Empty;

            if (opening)
            {
                gpsFilePathName = appPath + "\\LiftAndShift.xml";
            }
            else
            {
                gpsFilePathName = appPath + "\\ls" + _currentDMA + ".xml";
            }
            FileInfo fiD = new FileInfo(gpsFilePathName);
            if (!fiD.Exists)
            {
                return false;
            }
            if (fiD.Length == 0)
            {
                return false;
            }

            if (fiD.Exists)
            {
                System.IO.Stream stream = new System.IO.FileStream(gpsFilePathName, System.IO.FileMode.Open);
                _permalogList = (List<string[]>)ser.Deserialize(stream);

                if (opening && _permalogList.Count != 0)
                {
                    // Element [0][4] of the first stored row is taken as the area name.
                    _currentDMA = _permalogList[0][4];
                }
                stream.Close();
            }

            Cursor.Current = Cursors.Default;
            return true;
        }

        #region Form event
        /// <summary>
        /// Stops the state machine thread first so no further messages are invoked onto a closing
        /// form, then removes the three singleton handlers; removing with new delegate instances
        /// works because delegates compare by target and method. Settings are saved and GPS stopped
        /// afterwards.
        /// </summary>
        private void FormLiftAndShift_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            CStateMachine.Instance.StopThread();
            CStateMachine.Instance.OnSMMessage -= new CStateMachine.SMMessageEventHandler(NewMessage);
            //message unpack unbind
            CMessageInterface.Instance.completeMessage -= new CompleteMessageEventHandler(NewMessage);
            //Connection event
            CMessageInterface.Instance.connectionEvent -= new ConnectionEventHandler(ConnectionEvent);
            Cursor.Current = Cursors.Default;

            // Persists start time, logging days, delay and patrol windows to LiftAndShift.bin.
            SaveSettings();

            //exiting application.
            Cursor.Current = Cursors.WaitCursor;
            Cursor.Current = Cursors.Default;

            // GPS is stopped only if it is running; the handler is removed in any case.
            if (GPSSingleton.GpsState == ExecutionState.Executing)
            {
                GPSSingleton.StopGPS();
            }

            GPSSingleton.gpsEvent -= new GPSEventHandler(this.GPSSingleton_gpsEvent);
        }
        #endregion
        #region Form event
        /// <summary>
        /// Order matters: the area lists are filled before LoadSettings, controls on the two setup
        /// tabs are disabled before Activated re-enables them per configuration, _allowTabEvent is
        /// set before SelectedIndex changes so the tab handler runs, and _firstRun is cleared last
        /// so area events raised during setup are ignored.
        /// </summary>
        private void FormLiftAndShift_Load(object sender, EventArgs e)
        {
            // The new table is replaced by the one GetDmas returns; it feeds both the bound shift
            // combo and the hand-filled main combo.
            Patroller2DataSet.AreaDataTable dt = new Patroller2DataSet.AreaDataTable();
            dt = CDatabase.Instance.GetDmas();
            areaBindingSource.DataSource = dt;
            cbDMA.Items.Clear();
            // Prompt entry at index 0, so area names start at index 1.
            cbDMA.Items.Add(CResourceHandler.Instance.NameText("L_S_Select_DMA_Str"));
            foreach (Patroller2DataSet.AreaRow row in dt)
            {
                cbDMA.Items.Add(row["DMA"].ToString());
            }
            cbDMA.DisplayMember = "DMA";
            //Load preferences
            LoadSettings();

            //Get the BT active if required.
            if (CConfigPersisted.GPSDeploy & _modeLS) //Start GPS if used.
            {
                // GPS runs only in lift mode with GPS deploy configured, and the event is attached
                // only when initialisation succeeded.
                GPSInterface.GPSSingleton.StartGPS(false);

                if (GPSSingleton.b_GPSInitialised)
                {
                    if (GPSSingleton.ConnectedStatus == GPSInterface.ConnectionStatus.Connected)
                    {
                        lblGpsStatus.Text = CResourceHandler.Instance.NameText("L_S_or_Deploy_GPS_Initialising_Str");
                    }
                    GPSSingleton.gpsEvent += new GPSEventHandler(this.GPSSingleton_gpsEvent);
                }
                else
                {
                    lblGpsStatus.Text = CResourceHandler.Instance.NameText("L_S_GPS_FailedToInitialise_Str");
                }
            }
            else
            {
                // Fast patrol, or GPS deploy off, just reports GPS as disabled.
                lblGpsStatus.Text = CResourceHandler.Instance.NameText("L_S_GPS_Disabled_Str");
            }
            //set combobox default value if no setting previously provided.
            if (cbLogStartTime.SelectedIndex < 0) cbLogStartTime.SelectedIndex = 0;// "Sel.time";
            // Fallback when LoadSettings found no data: the first entry of each combo.
            if (cbLeakConfTime.SelectedIndex < 0) cbLeakConfTime.SelectedIndex = 0;// "Sel.time";

            // Both setup tabs start disabled; FormLiftAndShift_Activated enables them when
            // LSSetupLoggers is on.
            for (int l = 0; l < tabPatrolWindow.Controls.Count; ++l)
            {
                tabPatrolWindow.Controls[l].Enabled = false;
            }
            for (int l = 0; l < tabLoggingDays.Controls.Count; ++l)
            {
                tabLoggingDays.Controls[l].Enabled = false;
            }

            if (_modeLS)
            {
                // Pages 3 and 4 are the patrol window and logging days tabs; removing index 3
                // twice removes both when logger setup is off.
                if (tbcLiftAndShift.TabPages.Count > 3)
                {
                    if (!CConfigPersisted.LSSetupLoggers)
                    {
                        tbcLiftAndShift.TabPages.RemoveAt(3);
                        tbcLiftAndShift.TabPages.RemoveAt(3);
                    }
                }
                // Auto increment shows Back and Skip and makes the serial box read-only; otherwise
                // serials are typed.
                if (CConfigPersisted.LSAutoInc)
                {
                    SetControls(ControlState.AutoIncrementOn);
                }
                else
                {
                    SetControls(ControlState.AutoIncrementOff);
                }
                btnReloadDMA.Visible = false;
                _allowTabEvent = true;
                // Lift mode opens on the shift tab; the tab handler then stops the state machine
                // thread.
                tbcLiftAndShift.SelectedIndex = 1;
                tbSerial.Focus();
            }
            else
            {
                // Fast patrol keeps only the main tab, removing pages from the end so indexes stay
                // valid.
                for (int index = tbcLiftAndShift.TabPages.Count - 1; index > 0; index--)
                {
                    tbcLiftAndShift.TabPages.RemoveAt(index);
                }
                _allowTabEvent = true;
                // Selecting the prompt raises the main combo handler, which disables export until
                // an area is chosen.
                cbDMA.SelectedIndex = 0;
            }
            //Reset first run flag
            _firstRun = false;
            //Mono raises no Activated without a window manager: set the menu and tabs up here too
            FormLiftAndShift_Activated(sender, e);
        }

        /// <summary>
        /// Reads the area saved under LSCurrentLiftDma or LSCurrentShiftDma, searches the bound
        /// rows of cbShiftDMA for that name and, when found, selects that index in cbDMA for Lift
        /// or cbShiftDMA for Shift. Returns the matched name, or empty when nothing matched; an
        /// empty combo shows a message instead.
        /// </summary>
        private string GetAndSetCurrentDma(LSMode lsMode)
        {
            string currentDma = String.Empty;
            if (lsMode == LSMode.Lift)
            {
                string lSPreviousDma = Services.GetAppSetting("LSCurrentLiftDma");
                if (cbDMA.Items.Count > 0)
                {
                    bool found = false;
                    int index = 0;
                    string dma = string.Empty;
                    foreach (DataRowView row in cbShiftDMA.Items)
                    {
                        dma = (string)row.Row["DMA"];
                        // A missing setting (null) never matches, since CompareTo(null) returns 1.
                        if (dma.CompareTo(lSPreviousDma) == 0)
                        {
                            currentDma = dma;
                            found = true;
                            break;
                        }
                        ++index;
                    }
                    if (found)
                    {
                        cbDMA.SelectedIndex = index;
                    }
                }
                else
                {
                    MessageBox.Show(CResourceHandler.Instance.NameText("L_S_NoAvailDMA_Str"));
                }
            }
            else //Shift
            {
                string lSPreviousDma = Services.GetAppSetting("LSCurrentShiftDma");
                if (cbShiftDMA.Items.Count > 0)
                {
                    bool found = false;
                    int index = 0;
                    string dma = string.Empty;
                    foreach (DataRowView row in cbShiftDMA.Items)
                    {
                        dma = (string)row.Row["DMA"];
                        if (dma.CompareTo(lSPreviousDma) == 0)
                        {
                            currentDma = dma;
                            found = true;
                            break;
                        }
                        ++index;
                    }
                    if (found)
                    {
                        cbShiftDMA.SelectedIndex = index;
                    }
                }
                else
                {
                    MessageBox.Show(CResourceHandler.Instance.NameText("L_S_NoAvailDMA_Str"));
                }
            }
            return currentDma;
        }
        /// <summary>
        /// Writes a fixed 24-byte record: byte 0 the start-time index times 4, byte 1 day bits Sun
        /// 0x01 through Sat 0x40, byte 2 the delay index times 4, then bytes 3 to 23 as seven
        /// 3-byte windows, Sunday first, high byte first. ParseLoggingDays and ParsePatrolWindow
        /// read the same layout.
        /// </summary>
        private void SaveSettings()
        {
            byte[] configData = new byte[24];
            string appPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase);
            string gpsFilePathName = appPath + "\\LiftAndShift.bin";

            // OpenOrCreate writes over the start of an existing file; the record is always 24
            // bytes.
            System.IO.FileStream fileStream = new System.IO.FileStream(gpsFilePathName, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Write);
            BinaryWriter bw = new BinaryWriter(fileStream);
            // For example 02:00 is index 2 and is stored as 8.
            configData[0] = (byte)(cbLogStartTime.SelectedIndex * 4);
            if (chkSun.Checked)
                configData[1] |= 0x01;
            if (chkMon.Checked)
                configData[1] |= 0x02;
            if (chkTue.Checked)
                configData[1] |= 0x04;
            if (chkWed.Checked)
                configData[1] |= 0x08;
            if (chkThu.Checked)
                configData[1] |= 0x10;
            if (chkFri.Checked)
                configData[1] |= 0x20;
            if (chkSat.Checked)
                configData[1] |= 0x40;
            configData[2] = (byte)(cbLeakConfTime.SelectedIndex * 4);
            // An unselected combo has index -1, and (byte)(-1 * 4) is 0xFC; if either value is
            // that, both bytes fall back to 0.
            if (configData[0] == 0xfc || configData[2] == 0xfc)
            {
                configData[0] = 0x00;
                configData[2] = 0x00;
            }
            // A single-day radio stores each day's own window.
            if (rbSunday.Checked || rbMon.Checked || rbTue.Checked || rbWed.Checked || rbThu.Checked || rbFri.Checked || rbSat.Checked)
            {
                configData[3] = (byte)(_bvSun.Data >> 16);
                configData[4] = (byte)(_bvSun.Data >> 8);
                configData[5] = (byte)(_bvSun.Data);

                configData[6] = (byte)(_bvMon.Data >> 16);
                configData[7] = (byte)(_bvMon.Data >> 8);
                configData[8] = (byte)(_bvMon.Data);

                configData[9] = (byte)(_bvTue.Data >> 16);
                configData[10] = (byte)(_bvTue.Data >> 8);
                configData[11] = (byte)(_bvTue.Data);

                configData[12] = (byte)(_bvWed.Data >> 16);
                configData[13] = (byte)(_bvWed.Data >> 8);
                configData[14] = (byte)(_bvWed.Data);

                configData[15] = (byte)(_bvThu.Data >> 16);
                configData[16] = (byte)(_bvThu.Data >> 8);
                configData[17] = (byte)(_bvThu.Data);

                configData[18] = (byte)(_bvFri.Data >> 16);
                configData[19] = (byte)(_bvFri.Data >> 8);
                configData[20] = (byte)(_bvFri.Data);

                configData[21] = (byte)(_bvSat.Data >> 16);
                configData[22] = (byte)(_bvSat.Data >> 8);
                configData[23] = (byte)(_bvSat.Data);
            }
            else if (rbMonToFri.Checked)
            {
                // M-F leaves Sunday zero, repeats the shared window for Monday to Friday at bytes
                // 6 to 20 (the loop visits 6, 9, 12, 15, 18) and leaves Saturday's bytes 21 to 23
                // at zero.
                configData[3] = (byte)0x00;
                configData[4] = (byte)0x00;
                configData[5] = (byte)0x00;

                for (int i = 6; i < 21; i += 3)
                {
                    configData[i] = (byte)(_bvMonToFri.Data >> 16);
                    configData[i + 1] = (byte)(_bvMonToFri.Data >> 8);
                    configData[i + 2] = (byte)(_bvMonToFri.Data);
                }
            }
            else if (rbAll.Checked)
            {
                // All repeats the shared window in all seven slots. If no radio is checked the
                // window bytes stay zero.
                for (int i = 3; i < 24; i += 3)
                {
                    configData[i] = (byte)(_bvAll.Data >> 16);
                    configData[i + 1] = (byte)(_bvAll.Data >> 8);
                    configData[i + 2] = (byte)(_bvAll.Data);
                }
            }

            bw.Write(configData);
            bw.Close();
            fileStream.Close();
        }
        /// <summary>
        /// Restores the display order from config, then the binary settings. An empty file, which
        /// OpenOrCreate gives on the first run, skips parsing so controls keep their defaults.
        /// </summary>
        private void LoadSettings()
        {
            //Load the pref
            if (CConfigPersisted.LSOrderByLocation)
            {
                // Checking a radio fires rdoSerial_CheckedChanged, which writes both order flags
                // back to config.
                rdoLocation.Checked = true;
                _sortOption = displayBy.location;
            }
            else
            {
                rdoSerial.Checked = true;
                _sortOption = displayBy.serial;
            }
            //Patrol Window
            byte[] configData = new byte[24];
            string appPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase);
            string gpsFilePathName = appPath + "\\LiftAndShift.bin";

            System.IO.FileStream fileStream = new System.IO.FileStream(gpsFilePathName, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Read);
            BinaryReader br = new BinaryReader(fileStream);
            // Reads the whole file whatever its length; the parsers index bytes 0 to 23.
            configData = br.ReadBytes((int)fileStream.Length);

            if (configData.Length != 0) //not first time
            {
                // Logging days first: setting the start time rebuilds the delay list, so the delay
                // index is applied after it.
                ParseLoggingDays(configData);
                ParsePatrolWindow(configData);
            }
            br.Close();
            fileStream.Close();
        }
        //set the right data
        private void ParseLoggingDays(byte[] data)
        {
            // Reverses SaveSettings' first three bytes: byte 0 / 4 is the start-time index, so 8
            // gives 2 (02:00); byte 1 bits set the seven day boxes; byte 2 / 4 is the delay index.
            int index = 0;
            //set up combo boxes first
            this.cbLogStartTime.SelectedIndex = (data[index] / 4);
            //categorise the data in the right order
            if (object.Equals((data[index + 1] & 0x01), 0x01))
                this.chkSun.Checked = true;
            else
                this.chkSun.Checked = false;
            // object.Equals boxes both ints and compares their values, so it acts like ==.
            if (object.Equals((data[index + 1] & 0x02), 0x02))
                this.chkMon.Checked = true;
            else
                this.chkMon.Checked = false;
            if (object.Equals((data[index + 1] & 0x04), 0x04))
                this.chkTue.Checked = true;
            else
                this.chkTue.Checked = false;
            if (object.Equals((data[index + 1] & 0x08), 0x08))
                this.chkWed.Checked = true;
            else
                this.chkWed.Checked = false;
            if (object.Equals((data[index + 1] & 0x10), 0x10))
                this.chkThu.Checked = true;
            else
                this.chkThu.Checked = false;
            if (object.Equals((data[index + 1] & 0x20), 0x20))
                this.chkFri.Checked = true;
            else
                this.chkFri.Checked = false;
            if (object.Equals((data[index + 1] & 0x40), 0x40))
                this.chkSat.Checked = true;
            else
                this.chkSat.Checked = false;
            //parse collectively.
            if (cbLeakConfTime.Items.Count > 0)
            {
                // Set after the start time because cbLogStartTime_SelectedIndexChanged has already
                // cut the list to fit that time.
                this.cbLeakConfTime.SelectedIndex = (data[(index + 2)] / 4);
            }
        }
        //parse the patrol window collection
        private void ParsePatrolWindow(byte[] data)
        {
            // Rebuilds the seven day windows from bytes 3 to 23, three bytes each, high first:
            // 0x00, 0x01, 0x00 gives 0x000100, only the 8AM bit. The pre-increment in data[index
            // += 1] moves to the next byte before reading.
            int index = 3;
            int temp = 0;
            try
            {
                //initialise
                #region SUN
                temp = data[index];
                temp = (temp << 8) + data[index += 1];
                temp = (temp << 8) + data[index += 1];
                _bvSun = new BitVector32(temp);
                temp = 0;
                #endregion
                #region MON
                temp = data[index += 1];
                temp = (temp << 8) + data[index += 1];
                temp = (temp << 8) + data[index += 1];
                _bvMon = new BitVector32(temp);
                temp = 0;
                #endregion
                #region TUE
                temp = data[index += 1];
                temp = (temp << 8) + data[index += 1];
                temp = (temp << 8) + data[index += 1];
                _bvTue = new BitVector32(temp);
                temp = 0;
                #endregion
                #region WED
                temp = data[index += 1];
                temp = (temp << 8) + data[index += 1];
                temp = (temp << 8) + data[index += 1];
                _bvWed = new BitVector32(temp);
                temp = 0;
                #endregion
                #region THU
                temp = data[index += 1];
                temp = (temp << 8) + data[index += 1];
                temp = (temp << 8) + data[index += 1];
                _bvThu = new BitVector32(temp);
                temp = 0;
                #endregion
                #region FRI
                temp = data[index += 1];
                temp = (temp << 8) + data[index += 1];
                temp = (temp << 8) + data[index += 1];
                _bvFri = new BitVector32(temp);
                temp = 0;
                #endregion
                #region SAT
                temp = data[index += 1];
                temp = (temp << 8) + data[index += 1];
                temp = (temp << 8) + data[index += 1];
                _bvSat = new BitVector32(temp);
                #endregion

                bool foundGroup = false;
                // If Monday to Friday match, that window becomes the M-F group and M-F is selected
                // when Saturday differs; when Saturday and Sunday also match, it becomes the All
                // group and All is selected. If Monday to Friday differ, Monday is selected and
                // shown.
                if (_bvMon.Equals(_bvTue) && _bvMon.Equals(_bvWed) && _bvMon.Equals(_bvThu) && _bvMon.Equals(_bvFri))
                {
                    _bvMonToFri = _bvMon;
                    foundGroup = true;
                    if (_bvMonToFri.Equals(_bvSat))
                    {
                        if (_bvMonToFri.Equals(_bvSun))
                        {
                            _bvAll = _bvMonToFri;
                            rbAll.Checked = true;
                            SetPatrolWindowCheckBoxes(_bvAll);
                        }
                    }
                    else
                    {
                        rbMonToFri.Checked = true;
                        SetPatrolWindowCheckBoxes(_bvMonToFri);
                    }
                }
                if (!foundGroup)
                {
                    rbMon.Checked = true;
                    SetPatrolWindowCheckBoxes(_bvMon);
                }
            }
            catch (IndexOutOfRangeException ioor)
            {
                // A file shorter than 24 bytes ends here with the exception text shown; days read
                // before the missing byte keep their new values.
                MessageBox.Show(ioor.Message);
            }
            catch (NullReferenceException nre)
            {
                MessageBox.Show(nre.Message);
            }
        }
        /// <summary>
        /// Counts checked boxes on the patrol window and logging days tabs by reading Checked
        /// through reflection; only controls whose exact type is CheckBox count. If either count is
        /// zero the user is told and tab 3 is selected.
        /// </summary>
        private void CheckLoggerSetup()
        {
            //Check to see if any boxes were checked in either groupbox
            int tempDay = 0, tempTime = 0;
            Control c;
            PropertyInfo info = typeof(CheckBox).GetProperty("Checked");
            for (int l = 0; l < tabPatrolWindow.Controls.Count; ++l)
            {
                c = tabPatrolWindow.Controls[l];
                if ((object)c.GetType() == (object)typeof(CheckBox))
                {
                    if ((bool)info.GetValue(c, null))
                    {
                        ++tempTime;
                    }
                }
            }
            for (int l = 0; l < tabLoggingDays.Controls.Count; ++l)
            {
                c = tabLoggingDays.Controls[l];
                if ((object)c.GetType() == (object)typeof(CheckBox))
                {
                    if ((bool)info.GetValue(c, null))
                    {
                        ++tempDay;
                    }
                }
            }
            if (tempTime == 0 || tempDay == 0)
            {
                MessageBox.Show(CResourceHandler.Instance.NameText("L_S_ChkPatWindowAndLoggingDays_Str"));
                this.tbcLiftAndShift.SelectedIndex = 3;
            }
        }
        /// <summary>
        /// Builds the 29-byte configuration frame for one logger: byte 0 0x92, byte 1 flags, bytes
        /// 2 to 4 the serial, then start time, day bits, delay and seven 3-byte windows when
        /// LSSetupLoggers is on. Without setup only the flags and serial are non-zero, so sleep
        /// alone gives byte 1 = 0x08 | 0x01 = 0x09. Sent only if connected.
        /// </summary>
        private void Multisetup(string serial)
        {
            byte[] ls = new byte[29];
            byte configByte = 0x00;
            ls[0] = 0x92;
            //Sort the multisetup options.
            if (CConfigPersisted.LSSleep)
            {
                configByte |= 0x08;
            }
            if (CConfigPersisted.LSSetupLoggers)
            {
                configByte |= 0x02;//comms
                // Start time is the index shifted left 2, so 02:00 gives 8; index 0 is sent as
                // 0x01 instead of 0.
                if (this.cbLogStartTime.SelectedIndex > 0)
                {
                    ls[5] = (byte)(this.cbLogStartTime.SelectedIndex << 2);//startdate
                }
                else
                {
                    ls[5] = (byte)0x01;//startdate
                }
                // Same day bits as the settings file: Sun 0x01 through Sat 0x40.
                if (this.chkSun.Checked)
                    ls[6] |= 0x01;
                if (this.chkMon.Checked)
                    ls[6] |= 0x02;
                if (this.chkTue.Checked)
                    ls[6] |= 0x04;
                if (this.chkWed.Checked)
                    ls[6] |= 0x08;
                if (this.chkThu.Checked)
                    ls[6] |= 0x10;
                if (this.chkFri.Checked)
                    ls[6] |= 0x20;
                if (this.chkSat.Checked)
                    ls[6] |= 0x40;
                //catch for zero
                ls[7] = Byte.Parse(cbLeakConfTime.SelectedValue.ToString());
                // The delay byte is at least 4, so a parsed value below 4 is raised to 4.
                if (ls[7] < 4)
                {
                    ls[7] = 0x04;
                }
                // With both options on, byte 1 ends as 0x08 | 0x02 | 0x04 | 0x01 = 0x0F.
                configByte |= 0x04;//confirm
                if (rbSunday.Checked || rbMon.Checked || rbTue.Checked || rbWed.Checked || rbThu.Checked || rbFri.Checked || rbSat.Checked)
                {
                    ls[8] = (byte)(_bvSun.Data >> 16);
                    ls[9] = (byte)(_bvSun.Data >> 8);
                    ls[10] = (byte)(_bvSun.Data);

                    ls[11] = (byte)(_bvMon.Data >> 16);
                    ls[12] = (byte)(_bvMon.Data >> 8);
                    ls[13] = (byte)(_bvMon.Data);

                    ls[14] = (byte)(_bvTue.Data >> 16);
                    ls[15] = (byte)(_bvTue.Data >> 8);
                    ls[16] = (byte)(_bvTue.Data);

                    ls[17] = (byte)(_bvWed.Data >> 16);
                    ls[18] = (byte)(_bvWed.Data >> 8);
                    ls[19] = (byte)(_bvWed.Data);

                    ls[20] = (byte)(_bvThu.Data >> 16);
                    ls[21] = (byte)(_bvThu.Data >> 8);
                    ls[22] = (byte)(_bvThu.Data);

                    ls[23] = (byte)(_bvFri.Data >> 16);
                    ls[24] = (byte)(_bvFri.Data >> 8);
                    ls[25] = (byte)(_bvFri.Data);

                    ls[26] = (byte)(_bvSat.Data >> 16);
                    ls[27] = (byte)(_bvSat.Data >> 8);
                    ls[28] = (byte)(_bvSat.Data);
                }
                else if (rbMonToFri.Checked)
                {
                    //Sunday
                    ls[8] = 0x00;
                    ls[9] = 0x00;
                    ls[10] = 0x00;
                    //Monday - Friday
                    for (int i = 11; i < 24; i += 3)
                    {
                        // The loop visits 11, 14, 17, 20, 23, filling bytes 11 to 25 for Monday to
                        // Friday; Saturday is zeroed just after.
                        ls[i] = (byte)(_bvMonToFri.Data >> 16);
                        ls[i + 1] = (byte)(_bvMonToFri.Data >> 8);
                        ls[i + 2] = (byte)(_bvMonToFri.Data);
                    }
                    //Saturday
                    ls[26] = 0x00;
                    ls[27] = 0x00;
                    ls[28] = 0x00;
                }
                else if (rbAll.Checked)
                {
                    // All writes the shared window to each of the seven slots, bytes 8 to 28.
                    for (int i = 8; i < 29; i += 3)
                    {
                        ls[i] = (byte)(_bvAll.Data >> 16);
                        ls[i + 1] = (byte)(_bvAll.Data >> 8);
                        ls[i + 2] = (byte)(_bvAll.Data);
                    }
                }
            }
            //set the bit for configuration
            byte temp = (byte)(ls[8] & 0xfe);
            // Byte 8 is the high byte of Sunday's slot, whose low bit is bit 16 of the vector, the
            // 12AM mask; clearing it means Sunday's 00 hour is never sent, matching the disabled
            // 00 box for Sunday and All.
            ls[8] = temp;
            //EOC, Config, Mint, Comms, TotS, Log, FFT, PLE
            configByte |= 0x01;//End of Configuration
            // Bit 0 is set on every frame, so byte 1 is never zero.
            ls[1] = configByte;
            //SerialNumber
            int serialnum = int.Parse(serial);
            // Serial bytes are written last, high first, as in ClearLevelAndSpread.
            ls[2] = (byte)(serialnum >> 16);
            ls[3] = (byte)(serialnum >> 8);
            ls[4] = (byte)(serialnum);
            if (CMessageInterface.Instance.ConnectionStatus)
                CMessageInterface.Instance.Write(ls);
        }
        //Patrol Window events
        private void rbSunday_Click(object sender, System.EventArgs e)
        {
            // Sunday and All disable the 00 box while the other radios enable it; each radio then
            // shows its own stored vector.
            this.cb12AM.Enabled = false;
            this.SetPatrolWindowCheckBoxes(_bvSun);
        }
        private void rbMon_Click(object sender, System.EventArgs e)
        {
            this.cb12AM.Enabled = true;
            this.SetPatrolWindowCheckBoxes(_bvMon);
        }
        private void rbTue_Click(object sender, System.EventArgs e)
        {
            this.cb12AM.Enabled = true;
            this.SetPatrolWindowCheckBoxes(_bvTue);
        }
        private void rbWed_Click(object sender, System.EventArgs e)
        {
            this.cb12AM.Enabled = true;
            this.SetPatrolWindowCheckBoxes(_bvWed);
        }
        private void rbThu_Click(object sender, System.EventArgs e)
        {
            this.cb12AM.Enabled = true;
            this.SetPatrolWindowCheckBoxes(_bvThu);
        }
        private void rbFri_Click(object sender, System.EventArgs e)
        {
            this.cb12AM.Enabled = true;
            this.SetPatrolWindowCheckBoxes(_bvFri);
        }
        private void rbSat_Click(object sender, System.EventArgs e)
        {
            this.cb12AM.Enabled = true;
            this.SetPatrolWindowCheckBoxes(_bvSat);
        }
        private void rbAll_Click(object sender, System.EventArgs e)
        {
            this.cb12AM.Enabled = false;
            this.SetPatrolWindowCheckBoxes(_bvAll);
        }
        private void rbMonToFri_Click(object sender, System.EventArgs e)
        {
            this.cb12AM.Enabled = true;
            this.SetPatrolWindowCheckBoxes(_bvMonToFri);
        }
        //when checkbox clicked
        private void cbGeneral_Click(object sender, System.EventArgs e)
        {
            // Writes the boxes back into the vector of the selected radio; ref is needed because
            // BitVector32 is a struct and a copy would lose the change. The radios share one
            // panel, so one vector is updated per click.
            if (this.rbSunday.Checked)
            {
                // The 00 box is disabled again for Sunday after SetPWData's restriction pass may
                // have enabled it.
                this.SetPWData(ref _bvSun); this.cb12AM.Enabled = false;
            }
            else if (this.rbMon.Checked)
            {
                this.SetPWData(ref _bvMon);
            }
            if (this.rbTue.Checked)
            {
                this.SetPWData(ref _bvTue);
            }
            if (this.rbWed.Checked)
            {
                this.SetPWData(ref _bvWed);
            }
            if (this.rbThu.Checked)
            {
                this.SetPWData(ref _bvThu);
            }
            if (this.rbFri.Checked)
            {
                this.SetPWData(ref _bvFri);
            }
            if (this.rbSat.Checked)
            {
                this.SetPWData(ref _bvSat);
            }
            if (this.rbAll.Checked)
            {
                this.SetPWData(ref _bvAll);
                this.cb12AM.Enabled = false;
            }
            if (this.rbMonToFri.Checked)
            {
                this.SetPWData(ref _bvMonToFri);
            }
        }
        #region Hockey

        /// <summary>
        /// Shows a day's vector in the 24 boxes, counting checked hours from 00 upward. With an 8-
        /// or 9-hour restriction, set bits beyond the limit are shown unchecked: hours 00 to 09
        /// with the 8-hour limit show 00 to 07 checked and 08, 09 clear. The vector itself changes
        /// only when a box click writes it back.
        /// </summary>
        private void SetPatrolWindowCheckBoxes(BitVector32 data)
        {
            int patrolPeriod = 0;
            this.cb12AM.Checked = data[bit12AM];
            if (this.cb12AM.Checked)
            {
                ++patrolPeriod;
            }

            this.cb1AM.Checked = data[bit1AM];
            if (this.cb1AM.Checked)
            {
                ++patrolPeriod;
            }

            this.cb2AM.Checked = data[bit2AM];
            if (this.cb2AM.Checked)
            {
                ++patrolPeriod;
            }

            this.cb3AM.Checked = data[bit3AM];
            if (this.cb3AM.Checked)
            {
                ++patrolPeriod;
            }

            this.cb4AM.Checked = data[bit4AM];
            if (this.cb4AM.Checked)
            {
                ++patrolPeriod;
            }

            this.cb5AM.Checked = data[bit5AM];
            if (this.cb5AM.Checked)
            {
                ++patrolPeriod;
            }

            this.cb6AM.Checked = data[bit6AM];
            if (this.cb6AM.Checked)
            {
                ++patrolPeriod;
            }

            this.cb7AM.Checked = data[bit7AM];
            if (this.cb7AM.Checked)
            {
                ++patrolPeriod;
            }

            this.cb8AM.Checked = data[bit8AM];
            if (this.cb8AM.Checked)
            {
                // Only the 8-hour limit is tested at 8AM because at most eight earlier hours (00
                // to 07) can have been counted, so the 9-hour limit cannot be reached yet.
                if (CConfigPersisted.PplusSetupRestrictPatrol8hr && patrolPeriod == 8)
                {
                    this.cb8AM.Checked = false;
                }
                else
                {
                    ++patrolPeriod;
                }
            }

            this.cb9AM.Checked = data[bit9AM];
            if (this.cb9AM.Checked)
            {
                if (CConfigPersisted.PplusSetupRestrictPatrol8hr && patrolPeriod == 8 ||
                    CConfigPersisted.PplusSetupRestrictPatrol9hr && patrolPeriod == 9)
                {
                    this.cb9AM.Checked = false;
                }
                else
                {
                    ++patrolPeriod;
                }
            }

            this.cb10AM.Checked = data[bit10AM];
            if (this.cb10AM.Checked)
            {
                if (CConfigPersisted.PplusSetupRestrictPatrol8hr && patrolPeriod == 8 ||
                    CConfigPersisted.PplusSetupRestrictPatrol9hr && patrolPeriod == 9)
                {
                    this.cb10AM.Checked = false;
                }
                else
                {
                    ++patrolPeriod;
                }
            }

            this.cb11AM.Checked = data[bit11AM];
            if (this.cb11AM.Checked)
            {
                if (CConfigPersisted.PplusSetupRestrictPatrol8hr && patrolPeriod == 8 ||
                    CConfigPersisted.PplusSetupRestrictPatrol9hr && patrolPeriod == 9)
                {
                    this.cb11AM.Checked = false;
                }
                else
                {
                    ++patrolPeriod;
                }
            }

            this.cb12PM.Checked = data[bit12PM];
            if (this.cb12PM.Checked)
            {
                if (CConfigPersisted.PplusSetupRestrictPatrol8hr && patrolPeriod == 8 ||
                    CConfigPersisted.PplusSetupRestrictPatrol9hr && patrolPeriod == 9)
                {
                    this.cb12PM.Checked = false;
                }
                else
                {
                    ++patrolPeriod;
                }
            }

            this.cb1PM.Checked = data[bit1PM];
            if (this.cb1PM.Checked)
            {
                if (CConfigPersisted.PplusSetupRestrictPatrol8hr && patrolPeriod == 8 ||
                    CConfigPersisted.PplusSetupRestrictPatrol9hr && patrolPeriod == 9)
                {
                    this.cb1PM.Checked = false;
                }
                else
                {
                    ++patrolPeriod;
                }
            }

            this.cb2PM.Checked = data[bit2PM];
            if (this.cb2PM.Checked)
            {
                if (CConfigPersisted.PplusSetupRestrictPatrol8hr && patrolPeriod == 8 ||
                    CConfigPersisted.PplusSetupRestrictPatrol9hr && patrolPeriod == 9)
                {
                    this.cb2PM.Checked = false;
                }
                else
                {
                    ++patrolPeriod;
                }
            }

            this.cb3PM.Checked = data[bit3PM];
            if (this.cb3PM.Checked)
            {
                if (CConfigPersisted.PplusSetupRestrictPatrol8hr && patrolPeriod == 8 ||
                    CConfigPersisted.PplusSetupRestrictPatrol9hr && patrolPeriod == 9)
                {
                    this.cb3PM.Checked = false;
                }
                else
                {
                    ++patrolPeriod;
                }
            }

            this.cb4PM.Checked = data[bit4PM];
            if (this.cb4PM.Checked)
            {
                if (CConfigPersisted.PplusSetupRestrictPatrol8hr && patrolPeriod == 8 ||
                    CConfigPersisted.PplusSetupRestrictPatrol9hr && patrolPeriod == 9)
                {
                    this.cb4PM.Checked = false;
                }
                else
                {
                    ++patrolPeriod;
                }
            }

            this.cb5PM.Checked = data[bit5PM];
            if (this.cb5PM.Checked)
            {
                if (CConfigPersisted.PplusSetupRestrictPatrol8hr && patrolPeriod == 8 ||
                    CConfigPersisted.PplusSetupRestrictPatrol9hr && patrolPeriod == 9)
                {
                    this.cb5PM.Checked = false;
                }
                else
                {
                    ++patrolPeriod;
                }
            }

            this.cb6PM.Checked = data[bit6PM];
            if (this.cb6PM.Checked)
            {
                if (CConfigPersisted.PplusSetupRestrictPatrol8hr && patrolPeriod == 8 ||
                    CConfigPersisted.PplusSetupRestrictPatrol9hr && patrolPeriod == 9)
                {
                    this.cb6PM.Checked = false;
                }
                else
                {
                    ++patrolPeriod;
                }
            }

            this.cb7PM.Checked = data[bit7PM];
            if (this.cb7PM.Checked)
            {
                if (CConfigPersisted.PplusSetupRestrictPatrol8hr && patrolPeriod == 8 ||
                    CConfigPersisted.PplusSetupRestrictPatrol9hr && patrolPeriod == 9)
                {
                    this.cb7PM.Checked = false;
                }
                else
                {
                    ++patrolPeriod;
                }
            }

            this.cb8PM.Checked = data[bit8PM];
            if (this.cb8PM.Checked)
            {
                if (CConfigPersisted.PplusSetupRestrictPatrol8hr && patrolPeriod == 8 ||
                    CConfigPersisted.PplusSetupRestrictPatrol9hr && patrolPeriod == 9)
                {
                    this.cb8PM.Checked = false;
                }
                else
                {
                    ++patrolPeriod;
                }
            }

            this.cb9PM.Checked = data[bit9PM];
            if (this.cb9PM.Checked)
            {
                if (CConfigPersisted.PplusSetupRestrictPatrol8hr && patrolPeriod == 8 ||
                    CConfigPersisted.PplusSetupRestrictPatrol9hr && patrolPeriod == 9)
                {
                    this.cb9PM.Checked = false;
                }
                else
                {
                    ++patrolPeriod;
                }
            }

            this.cb10PM.Checked = data[bit10PM];
            if (this.cb10PM.Checked)
            {
                if (CConfigPersisted.PplusSetupRestrictPatrol8hr && patrolPeriod == 8 ||
                    CConfigPersisted.PplusSetupRestrictPatrol9hr && patrolPeriod == 9)
                {
                    this.cb10PM.Checked = false;
                }
                else
                {
                    ++patrolPeriod;
                }
            }

            this.cb11PM.Checked = data[bit11PM];
            if (this.cb11PM.Checked)
            {
                if (CConfigPersisted.PplusSetupRestrictPatrol8hr && patrolPeriod == 8 ||
                    CConfigPersisted.PplusSetupRestrictPatrol9hr && patrolPeriod == 9)
                {
                    this.cb11PM.Checked = false;
                }
                else
                {
                    ++patrolPeriod;
                }
            }

            // After filling, the restriction pass disables unchecked boxes when the limit is
            // reached, or enables all boxes otherwise.
            if (CConfigPersisted.PplusSetupRestrictPatrol8hr)
            {
                RestrictPatrolWindowTo_X_hourPerDay(8);
            }
            else if (CConfigPersisted.PplusSetupRestrictPatrol9hr)
            {
                RestrictPatrolWindowTo_X_hourPerDay(9);
            }
            //Up to date with the current radiobutton
            if (this.rbAll.Checked || this.rbSunday.Checked)
            {
                // Disables the 00 box again, which the restriction pass may have enabled.
                this.cb12AM.Enabled = false;
            }
        }
        //Note, not true bit work, but sufficient for this.
        private void SetPWData(ref BitVector32 pwData)
        {
            // Restriction runs first so box enabling reflects the click, then every box is copied
            // into the vector, including the 00 box while it is disabled.
            if (CConfigPersisted.PplusSetupRestrictPatrol8hr)
            {
                RestrictPatrolWindowTo_X_hourPerDay(8);
            }
            else if (CConfigPersisted.PplusSetupRestrictPatrol9hr)
            {
                RestrictPatrolWindowTo_X_hourPerDay(9);
            }
            pwData[bit1AM] = this.cb1AM.Checked;
            pwData[bit2AM] = this.cb2AM.Checked;
            pwData[bit3AM] = this.cb3AM.Checked;
            pwData[bit4AM] = this.cb4AM.Checked;
            pwData[bit5AM] = this.cb5AM.Checked;
            pwData[bit6AM] = this.cb6AM.Checked;
            pwData[bit7AM] = this.cb7AM.Checked;
            pwData[bit8AM] = this.cb8AM.Checked;
            pwData[bit9AM] = this.cb9AM.Checked;
            pwData[bit10AM] = this.cb10AM.Checked;
            pwData[bit11AM] = this.cb11AM.Checked;
            pwData[bit12AM] = this.cb12AM.Checked;
            pwData[bit1PM] = this.cb1PM.Checked;
            pwData[bit2PM] = this.cb2PM.Checked;
            pwData[bit3PM] = this.cb3PM.Checked;
            pwData[bit4PM] = this.cb4PM.Checked;
            pwData[bit5PM] = this.cb5PM.Checked;
            pwData[bit6PM] = this.cb6PM.Checked;
            pwData[bit7PM] = this.cb7PM.Checked;
            pwData[bit8PM] = this.cb8PM.Checked;
            pwData[bit9PM] = this.cb9PM.Checked;
            pwData[bit10PM] = this.cb10PM.Checked;
            pwData[bit11PM] = this.cb11PM.Checked;
            pwData[bit12PM] = this.cb12PM.Checked;
        }
        //Limit the number of patrol hours that can be selected per day.
        private void RestrictPatrolWindowTo_X_hourPerDay(int ihourPerDay)
        {
            // Counts checked boxes on the patrol tab; at or above the limit (count > limit − 1)
            // every unchecked box is disabled so no more hours can be added, below it every box is
            // enabled. With limit 8 and 8 checked, the other 16 are disabled.
            int tempTime = 0;
            Control c;
            PropertyInfo info = typeof(CheckBox).GetProperty("Checked");
            for (int l = 0; l < tabPatrolWindow.Controls.Count; ++l)
            {
                c = tabPatrolWindow.Controls[l];
                if ((object)c.GetType() == (object)typeof(CheckBox))
                {
                    if ((bool)info.GetValue(c, null))
                    {
                        ++tempTime;
                    }
                }
            }
            if (tempTime > (ihourPerDay - 1))
            {
                for (int l = 0; l < tabPatrolWindow.Controls.Count; ++l)
                {
                    c = tabPatrolWindow.Controls[l];
                    if ((object)c.GetType() == (object)typeof(CheckBox))
                    {
                        if (!(bool)info.GetValue(c, null))
                        {
                            c.Enabled = false;
                        }
                    }
                }
            }
            else
            {
                for (int l = 0; l < tabPatrolWindow.Controls.Count; ++l)
                {
                    c = tabPatrolWindow.Controls[l];
                    if ((object)c.GetType() == (object)typeof(CheckBox))
                    {
                        c.Enabled = true;
                    }
                }
            }
        }
        #endregion
        #endregion
        #region Events

        /// <summary>
        /// Wired to both radios, so it runs for the one turning off and the one turning on; both
        /// config flags are written each time. The new order applies at the next load or sort.
        /// </summary>
        private void rdoSerial_CheckedChanged(object sender, System.EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            CConfigPersisted.LSOrderBySerial = this.rdoSerial.Checked;
            CConfigPersisted.LSOrderByLocation = this.rdoLocation.Checked;
            if (rdoSerial.Checked)
            {
                _sortOption = displayBy.serial;
            }
            else if (rdoLocation.Checked)
            {
                _sortOption = displayBy.location;
            }
            Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// Rebuilds the delay list for the chosen start time and keeps the old delay index where it
        /// still fits: 20:00 keeps 4 entries, 21:00 3, 22:00 2, 23:00 1, any other hour 5. An index
        /// of 4 with 22:00 chosen becomes 1.
        /// </summary>
        private void cbLogStartTime_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Saved before the list is emptied, since rebinding resets the selection.
            int temp = cbLeakConfTime.SelectedIndex;
            int count = _comboConfDelayValues.Count;
            // The same list object is emptied and refilled, then rebound below.
            for (int i = 0; i < count; ++i)
            {
                _comboConfDelayValues.RemoveAt(0);
            }
            if (cbLogStartTime.SelectedIndex == 20)//20:00
            {
                _comboConfDelayValues.Add(new ComboValueData("1", 4));
                _comboConfDelayValues.Add(new ComboValueData("2", 8));
                _comboConfDelayValues.Add(new ComboValueData("3", 12));
                _comboConfDelayValues.Add(new ComboValueData("4", 16));
                if (temp > 3)
                    temp = 3;
            }
            else if (cbLogStartTime.SelectedIndex == 21)//21:00
            {
                _comboConfDelayValues.Add(new ComboValueData("1", 4));
                _comboConfDelayValues.Add(new ComboValueData("2", 8));
                _comboConfDelayValues.Add(new ComboValueData("3", 12));
                if (temp > 2)
                    temp = 2;
            }
            else if (cbLogStartTime.SelectedIndex == 22)//22:00
            {
                _comboConfDelayValues.Add(new ComboValueData("1", 4));
                _comboConfDelayValues.Add(new ComboValueData("2", 8));
                if (temp > 1)
                    temp = 1;
            }
            else if (cbLogStartTime.SelectedIndex == 23)//23:00
            {
                _comboConfDelayValues.Add(new ComboValueData("1", 4));
                temp = 0;
            }
            else//0-19
            {
                _comboConfDelayValues.Add(new ComboValueData("1", 4));
                _comboConfDelayValues.Add(new ComboValueData("2", 8));
                _comboConfDelayValues.Add(new ComboValueData("3", 12));
                _comboConfDelayValues.Add(new ComboValueData("4", 16));
                _comboConfDelayValues.Add(new ComboValueData("5", 20));
            }
            // Setting DataSource to null and back makes the combo reread the list, because List<T>
            // raises no change events.
            this.cbLeakConfTime.DataSource = null;
            this.cbLeakConfTime.DataSource = _comboConfDelayValues;
            this.cbLeakConfTime.DisplayMember = "ValueName";
            //Selected index removal change will adjust value above (deliberately)
            //This is then set back to a value it may have been by the user.
            if (cbLeakConfTime.Items.Count > 0)
            {
                this.cbLeakConfTime.SelectedIndex = temp;
            }
        }
        #endregion

        //Serialize LED Status Data.
        private void SerializeLEDStatusData()
        {
            // Writes _stackLEDStatusLogs to PPlusLEDStatus.xml in the application folder; the
            // writer is created before the try, so a failure to open the file is not caught here.
            // Only an IOException while serialising is shown to the user, and the writer is closed
            // in every case.
            string appPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase);
            string gpsFilePathName = appPath + "\\PPlusLEDStatus.xml";

            TextWriter tw = new StreamWriter(gpsFilePathName);
            try
            {
                XmlSerializer ser = new XmlSerializer(typeof(List<frmPatrol.PermalogLEDStatus>));
                ser.Serialize(tw, _stackLEDStatusLogs);
            }
            catch (IOException ex)
            {
                MessageBox.Show(ex.Message, CResourceHandler.Instance.NameText("Gen_Deserialize_err_Str"));
            }
            finally
            {
                tw.Close();
            }
        }
        private void DeSerializeLEDStatusData()
        {
            // Replaces _stackLEDStatusLogs with the stored list when PPlusLEDStatus.xml exists;
            // otherwise the current list is kept.
            XmlSerializer ser = new XmlSerializer(typeof(List<frmPatrol.PermalogLEDStatus>));
            string appPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase);
            string gpsFilePathName = appPath + "\\PPlusLEDStatus.xml";

            FileInfo fiD = new FileInfo(gpsFilePathName);
            if (fiD.Exists)
            {
                System.IO.Stream stream = new System.IO.FileStream(gpsFilePathName, System.IO.FileMode.Open);
                _stackLEDStatusLogs = (List<frmPatrol.PermalogLEDStatus>)ser.Deserialize(stream);
                stream.Close();
            }
        }
		
		//Assign export menu items to customer's preference
        private bool _bLSForceExportLatest = true;
        /// <summary>
        /// Runs on each activation, and once from Load. It rebuilds the export submenu from
        /// configuration, and in lift mode adds or removes the two setup tabs to follow
        /// LSSetupLoggers, selects the shift or patrol window tab and enables or disables the setup
        /// controls to match.
        /// </summary>
        private void FormLiftAndShift_Activated(object sender, EventArgs e)
        {
            this.mitemExport.MenuItems.Clear();

            if (_modeLS)
            {
                // _bLSForceExportLatest also feeds Chirp's automatic export as both latest-only
                // and exclude-without-GPS.
                if (CConfigPersisted.LiftShiftExportDataTodayOnly)
                {
                    _bLSForceExportLatest = true;
                    this.mitemExport.MenuItems.Add(this.mitemFastPatrolLatest);
                }
                else
                {
                    _bLSForceExportLatest = false;
                    this.mitemExport.MenuItems.Add(this.mitemFastPatrolAll);
                }

                if (!(CConfigPersisted.LSSetupLoggers))
                {
                    // Removing by IndexOf rather than position finds each page wherever it sits.
                    if (this.tbcLiftAndShift.TabPages.Count > 3)
                    {
                        this.tbcLiftAndShift.TabPages.RemoveAt(this.tbcLiftAndShift.TabPages.IndexOf(tabPatrolWindow));
                        this.tbcLiftAndShift.TabPages.RemoveAt(this.tbcLiftAndShift.TabPages.IndexOf(tabLoggingDays));
                    }
                    this.tbcLiftAndShift.SelectedIndex = this.tbcLiftAndShift.TabPages.IndexOf(tbpShift);
                }
                else
                {
                    // Re-adds both pages when the setting was turned on since the last activation;
                    // Add appends them after the options tab.
                    if (this.tbcLiftAndShift.TabPages.Count < 4)
                    {
                        this.tbcLiftAndShift.TabPages.Add(tabPatrolWindow);
                        this.tbcLiftAndShift.TabPages.Add(tabLoggingDays);
                    }
                    this.tbcLiftAndShift.SelectedIndex = this.tbcLiftAndShift.TabPages.IndexOf(tabPatrolWindow);
                }
                for (int l = 0; l < tabPatrolWindow.Controls.Count; ++l)
                {
                    tabPatrolWindow.Controls[l].Enabled = CConfigPersisted.LSSetupLoggers;
                }
                for (int l = 0; l < tabLoggingDays.Controls.Count; ++l)
                {
                    tabLoggingDays.Controls[l].Enabled = CConfigPersisted.LSSetupLoggers;
                }
                // On the patrol window tab with Sunday or All selected, the restriction is
                // reapplied and the 00 box disabled again.
                if (tbcLiftAndShift.SelectedIndex == tbcLiftAndShift.TabPages.IndexOf(tabPatrolWindow))
                {
                    if (this.rbAll.Checked || this.rbSunday.Checked)
                    {
                        if (CConfigPersisted.PplusSetupRestrictPatrol8hr)
                        {
                            RestrictPatrolWindowTo_X_hourPerDay(8);
                        }
                        else
                            if (CConfigPersisted.PplusSetupRestrictPatrol9hr)
                            {
                                RestrictPatrolWindowTo_X_hourPerDay(9);
                            }
                        this.cb12AM.Enabled = false;
                    }
                }
                // The update button starts disabled on every activation; typing a serial or an
                // address enables it again.
                this.btnAddr2Update.Enabled = false;
            }
            else //Fast Patrol
            {
                // Fast patrol may show both, one or none of the export items.
                if (CConfigPersisted.FastPatrolExportDataAll)
                {
                    this.mitemExport.MenuItems.Add(this.mitemFastPatrolAll);
                }
                if (CConfigPersisted.FastPatrolExportDataToday)
                {
                    this.mitemExport.MenuItems.Add(this.mitemFastPatrolLatest);
                }
            }
        }

        private void mitemAll_Click(object sender, EventArgs e)
        {
            // Requires a real area, an index above the prompt. Exports all data as a manual export
            // without excluding loggers that lack GPS; the form itself is the lock object.
            if (this.cbDMA.Text.Length > 0 && this.cbDMA.SelectedIndex > 0)
            {
                Monitor.Enter(this);
                ExportData(cbDMA.Text, true, false, false);
                Monitor.Exit(this);
            }
        }

        private void mitemLatest_Click(object sender, EventArgs e)
        {
            // Latest-only manual export that also excludes loggers whose Address2 is not valid
            // coordinates.
            if (this.cbDMA.Text.Length > 0 && this.cbDMA.SelectedIndex > 0)
            {
                Monitor.Enter(this);
                ExportData(cbDMA.Text, true, true, true);
                Monitor.Exit(this);
            }
        }

        private void mitemLSExportData_Click(object sender, EventArgs e)
        {
            // Same export as the All item, but only in lift mode.
            if (this.cbDMA.Text.Length > 0 && this.cbDMA.SelectedIndex > 0)
            {
                if (_modeLS)
                {
                    Monitor.Enter(this);
                    ExportData(cbDMA.Text, true, false, false);
                    Monitor.Exit(this);
                }
            }
        }
        //Export data to method, remove non-exported but deployed
        private void ExportData(string dmaName, bool manual, bool bLatestOnly, bool excludeNoGPS)
        {
            //Export immediately, but not repetitively.
            if (manual || !_exportedFlag)
            {
                // Manual exports always run; automatic ones run only while _exportedFlag is false.
                Cursor.Current = Cursors.WaitCursor;
                MessageBox.Show(CResourceHandler.Instance.NameText("L_S_ExportData_P1_Str").Replace('$', ' ') + dmaName + CResourceHandler.Instance.NameText("L_S_ExportData_P2_Str").Replace('$', ' '), CResourceHandler.Instance.NameText("L_S_Menu_ExportData_Str"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                // Collects serials whose Address2 is not valid coordinates when excludeNoGPS is
                // set; the array is sized for the whole list and trimmed to the number found, so 5
                // loggers with 2 invalid give a 2-element array, and no exclusions give 0.
                string[] exclude = new string[_deployList.Count];
                int found = 0;
                if (excludeNoGPS)
                {
                    foreach (FormLiftAndShift.PPlus p in _deployList)
                    {
                        if (!IsLocationValid(p.Address2))
                        {
                            exclude[found++] = p.ToString();
                        }
                    }
                }
                Array.Resize(ref exclude, found);
                CDatabase.Instance.DMAToCSV_FastPatrolAndLiftShift(dmaName, exclude, bLatestOnly, _modeLS);
                if (_modeLS)
                {
                    // After the export in lift mode, each LiftAndShift row matched in _deployList
                    // that is lifted, or still has status "N" and is not lifted, has its Permalog
                    // Address2 set to a single space. Serials are gathered first and updated after
                    // the scan.
                    Patroller2DataSet.LiftAndShiftDataTable dt = liftAndShiftTableAdapter.GetLoggersByDmaName(dmaName);
                    List<long> toDelete = new List<long>();
                    foreach (Patroller2DataSet.LiftAndShiftRow row in dt)
                    {
                        foreach (FormLiftAndShift.PPlus p in _deployList)
                        {
                            if (p.SerialNumber.CompareTo(row.SerialNumber) == 0)
                            {
                                if (p.Lifted || ((row.DeployedStatus.CompareTo("N") == 0 && !p.Lifted)))
                                {
                                    toDelete.Add(row.SerialNumber);
                                }
                            }
                        }
                    }
                    foreach (long serial in toDelete)
                    {
                        permalogTableAdapter.UpdateAddress2(" ", serial);
                    }
                }
                Cursor.Current = Cursors.Default;
            }
        }

        private void btnAddr2Update_Click(object sender, EventArgs e)
        {
            // Needs an 8-character serial and a non-empty address. The Permalog deploy info, the
            // additional-info stamp, the LiftAndShift letters (first lifted, second deployed, the
            // same order SetLiftedStatus writes) and the local list are all updated before moving
            // on.
            if (this.tbSerial.Text.Length == 8 &&
                !string.IsNullOrEmpty(tbNewAddr2.Text))
            {
                //update deployment info
                CDatabase.Instance.UpdateDeployInfo(ulong.Parse(tbSerial.Text), tbNewAddr2.Text, tbLocation.Text);
                //Add timestamp, for update also
                if (CConfigPersisted.LSAddTimestamp)
                {
                    AddTimestamp(long.Parse(tbSerial.Text), true);
                }
                else
                {
                    // Without timestamps, an existing stamp starting with Lift or Shift is cleared
                    // so no outdated stamp remains.
                    string retrieve = CDatabase.Instance.GetAdditionalInfo(ulong.Parse(tbSerial.Text));
                    if (Services.CheckForString(@"^Lift", retrieve) ||
                       Services.CheckForString(@"^Shift", retrieve))
                    {
                        this.permalogTableAdapter.UpdateAddnlInfo("", long.Parse(tbSerial.Text));
                    }
                }
                //change status in database for the table too.
                this.liftAndShiftTableAdapter.UpdateStatus("F", "T", long.Parse(tbSerial.Text));
                stbStatusBar.Text = tbSerial.Text + " updated.";
                //also update the local list
                if (_deployList.Count > 0)
                {
                    // Every list entry with this serial is updated; the logger is now deployed and
                    // not lifted, so SkipSerial passes over it.
                    for (int i = 0; i < _deployList.Count; ++i)
                    {
                        if (_deployList[i].SerialNumber == long.Parse(tbSerial.Text))
                        {
                            _deployList[i].Address2 = tbNewAddr2.Text;
                            _deployList[i].Location = tbLocation.Text;
                            _deployList[i].DeployedStatus = "T";
                            _deployList[i].Deployed = true;
                            _deployList[i].Lifted = false;
                        }
                    }
                }

                this.tbLocation.Text = "";
                //for auto incrementation only
                if (CConfigPersisted.LSAutoInc)
                {
                    // Auto increment moves to the next undeployed logger without marking this one
                    // skipped.
                    SkipSerial(false, 1);
                }
                else
                {
                    this.tbSerial.Text = "";
                    tbSerial.Focus();
                }
            }
        }

        /// <summary>
        /// Shift writes "Shift:" plus the time as dd-MMM-yy HH:mm, replacing the additional info.
        /// Lift appends a space, "Lift:" and the time to the existing text, but only when it does
        /// not already contain "Lift", so a logger gets one lift stamp.
        /// </summary>
        private void AddTimestamp(long serial, bool shift)
        {
            StringBuilder existing = new StringBuilder();
            if (shift)
            {
                existing.Append("Shift:").Append(DateTime.Now.ToString("dd-MMM-yy HH:mm"));
                this.permalogTableAdapter.UpdateAddnlInfo(existing.ToString(), serial);
            }
            else
            {
                string retrieve = CDatabase.Instance.GetAdditionalInfo((ulong)serial);

                if (!retrieve.Contains("Lift"))
                {
                    existing.Append(retrieve).Append(" ").Append("Lift:").Append(DateTime.Now.ToString("dd-MMM-yy HH:mm"));
                    this.permalogTableAdapter.UpdateAddnlInfo(existing.ToString(), serial);
                }
            }
        }

        private void tbSerial_TextChanged(object sender, EventArgs e)
        {
            CheckSerialNumber(tbSerial.Text);
        }
        
        /// <summary>
        /// Acts only on exactly 8 characters that pass ValidSerialNumber: a serial in the loaded
        /// list fills the location and enables Update, one outside it disables Update and says so.
        /// Any other length disables Update; an invalid 8-character serial leaves the button as it
        /// was.
        /// </summary>
        private void CheckSerialNumber(string serial)
        {
            if (!(String.IsNullOrEmpty(serial)) && (serial.Length == 8))
            {
                if (CUtility.Instance.ValidSerialNumber(serial))
                {
                    if (SerialInDMA(serial))
                    {
                        this.tbLocation.Text = CDatabase.Instance.GetLocation(ulong.Parse(serial));
                        this.btnAddr2Update.Enabled = true;
                    }
                    else
                    {
                        this.btnAddr2Update.Enabled = false;
                        stbStatusBar.Text = CResourceHandler.Instance.NameText("LS_LoggerNotInDMA_Str");
                    }
                }
            }
            else
            {
                this.btnAddr2Update.Enabled = false;
            }
        }
        
        /// <summary>
        /// Empty text disables Update; with GPS deploy on the text must parse as coordinates,
        /// otherwise any text enables it.
        /// </summary>
        private void tbNewAddr2_TextChanged(object sender, System.EventArgs e)
        {
            if (String.IsNullOrEmpty(tbNewAddr2.Text))
            {
                this.btnAddr2Update.Enabled = false;
            }
            else
            {
                if (CConfigPersisted.GPSDeploy)
                {
                    this.btnAddr2Update.Enabled = IsLocationValid(tbNewAddr2.Text);
                }
                else
                {
                    this.btnAddr2Update.Enabled = true;
                }
            }
        }
        /// <summary>
        /// Accepts "lat/long" after trimming spaces and single quotes from both ends:
        /// "'51.5/-0.12'" passes, "51.5,-0.12" fails because splitting gives one part, and "91/0"
        /// fails the range check. Parsing follows the current culture's number format, and a
        /// FormatException returns false.
        /// </summary>
        private bool IsLocationValid(string loc)
        {
            if (loc == null)
                return false;

            string itemLocation = loc.Trim(new char[]{' ', '\''});
            string[] items = itemLocation.Split(new char[]{ '/' });

            if (items.Length == 2)
            {
                try
                {
                    float f1 = float.Parse(items[0]);
                    float f2 = float.Parse(items[1]);
                    if (f1 >= -90.0F && f1 <= 90.0F && f2 >= -180.0F && f2 <= 180.0F)
                    {
                        return true;
                    }
                }
                catch (FormatException)
                {
                    return false;
                }
            }
            return false;
        }
        /// <summary>
        /// False until Load sets it, so tab changes made while building the form do not reset the
        /// main tab.
        /// </summary>
        private bool _allowTabEvent;
        //control for page count
        private void tbcLiftAndShift_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any tab change forgets the last lifted serial. Returning to the main tab resets the
            // area to the prompt, disables lifting and restarts the state machine thread if the
            // shift tab stopped it; the shift tab in lift mode stops the thread so logger messages
            // are not processed while shifting.
            _currentSerial = String.Empty;
            if (tbcLiftAndShift.SelectedIndex == tbcLiftAndShift.TabPages.IndexOf(tabMain))
            {
                this.mitemExport.Enabled = true;
                if (_allowTabEvent)
                {
                    _allowLift = false;
                    if (patrolStopped)
                    {
                        patrolStopped = false;
                        CStateMachine.Instance.StartThread(CStateMachine.StateEnum.LeakPatrol);
                    }
                    //reload setting
                    cbDMA.SelectedIndex = 0;

                    //zero out
                    lstDMAData.Items.Clear();
                    lblLoggersInDMA.Text = string.Empty;
                    lblLoggersRemaining.Text = string.Empty;
                }
            }
            else if (tbcLiftAndShift.SelectedIndex == tbcLiftAndShift.TabPages.IndexOf(tbpShift))
            {
                if (_modeLS)
                {
                    this.mitemExport.Enabled = false;
                    patrolStopped = true;
                    CStateMachine.Instance.StopThread();
                    tbSerial.Focus();
                }
            }
            else
            {
                if (_modeLS)
                {
                    this.mitemExport.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Skip marks the current logger "S" and moves forward.
        /// </summary>
        private void btSerialSkip_Click(object sender, EventArgs e)
        {
            SkipSerial(true, 1);
        }
        
        private void btnSerialBack_Click(object sender, EventArgs e)
        {
            // Back passes skip true as well, so the logger it leaves is also marked "S", and then
            // moves backward.
            SkipSerial(true, -1);
        }
        
        //go backwards and update shift serial that is next
        private void SkipSerial(bool skip, int direction)
        {
            // Finds the shown serial in _deployList, when skipping marks it "S" in the list and
            // table and blanks its deploy info, then steps in direction with wrap-around for at
            // most Count steps to the first logger not Deployed. With 5 loggers at index 4, moving
            // +1 tries index 0 next. If the serial is not found the walk counts from index 0.
            int pos = 0;
            int i = 0;
            if (_deployList.Count > 0 && !String.IsNullOrEmpty(tbSerial.Text))
            {
                foreach (FormLiftAndShift.PPlus p in _deployList)
                {
                    if (p.SerialNumber.ToString("00000000").CompareTo(tbSerial.Text) == 0)
                    {
                        p.Current = false;
                        if (skip)
                        {
                            p.DeployedStatus = "S";
                            this.liftAndShiftTableAdapter.UpdateDeployedStatus("S", p.SerialNumber);
                            //Set deployment data to nothing, can be recorded only once then removed in effect.
                            CDatabase.Instance.UpdateDeployInfo((UInt64)p.SerialNumber, " ", tbLocation.Text);
                        }
                        pos = i;
                        break;
                    }
                    ++i;
                }
            }
            else
            {
                return;
            }
            // Count steps visit every index once and end back at the start, so the logger just
            // left can be chosen again if it is still undeployed.
            for (int cycle = 0; cycle < _deployList.Count; ++cycle)
            {
                pos = pos + direction;
                if (pos < 0)
                {
                    pos = _deployList.Count - 1;
                }
                else if (pos >= _deployList.Count)
                {
                    pos = 0;
                }
                if (!_deployList[pos].Deployed)
                {
                    tbSerial.Text = _deployList[pos].ToString();
                    tbLocation.Text = _deployList[pos].Location;
                    _deployList[pos].Current = true;
                    return;
                }
            }
            // After an update (skip false) with nothing left, the user is told and the controls
            // lock; a skip with nothing left keeps the current text.
            if (!skip)
            {
                MessageBox.Show(CResourceHandler.Instance.NameText("L_S_NoOtherLoggersinDMA_Str"));
                SetControls(ControlState.LastLogger);
            }
        }
        
        //with the right switch, enabled controls change
        private void SetControls(ControlState state)
        {
            // Three layouts: a typed serial with Clear, auto increment with Back and Skip and a
            // read-only serial, and last logger with navigation disabled and fields cleared. Skip
            // and Clear occupy the same position, so only one of them is visible.
            switch (state)
            {
                case ControlState.AutoIncrementOff:
                    btnSerialBack.Visible = false;
                    btSerialSkip.Visible = false;
                    btnClear.Visible = true;
                    tbSerial.ReadOnly = false;
                    this.btnAddr2Update.Enabled = false;
                    break;
                case ControlState.AutoIncrementOn:
                    btnSerialBack.Visible = true;
                    btSerialSkip.Visible = true;
                    btnSerialBack.Enabled = true;
                    btSerialSkip.Enabled = true;
                    btnClear.Visible = false;
                    tbSerial.ReadOnly = true;
                    this.btnAddr2Update.Enabled = true;
                    break;
                case ControlState.LastLogger:
                    btnSerialBack.Enabled = false;
                    btSerialSkip.Enabled = false;
                    this.btnAddr2Update.Enabled = false;
                    //clear serial
                    tbSerial.Text = string.Empty;
                    tbNewAddr2.Text = string.Empty;
                    tbLocation.Text = String.Empty;
                    tbSerial.ReadOnly = true;
                    break;
            }
        }

        /// <summary>
        /// Reloads the selected shift area and shows its first logger as current.
        /// </summary>
        private void btnShiftReload_Click(object sender, EventArgs e)
        {
            if (!(string.IsNullOrEmpty(cbShiftDMA.Text)))
            {
                ReloadLSTable(cbShiftDMA.Text);
                //focus on first area.
                if (_deployList.Count > 0)
                {
                    _deployList[0].Current = true;
                    tbSerial.Text = _deployList[0].ToString();
                    tbLocation.Text = _deployList[0].Location;
                }
            }
            else
            {
                MessageBox.Show(CResourceHandler.Instance.NameText("L_S_Pls_SelDMA_Str"));
            }
        }
        //need update to work for patrol and shift
        private void ReloadLSTable(string dmaName)
        {
            // Branches on the tab: on the shift tab (1) it reloads through LoadNewDma, which in
            // lift mode resets each logger's LiftAndShift row; on the main tab (0) fast patrol
            // does the same, while lift mode rebuilds _deployList from the LiftAndShift rows
            // joined to Permalog by serial. Other tabs change nothing.
            Cursor.Current = Cursors.WaitCursor;
            if (tbcLiftAndShift.SelectedIndex == 1)
            {
                LoadNewDma(dmaName);
            }
            else if (tbcLiftAndShift.SelectedIndex == 0)
            {
                Patroller2DataSet.PermalogDataTable dtLoggers = permalogTableAdapter.GetDataByDMA(dmaName);
                // An area with no Permalog rows shows a message and leaves the list untouched.
                if (dtLoggers.Count != 0)
                {
                    if (!_modeLS)//Fast Patrol
                    {
                        LoadNewDma(dmaName);
                    }
                    else//Lift and Shift
                    {

                        //select logger, passing the DMA.
                        string filterString = @"dma = '" + dmaName.Replace("'", "''") + @"'";
                        Patroller2DataSet.LiftAndShiftDataTable dtLifts = liftAndShiftTableAdapter.GetLoggersByDmaName(dmaName);
                        //buffer and clear
                        _deployList.Clear();
                        foreach (Patroller2DataSet.LiftAndShiftRow rowPermalog in dtLifts)
                        {
                            // The serial is matched as eight-digit text; rowD[0] is read by column
                            // position 2, 5 and 1 for Address1, Address2 and location.
                            filterString = @"SerialNumber= '" + rowPermalog.SerialNumber.ToString("00000000") + @"'";
                            Patroller2DataSet.PermalogRow[] rowD = dtLoggers.Select(filterString) as Patroller2DataSet.PermalogRow[];

                            FormLiftAndShift.PPlus pp = new FormLiftAndShift.PPlus((int)rowPermalog.SerialNumber);
                            pp.Deployed = (rowPermalog.DeployedStatus.CompareTo("T") == 0) ? true : false;
                            pp.Lifted = (rowPermalog.LiftedStatus.CompareTo("T") == 0) ? true : false;
                            pp.Area = dmaName;
                            pp.Address1 = rowD[0][2] as string;
                            pp.Address2 = rowD[0][5] as string;
                            pp.Location = rowD[0][1] as string;
                            _deployList.Add(pp);
                        }
                    }
                }
                else
                {
                    MessageBox.Show(CResourceHandler.Instance.NameText("Main_DMA_Sub_Txt") + " " + dmaName + CResourceHandler.Instance.NameText("L_S_DMA_NotLoaded_Str").Replace('$', ' '));
                }
            }
            Cursor.Current = Cursors.Default;
        }
        //load new dma data.
        private void LoadNewDma(string dmaName)
        {
            // Loads every Permalog row for the area, filtered again on dma and sorted by serial.
            // In lift mode each logger's LiftAndShift row is created or overwritten with lifted
            // "F", deployed "N" and the current time, so progress for the area starts over. The
            // list is then rebuilt with every logger undeployed and sorted by the chosen option.
            string filterString = @"dma = '" + dmaName.Replace("'", "''") + @"'";
            string sortString = @"SerialNumber ASC";
            Patroller2DataSet.PermalogDataTable dt = permalogTableAdapter.GetDataByDMA(dmaName);

            // A null result from the cast leaves _deployList unchanged.
            Patroller2DataSet.PermalogRow[] rows = dt.Select(filterString, sortString) as Patroller2DataSet.PermalogRow[];
            if (rows != null)
            {
                //clear field
                _deployList.Clear();
                //reload if conditions met,
                foreach (Patroller2DataSet.PermalogRow row in rows)
                {
                    if (_modeLS)
                    {
                        int cantdo = (int)liftAndShiftTableAdapter.CountRowsBySerial(row.SerialNumber);
                        if (cantdo == 0)
                        {
                            //create
                            liftAndShiftTableAdapter.Insert(row.SerialNumber, row.DMA, "F", "N", DateTime.Now);
                        }
                        else
                        {
                            //update
                            liftAndShiftTableAdapter.Update(row.DMA, "F", "N", DateTime.Now, row.SerialNumber);
                        }
                    }
                    FormLiftAndShift.PPlus ppl = new FormLiftAndShift.PPlus((int)row.SerialNumber);
                    ppl.DeployedStatus = "N";
                    ppl.Deployed = false;
                    ppl.Lifted = false;
                    ppl.Current = false;
                    ppl.Area = dmaName;
                    ppl.Location = row.Location;
                    ppl.Address1 = row.Address1;
                    ppl.Address2 = row.Address2;
                    _deployList.Add(ppl);
                }
                // Sorted through an array copy, then copied back into the same list object.
                FormLiftAndShift.PPlus[] pp = _deployList.ToArray();
                if (_sortOption == displayBy.location)
                {
                    Array.Sort(pp, FormLiftAndShift.PPlus.sortLocationDescending());
                }
                else
                {
                    Array.Sort(pp, FormLiftAndShift.PPlus.sortSerialAscending());
                }
                _deployList.Clear();
                _deployList.AddRange(pp);
            }
        }
        private void SaveDeployListToDatabase()
        {
        }
        
        /// <summary>
        /// Lift mode lists loggers still deployed and not lifted; fast patrol lists every logger
        /// not lifted. Items follow _deployList order.
        /// </summary>
        private void UpdateListView()
        {
            lstDMAData.Items.Clear();
            Cursor.Current = Cursors.WaitCursor;
            foreach (FormLiftAndShift.PPlus p in _deployList)
            {
                if (_modeLS)//lift only deployed
                {
                    if (p.Deployed && !p.Lifted)
                    {
                        ListViewItem item = new ListViewItem(new string[] { p.ToString(), p.Address1, p.Address2, p.Location });
                        lstDMAData.Items.Add(item);
                    }
                }
                else//fast patrol all
                {
                    if (!p.Lifted)
                    {
                        ListViewItem item = new ListViewItem(new string[] { p.ToString(), p.Address1, p.Address2, p.Location });
                        lstDMAData.Items.Add(item);
                    }
                }
            }
            Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// Every entry with that serial is marked lifted and undeployed, and the LiftAndShift row
        /// gets lifted "T" and deployed "N"; the loop does not stop at the first match, so
        /// duplicates are each updated.
        /// </summary>
        private void SetLiftedStatus(string serial)
        {
            foreach (FormLiftAndShift.PPlus p in _deployList)
            {
                if (p.ToString() == serial)
                {
                    p.Lifted = true;
                    p.DeployedStatus = "N";
                    p.Deployed = false;
                    this.liftAndShiftTableAdapter.UpdateStatus("T", "N", long.Parse(serial));
                }
            }
        }
        //slightly different procedure for shift mode
        private void cbShiftDMA_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Loads only after Load has finished and while the shift tab is selected; Update is
            // enabled whenever the address box has text.
            if (!_firstRun && tbcLiftAndShift.SelectedIndex == 1)
            {
                LoadShiftDma(cbShiftDMA.Text);
            }
            this.btnAddr2Update.Enabled = string.IsNullOrEmpty(tbNewAddr2.Text) ? false : true;
        }
        //for shift only
        private bool LoadShiftDma(string dma)
        {
            // Saves the area under LSCurrentShiftDma and loads it. With auto increment the list is
            // sorted and the first undeployed logger shown; if all are deployed the controls lock.
            // Returns true only when auto increment is on and the list is non-empty.
            bool retVal = false;
            if (!String.IsNullOrEmpty(dma))
            {
                Services.SetAppSetting("LSCurrentShiftDma", dma);
                LoadDeployData(dma);

                if (CConfigPersisted.LSAutoInc)
                {
                    if (_deployList.Count > 0)
                    {
                        FormLiftAndShift.PPlus[] pp = _deployList.ToArray();
                        if (_sortOption == displayBy.location)
                        {
                            Array.Sort(pp, FormLiftAndShift.PPlus.sortLocationDescending());
                        }
                        else
                        {
                            Array.Sort(pp, FormLiftAndShift.PPlus.sortSerialAscending());
                        }
                        _deployList.Clear();
                        _deployList.AddRange(pp);
                        bool deployable = false;
                        foreach (FormLiftAndShift.PPlus p in _deployList)
                        {
                            if (!p.Deployed)
                            {
                                tbSerial.Text = (p.ToString());
                                tbLocation.Text = (p.Location);
                                deployable = true;
                                SetControls(ControlState.AutoIncrementOn);
                                break;
                            }
                        }
                        if (!deployable)
                        {
                            MessageBox.Show(CResourceHandler.Instance.NameText("L_S_AllLoggersDeployed_Str"));
                            SetControls(ControlState.LastLogger);
                        }
                        retVal = true;
                    }
                    else
                    {
                        MessageBox.Show(CResourceHandler.Instance.NameText("L_S_NoLoggersDeployedinDMA_Str"));
                        this.tbSerial.Text = "";
                        this.tbLocation.Text = "";
                        this.tbNewAddr2.Text = "";
                    }
                }
                else
                {
                    SetControls(ControlState.AutoIncrementOff);
                }
            }
            else
            {
                MessageBox.Show(CResourceHandler.Instance.NameText("L_S_Pls_SelDMA_Str"));
            }
            return retVal;
        }
        //load from a table for shift and lift.
        private void LoadDeployData(string dmaName)
        {
            // Builds _deployList from the area's LiftAndShift rows, taking addresses and location
            // from the matching Permalog row when there is one, null otherwise. An area with no
            // LiftAndShift rows is handed to ReloadLSTable, which on the shift tab creates them
            // through LoadNewDma.
            try
            {
                string filterString;
                // An InvalidOperationException anywhere in this block is swallowed, leaving
                // whatever part of the list was already built.
                Patroller2DataSet.LiftAndShiftDataTable l = liftAndShiftTableAdapter.GetLoggersByDmaName(dmaName);
                if (l.Count > 0)
                {
                    //reload if conditions met,
                    _deployList.Clear();
                    // Updated only when rows exist; DeSerializePatrolData builds its per-area file
                    // name from it.
                    _currentDMA = dmaName;
                    Patroller2DataSet.PermalogDataTable dtLoggers = permalogTableAdapter.GetDataByDMA(dmaName);
                    foreach (Patroller2DataSet.LiftAndShiftRow rowPermalog in l)
                    {
                        filterString = @"SerialNumber= '" + rowPermalog.SerialNumber.ToString("00000000") + @"'";
                        Patroller2DataSet.PermalogRow[] rowD = (Patroller2DataSet.PermalogRow[])dtLoggers.Select(filterString);
                        FormLiftAndShift.PPlus pp = new FormLiftAndShift.PPlus((int)rowPermalog.SerialNumber);

                        pp.Lifted = (rowPermalog.LiftedStatus.CompareTo("T") == 0) ? true : false;
                        pp.Deployed = (rowPermalog.DeployedStatus.CompareTo("T") == 0) ? true : false;
                        pp.DeployedStatus = rowPermalog.DeployedStatus;
                        if (rowD.Length > 0)
                        {
                            pp.Address1 = rowD[0].Address1;
                            pp.Address2 = rowD[0].Address2;
                            pp.Location = rowD[0].Location;
                        }
                        _deployList.Add(pp);
                    }
                }
                else
                {
                    ReloadLSTable(dmaName);
                }
            }
            catch (InvalidOperationException)
            {
            }
        }
        //sorting option for when column header clicked
        private void lstDMAData_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
        {
            // Clicking a header sorts the whole list by that column, serial numerically and the
            // others as text with blanks first, then redraws; the order lasts until the next load.
            if (_deployList.Count > 0)
            {
                //serial
                if (e.Column == 0)
                {
                    FormLiftAndShift.PPlus[] pp = _deployList.ToArray();
                    Array.Sort(pp, FormLiftAndShift.PPlus.sortSerialAscending());
                    _deployList.Clear();
                    _deployList.AddRange(pp);
                }
                //addr1
                else if (e.Column == 1)
                {
                    FormLiftAndShift.PPlus[] pp = _deployList.ToArray();
                    Array.Sort(pp, FormLiftAndShift.PPlus.sortAddress1Descending());
                    _deployList.Clear();
                    _deployList.AddRange(pp);
                }
                //addr2
                else if (e.Column == 2)
                {
                    FormLiftAndShift.PPlus[] pp = _deployList.ToArray();
                    Array.Sort(pp, FormLiftAndShift.PPlus.sortAddress2Descending());
                    _deployList.Clear();
                    _deployList.AddRange(pp);
                }
                //location
                else if (e.Column == 3)
                {
                    FormLiftAndShift.PPlus[] pp = _deployList.ToArray();
                    Array.Sort(pp, FormLiftAndShift.PPlus.sortLocationDescending());
                    _deployList.Clear();
                    _deployList.AddRange(pp);
                }
                SetLiftScreen();
            }
        }
        //change status for logger and reset
        private void btnClear_Click(object sender, EventArgs e)
        {
            // Clears the three shift fields and disables Update without touching the database.
            this.tbLocation.Text = string.Empty;
            this.tbNewAddr2.Text = string.Empty;
            this.tbSerial.Text = string.Empty;
            this.btnAddr2Update.Enabled = false;
        }
    }
}
