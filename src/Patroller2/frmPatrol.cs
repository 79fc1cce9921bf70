/*
 * Runs a leak-patrol screen. When it loads, it reloads saved patrol rows from XML, subscribes to
 * logger messages and state-machine notices, and starts the patrol state machine along with a
 * background timer thread. NewLog drops duplicate messages and adds the rest to a shared pending
 * list under a lock. Roughly every 250 ms the timer thread posts GraphUpdateHandler to the UI
 * thread, which passes the pending batch to the chart, applies it to the battery icon, list rows,
 * LED status and detail labels, then empties the list. Stopping joins the timer thread before
 * stopping the state machine; closing also unsubscribes and writes the rows back to XML.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Xml.Serialization;
using System.Text;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using Microsoft.Win32;
using ChartLib;

namespace Patroller2
{
    public class frmPatrol : Form
    {
        /// <summary>
        /// Chart slot for the next graph tick, cycling 0 to 20; being static, it carries over
        /// between instances of the form.
        /// </summary>
        private static int _graphArrayIndex = 0;
        /// <summary>
        /// Lets the first background paint draw the graph; it is set back to true on closing so the
        /// next showing repaints too.
        /// </summary>
        private static bool _firstTime = true;
        private static bool _historyDisplayed = false;
        /// <summary>
        /// Guards _ArgList, which NewLog fills and the UI-thread handlers read and clear.
        /// </summary>
        private static object _syncRoot = new object();
        /// <summary>
        /// Set in Load and cleared in Closing; the interface clock warning in NewLog is shown only
        /// while it is set.
        /// </summary>
        static bool _activated = false;

        /// <summary>
        /// Used with BeginInvoke and Invoke to run work on the form's UI thread.
        /// </summary>
        private delegate void GraphHandler();
        private delegate void MHandler(ReadEventArgs e);
        private delegate void SMMessageHandler(SMEventArgs smeArgs);

        private enum MessageTypeEnum
        {
            GetAllRecs = 1,
            GetNextRec,
            Heartbeat,
            DeleteDBRec,
            DeleteDB
        }

        private enum SCANPARAMS
        {
            scanTime = 50,                          //Wait 50 millisecs between scans
            timeout = 10,                           //10 seconds from start to end of txn
            connectTimeout = 2,                     // 2 seconds to attempt rf connect
        }

       #region inner class

        /// <summary>
        /// Common base for per-logger records: a serial number and a time, where the time defaults
        /// to the moment the record is created.
        /// </summary>
        [Serializable]
        public abstract class LoggerBase
        {
            protected ulong _serialNumber;
            protected DateTime _time = DateTime.Now;

            public abstract ulong Serial { get; set; }
            public abstract DateTime Time { get; set; }
        }

        /// <summary>
        /// One row of the patrol list. It is kept in _stackPatrolLogs and saved to PatrolLogs.xml
        /// through XmlSerializer, which needs the public parameterless constructor and the public
        /// read/write properties below.
        /// </summary>
        public class PatrolLog : LoggerBase
        {
            protected int _level;
            protected int _spread;
            protected bool _status;
            protected string _strStatus;

            /// <summary>
            /// New records start as "no leak" with zero level and spread, using the localized
            /// no-leak text.
            /// </summary>
            public PatrolLog()
            {
                _level = 0;
                _spread = 0;
                _status = false;
                _strStatus = CResourceHandler.Instance.NameText("Gen_NoLk_Str");
            }

            public override ulong Serial
            {
                set
                {
                    _serialNumber = value;
                }
                get
                {
                    return _serialNumber;
                }
            }

            public override DateTime Time
            {
                set
                {
                    _time = value;
                }
                get
                {
                    return _time;
                }
            }

            public int Level
            {
                set
                {
                    _level = value;
                }
                get
                {
                    return _level;
                }
            }

            public int Spread
            {
                set
                {
                    _spread = value;
                }
                get
                {
                    return _spread;
                }
            }

            public bool LeakStatus
            {
                set
                {
                    _status = value;
                }
                get
                {
                    return _status;
                }
            }

            public string LeakStatusStr
            {
                set
                {
                    _strStatus = value;
                }
                get
                {
                    return _strStatus;
                }
            }
        }

        /// <summary>
        /// Last LED state seen for one logger serial, used so that the LED message is shown only
        /// when a logger is first heard or its LED byte changes.
        /// </summary>
        public class PermalogLEDStatus : LoggerBase
        {
            protected byte _ledStatus;
            protected string _statusStr;

            /// <summary>
            /// Sets the field directly rather than through Status, so State stays null until Status
            /// is assigned.
            /// </summary>
            public PermalogLEDStatus()
            {
                _ledStatus = 2;
            }

            public PermalogLEDStatus(ulong serial)
            {
                _serialNumber = serial;
                _ledStatus = 2;
            }

            public override ulong Serial
            {
                set
                {
                    _serialNumber = value;
                }
                get
                {
                    return _serialNumber;
                }
            }

            public override DateTime Time
            {
                set
                {
                    _time = value;
                }
                get
                {
                    return _time;
                }
            }

            /// <summary>
            /// The setter also rebuilds the State text: 0 gives "Off", 1 gives "On", and any other
            /// byte gives "Def". Because State has no setter, XmlSerializer does not write it; it
            /// is rebuilt when Status is set on load.
            /// </summary>
            public byte Status
            {
                set
                {
                    _ledStatus = value;
                    if (value == 0)
                        _statusStr = "Off";
                    else if (value == 1)
                        _statusStr = "On";
                    else
                        _statusStr = "Def";
                }
                get
                {
                    return _ledStatus;
                }
            }

            public string State
            {
                get
                {
                    return _statusStr;
                }
            }
        }
        /// <summary>
        /// Pending messages received since the last graph tick. A message is added only if no
        /// pending entry has the same serial and logged time.
        /// </summary>
        private List<ReadEventArgs> _ArgList = new List<ReadEventArgs>();
        #endregion

        /// <summary>
        /// GraphUpdater posts a graph update at most once per interval of this many milliseconds.
        /// </summary>
        int _screenUpdateInterval = 250;    //given in ms
        private bool _scan;              // Set when the suspend feature is toggled
        /// <summary>
        /// Keeps the GraphUpdater loop running; clearing it lets the thread exit so Join can
        /// return.
        /// </summary>
        private bool _patrolling;
        private Thread _graphThread;
        /// <summary>
        /// The last address text built by GetPermalogAdditionalInfo, shown again when patrol is
        /// stopped.
        /// </summary>
        private string _currentLoggerInfo = "";
        private CChart _chart;
        /// <summary>
        /// The latest state-machine message; the display prefixes it to logger details and LED
        /// text.
        /// </summary>
        private string _connectionMessage;
        /// <summary>
        /// An empty table until Load replaces it with the database's Permalog rows.
        /// </summary>
        private Patroller2DataSet.PermalogDataTable _dtPermalog;               // holds the Permalog items associated with this order item

        /// <summary>
        /// Patrol rows in the order they arrived (oldest first), saved to and restored from
        /// PatrolLogs.xml.
        /// </summary>
        private List<PatrolLog> _stackPatrolLogs = new List<PatrolLog>();
        private List<PermalogLEDStatus> _stackLEDStatusLogs = new List<PermalogLEDStatus>();

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MainMenu mnuLeak;
        private System.Windows.Forms.ListView lvLogs;
        private System.Windows.Forms.ColumnHeader colLogger;
        private System.Windows.Forms.ColumnHeader colLeak;
        private System.Windows.Forms.ColumnHeader colLevel;
        private System.Windows.Forms.ColumnHeader colSpread;
        private System.Windows.Forms.ColumnHeader colTime;
        private System.Windows.Forms.MenuItem mnuStart;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.MenuItem mitemClear;
        private System.Windows.Forms.PictureBox pbBattery;
        private System.Windows.Forms.PictureBox pbRadio;
        private System.Windows.Forms.ImageList imageList;
        private Patroller2DataSet patroller2DataSet;
        private System.Windows.Forms.Label lblSerial;
        private System.Windows.Forms.Label lblLeakStatus;
        private System.Windows.Forms.Label lblAddr1;
        private System.Windows.Forms.Label lblAddr2;
        private System.Windows.Forms.Label lblLevelSpread;

        /// <summary>
        /// Sets localized captions and column headers. The Permalog table and event subscriptions
        /// are set up later, in Load.
        /// </summary>
        public frmPatrol()
        {
            InitializeComponent();
            _patrolling = false;
            _connectionMessage = CResourceHandler.Instance.NameText("Msg_NotConnected_Str");
            _dtPermalog = new Patroller2DataSet.PermalogDataTable();
            pbBattery.Image = Patroller2.Properties.Resources.BattLev100;

            this.Text = CResourceHandler.Instance.NameText("Main_Patrol_Btn");
            this.mitemClear.Text = CResourceHandler.Instance.NameText("Patrol_Clear_Txt");
            this.mnuStart.Text = CResourceHandler.Instance.NameText("Gen_Start_Str");

            lvLogs.Columns[0].Text = CResourceHandler.Instance.NameText("DB_LogGrid_Serial_Header");
            lvLogs.Columns[1].Text = CResourceHandler.Instance.NameText("DB_LogGrid_Lk_Header");
            lvLogs.Columns[2].Text = CResourceHandler.Instance.NameText("DB_LogGrid_Lv_Header");
            lvLogs.Columns[3].Text = CResourceHandler.Instance.NameText("DB_LogGrid_Sp_Header");
            lvLogs.Columns[4].Text = CResourceHandler.Instance.NameText("DB_LogGrid_Time_Header");

            _chart = new CChart();
            using (RegistryKey regkey = Registry.LocalMachine.OpenSubKey(Patroller2.Properties.Resources.BT_PATROLLER2_KEY))
            {
            }
        }

        /// <summary>
        /// Looks up the logger by building a DataTable filter of the form "SerialNumber =
        /// &lt;serial&gt;". With exactly one match it returns four lines joined by '\n' (serial,
        /// Address1, Address2, AdditionalInfo) and caches them. Any other match count caches an
        /// empty string and returns a single space, and UpdateAllHandler checks for that with
        /// Length &gt; 1.
        /// </summary>
        private string GetPermalogAdditionalInfo(string serial)
        {
            try
            {
                DataRow[] foundRows;
                foundRows = _dtPermalog.Select("SerialNumber = " + serial);
                StringBuilder info = new StringBuilder("");

                if (foundRows.Length == 1)
                {
                    info.Append(foundRows[0]["SerialNumber"] + "\n");
                    info.Append(foundRows[0]["Address1"] + "\n").Append(foundRows[0]["Address2"]);
                    info.Append("\n" + foundRows[0]["AdditionalInfo"]);
                    _currentLoggerInfo = info.ToString();
                    return info.ToString();
                }
                else
                {
                    _currentLoggerInfo = info.ToString();
                    return " ";
                }
            }
            catch (SqlCeException err)
            {
                MessageBox.Show(err.Message);
                return " ";
            }
        }

        /// <summary>
        /// Toggles patrol. If either flag is set it stops; otherwise it starts, and the label and
        /// menu text are switched to match.
        /// </summary>
        void StartPatrol()
        {
            bool bIsTest = false;
            if (_scan || _patrolling)                    //stop
            {
                mnuStart.Text = CResourceHandler.Instance.NameText("Gen_Start_Str");
                _scan = false;
                _patrolling = false;

                // Joining before stopping the state machine ensures no further graph ticks are
                // posted. This works because GraphUpdater posts with BeginInvoke and never blocks
                // on the UI thread.
                if (_graphThread != null)
                    _graphThread.Join();

                CStateMachine.Instance.StopThread();

                lblMessage.Text = CResourceHandler.Instance.NameText("Gen_Stopped_Str") + "\n" + _currentLoggerInfo;
            }
            else                                            // start..
            {
                mnuStart.Text = CResourceHandler.Instance.NameText("Gen_Stop_Str");

                _scan = true;

                // bIsTest is false here, so the state machine starts in LeakPatrol. The other
                // branch starts it in NoConnect and is otherwise the same.
                if (!bIsTest)
                {
                    bool bSuccess = CStateMachine.Instance.StartThread(CStateMachine.StateEnum.LeakPatrol);
                    if (!bSuccess)
                    {
                        MessageBox.Show(CErrorHandler.Instance.ErrorMessage);
                    }
                    else
                    {
                        // The graph thread is started only after the state machine reports
                        // success, so a failed start leaves only _scan set and the next call takes
                        // the stop path.
                        _patrolling = true;
                        _graphThread = new Thread(new ThreadStart(GraphUpdater));
                        _graphThread.Priority = ThreadPriority.Normal;
                        _graphThread.Start();
                    }
                }
                else
                {
                    bool bSuccess = true;
                    bSuccess = CStateMachine.Instance.StartThread(CStateMachine.StateEnum.NoConnect);
                    if (!bSuccess)
                    {
                        MessageBox.Show(CErrorHandler.Instance.ErrorMessage);
                    }
                    else
                    {
                        _patrolling = true;
                        _graphThread = new Thread(new ThreadStart(GraphUpdater));
                        _graphThread.Priority = ThreadPriority.Normal;
                        _graphThread.Start();
                    }
                }                

                lblMessage.Text = CResourceHandler.Instance.NameText("Gen_Started_Str");
            }
        }

        #region handler(s) and callback(s)

        /// <summary>
        /// Receives every decoded message from the message interface. Battery, close and history
        /// messages are only queued here, and the UI work happens later in UpdateAllHandler and
        /// GraphUpdateHandler. Clock-check messages are handled immediately.
        /// </summary>
        protected void NewLog(object sender, ReadEventArgs args)
        {
            try
            {
                if (args.completeMessage != null)
                {
                    switch (args.messageType)
                    {
                        case 58:                                          //Battery level
                        case CMessageInterface.RESPONSE_CLOSE:
                        case CMessageInterface.RESPONSE_LOG_HISTORY:      //Logging History
                            lock (_syncRoot)
                            {
                                // Compares against pending entries only. Once the list is cleared
                                // on a tick, the same serial and time can be queued again.
                                bool bNotDuplicate = true;
                                if (_ArgList.Count > 0)
                                {
                                    foreach (ReadEventArgs argsL in _ArgList)
                                    {
                                        if (argsL.serialNumber == args.serialNumber && argsL.timeLogged == args.timeLogged)
                                        {
                                            bNotDuplicate = false;
                                        }
                                    }
                                }
                                else
                                {
                                    bNotDuplicate = true;
                                }

                                if (bNotDuplicate)
                                {
                                    _ArgList.Add(args);
                                }
                            }
                            break;
                        case 51:                                          //Interface clock check
                            if (_activated)
                            {
                                // For example, a logged time 45 minutes behind the handheld's
                                // clock gives 45.00 in the warning. Any gap of 30 minutes or less
                                // shows nothing.
                                TimeSpan ts = DateTime.Now.Subtract(args.timeLogged);
                                if (ts.TotalMinutes > 30)
                                {
                                    // '$' in the resource strings marks where a line break goes.
                                    MessageBox.Show(CResourceHandler.Instance.NameText("Patrol_TimeDiff_P1_Str").Replace('$', '\n') + ts.TotalMinutes.ToString("F") +
                                        " " + CResourceHandler.Instance.NameText("Patrol_TimeDiff_P2_Str").Replace('$', '\n'),
                                        CResourceHandler.Instance.NameText("Patrol_InterfaceTimeErr_Str"),
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Warning,
                                        MessageBoxDefaultButton.Button1);
                                }
                            }
                            break;
                    }
                }
            }
            catch (ArgumentOutOfRangeException err)
            {
                MessageBox.Show(err.Message);
            }
            catch (ArgumentNullException err)
            {
                MessageBox.Show(err.Message);
            }
            catch (ArgumentException err)
            {
                MessageBox.Show(err.Message);
            }
        }

        // Handles messages from the CStateMachine
        void NewSMMessage(object sender, SMEventArgs smeArgs)
        {
            Invoke(new SMMessageHandler(UpdateMessageDisplay), new object[] { smeArgs });
        }

        // Called in time with the graph update, to prevent collision with graph update
        public void UpdateAllHandler()
        {
            PermalogLEDStatus logLEDItem;
            bool bAdd = false;
            bool bUpdate = false;
            int intTemp, int1, int2;
            
            lock (_syncRoot)
            {
                lvLogs.BeginUpdate();
                foreach (ReadEventArgs args in _ArgList)
                {
                    bAdd = false;
                    switch (args.messageType)
                    {
                        case 58:                                          //Battery level
                            pbBattery.Visible = true;
                            // Bytes 5 and 6 form a big-endian 16-bit value. For example, 0x1C and
                            // 0x52 give 28*256+82 = 7250, which falls in the middle band. Below
                            // 7250 shows BattLev0, 7250 to 7749 shows BattLev50, and 7750 or above
                            // shows BattLev100.
                            int1 = args.completeBytes[5];
                            int2 = args.completeBytes[6];
                            intTemp = (int1<<8 | int2);
                            if (intTemp < 7250)
                                pbBattery.Image = Patroller2.Properties.Resources.BattLev0;
                            else if (intTemp >= 7250 && intTemp < 7750)
                                pbBattery.Image = Patroller2.Properties.Resources.BattLev50;
                            else
                                pbBattery.Image = Patroller2.Properties.Resources.BattLev100;
                            break;
                        case CMessageInterface.RESPONSE_CLOSE:
                            bUpdate = true;
                            // completeMessage[0] is the serial text, matched against the first
                            // column of each list row.
                            string dispInfo = GetPermalogAdditionalInfo(args.completeMessage[0]);
                            lblAddr1.Text = "";
                            lblAddr2.Text = "";
                            lblLevelSpread.Text = "";
                            if (dispInfo.Length > 1)
                            {
                                string[] infoLine;
                                infoLine = dispInfo.Split('\n');
                                if (infoLine.Length > 1)
                                {
                                    string info0 = infoLine[1], info1 = infoLine[2], info2 = infoLine[3];
                                    info0 = info0.TrimStart('"');
                                    info0 = info0.TrimEnd('"');
                                    info1 = info1.TrimStart('"');
                                    info1 = info1.TrimEnd('"');
                                    info2 = info2.TrimStart('"');
                                    info2 = info2.TrimEnd('"');
                                    lblAddr1.Text = info0;
                                    lblAddr2.Text = info1;
                                    lblMessage.Text = _connectionMessage + '\n' + infoLine[0] + '\n' + info0 + '\n' + info2;
                                }
                            }
                            else
                            {
                                lblMessage.Text = _connectionMessage;
                            }
                    
                            // Only the row for this logger is coloured, red for a leak and green
                            // otherwise; all other rows go white. bAdd records that the row
                            // already exists, so no new row is inserted.
                            foreach (ListViewItem item in lvLogs.Items)
                            {
                                if (item.Text == args.completeMessage[0])
                                {
                                    item.SubItems[4].Text = args.timeLogged.ToString("t");
                                    bAdd = true;
                                    if (args.leak)
                                        item.BackColor = Color.Red;
                                    else
                                        item.BackColor = Color.LimeGreen;
                                }
                                else
                                {
                                    item.BackColor = Color.White;
                                }
                            }

                            //Update logger LED status
                            {
                                // logFoundIndex ends at the matching entry's position; it is only
                                // used when bFound is true.
                                bool bFound = false;
                                int logFoundIndex = 0;
                                foreach (PermalogLEDStatus ledStatusItem in _stackLEDStatusLogs)
                                {
                                    if (ledStatusItem.Serial == args.serialNumber)
                                    {
                                        bFound = true;
                                        break;
                                    }
                                    logFoundIndex++;
                                }
                                if (bFound == false)
                                {
                                    logLEDItem = new PermalogLEDStatus(args.serialNumber);
                                    // Byte 17 of the raw message is the LED state.
                                    logLEDItem.Status = args.completeBytes[17];
                                    logLEDItem.Time = DateTime.Now;
                                    _stackLEDStatusLogs.Add(logLEDItem);

                                    string strLEDStatus = "";
                                    if (logLEDItem.Status == 0x00)       //LED Light off
                                        strLEDStatus = CResourceHandler.Instance.NameText("Eng_ProdList_TestLEDOff");
                                    else if (logLEDItem.Status == 0x01)  //LED ON
                                        strLEDStatus = CResourceHandler.Instance.NameText("Eng_ProdList_TestLEDOn");
                                    else                                //Default case
                                        strLEDStatus = CResourceHandler.Instance.NameText("L_S_LED_Default_Str");

                                    lblMessage.Text = _connectionMessage + '\n' + strLEDStatus; 
                                }
                                else
                                {
                                    // For a logger already seen, the LED text is shown again only
                                    // when byte 17 differs from the stored state.
                                    if (_stackLEDStatusLogs[logFoundIndex].Status != args.completeBytes[17])
                                    {
                                        _stackLEDStatusLogs[logFoundIndex].Status = args.completeBytes[17];

                                        string strLEDStatus = "";
                                        if (_stackLEDStatusLogs[logFoundIndex].Status == 0x00)      //LED Light off
                                            strLEDStatus = CResourceHandler.Instance.NameText("Eng_ProdList_TestLEDOff");
                                        else if (_stackLEDStatusLogs[logFoundIndex].Status == 0x01) //LED ON
                                            strLEDStatus = CResourceHandler.Instance.NameText("Eng_ProdList_TestLEDOn");
                                        else                                                    //default
                                            strLEDStatus = CResourceHandler.Instance.NameText("L_S_LED_Default_Str");

                                        lblMessage.Text = _connectionMessage + '\n' + strLEDStatus;
                                    }
                                }
                            }

                            if (!bAdd)
                            {
                                // Builds a row from completeMessage, which fills the cells in
                                // column order; the time cell is then reformatted. Level and
                                // spread are parsed from cells 2 and 3 for the saved PatrolLog.
                                ListViewItem Item = new ListViewItem(args.completeMessage);
                                PatrolLog log = new PatrolLog();
                                log.Serial = args.serialNumber;
                                log.Level = Int32.Parse(args.completeMessage[2]);
                                log.Spread = Int32.Parse(args.completeMessage[3]);
                                log.Time = args.timeLogged;
                                log.LeakStatus = args.leak;

                                if (args.leak)
                                {
                                    log.LeakStatusStr = CResourceHandler.Instance.NameText("Gen_Lk_Str");
                                }
                                else
                                {
                                    log.LeakStatusStr = CResourceHandler.Instance.NameText("Gen_NoLk_Str");
                                }

                                DateTime logTime = args.timeLogged.Date;
                                // A reading logged today shows its short time; an older one shows
                                // day and month, for example "05Mar".
                                if (logTime.CompareTo(DateTime.Today) == 0)
                                    Item.SubItems[4].Text = args.timeLogged.ToString("t");
                                else
                                    Item.SubItems[4].Text = args.timeLogged.ToString("ddMMM");
                                
                                if (args.leak)
                                    Item.BackColor = Color.Red;
                                else
                                    Item.BackColor = Color.LimeGreen;

                                // Inserting at 0 puts the newest row at the top, while
                                // _stackPatrolLogs is appended to, so it stays oldest first.
                                lvLogs.Items.Insert(0, Item);
                                _stackPatrolLogs.Add(log);
                            }

                            if (args.leak)
                            {
                                lblSerial.ForeColor = Color.Red;
                                lblLeakStatus.Text = CResourceHandler.Instance.NameText("Gen_Lk_Str");
                            }
                            else
                            {
                                lblSerial.ForeColor = Color.LimeGreen;
                                lblLeakStatus.Text = CResourceHandler.Instance.NameText("Gen_NoLk_Str");
                            }
                            // Pads to eight digits, so serial 1234 shows as "00001234".
                            lblSerial.Text = args.serialNumber.ToString("00000000");
                            lblLevelSpread.Text = CResourceHandler.Instance.NameText("P4_Level_Str") + ": " + args.completeMessage[2]
                                + " " + CResourceHandler.Instance.NameText("P4_Spread_Str") + ": " + args.completeMessage[3];
                            break;
                    }
                }
                lvLogs.EndUpdate();

                // Set only when a close message was handled, so battery-only batches skip the
                // refresh.
                if (bUpdate)
                    lvLogs.Refresh();

                _ArgList.Clear();
            }
        }

        // Updates display with message sent by caller.  Also retains last message
        public void UpdateMessageDisplay(SMEventArgs smeArgs)
        {
            lblMessage.Text = smeArgs.message;
            _connectionMessage = smeArgs.message;
        }

        /// <summary>
        /// Runs on the UI thread for each graph tick. It copies the pending batch into an array the
        /// same length as _ArgList, so each message keeps its position. Only close and history
        /// messages are filled in, and other types leave a null slot. It then passes the array (or
        /// null when nothing is pending) and the current slot to the chart, redraws, advances the
        /// slot, and hands any pending messages to UpdateAllHandler.
        /// </summary>
        public void GraphUpdateHandler()
        {
            try
            {
                lock (_syncRoot)
                {
                if (_ArgList.Count > 0)
                {
                    ReadEventArgs[] pArgsL = new ReadEventArgs[_ArgList.Count];
                    int index = 0;
                    foreach (ReadEventArgs args in _ArgList)
                    {
                        switch (args.messageType)
                        {
                            case CMessageInterface.RESPONSE_CLOSE:
                            case CMessageInterface.RESPONSE_LOG_HISTORY:
                                pArgsL[index] = args;
                                break;
                        }
                        index++;
                    }

                    _chart.AddData(_graphArrayIndex, pArgsL);
                }
                else
                {
                    _chart.AddData(_graphArrayIndex, null);
                }
                }

                _chart.DrawPatrolGraph(this);

                // The slot wraps after 20: 19 becomes 20, and 20 becomes 0, giving 21 slots.
                if (_graphArrayIndex < 20)
                    _graphArrayIndex++;
                else
                    _graphArrayIndex = 0;

                if (_ArgList.Count > 0)
                    UpdateAllHandler();

                // UpdateAllHandler already clears the list; this covers the case where nothing was
                // pending at the check.
                lock (_syncRoot)
                {
                    _ArgList.Clear();
                }
            }
            catch (IndexOutOfRangeException err)
            {
                MessageBox.Show(err.Message);
            }
            catch (NullReferenceException err)
            {
                MessageBox.Show(err.Message);
            }
            catch (InvalidOperationException err)
            {
                MessageBox.Show(err.Message);
            }
        }
        #endregion

        /// <summary>
        /// Background loop that polls every 5 ms. It posts GraphUpdateHandler with BeginInvoke once
        /// at least _screenUpdateInterval ms have passed since the last post. It ends when
        /// _patrolling is cleared.
        /// </summary>
        private void GraphUpdater()
        {
            try
            {
                int lastGraphTicks = System.Environment.TickCount;
                int now = 0, delta = 0;
                while (_patrolling)                                     //this is a thread that calls an event to update the graph.
                {
                    now = System.Environment.TickCount;
                    // TickCount is an int in milliseconds; subtracting the two readings gives the
                    // elapsed time. For example, 1250 minus 1000 gives 250, which meets the 250 ms
                    // interval.
                    delta = now - lastGraphTicks;
                    if (delta >= _screenUpdateInterval)
                    {
                        BeginInvoke(new GraphHandler(GraphUpdateHandler));
                        lastGraphTicks = System.Environment.TickCount;
                    }

                    System.Threading.Thread.Sleep(5);
                }
            }
            catch (System.Threading.ThreadAbortException ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                System.Threading.Thread.Sleep(5);  // Wait 5 millisecs
            }
        }

        /// <summary>
        /// Paints the base background and the graph only on the first paint after showing, or when
        /// _historyDisplayed is set. Other background paints are skipped.
        /// </summary>
        protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e)
        {
            if (_firstTime || _historyDisplayed)
            {
                base.OnPaintBackground(e);

                _chart.DrawPatrolGraph(this);

                _firstTime = false;
                _historyDisplayed = false;
            }
        }

        private void mnuStart_Click(object sender, EventArgs e)
        {
            StartPatrol();
        }

        private void btnLogMode_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Clears both the visible rows and the saved list, so the cleared rows are also gone from
        /// the next PatrolLogs.xml.
        /// </summary>
        private void mitemClear_Click(object sender, EventArgs e)
        {
            lvLogs.Items.Clear();
            _stackPatrolLogs.Clear();
        }

        private void mitemMain_Click(object sender, EventArgs e)
        {
            // Return to main menu
            Hide();
        }

        /// <summary>
        /// Restores saved rows before subscribing to events, so restored rows sit below any new
        /// ones. It also loads the Permalog table for address lookups and then starts patrol, which
        /// takes the start path because both flags are false at this point.
        /// </summary>
        private void frmPatrol_Load(object sender, EventArgs e)
        {
            DeSerializePatrolData();
            CMessageInterface.Instance.completeMessage += NewLog;
            CStateMachine.Instance.OnSMMessage += NewSMMessage;
            _activated = true;

            _dtPermalog = CDatabase.Instance.GetPermalogs();

            if (CMessageInterface.Instance.ConnectionStatus == true)
            {
                lblMessage.Text = CResourceHandler.Instance.NameText("Msg_Connected") + CMessageInterface.Instance.ConnectedDevice;
            }
            else
            {
                lblMessage.Text = CResourceHandler.Instance.NameText("Msg_Not_Connected") + CMessageInterface.Instance.ConnectedDevice;
            }

            StartPatrol();
        }

        /// <summary>
        /// Repeats the stop sequence from StartPatrol, then unsubscribes both handlers so this form
        /// no longer receives events, and finally saves the patrol rows.
        /// </summary>
        private void frmPatrol_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Set flags to stop threads
            mnuStart.Text = CResourceHandler.Instance.NameText("Gen_Start_Str");
            _scan = false;
            _patrolling = false;
            _firstTime = true;
            _activated = false;

            // Wait for threads to stop
            if (_graphThread != null)
                _graphThread.Join();

            CStateMachine.Instance.StopThread();

            // Unsubscribe
            CMessageInterface.Instance.completeMessage -= NewLog;
            CStateMachine.Instance.OnSMMessage -= NewSMMessage;
            lblMessage.Text = CResourceHandler.Instance.NameText("Gen_Stopped_Str");

            SerializePatrolData();
        }

        /// <summary>
        /// Writes _stackPatrolLogs to PatrolLogs.xml in the executable's folder, overwriting any
        /// earlier file. The writer is closed in finally, even after an IOException.
        /// </summary>
        void SerializePatrolData()
        {
            string strExePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
            string str = strExePath + "\\" + "PatrolLogs.xml";

            TextWriter textWrite = new StreamWriter(str);
            try
            {
                XmlSerializer xs = new XmlSerializer(typeof(List<PatrolLog>));
                xs.Serialize(textWrite, _stackPatrolLogs);
            }
            catch (IOException err)
            {
                MessageBox.Show(err.Message, CResourceHandler.Instance.NameText("Gen_Deserialize_err_Str"));
            }
            finally
            {
                textWrite.Close();
            }
        }

        /// <summary>
        /// Reads PatrolLogs.xml if it exists and replaces _stackPatrolLogs with its contents. Each
        /// row is inserted at index 0, so the oldest-first list is shown newest on top. An
        /// InvalidOperationException from the serializer is reported, and the stream is closed in
        /// finally.
        /// </summary>
        void DeSerializePatrolData()
        {
            XmlSerializer xs = new XmlSerializer(typeof(List<PatrolLog>));
            string strExePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
            string str = strExePath + "\\" + "PatrolLogs.xml";
            // The backslash is swapped for the platform separator only when checking that the file
            // exists.
            FileInfo fileInfo = new FileInfo(str.Replace('\\', Path.DirectorySeparatorChar));
            if (fileInfo.Exists)
            {
                Stream fs = new FileStream(str, FileMode.Open);
                try
                {
                _stackPatrolLogs = (List<PatrolLog>)xs.Deserialize(fs);

                foreach (PatrolLog item in _stackPatrolLogs)
                {
                    ListViewItem Item = new ListViewItem(new string[] {item.Serial.ToString("00000000"),
                        item.LeakStatusStr, item.Level.ToString("d"), item.Spread.ToString("d"), item.Time.ToString("t")});

                    DateTime logTime = item.Time.Date;
                    if (logTime.CompareTo(DateTime.Today) == 0)
                        Item.SubItems[4].Text = item.Time.ToString("t");
                    else
                        Item.SubItems[4].Text = item.Time.ToString("ddMMM");

                    lvLogs.Items.Insert(0, Item);
                }
                }
                catch (InvalidOperationException err)
                {
                    MessageBox.Show(err.Message, CResourceHandler.Instance.NameText("Gen_Deserialize_err_Str"));
                }
                finally
                {
                    fs.Close();
                }
            }
        }

        /// <summary>
        /// Same pattern as SerializePatrolData, but for the LED states, written to
        /// PPlusLEDStatus.xml.
        /// </summary>
        void SerializeLEDStatusData()
        {
            string strExePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
            string str = strExePath + "\\" + "PPlusLEDStatus.xml";

            TextWriter textWrite = new StreamWriter(str);
            try
            {
                XmlSerializer xs = new XmlSerializer(typeof(List<PermalogLEDStatus>));
                xs.Serialize(textWrite, _stackLEDStatusLogs);
            }
            catch (IOException err)
            {
                MessageBox.Show(err.Message, CResourceHandler.Instance.NameText("Gen_Deserialize_err_Str"));
            }
            finally
            {
                textWrite.Close();
            }
        }

        /// <summary>
        /// Replaces _stackLEDStatusLogs with the saved LED states when PPlusLEDStatus.xml exists;
        /// Status is set during loading, so State is rebuilt.
        /// </summary>
        void DeSerializeLEDStatusData()
        {
            XmlSerializer xs = new XmlSerializer(typeof(List<PermalogLEDStatus>));
            string strExePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
            string str = strExePath + "\\" + "PPlusLEDStatus.xml";
            FileInfo fileInfo = new FileInfo(str);
            if (fileInfo.Exists)
            {
                Stream fs = new FileStream(str, FileMode.Open);
                _stackLEDStatusLogs = (List<PermalogLEDStatus>)xs.Deserialize(fs);
                fs.Close();
            }
        }

        /// <summary>
        /// Left hides the five detail labels and Right shows them again. KeyPreview is enabled in
        /// InitializeComponent, so the form sees these keys before the focused list does.
        /// </summary>
        private void frmPatrol_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Left:
                    lblSerial.Visible = false;
                    lblLeakStatus.Visible = false;
                    lblAddr1.Visible = false;
                    lblAddr2.Visible = false;
                    lblLevelSpread.Visible = false;
                    break;
                case Keys.Right:
                    lblSerial.Visible = true;
                    lblLeakStatus.Visible = true;
                    lblAddr1.Visible = true;
                    lblAddr2.Visible = true;
                    lblLevelSpread.Visible = true;
                    break;
            }
        }

        /// <summary>
        /// Disposes the designer's component container before disposing the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. It wires the menu clicks and the Load, Closing and KeyDown handlers,
        /// and sets KeyPreview so the form receives arrow keys first.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPatrol));
            this.mnuLeak = new System.Windows.Forms.MainMenu();
            this.mitemClear = new System.Windows.Forms.MenuItem();
            this.mnuStart = new System.Windows.Forms.MenuItem();
            this.lvLogs = new System.Windows.Forms.ListView();
            this.colLogger = new System.Windows.Forms.ColumnHeader();
            this.colLeak = new System.Windows.Forms.ColumnHeader();
            this.colLevel = new System.Windows.Forms.ColumnHeader();
            this.colSpread = new System.Windows.Forms.ColumnHeader();
            this.colTime = new System.Windows.Forms.ColumnHeader();
            this.lblMessage = new System.Windows.Forms.Label();
            this.pbBattery = new System.Windows.Forms.PictureBox();
            this.pbRadio = new System.Windows.Forms.PictureBox();
            this.imageList = new System.Windows.Forms.ImageList();
            this.patroller2DataSet = new Patroller2DataSet();
            this.lblSerial = new System.Windows.Forms.Label();
            this.lblLeakStatus = new System.Windows.Forms.Label();
            this.lblAddr1 = new System.Windows.Forms.Label();
            this.lblAddr2 = new System.Windows.Forms.Label();
            this.lblLevelSpread = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.patroller2DataSet)).BeginInit();
            this.SuspendLayout();
            // 
            // mnuLeak
            // 
            this.mnuLeak.MenuItems.Add(this.mitemClear);
            this.mnuLeak.MenuItems.Add(this.mnuStart);
            // 
            // mitemClear
            // 
            resources.ApplyResources(this.mitemClear, "mitemClear");
            this.mitemClear.Click += new System.EventHandler(this.mitemClear_Click);
            // 
            // mnuStart
            // 
            resources.ApplyResources(this.mnuStart, "mnuStart");
            this.mnuStart.Click += new System.EventHandler(this.mnuStart_Click);
            // 
            // lvLogs
            // 
            this.lvLogs.Columns.Add(this.colLogger);
            this.lvLogs.Columns.Add(this.colLeak);
            this.lvLogs.Columns.Add(this.colLevel);
            this.lvLogs.Columns.Add(this.colSpread);
            this.lvLogs.Columns.Add(this.colTime);
            resources.ApplyResources(this.lvLogs, "lvLogs");
            this.lvLogs.Name = "lvLogs";
            this.lvLogs.View = System.Windows.Forms.View.Details;
            // 
            // colLogger
            // 
            resources.ApplyResources(this.colLogger, "colLogger");
            // 
            // colLeak
            // 
            resources.ApplyResources(this.colLeak, "colLeak");
            // 
            // colLevel
            // 
            resources.ApplyResources(this.colLevel, "colLevel");
            // 
            // colSpread
            // 
            resources.ApplyResources(this.colSpread, "colSpread");
            // 
            // colTime
            // 
            resources.ApplyResources(this.colTime, "colTime");
            // 
            // lblMessage
            // 
            this.lblMessage.BackColor = System.Drawing.SystemColors.Info;
            resources.ApplyResources(this.lblMessage, "lblMessage");
            this.lblMessage.Name = "lblMessage";
            // 
            // pbBattery
            // 
            resources.ApplyResources(this.pbBattery, "pbBattery");
            this.pbBattery.Name = "pbBattery";
            // 
            // pbRadio
            // 
            resources.ApplyResources(this.pbRadio, "pbRadio");
            this.pbRadio.Name = "pbRadio";
            // 
            // imageList
            // 
            resources.ApplyResources(this.imageList, "imageList");
            this.imageList.Images.Clear();
            this.imageList.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource"))));
            this.imageList.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource1"))));
            this.imageList.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource2"))));
            // 
            // patroller2DataSet
            // 
            this.patroller2DataSet.DataSetName = "Patroller2DataSet";
            this.patroller2DataSet.Prefix = AppResource.String1;
            this.patroller2DataSet.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // lblSerial
            // 
            this.lblSerial.BackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.lblSerial, "lblSerial");
            this.lblSerial.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lblSerial.Name = "lblSerial";
            // 
            // lblLeakStatus
            // 
            this.lblLeakStatus.BackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.lblLeakStatus, "lblLeakStatus");
            this.lblLeakStatus.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lblLeakStatus.Name = "lblLeakStatus";
            // 
            // lblAddr1
            // 
            this.lblAddr1.BackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.lblAddr1, "lblAddr1");
            this.lblAddr1.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lblAddr1.Name = "lblAddr1";
            // 
            // lblAddr2
            // 
            this.lblAddr2.BackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.lblAddr2, "lblAddr2");
            this.lblAddr2.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lblAddr2.Name = "lblAddr2";
            // 
            // lblLevelSpread
            // 
            this.lblLevelSpread.BackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.lblLevelSpread, "lblLevelSpread");
            this.lblLevelSpread.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lblLevelSpread.Name = "lblLevelSpread";
            // 
            // frmPatrol
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.lblLevelSpread);
            this.Controls.Add(this.lblAddr2);
            this.Controls.Add(this.lblAddr1);
            this.Controls.Add(this.lblLeakStatus);
            this.Controls.Add(this.lblSerial);
            this.Controls.Add(this.pbRadio);
            this.Controls.Add(this.pbBattery);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.lvLogs);
            this.KeyPreview = true;
            this.Menu = this.mnuLeak;
            this.MinimizeBox = false;
            this.Name = "frmPatrol";
            this.Load += new System.EventHandler(this.frmPatrol_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmPatrol_Closing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmPatrol_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.patroller2DataSet)).EndInit();
            this.ResumeLayout(false);
        }
    }

}
