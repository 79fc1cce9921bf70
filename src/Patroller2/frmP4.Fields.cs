/*
 * Holds the state and designer controls of the frmP4 form: frame offset constants, timeout limits,
 * counters and flags, the per-day bit vectors, and the tabs, lists and timers of a Windows CE form
 * (InputPanel and Notification come from Microsoft.WindowsCE.Forms). Every counter starts at zero
 * and every flag at false except _soundCheckEnabled, which starts true. Dispose releases the
 * designer's component container before handing off to the base Form.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using System.Threading;
using System.Resources;
using InTheHand.Net.Sockets;
using System.Collections.Specialized;


namespace Patroller2
{
    public partial class frmP4 : Form
    {
        /// <summary>
        /// The data and clock payloads both start at 9, directly after the single byte at index 8.
        /// P4_COMMAND_ID shares that value 8.
        /// </summary>
        const int P4_DATA_START_INDEX = 9;
        const int P4_RTC_START_INDEX=9;
        const int P4_DATA_ID_INDEX = 8;
        /// <summary>
        /// The request type at 4 and the serial number at 5 sit before the id byte at 8. Index 8 is
        /// where both P4_DATA_ID_INDEX and P4_COMMAND_ID point.
        /// </summary>
        const int P4_REQ_TYPE_INDEX = 4;
        const int P4_SERIAL_NUM_INDEX = 5;
        /// <summary>
        /// The data and command limits are equal at 55, while the interface limit is shorter at 20.
        /// No unit is given here.
        /// </summary>
        const int P4_DATA_TIMEOUT = 55;
        const int P4_COMMAND_TIMEOUT = 55;
        const int P4_INTERFACE_TIMEOUT = 20;
        const int P4_COMMAND_ID = 8;
        /// <summary>
        /// Four histogram offsets spaced 25 apart (0, 25, 50, 75), so each block can span at most
        /// 25 elements before the next one begins.
        /// </summary>
        const int HISTO1_INDEX = 0;
        const int HISTO2_INDEX = 25;
        const int HISTO3_INDEX = 50;
        const int HISTO4_INDEX = 75;

        /// <summary>
        /// Stays null until a logger is chosen for setup.
        /// </summary>
        private string _loggerToSetup = null;

        /// <summary>
        /// The two counters run separately, one for general timeouts and one for the interface, and
        /// both start at zero.
        /// </summary>
        private int _timeoutCount = 0;
        private int _timeoutInterfaceCount = 0;
        private ChartLib.CChart _chart;

        /// <summary>
        /// The flags below start false except _soundCheckEnabled, which starts true.
        /// </summary>
        private bool _receivedSignal = false;
        private bool _soundCheckEnabled = true;
        private int repliesCount = 0;
        private bool _statusLogsLoaded = false;
        /// <summary>
        /// This is the designer's container for non-visual components. Dispose frees it, and it may
        /// still be null if nothing was placed in it.
        /// </summary>
        private IContainer components;
        private MainMenu mainMenu1;
        private TabControl tabControlP4;
        private TabPage tbpMain;
        private TabPage tbpPatrolWindow;
        private Button btnDiscover;
        private Panel panel1;
        private RadioButton rbSunday;
        private RadioButton rbSat;
        private RadioButton rbFri;
        private RadioButton rbThu;
        private RadioButton rbWed;
        private RadioButton rbTue;
        private RadioButton rbMon;
        private RadioButton rbMonToFri;
        private RadioButton rbAll;
        private TabPage tbpLoggingDays;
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
        private ComboBox cbLogStartTimeHour;
        private Label lblLeakConfDelay;
        private Button btnSendLogging;
        private MenuItem mitemConnect;

        private bool _setPatrolMode = false;
        private bool _setFixedNetworkMode = false;

        private int _isensorcheckcounter = 0;
        private bool _bIxvilorAndDortevoVer = false;
        private StatusBar sbP4;
        private Label lblLeakConfHours;
        private Microsoft.WindowsCE.Forms.InputPanel inputPanel;
        private Label lblSerialNumber;
        private Label label8;
        private CheckBox cb7AM;
        private Label label1;
        private CheckBox cb6AM;
        private Label label2;
        private CheckBox cb5AM;
        private Label label3;
        private CheckBox cb4AM;
        private Label label4;
        private CheckBox cb3AM;
        private Label label5;
        private CheckBox cb2AM;
        private Label label6;
        private CheckBox cb1AM;
        private Label label7;
        private CheckBox cb12AM;
        private Label lblAM;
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
        private ComboBox cbLeakConfTimeHour;
        private Label lblDiscoverMessage;
        private TabPage tbpTimeSetup;
        private Label lblSetTime;
        private DateTimePicker dtpDate;
        private Button btnSendTime;
        private Button btnSetTimeNow;
        private Label lblTimeSetMessage;
        private Label lblLogDaysMessage;
        private Button btnEdit;
        private TabPage tbpUtility;
        private Label lblUtilityMessage;
        private ComboBox cbP4Commands;
        private Label lblCommand;
        /// <summary>
        /// The name is fully qualified because both System.Threading and System.Windows.Forms are
        /// imported, and both define a Timer. This one ticks on the UI thread, like the other Forms
        /// timers declared below.
        /// </summary>
        private System.Windows.Forms.Timer tmrSendCommand;
        private PictureBox pbP4Utility;
        private CheckBox cbSignalToFile;
        private System.Windows.Forms.Timer tmrInterfaceTimeout;
        private ProgressBar pbConnectionProgress;
        private ProgressBar pbCommandTimeout;
        private Button btnSend;
        private ListView lvPermalogList;
        private ColumnHeader clmSerial;
        private ColumnHeader clmStatus;
        private ColumnHeader clmComms;
        private CheckBox chkRtc;
        private CheckBox chkLoggingDays;
        private CheckBox chkPatrolWindow;
        private System.Windows.Forms.ListView lstLevelSpread;
        private CheckBox chkSleep;
        private System.Windows.Forms.Timer tmrMultisetup;
        private Button btnRead;
        private ColumnHeader clmLocation;
        private CheckBox chkLiftAndShift;
        private Microsoft.WindowsCE.Forms.Notification notification1;
        private System.Windows.Forms.Timer tmrTimeout;
        private System.Windows.Forms.Timer tmrCommandTimeout;
        private Button btnSetDefault;

        private TabPage tbpLogs;
        private WebBrowser webBrowser1;
        private Button btnDeleteLogs;
        private ListView lvStatusLogs;
        private ColumnHeader colSerial;
        private ColumnHeader colDate;
        private ColumnHeader colState;
        private Button btnSaveLevAndSp;
        private CheckBox cbEconMode;
        private Label lblLogStartTimeHour;
        private ComboBox cbLogStartTimeMinutes;
        private Label lblLoggingStartTimeMinutes;
        private Label lblLeakConfMinutes;
        private ComboBox cbLeakConfTimeMinutes;
        private Label lbl_GMTOffset;
        private NumericUpDown numericUpDownGMTOffset;

        /// <summary>
        /// The array stays null until it is assigned, so any code that reads it must handle null.
        /// </summary>
        private Char[] cDistributorOptionsArray;
        /// <summary>
        /// BitVector32 is a struct, so every one of these vectors starts with all 32 bits clear
        /// until it is assigned. There is one for each weekday plus the Mon-to-Fri and All groups.
        /// </summary>
        private BitVector32 _bvSun, _bvMon, _bvTue, _bvWed, _bvThu, _bvFri, _bvSat, _bvMonToFri,_bvAll;

        private TextBox txtBoxP4Debugcounter;

        /// <summary>
        /// Uses the standard Form disposal pattern, where disposing is true for an explicit Dispose
        /// call and false on the finalizer path.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed objects are released only when disposing is true, because they must not be
            // touched during finalization.
            if (disposing)
            {
                // This null check guards the case where the designer never created a container.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // The base call runs on both paths, so the Form frees its own resources even when
            // disposing is false.
            base.Dispose(disposing);
        }
    }
}
