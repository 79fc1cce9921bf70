/*
 * Drives a cowl device from a Windows CE form through the shared CMessageInterface singleton. User
 * actions build small byte commands, which are written only while the interface reports a
 * connection. Replies arrive on another thread as completeMessage events; they are marshalled onto
 * the UI thread with BeginInvoke and decoded by UpdateMessageDisplay according to their message
 * type byte. Decoded data updates the General tab chart, the Setup tab fields, or the History tab
 * list and chart. Several values are shared between the sending and receiving paths: the link
 * flag, the thresholds cached from a rate reply, and the reply flags that the ReadLogger
 * background thread polls to step through its read sequence.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.Data.SqlServerCe;

namespace Patroller2
{
	/// <summary>
	/// Subscribes to the interface's message and connection events in the constructor and
	/// unsubscribes in frmCowl_Closing, so replies are decoded only while the form is open.
	/// </summary>
	public class frmCowl : System.Windows.Forms.Form
	{
      /*******************************************************************
      * Class level declarations
      *******************************************************************/
      public enum CowlCommand : int
      {
         /// <summary>
         /// These values must match the order of the items SetupMainCowlTab adds to cbCommands,
         /// because CommandCentre switches on the selected index cast to them. READ_LOG has no
         /// combo entry and no CommandCentre case.
         /// </summary>
         LINK = 0,
         FIRMWARE = 1,
         MON_NOISE = 2,
         SET_STDBY = 3,
         SET_PIPE = 4,
         READ_HISTO = 5,
         READ_LOG = 6
      };

      /// <summary>
      /// This is the loop condition of ReadLogger. StartLoggerRead sets it, and Deactivate,
      /// StopLoggerRead or ReadLogger itself clear it on success or timeout. It is static, so every
      /// instance of the form shares it.
      /// </summary>
      private static bool _scan = true;
      /// <summary>
      /// Only a link reply (type 110) sets this. Every Setup and History button, and every Send
      /// command except LINK, refuses to run while it is false.
      /// </summary>
      private static bool _cowlConnected = false;
      /// <summary>
      /// Holds a sliding window of noise samples; the type 11 handler trims it to the newest 14
      /// entries.
      /// </summary>
      private List<int> _noiseList = new List<int>(15);
      /// <summary>
      /// Cleared and rebuilt from each histogram reply, so it never mixes data from two replies.
      /// </summary>
      private List<int> _histogramList = new List<int>(100);
      private string _graphicsText = "";
      private string _currentSerialNumber = "";
      /// <summary>
      /// The handler cbCommands_SelectedIndexChanged keeps this in step with cbCommands, and
      /// btnSend_Click dispatches on it.
      /// </summary>
      private int _lastCmdIndex;
      private ChartLib.CChart _chart;

      // Logger read variables
      private static bool _rxSerialFlag = false;
      /// <summary>
      /// These flags and _rxSerialFlag are reset at the start of ReadLogger. UpdateMessageDisplay
      /// sets them on the UI thread when the matching reply (type 18, 0, 2 or 4) arrives, and the
      /// read thread polls them to move to its next state.
      /// </summary>
      private static bool _rxDateFlag = false;
      private static bool _rxNoLeakTxRateFlag = false;
      private static bool _rxLogDaysFlag = false;
      /// <summary>
      /// ReadLogger compares this value with a count of loop passes, and each pass is followed by a
      /// 10 ms sleep. Each wait therefore lasts at least 3000 passes.
      /// </summary>
      private int _messageReceivedTimeout = 3000; // ms
      /// <summary>
      /// StartLoggerRead creates a new thread here each time; frmCowl_Deactivate and StopLoggerRead
      /// abort it.
      /// </summary>
      private Thread _readThread;
      /// <summary>
      /// ReadLogger sets this only when it reaches its final state. btnSend_Click refuses SET_PIPE
      /// until it is true, because SetPipeMaterial reuses the thresholds cached by that read.
      /// </summary>
      private bool _loggerReadOK;

      // Noise Level variables
      private bool _noiseRxOK;
      /// <summary>
      /// Counts timer ticks since the last noise request was written. Both a received noise reply
      /// and MonitorNoise reset it.
      /// </summary>
      private int _noiseRxTOCount;

      // Bitmap handling variables
      private Bitmap _bmp;
      /// <summary>
      /// UpdateMessageDisplay replaces this with a fresh Graphics on _bmp for every decoded
      /// message, because the chart disposes the one it draws on.
      /// </summary>
      private Graphics _g;

      // Threshold values read from logger
      private byte _thresholdPipeMaterial;
      /// <summary>
      /// These bytes are filled from a type 4 reply. The two Tx intervals are multiplied by 5
      /// there, so they are held in seconds, and senders divide them by 5 again.
      /// </summary>
      private byte _thresholdVariance;
      private byte _thresholdNoLeakTxInt;
      private byte _thresholdLeakTxInt;

      /// <summary>
      /// Holds one level/spread pair. The type 7 handler keeps only the low 7 bits of each byte.
      /// </summary>
      private struct LevelAndSpread
      {
         private int level;
         private int spread;

         public int Level
         {
            get
            {
               return this.level;
            }
            set
            {
               this.level = value;
            }
         }

         public int Spread
         {
            get
            {
               return this.spread;
            }
            set
            {
               this.spread = value;
            }
         }
      };

      /// <summary>
      /// Because this is a stack, ToArray returns the last pair pushed first. The pair at bytes 4-5
      /// of a type 7 reply is pushed first, so it ends up last in the array and is shown in column
      /// 12.
      /// </summary>
      private Stack<LevelAndSpread> _lsData = new Stack<LevelAndSpread>(12);

      /*******************************************************************
      * Class level enumerations and delegates
      *******************************************************************/
      private delegate void ConnectionHandler(ConnectionEventArgs args);
      /// <summary>
      /// These delegates give BeginInvoke a typed target for running the display updates on the UI
      /// thread.
      /// </summary>
      private delegate void MHandler(ReadEventArgs args);
      private delegate void SMMessageHandler(SMEventArgs smeArgs);

      /*- Controls ----------------------------------------------*/
      private System.ComponentModel.IContainer components;
      private System.Windows.Forms.MainMenu mnuCowl;
      private System.Windows.Forms.ComboBox cbCommands;
      private System.Windows.Forms.Button btnSend;
      private System.Windows.Forms.MenuItem mitemConnect;
      private System.Windows.Forms.Label lblCommand;
      private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
      /// <summary>
      /// While the Monitor Noise command is selected, this timer's 20 ms ticks drive repeated noise
      /// requests.
      /// </summary>
      private System.Windows.Forms.Timer timerCommand;
      private System.Windows.Forms.StatusBar sbCowl;
      private System.Windows.Forms.ComboBox cbCommandParam;
      private System.Windows.Forms.TabControl tabCowl;
      private System.Windows.Forms.TabPage tpGeneral;
      private System.Windows.Forms.TabPage tpSetup;
      private System.Windows.Forms.PictureBox pbCowl;
      private System.Windows.Forms.TextBox tbSerial;
      private System.Windows.Forms.Label lblSerial;
      private System.Windows.Forms.Button btnChangeSerial;
      private System.Windows.Forms.Button btnChangeDate;
      private System.Windows.Forms.DateTimePicker dtpDate;
      private System.Windows.Forms.Button btnChangeTxRate;
      private System.Windows.Forms.Label lblNoLeakTxRate;
      private System.Windows.Forms.Label lblLeakStateTx;
      private System.Windows.Forms.Label lblLogDays;
      private System.Windows.Forms.Label lblWed;
      private System.Windows.Forms.CheckBox chkWed;
      private System.Windows.Forms.Label lblTue;
      private System.Windows.Forms.CheckBox chkTue;
      private System.Windows.Forms.Label lblMon;
      private System.Windows.Forms.CheckBox chkMon;
      private System.Windows.Forms.Label lblSun;
      private System.Windows.Forms.CheckBox chkSun;
      private System.Windows.Forms.Label lblSat;
      private System.Windows.Forms.CheckBox chkSat;
      private System.Windows.Forms.Label lblFri;
      private System.Windows.Forms.CheckBox chkFri;
      private System.Windows.Forms.Label lblThu;
      private System.Windows.Forms.CheckBox chkThu;
      private System.Windows.Forms.Button btnChgLogDays;
      private System.Windows.Forms.Label lblChgDate;
      private System.Windows.Forms.TextBox tbNoLeakTxRate;
      private System.Windows.Forms.TextBox tbLeakTxRate;
      private System.Windows.Forms.Button btnRead;
      private System.Windows.Forms.TabPage tpHistory;
      private System.Windows.Forms.Button btnReadHistory;
      private System.Windows.Forms.PictureBox pbLSHistory;
      private System.Windows.Forms.ListView lvLevelAndSpread;
      private System.Windows.Forms.ColumnHeader chFirst;
      /*----------------------------------------------------------*/

		public frmCowl()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

         // Setup graphics for drawing display
         _bmp = new Bitmap(this.pbCowl.Width, this.pbCowl.Height);
         // All General tab drawing goes into this one bitmap, which is sized to pbCowl here. It is
         // assigned to pbCowl.Image after each decoded message.
         _g = Graphics.FromImage(_bmp);

         // Resources
         _chart = new ChartLib.CChart();
         // These are the default axis labels. The noise and histogram replies overwrite them, and
         // nothing restores them.
         _chart.XAxisLabel = CResourceHandler.Instance.NameText("Cowl_XAxis_Lbl");
         _chart.YAxisLabel = CResourceHandler.Instance.NameText("Cowl_YAxis_Lbl");

         // Fills cbCommands in CowlCommand order and selects the link command with its Connect
         // parameter.
         SetupMainCowlTab();      // Combo Box + param initialisation

         // Setup date entry control for set date command
         this.dtpDate.Format = DateTimePickerFormat.Custom;
         // Shows month/day/year with a 12-hour clock. This value is what SetTime converts and
         // sends.
         this.dtpDate.CustomFormat = "MM'/'dd'/'yyyy h':'mm tt";

         // Set up language text
         this.mitemConnect.Text = CResourceHandler.Instance.NameText("Cowl_Mnu_Connect");
         this.btnSend.Text = CResourceHandler.Instance.NameText("Cowl_Send_Btn");
         this.lblCommand.Text = CResourceHandler.Instance.NameText("Cowl_Cmd_Lbl");
         this.Text = CResourceHandler.Instance.NameText("Icon_Cowl_Text");
         this.tpGeneral.Text = CResourceHandler.Instance.NameText("Cowl_GenTab_Name");
         this.tpSetup.Text = CResourceHandler.Instance.NameText("Cowl_SetTab_Name");
         this.tpHistory.Text = CResourceHandler.Instance.NameText("Hist_Frm_Hdr");
         this.btnReadHistory.Text = CResourceHandler.Instance.NameText("Gen_Read_Str");
         this.lblSerial.Text = CResourceHandler.Instance.NameText("PermViewDlg_Serial");
         this.lblChgDate.Text = CResourceHandler.Instance.NameText("Gen_Date_Str");
         this.lblLeakStateTx.Text = CResourceHandler.Instance.NameText("Cowl_LeakTx_Str");
         // A '$' in the resource text becomes a line break, so the label spans its two-line
         // height.
         this.lblNoLeakTxRate.Text = CResourceHandler.Instance.NameText("Cowl_NoLeakTx_Str").Replace('$','\n');
         this.lblLogDays.Text = CResourceHandler.Instance.NameText("Gen_LogDays_Str");
         this.btnRead.Text = CResourceHandler.Instance.NameText("Gen_Read_Str");
         this.lblSun.Text = CResourceHandler.Instance.NameText("Day_Abbr_Sun");
         this.lblMon.Text = CResourceHandler.Instance.NameText("Day_Abbr_Mon");
         this.lblTue.Text = CResourceHandler.Instance.NameText("Day_Abbr_Tue");
         this.lblWed.Text = CResourceHandler.Instance.NameText("Day_Abbr_Wed");
         this.lblThu.Text = CResourceHandler.Instance.NameText("Day_Abbr_Thu");
         this.lblFri.Text = CResourceHandler.Instance.NameText("Day_Abbr_Fri");
         this.lblSat.Text = CResourceHandler.Instance.NameText("Day_Abbr_Sat");

         // Message data and connection handlers
         CMessageInterface.Instance.completeMessage +=
                  new CompleteMessageEventHandler(this.NewMessage);
         // Both events are raised off the UI thread, and the handlers only post work to it.
         // frmCowl_Closing removes these subscriptions.
         CMessageInterface.Instance.connectionEvent +=
            new ConnectionEventHandler(this.ConnectionEvent);

		}

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         if (disposing && components != null)
            components.Dispose();
         base.Dispose(disposing);
      }

      #region Windows Form Designer generated code
      /// <summary>
      /// Designer layout for a 240-pixel screen with three tab pages and a status bar. It also
      /// wires the click, validating, tab-change and form lifecycle handlers that drive this form.
      /// </summary>
      private void InitializeComponent()
      {
         this.components = new System.ComponentModel.Container();
         this.pbCowl = new System.Windows.Forms.PictureBox();
         this.mnuCowl = new System.Windows.Forms.MainMenu();
         this.mitemConnect = new System.Windows.Forms.MenuItem();
         this.cbCommands = new System.Windows.Forms.ComboBox();
         this.btnSend = new System.Windows.Forms.Button();
         this.lblCommand = new System.Windows.Forms.Label();
         this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
         this.timerCommand = new System.Windows.Forms.Timer();
         this.sbCowl = new System.Windows.Forms.StatusBar();
         this.cbCommandParam = new System.Windows.Forms.ComboBox();
         this.tabCowl = new System.Windows.Forms.TabControl();
         this.tpGeneral = new System.Windows.Forms.TabPage();
         this.tpSetup = new System.Windows.Forms.TabPage();
         this.btnRead = new System.Windows.Forms.Button();
         this.tbNoLeakTxRate = new System.Windows.Forms.TextBox();
         this.tbLeakTxRate = new System.Windows.Forms.TextBox();
         this.lblChgDate = new System.Windows.Forms.Label();
         this.btnChgLogDays = new System.Windows.Forms.Button();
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
         this.lblLogDays = new System.Windows.Forms.Label();
         this.btnChangeTxRate = new System.Windows.Forms.Button();
         this.lblNoLeakTxRate = new System.Windows.Forms.Label();
         this.lblLeakStateTx = new System.Windows.Forms.Label();
         this.btnChangeDate = new System.Windows.Forms.Button();
         this.dtpDate = new System.Windows.Forms.DateTimePicker();
         this.btnChangeSerial = new System.Windows.Forms.Button();
         this.tbSerial = new System.Windows.Forms.TextBox();
         this.lblSerial = new System.Windows.Forms.Label();
         this.tpHistory = new System.Windows.Forms.TabPage();
         this.lvLevelAndSpread = new System.Windows.Forms.ListView();
         this.chFirst = new System.Windows.Forms.ColumnHeader();
         this.btnReadHistory = new System.Windows.Forms.Button();
         this.pbLSHistory = new System.Windows.Forms.PictureBox();
         this.tabCowl.SuspendLayout();
         this.tpGeneral.SuspendLayout();
         this.tpSetup.SuspendLayout();
         this.tpHistory.SuspendLayout();
         this.SuspendLayout();
         // 
         // pbCowl
         // 
         this.pbCowl.Dock = System.Windows.Forms.DockStyle.Fill;
         this.pbCowl.Location = new System.Drawing.Point(0, 0);
         this.pbCowl.Name = "pbCowl";
         this.pbCowl.Size = new System.Drawing.Size(240, 223);
         // 
         // mnuCowl
         // 
         this.mnuCowl.MenuItems.Add(this.mitemConnect);
         // 
         // mitemConnect
         // 
         this.mitemConnect.Text = "Connect";
         this.mitemConnect.Click += new System.EventHandler(this.mitemConnect_Click);
         // 
         // cbCommands
         // 
         this.cbCommands.Location = new System.Drawing.Point(12, 28);
         this.cbCommands.Name = "cbCommands";
         this.cbCommands.Size = new System.Drawing.Size(114, 22);
         this.cbCommands.TabIndex = 0;
         this.cbCommands.SelectedIndexChanged += new System.EventHandler(this.cbCommands_SelectedIndexChanged);
         // 
         // btnSend
         // 
         this.btnSend.Location = new System.Drawing.Point(12, 56);
         this.btnSend.Name = "btnSend";
         this.btnSend.Size = new System.Drawing.Size(72, 22);
         this.btnSend.TabIndex = 1;
         this.btnSend.Text = "Send";
         this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
         // 
         // lblCommand
         // 
         this.lblCommand.Location = new System.Drawing.Point(12, 6);
         this.lblCommand.Name = "lblCommand";
         this.lblCommand.Size = new System.Drawing.Size(114, 20);
         this.lblCommand.Text = "Commands:";
         // 
         // timerCommand
         // 
         this.timerCommand.Interval = 20;
         this.timerCommand.Tick += new System.EventHandler(this.timerCommand_Tick);
         // 
         // sbCowl
         // 
         this.sbCowl.Location = new System.Drawing.Point(0, 246);
         this.sbCowl.Name = "sbCowl";
         this.sbCowl.Size = new System.Drawing.Size(240, 22);
         // 
         // cbCommandParam
         // 
         this.cbCommandParam.Location = new System.Drawing.Point(132, 28);
         this.cbCommandParam.Name = "cbCommandParam";
         this.cbCommandParam.Size = new System.Drawing.Size(86, 22);
         this.cbCommandParam.TabIndex = 5;
         // 
         // tabCowl
         // 
         this.tabCowl.Controls.Add(this.tpGeneral);
         this.tabCowl.Controls.Add(this.tpSetup);
         this.tabCowl.Controls.Add(this.tpHistory);
         this.tabCowl.Location = new System.Drawing.Point(0, 0);
         this.tabCowl.Name = "tabCowl";
         this.tabCowl.SelectedIndex = 0;
         this.tabCowl.Size = new System.Drawing.Size(240, 246);
         this.tabCowl.TabIndex = 10;
         this.tabCowl.SelectedIndexChanged += new System.EventHandler(this.tabCowl_SelectedIndexChanged);
         // 
         // tpGeneral
         // 
         this.tpGeneral.Controls.Add(this.btnSend);
         this.tpGeneral.Controls.Add(this.lblCommand);
         this.tpGeneral.Controls.Add(this.cbCommands);
         this.tpGeneral.Controls.Add(this.cbCommandParam);
         this.tpGeneral.Controls.Add(this.pbCowl);
         this.tpGeneral.Location = new System.Drawing.Point(0, 0);
         this.tpGeneral.Name = "tpGeneral";
         this.tpGeneral.Size = new System.Drawing.Size(240, 223);
         this.tpGeneral.Text = "General";
         // 
         // tpSetup
         // 
         this.tpSetup.Controls.Add(this.btnRead);
         this.tpSetup.Controls.Add(this.tbNoLeakTxRate);
         this.tpSetup.Controls.Add(this.tbLeakTxRate);
         this.tpSetup.Controls.Add(this.lblChgDate);
         this.tpSetup.Controls.Add(this.btnChgLogDays);
         this.tpSetup.Controls.Add(this.lblSat);
         this.tpSetup.Controls.Add(this.chkSat);
         this.tpSetup.Controls.Add(this.lblFri);
         this.tpSetup.Controls.Add(this.chkFri);
         this.tpSetup.Controls.Add(this.lblThu);
         this.tpSetup.Controls.Add(this.chkThu);
         this.tpSetup.Controls.Add(this.lblWed);
         this.tpSetup.Controls.Add(this.chkWed);
         this.tpSetup.Controls.Add(this.lblTue);
         this.tpSetup.Controls.Add(this.chkTue);
         this.tpSetup.Controls.Add(this.lblMon);
         this.tpSetup.Controls.Add(this.chkMon);
         this.tpSetup.Controls.Add(this.lblSun);
         this.tpSetup.Controls.Add(this.chkSun);
         this.tpSetup.Controls.Add(this.lblLogDays);
         this.tpSetup.Controls.Add(this.btnChangeTxRate);
         this.tpSetup.Controls.Add(this.lblNoLeakTxRate);
         this.tpSetup.Controls.Add(this.lblLeakStateTx);
         this.tpSetup.Controls.Add(this.btnChangeDate);
         this.tpSetup.Controls.Add(this.dtpDate);
         this.tpSetup.Controls.Add(this.btnChangeSerial);
         this.tpSetup.Controls.Add(this.tbSerial);
         this.tpSetup.Controls.Add(this.lblSerial);
         this.tpSetup.Location = new System.Drawing.Point(0, 0);
         this.tpSetup.Name = "tpSetup";
         this.tpSetup.Size = new System.Drawing.Size(240, 223);
         this.tpSetup.Text = "Setup";
         // 
         // btnRead
         // 
         this.btnRead.Location = new System.Drawing.Point(158, 200);
         this.btnRead.Name = "btnRead";
         this.btnRead.Size = new System.Drawing.Size(72, 22);
         this.btnRead.TabIndex = 62;
         this.btnRead.Text = "Read";
         this.btnRead.Click += new System.EventHandler(this.btnRead_Click);
         // 
         // tbNoLeakTxRate
         // 
         this.tbNoLeakTxRate.Location = new System.Drawing.Point(99, 114);
         this.tbNoLeakTxRate.Name = "tbNoLeakTxRate";
         this.tbNoLeakTxRate.Size = new System.Drawing.Size(62, 21);
         this.tbNoLeakTxRate.TabIndex = 49;
         this.tbNoLeakTxRate.Validating += new System.ComponentModel.CancelEventHandler(this.tbNoLeakTxRate_Validating);
         // 
         // tbLeakTxRate
         // 
         this.tbLeakTxRate.Location = new System.Drawing.Point(7, 114);
         this.tbLeakTxRate.Name = "tbLeakTxRate";
         this.tbLeakTxRate.Size = new System.Drawing.Size(62, 21);
         this.tbLeakTxRate.TabIndex = 48;
         this.tbLeakTxRate.Validating += new System.ComponentModel.CancelEventHandler(this.tbLeakTxRate_Validating);
         // 
         // lblChgDate
         // 
         this.lblChgDate.Location = new System.Drawing.Point(7, 31);
         this.lblChgDate.Name = "lblChgDate";
         this.lblChgDate.Size = new System.Drawing.Size(100, 20);
         this.lblChgDate.Text = "Date:";
         // 
         // btnChgLogDays
         // 
         this.btnChgLogDays.Location = new System.Drawing.Point(191, 175);
         this.btnChgLogDays.Name = "btnChgLogDays";
         this.btnChgLogDays.Size = new System.Drawing.Size(39, 22);
         this.btnChgLogDays.TabIndex = 36;
         this.btnChgLogDays.Text = "»";
         this.btnChgLogDays.Click += new System.EventHandler(this.btnChgLogDays_Click);
         // 
         // lblSat
         // 
         this.lblSat.Location = new System.Drawing.Point(159, 159);
         this.lblSat.Name = "lblSat";
         this.lblSat.Size = new System.Drawing.Size(31, 16);
         this.lblSat.Text = "S";
         this.lblSat.TextAlign = System.Drawing.ContentAlignment.TopCenter;
         // 
         // chkSat
         // 
         this.chkSat.Location = new System.Drawing.Point(162, 175);
         this.chkSat.Name = "chkSat";
         this.chkSat.Size = new System.Drawing.Size(26, 20);
         this.chkSat.TabIndex = 34;
         // 
         // lblFri
         // 
         this.lblFri.Location = new System.Drawing.Point(132, 159);
         this.lblFri.Name = "lblFri";
         this.lblFri.Size = new System.Drawing.Size(29, 16);
         this.lblFri.Text = "F";
         this.lblFri.TextAlign = System.Drawing.ContentAlignment.TopCenter;
         // 
         // chkFri
         // 
         this.chkFri.Location = new System.Drawing.Point(136, 175);
         this.chkFri.Name = "chkFri";
         this.chkFri.Size = new System.Drawing.Size(26, 20);
         this.chkFri.TabIndex = 31;
         // 
         // lblThu
         // 
         this.lblThu.Location = new System.Drawing.Point(107, 159);
         this.lblThu.Name = "lblThu";
         this.lblThu.Size = new System.Drawing.Size(26, 16);
         this.lblThu.Text = "T";
         this.lblThu.TextAlign = System.Drawing.ContentAlignment.TopCenter;
         // 
         // chkThu
         // 
         this.chkThu.Location = new System.Drawing.Point(109, 175);
         this.chkThu.Name = "chkThu";
         this.chkThu.Size = new System.Drawing.Size(26, 20);
         this.chkThu.TabIndex = 28;
         // 
         // lblWed
         // 
         this.lblWed.Location = new System.Drawing.Point(81, 159);
         this.lblWed.Name = "lblWed";
         this.lblWed.Size = new System.Drawing.Size(26, 16);
         this.lblWed.Text = "W";
         this.lblWed.TextAlign = System.Drawing.ContentAlignment.TopCenter;
         // 
         // chkWed
         // 
         this.chkWed.Location = new System.Drawing.Point(83, 175);
         this.chkWed.Name = "chkWed";
         this.chkWed.Size = new System.Drawing.Size(26, 20);
         this.chkWed.TabIndex = 25;
         // 
         // lblTue
         // 
         this.lblTue.Location = new System.Drawing.Point(56, 159);
         this.lblTue.Name = "lblTue";
         this.lblTue.Size = new System.Drawing.Size(26, 16);
         this.lblTue.Text = "T";
         this.lblTue.TextAlign = System.Drawing.ContentAlignment.TopCenter;
         // 
         // chkTue
         // 
         this.chkTue.Location = new System.Drawing.Point(58, 175);
         this.chkTue.Name = "chkTue";
         this.chkTue.Size = new System.Drawing.Size(26, 20);
         this.chkTue.TabIndex = 22;
         // 
         // lblMon
         // 
         this.lblMon.Location = new System.Drawing.Point(31, 159);
         this.lblMon.Name = "lblMon";
         this.lblMon.Size = new System.Drawing.Size(26, 16);
         this.lblMon.Text = "M";
         this.lblMon.TextAlign = System.Drawing.ContentAlignment.TopCenter;
         // 
         // chkMon
         // 
         this.chkMon.Location = new System.Drawing.Point(34, 175);
         this.chkMon.Name = "chkMon";
         this.chkMon.Size = new System.Drawing.Size(26, 20);
         this.chkMon.TabIndex = 19;
         // 
         // lblSun
         // 
         this.lblSun.Location = new System.Drawing.Point(5, 159);
         this.lblSun.Name = "lblSun";
         this.lblSun.Size = new System.Drawing.Size(26, 16);
         this.lblSun.Text = "S";
         this.lblSun.TextAlign = System.Drawing.ContentAlignment.TopCenter;
         // 
         // chkSun
         // 
         this.chkSun.Location = new System.Drawing.Point(6, 175);
         this.chkSun.Name = "chkSun";
         this.chkSun.Size = new System.Drawing.Size(26, 20);
         this.chkSun.TabIndex = 16;
         // 
         // lblLogDays
         // 
         this.lblLogDays.Location = new System.Drawing.Point(7, 143);
         this.lblLogDays.Name = "lblLogDays";
         this.lblLogDays.Size = new System.Drawing.Size(223, 20);
         this.lblLogDays.Text = "Logging Days:";
         // 
         // btnChangeTxRate
         // 
         this.btnChangeTxRate.Location = new System.Drawing.Point(191, 112);
         this.btnChangeTxRate.Name = "btnChangeTxRate";
         this.btnChangeTxRate.Size = new System.Drawing.Size(39, 22);
         this.btnChangeTxRate.TabIndex = 12;
         this.btnChangeTxRate.Text = "»";
         this.btnChangeTxRate.Click += new System.EventHandler(this.btnChangeTxRate_Click);
         // 
         // lblNoLeakTxRate
         // 
         this.lblNoLeakTxRate.Location = new System.Drawing.Point(99, 83);
         this.lblNoLeakTxRate.Name = "lblNoLeakTxRate";
         this.lblNoLeakTxRate.Size = new System.Drawing.Size(131, 28);
         this.lblNoLeakTxRate.Text = "No Leak Tx Rate:";
         // 
         // lblLeakStateTx
         // 
         this.lblLeakStateTx.Location = new System.Drawing.Point(7, 83);
         this.lblLeakStateTx.Name = "lblLeakStateTx";
         this.lblLeakStateTx.Size = new System.Drawing.Size(90, 28);
         this.lblLeakStateTx.Text = "Leak Tx Rate:";
         // 
         // btnChangeDate
         // 
         this.btnChangeDate.Location = new System.Drawing.Point(191, 53);
         this.btnChangeDate.Name = "btnChangeDate";
         this.btnChangeDate.Size = new System.Drawing.Size(39, 22);
         this.btnChangeDate.TabIndex = 6;
         this.btnChangeDate.Text = "»";
         this.btnChangeDate.Click += new System.EventHandler(this.btnChangeDate_Click);
         // 
         // dtpDate
         // 
         this.dtpDate.CustomFormat = "MM'/'dd'/'yyyy h':'mm tt";
         this.dtpDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
         this.dtpDate.Location = new System.Drawing.Point(7, 53);
         this.dtpDate.Name = "dtpDate";
         this.dtpDate.Size = new System.Drawing.Size(178, 22);
         this.dtpDate.TabIndex = 5;
         // 
         // btnChangeSerial
         // 
         this.btnChangeSerial.Location = new System.Drawing.Point(191, 7);
         this.btnChangeSerial.Name = "btnChangeSerial";
         this.btnChangeSerial.Size = new System.Drawing.Size(39, 22);
         this.btnChangeSerial.TabIndex = 4;
         this.btnChangeSerial.Text = "»";
         this.btnChangeSerial.Click += new System.EventHandler(this.btnChangeSerial_Click);
         // 
         // tbSerial
         // 
         this.tbSerial.Location = new System.Drawing.Point(88, 7);
         this.tbSerial.Name = "tbSerial";
         this.tbSerial.Size = new System.Drawing.Size(97, 21);
         this.tbSerial.TabIndex = 3;
         // 
         // lblSerial
         // 
         this.lblSerial.Location = new System.Drawing.Point(5, 8);
         this.lblSerial.Name = "lblSerial";
         this.lblSerial.Size = new System.Drawing.Size(87, 20);
         this.lblSerial.Text = "Serial Number:";
         // 
         // tpHistory
         // 
         this.tpHistory.Controls.Add(this.lvLevelAndSpread);
         this.tpHistory.Controls.Add(this.btnReadHistory);
         this.tpHistory.Controls.Add(this.pbLSHistory);
         this.tpHistory.Location = new System.Drawing.Point(0, 0);
         this.tpHistory.Name = "tpHistory";
         this.tpHistory.Size = new System.Drawing.Size(232, 220);
         this.tpHistory.Text = "History";
         // 
         // lvLevelAndSpread
         // 
         this.lvLevelAndSpread.Columns.Add(this.chFirst);
         this.lvLevelAndSpread.Dock = System.Windows.Forms.DockStyle.Top;
         this.lvLevelAndSpread.Location = new System.Drawing.Point(0, 0);
         this.lvLevelAndSpread.Name = "lvLevelAndSpread";
         this.lvLevelAndSpread.Size = new System.Drawing.Size(232, 72);
         this.lvLevelAndSpread.TabIndex = 3;
         this.lvLevelAndSpread.View = System.Windows.Forms.View.Details;
         // 
         // chFirst
         // 
         this.chFirst.Text = "";
         this.chFirst.Width = 50;
         // 
         // btnReadHistory
         // 
         this.btnReadHistory.Location = new System.Drawing.Point(165, 78);
         this.btnReadHistory.Name = "btnReadHistory";
         this.btnReadHistory.Size = new System.Drawing.Size(72, 22);
         this.btnReadHistory.TabIndex = 1;
         this.btnReadHistory.Text = "Read";
         this.btnReadHistory.Click += new System.EventHandler(this.btnReadHistory_Click);
         // 
         // pbLSHistory
         // 
         this.pbLSHistory.Dock = System.Windows.Forms.DockStyle.Fill;
         this.pbLSHistory.Location = new System.Drawing.Point(0, 0);
         this.pbLSHistory.Name = "pbLSHistory";
         this.pbLSHistory.Size = new System.Drawing.Size(232, 220);
         // 
         // frmCowl
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
         this.AutoScroll = true;
         this.ClientSize = new System.Drawing.Size(240, 268);
         this.Controls.Add(this.tabCowl);
         this.Controls.Add(this.sbCowl);
         this.Menu = this.mnuCowl;
         this.MinimizeBox = false;
         this.Name = "frmCowl";
         this.Text = "Cowl";
         this.Deactivate += new System.EventHandler(this.frmCowl_Deactivate);
         this.Load += new System.EventHandler(this.frmCowl_Load);
         this.Activated += new System.EventHandler(this.frmCowl_Activated);
         this.Closing += new System.ComponentModel.CancelEventHandler(this.frmCowl_Closing);
         this.tabCowl.ResumeLayout(false);
         this.tpGeneral.ResumeLayout(false);
         this.tpSetup.ResumeLayout(false);
         this.tpHistory.ResumeLayout(false);
         this.ResumeLayout(false);
      }
      #endregion

      /// <summary>
      /// BeginInvoke posts the update and returns at once, so the reader thread is not blocked
      /// while the UI decodes the reply.
      /// </summary>
      private void NewMessage(object sender, ReadEventArgs args)
      {
         // This Invoke is from the main form - called from a non-GDI thread
         // in readMessages (InvokeRequired == true)
         this.BeginInvoke(new MHandler(this.UpdateMessageDisplay),
            new Object[] { args });
      }

      /// <summary>
      /// Posts connection changes to the UI thread in the same way as NewMessage.
      /// </summary>
      private void ConnectionEvent(Object sender, ConnectionEventArgs args)
      {
         // This Invoke is from the main form - called from a non-GDI thread
         // in readMessages (InvokeRequired == true)
         this.BeginInvoke(new ConnectionHandler(this.UpdateConnectionStatus),
            new Object[] { args });
      }

      public void UpdateConnectionStatus(ConnectionEventArgs args)
      {
         // Both branches append ConnectedDevice; only the prefix text changes with the status.
         if (args.status)
            this.sbCowl.Text = CResourceHandler.Instance.NameText("Msg_Connected")
               + CMessageInterface.Instance.ConnectedDevice;
         else
            this.sbCowl.Text = CResourceHandler.Instance.NameText("Msg_Not_Connected")
               + CMessageInterface.Instance.ConnectedDevice;
      }

      /// <summary>
      /// Decodes one complete reply on the UI thread. It switches on args.messageType, and the
      /// payload starts at index 4 of completeBytes. Some cases set the flags ReadLogger waits on,
      /// and others fill Setup tab controls or draw on the chart.
      /// </summary>
      public void UpdateMessageDisplay(ReadEventArgs args)
      {
         // This is the place we extract individual data elements
         // from the incoming message.

         StringBuilder sBuilder = new StringBuilder(args.completeBytes.Length * 2);
         int i, j;
         double f;
         short s = 0;

         // A reply shorter than 5 bytes has no payload byte at index 4, so it is shown as a hex
         // dump instead. For example, {0x01, 0xAB} gives "0x01 0xAB ". This text is drawn on the
         // form itself, and pbCowl.Image is not updated.
         if (args.completeBytes.Length < 5)
         {
            foreach (byte value in args.completeBytes)
               sBuilder.AppendFormat(CResourceHandler.Instance.Culture, "0x{0:X2} ", value);
            _graphicsText = sBuilder.ToString();
            _chart.DrawString(this, _graphicsText);
            return;
         }

         // CChart disposes the Graphics it draws on: take a new one for this message
         _g = Graphics.FromImage(_bmp);

         // Extract data elements from the message and add them to the main window.
         switch (args.messageType)
         {
            // Display Data!       Display and Set standby
            case (byte)0:

               // Flag ready for next command/reply
               _rxSerialFlag = true;

               // Also stores the decoded serial in _currentSerialNumber, which the next line
               // copies to the Setup tab. Setting _rxSerialFlag lets ReadLogger move on from state
               // 2.
               _graphicsText = BuildFirmwareString(args);
               this.tbSerial.Text = _currentSerialNumber;

               _chart.DrawString(_g, _graphicsText);
               break;

            // Monitor noise
            case (byte)11:

               // Flag for monitor noise function
               _noiseRxOK = true;
               _noiseRxTOCount = 0;
               // Dividing one byte by 2 happens in integer arithmetic before the result becomes a
               // double. A payload byte of 37 therefore stores 18.
               f = (args.completeBytes[4] / 2);
               _noiseList.Add((int)Math.Round(f));

               // Keeps the newest 14 samples: when the 15th arrives, the oldest is dropped.
               if (_noiseList.Count > 14)
                  _noiseList.RemoveAt(0);

               // These labels stay set for later chart draws, including the draws for other reply
               // types.
               _chart.XAxisLabel = CResourceHandler.Instance.NameText("Cowl_NoiseHist_Lbl"); // Time
               _chart.YAxisLabel = CResourceHandler.Instance.NameText("Cowl_YAxis_Lbl");     // dB
               _chart.AddData(_noiseList.ToArray());
               _chart.Draw(_g, ChartLib.CChart.GRAPHTYPE.Noise);

               break;

            // Noise histogram
            case (byte)8:

               // The histogram is a series of big-endian 16-bit values starting at index 4. They
               // run up to the index held in byte 1. If byte 1 is 10, the pairs at 4-5, 6-7 and
               // 8-9 give three values.
               s = 0;

               _histogramList.Clear();

               // Extract the values
               i = 4;
               j = 0;
               while (i < args.completeBytes[1])
               {
                  s = (short)((args.completeBytes[i] << 8) | (args.completeBytes[i + 1]));
                  // j always equals the list count here, so Insert appends.
                  _histogramList.Insert(j, s);
                  i += 2;
                  j++;
               }

               _chart.XAxisLabel = "dB";
               _chart.YAxisLabel = "%";
               _chart.AddData(_histogramList.ToArray());

               // Tab 2 is History. Its chart is drawn on a fresh bitmap sized to pbLSHistory;
               // otherwise the chart goes into the shared General tab bitmap.
               if (this.tabCowl.SelectedIndex == 2)
               {
                  // Make sure the data fills the screen
                  Bitmap tmpBmp = new Bitmap(this.pbLSHistory.Width, this.pbLSHistory.Height);
                  Graphics tmpG = Graphics.FromImage(tmpBmp);
                  pbLSHistory.Image = tmpBmp;
                  _chart.Draw(tmpG, ChartLib.CChart.GRAPHTYPE.Histogram);
               }
               else
                  _chart.Draw(_g, ChartLib.CChart.GRAPHTYPE.Histogram);
               break;

            // Cowl Link ACK
            case (byte)110:
               // Payload 1 means the link was accepted. This is the only place _cowlConnected is
               // set, and it opens or closes every other command path.
               if (args.completeBytes[4] == 1)
               {
                  _graphicsText = CResourceHandler.Instance.NameText("Gen_Str_OK");
                  _cowlConnected = true;  // Concerned this is an unsafe variable at this point - may have to flag
               }
               else
               {
                  _graphicsText = CResourceHandler.Instance.NameText("Gen_Str_Failed");
                  _cowlConnected = false; // Concerned this is an unsafe variable at this point
                  // - may have to flag
               }

               _chart.DrawString(_g, _graphicsText);
               break;

            // Set pipe material ack
            case (byte)5:
               // Both SetPipeMaterial and SetTxRate send command 5, so the same acknowledgement is
               // reported by tab. On Setup (index 1) it appears as a message box; elsewhere it is
               // drawn on the chart.
               if (this.tabCowl.SelectedIndex == 1)
                  MessageBox.Show(CResourceHandler.Instance.NameText("Cowl_Tx_Set_Str"));
               else
               {
                  _graphicsText = CResourceHandler.Instance.NameText("Cowl_Pipe_Reply");
                  _chart.DrawString(_g, _graphicsText);
               }
               break;

            // Set time ack
            case (byte)3:
               _graphicsText = CResourceHandler.Instance.NameText("Cowl_Time_Reply");
               _chart.DrawString(_g, _graphicsText);
               break;

            // Set log days ack
            case (byte)17:
               _graphicsText = CResourceHandler.Instance.NameText("P4_LogDaysSet_Msg");
               _chart.DrawString(_g, _graphicsText);
               break;

            // Standby ack
            case (byte)13:
               _graphicsText = CResourceHandler.Instance.NameText("Gen_Str_OK");
               _chart.DrawString(_g, _graphicsText);
               break;

            // Date & Time
            case (byte)2:
               // The time comes from args.timeLogged, which the interface has already decoded;
               // this case only flags receipt for ReadLogger.
               _rxDateFlag = true;
               dtpDate.Value = args.timeLogged;
               break;

            // No leak Tx rate
            case (byte)4:
               _rxNoLeakTxRateFlag = true;

               // Bytes 4 to 7 are the pipe material, variance, no-leak interval and leak interval.
               // SetPipeMaterial and SetTxRate later send the variance back unchanged.
               _thresholdPipeMaterial = args.completeBytes[4];
               _thresholdVariance     = args.completeBytes[5];
               _thresholdNoLeakTxInt  = args.completeBytes[6];
               _thresholdLeakTxInt    = args.completeBytes[7];

               // Logger readings are in 5sec intervals
               // display in seconds
               _thresholdNoLeakTxInt *= 5;
               _thresholdLeakTxInt *= 5;

               tbNoLeakTxRate.Text = _thresholdNoLeakTxInt.ToString();
               tbLeakTxRate.Text   = _thresholdLeakTxInt.ToString();

               break;

            // Logging days
            case (byte)18:
               _rxLogDaysFlag = true;

               // Bit 0 is Sunday, through bit 6 for Saturday, matching SetLoggingDays. For
               // example, 0x41 checks Sunday and Saturday.
               chkSun.Checked = (args.completeBytes[4] & 0x01) == 0x01;
               chkMon.Checked = (args.completeBytes[4] & 0x02) == 0x02;
               chkTue.Checked = (args.completeBytes[4] & 0x04) == 0x04;
               chkWed.Checked = (args.completeBytes[4] & 0x08) == 0x08;
               chkThu.Checked = (args.completeBytes[4] & 0x10) == 0x10;
               chkFri.Checked = (args.completeBytes[4] & 0x20) == 0x20;
               chkSat.Checked = (args.completeBytes[4] & 0x40) == 0x40;

               break;

            // Level And Spread 
            case (byte)7:
               // Reads 12 pairs from bytes 4 to 27, so the reply must be at least 28 bytes long.
               // Masking with 0x7F drops the top bit, so 0x85 becomes 5.
               _lsData.Clear();
               for (i = 4; i <= 27; i += 2)
               {
                  LevelAndSpread tmpLS = new LevelAndSpread();
                  tmpLS.Level = args.completeBytes[i] & 0x7F;
                  tmpLS.Spread = args.completeBytes[i + 1] & 0x7F;
                  _lsData.Push(tmpLS);
               }

               // Writes into the subitems that the no-argument InitLSListView created at Load.
               InitLSListView(_lsData.ToArray());
               break;

            // Whoah! Unrecognized reply
            default:
               _graphicsText = CResourceHandler.Instance.NameText("Gen_Str_NotRecog");
               _chart.DrawString(_g, _graphicsText);
               break;
         }
         // Update the Cowl display
         this.pbCowl.Image = _bmp;

         return;
      }
      
      /// <summary>
      /// Draws plain text directly on the form rather than into _bmp.
      /// </summary>
      public void UpdateMessageDisplay(String str)
      {
         _chart.DrawString(this, str);
      }

      /// <summary>
      /// The index is compared with CowlCommand values. READ_LOG and any other index fall into
      /// default and send nothing.
      /// </summary>
      private void CommandCentre(int index)
      {
         switch (index)
         {
            case (int)CowlCommand.LINK:
               CowlLink();
               break;
            case (int)CowlCommand.FIRMWARE:    // 1
               DisplayData();
               break;
            case (int)CowlCommand.MON_NOISE:   // 2
               MonitorNoise();
               break;
            case (int)CowlCommand.SET_STDBY:   // 3
               SetStandby();
               break;
            case (int)CowlCommand.SET_PIPE:    // 4
               SetPipeMaterial();
               break;
            case (int)CowlCommand.READ_HISTO:  // 5
               DisplayHistogram();
               break;
            default: // Unhandled commands (custom)
               break;
         }
      }

      private void Connect()
      {
         // The error text filled in by the interface is not shown here; the result is reported
         // later through ConnectionEvent.
         String errorMsg = "";

         // Start connection procedure
         CMessageInterface.Instance.Connect(ref errorMsg);
      }

      /// <summary>
      /// Accepts empty text, "0" or "1". Any other number shows the error text. Negative, too-large
      /// or non-numeric input throws inside Convert.ToUInt16 and shows the exception message along
      /// with the same text.
      /// </summary>
      private bool ValidCowlParam(string text)
      {
         try
         {
            if (text != "")
            {
               ushort iVal = Convert.ToUInt16(text);
               if (iVal != 0 && iVal != 1)
               {
                  MessageBox.Show(CResourceHandler.Instance.NameText("Cowl_Link_Error_1"));
                  return false;
               }
            }
            else
               return true;
         }
         catch (OverflowException oFEx)
         {
            MessageBox.Show(oFEx.Message + "\n" + CResourceHandler.Instance.NameText("Cowl_Link_Error_1"));
            return false;
         }
         catch (FormatException fEx)
         {
            MessageBox.Show(fEx.Message + "\n" + CResourceHandler.Instance.NameText("Cowl_Link_Error_1"));
            return false;
         }

         return true;
      }

      /// <summary>
      /// Accepts empty text, or a multiple of 5 from 0 to 60. "45" passes, while "42" and "65" are
      /// rejected. Negative or non-numeric text reaches the catch blocks.
      /// </summary>
      private bool ValidTxRate(string text)
      {
         try
         {
            if (text != "")
            {
               ushort interval = Convert.ToUInt16(text);
               ushort test = (ushort)(interval % 5);
               if ((interval > 60) || (test != 0))
               {
                  MessageBox.Show(CResourceHandler.Instance.NameText("Cowl_ValidTx_Error"));
                  return false;
               }
            }
            else
               return true;
         }
         catch (OverflowException oFEx)
         {
            MessageBox.Show(oFEx.Message + "\n" + CResourceHandler.Instance.NameText("Cowl_ValidTx_Error"));
            return false;
         }
         catch (FormatException fEx)
         {
            MessageBox.Show(fEx.Message + "\n" + CResourceHandler.Instance.NameText("Cowl_ValidTx_Error"));
            return false;
         }

         return true;
      }

      /// <summary>
      /// Formats the firmware reply and, as a side effect, stores the serial number in
      /// _currentSerialNumber.
      /// </summary>
      private string BuildFirmwareString(ReadEventArgs args)
      {
         StringBuilder sBuilder = new StringBuilder(args.completeBytes.Length * 2);
         string[] monthArray = {CResourceHandler.Instance.NameText("Month_Jan"),
                                CResourceHandler.Instance.NameText("Month_Feb"),
                                CResourceHandler.Instance.NameText("Month_Mar"),
                                CResourceHandler.Instance.NameText("Month_Apr"),
                                CResourceHandler.Instance.NameText("Month_May"),
                                CResourceHandler.Instance.NameText("Month_Jun"),
                                CResourceHandler.Instance.NameText("Month_Jul"),
                                CResourceHandler.Instance.NameText("Month_Aug"),
                                CResourceHandler.Instance.NameText("Month_Sep"),
                                CResourceHandler.Instance.NameText("Month_Oct"),
                                CResourceHandler.Instance.NameText("Month_Nov"),
                                CResourceHandler.Instance.NameText("Month_Dec")};

         // Firmware info
         // Byte 5     = program version - major index
         // Byte 6     = program version - minor index
         // Bytes 7 - 9     = serial number
         // Byte 10    = day
         // Byte 11    = month
         // Byte 12    = year
         // Bytes 13 - 15    = hour/minute/second

         string disp = String.Format("Firmware Version {0}.{1}\n",
            (int)args.completeBytes[5],
            (int)args.completeBytes[6]);
         sBuilder.Append(disp);

         // The serial is a 24-bit big-endian value in bytes 7 to 9. Bytes 0x01, 0x02 and 0x03 give
         // 66051.
         UInt64 serial = (((ulong)args.completeBytes[7] << 16) |
                          ((ulong)args.completeBytes[8] << 8) |
                           (ulong)args.completeBytes[9]);
         _currentSerialNumber = String.Format("{0}", serial);
         disp = String.Format("Serial Number {0}\n", serial);
         sBuilder.Append(disp);

         // Last calibration date
         String monthStr = "";
         // Month bytes outside 1 to 12 are shown as "Unk", which keeps the array index in range.
         if (args.completeBytes[11] < 1 || args.completeBytes[11] > 12)
            monthStr = "Unk";
         else
            monthStr = monthArray[args.completeBytes[11] - 1];

         // Printed as year, month, day and time, with the year as the raw byte. Bytes 12=9, 11=3,
         // 10=5, 13-15=14,7,2 give "9 <March name> 05 14:07:02".
         disp = String.Format("Firmware Date :-\n  {0} {1} {2:00} {3:00}:{4:00}:{5:00}",
            (int)args.completeBytes[12], monthStr, (int)args.completeBytes[10],
            (int)args.completeBytes[13], (int)args.completeBytes[14], (int)args.completeBytes[15]);
         sBuilder.Append(disp);

         return sBuilder.ToString();
      }

      /// <summary>
      /// Sends the single-byte request whose reply is decoded as type 0.
      /// </summary>
      private void DisplayData()
      {
         if (CMessageInterface.Instance.ConnectionStatus)
            CMessageInterface.Instance.Write((byte)0);   // INTF_CMD.CMD_FIRMWARE
      }

      private void MonitorNoise()
      {
         // Setting the received flag makes the next timer tick send a request at once. The timer
         // itself is enabled by cbCommands_SelectedIndexChanged, and the request is written in
         // timerCommand_Tick.
         _noiseRxOK = true;
         _noiseRxTOCount = 0;

         // Only send the command if we're connected to avoid message buffer overrun
         // which is caused by too many messages being written into the buffer when
         // there's nobody home to listen.
         if (CMessageInterface.Instance.ConnectionStatus)
         {
            // The noise request is sent from the command timer
         }
      }

      private void SetTime()
      {
         const byte TIME_SIZE = 4;
         // The message is one command byte followed by a 4-byte time value.
         byte[] timeMessage = new byte[(1 + TIME_SIZE)];

         timeMessage[0] = (byte)3;   // INTF_CMD.CMD_TIME

         // String setting
         DateTime nmJan1st1970 = new DateTime(1970, 1, 1);
         // The picker value is subtracted as-is, with no time zone conversion, so the device
         // receives the local time shown.
         TimeSpan span = dtpDate.Value - nmJan1st1970;
         long val = span.Ticks;

         // Convert from 10^-7 to 10^-0
         val /= 10000000;

         // Writes the seconds big-endian into indexes 4 down to 1, and bits above 32 are dropped.
         // For example, 172800 seconds gives 00 02 A3 00.
         for (byte i = TIME_SIZE; i > 0; i--)
         {
            timeMessage[i] = (byte)(val & 0xFF);
            val >>= 8;
         }

         if (CMessageInterface.Instance.ConnectionStatus)
            CMessageInterface.Instance.Write(timeMessage);
      }

      /// <summary>
      /// The device's reply arrives as type 13, which is drawn as OK.
      /// </summary>
      private void SetStandby()
      {
         if (CMessageInterface.Instance.ConnectionStatus)
            CMessageInterface.Instance.Write((byte)13);  // INTF_CMD.CMD_STANDBY
      }

      private void SetPipeMaterial()
      {
         // The message has seven bytes: the command, material, variance, the two intervals in
         // 5-second units, and two zero bytes.
         byte[] pipeMessage = new byte[7];

         // INTF_CMD.CMD_SET_PIPE
         pipeMessage[0] = (byte)5;  

         // PIPE_MATERIAL
         if (this.cbCommandParam.SelectedIndex == 0)
            pipeMessage[1] = (byte)10;   // Metal
         else if (this.cbCommandParam.SelectedIndex == 1)
            pipeMessage[1] = (byte)15;   // Plastic

         // Threshold values read from cowl
         pipeMessage[2] = _thresholdVariance;
         // Converts the cached seconds back to device units: 15 seconds is sent as 3.
         // btnSend_Click requires a finished logger read first, so these values come from the
         // device.
         pipeMessage[3] = (byte)(_thresholdNoLeakTxInt / 5);   // held in seconds, sent in 5 sec units
         pipeMessage[4] = (byte)(_thresholdLeakTxInt / 5);
         pipeMessage[5] = 0;
         pipeMessage[6] = 0;

         if (CMessageInterface.Instance.ConnectionStatus)
            CMessageInterface.Instance.Write(pipeMessage);
      }

      private void SetSerialNumber()
      {
         // CUtility decides validity. On failure the text is selected so the user can retype it,
         // and nothing is sent.
         if (!CUtility.Instance.ValidSerialNumber(tbSerial.Text))
         {
            this.tbSerial.Select(0, tbSerial.Text.Length);
            this.tbSerial.Focus();
            return;
         }

         const byte serialSize = 3;
         int serial = int.Parse(tbSerial.Text);
         byte[] serialMsg = new byte[(1 + serialSize + 2)];

         // INTF_CTL_CMD.CMD_SET_CTL_SERIAL_NO
         serialMsg[0] = 0xfc;

         // The shifts are 24, 16, 8 and 0, so bytes 1 to 4 hold the whole int big-endian. For
         // example, 66051 gives 00 01 02 03.
         serialMsg[1] = (byte)((serial >> (serialSize * 8)) & 0xFF);
         serialMsg[2] = (byte)((serial >> ((serialSize - 1) * 8)) & 0xFF);
         serialMsg[3] = (byte)((serial >> ((serialSize - 2) * 8)) & 0xFF);
         serialMsg[4] = (byte)(serial & 0xFF);
         // Send dummy data as this message needs to be 6 bytes in size!
         serialMsg[5] = 0x00;

         if (CMessageInterface.Instance.ConnectionStatus)
            CMessageInterface.Instance.Write(serialMsg);
      }

      /// <summary>
      /// Sends the same command 5 message as SetPipeMaterial, but the intervals come from the Setup
      /// text boxes instead of the cached thresholds.
      /// </summary>
      private void SetTxRate()
      {
         byte[] pipeMessage = new byte[7];

         // INTF_CMD.CMD_SET_PIPE
         pipeMessage[0] = (byte)5;

         // PIPE_MATERIAL
         pipeMessage[1] = (byte)15; // Plastic - any selection will do as variance is only a matter of thresholds

         // Use existing threshold variance
         pipeMessage[2] = _thresholdVariance;

         // Both boxes must hold text. Their Validating handlers allow only multiples of 5 up to
         // 60, so "30" is sent as 6.
         if (!String.IsNullOrEmpty(tbLeakTxRate.Text) && !String.IsNullOrEmpty(tbNoLeakTxRate.Text))
         {
            pipeMessage[3] = (byte)(int.Parse(tbNoLeakTxRate.Text)/5);
            pipeMessage[4] = (byte)(int.Parse(tbLeakTxRate.Text)/5);
            pipeMessage[5] = (byte)0;
            pipeMessage[6] = (byte)0;

            if (CMessageInterface.Instance.ConnectionStatus)
               CMessageInterface.Instance.Write(pipeMessage);
         }
         else
         {
            MessageBox.Show(CResourceHandler.Instance.NameText("Cowl_EnterLeakStatusValue_Str").Replace('$','\n'));
         }
      }

      private void SetLoggingDays()
      {
         byte[] daysMessage = new byte[2];

         // INTF_CMD.CMD_SET_LOG_DAYS
         daysMessage[0] = (byte)17;
         // Sunday assigns the mask and the other days OR into it. Since the byte starts at 0, the
         // result is the same either way: Monday and Friday give 0x22.
         daysMessage[1] = (byte)0;

         // Add checked days
         if (chkSun.Checked)
            daysMessage[1] = (byte)0x01;
         if (chkMon.Checked)
            daysMessage[1] |= (byte)0x02;
         if (chkTue.Checked)
            daysMessage[1] |= (byte)0x04;
         if (chkWed.Checked)
            daysMessage[1] |= (byte)0x08;
         if (chkThu.Checked)
            daysMessage[1] |= (byte)0x10;
         if (chkFri.Checked)
            daysMessage[1] |= (byte)0x20;
         if (chkSat.Checked)
            daysMessage[1] |= (byte)0x40;

         if (CMessageInterface.Instance.ConnectionStatus)
            CMessageInterface.Instance.Write(daysMessage);
      }

      /// <summary>
      /// The reply arrives as type 8 and is drawn as a histogram.
      /// </summary>
      private void DisplayHistogram()
      {
         if (CMessageInterface.Instance.ConnectionStatus)
            CMessageInterface.Instance.Write((byte)8);  // INTF_CMD.CMD_NOISE_HISTO
      }

      private void CowlLink()
      {
         // The parameter is sent as the ASCII character '1' or '0', not as the number. The reply
         // checks payload byte 4 for the number 1.
         byte[] linkMessage = new byte[2];

         linkMessage[0] = (byte)110;   // INTF_CMD.CMD_LINK
         if (this.cbCommandParam.SelectedIndex == 0)
            linkMessage[1] = (byte)'1';   // Connect
         else if (this.cbCommandParam.SelectedIndex == 1)
            linkMessage[1] = (byte)'0';   // Disconnect

         if (CMessageInterface.Instance.ConnectionStatus)
            CMessageInterface.Instance.Write(linkMessage);
      }

      private void SetupMainCowlTab()
      {
         // Default to CowlLink only command
         this.cbCommands.Enabled = true;
         // This order must match CowlCommand, since the selected index is dispatched as that enum.
         // READ_LOG has no entry.
         this.cbCommands.Items.Add(CResourceHandler.Instance.NameText("Cowl_CmdList_Link"));
         this.cbCommands.Items.Add(CResourceHandler.Instance.NameText("Cowl_CmdList_DispData"));
         this.cbCommands.Items.Add(CResourceHandler.Instance.NameText("Cowl_CmdList_MonNoise"));
         this.cbCommands.Items.Add(CResourceHandler.Instance.NameText("Cowl_CmdList_SetStdby"));
         this.cbCommands.Items.Add(CResourceHandler.Instance.NameText("Cowl_CmdList_Pipe"));
         this.cbCommands.Items.Add(CResourceHandler.Instance.NameText("Cowl_CmdList_Histo"));
         this.cbCommands.SelectedIndex = 0;

         // Setup parameters based on link command
         // Default to CONNECT (0)
         this.cbCommandParam.Enabled = true;
         this.cbCommandParam.Items.Clear();
         this.cbCommandParam.Items.Add(CResourceHandler.Instance.NameText("Cowl_SubCmd_Conn"));
         this.cbCommandParam.Items.Add(CResourceHandler.Instance.NameText("Cowl_SubCmd_Disconn"));
         // Starts on Connect. When the user later picks the link command,
         // cbCommands_SelectedIndexChanged selects Disconnect (index 1) instead.
         this.cbCommandParam.SelectedIndex = 0;
      }

      private void mitemConnect_Click(object sender, System.EventArgs e)
      {
         // Closes the interface and then reconnects. The new status arrives through
         // ConnectionEvent.
         CMessageInterface.Instance.Close();
         Connect();
      }

      private void frmCowl_Activated(object sender, System.EventArgs e)
      {
      }

      private void frmCowl_Deactivate(object sender, System.EventArgs e)
      {
         // Stops noise polling and any logger read whenever the form loses activation. Activated
         // does not restart them; polling resumes only when Monitor Noise is selected again.
         this.timerCommand.Enabled = false;
         _scan = false;
         if (_readThread != null)
            _readThread.Abort();


         return;
      }

      private void frmCowl_Load(object sender, System.EventArgs e)
      {
         // Pushes 13 placeholder pairs with spread = level + 2. The first type 7 reply clears the
         // stack.
         for (int i = 0; i <= 12; i++)
         {
            LevelAndSpread tmpLS = new LevelAndSpread();
            tmpLS.Level = i;
            tmpLS.Spread = i + 2;
            _lsData.Push(tmpLS);
         }

         // Builds the list's numbered columns and its empty Level and Spread rows. This must
         // happen before any type 7 reply writes into their subitems.
         InitLSListView();

         if (CMessageInterface.Instance.ConnectionStatus)
            this.sbCowl.Text = CResourceHandler.Instance.NameText("Msg_Connected") +
               CMessageInterface.Instance.ConnectedDevice;
         else
         {
            // Starts a connection attempt. The status bar shows "not connected" until
            // ConnectionEvent reports a change.
            Connect();
            this.sbCowl.Text = CResourceHandler.Instance.NameText("Msg_Not_Connected") +
               CMessageInterface.Instance.ConnectedDevice;
         }
      }

      private void frmCowl_Closing(object sender, System.ComponentModel.CancelEventArgs e)
      {
         // Disconnect message handlers before closing
         CMessageInterface.Instance.completeMessage -=
                  new CompleteMessageEventHandler(this.NewMessage);
         CMessageInterface.Instance.connectionEvent -=
            new ConnectionEventHandler(this.ConnectionEvent);

         return;
      }

      private void cbCommands_SelectedIndexChanged(object sender, System.EventArgs e)
      {
         // Recorded for btnSend_Click, which dispatches on this index.
         _lastCmdIndex = this.cbCommands.SelectedIndex;

         // Only Monitor Noise (2) enables the timer, and every other listed command disables it.
         // Commands that take no parameter empty and disable the parameter box.
         switch (_lastCmdIndex)
         {
            // Cowl link
            case (0):
               this.timerCommand.Enabled = false;
               this.cbCommandParam.Enabled = true;
               this.cbCommandParam.Items.Clear();
               this.cbCommandParam.Items.Add(CResourceHandler.Instance.NameText("Cowl_SubCmd_Conn"));
               this.cbCommandParam.Items.Add(CResourceHandler.Instance.NameText("Cowl_SubCmd_Disconn"));
               this.cbCommandParam.SelectedIndex = 1;
               break;
            // Monitor Noise
            case (2):
               this.cbCommandParam.Enabled = false;
               this.cbCommandParam.Items.Clear();
               this.timerCommand.Enabled = true;
               break;
            // Set pipe
            case (4):
               this.timerCommand.Enabled = false;
               this.cbCommandParam.Enabled = true;
               this.cbCommandParam.Items.Clear();
               this.cbCommandParam.Items.Add(CResourceHandler.Instance.NameText("Cowl_SubCmd_Metal"));
               this.cbCommandParam.Items.Add(CResourceHandler.Instance.NameText("Cowl_SubCmd_Plastic"));
               this.cbCommandParam.SelectedIndex = 0;
               break;
            // Display data, Set standby, Noise Histo 
            case (1):
            case (3):
            case (5):
            case (6):
               this.timerCommand.Enabled = false;
               this.cbCommandParam.Enabled = false;
               this.cbCommandParam.Items.Clear();
               break;
         }

         // Clears the chart whenever the command changes.
         _chart.ClearScreen(this);

      }

      private void btnSend_Click(object sender, System.EventArgs e)
      {
         Bitmap tmpBmp = new Bitmap(this.pbCowl.Width, this.pbCowl.Height);
         Graphics tmpG = Graphics.FromImage(tmpBmp);

         // Until a link reply sets _cowlConnected, only the link command can be sent, and all
         // other commands show a prompt.
         if (!_cowlConnected && this.cbCommands.SelectedIndex != (int)CowlCommand.LINK)
         {
            _chart.DrawString(tmpG, CResourceHandler.Instance.NameText("Cowl_Conn_Msg"));
            this.pbCowl.Image = tmpBmp;
            return;
         }

         // The pipe command reuses thresholds from a logger read, so it waits until ReadLogger has
         // succeeded.
         if (_lastCmdIndex == (int)frmCowl.CowlCommand.SET_PIPE && (!_loggerReadOK))
         {
            _chart.DrawString(tmpG, CResourceHandler.Instance.NameText("Cowl_SendMsg_1"));
            this.pbCowl.Image = tmpBmp;
            return;
         }
         else
         {
            CommandCentre(_lastCmdIndex);
            // This text only confirms that the command was handed over; the reply is drawn later
            // by UpdateMessageDisplay.
            _chart.DrawString(tmpG, CResourceHandler.Instance.NameText("Gen_Str_SendMsg").Replace('$','\n'));
            this.pbCowl.Image = tmpBmp;
         }

      }

      private void tbCommandParams_GotFocus(object sender, System.EventArgs e)
      {
         // Shows the soft input panel while the parameter field has focus; the LostFocus handler
         // hides it again.
         this.inputPanel1.Enabled = true;
      }

      private void tbCommandParams_LostFocus(object sender, System.EventArgs e)
      {
         this.inputPanel1.Enabled = false;
      }

      private void timerCommand_Tick(object sender, System.EventArgs e)
      {
         // Runs every 20 ms. A new noise request is written once the previous reply has set
         // _noiseRxOK, or after more than 200 ticks without one (about 4 s at the nominal
         // interval). This normally keeps one request outstanding.
         _noiseRxTOCount++;
         if ((_noiseRxOK) || (_noiseRxTOCount > 200))
         {
            _noiseRxTOCount = 0;
            _noiseRxOK = false;
            if (CMessageInterface.Instance.ConnectionStatus)
               CMessageInterface.Instance.Write((byte)11);
         }
      }

      private void mitemRead_Click(object sender, System.EventArgs e)
      {
         // Has the same link gate and action as btnRead_Click.
         if (!_cowlConnected)
         {
            MessageBox.Show(CResourceHandler.Instance.NameText("Cowl_Conn_Msg"));
            return;
         }
         
         StartLoggerRead();
      }

      private void tabCowl_SelectedIndexChanged(object sender, System.EventArgs e)
      {
         // Switching tabs clears the General chart by showing a freshly cleared bitmap.
         Bitmap tmpBmp = new Bitmap(this.pbCowl.Width, this.pbCowl.Height);
         Graphics tmpG = Graphics.FromImage(tmpBmp);
         _chart.ClearScreen(tmpG);
         pbCowl.Image = tmpBmp;
      }

      private void tbLeakTxRate_Validating(object sender, System.ComponentModel.CancelEventArgs e)
      {
            // Setting Cancel keeps focus in the box, and the text is selected so the user can
            // retype it.
            if (!ValidTxRate(this.tbLeakTxRate.Text))
            {
               e.Cancel = true;
               this.tbLeakTxRate.Select(0, tbLeakTxRate.Text.Length);
            }
      }

      /// <summary>
      /// Validates the no-leak box the same way as tbLeakTxRate_Validating.
      /// </summary>
      private void tbNoLeakTxRate_Validating(object sender, System.ComponentModel.CancelEventArgs e)
      {
         if (!ValidTxRate(this.tbNoLeakTxRate.Text))
         {
            e.Cancel = true;
            this.tbNoLeakTxRate.Select(0, tbNoLeakTxRate.Text.Length);
         }
      }

      private void btnReadHistory_Click(object sender, System.EventArgs e)
      {
         if (!_cowlConnected)
         {
            MessageBox.Show(CResourceHandler.Instance.NameText("Cowl_Conn_Msg"));
         }
         else
         {
            // Sends the histogram request and then the level/spread request back to back. Their
            // replies are decoded in cases 8 and 7, and the histogram is drawn on the History tab
            // when that tab is selected.
            DisplayHistogram();
            RequestLevelAndSpreadHistory();
         }
      }

      public void StartLoggerRead()
      {
         // _scan must be true before the thread starts, because ReadLogger checks it before doing
         // any work.
         _scan = true;
         _readThread = new Thread(new ThreadStart(ReadLogger));
         _readThread.Start();
      }

      public void StopLoggerRead()
      {
         // Clearing _scan and waiting 50 ms gives the loop a chance to exit on its own before
         // Abort. If the thread is still running, Abort raises ThreadAbortException inside
         // ReadLogger.
         _scan = false;

         Thread.Sleep(50);

         _readThread.Abort();
      }

      public void ReadLogger()
      {
         // A state machine on a background thread. State 0 requests log days (18). States 1 to 3
         // each wait for the previous reply's flag, then request firmware (0), date (2) and the
         // no-leak rate (4) in turn. State 4 waits for the rate reply and then marks success.
         int state = 0;
         int timeoutCount = 0;

         // Reset logger read flags
         _rxSerialFlag = false;
         _rxDateFlag = false;
         _rxNoLeakTxRateFlag = false;
         _rxLogDaysFlag = false;
         _loggerReadOK = false;    // This flag is also read by the main thread to inform user

         try
         {
            while (_scan)
            {
               // While disconnected the loop keeps sleeping, and the timeout counter does not
               // advance.
               if (CMessageInterface.Instance.ConnectionStatus)
               {
                  switch (state)
                  {
                     case 0: // Get logger days
                        CMessageInterface.Instance.Write((byte)18); // Log days
                        state = 1;
                        break;
                     case 1:
                        if (_rxLogDaysFlag)
                        {
                           CMessageInterface.Instance.Write((byte)0);  // Firmware call
                           state = 2;
                        }
                        else if (timeoutCount++ > _messageReceivedTimeout)
                           _scan = false;
                        break;
                     case 2:
                        if (_rxSerialFlag) // <=== Dependant on preceeding cmd ***********
                        {
                           CMessageInterface.Instance.Write((byte)2);  // Date req
                           timeoutCount = 0;
                           state = 3;
                        }
                        else if (timeoutCount++ > _messageReceivedTimeout)
                           _scan = false;
                        break;
                     case 3:
                        if (_rxDateFlag) // <=== Dependant on preceeding cmd************
                        {
                           CMessageInterface.Instance.Write((byte)4);  // Get No leak Tx Rate
                           timeoutCount = 0;
                           state = 4;
                        }
                        else if (timeoutCount++ > _messageReceivedTimeout)
                           _scan = false;
                        break;
                     case 4:
                        if (_rxNoLeakTxRateFlag)
                        {
                           // The only success path. It ends the loop with the counter at or below
                           // the limit, so no timeout message is shown.
                           _loggerReadOK = true;
                           _scan = false;
                        }
                        else if (timeoutCount++ > _messageReceivedTimeout)
                           _scan = false;
                        break;
                     default:
                        break;
                  }
               }

               Thread.Sleep(10);
            }

            // Only a timeout exit leaves the counter above the limit, so this message appears on
            // timeout and not after success or a disconnected stop.
            if (timeoutCount > _messageReceivedTimeout)
               MessageBox.Show(CResourceHandler.Instance.NameText("Gen_Str_Timeout"),
                  CResourceHandler.Instance.NameText("Cowl_Error_Header"));
         }
         catch (ThreadAbortException tex)
         {
            // Reached when frmCowl_Deactivate or StopLoggerRead aborts the thread.
            MessageBox.Show(tex.Message);
         }
         finally
         {
            Thread.Sleep(5);
         }
      }

      private void btnRead_Click(object sender, System.EventArgs e)
      {
         // Every Setup action requires a successful link reply first. The read replies then fill
         // the Setup controls through UpdateMessageDisplay.
         if (!_cowlConnected)
         {
            MessageBox.Show(CResourceHandler.Instance.NameText("Cowl_Conn_Msg"));
            return;
         }
         
         StartLoggerRead();
      }

      private void btnChangeDate_Click(object sender, System.EventArgs e)
      {
         // Has the same link gate as the other Setup buttons, then sends the picker value as
         // seconds.
         if (!_cowlConnected)
         {
            MessageBox.Show(CResourceHandler.Instance.NameText("Cowl_Conn_Msg"));
            return;
         }

         SetTime();
      }

      private void btnChangeSerial_Click(object sender, System.EventArgs e)
      {
         // Has the same link gate, then validates and sends tbSerial.
         if (!_cowlConnected)
         {
            MessageBox.Show(CResourceHandler.Instance.NameText("Cowl_Conn_Msg"));
            return;
         }

         SetSerialNumber();
      }

      private void btnChgLogDays_Click(object sender, System.EventArgs e)
      {
         // Has the same link gate, then sends the checked days as a bit mask.
         if (!_cowlConnected)
         {
            MessageBox.Show(CResourceHandler.Instance.NameText("Cowl_Conn_Msg"));
            return;
         }

         SetLoggingDays();
      }

      private void btnChangeTxRate_Click(object sender, System.EventArgs e)
      {
         // Has the same link gate, then sends the two rates from the text boxes.
         if (!_cowlConnected)
         {
            MessageBox.Show(CResourceHandler.Instance.NameText("Cowl_Conn_Msg"));
            return;
         }

         SetTxRate();   
      }

      /// <summary>
      /// The reply arrives as type 7 and fills the level/spread list.
      /// </summary>
      private void RequestLevelAndSpreadHistory()
      {
         if (CMessageInterface.Instance.ConnectionStatus)
            CMessageInterface.Instance.Write((byte)7);  // INTF_CMD.CMD_LEVEL_SPREAD
      }

      private void InitLSListView()
      {
         // The designer's chFirst column plus these 12 numbered columns give 13 columns, matching
         // the 13 strings per row. Calling this again would add 12 more columns.
         for (int i = 1; i <= 12; i++)
         {
            ColumnHeader ch = new ColumnHeader();
            ch.Text = i.ToString("d");

            this.lvLevelAndSpread.Columns.Add(ch);
         }

         String[] str = new String[13] { CResourceHandler.Instance.NameText("P4_Level_Str"),  // Header
                                          "", "", "", "", "", "", "", "", "", "", "", ""};

         ListViewItem lvi = new ListViewItem(str);
         this.lvLevelAndSpread.Items.Add(lvi);

         // The same array is reused, which is possible because the ListViewItem constructor has
         // already consumed the first row.
         str[0] = CResourceHandler.Instance.NameText("P4_Spread_Str");
         for (int i = 1; i <= 12; i++)
         {
            str[i] = "";
         }
         lvi = new ListViewItem(str);
         this.lvLevelAndSpread.Items.Add(lvi);
      }

      private void InitLSListView(LevelAndSpread[] lsArray)
      {
         // Column 0 holds the row headers, so data starts at subitem 1. The array must hold at
         // most 12 entries; case 7 always passes exactly 12.
         int i = 1;

         foreach (LevelAndSpread ls in lsArray)
         {
            this.lvLevelAndSpread.Items[0].SubItems[i].Text = ls.Level.ToString("d");
            this.lvLevelAndSpread.Items[1].SubItems[i].Text = ls.Spread.ToString("d");
            i++;
         }
      }

	}
}
