#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ChartLib;
using InTheHand.Net;
using InTheHand.Net.Sockets;
using Microsoft.WindowsCE.Forms;

#endregion

namespace Patroller2
{
    /// <summary>
    ///     Provides a utility and logging interface to the Permalog+. Utilities include setting operating mode,
    ///     listening windows, logging days, mainly for setup in the field. Logging interface is for reviewing logs in the
    ///     office.
    /// </summary>
    public partial class frmP4 : Form
    {
        #region definitions

        private List<ComboValueData> _comboConfDelayValues = new List<ComboValueData>();

        private List<string> _listP4 = new List<string>();
        /// <summary>
        /// The constructor argument is only an initial capacity, not a size limit.
        /// </summary>
        private List<int> _noiseList = new List<int>(15);
        private List<int> _histoArray = new List<int>(100);
        /// <summary>
        /// The text is read once at construction, so it stays in the language active at that
        /// moment.
        /// </summary>
        private string _setupMessage = CResourceHandler.Instance.NameText("P4_CommandComplete_Str");
        private string _graphicsText = "";
        private List<int> _histogramList = new List<int>(100);

        private List<PermalogPlus> _permalogList = new List<PermalogPlus>();
        private string[] _tempLevel = new string[30];
        private string[] _tempSpread = new string[30];
        private string[] _tempLeak = new string[30];

        private List<frmPatrol.PermalogLEDStatus> _stackLEDStatusLogs = new List<frmPatrol.PermalogLEDStatus>();
        #endregion
        
        #region Constructors
        /// <summary>
        ///     Default constructor. Initialises components housed in the P4 form
        /// </summary>
        public frmP4()
        {
            InitializeComponent();

            ReadAppAssemblyVersion();

            // The GMT offset controls stay hidden unless _bIxvilorAndDortevoVer is set by the time
            // the constructor reaches this point.
            if (_bIxvilorAndDortevoVer) {
                lbl_GMTOffset.Visible = true;
                numericUpDownGMTOffset.Visible = true;
            }

            _chart = new CChart();
            // The chart text area sits 30 pixels below the command box. It therefore depends on
            // the layout that InitializeComponent has just applied.
            var textArea = new RectangleF(50, cbP4Commands.Bottom + 30, 200, 130);
            _chart.SetTextArea(textArea);
            
            dtpDate.Format = DateTimePickerFormat.Custom;
            // The quoted slashes and colon are literal, so the culture's separators are not
            // substituted. "h" gives the hour without a leading zero, and "tt" gives AM/PM.
            dtpDate.CustomFormat = "MM'/'dd'/'yyyy h':'mm tt";

            Text = CResourceHandler.Instance.NameText("Icon_P4Setup_Text");
            tbpMain.Text = CResourceHandler.Instance.NameText("P4_Discovery_Str");
            tbpPatrolWindow.Text = CResourceHandler.Instance.NameText("P4_PatWindow_Str");
            tbpLoggingDays.Text = CResourceHandler.Instance.NameText("P4_LogDays_Str");
            tbpTimeSetup.Text = CResourceHandler.Instance.NameText("P4_Time_Str");
            btnDiscover.Text = CResourceHandler.Instance.NameText("P4_Discover_Str");
            tbpLogs.Text = CResourceHandler.Instance.NameText("Icon_LogData_Text");
            tbpUtility.Text = CResourceHandler.Instance.NameText("P4_Utility_Str");
            rbAll.Text = CResourceHandler.Instance.NameText("P4_All_Str");
            rbFri.Text = CResourceHandler.Instance.NameText("P4_Fri_Str");
            rbMon.Text = CResourceHandler.Instance.NameText("P4_Mon_Str");
            rbMonToFri.Text = CResourceHandler.Instance.NameText("P4_MtoF_Str");
            rbSat.Text = CResourceHandler.Instance.NameText("P4_Sat_Str");
            rbSunday.Text = CResourceHandler.Instance.NameText("P4_Sun_Str");
            rbThu.Text = CResourceHandler.Instance.NameText("P4_Thu_Str");
            rbTue.Text = CResourceHandler.Instance.NameText("P4_Tue_Str");
            rbWed.Text = CResourceHandler.Instance.NameText("P4_Wed_Str");
            cb12AM.Enabled = false;
            lblLogStTime.Text = CResourceHandler.Instance.NameText("P4_LogStTime_Str");
            lblLoggingDays.Text = CResourceHandler.Instance.NameText("P4_LogDays_Str");
            lblLeakConfDelay.Text = CResourceHandler.Instance.NameText("P4_LkConfDly_Str");
            lblLeakConfHours.Text = CResourceHandler.Instance.NameText("P4_Hour_Str");
            lblLeakConfMinutes.Text = CResourceHandler.Instance.NameText("P4_Minute_Str");
            lblLogStartTimeHour.Text = CResourceHandler.Instance.NameText("P4_Hour_Str");
            lblLoggingStartTimeMinutes.Text = CResourceHandler.Instance.NameText("P4_Minute_Str");
            lblSetTime.Text = CResourceHandler.Instance.NameText("P4_SetTime_Str");
            lbl_GMTOffset.Text = CResourceHandler.Instance.NameText("P4_GMT_Offset_Str");
            lblSun.Text = CResourceHandler.Instance.NameText("Day_Abbr_Sun");
            lblMon.Text = CResourceHandler.Instance.NameText("Day_Abbr_Mon");
            lblTue.Text = CResourceHandler.Instance.NameText("Day_Abbr_Tue");
            lblWed.Text = CResourceHandler.Instance.NameText("Day_Abbr_Wed");
            lblThu.Text = CResourceHandler.Instance.NameText("Day_Abbr_Thu");
            lblFri.Text = CResourceHandler.Instance.NameText("Day_Abbr_Fri");
            lblSat.Text = CResourceHandler.Instance.NameText("Day_Abbr_Sat");
            lblCommand.Text = CResourceHandler.Instance.NameText("Cowl_Cmd_Lbl");
            btnSendLogging.Text = CResourceHandler.Instance.NameText("Gen_Send_Str");
            btnSetTimeNow.Text = CResourceHandler.Instance.NameText("P4_Now_Str");
            btnEdit.Text = CResourceHandler.Instance.NameText("P4_Write_Str");
            btnRead.Text = CResourceHandler.Instance.NameText("P4_Read_Str");
            btnSetDefault.Text = CResourceHandler.Instance.NameText("Gen_Default_str");
            btnSend.Text = CResourceHandler.Instance.NameText("Eng_Send_Btn");
            cbSignalToFile.Text = CResourceHandler.Instance.NameText("P4_Signal_To_File_Str");

            mitemConnect.Text = CResourceHandler.Instance.NameText("Eng_Mnu_Connect");

            cbP4Commands.Items.Add(CResourceHandler.Instance.NameText("P4_SensorCheck_Str"));
            cbP4Commands.Items.Add(CResourceHandler.Instance.NameText("P4_SensorBarChart_Str"));
            cbP4Commands.Items.Add(CResourceHandler.Instance.NameText("P4_StopSensorCheck_Str"));
            cbP4Commands.Items.Add(CResourceHandler.Instance.NameText("P4_PatrolMode_Str"));
            cbP4Commands.Items.Add(CResourceHandler.Instance.NameText("P4_FixedNetwork_Str"));
            cbP4Commands.Items.Add(CResourceHandler.Instance.NameText("P4_ReadOperationalMode_Str"));
            cbEconMode.Visible = false;

            cbLeakConfTimeHour.SelectedIndex = 0;
            cbLeakConfTimeMinutes.SelectedIndex = 0;
            cbLogStartTimeHour.SelectedIndex = 2;
            cbLogStartTimeMinutes.SelectedIndex = 0;
            lvPermalogList.Columns[0].Text = CResourceHandler.Instance.NameText("P4_Serial_Str");
            lvPermalogList.Columns[1].Text = CResourceHandler.Instance.NameText("P4_Status_Str");
            lvPermalogList.Columns[2].Text = CResourceHandler.Instance.NameText("P4_Comms_Str");
            lvPermalogList.Columns[3].Text = CResourceHandler.Instance.NameText("LS_Location_Str");
            chkPatrolWindow.Text = CResourceHandler.Instance.NameText("P4_PatrolWindow_Str");
            chkLoggingDays.Text = CResourceHandler.Instance.NameText("P4_LoggingDays_Str");
            chkRtc.Text = CResourceHandler.Instance.NameText("P4_RTC_Str");
            chkSleep.Text = CResourceHandler.Instance.NameText("P4_Sleep_Str");
            chkLiftAndShift.Text = CResourceHandler.Instance.NameText("P4_LandS_Str");

            lvStatusLogs.Columns[0].Text = CResourceHandler.Instance.NameText("DB_LogGrid_Serial_Header");
            lvStatusLogs.Columns[1].Text = CResourceHandler.Instance.NameText("DB_LogGrid_Time_Header");
            lvStatusLogs.Columns[2].Text = CResourceHandler.Instance.NameText("P4_Status_Str");

            btnDeleteLogs.Text = CResourceHandler.Instance.NameText("DB_Del_Logs");

            // These subscriptions on the singleton are removed in frmP4_Closing. Each += here
            // needs its matching -= there, or the closed form would keep receiving BeginInvoke
            // calls.
            CMessageInterface.Instance.completeMessage += NewMessage;
            CMessageInterface.Instance.connectionEvent += ConnectionEvent;
            // Disabled at start and again on close, so the soft input panel is not left open by
            // this form.
            inputPanel.Enabled = false;
        }
        #endregion

        #region methods
        /// <summary>
        ///     Updates permalog list view control with any new responses from Permalogs, correct status message in cell 2 of
        ///     list control
        /// </summary>
        private void updateListView()
        {
            // The item and array are replaced or overwritten on each pass, and every row gets its
            // own ListViewItem.
            var lvi = new ListViewItem();
            var subItems = new string[3];

            lvPermalogList.Items.Clear();

            for (var i = 0; i < _permalogList.Count; i++) {
                // Serials are zero-padded to eight digits, for example 1234 becomes "00001234".
                // btnSend_Click reads this text back as _loggerToSetup.
                subItems[0] = _permalogList[i].SerialNumber.ToString("00000000");
                if (_permalogList[i].permalogStatus == PermalogPlus.status.SUCCEED) {
                    subItems[1] = CResourceHandler.Instance.NameText("P4_Successful_Str");
                }
                else if (_permalogList[i].permalogStatus == PermalogPlus.status.FAIL) {
                    subItems[1] = CResourceHandler.Instance.NameText("P4_Failed_Str");
                }
                else if (_permalogList[i].permalogStatus == PermalogPlus.status.QUEUED) {
                    subItems[1] = CResourceHandler.Instance.NameText("P4_Queued_Str");
                }
                else {
                    // Any status other than SUCCEED, FAIL or QUEUED, including EMPTY after a
                    // reset, shows a blank cell.
                    subItems[1] = "";
                }

                if (_permalogList[i].permalogComms == PermalogPlus.comms.NO_LISTEN) {
                    subItems[2] = CResourceHandler.Instance.NameText("P4_NoListenWindow_Str");
                }
                else if (_permalogList[i].permalogComms == PermalogPlus.comms.TIME_OUT) {
                    subItems[2] = CResourceHandler.Instance.NameText("P4_TimeOut_Str");
                }
                else if (_permalogList[i].permalogComms == PermalogPlus.comms.NOT_SENT) {
                    subItems[2] = CResourceHandler.Instance.NameText("P4_NoResponse_Str");
                }
                else {
                    // Comms values other than the three listed, including EMPTY, show a blank
                    // cell.
                    subItems[2] = "";
                }


                lvi = new ListViewItem(subItems);
                lvi.Checked = _permalogList[i].isChecked;

                lvPermalogList.Items.Add(lvi);
            }
        }

        #endregion

        #region eventhandling

        /// <summary>
        ///     Prepares Patrol 4 form on load, workaround for comms answer routing on program startup.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmP4_Load(object sender, EventArgs e)
        {
            // The logs tab is removed before the main tab's index is looked up, so that index is
            // taken from the page set that is actually shown.
            tabControlP4.TabPages.RemoveAt(tabControlP4.TabPages.IndexOf(tbpLogs));

            tabControlP4.SelectedIndex = tabControlP4.TabPages.IndexOf(tbpMain);
            lvPermalogList.Columns[0].Width = 80;
            lvPermalogList.Columns[1].Width = 72;
            lvPermalogList.Columns[2].Width = 72;

            // When not connected, Connect() is called and the text still reads not connected.
            // UpdateConnectionStatus replaces it when connectionEvent fires.
            if (CMessageInterface.Instance.ConnectionStatus) {
                sbP4.Text = CResourceHandler.Instance.NameText("Msg_Connected") +
                            CMessageInterface.Instance.ConnectedDevice;
            }
            else {
                Connect();
                sbP4.Text = CResourceHandler.Instance.NameText("Msg_Not_Connected") +
                            CMessageInterface.Instance.ConnectedDevice;
            }
            frmP4_Activated(sender, e); // Mono raises no Activated without a window manager
        }

        /// <summary>
        ///     Closes Patorl 4. No in-form connection to COMMs port is permitted (BT or COWL)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmP4_Closing(object sender, CancelEventArgs e)
        {
            // Unsubscribing must happen on close so the singleton no longer holds this form.
            CMessageInterface.Instance.completeMessage -= NewMessage;
            CMessageInterface.Instance.connectionEvent -= ConnectionEvent;
            inputPanel.Enabled = false;
        }

        private void frmP4_Activated(object sender, EventArgs e)
        {
            SetupUtilityTabCmdCombobox();
        }

        private void frmP4_Deactivate(object sender, EventArgs e)
        {
            // A running tmrSendCommand keeps calling RequestSignalLevel, so all command timers
            // stop while the form is not active.
            tmrSendCommand.Enabled = false;
            tmrTimeout.Enabled = false; /* Otherwise the tmrTimeout may keep ticking and cause pbCommandTimeout to create two separate progress bars in the left middle part of the P4 screen.
                                        Since frmP4 is deactivated, stop the timer here. */
            tmrMultisetup.Enabled = false;
        }


        /// <summary>
        ///     Closes COMMs connection, opens BT COMMs connection dialog
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mitemConnect_Click(object sender, EventArgs e)
        {
            // The current connection is closed first, so Connect always starts from a closed port.
            CMessageInterface.Instance.Close();
            Connect();
        }


        /// <summary>
        ///     Enables or disables service buttons - required only during COMMs routines
        /// </summary>
        /// <param name="status"></param>
        private void toggleButtonsStatus(bool status)
        {
            btnDiscover.Enabled = status;
            btnEdit.Enabled = status;
            btnRead.Enabled = status;
            // Hiding the check boxes during comms stops the selection from changing while commands
            // are in flight.
            lvPermalogList.CheckBoxes = status;
            btnSend.Enabled = status;
        }


        /// <summary>
        ///     Tries to discover total number of Permalogs on the network
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDiscover_Click(object sender, EventArgs e)
        {
            CommandCentre(Commands.Discover);
        }


        /// <summary>
        ///     Clears message areas under write commands when a new Permalog is selected from list view
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbAvailableLoggers_SelectedIndexChanged(object sender, EventArgs e)
        {
            lblTimeSetMessage.Text = "";
            lblSerialNumber.Text = "";
            lblLogDaysMessage.Text = "";
        }

        /// <summary>
        ///     Sets patrol window check boxes to Sunday data
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbSunday_Click(object sender, EventArgs e)
        {
            SetPatrolWindowCheckBoxes(_bvSun);
            // The 12 AM box is editable only for Monday to Saturday and Monday to Friday.
            cb12AM.Enabled = false;
        }


        /// <summary>
        ///     Sets patrol window check boxes to Monday data
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbMon_Click(object sender, EventArgs e)
        {
            cb12AM.Enabled = true;
            SetPatrolWindowCheckBoxes(_bvMon);
        }


        /// <summary>
        ///     Sets patrol window check boxes to Tuesday data
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbTue_Click(object sender, EventArgs e)
        {
            cb12AM.Enabled = true;
            SetPatrolWindowCheckBoxes(_bvTue);
        }


        /// <summary>
        ///     Sets patrol window check boxes to Wednesday data
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbWed_Click(object sender, EventArgs e)
        {
            cb12AM.Enabled = true;
            SetPatrolWindowCheckBoxes(_bvWed);
        }


        /// <summary>
        ///     Sets patrol window check boxes to Thursday data
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbThu_Click(object sender, EventArgs e)
        {
            cb12AM.Enabled = true;
            SetPatrolWindowCheckBoxes(_bvThu);
        }


        /// <summary>
        ///     Sets patrol window check boxes to Friday data
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbFri_Click(object sender, EventArgs e)
        {
            cb12AM.Enabled = true;
            SetPatrolWindowCheckBoxes(_bvFri);
        }


        /// <summary>
        ///     Sets patrol window check boxes to Saturday data
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbSat_Click(object sender, EventArgs e)
        {
            cb12AM.Enabled = true;
            SetPatrolWindowCheckBoxes(_bvSat);
        }


        /// <summary>
        ///     Sets patrol window check boxes to All day data
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbAll_Click(object sender, EventArgs e)
        {
            SetPatrolWindowCheckBoxes(_bvAll);
            cb12AM.Enabled = false;
        }


        /// <summary>
        ///     Sets patrol window check boxes to Mon-Fri data
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbMonToFri_Click(object sender, EventArgs e)
        {
            cb12AM.Enabled = true;
            SetPatrolWindowCheckBoxes(_bvMonToFri);
        }


        /// <summary>
        ///     Calls method to send Patrol Window information to Permalogs
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSendPatrolDays_Click(object sender, EventArgs e)
        {
            SetPatrolWindow();
        }


        /// <summary>
        ///     Gets user inputs from "Days To Patrol" panel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbGeneral_Click(object sender, EventArgs e)
        {
            // Only one radio button is normally checked, so at most one branch runs. SetPWData
            // writes the panel state into that day's field by reference.
            if (rbSunday.Checked) {
                SetPWData(ref _bvSun);
                // The 12 AM box stays disabled for Sunday and All, matching rbSunday_Click and
                // rbAll_Click.
                cb12AM.Enabled = false;
            }
            else if (rbMon.Checked) {
                SetPWData(ref _bvMon);
            }
            if (rbTue.Checked) {
                SetPWData(ref _bvTue);
            }
            if (rbWed.Checked) {
                SetPWData(ref _bvWed);
            }
            if (rbThu.Checked) {
                SetPWData(ref _bvThu);
            }
            if (rbFri.Checked) {
                SetPWData(ref _bvFri);
            }
            if (rbSat.Checked) {
                SetPWData(ref _bvSat);
            }
            if (rbAll.Checked) {
                SetPWData(ref _bvAll);
                cb12AM.Enabled = false;
            }
            if (rbMonToFri.Checked) {
                SetPWData(ref _bvMonToFri);
            }
        }

        /// <summary>
        ///     Calls method to send Logging day information to Permalogs
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSendLogging_Click(object sender, EventArgs e)
        {
            SetLoggingDays();
        }

        /// <summary>
        ///     Calls method to send user selected time to Permalogs
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSendTime_Click(object sender, EventArgs e)
        {
            SetTime(false);
        }


        /// <summary>
        ///     Calls method to send PDA time to Permalogs
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSetTimeNow_Click(object sender, EventArgs e)
        {
            SetTime(true);
        }

        /// <summary>
        ///     Checks status of controls and calls method to start multisetup command
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnEdit_Click(object sender, EventArgs e)
        {
            // if time settings enabled, confirm whether it is okay with user before setting times
            if (chkRtc.Checked) {
                // Cancelling returns before any button, reply count or message is changed.
                if (
                    MessageBox.Show(CResourceHandler.Instance.NameText("P4_CheckPDATime_Prompt_Str"),
                        CResourceHandler.Instance.NameText("Gen_Warning_Str"), MessageBoxButtons.OKCancel,
                        MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) ==
                    DialogResult.Cancel) {
                    return; // if no is selected abort an return to Permalog setup
                }
            }

            lblDiscoverMessage.Text = "";

            //reset variables and form for new run
            toggleButtonsStatus(false);
            // Zeroes the expected counts so that replies from an earlier run are not counted
            // against this one.
            resetRepliesExpected();

            if (!multisetup()) {
                toggleButtonsStatus(true);
            }
        }


        /// <summary>
        ///     Checks status of contorls, calls methods to setup and execute Permalog utility commands
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSend_Click(object sender, EventArgs e)
        {
            // when the "Send" button is pressed, some extra buttons should be hidden by default.
            lstLevelSpread.Visible = false;
            btnSaveLevAndSp.Visible = false;
            txtBoxP4Debugcounter.Text = "";

            var loggersSelected = 0;
            lblUtilityMessage.Text = " ";

            //check for Permalog selection in list view, return if no Permalogs selected
            int i;
            // The index into lvPermalogList.Items assumes the list view holds one row per
            // _permalogList entry, in the same order. updateListView keeps this true by rebuilding
            // every row from the list.
            for (i = 0; i < _permalogList.Count; i++) {
                if (lvPermalogList.Items[i].Checked) {
                    loggersSelected++;
                    // Stores the row text, which is the serial padded to eight digits by
                    // updateListView (1234 becomes "00001234"), not the raw integer.
                    _loggerToSetup = lvPermalogList.Items[i].Text;
                }
            }
            // Exactly one logger must be checked. No selection and multiple selections both stop
            // here with a message.
            if (loggersSelected < 1) {
                MessageBox.Show(CResourceHandler.Instance.NameText("P4_NoLoggerSelected_Str"));
                return;
            }
            if (loggersSelected > 1) {
                MessageBox.Show(CResourceHandler.Instance.NameText("P4_MoreThanOneLogger_Str"));
                return;
            }

            // count passed, continue -----------------------------
            btnSend.Enabled = false;
            cbP4Commands.Enabled = false;
            // Resets the progress bar so each command's timeout display starts from empty.
            pbCommandTimeout.Value = pbCommandTimeout.Minimum;
            // 99 matches no case in the switch below, so an unmatched selection sends nothing.
            // Send and the command box have already been disabled above.
            var cbSelected = 99;

            // The command is chosen by comparing localized text, so each string must come from the
            // same NameText key that was used to fill cbP4Commands. Case numbers are only reached
            // when the box contains that text.
            if (((string)cbP4Commands.SelectedItem) == CResourceHandler.Instance.NameText("P4_SensorCheck_Str")) {
                cbSelected = 0;
            }
            else if (((string)cbP4Commands.SelectedItem) ==
                     CResourceHandler.Instance.NameText("P4_SensorBarChart_Str")) {
                cbSelected = 1;
            }
            else if (((string)cbP4Commands.SelectedItem) ==
                     CResourceHandler.Instance.NameText("P4_StopSensorCheck_Str")) {
                cbSelected = 2;
            }
            else if (((string)cbP4Commands.SelectedItem) ==
                     CResourceHandler.Instance.NameText("P4_DownloadHistogram_Str")) {
                cbSelected = 3;
            }
            else if (((string)cbP4Commands.SelectedItem) == CResourceHandler.Instance.NameText("P4_PatrolMode_Str")) {
                cbSelected = 4;
                // Cases 4, 5 and 7 all call ReadPermalogOperatingMode. In this method, the flag
                // set here is the only thing that tells them apart.
                _setPatrolMode = true;
            }
            else if (((string)cbP4Commands.SelectedItem) ==
                     CResourceHandler.Instance.NameText("P4_FixedNetwork_Str")) {
                cbSelected = 5;
                _setFixedNetworkMode = true;
            }
            else if (((string)cbP4Commands.SelectedItem) ==
                     CResourceHandler.Instance.NameText("P4_28DayLevelAndSpread_Str")) {
                cbSelected = 6;
            }
            else if (((string)cbP4Commands.SelectedItem) ==
                     CResourceHandler.Instance.NameText("P4_ReadOperationalMode_Str")) {
                cbSelected = 7;
            }


            switch (cbSelected) {
                // Sensor check
                case 0:
                case 1:
                    // When the sound check is already on, the request goes out directly. Otherwise
                    // EnableAudioCheck(true) runs first, before the signal level is requested.
                    if (_soundCheckEnabled) {
                        lblUtilityMessage.Text = "";
                        // Clearing _receivedSignal before the request means tmrSendCommand_Tick
                        // sends no further request until _receivedSignal is true again. This keeps
                        // one signal request outstanding at a time.
                        _receivedSignal = false;
                        tmrSendCommand.Enabled = true;
                        _timeoutCount = 0;
                        pbCommandTimeout.Visible = true;
                        tmrTimeout.Enabled = true;
                        RequestSignalLevel();
                    }
                    else {
                        Cursor.Current = Cursors.WaitCursor;
                        EnableAudioCheck(true);
                        lblUtilityMessage.Text = "";
                        _receivedSignal = false;
                        tmrSendCommand.Enabled = true;
                        _timeoutCount = 0;
                        tmrTimeout.Enabled = true;
                        pbCommandTimeout.Visible = true;
                        RequestSignalLevel();
                    }
                    break;

                // sensor check stop
                case 2:
                    Cursor.Current = Cursors.WaitCursor;
                    // The send timer is stopped before the audio check is turned off, so no
                    // further signal request is issued after the stop.
                    tmrSendCommand.Enabled = false;
                    _timeoutCount = 0;
                    tmrTimeout.Enabled = true;
                    pbCommandTimeout.Visible = true;
                    EnableAudioCheck(false);
                    break;

                // download histo
                case 3:
                    // Both lists are emptied before the download so that new histogram data is not
                    // appended to the previous run.
                    _histoArray.Clear();
                    _histogramList.Clear();
                    Cursor.Current = Cursors.WaitCursor;
                    tmrSendCommand.Enabled = false;
                    _timeoutCount = 0;
                    tmrTimeout.Enabled = true;
                    pbCommandTimeout.Visible = true;
                    DownloadHisto();
                    break;

                // download patrol mode
                case 4:
                    Cursor.Current = Cursors.WaitCursor;
                    tmrSendCommand.Enabled = false;
                    _timeoutCount = 0;
                    tmrTimeout.Enabled = true;
                    pbCommandTimeout.Visible = true;
                    ReadPermalogOperatingMode();
                    break;

                // download fixed mode
                case 5:
                    Cursor.Current = Cursors.WaitCursor;
                    tmrSendCommand.Enabled = false;
                    _timeoutCount = 0;
                    tmrTimeout.Enabled = true;
                    pbCommandTimeout.Visible = true;
                    ReadPermalogOperatingMode();
                    break;

                case 6:
                    // Download 28 day level and spread data.
                    Cursor.Current = Cursors.WaitCursor;
                    tmrSendCommand.Enabled = false;
                    _timeoutCount = 0;
                    tmrTimeout.Enabled = true;
                    pbCommandTimeout.Visible = true;
                    downloadTodaysLevelAndSpread();
                    break;

                case 7:
                    Cursor.Current = Cursors.WaitCursor;
                    tmrSendCommand.Enabled = false;
                    _timeoutCount = 0;
                    tmrTimeout.Enabled = true;
                    pbCommandTimeout.Visible = true;
                    ReadPermalogOperatingMode();
                    break;
            }
        }

        /// <summary>
        ///     Sends request for new signal level
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tmrSendCommand_Tick(object sender, EventArgs e)
        {
            // A tick that finds no reply yet does nothing, so a slow logger is never sent a second
            // request.
            if (_receivedSignal) {
                lblUtilityMessage.Text = "";
                _receivedSignal = false;
                RequestSignalLevel();
            }
        }

        /// <summary>
        ///     Timeout timer for communcation between PDA and logger.  Automatic timeout of P4 messages regardless of what
        ///     tabpage is active.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tmrInterfaceTimeout_Tick(object sender, EventArgs e)
        {
            // The post-increment compares the old count, so the message appears on the tick after
            // the count passes P4_INTERFACE_TIMEOUT. With a limit of 10, ticks see counts 0 to 10
            // and pass, and the twelfth tick sees 11 and fires.
            if (_timeoutInterfaceCount++ > P4_INTERFACE_TIMEOUT) {
                _timeoutInterfaceCount = 0;
                tmrInterfaceTimeout.Enabled = false;
                Cursor.Current = Cursors.Default;
                MessageBox.Show(CResourceHandler.Instance.NameText("P4_InterfaceTimeOut_Str"));
            }
        }

        /// <summary>
        ///     Stops the command timers when the tab page changes, resets the utility page and fills the status logs
        ///     the first time that page is shown
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tabControlP4_SelectedIndexChanged(object sender, EventArgs e)
        {
            // sanity checks:  disable all timers when switching between pages.
            tmrSendCommand.Enabled = false;
            tmrTimeout.Enabled = false;

            // if switching to utuility page do cleanup
            if (tabControlP4.SelectedIndex == tabControlP4.TabPages.IndexOf(tbpUtility)) {
                // Send is enabled only when a command is already selected in the box.
                if (cbP4Commands.SelectedIndex != -1) {
                    btnSend.Enabled = true;
                }
                else {
                    btnSend.Enabled = false;
                }
                lblUtilityMessage.Text = "";
                pbCommandTimeout.Visible = false;
                cbP4Commands.Enabled = true;
                _timeoutCount = 0;
                tmrTimeout.Enabled = false;
            }

            // if changing to the status logs page, fill the log when load for the first time.
            if ((tabControlP4.SelectedIndex == tabControlP4.TabPages.Count - 1) && (_statusLogsLoaded == false)) {
                _statusLogsLoaded = true;

                lvStatusLogs.BeginUpdate();

                foreach (var log in _stackLEDStatusLogs) {
                    var p4StatusItem = new ListViewItem(new string[]
                    {
                        log.Serial.ToString("00000000"),
                        log.Time.ToString("dd/MM/yy"),
                        log.State
                    });
                    // Inserting each row at index 0 shows the entries in reverse of their order in
                    // _stackLEDStatusLogs.
                    lvStatusLogs.Items.Insert(0, p4StatusItem);
                }

                lvStatusLogs.EndUpdate();
            }
        }
        #endregion

        #region PermalogList Methods

        /// <summary>
        ///     Resets permalog list with user selected commands - used by P4 control methods
        /// </summary>
        /// <param name="removeChecked">true to clear the checked state of every Permalog</param>
        private void resetPermalogList(bool removeChecked)
        {
            for (var i = 0; i < _permalogList.Count; i++) {
                // Clearing status and comms to EMPTY blanks both cells in updateListView.
                // repliesExpected is left as it is.
                _permalogList[i].permalogComms = PermalogPlus.comms.EMPTY;
                _permalogList[i].permalogStatus = PermalogPlus.status.EMPTY;
                if (removeChecked) {
                    _permalogList[i].isChecked = false;
                }
                _permalogList[i].repliesReturned = 0;
            }
            updateListView();
        }


        /// <summary>
        ///     Resets expected replies associated with Permalogs in multisetup - temp fix four busy mode and multiple setup
        /// </summary>
        private void resetRepliesExpected()
        {
            // With every expected count at 0, checkReplies and multisetupTimeOut ignore all
            // loggers until setRepliesExpected is called again.
            for (var i = 0; i < _permalogList.Count; i++) {
                _permalogList[i].repliesExpected = 0;
            }
        }

        private void resetRepliesExpected(int serial)
        {
            for (var i = 0; i < _permalogList.Count; i++) {
                if (serial == _permalogList[i].SerialNumber) {
                    _permalogList[i].repliesExpected = 0;
                }
            }
        }


        /// <summary>
        ///     Updates Permalog with new status information - used by P4 control methods
        /// </summary>
        /// <param name="serial">Permalog unique serial number</param>
        /// <param name="status">Permalog operating status</param>
        /// <param name="comms">Permalog oberating communications status</param>
        /// <param name="isChecked">Permalog selected actions status</param>
        private void updateList(int serial, PermalogPlus.status status, PermalogPlus.comms comms, bool isChecked)
        {
            for (var i = 0; i < _permalogList.Count; i++) {
                // An entry already marked FAIL is never overwritten here, so a failure stays on
                // screen until resetPermalogList sets the status back to EMPTY.
                if (_permalogList[i].SerialNumber == serial && _permalogList[i].permalogStatus != PermalogPlus.status.FAIL) {
                    _permalogList[i].permalogComms = comms;
                    _permalogList[i].permalogStatus = status;
                    _permalogList[i].isChecked = isChecked;
                }
            }
        }

        private void updateList(int serial, bool isChecked)
        {
            for (var i = 0; i < _permalogList.Count; i++) {
                if (_permalogList[i].SerialNumber == serial) {
                    _permalogList[i].isChecked = isChecked;
                }
            }
        }

        /// <summary>
        /// This overload only sets isChecked to true and never clears it. Rows unticked in the view
        /// keep their previous flag. It relies on the same row order as _permalogList.
        /// </summary>
        private void updateList()
        {
            for (var i = 0; i < _permalogList.Count; i++) {
                if (lvPermalogList.Items[i].Checked) {
                    _permalogList[i].isChecked = true;
                }
            }
        }


        /// <summary>
        ///     Sets Permalog with expected replies - temp fix four busy mode and multiple setup
        /// </summary>
        /// <param name="serial">Permalog unique serial number</param>
        /// <param name="replies">Expected replies</param>
        private void setRepliesExpected(int serial, int replies)
        {
            // Setting a new expectation also restarts the returned count, so leftover replies are
            // not carried over. Every entry with this serial is updated.
            for (var i = 0; i < _permalogList.Count; i++) {
                if (_permalogList[i].SerialNumber == serial) {
                    _permalogList[i].repliesExpected = replies;
                    _permalogList[i].repliesReturned = 0;
                }
            }
        }


        /// <summary>
        ///     Updates number of replies recieved from Permalog temp fix for busy mode and multiple setup
        /// </summary>
        /// <param name="serial">Permalog unique serial number</param>
        private void recievedReply(int serial)
        {
            for (var i = 0; i < _permalogList.Count; i++) {
                if (_permalogList[i].SerialNumber == serial) {
                    // A reply from a serial not in the list changes nothing.
                    _permalogList[i].repliesReturned++;
                }
            }
        }


        /// <summary>
        ///     Checks for Permalogs that still require responses (Permalog5 multiple command workaround)
        /// </summary>
        /// <returns>true if all responses recieved, false if Permalog(s) have not returned all responses</returns>
        private bool checkReplies()
        {
            var allReplies = true;

            for (var i = 0; i < _permalogList.Count; i++) {
                // Entries with repliesExpected of 0 are skipped, so an empty list or a list with
                // nothing expected reports all replies received.
                if (_permalogList[i].repliesExpected > 0 && _permalogList[i].repliesReturned < _permalogList[i].repliesExpected) {
                    allReplies = false;
                }
            }
            return allReplies;
        }


        /// <summary>
        ///     Label incoimpetePermalogs that have not responded with enough commands returned - Patrol 5 multiple command
        ///     temp fix
        /// </summary>
        private void multisetupTimeOut()
        {
            for (var i = 0; i < _permalogList.Count; i++) {
                // Only loggers still owed replies are failed and unchecked. Because updateList
                // skips FAIL entries, a logger that already failed keeps its earlier comms text
                // instead of TIME_OUT.
                if (_permalogList[i].repliesExpected > 0 && _permalogList[i].repliesReturned < _permalogList[i].repliesExpected) {
                    updateList(_permalogList[i].SerialNumber, PermalogPlus.status.FAIL, PermalogPlus.comms.TIME_OUT, false);
                }
            }
            updateListView();
        }


        /// <summary>
        ///     Checks permalog list for responses recieved from all check Permalogs
        /// </summary>
        /// <returns>true if all Permalogs have responded, false if not</returns>
        private bool commandFinished()
        {
            var finished = true;

            for (var i = 0; i < _permalogList.Count; i++)
            {
                // A run counts as finished only when no Permalog is still checked. Each logger
                // must therefore be unchecked as it answers, or this never returns true. An empty
                // list returns true at once.
                if (_permalogList[i].isChecked) {
                    finished = false;
                }
            }
            return finished;
        }

        #endregion

        #region MessagePathway

        /// <summary>
        ///     Event handler triggers on new message - used to update P4 form
        /// </summary>
        /// <param name="sender">CMessageInterface sends message</param>
        /// <param name="args">Contain message data</param>
        private void NewMessage(object sender, ReadEventArgs args)
        {
            // The message event may be raised off the UI thread. BeginInvoke queues UpdateForm on
            // the form's thread without blocking the sender.
            BeginInvoke(new MHandler(UpdateForm), new Object[] {args});
        }

        /// <summary>
        /// Event handler triggers on a connection status change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void ConnectionEvent(object sender, ConnectionEventArgs args)
        {
            // Queued to the UI thread for the same reason as NewMessage.
            BeginInvoke(new ConnectionHandler(UpdateConnectionStatus), new Object[] { args });
        }

        /// <summary>
        ///     Updates form with connection status
        /// </summary>
        /// <param name="args"></param>
        public void UpdateConnectionStatus(ConnectionEventArgs args)
        {
            // The device name is appended in both states, so the status bar always shows which
            // device the text refers to.
            if (args.status) {
                sbP4.Text = CResourceHandler.Instance.NameText("Msg_Connected") +
                            CMessageInterface.Instance.ConnectedDevice;
            }
            else {
                sbP4.Text = CResourceHandler.Instance.NameText("Msg_Not_Connected") +
                            CMessageInterface.Instance.ConnectedDevice;
            }
        }

        #endregion
    }
}
