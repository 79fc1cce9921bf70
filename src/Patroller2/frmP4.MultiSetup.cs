/*
 * Handles the multi-setup side of the frmP4 form: it defines the byte layouts, day flags and
 * per-hour bit masks used for logger settings, and the event handlers that validate a selection,
 * start a read and track its progress. btnRead_Click checks that exactly one logger and at least
 * one option are chosen, then starts tmrTimeout and calls MultisetupRead. tmrTimeout gives up
 * after 55 ticks, while tmrMultisetup polls checkReplies and finishes either on success or after
 * 60 ticks. Other handlers fill in default settings through the parse methods, narrow the leak
 * confirmation delay choices to the start time, keep lift-and-shift exclusive of logging days and
 * patrol windows, and delete the saved LED status file.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using Patroller2;

namespace Patroller2
{
    /// <summary>
    ///  request loggers and show the result
    ///  writing request to loggers and manage the results
    /// </summary>
    public partial class frmP4 : Form
    {

        #region Enums

        private enum Commands
        {
            Discover,
            Edit,
            Sleep,
            PatrolWindow,
            LoggingDays,
            SetRTC,
            RequestTime,
            SensorCheckOn,
            SensorCheckOff,
            DownloadHisto
        }

        /// <summary>
        /// Each Byte represent for a specific day
        /// </summary>
        private enum LoggingDays : byte
        {
            /// <summary>
            /// Single-bit flags, one per day, so a set of days is their OR: all seven days give
            /// 0x7F, which is the value used as the logging-days default.
            /// </summary>
            NILLogDay = 0,
            Sunday = 0x1,
            Monday = 0x2,
            Tuesday = 0x4,
            Wednesday = 0x8,
            Thursday = 0x10,
            Friday = 0x20,
            Saturday = 0x40
        }

        /// <summary>
        /// Use to set up the Multi-Setup:
        /// Read/Write Settings of the Permalog+
        /// </summary>
        /// <remarks>
        /// Requirements: 3.5.1.1
        /// Corresponding name of each byte position is define in section 4.1.2 of PL+ 30-Day Deployment Protocol (PLE90029I1)
        /// </remarks>
        private enum MultiSetupWriteDataBytes
        {
            /// <summary>
            /// Offsets into the multi-setup write buffer: command, subcommand, three serial bytes
            /// and three logging bytes, then three bytes per weekday from 8 (Sunday) to 28
            /// (Saturday), 29 bytes in all.
            /// </summary>
            Command_0 = 0,
            SubCommand_1,
            PermalogSerial_MSB_2,
            PermalogSerial_Mid_3,
            PermalogSerial_LSB_4,
            LoggingStartTime_5,
            LoggingDays_6,
            Logging_LeakConfirmationDelayTime_7,
            PatrolWindow_Sun_8,
            PatrolWindow_Sun_9,
            PatrolWindow_Sun_10,
            PatrolWindow_Mon_11,
            PatrolWindow_Mon_12,
            PatrolWindow_Mon_13,
            PatrolWindow_Tue_14,
            PatrolWindow_Tue_15,
            PatrolWindow_Tue_16,
            PatrolWindow_Wed_17,
            PatrolWindow_Wed_18,
            PatrolWindow_Wed_19,
            PatrolWindow_Thu_20,
            PatrolWindow_Thu_21,
            PatrolWindow_Thu_22,
            PatrolWindow_Fri_23,
            PatrolWindow_Fri_24,
            PatrolWindow_Fri_25,
            PatrolWindow_Sat_26,
            PatrolWindow_Sat_27,
            PatrolWindow_Sat_28
        }

        private enum PermalogMultiSetupCmds : byte
        {
            /// <summary>
            /// Values 1, 2, 4 and 8 each occupy a single bit, so any mix of them yields a distinct
            /// byte.
            /// </summary>
            No_Command = 0,
            RTC_Command = 1,
            LoggingDays_Command = 2,
            PatrolWindows_Command = 4,
            Sleep_Command = 8,   
        }

        private enum ePatrolWindows : byte
        {
            /// <summary>
            /// Per-byte values for one of a day's three patrol window bytes: 0 clears every bit in
            /// the byte, 255 sets all eight bits, and 1 sets only the lowest bit.
            /// </summary>
            NoPatrol = 0,
            PatrolDefaultLSBNotLimited = 1,
            PatrolDefaultMid = 255,
        }

        private enum PermalogOperMode : byte
        {
            PatrolModeTransmissionInterval = 64,
            PatrolModePatrollerMonitoringInterval = 20,
            FixedNetworkModeTransmissionInterval = 255,
            FixedNetworkModePatrollerMonitoringInterval = 2,
        }

        /// <summary>
        /// Utility commands that can be sent to the Permalog+
        /// </summary>
        /// <remarks>
        /// Requirements: 3.5.1
        /// </remarks>
        private enum UtilityCommands
        {
            /// <summary>
            /// The members take 0 to 7 in declaration order, and Default is set apart at 99.
            /// </summary>
            SensorCheck,
            SensorBarChart,
            StopSensorCheck,
            DownloadHistogram,
            SetPatrolMode,
            SetFixedNetworkMode,
            _29DayLevelandSpread,
            ReadP4_OperatingMode,
            Default = 99
        }

        /// <summary>
        /// Use to set up the Multi-Setup:
        /// Configuration values to setup the logger
        /// </summary>
        /// <remarks>
        /// Requirements: 3.5.1.2
        /// </remarks>
        private enum P4_ConfigSettings : byte
        {
            /// <summary>
            /// Several names share a value (0 for LoggingStartTime_0000 and NILPatrolWindow, 252
            /// for both invalid markers), so compare values after a byte cast rather than by name.
            /// </summary>
            LoggingStartTime_Default = 0x8,
            LoggingDays_Default = 0x7F,
            LeakConfirmationDelayTime_Default = 4,
            LoggingStartTime_0000 = 0,
            LoggingStartTime_0015 = 1,
            NILPatrolWindow=0,
            LoggingStartTimeInvalid=252,
            LeakConfirmationDelayInvalid=252,
        }

        private delegate void ConnectionHandler(ConnectionEventArgs args);

        private delegate void MHandler(ReadEventArgs args);

        # endregion

        #region Patrol window bit masks

        /// <summary>
        /// CreateMask chains each mask to the previous one, doubling it: bit4PM is 0x1, bit11PM
        /// 0x80, bit8AM 0x100, bit3PM 0x8000, bit12AM 0x10000 and bit7AM 0x800000. The 24 hours
        /// therefore fit in three bytes, which matches the three patrol window bytes kept per day.
        /// </summary>
        private static int bit4PM = BitVector32.CreateMask();
        private static int bit5PM = BitVector32.CreateMask(bit4PM);
        private static int bit6PM = BitVector32.CreateMask(bit5PM);
        private static int bit7PM = BitVector32.CreateMask(bit6PM);
        private static int bit8PM = BitVector32.CreateMask(bit7PM);
        private static int bit9PM = BitVector32.CreateMask(bit8PM);
        private static int bit10PM = BitVector32.CreateMask(bit9PM);
        private static int bit11PM = BitVector32.CreateMask(bit10PM);
        /// <summary>
        /// The hour sequence jumps here from 11 PM to 8 AM, so bits 8 to 15 cover 8 AM to 3 PM and
        /// bits 16 to 23 cover midnight to 7 AM.
        /// </summary>
        private static int bit8AM = BitVector32.CreateMask(bit11PM);
        private static int bit9AM = BitVector32.CreateMask(bit8AM);
        private static int bit10AM = BitVector32.CreateMask(bit9AM);
        private static int bit11AM = BitVector32.CreateMask(bit10AM);
        private static int bit12PM = BitVector32.CreateMask(bit11AM);
        private static int bit1PM = BitVector32.CreateMask(bit12PM);
        private static int bit2PM = BitVector32.CreateMask(bit1PM);
        private static int bit3PM = BitVector32.CreateMask(bit2PM);
        private static int bit12AM = BitVector32.CreateMask(bit3PM);
        private static int bit1AM = BitVector32.CreateMask(bit12AM);
        private static int bit2AM = BitVector32.CreateMask(bit1AM);
        private static int bit3AM = BitVector32.CreateMask(bit2AM);
        private static int bit4AM = BitVector32.CreateMask(bit3AM);
        private static int bit5AM = BitVector32.CreateMask(bit4AM);
        private static int bit6AM = BitVector32.CreateMask(bit5AM);
        private static int bit7AM = BitVector32.CreateMask(bit6AM);

        #endregion


        # region "Private Methods"


        /// <summary>
        /// Timeout for multi-setup 30 day protocol
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <remarks>
        /// Requirements: 3.5.1.7, 3.5.1.8, 3.5.1.9
        /// </remarks>
        private void tmrTimeout_Tick(object sender, EventArgs e)
        {
            // Counts ticks, not seconds; the limit of 55 equals 55 seconds only if the timer
            // interval is one second.
            _timeoutCount++;
            //Wait 55 seconds. and display message that a timeout occurred!
            if (_timeoutCount >= 55)
            {
                // On timeout the UI is restored for another command: default cursor, hidden and
                // rewound progress bar, Send and the command list re-enabled, and the timer
                // stopped so no further ticks arrive.
                Cursor.Current = Cursors.Default;
                lblUtilityMessage.Text = String.Concat( _loggerToSetup  + " " + CResourceHandler.Instance.NameText("Gen_Str_Timeout"));
                _timeoutCount = 0;
                pbCommandTimeout.Visible = false;
                pbCommandTimeout.Value = pbCommandTimeout.Minimum;
                btnSend.Enabled = true;
                cbP4Commands.Enabled = true;
                tmrTimeout.Enabled = false;
            }
            else
            {
                // To show the progress bar, it have do restart the value when 
                // exceded the maximum
                if (_timeoutCount > pbCommandTimeout.Maximum)
                {
                    // Wraps the bar so it keeps moving past its range; with a Maximum of 30, tick
                    // 40 shows 10.
                    pbCommandTimeout.Value = _timeoutCount - pbCommandTimeout.Maximum;
                }
                else
                {
                    pbCommandTimeout.Value = _timeoutCount;
                }
            }
        }

        #region..........REQUIREMENT 5.10.....

        private void lvPermalogList_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // CurrentValue is the state before the click, so a box that is Checked now is being
            // cleared and updateList gets false; a box being ticked gets true. int.Parse throws if
            // the item text is not a number.
            if (e.CurrentValue == CheckState.Checked)
            {
                updateList(int.Parse(lvPermalogList.Items[e.Index].Text), false);
            }
            else
            {
                updateList(int.Parse(lvPermalogList.Items[e.Index].Text), true);
            }
        }

        /// <summary>
        /// Show the control's progress bar and increment it by one for each event tick.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tmrMultisetup_Tick(object sender, EventArgs e)
        {
            //Check if the reply arrived
            if (checkReplies())
            {
                // checkReplies is polled once per tick. When it returns true, the list view is
                // refreshed and the counter, progress bar, buttons and message are reset before
                // the timer stops.
                updateListView();
                repliesCount = 0;
                pbConnectionProgress.Value = 0;
                pbConnectionProgress.Visible = false;
                toggleButtonsStatus(true);
                lblDiscoverMessage.Text = CResourceHandler.Instance.NameText("P4_CommandComplete_Str");
                tmrMultisetup.Enabled = false;
            }
            else
            {
                if (repliesCount >= 60)
                {
                    // After 60 ticks without replies, multisetupTimeOut runs first and then the
                    // same refresh and reset as the success path, so the completion message is
                    // shown either way.
                    multisetupTimeOut();
                    updateListView();
                    repliesCount = 0;
                    pbConnectionProgress.Value = 0;
                    pbConnectionProgress.Visible = false;
                    toggleButtonsStatus(true);
                    lblDiscoverMessage.Text = CResourceHandler.Instance.NameText("P4_CommandComplete_Str");
                    tmrMultisetup.Enabled = false;
                }
                else
                {
                    pbConnectionProgress.Visible = true;
                    // The bar advances one step per waiting tick, in step with repliesCount.
                    pbConnectionProgress.Value = pbConnectionProgress.Value + 1;
                    repliesCount += 1;
                }
            }
        }


        /// <summary>
        /// Starts a multi-setup read through serial port.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <remarks>
        /// Requirements: 3.5.1
        /// </remarks>
        private void btnRead_Click(object sender, EventArgs e)
        {
            // Replies expected and messages are reset before validation, so even a rejected click
            // clears the old text.
            lblDiscoverMessage.Text = "";
            resetRepliesExpected();
            int _checkedItems = 0;
            lblUtilityMessage.Text = " ";
            //count logger selected
            for (int i = 0; i < _permalogList.Count; i++)
            {
                // The loop runs to _permalogList.Count but reads lvPermalogList items, so the two
                // collections need at least the same length. _loggerToSetup ends up holding the
                // last checked serial, which is the only one once the single-logger check below
                // passes.
                if (lvPermalogList.Items[i].Checked)
                {
                    _checkedItems++;
                    _loggerToSetup = lvPermalogList.Items[i].Text;
                }
            }

            if (_checkedItems < 1)
            {
                MessageBox.Show(CResourceHandler.Instance.NameText("P4_NoLoggerSelected_Str"));
                return;
            }
            else
            {
                // At least one of patrol window, RTC, logging days or lift-and-shift must be
                // ticked before anything is sent.
                if (!chkPatrolWindow.Checked && !chkRtc.Checked && !chkLoggingDays.Checked && !chkLiftAndShift.Checked)
                {
                    MessageBox.Show(CResourceHandler.Instance.NameText("P4_PleaseSelectAnOption_Str"));
                    return;
                }

                // Only one logger is allowed to be setup.
                if (_checkedItems > 1)
                {
                    MessageBox.Show(CResourceHandler.Instance.NameText("P4_MoreThanOneLogger_Str"));
                    return;
                }
            }
            // From here the request is committed: buttons are disabled and tmrTimeout restarts its
            // count at 0, which restores the UI after 55 ticks if nothing resets it sooner.
            toggleButtonsStatus(false);
            pbConnectionProgress.Value = 0;
            pbConnectionProgress.Visible = true;
            lblDiscoverMessage.Text = CResourceHandler.Instance.NameText("P4_ReqData_Str")+ " " + _loggerToSetup;
            lblTimeSetMessage.Text = "";
            lblSerialNumber.Text = "";
            lblLogDaysMessage.Text = "";
            Cursor.Current = Cursors.WaitCursor;
            tmrTimeout.Enabled = true;
            _timeoutCount = 0;
            //uncheck all
            for (int j = 0; j < lvPermalogList.Items.Count; j++)
                lvPermalogList.Items[j].Checked = false;

            // Every box is cleared before MultisetupRead, so the next request needs a fresh
            // selection, while _loggerToSetup still holds the chosen serial.
            MultisetupRead();
        }


        #endregion

        private void chkLoggingDays_Click(object sender, EventArgs e)
        {
            // Lift-and-shift cannot be combined with logging days or patrol window: ticking either
            // of those clears it, and ticking it clears both. None of the three handlers touches
            // RTC.
            if (chkLoggingDays.Checked)
                chkLiftAndShift.Checked = false;
        }

        private void chkPatrolWindow_Click(object sender, EventArgs e)
        {
            if (chkPatrolWindow.Checked)
                chkLiftAndShift.Checked = false;
        }

        private void chkLiftAndShift_Click(object sender, EventArgs e)
        {
            if (chkLiftAndShift.Checked)
            {
                chkLoggingDays.Checked = false;
                chkPatrolWindow.Checked = false;
            }
        }

        /// <summary>
        /// Sets the logging settings and the patrol windows to default values
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <remarks>
        /// 
        /// Requirements: 3.2.17, 3.2.22
        /// </remarks>
        private void btnSetDefault_Click(object sender, EventArgs e)
        {
            // Sized 30 so that indices 9 to 29 hold three patrol window bytes per day, starting
            // with Sunday. _setLoggingDays must be longer than 11 for its indices 9 to 11 to fit.
            byte[] _readSetting = new byte[30];
            byte[] _setLoggingDays = new byte[P4_INTERFACE_TIMEOUT];

            const int PATROLWINDOW_SUN_MSB_9 = 9;
            const int PATROLWINDOW_SUN_MID_10 = 10;
            const int PATROLWINDOW_SUN_LSB_11 = 11;
            const int PATROLWINDOW_MON_MSB_12 = 12;
            const int PATROLWINDOW_MON_MID_13 = 13;
            const int PATROLWINDOW_MON_LSB_14 = 14;
            const int PATROLWINDOW_TUE_MSB_15 = 15;
            const int PATROLWINDOW_TUE_MID_16 = 16;
            const int PATROLWINDOW_TUE_LSB_17 = 17;
            const int PATROLWINDOW_WED_MSB_18 = 18;
            const int PATROLWINDOW_WED_MID_19 = 19;
            const int PATROLWINDOW_WED_LSB_20 = 20;
            const int PATROLWINDOW_THU_MSB_21 = 21;
            const int PATROLWINDOW_THU_MID_22 = 22;
            const int PATROLWINDOW_THU_LSB_23 = 23;
            const int PATROLWINDOW_FRI_MSB_24 = 24;
            const int PATROLWINDOW_FRI_MID_25 = 25;
            const int PATROLWINDOW_FRI_LSB_26 = 26;
            const int PATROLWINDOW_SAT_MSB_27 = 27;
            const int PATROLWINDOW_SAT_MID_28 = 28;
            const int PATROLWINDOW_SAT_LSB_29 = 29;
            // These three reuse the numbers 9 to 11 taken by the Sunday window constants, but they
            // index the other array, so the two layouts don't overlap.
            const int LOGGINGSTARTTIME_9 = 9;
            const int LOGGINGDAYS_10 = 10;
            const int LEAKCONFIRMATIONDELAY_11 = 11;

            //( Sunday: no patrol window )
            _readSetting[PATROLWINDOW_SUN_MSB_9] = (byte)ePatrolWindows.NoPatrol;
            _readSetting[PATROLWINDOW_SUN_MID_10] = (byte)ePatrolWindows.NoPatrol;
            _readSetting[PATROLWINDOW_SUN_LSB_11] = (byte)ePatrolWindows.NoPatrol;

            //( Monday: default patrol window )
            _readSetting[PATROLWINDOW_MON_MSB_12] = (byte)ePatrolWindows.NoPatrol;
            // Weekdays get 0 in the first byte and 0xFF in the mid byte. The last byte is 1 unless
            // PplusSetupRestrictPatrol8hr is set, so an unrestricted day has nine bits set and a
            // restricted day has eight.
            _readSetting[PATROLWINDOW_MON_MID_13] = (byte)ePatrolWindows.PatrolDefaultMid;
            if (!CConfigPersisted.PplusSetupRestrictPatrol8hr)
            {
                _readSetting[PATROLWINDOW_MON_LSB_14] = (byte)ePatrolWindows.PatrolDefaultLSBNotLimited;
            }
            else
            {
                _readSetting[PATROLWINDOW_MON_LSB_14] = (byte)ePatrolWindows.NoPatrol;
            }


            //( Tuesday: default patrol window )
            _readSetting[PATROLWINDOW_TUE_MSB_15] = (byte)ePatrolWindows.NoPatrol;
            _readSetting[PATROLWINDOW_TUE_MID_16] = (byte)ePatrolWindows.PatrolDefaultMid;
            if (!CConfigPersisted.PplusSetupRestrictPatrol8hr)
            {
                _readSetting[PATROLWINDOW_TUE_LSB_17] = (byte)ePatrolWindows.PatrolDefaultLSBNotLimited;
            }
            else
            {
                _readSetting[PATROLWINDOW_TUE_LSB_17] = (byte)ePatrolWindows.NoPatrol;
            }

            //( Wednesday: default patrol window )
            _readSetting[PATROLWINDOW_WED_MSB_18] = (byte)ePatrolWindows.NoPatrol;
            _readSetting[PATROLWINDOW_WED_MID_19] = (byte)ePatrolWindows.PatrolDefaultMid;
            if (!CConfigPersisted.PplusSetupRestrictPatrol8hr)
            {
                _readSetting[PATROLWINDOW_WED_LSB_20] = (byte)ePatrolWindows.PatrolDefaultLSBNotLimited;
            }
            else
            {
                _readSetting[PATROLWINDOW_WED_LSB_20] = (byte)ePatrolWindows.NoPatrol;
            }

            //( Thursday: default patrol window )
            _readSetting[PATROLWINDOW_THU_MSB_21] = (byte)ePatrolWindows.NoPatrol;
            _readSetting[PATROLWINDOW_THU_MID_22] = (byte)ePatrolWindows.PatrolDefaultMid;
            if (!CConfigPersisted.PplusSetupRestrictPatrol8hr)
            {
                _readSetting[PATROLWINDOW_THU_LSB_23] = (byte)ePatrolWindows.PatrolDefaultLSBNotLimited;
            }
            else
            {
                _readSetting[PATROLWINDOW_THU_LSB_23] = (byte)ePatrolWindows.NoPatrol;
            }

            //( Friday: default patrol window )
            _readSetting[PATROLWINDOW_FRI_MSB_24] = (byte)ePatrolWindows.NoPatrol;
            _readSetting[PATROLWINDOW_FRI_MID_25] = (byte)ePatrolWindows.PatrolDefaultMid;
            if (!CConfigPersisted.PplusSetupRestrictPatrol8hr)
            {
                _readSetting[PATROLWINDOW_FRI_LSB_26] = (byte)ePatrolWindows.PatrolDefaultLSBNotLimited;
            }
            else
            {
                _readSetting[PATROLWINDOW_FRI_LSB_26] = (byte)ePatrolWindows.NoPatrol;
            }

            //( Saturday: no patrol window )
            _readSetting[PATROLWINDOW_SAT_MSB_27] = (byte)ePatrolWindows.NoPatrol;
            _readSetting[PATROLWINDOW_SAT_MID_28] = (byte)ePatrolWindows.NoPatrol;
            _readSetting[PATROLWINDOW_SAT_LSB_29] = (byte)ePatrolWindows.NoPatrol;

            // 0x7F is Sunday through Saturday OR'd together (0x1 + 0x2 + ... + 0x40), so by
            // default logging runs every day.
            _setLoggingDays[LOGGINGSTARTTIME_9] = (byte)P4_ConfigSettings.LoggingStartTime_Default;
            _setLoggingDays[LOGGINGDAYS_10] = (byte)P4_ConfigSettings.LoggingDays_Default;
            _setLoggingDays[LEAKCONFIRMATIONDELAY_11] = (byte)P4_ConfigSettings.LeakConfirmationDelayTime_Default;

            // The defaults go through ParseLoggingDays and ParsePatrolWindow rather than straight
            // into controls; nothing is sent to a logger here.
            ParseLoggingDays(_setLoggingDays);
            ParsePatrolWindow(_readSetting);
        }

        /// <summary>
        /// make sure the combo of delay time only appear values that can be handle
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbLogStartTime_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Keeps the current delay choice before the list is rebuilt, so it can be restored and
            // clamped to the new length.
            int _selectedIndex = cbLeakConfTimeHour.SelectedIndex;

            // The count is read once and the front element removed that many times, which empties
            // the same list instance.
            int _count = _comboConfDelayValues.Count;
            for (int i = 0; i < _count; i++)
            {
                _comboConfDelayValues.RemoveAt(0);
            }
            // the later the logging start time, the fewer delay values are available
            if (cbLogStartTimeHour.SelectedIndex == 20 && cbLogStartTimeMinutes.SelectedIndex == 0)
            {
                // With start hour index 20, 21, 22 or 23 and minutes index 0, the list shrinks to
                // 4, 3, 2 or 1 delays; any other time, including those hours with nonzero minutes,
                // offers all 5. Each stored value is four times its label, so "3" is 0x0C and "5"
                // is 0x14.
                _comboConfDelayValues.Add(new ComboValueData("1", 0x04));
                _comboConfDelayValues.Add(new ComboValueData("2", 0x08));
                _comboConfDelayValues.Add(new ComboValueData("3", 0x0C));
                _comboConfDelayValues.Add(new ComboValueData("4", 0x10));

                // Clamps to the last remaining entry: a previous choice at index 4 ("5") becomes
                // index 3 ("4").
                if (_selectedIndex > 3)
                    _selectedIndex = 3;
            }
            else
            {
                if (cbLogStartTimeHour.SelectedIndex == 21 && cbLogStartTimeMinutes.SelectedIndex == 0)
                {
                    _comboConfDelayValues.Add(new ComboValueData("1", 0x04));
                    _comboConfDelayValues.Add(new ComboValueData("2", 0x08));
                    _comboConfDelayValues.Add(new ComboValueData("3", 0x0C));

                    if (_selectedIndex > 2)
                        _selectedIndex = 2;
                }
                else
                {
                    if (cbLogStartTimeHour.SelectedIndex == 22 && cbLogStartTimeMinutes.SelectedIndex == 0)
                    {
                        _comboConfDelayValues.Add(new ComboValueData("1", 0x04));
                        _comboConfDelayValues.Add(new ComboValueData("2", 0x08));

                        if (_selectedIndex > 1)
                            _selectedIndex = 1;
                    }
                    else
                    {
                        if (cbLogStartTimeHour.SelectedIndex == 23 && cbLogStartTimeMinutes.SelectedIndex == 0)
                        {

                            _comboConfDelayValues.Add(new ComboValueData("1", 0x04));
                            // Only one entry remains, so the choice is forced to it.
                            _selectedIndex = 0;
                        }
                        else
                        {
                            _comboConfDelayValues.Add(new ComboValueData("1", 0x04));
                            _comboConfDelayValues.Add(new ComboValueData("2", 0x08));
                            _comboConfDelayValues.Add(new ComboValueData("3", 0x0C));
                            _comboConfDelayValues.Add(new ComboValueData("4", 0x10));
                            // No clamp is needed here because all five indices stay valid; a
                            // previous -1 stays -1 and leaves nothing selected.
                            _comboConfDelayValues.Add(new ComboValueData("5", 0x14));
                        }
                    }
                }
            }

            // DataSource is set to null before a new array is assigned so that the combo binds to
            // the rebuilt entries.
            cbLeakConfTimeHour.DataSource = null;
            cbLeakConfTimeHour.DataSource = _comboConfDelayValues.ToArray();
            cbLeakConfTimeHour.DisplayMember = "ValueName";
            // The selection is set after DisplayMember, so the kept or clamped index applies to
            // the new list.
            cbLeakConfTimeHour.SelectedIndex = _selectedIndex;
        }

        /// <summary>
        /// Deletes the PPlusLEDStatus.xml file
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <remarks>
        /// This function deletes the PPlusLEDStatus.xml file after confirming with the user.
        /// It also clears the retrieved LED status from the table.
        /// 
        /// Requirements: 3.2.18
        /// </remarks>
        private void btnDeleteLogs_Click(object sender, EventArgs e)
        {
            XmlSerializer _serializer =
                new XmlSerializer(typeof(List<frmPatrol.PermalogLEDStatus>));

            // The file is looked up in the directory taken from the executing assembly's CodeBase.
            string _path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
            string _fileToDelete = _path + "\\PPlusLEDStatus.xml";

            FileInfo _fi = new FileInfo(_fileToDelete);

            // If the file is absent nothing happens, and the in-memory stack and the list view are
            // not cleared either.
            if (_fi.Exists)
            {
                // Yes/No prompt with Yes as the default button; only Yes deletes anything.
                DialogResult _deleteDialog = MessageBox.Show(CResourceHandler.Instance.NameText("Gen_Del_Logs_Msg"),
                    CResourceHandler.Instance.NameText("P4_LogFile_Str"),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);

                if (_deleteDialog == DialogResult.Yes)
                {
                    // After the delete, _stackLEDStatusLogs and lvStatusLogs are emptied so the
                    // table no longer shows entries from the removed file.
                    File.Delete(_fileToDelete);

                    _stackLEDStatusLogs.Clear();
                    lvStatusLogs.Items.Clear();
                }
            }
        }   


        /// <summary>
        /// Manage the button save level and spread
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSaveLevAndSp_Click(object sender, EventArgs e)
        {
            // Saving happens only when level, leak and spread all hold text; otherwise the click
            // does nothing and shows no message.
            if (_tempLevel.Length >0 && _tempLeak.Length > 0 && _tempSpread.Length >0)
            {
                SaveLevelAndSpread();            
            }
        }

        /// <summary>
        /// Enable or disable the send button depend of the selected option
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbP4Commands_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Send is only ever enabled here; an index of -1 leaves it as it was.
            if (cbP4Commands.SelectedIndex != -1)
            {
                btnSend.Enabled = true;
            }

            // The selected item is compared with the localized command names, so the
            // signal-to-file box shows only for histogram download and sensor check in the current
            // language.
            if (CResourceHandler.Instance.NameText("P4_DownloadHistogram_Str").Equals(cbP4Commands.SelectedItem) || CResourceHandler.Instance.NameText("P4_SensorCheck_Str").Equals(cbP4Commands.SelectedItem))
            {
                cbSignalToFile.Visible = true;
            }
            else
            {
                cbSignalToFile.Visible = false;
            }
        }

        private void cbEconMode_CheckStateChanged(object sender, EventArgs e)
        {
            // Passes the box's checked state straight on to SetEconModeControls.
            if (cbEconMode.Checked)
                this.SetEconModeControls(true);
            else
                this.SetEconModeControls(false);
        }

      
           # endregion

    }
}
