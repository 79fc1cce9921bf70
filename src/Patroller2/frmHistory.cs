/*
 * Drives a handheld form that exchanges byte-frame commands with noise loggers through the
 * CMessageInterface singleton. Each reply comes back as an event, is queued with BeginInvoke onto
 * the UI thread and handled in UpdateForm, which switches on the message type and updates the
 * shared _permalogs cache, the list views, the progress bars and the timers. Histogram downloads
 * are a request/reply chain: count the histograms, copy them to the interface, then request them
 * one by one, paced by the MonitorHistogramDownload worker thread. Finished sets are drawn on new
 * landscape tab pages, saved as CSV or AQ files, and CSV files can be read back. A second chain
 * fetches 29 days of level and spread, stores them in the database and marks each day leak or no
 * leak by pipe type, while tmrTimeout bounds whole operations and tmrInterfaceTimeout catches an
 * interface that stops replying.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Linq;
using GraphLib;
using Microsoft.WindowsCE.Forms;
using System.Globalization;
using Patroller2.UI;
using Patroller2;
using Patroller2.Patroller2DataSetTableAdapters;
using System.Text;
using ChartLib;

namespace Patroller2
{
    /// <summary>
    /// A Compact Framework Form that displays the available noise histories from connected P4Loggers and Permaloggers. It allows
    /// the user to save the histories to the PDA's file system. Streams language specific text from the CResourceHandler class for display purposes.
    /// </summary>
    public class frmHistory : Form
    {
        #region Member Fields
        
        /// <summary>
        /// Offsets into received frames (args.completeBytes). 9 is where 0x80 histogram values
        /// start, and minus 4 it is where the first serial of a discover reply starts. 10 is where
        /// 0xE9 samples and the latest level byte start; it is also sent as a page number byte and
        /// used as the 10 ms sleep in MonitorHistogramDownload. 8 minus one is the byte that marks
        /// an 0x80 histogram as Aqualog.
        /// </summary>
        private const int P4_DATA_START_INDEX = 9;
        private const int P4_HISTO_START_INDEX = 10;
        private const int P4_RTC_START_INDEX = 8;
        private const int P4_DATA_ID_INDEX = 8;
        private const int P4_REQ_TYPE_INDEX = 4;
        private const int P4_SERIAL_NUM_INDEX = 5;
        /// <summary>
        /// Counted in tmrTimeout ticks of 1000 ms, so a whole operation gives up after 110 s. Both
        /// progress bars have Maximum 55, so the bar fills twice over that span.
        /// </summary>
        private const int P4_DATA_TIMEOUT = 110;
        /// <summary>
        /// Counted in tmrInterfaceTimeout ticks. CommandCentre sets the interval to 1000 ms, and
        /// because the tick handler compares before it increments, the timeout fires on the 22nd
        /// tick without a reply.
        /// </summary>
        private const int P4_INTERFACE_TIMEOUT = 20;
        private const int P4_COMMAND_ID = 8;
        /// <summary>
        /// _timeoutCount drives tmrTimeout and both progress bars. Every path that ends an
        /// operation sets it back to 0 in the same place where it disables the timer.
        /// </summary>
        private int _timeoutCount;
        private int _timeoutInterfaceCount;
        /// <summary>
        /// Hand-off flag between UpdateForm on the UI thread, which sets it when an 0x80 histogram
        /// arrives, and MonitorHistogramDownload on its worker thread, which clears it when it
        /// sends the next request.
        /// </summary>
        private bool _nextHistogram;
        private CChart _chart;
        /// <summary>
        /// The view buttons set exactly one of these two flags. They decide how many histograms the
        /// 0xEB handler asks the interface for, when the monitor thread stops, and when the 0x80
        /// handler opens the graph tab.
        /// </summary>
        private bool _bViewAllGraphs;
        private bool _bViewLatestGraph;
        /// <summary>
        /// Counts replies in the level and spread chain: one 0xC9 reply with the latest day plus
        /// four 0x8F pages. Reaching 5 triggers database storage, deletion on the logger and
        /// display.
        /// </summary>
        private int _i29DaysLevelSpreadReplyCounter;
        private char[] cAdminOptionsArray;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.StatusBar sbAqualog;
        private System.Windows.Forms.TabControl tbcAqualog;
        private System.Windows.Forms.TabPage tbpDiscover;
        private System.Windows.Forms.ListView lvLoggers;
        private System.Windows.Forms.MenuItem mitemConnect;
        private System.Windows.Forms.ColumnHeader chSerial;
        private System.Windows.Forms.ImageList imgListSmall;
        private System.Windows.Forms.MenuItem mitemMenu;
        private System.Windows.Forms.TabPage tbpSetup;
        private System.Windows.Forms.Label lblLoggerInfo;
        private System.Windows.Forms.ProgressBar pbDownloadHisto;
        private System.Windows.Forms.Label lblAqualogDownloadMsg;
        private System.Windows.Forms.Timer tmrTimeout;
        private System.Windows.Forms.Timer tmrInterfaceTimeout;
        private System.Windows.Forms.ColumnHeader chDownloaded;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.MenuItem mitemFile;
        private System.Windows.Forms.MenuItem mitemSave;
        private System.Windows.Forms.MenuItem mitemOpen;
        private System.Windows.Forms.ColumnHeader chAvailNormGraphs;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem mitemSaveAsAQ80;
        private System.Windows.Forms.ProgressBar pbAqSetup;
        private Microsoft.WindowsCE.Forms.Notification noteAqualog;
        private System.Windows.Forms.LinkLabel linkHelp;
        private System.Windows.Forms.LinkLabel linkLabelSetup;
        private System.Windows.Forms.Button btnDiscover;
        private System.Windows.Forms.ListView lstLevelSpread;
        private System.Windows.Forms.Button btnSaveLevAndSp;
        private System.Windows.Forms.Button btnDownloadLandS;
        private System.Windows.Forms.PictureBox pbHistory;
        private System.Windows.Forms.ListView lvHistoryRowHeaders;
        private System.Windows.Forms.ComboBox cbPipeType;
        private System.Windows.Forms.Label lbPipeType;
        private System.Windows.Forms.Button btnViewAllGraphs;
        private System.Windows.Forms.Button btnViewLatestGraph;
        private System.Windows.Forms.MenuItem mItemDeleteLoggerHistory;
        #endregion

        /// <summary>
        /// Operations dispatched by CommandCentre. Values without a case in its switch send
        /// nothing.
        /// </summary>
        private enum Commands
        {
            Discover,
            Setup,
            Download,
            DeleteAq,
            Status,
            StopAqualog,
            DownloadLandS,
            DownloadHisto
        }

        /// <summary>
        /// Delegate shapes used with BeginInvoke, so that events raised by CMessageInterface are
        /// handled on the form's UI thread.
        /// </summary>
        private delegate void ConnectionHandler(ConnectionEventArgs args);
        private delegate void MHandler(ReadEventArgs args);
        private delegate void MessageDelegate(string serial, byte number);

        /// <summary>
        /// Static, so it is shared by every frmHistory instance. It is set to Normal before each
        /// download thread starts and is passed on to DownloadToPDA.
        /// </summary>
        private static HistogramType _histoTypeToDownload = HistogramType.Normal;
        /// <summary>
        /// In-memory cache of loggers and their histograms, found by SerialNumber through linear
        /// searches. Downloads, files loaded from disk and the discover list all read it and add to
        /// it; no code in this form removes entries.
        /// </summary>
        private List<PermalogPlus> _permalogs = new List<PermalogPlus>();
        private List<int> _histoArray = new List<int>(100);
        private List<int> _histogramList = new List<int>(100);
        /// <summary>
        /// Stays empty until the last spread page (0xD) arrives. cbPipeType_SelectedIndexChanged
        /// uses it as the test that a full level and spread set exists.
        /// </summary>
        private string _currentloggerWith29DayLevelAndSpread = "";
        /// <summary>
        /// Serial text of the last selected lvLoggers row, written zero-padded to 8 digits by the
        /// discover handler. Most command builders turn it into a number with int.Parse.
        /// </summary>
        private string _loggerToSetup = "";
        /// <summary>
        /// Passes the serial from the 0x7f reply to the MonitorHistogramDownload thread, because
        /// that thread method takes no parameters.
        /// </summary>
        private string _serialToDownload = "";

        /// <summary>
        /// Members 0 to 2 are cbPipeType indices. The _Value members are level-minus-spread
        /// thresholds in dB; a day counts as a leak when the difference is above the threshold. For
        /// example, level 40 and spread 27 give 13, which is a leak for Sensitive (13 &gt; 10) and
        /// Plastic (13 &gt; 12) but not for Normal (13 &gt; 15 fails).
        /// </summary>
        private enum PipeType
        {
            Pipe_Normal = 0,
            Pipe_Plastic = 1,
            Pipe_Sensitive = 2,
            Pipe_Normal_Value = 15,
            Pipe_Plastic_Value = 12,
            Pipe_Sensitive_Value = 10,
        };
        /// <summary>
        /// Per-day strings for the level and spread table. Index 0 is the latest day from the 0xC9
        /// reply, and indices 1 to 28 come from the four 0x8F pages and match the "-1" to "-28"
        /// columns. Slot 29 is never written, so it stays null.
        /// </summary>
        private string[] _tempLevel = new string[30];
        private string[] _tempSpread = new string[30];
        private string[] _tempLeak = new string[30];

        #region GUI Code
        /// <summary>
        /// Handles Form creation.
        /// 
        /// Initialises UI elements and a chart object and registers user event handler delegates for new message and
        /// connection changed events from the serial port thread. Streams text to user controls and labels.
        /// </summary>
        public frmHistory()
        {
            InitializeComponent();
            _chart = new CChart();
            tbpDiscover.Text = CResourceHandler.Instance.NameText("P4_Discovery_Str");
            // Subscribes to the shared CMessageInterface singleton. frmHistory_Closing removes
            // both handlers with new delegate instances, which works because delegate removal
            // matches on target and method rather than on the instance.
            CMessageInterface.Instance.completeMessage += new CompleteMessageEventHandler(NewMessage);
            CMessageInterface.Instance.connectionEvent += new ConnectionEventHandler(ConnectionEvent);
            cbPipeType.Items.Add(CResourceHandler.Instance.NameText("Gen_Pipe_Normal"));
            cbPipeType.Items.Add(CResourceHandler.Instance.NameText("Gen_Pipe_Plastic"));
            cbPipeType.Items.Add(CResourceHandler.Instance.NameText("Gen_Pipe_Sensitive"));
            cbPipeType.DisplayMember = "ValueName";
            // Setting SelectedIndex raises cbPipeType_SelectedIndexChanged, which is wired in
            // InitializeComponent. The handler does nothing yet, because
            // _currentloggerWith29DayLevelAndSpread is still empty.
            cbPipeType.SelectedIndex = (int)PipeType.Pipe_Normal;

            this.Text = CResourceHandler.Instance.NameText("Hist_Frm_Hdr");
            tbpDiscover.Text = CResourceHandler.Instance.NameText("P4_Discover_Str");
            tbpSetup.Text = CResourceHandler.Instance.NameText("P4_LandS_Str")+" "+CResourceHandler.Instance.NameText("Hist_Frm_Hdr");
            btnViewAllGraphs.Text = CResourceHandler.Instance.NameText("Hist_ViewAllGraphs_Str");
            btnViewLatestGraph.Text = CResourceHandler.Instance.NameText("Hist_ViewLatestGraph_Str");
            btnDiscover.Text = CResourceHandler.Instance.NameText("P4_Discover_Str");
            btnDownloadLandS.Text = CResourceHandler.Instance.NameText("Aq_Download_Str") + " " + CResourceHandler.Instance.NameText("P4_28DayLevelAndSpread_Str");
            lbPipeType.Text = CResourceHandler.Instance.NameText("Gen_Pipe_Type");

            // Builds 29 columns: "Latest" for today and "-1" to "-28" for earlier days, matching
            // _tempLevel indices 0 to 28. pipetype_materialcomputefunc rebuilds the same layout
            // after every completed download.
            lstLevelSpread.Columns.Clear();
            lvHistoryRowHeaders.Columns.Clear();
            for (int n = 0; n <= 28; n++)
            {
                ColumnHeader lvColumn = new ColumnHeader();
                if (n == 0)
                {
                    lvColumn.Text = CResourceHandler.Instance.NameText("P4_Latest_Str");
                    lvColumn.Width = 50;
                    lstLevelSpread.Columns.Add(lvColumn);
                }
                else
                {
                    lvColumn.Text = "-" + n.ToString("d");
                    lvColumn.Width = 40;
                    lstLevelSpread.Columns.Add(lvColumn);
                }
            }

            // lvHistoryRowHeaders is a narrow list beside lstLevelSpread that labels its three
            // rows (level, spread, status). Its header shows which logger's data are displayed and
            // is empty at construction.
            ColumnHeader lvColumnHeader = new ColumnHeader();
            lvColumnHeader.Text = _currentloggerWith29DayLevelAndSpread;
            lvHistoryRowHeaders.Columns.Add(lvColumnHeader);
            lvHistoryRowHeaders.Items.Clear();

            ListViewItem lvhRowHeader = new ListViewItem(CResourceHandler.Instance.NameText("P4_Level_Str"));
            lvHistoryRowHeaders.Items.Add(lvhRowHeader);

            ListViewItem lvhRowHeader1 = new ListViewItem(CResourceHandler.Instance.NameText("P4_Spread_Str"));
            lvHistoryRowHeaders.Items.Add(lvhRowHeader1);

            ListViewItem lvhRowHeader2 = new ListViewItem(CResourceHandler.Instance.NameText("P4_Status_Str"));
            lvHistoryRowHeaders.Items.Add(lvhRowHeader2);



            // lvLoggers columns 0 to 2 hold serial, available count and downloaded count. Rows
            // also carry sub-items 3 and 4; sub-item 4 receives the status text from the 0xC9
            // reply.
            lvLoggers.Columns[0].Text = CResourceHandler.Instance.NameText("P4_Serial_Str");
            lvLoggers.Columns[1].Text = CResourceHandler.Instance.NameText("Hist_Frm_Available");
            lvLoggers.Columns[2].Text = CResourceHandler.Instance.NameText("Hist_Frm_Downloaded");
            mitemConnect.Text = CResourceHandler.Instance.NameText("Eng_Mnu_Connect");
            mitemMenu.Text = CResourceHandler.Instance.NameText("Gen_Menu_Str");
            mitemFile.Text = CResourceHandler.Instance.NameText("Gen_File_Str");
            mitemOpen.Text = CResourceHandler.Instance.NameText("Gen_Open_Str");
            mitemSave.Text = CResourceHandler.Instance.NameText("Gen_Save_Str");
            mitemSaveAsAQ80.Text = CResourceHandler.Instance.NameText("Aq_SaveAQ80_Str");
        }

        

        /// <summary>
        /// Handles view all graphs requests.
        /// 
        /// Displays the graphs of the selected logger when all histograms are downloaded, otherwise starts a download.
        /// </summary>
        private void btnViewAllGraphs_Click(object sender, EventArgs e)
        {
            // Sets the mode before anything else, because the 0xEB and 0x80 handlers and
            // MonitorHistogramDownload read it while the download chain runs.
            _bViewAllGraphs = true;
            _bViewLatestGraph = false;
            string sSerial = "";
            string sAvailable = "";
            string sDownloaded = "";
            ListView.SelectedIndexCollection loggers = this.lvLoggers.SelectedIndices;
            // With several rows selected the last one wins. With none selected, sSerial stays
            // empty and a download is requested; CommandCentre refuses it if _loggerToSetup is
            // empty.
            foreach (int index in loggers)
            {
                sSerial = this.lvLoggers.Items[index].SubItems[0].Text;
                sAvailable = this.lvLoggers.Items[index].SubItems[1].Text;
                sDownloaded = this.lvLoggers.Items[index].SubItems[2].Text;
            }
            // The counts are compared as list text. If "12" is available and "12" is downloaded,
            // the graph is redrawn from the cache without contacting the logger; blank or unequal
            // counts, such as "12" and "5", start a full download.
            if (!string.IsNullOrEmpty(sSerial) && !string.IsNullOrEmpty(sDownloaded) && string.Equals(sDownloaded,sAvailable))
                DisplayAqualogGraph(sSerial);
            else
                this.CommandCentre(Commands.Download);
        }

        private void btnViewLatestGraph_Click(object sender, EventArgs e)
        {
            _bViewAllGraphs = false;
            _bViewLatestGraph = true;
            string sSerial = "";
            string sAvailable = "";
            string sDownloaded = "";
            ListView.SelectedIndexCollection loggers = this.lvLoggers.SelectedIndices;
            foreach (int index in loggers)
            {
                sSerial = this.lvLoggers.Items[index].SubItems[0].Text;
                sAvailable = this.lvLoggers.Items[index].SubItems[1].Text;
                sDownloaded = this.lvLoggers.Items[index].SubItems[2].Text;
            }
            // Latest mode needs only one histogram. A row with a non-zero available count and
            // exactly "1" downloaded is drawn from the cache; anything else starts a new download,
            // including a row whose complete set is already downloaded.
            if (!string.IsNullOrEmpty(sSerial) && !string.IsNullOrEmpty(sAvailable) && !string.Equals(sAvailable,"0") &&
                string.Equals(sDownloaded,"1"))
                DisplayAqualogGraph(sSerial);
            else
                this.CommandCentre(Commands.Download);
            
        }

        /// <summary>
        /// Handles open port requests.
        /// 
        /// Ensure the serial port is closed then request a new connection.
        /// </summary>
        private void mitemConnect_Click(object sender, EventArgs e)
        {
            // Connect closes the port again before it connects, so this sequence ends in a single
            // fresh connection attempt. The status bar changes when UpdateConnectionStatus runs.
            CMessageInterface.Instance.Close();
            Connect();
        }

        /// <summary>
        /// Handles discover P4 commands.
        /// 
        /// Sends the discover command.
        /// </summary>
        private void btnDiscover_Click(object sender, EventArgs e)
        {            
            // The reply, message type 0x78, rebuilds lvLoggers in UpdateForm.
            this.CommandCentre(Commands.Discover);
        }

        /// <summary>
        /// Handles tab change events.
        /// 
        /// If the user changes tab, change the screen orientation based upon the resultant tab.
        /// </summary>
        private void tbcAqualog_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Tab 0 is discovery, tab 1 is the level and spread table, and tabs from index 2 on
            // are graph pages added by DisplayAqualogGraph. Every tab change disables the save
            // menus first, and only graph tabs enable them again.
            mitemSave.Enabled = false;
            mitemSaveAsAQ80.Enabled = false;
            if (tbcAqualog.SelectedIndex == 1)
            {
                // If user selects the setup tab, switch to portrait mode and check if a Logger is selected.
                SystemSettings.ScreenOrientation = Microsoft.WindowsCE.Forms.ScreenOrientation.Angle0;
                ListView.SelectedIndexCollection loggers = this.lvLoggers.SelectedIndices;
                bool isLoggerSelected = false;
                // This loop only updates the label; _loggerToSetup is set in
                // lvLoggers_SelectedIndexChanged. When nothing is selected it is cleared here, so
                // later level and spread commands stop at int.Parse with a message instead of
                // using the previous serial.
                foreach (int logger in loggers)
                {
                    // Replace turns '$' characters in the resource text into spaces before the
                    // serial is appended.
                    lblLoggerInfo.Text = CResourceHandler.Instance.NameText("Hist_Selected_Serial_Str").Replace('$', ' ') + lvLoggers.Items[logger].SubItems[0].Text;
                    isLoggerSelected = true;
                }
                if (!isLoggerSelected)
                {
                    _loggerToSetup = "";
                    lblLoggerInfo.Text = CResourceHandler.Instance.NameText("P4_NotSelected_Msg");
                }
            }
            else if (tbcAqualog.SelectedIndex > 1)
            {
                // If user selects a graph tab, switch to landscape mode.
                SystemSettings.ScreenOrientation = Microsoft.WindowsCE.Forms.ScreenOrientation.Angle90;
                mitemSave.Enabled = true;
                mitemSaveAsAQ80.Enabled = true;
            }
            else
            {
                // If user selects discover, switch to portrait mode.
                SystemSettings.ScreenOrientation = Microsoft.WindowsCE.Forms.ScreenOrientation.Angle0;
            }
        }
        #endregion GUI code

        #region Form code
        /// <summary>
        /// Handles Form activation.
        /// </summary>
        private void frmHistory_Activated(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Handles Form deactivation.
        /// 
        /// Stops the user timeout timer.
        /// </summary>
        private void frmHistory_Deactivate(object sender, EventArgs e)
        {
            // Stops both timers while the form is in the background. They restart only when a new
            // command is sent, so no timeout message appears for a reply lost while the form was
            // deactivated.
            tmrTimeout.Enabled = false;
            tmrInterfaceTimeout.Enabled = false;
        }

        /// <summary>
        /// Handles Form closing event.
        /// 
        /// Clears the new message and connection event handlers and sets the screen orientation back to portrait mode.
        /// </summary>
        private void frmHistory_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            CMessageInterface.Instance.completeMessage -= new CompleteMessageEventHandler(NewMessage);
            CMessageInterface.Instance.connectionEvent -= new ConnectionEventHandler(ConnectionEvent);
            SystemSettings.ScreenOrientation = Microsoft.WindowsCE.Forms.ScreenOrientation.Angle0;
        }

        /// <summary>
        /// Handles Form loading event.
        /// 
        /// Checks the port status and requests a connection if closed. Updates UI status information based upon the connectin status.
        /// </summary>
        private void frmHistory_Load(object sender, EventArgs e)
        {
            // When already connected, the status bar shows the connected device. Otherwise a
            // connection is requested and the bar shows the not-connected text until
            // UpdateConnectionStatus replaces it.
            if (CMessageInterface.Instance.ConnectionStatus)
            {
                sbAqualog.Text = CResourceHandler.Instance.NameText("Msg_Connected") + CMessageInterface.Instance.ConnectedDevice;
                
            }
            else
            {
                Connect();
                sbAqualog.Text = CResourceHandler.Instance.NameText("Msg_Not_Connected") + CMessageInterface.Instance.ConnectedDevice;
            }
        }

        /// <summary>
        /// Handles Interface timeout events from tmrInterfaceTimeout.
        /// 
        /// Closes the system wait cursor, updates the UI and display a message box.
        /// </summary>
        private void tmrInterfaceTimeout_Tick(object sender, EventArgs e)
        {
            // The post-increment means the comparison uses the old count, so with
            // P4_INTERFACE_TIMEOUT 20 the branch runs on the 22nd tick. UpdateForm resets the
            // count and stops this timer on any reply, so the timeout fires only when the
            // interface stays silent.
            if(_timeoutInterfaceCount++ > P4_INTERFACE_TIMEOUT)
            {
                _timeoutInterfaceCount = 0;
                tmrInterfaceTimeout.Enabled = false;
                Cursor.Current = Cursors.Default;
                pbDownloadHisto.Visible = false;
                System.Windows.Forms.MessageBox.Show(CResourceHandler.Instance.NameText("Main_Patroller_Sub_Txt")+" "+CResourceHandler.Instance.NameText("P4_TimeOut_Str"));
            }
        }

        /// <summary>
        /// Updates the UI on a 1 second timer.
        /// 
        /// This allows the progress bar to move according to the elapsed timeout period.
        /// </summary>
        private void tmrTimeout_Tick(object sender, EventArgs e)
        {
           
            // One tick per second. At 110 ticks the current operation is treated as timed out, and
            // its cursor, bars and buttons are restored.
            _timeoutCount++;
            if (_timeoutCount >= P4_DATA_TIMEOUT)
            {
                Cursor.Current = Cursors.Default;
                // The timeout text on both tabs names _loggerToSetup.
                lblAqualogDownloadMsg.Text = lblLoggerInfo.Text = _loggerToSetup + " " + CResourceHandler.Instance.NameText("Gen_Str_Timeout");
                tmrTimeout.Enabled = false;
                _timeoutCount = 0;
                pbDownloadHisto.Value = 0;
                pbDownloadHisto.Visible = false;
                pbAqSetup.Value = 0;
                pbAqSetup.Visible = false;
                btnViewAllGraphs.Enabled = true;
                btnViewLatestGraph.Enabled = true;
                btnDownloadLandS.Enabled = true;
            }
            else
            {
                // Both bars have Maximum 55, so the count wraps once: tick 30 shows 30, tick 60
                // shows 60 - 55 = 5, and tick 109 shows 54, which keeps Value inside the bar's
                // range.
                if (_timeoutCount > pbDownloadHisto.Maximum)
                {
                    pbDownloadHisto.Value = _timeoutCount - pbDownloadHisto.Maximum;
                    pbAqSetup.Value = _timeoutCount - pbAqSetup.Maximum;
                }
                else
                {
                    pbDownloadHisto.Value = _timeoutCount;
                    pbAqSetup.Value = _timeoutCount;
                }
            }
        }


        private void lvLoggers_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The buttons are enabled whenever the list has rows, even when the change was a
            // deselection. In that case the loop runs zero times and _loggerToSetup keeps its
            // previous value.
            if (lvLoggers.Items.Count > 0)
            {
                btnViewAllGraphs.Enabled = true;
                btnViewLatestGraph.Enabled = true;
                btnDownloadLandS.Enabled = true;
                ListView.SelectedIndexCollection loggers = this.lvLoggers.SelectedIndices;
                foreach (int logger in loggers)
                {
                    // The serial text from column 0 becomes the target of every later command to a
                    // logger.
                    _loggerToSetup = lvLoggers.Items[logger].SubItems[0].Text;
                }
            }
            else
            {
                btnViewAllGraphs.Enabled = false;
                btnViewLatestGraph.Enabled = false;
                btnDownloadLandS.Enabled = false;
            }
            
        }
        #endregion Form code

        #region Graph code

        /// <summary>
        /// Closes the graph tab whose X button was pressed. The serial is the 8 characters after
        /// the first space of the tab title, so "N: 00123456" gives start 3 and "00123456". If the
        /// matching cache entry is unsaved, the user may save it first. SaveGraph reads the
        /// selected tab, which is this one, so the prompt has to run before tab 0 is selected and
        /// the page removed.
        /// </summary>
        private void bnClose_Click(object sender, EventArgs e)
        {
            int iIndex = tbcAqualog.SelectedIndex;
            int iSerialIndex = tbcAqualog.TabPages[iIndex].Text.IndexOf(' ') + 1;
            foreach (PermalogPlus curLogger in _permalogs)
            {
                string loggerSerialString = curLogger.SerialNumber.ToString("00000000");
                if (loggerSerialString.Equals(tbcAqualog.TabPages[iIndex].Text.Substring(iSerialIndex, 8)))
                {
                    if (!curLogger.IsSaved)
                    {
                        DialogResult result = System.Windows.Forms.MessageBox.Show(CResourceHandler.Instance.NameText("Graph_Save_Prompt_Str"), CResourceHandler.Instance.NameText("Aq_GraphSave_Cap"), MessageBoxButtons.YesNo, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                        if (result == DialogResult.Yes)
                        {
                            SaveGraph();
                        }
                    }
                }
            }

            tbcAqualog.SelectedIndex = 0;
            tbcAqualog.TabPages.RemoveAt(iIndex);
        }

        /// <summary>
        /// Saves the currently displayed graph, or the level and spread history, to a CSV file within the History folder.
        /// </summary>
        private void mitemSave_Click(object sender, EventArgs e)
        {

            // On graph tabs the selected graph is saved as CSV. On tab 1 the level and spread
            // arrays are saved instead.
            if (tbcAqualog.SelectedIndex == 0 ||tbcAqualog.SelectedIndex > 1)
            {               
                SaveGraph();
            }
            else if (tbcAqualog.SelectedIndex == 1)
            {
                if (_tempLevel.Length > 0 && _tempLeak.Length > 0 && _tempSpread.Length > 0)
                {
                    SaveLevelAndSpread();
                }
            }
        }


        /// <summary>
        /// Allows user access to any saved graph files.
        /// 
        /// Ensures the History folder exists on the PDA file system and restricts the open file dialogue
        /// to that directory, offering CSV files or all files.
        /// </summary>
        private void OpenGraph()
        {
            // Check the folder exists.
            if (!Directory.Exists("\\My Documents\\Patroller History"))
            {
                Directory.CreateDirectory("\\My Documents\\Patroller History");
            }

            // Set the dialog propertie.
            openFileDialog.InitialDirectory = "\\My Documents\\Patroller History\\";
            openFileDialog.Filter = "CSV files|*.csv|All files|*.*";
            // FilterIndex is 1-based, so 2 preselects "All files".
            openFileDialog.FilterIndex = 2;

            // Display the dialog and load the selected file.
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                // LoadHistogramData returns null on any read or parse failure, and it adds the
                // logger to _permalogs when the serial is new. A file read back counts as saved,
                // so closing its tab asks nothing.
                PermalogPlus pplus = LoadHistogramData(openFileDialog.FileName);
                if (pplus != null)
                {
                    pplus.IsSaved = true;
                    DisplayAqualogGraph(pplus);
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(openFileDialog.FileName, CResourceHandler.Instance.NameText("Gen_FileOpenErr_Msg"));
                }
            }
        }

        /// <summary>
        /// Writes the histograms of the selected graph tab to a CSV file. The tab title gives the
        /// type letter and serial, the cache entry with that serial supplies the histograms, and
        /// each histogram becomes one line of its time followed by its values. The file name is
        /// type letter + serial + "_" + today as day, full month name and two-digit year, so a
        /// second save of the same logger on the same day asks before overwriting.
        /// LoadHistogramData reads this layout back.
        /// </summary>
        private void SaveGraph()
        {
            Cursor.Current = Cursors.WaitCursor;
            int iIndex = 0;
            StringBuilder sb = new StringBuilder();
            string sFileToWrite = "";
            string sGraphType = "";
            string sSerial = "";

            try
            {
                // Get the data from the output file.
                string title = tbcAqualog.TabPages[tbcAqualog.SelectedIndex].Text;
                // Title "N: 00123456" gives type "N" and serial Substring(3, 8). A title starting
                // with 'A' has a four-character prefix such as "Aq: " and uses Substring(4, 8);
                // any other first letter is rejected.
                sGraphType = title.Substring(0, 1);
                if (sGraphType == "N")
                {
                    sSerial = title.Substring(3, 8);
                }
                else if(sGraphType == "A")
                {
                    sSerial = title.Substring(4, 8);
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(CResourceHandler.Instance.NameText("Aq_GraphName_Err"), CResourceHandler.Instance.NameText("Aq_GraphSave_Cap"));
                    return;
                }

                // Find out how many files are available.
                foreach (PermalogPlus curLogger in _permalogs)
                {
                    // iIndex counts loop positions, so _permalogs[iIndex] is the same entry as
                    // curLogger.
                    if (curLogger.SerialNumber == int.Parse(sSerial))
                    {
                        // The first line is one of the start keys that LoadHistogramData scans
                        // for.
                        sb.Append("History V1.0").Append('\n');

                        HistogramType histType = HistogramType.Aqualog;
                        if (sGraphType == "N")
                            histType = HistogramType.Normal;

                        foreach (PermalogHistogram histogram in _permalogs[iIndex].GetHistograms(histType))
                        {
                            int[] iArray = new int[histogram.GetData().Count];

                            //Write a header.
                            histogram.GetData().CopyTo(iArray);
                            // Each line is "HH:mm:ss dd/MM/yy," followed by every value and a
                            // comma. A 100-value histogram therefore splits into 102 fields when
                            // read back (time, 100 values and a trailing empty field), which
                            // LoadHistogramData accepts.
                            sb.Append(histogram.Time.ToString("HH:mm:ss dd/MM/yy")).Append(',');

                            foreach (int iValue in iArray)
                            {
                                // Write the data.
                                sb.Append(iValue.ToString("d")).Append(',');
                            }
                            sb.Append('\n');
                        }

                        string fullPath = "\\My Documents\\Patroller History";
                        if (!Directory.Exists(fullPath))
                        {
                            Directory.CreateDirectory(fullPath);
                        }
                                               
                        sFileToWrite = fullPath + "\\" + sGraphType + sSerial + "_" + DateTime.Now.ToString("ddMMMMyy") + ".csv";      

                        FileInfo fInfo = new FileInfo(sFileToWrite);
                        // An existing file is deleted and rewritten only on Yes. On No nothing is
                        // written, but the cache entry is still marked saved below.
                        if (fInfo.Exists)
                        {
                            DialogResult result = System.Windows.Forms.MessageBox.Show(sFileToWrite + " " + CResourceHandler.Instance.NameText("Aq_GraphSaveQry"), CResourceHandler.Instance.NameText("Aq_GraphSave_Cap"), MessageBoxButtons.YesNo, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                            if (result == DialogResult.Yes)
                            {
                                File.Delete(sFileToWrite);
                                CUtility.Instance.MessageToFile(sFileToWrite, null, sb.ToString());
                                System.Windows.Forms.MessageBox.Show(sFileToWrite, CResourceHandler.Instance.NameText("Gen_SavedAs") + " ");
                            }
                        }
                        else
                        {
                            CUtility.Instance.MessageToFile(sFileToWrite, null, sb.ToString());
                            System.Windows.Forms.MessageBox.Show(sFileToWrite, CResourceHandler.Instance.NameText("Gen_SavedAs") + " ");
                        }
                        // IsSaved stops bnClose_Click from prompting again for this logger; break
                        // ends the search at the first match.
                        curLogger.IsSaved = true;
                        break;
                    }
                    iIndex++;
                }
            }
            catch (IOException ioe)
            {
                System.Windows.Forms.MessageBox.Show(ioe.Message);
            }
            catch (IndexOutOfRangeException iore)
            {
                System.Windows.Forms.MessageBox.Show(iore.Message);
            }
            catch (ArgumentOutOfRangeException aore)
            {
                System.Windows.Forms.MessageBox.Show(aore.Message);
            }
            catch (NullReferenceException nre)
            {
                System.Windows.Forms.MessageBox.Show(nre.Message);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
        #endregion Graph code
        /// <summary>
        /// Closes and reopens the port through the singleton. Connect reports through sMessage and,
        /// separately, through the connection event that UpdateConnectionStatus handles.
        /// </summary>
        private void Connect()
        {
            // Close the open port and open a connection to a discovered P4 Logger.
            CMessageInterface.Instance.Close();
            string sMessage = "";
            CMessageInterface.Instance.Connect(ref sMessage);
        }

        /// <summary>
        /// Sends P4 commands.
        /// 
        /// An integer based enum argument is used as specify the command to be used.
        /// </summary>
        private void CommandCentre(Commands commandType)
        {
            // Every command first requires an open connection. It then arms tmrInterfaceTimeout at
            // 1 s per tick with a zero count, and UpdateForm stops that timer when any reply
            // arrives. Commands that start longer exchanges also arm tmrTimeout and show a
            // progress bar, which the matching reply handlers or tmrTimeout_Tick later reset.
            DialogResult result = DialogResult.Cancel;

            if (CMessageInterface.Instance.ConnectionStatus)
            {
                Cursor.Current = Cursors.WaitCursor;
                tmrInterfaceTimeout.Interval = 1000; // 1 second
                tmrInterfaceTimeout.Enabled = true;
                _timeoutInterfaceCount = 0;
                switch (commandType)
                {
                    case Commands.Discover:
                        SendDiscoverP4();
                        break;

                    case Commands.Download:
                        {
                            // Download chain: free the interface's stored histograms, make sure a
                            // cache entry exists for the serial, then ask the logger for its
                            // histogram count. The 0x7b/0xEB reply continues the chain.
                            if (!string.IsNullOrEmpty(_loggerToSetup))
                            {
                                btnViewAllGraphs.Enabled = false;
                                btnViewLatestGraph.Enabled = false;
                                FreeIFHistograms();
                                pbDownloadHisto.Visible = true;
                                bool bFound = false;
                                // The cache entry has to exist before replies arrive, because the
                                // 0x7f and 0x80 handlers and the monitor thread look it up by
                                // serial. A duplicate is not added when the serial is already
                                // cached.
                                foreach (PermalogPlus p in _permalogs)
                                {
                                    if (p.SerialNumber == int.Parse(_loggerToSetup))
                                    {
                                        bFound = true;
                                    }
                                }
                                if (!bFound)
                                    _permalogs.Add(new PermalogPlus(int.Parse(_loggerToSetup)));

                                lblAqualogDownloadMsg.Text = CResourceHandler.Instance.NameText("P4_ReqData_Str") + " " + _loggerToSetup;
                                Cursor.Current = Cursors.WaitCursor;
                                tmrTimeout.Enabled = true;
                                _timeoutCount = 0;
                                EnumerateHistograms();
                            }
                            else
                            {
                                System.Windows.Forms.MessageBox.Show(CResourceHandler.Instance.NameText("P4_NotSelected_Msg"));
                                Cursor.Current = Cursors.Default;
                            }
                        }
                        break;

                    case Commands.DeleteAq:
                        {
                            if (_loggerToSetup != null)
                            {
                                result = System.Windows.Forms.MessageBox.Show(CResourceHandler.Instance.NameText("Aq_HistOverWr_Msg"), CResourceHandler.Instance.NameText("Aq_Form_Hdr"), MessageBoxButtons.OKCancel, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);

                                if (result == DialogResult.OK)
                                {
                                    lblAqualogDownloadMsg.Text = _loggerToSetup + CResourceHandler.Instance.NameText("Aq_ReqHistOverWr_Msg");
                                    lblLoggerInfo.Text = _loggerToSetup + CResourceHandler.Instance.NameText("Aq_ReqHistOverWr_Msg");
                                    pbAqSetup.Visible = true;
                                    pbDownloadHisto.Visible = true;
                                    Cursor.Current = Cursors.WaitCursor;
                                    tmrTimeout.Enabled = true;
                                    _timeoutCount = 0;
                                    DeleteHistograms(_loggerToSetup, 0);
                                }
                                else
                                {
                                    Cursor.Current = Cursors.Default;
                                    noteAqualog.Caption = CResourceHandler.Instance.NameText("Aq_Form_Hdr");
                                    noteAqualog.Text = CResourceHandler.Instance.NameText("Aq_OverWrCanc_Msg");
                                    noteAqualog.Visible = true;
                                }
                            }
                        }
                        break;
                    case Commands.DownloadHisto:
                        // Clears the two working lists before the DownloadHisto frame goes out,
                        // and starts the whole-operation timeout.
                        _histoArray.Clear();
                        _histogramList.Clear();
                        Cursor.Current = Cursors.WaitCursor;
                        tmrTimeout.Enabled = true;
                        _timeoutCount = 0;
                        pbAqSetup.Visible = true;
                        DownloadHisto();
                        break;

                    // Level and spread chain. The button stays disabled until
                    // pipetype_materialcomputefunc, a failure reply or the timeout enables it
                    // again.
                    case Commands.DownloadLandS:
                        btnDownloadLandS.Enabled = false;
                        Cursor.Current = Cursors.WaitCursor;
                        tmrTimeout.Enabled = true;
                        _timeoutCount = 0;
                        pbAqSetup.Visible = true;
                        downloadTodaysLevelAndSpread();
                        break;
                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show(CResourceHandler.Instance.NameText("Msg_Not_Connected"));
            }
        }

        /// <summary>
        /// Draws the cached Normal histograms of the logger with this serial on a new landscape
        /// tab. bnClose_Click, SaveGraph and SaveAQ80Graph parse the title "N: " + serial, so it
        /// must keep the form letter, colon, space and 8-digit serial. The logger must already be
        /// in _permalogs. The tab is added even when the logger has no Normal histograms, but then
        /// nothing is drawn on it.
        /// </summary>
        private void DisplayAqualogGraph(string logger)
        {
            HistogramType type = HistogramType.Normal;
            SystemSettings.ScreenOrientation = Microsoft.WindowsCE.Forms.ScreenOrientation.Angle90;
            TabPage tpAq = new TabPage();
            if (type == HistogramType.Aqualog)
                tpAq.Text = "Aq: " + logger;
            else
                tpAq.Text = "N: " + logger;

            Button btnClose = new Button();
            btnClose.Size = new Size(20, 20);
            // The close button sits on the page itself; its handler finds the tab through the
            // selected index.
            btnClose.Location = new Point(5, tpAq.Height + 12);
            btnClose.Text = "X";
            btnClose.Parent = tpAq;
            btnClose.Click += new EventHandler(bnClose_Click);

            tbcAqualog.TabPages.Add(tpAq);
            // Selecting the new tab raises tbcAqualog_SelectedIndexChanged, which enables the save
            // menus for index 2 and above.
            tbcAqualog.SelectedIndex = tbcAqualog.TabPages.Count - 1;

            PictureBox pbGraph = new PictureBox();
            pbGraph.Parent = tpAq;
            pbGraph.Dock = DockStyle.Fill;
            // SendToBack keeps the docked picture box underneath the close button.
            pbGraph.SendToBack();
            pbGraph.Width = tpAq.ClientRectangle.Width;
            pbGraph.Height = tpAq.ClientRectangle.Height;
            // The graph is drawn once into this off-screen bitmap, which the picture box displays.
            Bitmap b = new Bitmap(pbGraph.Width, pbGraph.Height);
            Graphics g = Graphics.FromImage(b);
            pbGraph.Image = b;
            Graph gGraph = new Graph(CResourceHandler.Instance.NameText("Grph_NoiseInt_Lbl"),
                                     CResourceHandler.Instance.NameText("Grph_Counts_Lbl"),
                                     CResourceHandler.Instance.NameText("Grph_Sample_Lbl"),
                                     tpAq.ClientRectangle);
            List<int[]> cArray = new List<int[]>();
            // search for serial number match
            try
            {
                // Linear search for the cache index; the same index then reads the entry.
                int iIndex = 0;
                foreach (PermalogPlus curLogger in _permalogs)
                {
                    if (curLogger.SerialNumber == int.Parse(logger))
                        break;
                    iIndex++;
                }
                if (_permalogs[iIndex].NormHistogramCount > 0)
                {
                    foreach (PermalogHistogram histogram in _permalogs[iIndex].GetHistograms(type))
                    {
                        int iLen = histogram.GetData().Count;
                        int[] iArray = new int[iLen];
                        histogram.GetData().CopyTo(iArray);
                        cArray.Add(iArray);
                    }

                    // Calculate Level and Spread
                    _permalogs[iIndex].CalculateLevelAndSpread(type);

                    // CalculateLevelAndSpread runs on the same histogram type before Level,
                    // Spread, Peak and the sample counts are read for the captions.
                    string levelString = CResourceHandler.Instance.NameText("P4_Level_Str") + " " + _permalogs[iIndex].Level.ToString("d") + "dB";
                    string spreadString = CResourceHandler.Instance.NameText("P4_Spread_Str") + " " + _permalogs[iIndex].Spread.ToString("d") + "dB";
                    string peakString = CResourceHandler.Instance.NameText("Grph_Peak_Lbl") + " " + _permalogs[iIndex].Peak.ToString("0") + "%";
                    // The sample caption reads high/total=percent, for example 30/120=25%. The "0"
                    // format rounds the percentage to a whole number.
                    string aboveString = CResourceHandler.Instance.NameText("Grph_Samples_Lbl") + _permalogs[iIndex].HighSamples.ToString("d")
                                            + "/" + _permalogs[iIndex].TotalSamples.ToString("d") + "=" + _permalogs[iIndex].SamplesP.ToString("0") + "%";


                    gGraph.setTextLeft1(levelString);
                    gGraph.setTextLeft2(peakString);
                    gGraph.setTextRight1(spreadString);
                    gGraph.setTextRight2(aboveString);
                    gGraph.setAxisColour(Color.Blue);
                    gGraph.setGraphColour(Color.Purple);
                    gGraph.setTextColour(Color.Black);
                    gGraph.SetSize(tpAq.ClientSize.Width, tpAq.ClientSize.Height);
                    gGraph.setData(cArray);
                    gGraph.drawGraph(g);
                }
            }
            catch (IndexOutOfRangeException iore)
            {
                System.Windows.Forms.MessageBox.Show(iore.Message);
            }
            catch (NullDataException)
            {
                System.Windows.Forms.MessageBox.Show(CResourceHandler.Instance.NameText("Graph_No_Histogram_Data_Str"));
            }
        }


        /// <summary>
        /// Creates a Graph object and parametises it with data stored inside a PermalogPlus object.
        /// </summary>
        private void DisplayAqualogGraph(PermalogPlus pp)
        {
            // Used for files read from disk. Only Normal histograms are drawn: a logger with none
            // gets a notification and no tab. The title pads SerialNumber to 8 digits, so it has
            // the same format as the string overload's titles.
            HistogramType type = HistogramType.Aqualog;
            SystemSettings.ScreenOrientation = Microsoft.WindowsCE.Forms.ScreenOrientation.Angle90;
            TabPage tpAq = new TabPage();
            if (pp.NormHistogramCount > 0)
            {
                tpAq.Text = "N: " + pp.SerialNumber.ToString("00000000");
                type = HistogramType.Normal;
            }
            else
            {
                noteAqualog.Caption = CResourceHandler.Instance.NameText("Aq_Form_Hdr");
                noteAqualog.Text = CResourceHandler.Instance.NameText("Grph_HistNotAvail_Msg");
                noteAqualog.Visible = true;
                return;
            }

            Button btnClose = new Button();
            btnClose.Size = new Size(20, 20);
            btnClose.Location = new Point(5, tpAq.Height + 12);
            btnClose.Text = "X";
            btnClose.Parent = tpAq;
            btnClose.Click += new EventHandler(bnClose_Click);

            tbcAqualog.TabPages.Add(tpAq);
            tbcAqualog.SelectedIndex = tbcAqualog.TabPages.Count - 1;

            PictureBox pbGraph = new PictureBox();
            pbGraph.Parent = tpAq;
            pbGraph.Dock = DockStyle.Fill;
            pbGraph.SendToBack();
            pbGraph.Width = tpAq.ClientRectangle.Width;
            pbGraph.Height = tpAq.ClientRectangle.Height;
            Bitmap b = new Bitmap(pbGraph.Width, pbGraph.Height);
            Graphics g = Graphics.FromImage(b);
            pbGraph.Image = b;
            Graph gGraph = new Graph(CResourceHandler.Instance.NameText("Grph_NoiseInt_Lbl"),
                                     CResourceHandler.Instance.NameText("Grph_Counts_Lbl"),
                                     CResourceHandler.Instance.NameText("Grph_Sample_Lbl"),
                                     tpAq.ClientRectangle);
            List<int[]> cArray = new List<int[]>();
            try
            {
                foreach (PermalogHistogram histogram in pp.GetHistograms(type))
                {
                    int iLen = histogram.GetData().Count;
                    int[] iArray = new int[iLen];
                    histogram.GetData().CopyTo(iArray);
                    cArray.Add(iArray);
                }

                // Calculate Level and Spread
                pp.CalculateLevelAndSpread(type);

                string levelString = CResourceHandler.Instance.NameText("P4_Level_Str") + " " + pp.Level.ToString("d") + "dB";
                string spreadString = CResourceHandler.Instance.NameText("P4_Spread_Str") + " " + pp.Spread.ToString("d") + "dB";
                string peakString = CResourceHandler.Instance.NameText("Grph_Peak_Lbl") + " " + pp.Peak.ToString("0") + "%";
                string aboveString = CResourceHandler.Instance.NameText("Grph_Samples_Lbl") + pp.HighSamples.ToString("d")
                                        + "/" + pp.TotalSamples.ToString("d") + "=" + pp.SamplesP.ToString("0") + "%";


                gGraph.setTextLeft1(levelString);
                gGraph.setTextLeft2(peakString);
                gGraph.setTextRight1(spreadString);
                gGraph.setTextRight2(aboveString);
                gGraph.setAxisColour(Color.Blue);
                gGraph.setGraphColour(Color.Purple);
                gGraph.setTextColour(Color.Black);
                gGraph.SetSize(tpAq.ClientSize.Width, tpAq.ClientSize.Height);
                gGraph.setData(cArray);
                gGraph.drawGraph(g);
            }
            catch (IndexOutOfRangeException iore)
            {
                System.Windows.Forms.MessageBox.Show(iore.Message);
            }
        }
        #region P4 Discovery code
        /// <summary>
        /// Formats and sends a P4 discover command.
        /// 
        /// Formats the command into a 2 byte array:
        /// byte[0] = 'x'
        /// Byte[1] = 0
        /// </summary>
        private void SendDiscoverP4()
        {
            // Two-byte discover frame 'x', 0. Replies are handled under message type 0x78, which
            // is the same value as 'x'.
            byte[] bytes = new byte[2];
            bytes[0] = (byte)'x';
            bytes[1] = (byte)0;

            if (CMessageInterface.Instance.ConnectionStatus)
            {
                CMessageInterface.Instance.Write(bytes);
            }
        }

        /// <summary>
        /// Event handler for CMessageInterface completeMessage event.
        /// </summary>
        private void NewMessage(object sender, ReadEventArgs args)
        {
            // Raised by CMessageInterface. BeginInvoke queues UpdateForm on the UI thread and
            // returns at once, so form controls are touched only from the UI thread.
            BeginInvoke(new MHandler(UpdateForm), new object[] { args });
        }

        /// <summary>
        /// Event handler for CMessageInterface connectionEvent event.
        /// </summary>
        private void ConnectionEvent(object sender, ConnectionEventArgs args)
        {
            // Queues UpdateConnectionStatus on the UI thread in the same way as NewMessage.
            BeginInvoke(new ConnectionHandler(UpdateConnectionStatus), new object[] { args });
        }
        #endregion P4 Discovery code
        #region UpdateForm code.
        /// <summary>
        /// Handles the start up connection status. Either asks for a successfuly made connection to be attempted or updates 
        /// the UI with a success status.
        /// </summary>
        /// <param name="args">The ConnectionEventargs object containing the connection status and description.</param>
        public void UpdateConnectionStatus(ConnectionEventArgs args)
        {
            // args.status selects the connected or not-connected text; both append the singleton's
            // ConnectedDevice.
            if (args.status)
            {
                sbAqualog.Text = CResourceHandler.Instance.NameText("Msg_Connected") + CMessageInterface.Instance.ConnectedDevice;
            }
            else
            {
                sbAqualog.Text = CResourceHandler.Instance.NameText("Msg_Not_Connected") + CMessageInterface.Instance.ConnectedDevice;
            }
        }

        /// <summary>
        /// Updates the UI with fresh data from the Logger.
        /// </summary>
        /// <param name="args">ReadEventArgs object containing the received message from the Logger</param>
        public void UpdateForm(ReadEventArgs args)
        {
            // Any reply counts as interface activity: the interface timer is stopped and its count
            // reset before the message type is examined.
            bool bProgressbarVisible = false;
            _timeoutInterfaceCount = 0;
            tmrInterfaceTimeout.Enabled = false;
            Cursor.Current = Cursors.Default;
            byte[] serialBytes = new byte[3];
            string sSerial = "";
            switch (args.messageType)
            {
                case 0x78:
                    {
                        lvLoggers.Items.Clear();
                        // Discover reply. Each logger occupies 4 bytes after a 6-byte frame
                        // overhead, so a 14-byte reply holds (14 - 6) / 4 = 2 serials, read from
                        // bytes 5-8 and 9-12.
                        int p4Number = (args.completeBytes.Length - 6) / 4;
                        if (p4Number > 0)
                        {
                            string sLogger = "";
                            int j = 0;
                            int i = P4_DATA_START_INDEX - 4;
                            // List.Sort uses PermalogPlus's default comparison. Rows are still
                            // added in reply order.
                            _permalogs.Sort();
                            // Get the descriptors from the completed message.
                            try
                            {
                                for (; j < p4Number; j++)
                                {
                                    // Big-endian: bytes 00 12 34 56 give 0x00123456 = 1193046,
                                    // shown as "01193046".
                                    ulong loggerSerial = (ulong)((args.completeBytes[i] << 24) | (args.completeBytes[i + 1] << 16) |
                                        (args.completeBytes[i + 2] << 8) | args.completeBytes[i + 3]);

                                    bool isFound = false;
                                    // Loggers already in the cache show their available and
                                    // downloaded counts. The loop does not stop at the first
                                    // match, so each cache entry with this serial adds its own
                                    // row.
                                    foreach (PermalogPlus curLogger in _permalogs)
                                    {
                                        if (curLogger.SerialNumber == (int)loggerSerial)
                                        {
                                            sLogger = loggerSerial.ToString("00000000");

                                            String[] sLoggerColumns = new String[5];
                                            sLoggerColumns[0] = sLogger;
                                            sLoggerColumns[1] = curLogger.NumberOfNormalHistograms.ToString("d");
                                            sLoggerColumns[2] = curLogger.NormHistogramCount.ToString("d");
                                            sLoggerColumns[3] = "";
                                            sLoggerColumns[4] = "";

                                            ListViewItem lvItem = new ListViewItem(sLoggerColumns);
                                            this.lvLoggers.Items.Add(lvItem);
                                            isFound = true;

                                        }
                                    }
                                    if (!isFound)
                                    {
                                        sLogger = loggerSerial.ToString("00000000");

                                        ListViewItem lvItem = new ListViewItem(new String[]{sLogger,
                            "",
                            "",
                            "",
                            ""});
                                        this.lvLoggers.Items.Add(lvItem);
                                    }
                                    i += 4;
                                }
                                lblAqualogDownloadMsg.Text = CResourceHandler.Instance.NameText("P4_AvailableP_Str") + " " + this.lvLoggers.Items.Count;

                            }
                            catch (ArgumentOutOfRangeException argoore)
                            {
                                System.Windows.Forms.MessageBox.Show(CResourceHandler.Instance.NameText("P4_AddP4Error_Str") + ": " + argoore.Message);
                            }
                            catch (ArgumentNullException anue)
                            {
                                System.Windows.Forms.MessageBox.Show(CResourceHandler.Instance.NameText("P4_AddP4Error_Str") + ": " + anue.Message);
                            }
                            catch (NullReferenceException nre)
                            {
                                System.Windows.Forms.MessageBox.Show(CResourceHandler.Instance.NameText("P4_AddP4Error_Str") + ": " + nre.Message);
                            }
                        }
                    }
                    break;
                case 0x7f:
                    {
                        // 0x7f reply to DownloadHistoToIF, with the serial in bytes 4-6. In a
                        // 10-byte frame (length - 4 == 6), status bytes 7 and 8 of 1,0 / 1,1 / 1,2
                        // select the download, memory and failure messages, and only 1,2 ends the
                        // operation. An 11-byte frame lets the per-histogram download start.
                        serialBytes[0] = args.completeBytes[4];
                        serialBytes[1] = args.completeBytes[5];
                        serialBytes[2] = args.completeBytes[6];
                        sSerial = CUtility.Instance.BytesToSerial(serialBytes);

                        if ((args.completeBytes.Length - 4) == 6)
                        {
                            if (args.completeBytes[7] == 1 && args.completeBytes[8] == 0)
                            {
                                lblAqualogDownloadMsg.Text = CResourceHandler.Instance.NameText("Aq_DownLd_Msg");
                            }
                            else if (args.completeBytes[7] == 1 && args.completeBytes[8] == 1)
                            {
                                lblAqualogDownloadMsg.Text = lblLoggerInfo.Text = CResourceHandler.Instance.NameText("Aq_NoMem_Msg");
                            }
                            else if (args.completeBytes[7] == 1 && args.completeBytes[8] == 2)
                            {
                                tmrTimeout.Enabled = false;
                                _timeoutCount = 0;
                                pbDownloadHisto.Value = 0;
                                pbDownloadHisto.Visible = false;
                                lblAqualogDownloadMsg.Text = lblLoggerInfo.Text = CResourceHandler.Instance.NameText("Gen_PermCommsFail_Msg"); ;
                                btnViewAllGraphs.Enabled = true;
                                btnViewLatestGraph.Enabled = true;
                            }

                        }
                        else if ((args.completeBytes.Length - 4) == 7)
                        {
                            // The cache entry exists because CommandCentre added it before
                            // enumerating.
                            int iIndex = 0;
                            foreach (PermalogPlus curLogger in _permalogs)
                            {
                                if (curLogger.SerialNumber == int.Parse(sSerial))
                                    break;
                                iIndex++;
                            }

                            // If between one and the available number of Normal histograms are
                            // cached, the user confirms discarding them. Yes clears them and
                            // starts over; No ends the operation and restores the buttons. An
                            // empty cache, or one holding more than the available count, downloads
                            // directly.
                            if (_permalogs[iIndex].NormHistogramCount > 0 &&
                                _permalogs[iIndex].NormHistogramCount <= _permalogs[iIndex].NumberOfNormalHistograms)
                            {

                                DialogResult result = System.Windows.Forms.MessageBox.Show(CResourceHandler.Instance.NameText("Graph_Overwrite_Qry"), CResourceHandler.Instance.NameText("Graph_Download_Cap"), MessageBoxButtons.YesNo, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);

                                if (result == DialogResult.Yes)
                                {
                                    // The count and histograms are cleared before the thread
                                    // starts, because the thread's stop test compares
                                    // NormHistogramCount with the target count.
                                    _permalogs[iIndex].NormHistogramCount = 0;
                                    _permalogs[iIndex].DeleteHistograms();
                                    // The thread takes no arguments and reads _serialToDownload
                                    // and _histoTypeToDownload, so both are set before Start.
                                    _serialToDownload = sSerial;
                                    _histoTypeToDownload = HistogramType.Normal;

                                    // Start a thread to overcome PDA communications system that causes some histograms to be lost.
                                    Thread downloadHistoThread = new Thread(MonitorHistogramDownload);
                                    downloadHistoThread.Start();
                                }
                                else
                                {
                                    tmrTimeout.Enabled = false;
                                    _timeoutCount = 0;
                                    pbDownloadHisto.Value = 0;
                                    pbDownloadHisto.Visible = false;
                                    btnViewAllGraphs.Enabled = true;
                                    btnViewLatestGraph.Enabled = true;
                                }
                            }
                            else
                            {
                                _histoTypeToDownload = HistogramType.Normal;
                                _serialToDownload = sSerial;

                                // Start a thread to overcome PDA communications system that causes some histograms to be lost.
                                Thread downloadHistoThread = new Thread(MonitorHistogramDownload);
                                downloadHistoThread.Start();
                            }
                        }
                        else
                        {
                            lblAqualogDownloadMsg.Text = lblLoggerInfo.Text = CResourceHandler.Instance.NameText("Grph_HistReqFail_Msg");
                        }
                    }
                    break;
                case 0x80:
                    {
                        // 0x80 reply carrying one histogram. Bytes 9 to 208 hold 100 big-endian
                        // 16-bit values (01 F4 gives 500), byte 8 holds its number, a 1 in byte 7
                        // marks it Aqualog, and bytes 209-211 hold the packed time. Frames of 11
                        // bytes or fewer carry no data.
                        serialBytes[0] = args.completeBytes[4];
                        serialBytes[1] = args.completeBytes[5];
                        serialBytes[2] = args.completeBytes[6];
                        sSerial = CUtility.Instance.BytesToSerial(serialBytes);
                        if (args.completeBytes.Length > P4_DATA_START_INDEX + 2)
                        {
                            lblAqualogDownloadMsg.Text = CResourceHandler.Instance.NameText("Aq_DownLd_Msg");
                            List<int> histo = new List<int>();
                            int byteBuffer = P4_DATA_START_INDEX;
                            // When a frame is short, an IndexOutOfRangeException shows a message
                            // and ends the loop, leaving fewer than 100 values.
                            for (int i = 0; i < 100; i++)
                            {
                                try
                                {
                                    histo.Insert(i, (args.completeBytes[byteBuffer] << 8) + args.completeBytes[byteBuffer + 1]);
                                    byteBuffer += 2;
                                }
                                catch (ArgumentOutOfRangeException)
                                {
                                    System.Windows.Forms.MessageBox.Show(CResourceHandler.Instance.NameText("Grph_HistIncomplete_Msg"));
                                }
                                catch (IndexOutOfRangeException)
                                {
                                    System.Windows.Forms.MessageBox.Show(CResourceHandler.Instance.NameText("Grph_HistIncomplete_Msg"));
                                    break;
                                }
                            }
                            PermalogHistogram iHisto;
                            // Byte 7 (P4_RTC_START_INDEX - 1) equal to 1 makes an Aqualog
                            // histogram; any other value makes a Normal one.
                            if (args.completeBytes[P4_RTC_START_INDEX - 1] == 1)
                            {
                                iHisto = new PermalogHistogram(HistogramType.Aqualog);
                            }
                            else
                            {
                                iHisto = new PermalogHistogram(HistogramType.Normal);
                            }
                            iHisto.Number = args.completeBytes[8];

                            try
                            {
                                byte[] bTime = new byte[3];
                                bTime[0] = args.completeBytes[209];
                                bTime[1] = args.completeBytes[210];
                                bTime[2] = args.completeBytes[211];
                                // Packed time: month in bits 6-3 of byte 209; day from the low 3
                                // bits of byte 209 followed by the top 2 bits of byte 210; hour in
                                // the low 6 bits of byte 210; minute in the low 6 bits of byte
                                // 211. Example: 0x32 0x4E 0x1E gives month 6, day (2 << 2) | 1 =
                                // 9, hour 14 and minute 30.
                                int month = (bTime[0] & 0x78) >> 3;
                                int day = (bTime[0] & 0x07);
                                day = (day << 2) | ((bTime[1] & 0xc0) >> 6);
                                int hour = bTime[1] & 0x3f;
                                int min = bTime[2] & 0x3f;

                                // The frame has no year, so the current year is used, and
                                // out-of-range fields fall back to now. A day that passes this
                                // check but not its month, such as 31 in a 30-day month, makes the
                                // DateTime constructor throw ArgumentOutOfRangeException, which is
                                // caught below with a message.
                                if ((day >= 1 && day <= 31) && (month >= 1 && month <= 12) && (hour >= 0 && hour <= 23) && (min >= 0 && min <= 59))
                                {
                                    DateTime now = DateTime.Now;
                                    DateTime dt1 = new DateTime(now.Year, month, day, hour, min, 0);
                                    iHisto.Time = dt1;
                                }
                                else
                                {
                                    iHisto.Time = DateTime.Now;
                                }
                            }
                            catch (ArgumentOutOfRangeException aore)
                            {
                                System.Windows.Forms.MessageBox.Show(aore.Message);
                            }
                            catch (IndexOutOfRangeException)
                            {
                                iHisto.Time = DateTime.Now;
                            }
                            iHisto.SetData(histo);

                            int iIndex = 0;
                            foreach (PermalogPlus curLogger in _permalogs)
                            {
                                if (curLogger.SerialNumber == int.Parse(sSerial))
                                {
                                    curLogger.AddHistogram(iHisto);

                                    // Updates the Downloaded column of the row whose text equals
                                    // the serial string built from the reply.
                                    foreach (ListViewItem histogramItem in lvLoggers.Items)
                                    {
                                        if (histogramItem.Text == sSerial)
                                        {
                                            histogramItem.SubItems[2].Text = curLogger.NormHistogramCount.ToString("d");
                                            break;
                                        }
                                    }
                                    // If all histograms have been downloaded and the user requests that the graphs be displayed, then display them.
                                    if ((curLogger.NormHistogramCount == curLogger.NumberOfNormalHistograms && _bViewAllGraphs) ||
                                        (curLogger.NormHistogramCount == 1 && _bViewLatestGraph))
                                    {
                                        // This ends the download: timers and bar are reset and the
                                        // graph tab opened. The stop conditions match those in
                                        // MonitorHistogramDownload, so the thread ends on its next
                                        // pass.
                                        lblAqualogDownloadMsg.Text = sSerial + " " + CResourceHandler.Instance.NameText("Gen_DownLdComp_Msg");
                                        btnViewAllGraphs.Enabled = true;
                                        btnViewLatestGraph.Enabled = true;
                                        tmrTimeout.Enabled = false;
                                        _timeoutCount = 0;
                                        pbDownloadHisto.Value = 0;
                                        pbDownloadHisto.Visible = false;
                                        DisplayAqualogGraph(sSerial);
                                    }
                                    break;
                                }
                                iIndex++;
                            }
                            // Tells the monitor thread to request the next histogram. The flag is
                            // set whether or not a cache entry matched.
                            _nextHistogram = true;
                        }
                        else
                        {
                            lblAqualogDownloadMsg.Text = lblLoggerInfo.Text = CResourceHandler.Instance.NameText("Grph_HistNotAvail_Msg"); ;
                        }
                    }
                    break;
                case 0x8f:
                    {
                        // 0x8F reply carrying one level or spread page. Byte 8 selects the page:
                        // 0xA and 0xB fill levels for days 1-14 and 15-28, and 0xC and 0xD fill
                        // spreads for the same days. Each page reads the 14 bytes 9 to 22; 0xB and
                        // 0xD use i - 5, so day 15 reads byte 9. Shorter frames carry a failure
                        // code in byte 4.
                        if (args.completeBytes.Length > P4_HISTO_START_INDEX)
                        {
                            serialBytes[0] = args.completeBytes[5];
                            serialBytes[1] = args.completeBytes[6];
                            serialBytes[2] = args.completeBytes[7];
                            sSerial = CUtility.Instance.BytesToSerial(serialBytes);

                            Bitmap b = new Bitmap(pbHistory.Width, pbHistory.Height);
                            Graphics g = Graphics.FromImage(b);
                            _chart.ClearScreen(g);
                            // Page 0xA replaces pbHistory's image with a fresh white bitmap.
                            if (args.completeBytes[8] == 0xA)
                            {
                                b = new Bitmap(pbHistory.Width, pbHistory.Height);
                                g = Graphics.FromImage(b);
                                // display the first set of measurements
                                g.Clear(Color.White);
                                pbHistory.Image = b;

                                for (int i = 0; i < 14; i++)
                                    _tempLevel[i + 1] = args.completeBytes[i + 9].ToString();

                                _i29DaysLevelSpreadReplyCounter++;
                            }
                            else if (args.completeBytes[8] == 0xB)
                            {
                                for (int i = 14; i < 28; i++)
                                    _tempLevel[i + 1] = args.completeBytes[i - 5].ToString();

                                _i29DaysLevelSpreadReplyCounter++;
                            }
                            else if (args.completeBytes[8] == 0xC)
                            {
                                for (int i = 0; i < 14; i++)
                                    _tempSpread[i + 1] = args.completeBytes[i + 9].ToString();
                                _i29DaysLevelSpreadReplyCounter++;
                            }
                            else if (args.completeBytes[8] == 0xD)
                            {
                                for (int i = 14; i < 28; i++)
                                    _tempSpread[i + 1] = args.completeBytes[i - 5].ToString();

                                // Only the last spread page records which logger the table belongs
                                // to. That enables pipe type changes to recompute the table.
                                _currentloggerWith29DayLevelAndSpread = _loggerToSetup;
                                _i29DaysLevelSpreadReplyCounter++;
                            }

                            // The counter checks how many replies arrived, not which pages: five
                            // replies complete the set. The steps then run in order: optionally
                            // clear the logger's pages, store the days in the database, send the
                            // delete frames (also only when the config flag is set), reset the
                            // counter, then classify and show the days.
                            if (_i29DaysLevelSpreadReplyCounter == 5)
                            {
                                if (CConfigPersisted.HistoryDeleteLevelSpreadHistory)
                                {
                                    ClearLevelAndSpreadHistory(sSerial);
                                }
                                Add29DaysLevelAndSpreadToDB();
                                Delete28DaysLevelAndSpreadHistory();
                                _i29DaysLevelSpreadReplyCounter = 0;
                                pipetype_materialcomputefunc();

                            }
                        }
                        else if (args.completeBytes[4] == 0)
                        {
                            // Short 0x8F frames: byte 4 of 0 or 1 reports no response or an
                            // undelivered message and ends the level and spread operation.
                            lblLoggerInfo.Text = _loggerToSetup + ": " + CResourceHandler.Instance.NameText("P4_NoResponse_Str");
                            tmrTimeout.Enabled = false;
                            btnDownloadLandS.Enabled = true;
                            pbAqSetup.Value = 0;
                            pbAqSetup.Visible = false;
                        }
                        else if (args.completeBytes[4] == 1)
                        {
                            lblLoggerInfo.Text = _loggerToSetup + ": " + CResourceHandler.Instance.NameText("P4_MessageUndelivered_Str");
                            tmrTimeout.Enabled = false;
                            btnDownloadLandS.Enabled = true;
                            pbAqSetup.Value = 0;
                            pbAqSetup.Visible = false;
                        }
                    }
                    break;
                case 0x7b:
                    {
                        // 0x7b replies carry the serial in bytes 5-7 and a sub-type in byte 4. The
                        // sub-type selects failure codes 0 to 2 or the reply to a particular
                        // request.
                        serialBytes = new byte[] { args.completeBytes[5], 
                                                    args.completeBytes[6], 
                                                    args.completeBytes[7] };
                        sSerial = CUtility.Instance.BytesToSerial(serialBytes);
                        int iIndex = 0;
                        switch (args.completeBytes[4])
                        {
                            case 0x00: // Logger doesn't respond (ID not found in it's remote line address list)
                                {
                                    lblAqualogDownloadMsg.Text = sSerial + " " + CResourceHandler.Instance.NameText("P4_NoResponse_Str");
                                    Cursor.Current = Cursors.Default;
                                    tmrTimeout.Enabled = false;
                                    _timeoutCount = 0;
                                    pbDownloadHisto.Value = 0;
                                    pbDownloadHisto.Visible = false;
                                    btnViewAllGraphs.Enabled = true;
                                    btnViewLatestGraph.Enabled = true;
                                    btnDownloadLandS.Enabled = true;
                                    break;
                                }
                            case 0x01:  // Logger has not been able to listen on this address
                                {
                                    lblAqualogDownloadMsg.Text = sSerial + " " + CResourceHandler.Instance.NameText("P4_NoListenWindow_Str");
                                    Cursor.Current = Cursors.Default;
                                    tmrTimeout.Enabled = false;
                                    _timeoutCount = 0;
                                    pbDownloadHisto.Value = 0;
                                    pbDownloadHisto.Visible = false;
                                    btnViewAllGraphs.Enabled = true;
                                    btnViewLatestGraph.Enabled = true;
                                    btnDownloadLandS.Enabled = true;
                                    break;
                                }
                            case 0x02:  // Logger was not able to find a message space
                                {
                                    lblAqualogDownloadMsg.Text = sSerial + " " + CResourceHandler.Instance.NameText("P4_NoMessageSpace_Str");
                                    Cursor.Current = Cursors.Default;
                                    // Reset the timer count.
                                    tmrTimeout.Enabled = false;
                                    _timeoutCount = 0;
                                    pbDownloadHisto.Value = 0;
                                    pbDownloadHisto.Visible = false;
                                    btnViewAllGraphs.Enabled = true;
                                    btnViewLatestGraph.Enabled = true;
                                    btnDownloadLandS.Enabled = true;
                                    break;
                                }
                            case 0xCB:
                                {
                                    // Byte 8 value 7 on sub-type 0xCB reports success for the
                                    // logger and ends the setup progress bar.
                                    if (args.completeBytes[8] == (byte)7)
                                    {
                                        tmrTimeout.Enabled = false;
                                        _timeoutCount = 0;
                                        pbAqSetup.Value = 0;
                                        pbAqSetup.Visible = false;
                                        lblLoggerInfo.Text = sSerial + CResourceHandler.Instance.NameText("Gen_Success_Msg");
                                    }
                                }
                                break;
                            case 0xC9:  // Request Histo Data Page via IF
                                {
                                    tmrTimeout.Enabled = false;
                                    _timeoutCount = 0;
                                    pbDownloadHisto.Value = 0;
                                    pbDownloadHisto.Visible = false;
                                    int iIndex1 = 0;
                                    String sGraphType = "";

                                    // Byte 8 value 7 is a status reply. In a 17-byte frame, byte
                                    // 15 selects a status text from resources (172, 170, 173, 175,
                                    // or a fallback for any other value); any other length gives
                                    // the not-available text. The text goes into sub-item 4 of the
                                    // logger's row and into the cache entry.
                                    if (args.completeBytes[8] == (byte)7)
                                    {
                                        if (args.completeBytes.Length == 17)
                                        {
                                            // iIndex1 stops at the row whose text equals the
                                            // serial.
                                            foreach (ListViewItem loggerItem in lvLoggers.Items)
                                            {
                                                if (loggerItem.Text == sSerial)
                                                    break;
                                                iIndex1++;
                                            }

                                            if (args.completeBytes[15] == 172)
                                                sGraphType = CResourceHandler.Instance.NameText("Gen_I_Ch");
                                            else if (args.completeBytes[15] == 170)
                                                sGraphType = CResourceHandler.Instance.NameText("Gen_A_Ch");
                                            else if (args.completeBytes[15] == 173)
                                                sGraphType = CResourceHandler.Instance.NameText("Gen_D_Ch");
                                            else if (args.completeBytes[15] == 175)
                                                sGraphType = CResourceHandler.Instance.NameText("Gen_P_Ch");
                                            else
                                                sGraphType = CResourceHandler.Instance.NameText("Gen_In_Str");
                                        }
                                        else
                                        {
                                            sGraphType = CResourceHandler.Instance.NameText("Gen_NotAvail_Str");
                                        }

                                        lvLoggers.Items[iIndex1].SubItems[4].Text = sGraphType;
                                        foreach (PermalogPlus curLogger in _permalogs)
                                        {
                                            if (curLogger.SerialNumber == int.Parse(sSerial))
                                            {
                                                curLogger.CurrentStatus = sGraphType;
                                                break;
                                            }
                                        }

                                        lblAqualogDownloadMsg.Text = sSerial + CResourceHandler.Instance.NameText("Gen_StatRxd_Str");
                                        lblLoggerInfo.Text = sSerial + CResourceHandler.Instance.NameText("Gen_StatRxd_Str");
                                    }

                                    // Byte 8 value 9 answers downloadTodaysLevelAndSpread. Byte 10
                                    // is the latest level and byte 11 the latest spread, both
                                    // stored at index 0. This reply counts as the first of the
                                    // five, and the four pages are requested immediately.
                                    if (args.completeBytes[8] == (byte)9)
                                    {
                                        _i29DaysLevelSpreadReplyCounter++;
                                        _tempLevel[0] = args.completeBytes[P4_HISTO_START_INDEX].ToString();
                                        _tempSpread[0] = args.completeBytes[11].ToString();

                                        // Send off a level and spread request to populate the rest.
                                        LevelAndSpread();

                                        break;
                                    }
                                }
                                break;
                            case 0xEB:
                                {   // Number of histograms available
                                    // Counts from the enumerate reply: byte 8 is the Normal count
                                    // shown as Available, and byte 9 is stored as the Aqualog
                                    // count. All-graphs mode asks the interface for histogram
                                    // number count - 1 (12 gives 11), latest mode for 0, and a
                                    // count of 0 ends the operation with a message.
                                    int aqNumHistograms = args.completeBytes[8];
                                    int prevNumHistograms = args.completeBytes[9];

                                    foreach (PermalogPlus curLogger in _permalogs)
                                    {
                                        if (curLogger.SerialNumber == int.Parse(sSerial))
                                        {
                                            curLogger.NumberOfNormalHistograms = aqNumHistograms;
                                            curLogger.NumberOfAqualogHistograms = prevNumHistograms;
                                            break;
                                        }
                                        iIndex++;
                                    }

                                    iIndex = 0;
                                    foreach (ListViewItem histogramItem in lvLoggers.Items)
                                    {
                                        // The row is matched by _loggerToSetup here, not by the
                                        // serial in the reply.
                                        if (histogramItem.Text == _loggerToSetup)
                                        {
                                            histogramItem.SubItems[1].Text = aqNumHistograms.ToString("d");
                                            break;
                                        }
                                        iIndex++;
                                    }
                                    if (aqNumHistograms > 0)
                                    {

                                        if (_bViewAllGraphs)
                                        {
                                            DownloadHistoToIF(sSerial, (byte)(aqNumHistograms - 1));
                                        }
                                        else if (_bViewLatestGraph)
                                        {
                                            DownloadHistoToIF(sSerial, 0x00);
                                        }
                                    }
                                    else
                                    {
                                        tmrTimeout.Enabled = false;
                                        _timeoutCount = 0;
                                        pbDownloadHisto.Value = 0;
                                        pbDownloadHisto.Visible = false;
                                        lblAqualogDownloadMsg.Text = _loggerToSetup + " " + CResourceHandler.Instance.NameText("Grph_NoHistos_Msg");
                                    }
                                }
                                break;
                            case 0xE9:
                                {
                                    // 0xE9 reply: 25 samples from byte 10, this time little-endian
                                    // (low byte first, so F4 01 gives 500). Byte 8 is the
                                    // histogram number and the low two bits of byte 9 are its
                                    // section.
                                    int iSample = 0;
                                    int idxSpacer = P4_HISTO_START_INDEX;
                                    List<int> list = new List<int>();

                                    for (int c = 0; c < 25; c++)
                                    {
                                        try
                                        {
                                            iSample = args.completeBytes[idxSpacer] + (args.completeBytes[idxSpacer + 1] << 8);
                                            list.Insert(c, iSample);
                                            idxSpacer += 2;
                                        }
                                        catch (ArgumentOutOfRangeException)
                                        {
                                            System.Windows.Forms.MessageBox.Show(CResourceHandler.Instance.NameText("Grph_HistIncomplete_Msg"));
                                        }
                                        catch (IndexOutOfRangeException)
                                        {
                                            System.Windows.Forms.MessageBox.Show(CResourceHandler.Instance.NameText("Grph_HistIncomplete_Msg"));
                                            break;
                                        }
                                    }

                                    PermalogHistogram histo = new PermalogHistogram(HistogramType.Aqualog);
                                    histo.Number = args.completeBytes[8];
                                    histo.Section = args.completeBytes[9] & 0x03;
                                    histo.Time = DateTime.Now;
                                    histo.SetData(list);

                                    foreach (PermalogPlus curLogger in _permalogs)
                                    {
                                        if (curLogger.SerialNumber == int.Parse(sSerial))
                                        {
                                            curLogger.AddHistogram(histo);

                                            // Four sections make one Aqualog histogram, so the
                                            // Downloaded column changes only at multiples of 4:
                                            // after 8 sections it shows 8 / 4 = 2.
                                            if (!((curLogger.AqHistogramCount % 4) == 0))
                                                break;

                                            foreach (ListViewItem loggerItem in lvLoggers.Items)
                                            {
                                                if (loggerItem.Text == sSerial)
                                                {
                                                    int iRetrievedabc = curLogger.AqHistogramCount / 4;
                                                    loggerItem.SubItems[2].Text = (iRetrievedabc).ToString("d");
                                                    break;
                                                }
                                            }
                                            break;
                                        }
                                        iIndex++;
                                    }
                                }
                                break;
                            case 0xED:
                                {
                                    // Reply to the erase frame: ends both progress bars and
                                    // reports the histories as overwritten.
                                    tmrTimeout.Enabled = false;
                                    _timeoutCount = 0;
                                    pbDownloadHisto.Value = 0;
                                    pbDownloadHisto.Visible = false;
                                    pbAqSetup.Value = 0;
                                    pbAqSetup.Visible = false;

                                    lblAqualogDownloadMsg.Text = sSerial + CResourceHandler.Instance.NameText("Grph_HistOverWr_Msg");
                                    lblLoggerInfo.Text = sSerial + CResourceHandler.Instance.NameText("Grph_HistOverWr_Msg");
                                }
                                break;
                            case 0xFF:  // Negative Ack
                                         
                                {
                                    serialBytes = new byte[] { args.completeBytes[5], 
                                                            args.completeBytes[6], 
                                                            args.completeBytes[7] };
                                    sSerial = CUtility.Instance.BytesToSerial(serialBytes);

                                    lblAqualogDownloadMsg.Text = sSerial + " " + CResourceHandler.Instance.NameText("P4_NegAckCode_Str");
                                    btnViewAllGraphs.Enabled = true;
                                    btnViewLatestGraph.Enabled = true;
                                    btnDownloadLandS.Enabled = true;
                                }
                                break;


                            // Any other sub-type ends the operation with a no-data message and
                            // restores the buttons.
                            default:
                                {
                                    lblAqualogDownloadMsg.Text = _loggerToSetup + " " + CResourceHandler.Instance.NameText("P4_NoData_Str");
                                    Cursor.Current = Cursors.Default;
                                    tmrTimeout.Enabled = false;
                                    _timeoutCount = 0;
                                    btnViewAllGraphs.Enabled = true;
                                    btnViewLatestGraph.Enabled = true;
                                    btnDownloadLandS.Enabled = true;
                                    break;
                                }
                        }

                    }
                    break;
                // Top-level 0xCB and 0xFF messages only update the discovery label with
                // _loggerToSetup.
                case 0xCB:
                    lblAqualogDownloadMsg.Text = _loggerToSetup + " " + CResourceHandler.Instance.NameText("Gen_Downloading_Msg");
                    break;
                case 0xFF:
                    lblAqualogDownloadMsg.Text = _loggerToSetup + " " + CResourceHandler.Instance.NameText("P4_CmdError_Str");
                    break;
            }
            if (bProgressbarVisible)
            {
                pbDownloadHisto.Visible = false;
            }
        }

        #endregion UpdateForm code
        #region P4 Command methods
        /// <summary>
        /// Frame 'z', 234, then the serial as three big-endian bytes, so 1193046 (0x123456) becomes
        /// 12 34 56. Only the low 24 bits are sent, so serials above 16777215 lose their top byte.
        /// The count arrives as an 0x7b/0xEB reply.
        /// </summary>
        private void EnumerateHistograms()
        {
            // Creates a command message to be sent to the selected P4 Logger, 
            // this requests the data associated with the serial number in the parameter passed in.
            if (_loggerToSetup != "")
            {
                byte[] bytes = new byte[5];
                bytes[0] = (byte)'z';
                bytes[1] = 234;

                int iSerialNo = int.Parse(_loggerToSetup);
                bytes[2] = (byte)((iSerialNo >> 16) & 0xff);
                bytes[3] = (byte)((iSerialNo >> 8) & 0xff);
                bytes[4] = (byte)((iSerialNo) & 0xff);

                // Transmit the message across the port.
                if (CMessageInterface.Instance.ConnectionStatus)
                {
                    CMessageInterface.Instance.Write(bytes);
                }
            }
        }
        /// <summary>
        /// Sends command to the P4 Logger to erase the histograms of the selected logger.
        /// </summary>
        /// <param name="serial">The serial number of the logger</param>
        private void DeleteHistograms(string serial, byte type)
        {
            // Six-byte erase frame: 'z', 236, the serial of _loggerToSetup in three bytes, then
            // 237. The 0x7b/0xED reply ends the progress display, and int.Parse failures on the
            // serial are caught and shown.
            try
            {
                byte[] bytes = new byte[6];
                bytes[0] = (byte)'z';
                bytes[1] = 236; //Erase Command Byte

                int iSerialNo = int.Parse(_loggerToSetup);
                bytes[2] = (byte)((iSerialNo >> 16) & 0xff); ;
                bytes[3] = (byte)((iSerialNo >> 8) & 0xff);
                bytes[4] = (byte)((iSerialNo) & 0xff);
                bytes[5] = 237; //Delete Command
                // Transmit the message across the port.
                if (CMessageInterface.Instance.ConnectionStatus)
                {
                    CMessageInterface.Instance.Write(bytes);
                }

            }
            catch (ArgumentNullException ane)
            {
                System.Windows.Forms.MessageBox.Show(ane.Message);
            }
            catch (OverflowException oe)
            {
                System.Windows.Forms.MessageBox.Show(oe.Message);
            }
            catch (FormatException fe)
            {
                System.Windows.Forms.MessageBox.Show(fe.Message);
            }
        }

        /// <summary>
        /// Sends command to P4 Logger requesting the data for the serial number argument
        /// </summary>
        /// <param name="serial">The serial number to ask for when requesting P4 data</param>
        private void DownloadHistoToIF(string serial, byte numberToDownload)
        {
            try
            {
                // Seven-byte frame: 127, the serial in three bytes, two zero bytes, then the
                // histogram number from the 0xEB handler. It is answered by an 0x7f reply.
                byte[] bytes = new byte[7];
                bytes[0] = 127;

                int iSerialNo = int.Parse(serial);
                bytes[1] = (byte)((iSerialNo >> 16) & 0xff); ;
                bytes[2] = (byte)((iSerialNo >> 8) & 0xff);
                bytes[3] = (byte)((iSerialNo) & 0xff);
                bytes[4] = 0x00;
                bytes[5] = 0x00;
                bytes[6] = numberToDownload;
                // Transmit the message across the port.
                if (CMessageInterface.Instance.ConnectionStatus)
                {
                    CMessageInterface.Instance.Write(bytes);
                }
            }
            catch (ArgumentNullException ane)
            {
                System.Windows.Forms.MessageBox.Show(ane.Message);
            }
            catch (OverflowException oe)
            {
                System.Windows.Forms.MessageBox.Show(oe.Message);
            }
            catch (FormatException fe)
            {
                System.Windows.Forms.MessageBox.Show(fe.Message);
            }
        }

        /// <summary>
        /// Sends command to P4 Logger requesting the data for the serial number argument
        /// </summary>
        /// <param name="serial">The serial number to ask for when requesting P4 data</param>
        private void DownloadToPDA(string serial, byte numberToDownload, HistogramType type)
        {
            try
            {
                // Six-byte frame: 128, the serial in three bytes, a zero byte, then the histogram
                // number. Each is answered by one 0x80 histogram frame.
                byte[] bytes = new byte[6];
                bytes[0] = 128;

                int iSerialNo = int.Parse(serial);
                bytes[1] = (byte)((iSerialNo >> 16) & 0xff);
                bytes[2] = (byte)((iSerialNo >> 8) & 0xff);
                bytes[3] = (byte)((iSerialNo) & 0xff);
                bytes[4] = 0x00;
                bytes[5] = numberToDownload;
                // Transmit the message across the port.
                if (CMessageInterface.Instance.ConnectionStatus)
                {
                    CMessageInterface.Instance.Write(bytes);
                }
            }
            catch (ArgumentNullException ane)
            {
                System.Windows.Forms.MessageBox.Show(ane.Message);
            }
            catch (OverflowException oe)
            {
                System.Windows.Forms.MessageBox.Show(oe.Message);
            }
            catch (FormatException fe)
            {
                System.Windows.Forms.MessageBox.Show(fe.Message);
            }
        }

        /// <summary>
        /// Sends command to the interface to free its stored histograms.
        /// </summary>
        private void FreeIFHistograms()
        {
            try
            {
                // Single byte 129. CommandCentre sends it before enumerating, so the download
                // chain starts after the interface store has been freed.
                byte[] bytes = new byte[1];
                bytes[0] = 129;
                // Transmit the message across the port.
                if (CMessageInterface.Instance.ConnectionStatus)
                {
                    CMessageInterface.Instance.Write(bytes);
                }
            }
            catch (ArgumentNullException ane)
            {
                System.Windows.Forms.MessageBox.Show(ane.Message);
            }
            catch (OverflowException oe)
            {
                System.Windows.Forms.MessageBox.Show(oe.Message);
            }
            catch (FormatException fe)
            {
                System.Windows.Forms.MessageBox.Show(fe.Message);
            }
        }

        /// <summary>
        /// Monitors the Noise Histogram downloads.
        /// 
        /// Ensures that the 20second timeout is not exceeded when download histories from a P4.
        /// 
        /// The histograms are generally readily downloaded and occassionally the Logger will not send a histogram and the communications
        /// protocol will not respond. The user will just be left waiting until the communications timeout is reached therefore the
        /// protocol is incomplete; the download state machine thread transitions to the end state and saves all the histograms and
        /// the user is no not left waiting.
        /// 
        /// To instigate the recovery procedure, the thread uses its own timeout that is started when it sends a histogram request to the 
        /// Logger and is updated when a histogram is received.
        /// 
        /// This method is designed to be run as a thread as the state machine wait will occur in parallel with the foreground thread
        /// receiving Logger responses.
        /// </summary>
        private void MonitorHistogramDownload()
        {
            // Finds the cache index of _serialToDownload once, at start; the stop tests below use
            // that index on every pass.
            bool fRunning = true;
            byte currentHistogram = 0;
            int i = 0;
            int currentTime = Environment.TickCount;
            int newTime = 0;
            int difTime = 0;
            foreach (PermalogPlus curLogger in _permalogs)
            {
                if (curLogger.SerialNumber == int.Parse(_serialToDownload))
                    break;
                i++;
            }

            // Starting with the flag set makes the first pass send request 0 immediately.
            _nextHistogram = true;
            while (fRunning)
            {
                try
                {
                    // The stop tests re-read the counts on each pass, because the 0x80 handler on
                    // the UI thread raises NormHistogramCount as histograms arrive.
                    if (_permalogs[i].NormHistogramCount == _permalogs[i].NumberOfNormalHistograms && _bViewAllGraphs)
                    {
                        fRunning = false;
                    }
                    else if(_permalogs[i].NormHistogramCount == 1 && _bViewLatestGraph)
                    {
                        fRunning = false;
                    }
                    if (fRunning)
                    {
                        // Send the next histogram request.
                        if (_nextHistogram)
                        {
                            // Requests go out one at a time in the order 0, 1, 2 and so on. The
                            // next request is sent only after the 0x80 handler sets
                            // _nextHistogram.
                            DownloadToPDA(_serialToDownload, currentHistogram, _histoTypeToDownload);
                            // Update the current time.
                            currentTime = Environment.TickCount;
                            _nextHistogram = false;
                            currentHistogram++;
                        }
                        else
                        {
                            // Are the histograms downloaded in an acceptable amount of time?
                            newTime = Environment.TickCount;
                            // Each request gets 20 s, measured with Environment.TickCount from the
                            // moment it was sent. A request sent at tick 50000 that is still
                            // waiting at 70001 gives 20001 > 20000 and ends the thread with a
                            // timeout message.
                            difTime = newTime - currentTime;

                            if (difTime > 20000)
                            {
                                // Display the timeout to the user.
                                System.Windows.Forms.MessageBox.Show(CResourceHandler.Instance.NameText("Gen_Str_Timeout"));
                                fRunning = false;
                            }
                        }
                    }
                }
                catch (IndexOutOfRangeException iore)
                {
                    System.Windows.Forms.MessageBox.Show(CResourceHandler.Instance.NameText("Grph_HistMonitor_Msg") + " " + iore.Message);
                }
                finally
                {
                    // Sleeps 10 ms, the value of P4_HISTO_START_INDEX, between passes on every
                    // path, including after a caught exception.
                    Thread.Sleep(P4_HISTO_START_INDEX);
                }
            }
        }

        #endregion P4 Command methods
        #region Open Graph methods

        private void mitemOpen_Click(object sender, EventArgs e)
        {
            OpenGraph();
        }

        /// <summary>
        /// Reads a CSV graph file into a new PermalogPlus. It skips to a recognised start key,
        /// takes the type and serial from the file name, then turns each following line into one
        /// histogram until an empty line or the end of the file. It returns null for a missing key,
        /// no data lines, a line with too few fields or any caught parse error.
        /// </summary>
        private PermalogPlus LoadHistogramData(String filename)
        {
            bool fFileError = false;
            StreamReader srInput = new StreamReader(filename);
            String[] split;
            String sLine = "";
            string[] filenameSplit = filename.Split('\\', '/');
            int iSerial = 0;
            HistogramType histoType = HistogramType.Aqualog;
            // en-GB reads dates day-first, which matches the "HH:mm:ss dd/MM/yy" times written by
            // SaveGraph.
            IFormatProvider culture = new System.Globalization.CultureInfo("en-GB", true);

            try
            {
                // Scan file for start key, no need to scan further if at EndOfStream.
                while (!srInput.EndOfStream)
                {
                    sLine = srInput.ReadLine();
                    // Three start keys are accepted; SaveGraph writes "History V1.0".
                    if (sLine == "Aqualog V1.00" || sLine == "Aqualog V1.01" || sLine == "History V1.0")
                        break;
                }

                // If the stream ended during the scan (no key, or the key on the last line), there
                // are no data lines and null is returned.
                if (srInput.EndOfStream)
                    return null;

                // Find out what type of data it is.
                foreach (string id in filenameSplit)
                {
                    // Each path component is tested in turn. A component starting with a character
                    // from '(' to '1', a range that includes the digits 0 and 1, gives the serial
                    // from its first 8 characters and keeps the Aqualog default. One starting with
                    // 'A' or 'N' gives the type and the serial from characters 1-8, so
                    // "N00123456_x.csv" gives Normal and 123456. Empty components, and components
                    // starting with any other character such as "My Documents", are skipped.
                    if (id != "")
                    {
                        char[] chCandidates = id.ToCharArray();
                        if (chCandidates[0] >= '(' && chCandidates[0] <= '1')
                        {
                            iSerial = int.Parse(id.Substring(0, 8));
                            break;
                        }
                        else if (chCandidates[0] == 'A' || chCandidates[0] == 'N')
                        {
                            if (chCandidates[0] == 'N')
                                histoType = HistogramType.Normal;

                            iSerial = int.Parse(id.Substring(1, 8));
                            break;
                        }
                    }
                }

                // Ignore any empty lines.
                sLine = srInput.ReadLine();
                // Empty lines between the key and the first data line are skipped. A file with
                // only empty lines after the key returns null.
                while (sLine == "" && !srInput.EndOfStream)
                {
                    sLine = srInput.ReadLine();
                }
                if (string.IsNullOrEmpty(sLine))
                    return null;

                // Populate the data objects with data from input file.
                PermalogPlus pplus = new PermalogPlus(iSerial);

                // Parse the data.
                while (!string.IsNullOrEmpty(sLine))
                {
                    split = sLine.Split(',');

                    // Add the time.
                    DateTime dateTime = new DateTime();
                    dateTime = DateTime.Parse(split[0], culture);

                    // Fields 1 to Length - 2 are read, so the last field is dropped; in files from
                    // SaveGraph that is the empty field after the trailing comma.
                    List<int> iHisto = new List<int>(split.Length);
                    // Add the histo data.
                    for (int j = 1; j < split.Length - 1; j++)
                    {
                        iHisto.Insert(j - 1, int.Parse(split[j]));
                    }

                    // A line with fewer than 101 fields rejects the file with a message, and null
                    // is returned. Exactly 101 fields give 99 values, padded with a 0 to 100. With
                    // 102 or more fields, every value read is kept.
                    if (split.Length < 101)
                    {
                        System.Windows.Forms.MessageBox.Show(filenameSplit[3] + " " + CResourceHandler.Instance.NameText("Gen_DataErr_Msg"));
                        fFileError = true;
                        break;
                    }
                    else if (split.Length < 102)
                    {
                        iHisto.Add(0);
                    }

                    // Add the histogram to the list of histograms.
                    PermalogHistogram histo = new PermalogHistogram(histoType);
                    histo.SetData(iHisto);
                    histo.Time = dateTime;
                    pplus.AddHistogram(histo);

                    if (srInput.EndOfStream)
                        break;

                    sLine = srInput.ReadLine();
                }

                // When the serial is already cached, the cached entry stays in _permalogs. The new
                // object is still returned and drawn.
                bool bAlreadyInStore = false;
                foreach (PermalogPlus curLogger in _permalogs)
                {
                    if (curLogger.SerialNumber == iSerial)
                        bAlreadyInStore = true;
                }

                if (!bAlreadyInStore)
                    _permalogs.Add(pplus);

                // After a rejected line, an uncached logger has already been added above, holding
                // the lines read before it.
                if (!fFileError)
                    return pplus;

                return null;
            }
            catch (IndexOutOfRangeException iore)
            {
                System.Windows.Forms.MessageBox.Show(iore.Message, CResourceHandler.Instance.NameText("Gen_LdDataErr_Msg"));
                return null;
            }
            catch(NullReferenceException nre)
            {
                System.Windows.Forms.MessageBox.Show(nre.Message, CResourceHandler.Instance.NameText("Gen_LdDataErr_Msg"));
                return null;
            }
            catch (FormatException fe)
            {
                System.Windows.Forms.MessageBox.Show(fe.Message, CResourceHandler.Instance.NameText("Gen_LdDataErr_Msg"));
                return null;
            }
            finally
            {
                if (srInput != null)
                    srInput.Close();
            }
        }
        #endregion Open Graph methods
        #region AQ80 Graph Conversion
        /// <summary>
        /// Saves histogram data as AQ80 PC software compatible data.
        /// </summary>
        private void mitemSaveAs_Click(object sender, EventArgs e)
        {
            SaveAQ80Graph();

        }

        /// <summary>
        /// Retrieves a Logger object entry that matches the serial number passed to it.
        /// </summary>
        /// <param name="serial">The serial number string that identifies the required logger object from permalogs</param>
        private PermalogPlus GetPermalogPlus(String serial)
        {
            // Returns the first cache entry whose SerialNumber equals the parsed serial, or null.
            // A FormatException from int.Parse is not caught here and reaches the caller's
            // handler.
            try
            {
                foreach (PermalogPlus curLogger in _permalogs)
                {
                    if (curLogger.SerialNumber == int.Parse(serial))
                    {

                        return curLogger;
                    }
                }
                return null;
            }
            catch (IndexOutOfRangeException iore)
            {
                System.Windows.Forms.MessageBox.Show(iore.Message);
                return null;
            }
            catch (NullReferenceException nre)
            {
                System.Windows.Forms.MessageBox.Show(nre.Message);
                return null;
            }
        }
        #endregion AQ80 Graph Conversion
        #region Help management
        /// <summary>
        /// Launches the Patroller online help functionality.
        /// </summary>
        private void linkHelp_Click(object sender, EventArgs e)
        {
            // Both help links are hidden and disabled in InitializeComponent. Any exception from
            // the help dialog is discarded, and the form is reactivated only after a normal close.
            try
            {
                OnlineHelper ohHelp = new OnlineHelper("Aqualog");
                ohHelp.ShowDialog();
                ohHelp.Dispose();
                this.Activate();
            }
            catch (Exception)
            {
            }
        }
        #endregion Help management
        #region Level and Spread code
        /// <summary>
        /// Request level and spread histroy.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSend_Click(object sender, EventArgs e)
        {
            // Save stays disabled during the download until pipetype_materialcomputefunc has
            // filled the table again.
            mitemSave.Enabled = false;
            Cursor.Current = Cursors.WaitCursor;
            pbAqSetup.Visible = true;
            this.CommandCentre(Commands.DownloadLandS);
        }

        /// <summary>
        /// Saves level and spread in a CSV file.
        /// </summary>
        private void btnSaveLevAndSp_Click(object sender, EventArgs e)
        {

            // The button is hidden in InitializeComponent and hidden again after each table
            // update, so this handler runs only if code shows it.
            if (_tempLevel.Length > 0 && _tempLeak.Length > 0 && _tempSpread.Length > 0)
            {
                SaveLevelAndSpread();
            }
        }

        private void cbPipeType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Recomputes the leak row with the new threshold, but only once a full set has been
            // received. Before that, the arrays hold nulls and the parsing would throw.
            if (!string.IsNullOrEmpty(_currentloggerWith29DayLevelAndSpread))
                pipetype_materialcomputefunc();
        }

        private void DownloadHisto()
        {
            try
            {
                // copy of 940 request to test new 8690 interface.
                //Does not erase histos.
                byte[] bytes = new byte[6];
                // Frame 0x8C, 200, the serial in three bytes, then ' '. It is sent by
                // Commands.DownloadHisto after _histoArray and _histogramList are cleared.
                bytes[0] = (byte)'\x8c';
                bytes[1] = (byte)200;

                int iSerialNo = int.Parse(_loggerToSetup);
                bytes[2] = (byte)((iSerialNo >> 16) & 0xff); ;
                bytes[3] = (byte)((iSerialNo >> 8) & 0xff);
                bytes[4] = (byte)((iSerialNo) & 0xff);
                bytes[5] = (byte)(' ');

                // Transmit the message across the port.
                if (CMessageInterface.Instance.ConnectionStatus)
                {
                    CMessageInterface.Instance.Write(bytes);
                }
            }
            catch (ArgumentNullException ane)
            {
                System.Windows.Forms.MessageBox.Show(ane.Message);
            }
            catch (OverflowException oe)
            {
                System.Windows.Forms.MessageBox.Show(oe.Message);
            }
            catch (FormatException fe)
            {
                System.Windows.Forms.MessageBox.Show(fe.Message);
            }
        }

        private void downloadTodaysLevelAndSpread()
        {
            try
            {
                // Resets the reply counter before sending, so the count of five starts from this
                // request. The frame is 'z', 200, the serial, then 9, and the 0x7b/0xC9 reply with
                // byte 8 = 9 continues the chain.
                _i29DaysLevelSpreadReplyCounter = 0;

                byte[] bytes = new byte[6];
                bytes[0] = (byte)'z';
                bytes[1] = 200;

                int iSerialNo = int.Parse(_loggerToSetup);
                bytes[2] = (byte)((iSerialNo >> 16) & 0xff); ;
                bytes[3] = (byte)((iSerialNo >> 8) & 0xff);
                bytes[4] = (byte)((iSerialNo) & 0xff);
                bytes[5] = 9;

                // Transmit the message across the port.
                if (CMessageInterface.Instance.ConnectionStatus)
                {
                    CMessageInterface.Instance.Write(bytes);
                }
            }
            catch (ArgumentNullException ane)
            {
                System.Windows.Forms.MessageBox.Show(ane.Message);
            }
            catch (OverflowException oe)
            {
                System.Windows.Forms.MessageBox.Show(oe.Message);
            }
            catch (FormatException fe)
            {
                System.Windows.Forms.MessageBox.Show(fe.Message);
            }
        }

        private void LevelAndSpread()
        {
            try
            {
                // Frame 0x8E, 200, the serial in three bytes, then 10. The 0x8F pages that follow
                // are collected in UpdateForm.
                byte[] bytes = new byte[6];
                bytes[0] = (byte)'\x8e';
                bytes[1] = 200;

                int iSerialNo = int.Parse(_loggerToSetup);
                bytes[2] = (byte)((iSerialNo >> 16) & 0xff); ;
                bytes[3] = (byte)((iSerialNo >> 8) & 0xff);
                bytes[4] = (byte)((iSerialNo) & 0xff);
                bytes[5] = P4_HISTO_START_INDEX;

                // Transmit the message across the port.
                if (CMessageInterface.Instance.ConnectionStatus)
                {
                    CMessageInterface.Instance.Write(bytes);
                }


            }
            catch (ArgumentNullException ane)
            {
                System.Windows.Forms.MessageBox.Show(ane.Message);
            }
            catch (OverflowException oe)
            {
                System.Windows.Forms.MessageBox.Show(oe.Message);
            }
            catch (FormatException fe)
            {
                System.Windows.Forms.MessageBox.Show(fe.Message);
            }
        }

        private void ClearLevelAndSpreadHistory(String serial)
        {
            // Sends four 22-byte frames that differ only in byte 5 (10, 11, 12, 13). Each is 122
            // (the value of 'z'), 202, the serial in three bytes, the page, 0, 14, then 14 zero
            // bytes, the same layout as Delete28DaysLevelAndSpreadHistory.
            byte[] bytes = new byte[22];
            bytes[0] = 122;
            bytes[1] = 202;
            int i;
            int iSerialNo = int.Parse(serial);
            bytes[2] = (byte)((iSerialNo >> 16) & 0xff); ;
            bytes[3] = (byte)((iSerialNo >> 8) & 0xff);
            bytes[4] = (byte)((iSerialNo) & 0xff);
            bytes[5] = P4_HISTO_START_INDEX;
            bytes[6] = 0;
            bytes[7] = 14;
            for (i = 8; i < 22; i++)
                bytes[i] = 0;

            if (CMessageInterface.Instance.ConnectionStatus)
            {
                CMessageInterface.Instance.Write(bytes);
            }

            bytes[5] = 11;
            for (i = 8; i < 22; i++)
                bytes[i] = 0;
            if (CMessageInterface.Instance.ConnectionStatus)
            {
                CMessageInterface.Instance.Write(bytes);
            }

            bytes[5] = 12;
            for (i = 8; i < 22; i++)
                bytes[i] = 0;
            if (CMessageInterface.Instance.ConnectionStatus)
            {
                CMessageInterface.Instance.Write(bytes);
            }

            bytes[5] = 13;
            for (i = 8; i < 22; i++)
                bytes[i] = 0;
            if (CMessageInterface.Instance.ConnectionStatus)
            {
                CMessageInterface.Instance.Write(bytes);
            }

        }

        /// <summary>
        /// Retrieves the level and spread data and composes a CSV and saves it to the PDA file system.
        /// 
        /// Saves the file to the Patroller History folder and asks the user if an existing file should be overwritten
        /// when a file with the same name already exists.
        /// </summary>
        private void SaveLevelAndSpread()
        {
            try
            {
                // Three CSV rows in the column order latest, -1 … -28: levels, spreads and leak
                // statuses. Every slot is followed by a comma, and slot 29 is null and appends
                // nothing, so each row ends with ",,". Rows are separated by '\n', with no newline
                // after the last row.
                StringBuilder sb = new StringBuilder();

                // Build the Level header.
                foreach (string temp in _tempLevel)
                    sb.Append(temp).Append(',');

                // Start a new line.
                sb.Append('\n');
                // Build the Spread header.
                foreach (string temp in _tempSpread)
                    sb.Append(temp).Append(',');

                // Start a new line.
                sb.Append('\n');

                foreach (string temp in _tempLeak)
                    sb.Append(temp).Append(',');

                string fullPath = "\\My Documents\\Patroller History";
                if (!Directory.Exists(fullPath))
                {
                    Directory.CreateDirectory(fullPath);
                }

                // The name is serial + "_" + today as day, full month name and two-digit year. It
                // has no type letter, so it differs from the SaveGraph names for the same logger.
                string sFileToWrite = fullPath + "\\" + _loggerToSetup + "_" + DateTime.Now.ToString("ddMMMMyy") + ".csv";

                FileInfo fInfo = new FileInfo(sFileToWrite);

                if (fInfo.Exists)
                {
                    DialogResult result = System.Windows.Forms.MessageBox.Show(sFileToWrite + " " + CResourceHandler.Instance.NameText("Aq_GraphSaveQry"), CResourceHandler.Instance.NameText("Hist_Save_Str"), MessageBoxButtons.YesNo, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                    if (result == DialogResult.Yes)
                    {
                        File.Delete(sFileToWrite);
                        CUtility.Instance.MessageToFile(sFileToWrite, null, sb.ToString());
                        System.Windows.Forms.MessageBox.Show(sFileToWrite, CResourceHandler.Instance.NameText("Gen_SavedAs") + " ");
                    }
                }
                else
                {
                    CUtility.Instance.MessageToFile(sFileToWrite, null, sb.ToString());
                    System.Windows.Forms.MessageBox.Show(sFileToWrite, CResourceHandler.Instance.NameText("Gen_SavedAs") + " ");
                }
            }
            catch (NullReferenceException nre)
            {
                // Errors are written to the log rather than shown to the user.
                CUtility.LogErrors(nre);
            }
            catch (IndexOutOfRangeException iore)
            {
                CUtility.LogErrors(iore);
            }
        }

        private void pipetype_materialcomputefunc()
        {
            // The threshold comes from the selected pipe type. No selection (-1) falls to the
            // default, Normal's 15.
            int iIndex = cbPipeType.SelectedIndex;
            int p4LeakDif;
            switch (iIndex)
            {
                case (int)PipeType.Pipe_Normal:
                    p4LeakDif = (int)PipeType.Pipe_Normal_Value;
                    break;

                case (int)PipeType.Pipe_Plastic:
                    p4LeakDif = (int)PipeType.Pipe_Plastic_Value;
                    break;

                case (int)PipeType.Pipe_Sensitive:
                    p4LeakDif = (int)PipeType.Pipe_Sensitive_Value;
                    break;

                default:
                    p4LeakDif = (int)PipeType.Pipe_Normal_Value;
                    break;
            }

            int intLevel;
            int intSpread;

            // Add the data to the tables
            for (int j = 0; j < 29; j++)
            {
                // Classifies all 29 days as leak when level minus spread is strictly above the
                // threshold, so 35 - 20 = 15 is no leak for Normal but a leak for Plastic. Every
                // slot from 0 to 28 must hold an integer string; a null slot makes int.Parse
                // throw. This overwrites the statuses set by Add29DaysLevelAndSpreadToDB.
                intLevel = int.Parse(_tempLevel[j]);
                intSpread = int.Parse(_tempSpread[j]);

                if ((intLevel - intSpread) > p4LeakDif)
                {
                    _tempLeak[j] = CResourceHandler.Instance.NameText("Gen_Lk_Str");
                }
                else
                {
                    _tempLeak[j] = CResourceHandler.Instance.NameText("Gen_NoLk_Str");
                }
            }
            // Rebuilds the same column and row-header layout as the constructor, now headed by the
            // logger's serial.
            lstLevelSpread.Columns.Clear();
            lvHistoryRowHeaders.Columns.Clear();
            for (int n = 0; n <= 28; n++)
            {
                ColumnHeader lvColumn = new ColumnHeader();
                if (n == 0)
                {
                    lvColumn.Text = CResourceHandler.Instance.NameText("P4_Latest_Str");
                    lvColumn.Width = 50;
                    lstLevelSpread.Columns.Add(lvColumn);
                }
                else
                {
                    lvColumn.Text = "-" + n.ToString("d");
                    lvColumn.Width = 40;
                    lstLevelSpread.Columns.Add(lvColumn);
                }
            }

            ColumnHeader lvColumnHeader = new ColumnHeader();
            lvColumnHeader.Text = _currentloggerWith29DayLevelAndSpread;
            lvHistoryRowHeaders.Columns.Add(lvColumnHeader);
            lvHistoryRowHeaders.Items.Clear();

            ListViewItem lvhRowHeader = new ListViewItem(CResourceHandler.Instance.NameText("P4_Level_Str"));
            lvHistoryRowHeaders.Items.Add(lvhRowHeader);

            ListViewItem lvhRowHeader1 = new ListViewItem(CResourceHandler.Instance.NameText("P4_Spread_Str"));
            lvHistoryRowHeaders.Items.Add(lvhRowHeader1);

            ListViewItem lvhRowHeader2 = new ListViewItem(CResourceHandler.Instance.NameText("P4_Status_Str"));
            lvHistoryRowHeaders.Items.Add(lvhRowHeader2);


            lstLevelSpread.Items.Clear();

            // Each array has 30 slots, so each of the three rows gets one more item than there are
            // columns.
            ListViewItem lvLevelItem = new ListViewItem(_tempLevel);
            lstLevelSpread.Items.Add(lvLevelItem);

            ListViewItem lvSpreadItem = new ListViewItem(_tempSpread);
            lstLevelSpread.Items.Add(lvSpreadItem);

            ListViewItem lvLeakItem = new ListViewItem(_tempLeak);
            lstLevelSpread.Items.Add(lvLeakItem);

            // Normal end of the level and spread chain started by btnSend_Click: the timeout
            // stops, the bar is hidden and saving is enabled.
            tmrTimeout.Enabled = false;
            btnDownloadLandS.Enabled = true;
            pbAqSetup.Value = 0;
            pbAqSetup.Visible = false;

            btnSaveLevAndSp.Visible = false;

            mitemSave.Enabled = true;
            btnDownloadLandS.Enabled = true;
        }
        #endregion Level and Spread code
        #region Aq80 Graph Code
        /// <summary>
        /// Writes the selected graph tab in the AQ file layout: a text header of bracketed keys and
        /// values, followed by appended binary data. The binary part holds the averaged totals,
        /// then every histogram value as a high byte and a low byte. A title starting with 'N'
        /// selects Normal histograms and the serial at Substring(3, 8); any other title uses
        /// Substring(4, 8) and the Aqualog histograms.
        /// </summary>
        private void SaveAQ80Graph()
        {
            String sSerial = "";
            try
            {
                String title = tbcAqualog.TabPages[tbcAqualog.SelectedIndex].Text;

                // Same title layout as SaveGraph: "N: " is three characters before the 8-digit
                // serial, any other prefix is taken as four.
                if (title[0] == 'N')
                {
                    sSerial = title.Substring(3, 8);
                }
                else
                {
                    sSerial = title.Substring(4, 8);
                }

                PermalogPlus pplus = GetPermalogPlus(sSerial);
                if (pplus != null)
                {
                    int iCounter = 0;
                    string sDate = "";
                    string sTime = "";
                    HistogramType currentHistogramType = HistogramType.Aqualog;
                    if (title[0] == 'N')
                    {
                        iCounter = pplus.NormHistogramCount;
                        currentHistogramType = HistogramType.Normal;
                    }
                    else
                    {
                        iCounter = pplus.AqHistogramCount;
                    }
                    // Calculate the time values
                    if (iCounter > 0)
                    {
                        // The start date and time come from histogram 0 in the list. With no
                        // histograms, a message is shown and no file is created.
                        sDate = pplus.GetHistograms(currentHistogramType)[0].Time.Date.ToString("dd/MM/yy");
                        int timeHr = pplus.GetHistograms(currentHistogramType)[0].Time.Hour;
                        int timeMin = pplus.GetHistograms(currentHistogramType)[0].Time.Minute;
                        int timeSec = pplus.GetHistograms(currentHistogramType)[0].Time.Second;
                        sTime = timeHr.ToString("00") + ":" + timeMin.ToString("00") + ":" + timeSec.ToString("00");
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show(CResourceHandler.Instance.NameText("Grph_NoHistToSv_Msg"));
                        return;
                    }
                    // Calculate the interval value
                    TimeSpan timeInterval = new TimeSpan();
                    if (iCounter > 1)
                    {
                        // The interval is histogram 0's time minus histogram 1's, which is
                        // positive when the first one is the later. Only the Minutes component is
                        // written, so a gap of 1 h 15 min writes 15.
                        timeInterval = pplus.GetHistograms(currentHistogramType)[0].Time.Subtract(pplus.GetHistograms(currentHistogramType)[1].Time);
                    }

                    // Create the file to write.
                    //create folder if it doesn't exist.
                    string fullPath = "\\My Documents\\Patroller History";
                    if (!Directory.Exists(fullPath))
                    {
                        Directory.CreateDirectory(fullPath);
                    }
                    // sFileToWrite starts with a backslash and is appended to fullPath. The
                    // overwrite prompt shows only this relative part.
                    String sFileToWrite = "\\" + sSerial + "_" + DateTime.Now.ToString("ddMMMMyy") + ".aql";

                    FileInfo fi = new FileInfo(fullPath + sFileToWrite);
                    if (fi.Exists)
                    {
                        DialogResult result = System.Windows.Forms.MessageBox.Show(sFileToWrite + " " + CResourceHandler.Instance.NameText("Aq_GraphSaveQry"), CResourceHandler.Instance.NameText("Aq_SaveAQ80_Str"), MessageBoxButtons.YesNo, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                        if (result == DialogResult.Yes)
                            File.Delete(fullPath + sFileToWrite);
                        else
                            return;
                    }

                    // The text header is written and closed first. The same file is then reopened
                    // and the stream moved to its end, so the binary data follow "[LOG DATA]"
                    // directly.
                    StreamWriter sw = File.CreateText(fullPath + sFileToWrite);
                    sw.WriteLine("[VERSION]");
                    sw.WriteLine("5.1");
                    sw.WriteLine("[LOGGERS]");
                    sw.WriteLine("1");
                    sw.WriteLine("[DAYS]");
                    sw.WriteLine("1");
                    sw.WriteLine("[GRAPHS]");
                    sw.WriteLine(iCounter.ToString("d"));
                    sw.WriteLine("[TESTLOG]");
                    sw.WriteLine("0");
                    sw.WriteLine("[INTERVAL]");

                    if (iCounter > 1)
                        sw.WriteLine(timeInterval.Minutes.ToString("d"));
                    else
                        sw.WriteLine("0");

                    sw.WriteLine("[DURATION]");
                    sw.WriteLine("11700");
                    sw.WriteLine("[TIME]");
                    sw.WriteLine(sTime);
                    sw.WriteLine("[DATE]");
                    sw.WriteLine(sDate);
                    sw.WriteLine("[TITLE]");
                    sw.WriteLine("      ");
                    sw.WriteLine("[COMMENTS]");
                    sw.WriteLine("      ");
                    sw.WriteLine("[STAMP]");
                    sw.WriteLine("AQPatroller");
                    sw.WriteLine("[IDENT]");
                    sw.WriteLine(sSerial);
                    sw.WriteLine("[LOG DATA]");
                    sw.Close();

                    FileStream fs = File.OpenWrite(fullPath + sFileToWrite);
                    fs.Seek(0, SeekOrigin.End);

                    BinaryWriter bw = new BinaryWriter(fs);

                    byte high = 0;
                    byte low = 0;

                    // Write the totals histogram.
                    int[] total = pplus.TotalsArray;
                    // Totals are divided by iCounter before writing, so a total of 1000 over 4
                    // histograms writes 250 as 00 FA. Values above 65535 keep only their low 16
                    // bits.
                    if (total != null)
                    {
                        int averageValue = 0;
                        foreach (int iAverage in total)
                        {
                            averageValue = iAverage / iCounter;
                            high = (byte)(averageValue >> 8);
                            low = (byte)(averageValue);
                            bw.Write(high);
                            bw.Write(low);
                        }
                    }

                    // Write the data, the high byte followed by the low.
                    foreach (PermalogHistogram hist in pplus.GetHistograms(currentHistogramType))
                    {
                        int[] iArray = new int[hist.GetData().Count];
                        hist.GetData().CopyTo(iArray);

                        foreach (int value in iArray)
                        {
                            // Each value is written as two bytes, high then low: 500 becomes 01
                            // F4.
                            high = (byte)(value >> 8);
                            low = (byte)(value);
                            bw.Write(high);
                            bw.Write(low);
                        }
                    }
                    // Closing the BinaryWriter also closes the FileStream underneath it.
                    bw.Close();

                    // Indicate that the operation has completed.
                    System.Windows.Forms.MessageBox.Show(fullPath + sFileToWrite, CResourceHandler.Instance.NameText("Gen_SavedAs") + " ");
                }

            }
            catch (FileNotFoundException fnf)
            {
                System.Windows.Forms.MessageBox.Show(fnf.Message);
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message);
            }
        }
        #endregion Aq80 Graph Code
        #region PermalogPlus methods
        private bool Add29DaysLevelAndSpreadToDB()
        {
            // Does nothing unless the config flag is set, and returns true in every case.
            if (CConfigPersisted.HistoryAdd29DayLevelSpreadToDB)
            {
                // Walks back one day per slot: slot 0 is today and slot i is i days ago, matching
                // the column headers.
                DateTime dateNow = DateTime.Now;
                DateTime t2 = dateNow.AddDays(1);
                TimeSpan spanOfDay = t2.Subtract(dateNow);

                Patroller2DataSet pspatroller = Patroller2DataSet.GetPatrollerData();
                Patroller2DataSet psLogger = new Patroller2DataSet();
                Patroller2DataSet.LogDataTable logDatatable = new Patroller2DataSet.LogDataTable();

                Patroller2.Patroller2DataSetTableAdapters.LogTableAdapter logAdapter1 = new Patroller2DataSetTableAdapters.LogTableAdapter();
                // Loads the existing rows for this serial, so days already stored are skipped.
                logAdapter1.FillBySerial(logDatatable, (Convert.ToInt32(_loggerToSetup)));

                bool bDataExists = false;
                int iSpread = 0;
                int iLevel = 0;

                // Get the 29 day spread and level from the P4.
                for (int i = 0; i < 29; i++)
                {
                    bDataExists = false;

                    // Check values don't already exist.
                    foreach (Patroller2DataSet.LogRow row in logDatatable)
                    {
                        // A day counts as present when any stored row has the same calendar date.
                        // The month and year tests are already implied by the date test.
                        if (row.TimeDate.Date == dateNow.Date)
                        {
                            if (row.TimeDate.Month == dateNow.Month)
                            {
                                if (row.TimeDate.Year == dateNow.Year)
                                {
                                    bDataExists = true;
                                    break;
                                }
                            }
                        }

                    }

                    if (bDataExists == false)
                    {
                        iSpread = Convert.ToInt32(_tempSpread[i]);
                        // Days with a spread outside 1-99 are not stored. A null slot converts to
                        // 0 and is skipped as well.
                        if (iSpread >= 1 && iSpread <= 99)
                        {
                            //calculate the Leak here
                            iLevel = int.Parse(_tempLevel[i]);
                            iSpread = int.Parse(_tempSpread[i]);

                            // The stored status uses the fixed Normal threshold of 15.
                            // pipetype_materialcomputefunc later overwrites _tempLeak with the
                            // selected pipe type for display.
                            if ((iLevel - iSpread) > (int)PipeType.Pipe_Normal_Value)
                            {
                                _tempLeak[i] = CResourceHandler.Instance.NameText("Gen_Lk_Str");
                            }
                            else
                            {
                                _tempLeak[i] = CResourceHandler.Instance.NameText("Gen_NoLk_Str");
                            }
                            // Add it to the Store.
                            Patroller2DataSet.LogRow l2 = psLogger.Log.NewLogRow();
                            l2.LeakStatus = _tempLeak[i];
                            l2.Level = Convert.ToInt32(_tempLevel[i]);
                            l2.Spread = Convert.ToInt32(_tempSpread[i]);
                            l2.SerialNumber = Convert.ToInt32(_loggerToSetup);
                            l2.GUID = Guid.NewGuid();
                            // TimeDate keeps the current time of day, with the date moved back i
                            // days.
                            l2.TimeDate = dateNow;
                            psLogger.Log.AddLogRow(l2);
                        }
                    }
                    dateNow = dateNow.Subtract(spanOfDay);
                }

                // New rows go into a separate data set, are merged into the shared patroller data
                // set, and are written back through the adapter in one Update call.
                pspatroller.Merge(psLogger, true);
                logAdapter1.Update(pspatroller);
            }
            return true;
        }

        private void Delete28DaysLevelAndSpreadHistory()
        {
            try
            {
                // Sends four 22-byte frames, one for each page 10 to 13, with the same layout as
                // ClearLevelAndSpreadHistory. UpdateForm calls this after the database step; it
                // does nothing unless HistoryDeleteLevelSpreadHistory is set.
                if (CConfigPersisted.HistoryDeleteLevelSpreadHistory)
                {
                    byte[] bytes = new byte[22];
                    bytes[0] = (byte)'z';
                    bytes[1] = 202;
                    int iSerialNo = int.Parse(_loggerToSetup);
                    bytes[2] = (byte)((iSerialNo >> 16) & 0xff); ;
                    bytes[3] = (byte)((iSerialNo >> 8) & 0xff);
                    bytes[4] = (byte)((iSerialNo) & 0xff);
                    bytes[6] = 0;
                    bytes[7] = 14;
                    for (int i = 8; i < 22; i++)
                    {
                        bytes[i] = 0;
                    }

                    // must delete 4 pages of data
                    for (int i = 0; i < 4; i++)
                    {
                        // Only byte 5 changes between the four frames; the rest of the buffer is
                        // built once above.
                        switch (i)
                        {
                            case 0:
                                bytes[5] = P4_HISTO_START_INDEX;
                                break;
                            case 1:
                                bytes[5] = 11;
                                break;
                            case 2:
                                bytes[5] = 12;
                                break;
                            case 3:
                                bytes[5] = 13;
                                break;
                        }

                        // Transmit the message across the port.
                        if (CMessageInterface.Instance.ConnectionStatus)
                        {
                            CMessageInterface.Instance.Write(bytes);
                        }
                    }
                }
            }
            catch (ArgumentNullException ane)
            {
                System.Windows.Forms.MessageBox.Show(ane.Message);
            }
            catch (OverflowException oe)
            {
                System.Windows.Forms.MessageBox.Show(oe.Message);
            }
            catch (FormatException fe)
            {
                System.Windows.Forms.MessageBox.Show(fe.Message);
            }
        }
        #endregion PermalogPlus methods

        /// <summary>
        /// Disposes the designer components. The handlers on CMessageInterface are removed in
        /// frmHistory_Closing, not here.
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmHistory));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.mitemConnect = new System.Windows.Forms.MenuItem();
            this.mitemMenu = new System.Windows.Forms.MenuItem();
            this.mitemFile = new System.Windows.Forms.MenuItem();
            this.mitemOpen = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.mitemSave = new System.Windows.Forms.MenuItem();
            this.mitemSaveAsAQ80 = new System.Windows.Forms.MenuItem();
            this.mItemDeleteLoggerHistory = new System.Windows.Forms.MenuItem();
            this.sbAqualog = new System.Windows.Forms.StatusBar();
            this.tbcAqualog = new System.Windows.Forms.TabControl();
            this.tbpDiscover = new System.Windows.Forms.TabPage();
            this.btnViewLatestGraph = new System.Windows.Forms.Button();
            this.btnViewAllGraphs = new System.Windows.Forms.Button();
            this.btnDiscover = new System.Windows.Forms.Button();
            this.linkHelp = new System.Windows.Forms.LinkLabel();
            this.lblAqualogDownloadMsg = new System.Windows.Forms.Label();
            this.pbDownloadHisto = new System.Windows.Forms.ProgressBar();
            this.lvLoggers = new System.Windows.Forms.ListView();
            this.chSerial = new System.Windows.Forms.ColumnHeader();
            this.chAvailNormGraphs = new System.Windows.Forms.ColumnHeader();
            this.chDownloaded = new System.Windows.Forms.ColumnHeader();
            this.tbpSetup = new System.Windows.Forms.TabPage();
            this.lbPipeType = new System.Windows.Forms.Label();
            this.cbPipeType = new System.Windows.Forms.ComboBox();
            this.lvHistoryRowHeaders = new System.Windows.Forms.ListView();
            this.lstLevelSpread = new System.Windows.Forms.ListView();
            this.btnDownloadLandS = new System.Windows.Forms.Button();
            this.btnSaveLevAndSp = new System.Windows.Forms.Button();
            this.linkLabelSetup = new System.Windows.Forms.LinkLabel();
            this.pbAqSetup = new System.Windows.Forms.ProgressBar();
            this.lblLoggerInfo = new System.Windows.Forms.Label();
            this.pbHistory = new System.Windows.Forms.PictureBox();
            this.imgListSmall = new System.Windows.Forms.ImageList();
            this.tmrTimeout = new System.Windows.Forms.Timer();
            this.tmrInterfaceTimeout = new System.Windows.Forms.Timer();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.noteAqualog = new Microsoft.WindowsCE.Forms.Notification();
            this.tbcAqualog.SuspendLayout();
            this.tbpDiscover.SuspendLayout();
            this.tbpSetup.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.mitemConnect);
            this.mainMenu1.MenuItems.Add(this.mitemMenu);
            // 
            // mitemConnect
            // 
            this.mitemConnect.Text = "Connect";
            this.mitemConnect.Click += new System.EventHandler(this.mitemConnect_Click);
            // 
            // mitemMenu
            // 
            this.mitemMenu.MenuItems.Add(this.mitemFile);
            this.mitemMenu.MenuItems.Add(this.mItemDeleteLoggerHistory);
            this.mitemMenu.Text = "Menu";
            // 
            // mitemFile
            // 
            this.mitemFile.MenuItems.Add(this.mitemOpen);
            this.mitemFile.MenuItems.Add(this.menuItem1);
            this.mitemFile.MenuItems.Add(this.mitemSave);
            this.mitemFile.MenuItems.Add(this.mitemSaveAsAQ80);
            this.mitemFile.Text = "File...";
            // 
            // mitemOpen
            // 
            this.mitemOpen.Text = "Open...";
            this.mitemOpen.Click += new System.EventHandler(this.mitemOpen_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "-";
            // 
            // mitemSave
            // 
            this.mitemSave.Enabled = false;
            this.mitemSave.Text = "Save as CSV";
            this.mitemSave.Click += new System.EventHandler(this.mitemSave_Click);
            // 
            // mitemSaveAsAQ80
            // 
            this.mitemSaveAsAQ80.Enabled = false;
            this.mitemSaveAsAQ80.Text = "Save as AQ";
            this.mitemSaveAsAQ80.Click += new System.EventHandler(this.mitemSaveAs_Click);            
            // 
            // mItemDeleteLoggerHistory
            // 
            this.mItemDeleteLoggerHistory.Enabled = false;
            this.mItemDeleteLoggerHistory.Text = "Delete Logger History";
            // 
            // sbAqualog
            // 
            this.sbAqualog.Location = new System.Drawing.Point(0, 246);
            this.sbAqualog.Name = "sbAqualog";
            this.sbAqualog.Size = new System.Drawing.Size(240, 22);
            // 
            // tbcAqualog
            // 
            this.tbcAqualog.Controls.Add(this.tbpDiscover);
            this.tbcAqualog.Controls.Add(this.tbpSetup);
            this.tbcAqualog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbcAqualog.Location = new System.Drawing.Point(0, 0);
            this.tbcAqualog.Name = "tbcAqualog";
            this.tbcAqualog.SelectedIndex = 0;
            this.tbcAqualog.Size = new System.Drawing.Size(240, 246);
            this.tbcAqualog.TabIndex = 1;
            this.tbcAqualog.SelectedIndexChanged += new System.EventHandler(this.tbcAqualog_SelectedIndexChanged);
            // 
            // tbpDiscover
            // 
            this.tbpDiscover.Controls.Add(this.btnViewLatestGraph);
            this.tbpDiscover.Controls.Add(this.btnViewAllGraphs);
            this.tbpDiscover.Controls.Add(this.btnDiscover);
            this.tbpDiscover.Controls.Add(this.linkHelp);
            this.tbpDiscover.Controls.Add(this.lblAqualogDownloadMsg);
            this.tbpDiscover.Controls.Add(this.pbDownloadHisto);
            this.tbpDiscover.Controls.Add(this.lvLoggers);
            this.tbpDiscover.Location = new System.Drawing.Point(0, 0);
            this.tbpDiscover.Name = "tbpDiscover";
            this.tbpDiscover.Size = new System.Drawing.Size(240, 223);
            this.tbpDiscover.Text = "Discover";
            // 
            // btnViewLatestGraph
            // 
            this.btnViewLatestGraph.Enabled = false;
            this.btnViewLatestGraph.Location = new System.Drawing.Point(73, 176);
            this.btnViewLatestGraph.Name = "btnViewLatestGraph";
            this.btnViewLatestGraph.Size = new System.Drawing.Size(164, 20);
            this.btnViewLatestGraph.TabIndex = 12;
            this.btnViewLatestGraph.Text = "View Latest Graph";
            this.btnViewLatestGraph.Click += new System.EventHandler(this.btnViewLatestGraph_Click);
            // 
            // btnViewAllGraphs
            // 
            this.btnViewAllGraphs.Enabled = false;
            this.btnViewAllGraphs.Location = new System.Drawing.Point(73, 150);
            this.btnViewAllGraphs.Name = "btnViewAllGraphs";
            this.btnViewAllGraphs.Size = new System.Drawing.Size(164, 20);
            this.btnViewAllGraphs.TabIndex = 11;
            this.btnViewAllGraphs.Text = "View All Graphs";
            this.btnViewAllGraphs.Click += new System.EventHandler(this.btnViewAllGraphs_Click);
            // 
            // btnDiscover
            // 
            this.btnDiscover.Location = new System.Drawing.Point(2, 150);
            this.btnDiscover.Name = "btnDiscover";
            this.btnDiscover.Size = new System.Drawing.Size(67, 20);
            this.btnDiscover.TabIndex = 0;
            this.btnDiscover.Text = "Discover";
            this.btnDiscover.Click += new System.EventHandler(this.btnDiscover_Click);
            // 
            // linkHelp
            // 
            this.linkHelp.Enabled = false;
            this.linkHelp.Location = new System.Drawing.Point(195, 2);
            this.linkHelp.Name = "linkHelp";
            this.linkHelp.Size = new System.Drawing.Size(45, 20);
            this.linkHelp.TabIndex = 8;
            this.linkHelp.Text = "Help";
            this.linkHelp.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.linkHelp.Visible = false;
            this.linkHelp.Click += new System.EventHandler(this.linkHelp_Click);
            // 
            // lblAqualogDownloadMsg
            // 
            this.lblAqualogDownloadMsg.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblAqualogDownloadMsg.Location = new System.Drawing.Point(0, 0);
            this.lblAqualogDownloadMsg.Name = "lblAqualogDownloadMsg";
            this.lblAqualogDownloadMsg.Size = new System.Drawing.Size(240, 37);
            // 
            // pbDownloadHisto
            // 
            this.pbDownloadHisto.Location = new System.Drawing.Point(37, 209);
            this.pbDownloadHisto.Maximum = 55;
            this.pbDownloadHisto.Name = "pbDownloadHisto";
            this.pbDownloadHisto.Size = new System.Drawing.Size(164, 11);
            this.pbDownloadHisto.Visible = false;
            // 
            // lvLoggers
            // 
            this.lvLoggers.Columns.Add(this.chSerial);
            this.lvLoggers.Columns.Add(this.chAvailNormGraphs);
            this.lvLoggers.Columns.Add(this.chDownloaded);
            this.lvLoggers.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvLoggers.Location = new System.Drawing.Point(0, 40);
            this.lvLoggers.Name = "lvLoggers";
            this.lvLoggers.Size = new System.Drawing.Size(240, 104);
            this.lvLoggers.TabIndex = 1;
            this.lvLoggers.View = System.Windows.Forms.View.Details;
            this.lvLoggers.SelectedIndexChanged += new System.EventHandler(this.lvLoggers_SelectedIndexChanged);
            // 
            // chSerial
            // 
            this.chSerial.Text = "Serial";
            this.chSerial.Width = 62;
            // 
            // chAvailNormGraphs
            // 
            this.chAvailNormGraphs.Text = "Available";
            this.chAvailNormGraphs.Width = 60;
            // 
            // chDownloaded
            // 
            this.chDownloaded.Text = "Downloaded";
            this.chDownloaded.Width = 80;
            // 
            // tbpSetup
            // 
            this.tbpSetup.Controls.Add(this.lbPipeType);
            this.tbpSetup.Controls.Add(this.cbPipeType);
            this.tbpSetup.Controls.Add(this.lvHistoryRowHeaders);
            this.tbpSetup.Controls.Add(this.lstLevelSpread);
            this.tbpSetup.Controls.Add(this.btnDownloadLandS);
            this.tbpSetup.Controls.Add(this.btnSaveLevAndSp);
            this.tbpSetup.Controls.Add(this.linkLabelSetup);
            this.tbpSetup.Controls.Add(this.pbAqSetup);
            this.tbpSetup.Controls.Add(this.lblLoggerInfo);
            this.tbpSetup.Controls.Add(this.pbHistory);
            this.tbpSetup.Location = new System.Drawing.Point(0, 0);
            this.tbpSetup.Name = "tbpSetup";
            this.tbpSetup.Size = new System.Drawing.Size(240, 223);
            this.tbpSetup.Text = "Leak History";
            // 
            // lbPipeType
            // 
            this.lbPipeType.Location = new System.Drawing.Point(26, 152);
            this.lbPipeType.Name = "lbPipeType";
            this.lbPipeType.Size = new System.Drawing.Size(66, 50);
            this.lbPipeType.Text = "Pipe Type";
            // 
            // cbPipeType
            // 
            this.cbPipeType.Location = new System.Drawing.Point(98, 152);
            this.cbPipeType.Name = "cbPipeType";
            this.cbPipeType.Size = new System.Drawing.Size(119, 22);
            this.cbPipeType.TabIndex = 151;
            this.cbPipeType.SelectedIndexChanged += new System.EventHandler(this.cbPipeType_SelectedIndexChanged);
            // 
            // lvHistoryRowHeaders
            // 
            this.lvHistoryRowHeaders.Location = new System.Drawing.Point(0, 56);
            this.lvHistoryRowHeaders.Name = "lvHistoryRowHeaders";
            this.lvHistoryRowHeaders.Size = new System.Drawing.Size(70, 83);
            this.lvHistoryRowHeaders.TabIndex = 147;
            this.lvHistoryRowHeaders.View = System.Windows.Forms.View.Details;
            // 
            // lstLevelSpread
            // 
            this.lstLevelSpread.Location = new System.Drawing.Point(68, 56);
            this.lstLevelSpread.Name = "lstLevelSpread";
            this.lstLevelSpread.Size = new System.Drawing.Size(172, 83);
            this.lstLevelSpread.TabIndex = 134;
            this.lstLevelSpread.View = System.Windows.Forms.View.Details;
            // 
            // btnDownloadLandS
            // 
            this.btnDownloadLandS.Enabled = false;
            this.btnDownloadLandS.Location = new System.Drawing.Point(7, 26);
            this.btnDownloadLandS.Name = "btnDownloadLandS";
            this.btnDownloadLandS.Size = new System.Drawing.Size(226, 20);
            this.btnDownloadLandS.TabIndex = 143;
            this.btnDownloadLandS.Text = "Download L and S History";
            this.btnDownloadLandS.Click += new System.EventHandler(this.btnSend_Click);
            // 
            // btnSaveLevAndSp
            // 
            this.btnSaveLevAndSp.Location = new System.Drawing.Point(153, 182);
            this.btnSaveLevAndSp.Name = "btnSaveLevAndSp";
            this.btnSaveLevAndSp.Size = new System.Drawing.Size(83, 20);
            this.btnSaveLevAndSp.TabIndex = 139;
            this.btnSaveLevAndSp.Text = "Save to File";
            this.btnSaveLevAndSp.Visible = false;
            this.btnSaveLevAndSp.Click += new System.EventHandler(this.btnSaveLevAndSp_Click);
            // 
            // linkLabelSetup
            // 
            this.linkLabelSetup.Location = new System.Drawing.Point(192, 0);
            this.linkLabelSetup.Name = "linkLabelSetup";
            this.linkLabelSetup.Size = new System.Drawing.Size(45, 20);
            this.linkLabelSetup.TabIndex = 130;
            this.linkLabelSetup.Text = "Help";
            this.linkLabelSetup.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.linkLabelSetup.Visible = false;
            this.linkLabelSetup.Click += new System.EventHandler(this.linkHelp_Click);
            // 
            // pbAqSetup
            // 
            this.pbAqSetup.Location = new System.Drawing.Point(38, 209);
            this.pbAqSetup.Maximum = 55;
            this.pbAqSetup.Name = "pbAqSetup";
            this.pbAqSetup.Size = new System.Drawing.Size(164, 11);
            this.pbAqSetup.Visible = false;
            // 
            // lblLoggerInfo
            // 
            this.lblLoggerInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblLoggerInfo.Location = new System.Drawing.Point(0, 0);
            this.lblLoggerInfo.Name = "lblLoggerInfo";
            this.lblLoggerInfo.Size = new System.Drawing.Size(240, 20);
            // 
            // pbHistory
            // 
            this.pbHistory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbHistory.Location = new System.Drawing.Point(0, 0);
            this.pbHistory.Name = "pbHistory";
            this.pbHistory.Size = new System.Drawing.Size(240, 223);
            // 
            // imgListSmall
            // 
            this.imgListSmall.Images.Clear();
            this.imgListSmall.Images.Add((System.Drawing.Icon)(resources.GetObject("resource")));
            // 
            // tmrTimeout
            // 
            this.tmrTimeout.Interval = 1000;
            this.tmrTimeout.Tick += new System.EventHandler(this.tmrTimeout_Tick);
            // 
            // tmrInterfaceTimeout
            // 
            this.tmrInterfaceTimeout.Interval = 2000;
            this.tmrInterfaceTimeout.Tick += new System.EventHandler(this.tmrInterfaceTimeout_Tick);
            // 
            // openFileDialog
            // 
            this.openFileDialog.FileName = "openFileDialog";
            //
            //noteAqualog
            //
            this.noteAqualog.Icon = (Icon)resources.GetObject("noteAqualog.Icon");
            this.noteAqualog.InitialDuration = 5;
            this.noteAqualog.Text = AppResource.Eng_CmdList_SetRadSig2khz;
            // 
            // frmHistory
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.tbcAqualog);
            this.Controls.Add(this.sbAqualog);
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "frmHistory";
            this.Text = "History";
            this.Deactivate += new System.EventHandler(this.frmHistory_Deactivate);
            this.Load += new System.EventHandler(this.frmHistory_Load);
            this.Activated += new System.EventHandler(this.frmHistory_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmHistory_Closing);
            this.tbcAqualog.ResumeLayout(false);
            this.tbpDiscover.ResumeLayout(false);
            this.tbpSetup.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
