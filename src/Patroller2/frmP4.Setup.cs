/*
 * Carries the setup-tab logic of frmP4 for the logger whose serial number is held in
 * _loggerToSetup. The write paths turn control states into binary frames and pass them to
 * CMessageInterface only while it reports a connection. Each frame starts with 'z', a command byte
 * and the low three bytes of the serial number. The parse paths unpack reply bytes from offset 9
 * into the logging-day and date controls. The 24 hour checkboxes are copied to and from
 * BitVector32 fields, with an optional 8- or 9-hour limit applied on both trips, and CommandCentre
 * routes button actions to these senders. ReadAppAssemblyVersion must run first, because it sets
 * the flag without which the GMT offset read and write do nothing.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using System.Collections.Specialized;
using Patroller2;
using System.Collections.Generic;
using Patroller2.Properties;
using System.Reflection;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Data.SqlServerCe;

namespace Patroller2
{
    public partial class frmP4 : Form
    {
        /// <summary>
        /// Builds and sends the patrol-window frame: an 8-byte header followed by seven 3-byte day
        /// slots, Sunday first, each holding the low 24 bits of an hour bit vector in big-endian
        /// order. Which vectors fill the slots depends on the selected radio button, and the frame
        /// goes out only when connected.
        /// </summary>
        private void SetPatrolWindow()
        {
            int i = 0;
            // 29 bytes is the 8-byte header plus 21 payload bytes for seven days; slots that no
            // branch writes stay zero, so if no radio button is checked an all-zero window is
            // sent.
            byte[] cmd = new byte[29];
            try
            {
                cmd[0] = (byte)'z';
                cmd[1] = 202;
                // Int32.Parse throws ArgumentNullException when no logger is selected, and the
                // catch below turns that into a "not selected" message before any frame is
                // written.
                int serialNumber = Int32.Parse(_loggerToSetup);
                // Only the low three bytes of the serial number are sent, high byte first; for
                // example 123456 = 0x01E240 becomes 0x01, 0xE2, 0x40.
                cmd[2] = (byte)((serialNumber & 0x00FF0000) >> 16);
                cmd[3] = (byte)((serialNumber & 0x0000FF00) >> 8);
                cmd[4] = (byte)(serialNumber & 0x000000FF);
                // Bytes 5 to 7 follow the same pattern as the GMT-offset write, which also uses
                // command 202: an item number, then a two-byte count equal to the payload length
                // (0, 21 here for the seven 3-byte slots).
                cmd[5] = 2;
                cmd[6] = 0;
                cmd[7] = 21;
                // Any single-day radio button means every day is sent from its own stored vector,
                // not only the selected day, so edits held for other days are sent at the same
                // time.
                if (rbSunday.Checked || rbMon.Checked || rbTue.Checked
                            || rbWed.Checked || rbThu.Checked || rbFri.Checked || rbSat.Checked)
                {
                    // Bits 24 to 31 of each BitVector32 are dropped; only the 24 hour bits are
                    // sent.
                    cmd[8] = (byte)((_bvSun.Data & 0x00FF0000) >> 16);
                    cmd[9] = (byte)((_bvSun.Data & 0x0000FF00) >> 8);
                    cmd[10] = (byte)(_bvSun.Data & 0x000000FF);
                    cmd[11] = (byte)((_bvMon.Data & 0x00FF0000) >> 16);
                    cmd[12] = (byte)((_bvMon.Data & 0x0000FF00) >> 8);
                    cmd[13] = (byte)(_bvMon.Data & 0x000000FF);
                    cmd[14] = (byte)((_bvTue.Data & 0x00FF0000) >> 16);
                    cmd[15] = (byte)((_bvTue.Data & 0x0000FF00) >> 8);
                    cmd[16] = (byte)(_bvTue.Data & 0x000000FF);
                    cmd[17] = (byte)((_bvWed.Data & 0x00FF0000) >> 16);
                    cmd[18] = (byte)((_bvWed.Data & 0x0000FF00) >> 8);
                    cmd[19] = (byte)(_bvWed.Data & 0x000000FF);
                    cmd[P4_INTERFACE_TIMEOUT] = (byte)((_bvThu.Data & 0x00FF0000) >> 16);
                    cmd[21] = (byte)((_bvThu.Data & 0x0000FF00) >> 8);
                    cmd[22] = (byte)(_bvThu.Data & 0x000000FF);
                    cmd[23] = (byte)((_bvFri.Data & 0x00FF0000) >> 16);
                    cmd[24] = (byte)((_bvFri.Data & 0x0000FF00) >> 8);
                    cmd[HISTO2_INDEX] = (byte)(_bvFri.Data & 0x000000FF);
                    cmd[26] = (byte)((_bvSat.Data & 0x00FF0000) >> 16);
                    cmd[27] = (byte)((_bvSat.Data & 0x0000FF00) >> 8);
                    cmd[28] = (byte)(_bvSat.Data & 0x000000FF);
                }
                else if (rbMonToFri.Checked)
                {
                    // Weekday mode sends Sunday as all zeros, so no patrol hours are sent for that
                    // day.
                    cmd[8] = 0;
                    cmd[9] = 0;
                    cmd[10] = 0;
                    i = 11;
                    // The loop starts at 11 and writes the Monday to Friday slots at 11, 14, 17,
                    // 20 and 23, all from the same vector; it stops once i reaches 26.
                    for (; i < 24; i += 3)
                    {
                        cmd[i] = (byte)((_bvMonToFri.Data & 0x00FF0000) >> 16);
                        cmd[i + 1] = (byte)((_bvMonToFri.Data & 0x0000FF00) >> 8);
                        cmd[i + 2] = (byte)(_bvMonToFri.Data & 0x000000FF);
                    }
                    // Saturday, the last slot (26 to 28), is also zeroed in weekday mode.
                    cmd[26] = 0;
                    cmd[27] = 0;
                    cmd[28] = 0;
                }
                else if (rbAll.Checked)
                {
                    // Seven passes (i = 8, 11, ... 26) copy the one shared vector into every day
                    // slot, filling all 21 payload bytes.
                    for (i = 8; i < 29; i += 3)
                    {
                        cmd[i] = (byte)((_bvAll.Data & 0x00FF0000) >> 16);
                        cmd[i + 1] = (byte)((_bvAll.Data & 0x0000FF00) >> 8);
                        cmd[i + 2] = (byte)(_bvAll.Data & 0x000000FF);
                    }
                }
                // The status label and the pending _setupMessage are updated only when the frame
                // is actually written; while disconnected the method returns silently.
                if (CMessageInterface.Instance.ConnectionStatus)
                {
                    lblSerialNumber.Text = _loggerToSetup + " " + CResourceHandler.Instance.NameText("P4_PatrolWndSent_Msg");
                    _setupMessage = CResourceHandler.Instance.NameText("P4_PatrolWndSet_Msg");
                    CMessageInterface.Instance.Write(cmd);
                }
            }
            catch (ArgumentNullException)
            {
                // Reached when _loggerToSetup is null.
                MessageBox.Show(CResourceHandler.Instance.NameText("P4_NotSelected_Msg"));
            }
        }

        /// <summary>
        /// Unpacks a logging-days reply into the controls, starting at byte 9: a start-time byte, a
        /// weekday bitmask and a leak-confirmation delay byte. Both time bytes encode hour * 4 +
        /// quarter, so each divides by 4 for the hour index and takes the remainder for the minutes
        /// index.
        /// </summary>
        private void ParseLoggingDays(byte[] data)
        {
            int i = 9;
            // Example: a byte of 9 gives hour index 2 and minutes index 1.
            cbLogStartTimeHour.SelectedIndex = data[i] / 4;
            cbLogStartTimeMinutes.SelectedIndex = data[i] % 4;
            // Bit 0 is Sunday through bit 6 for Saturday; each masked int is compared with the
            // same int value, so a set bit checks the box.
            chkSun.Checked = Object.Equals(data[i + 1] & 0x01, 1);
            chkMon.Checked = Object.Equals(data[i + 1] & 0x02, 2);
            chkTue.Checked = Object.Equals(data[i + 1] & 0x04, 4);
            chkWed.Checked = Object.Equals(data[i + 1] & 0x08, 8);
            chkThu.Checked = Object.Equals(data[i + 1] & 0x10, 16);
            chkFri.Checked = Object.Equals(data[i + 1] & 0x20, 32);
            chkSat.Checked = Object.Equals(data[i + 1] & 0x40, 64);
            byte lkTemp = data[i + 2];
            // A zero delay is reported to the user, but parsing carries on with it.
            if (lkTemp == 0)
            {
                MessageBox.Show(CResourceHandler.Instance.NameText("P4_LkConfDelayError_Str"));
            }
            // This index is one less than the quotient, so a byte of 5 selects hour index 0 and
            // minutes index 1, and a byte of 0 gives -1, which clears the hour selection.
            cbLeakConfTimeHour.SelectedIndex = (data[i + 2] / 4) - 1;
            cbLeakConfTimeMinutes.SelectedIndex = data[i + 2] % 4;
            return;
        }

        /// <summary>
        /// Decodes the logger clock from reply bytes 9 to 13 into dtpDate, using the same bit
        /// layout that SetTime packs into command bytes 5 to 9.
        /// </summary>
        private void ParseRTC(byte[] data)
        {
            try
            {
                const byte MASK_SECONDS = 0x3F;
                // Seconds take the low 6 bits of byte 9.
                int seconds = (data[9] & MASK_SECONDS);
                const byte MASK_MINUTES_LOW = 0xC0;
                const byte MASK_MINUTES_HIGH = 0x0F;
                // Minutes are split: their low 2 bits are bits 6 and 7 of byte 9, and their upper
                // 4 bits are the low nibble of byte 10.
                int minutes = ((data[9] & MASK_MINUTES_LOW) >> 6) | ((data[10] & MASK_MINUTES_HIGH) << 2);
                const byte MASK_HOUR_LOW = 0xF0;
                const byte MASK_HOUR_HIGH = 0x01;
                // Hours take the high nibble of byte 10 plus bit 0 of byte 11 as the fifth bit;
                // bits 1 to 3 of byte 11, where SetTime puts the weekday, are not read back.
                int hours = ((data[10] & MASK_HOUR_LOW) >> 4) | ((data[11] & MASK_HOUR_HIGH) << 4);
                const byte MASK_DATE_LOW = 0xF0;
                const byte MASK_DATE_HIGH = 0x01;
                // Day of month takes the high nibble of byte 11 plus bit 0 of byte 12.
                int date = ((data[11] & MASK_DATE_LOW) >> 4) | ((data[12] & MASK_DATE_HIGH) << 4);
                const byte MASK_MONTH = 0x1E;
                int month = (data[12] & MASK_MONTH) >> 1;
                const byte MASK_YEAR_LOW = 0xE0;
                // The year is stored as an offset from 2000: 3 bits at the top of byte 12 and the
                // rest in byte 13.
                int year = ((data[12] & MASK_YEAR_LOW) >> 5) | (data[13] << 3);
                // Example: bytes 9 and 10 of 69 and 233 decode to 5 seconds, 1 | (9 << 2) = 37
                // minutes and 14 hours, giving 14:37:05. A field out of range (for instance month
                // 0) makes the DateTime constructor throw ArgumentOutOfRangeException, and the
                // empty catch leaves dtpDate unchanged.
                System.DateTime dateTime = new DateTime(year + 2000, month, date, hours, minutes, seconds);
                dtpDate.Value = dateTime;
            }
            catch (ArgumentOutOfRangeException)
            {
            }
        }

        /// <summary>
        /// Shows one day's hour vector in the 24 checkboxes, then applies any configured daily
        /// limit so unchecked boxes are disabled once the limit is reached.
        /// </summary>
        private void SetPatrolWindowCheckBoxes(BitVector32 data)
        {
            cb1AM.Checked = data[bit1AM];
            cb2AM.Checked = data[bit2AM];
            cb3AM.Checked = data[bit3AM];
            cb4AM.Checked = data[bit4AM];
            cb5AM.Checked = data[bit5AM];
            cb6AM.Checked = data[bit6AM];
            cb7AM.Checked = data[bit7AM];
            cb8AM.Checked = data[bit8AM];
            cb9AM.Checked = data[bit9AM];
            cb10AM.Checked = data[bit10AM];
            cb11AM.Checked = data[bit11AM];
            cb12AM.Checked = data[bit12AM];
            cb1PM.Checked = data[bit1PM];
            cb2PM.Checked = data[bit2PM];
            cb3PM.Checked = data[bit3PM];
            cb4PM.Checked = data[bit4PM];
            cb5PM.Checked = data[bit5PM];
            cb6PM.Checked = data[bit6PM];
            cb7PM.Checked = data[bit7PM];
            cb8PM.Checked = data[bit8PM];
            cb9PM.Checked = data[bit9PM];
            cb10PM.Checked = data[bit10PM];
            cb11PM.Checked = data[bit11PM];
            cb12PM.Checked = data[bit12PM];
            // The 8-hour setting takes precedence; the 9-hour limit applies only when the 8-hour
            // one is off.
            if (CConfigPersisted.PplusSetupRestrictPatrol8hr)
            {
                RestrictPatrolWindowTo_X_hourPerDay(8);
            }
            else if (CConfigPersisted.PplusSetupRestrictPatrol9hr)
            {
                RestrictPatrolWindowTo_X_hourPerDay(9);
            }
            return;
        }

        /// <summary>
        /// Copies the 24 checkbox states into the given vector. BitVector32 is a struct, so it is
        /// passed by ref to make the change reach the caller's field.
        /// </summary>
        private void SetPWData(ref BitVector32 pwData)
        {
            // The limit is applied before copying, so the checkboxes' enabled states are refreshed
            // for the current count; it disables boxes but never unchecks any, so the copied bits
            // are exactly what the user left checked.
            if (CConfigPersisted.PplusSetupRestrictPatrol8hr)
            {
                RestrictPatrolWindowTo_X_hourPerDay(8);
            }
            else if (CConfigPersisted.PplusSetupRestrictPatrol9hr)
            {
                RestrictPatrolWindowTo_X_hourPerDay(9);
            }
            pwData[bit1AM] = cb1AM.Checked;
            pwData[bit2AM] = cb2AM.Checked;
            pwData[bit3AM] = cb3AM.Checked;
            pwData[bit4AM] = cb4AM.Checked;
            pwData[bit5AM] = cb5AM.Checked;
            pwData[bit6AM] = cb6AM.Checked;
            pwData[bit7AM] = cb7AM.Checked;
            pwData[bit8AM] = cb8AM.Checked;
            pwData[bit9AM] = cb9AM.Checked;
            pwData[bit10AM] = cb10AM.Checked;
            pwData[bit11AM] = cb11AM.Checked;
            pwData[bit12AM] = cb12AM.Checked;
            pwData[bit1PM] = cb1PM.Checked;
            pwData[bit2PM] = cb2PM.Checked;
            pwData[bit3PM] = cb3PM.Checked;
            pwData[bit4PM] = cb4PM.Checked;
            pwData[bit5PM] = cb5PM.Checked;
            pwData[bit6PM] = cb6PM.Checked;
            pwData[bit7PM] = cb7PM.Checked;
            pwData[bit8PM] = cb8PM.Checked;
            pwData[bit9PM] = cb9PM.Checked;
            pwData[bit10PM] = cb10PM.Checked;
            pwData[bit11PM] = cb11PM.Checked;
            pwData[bit12PM] = cb12PM.Checked;
            return;
        }

        /// <summary>
        /// Sends a set-clock frame (command 208) holding either the handheld's current time or the
        /// picker's value, packed into bytes 5 to 9 in the layout ParseRTC reads back.
        /// </summary>
        private void SetTime(bool now)
        {
            System.DateTime dTime;
            if (now)
            {
                dTime = System.DateTime.Now;
            }
            else
            {
                dTime = dtpDate.Value;
            }
            int sec = dTime.Second;
            int mins = dTime.Minute;
            int hrs = dTime.Hour;
            // DayOfWeek counts Sunday as 0, so the weekday fits the 3 bits it gets in byte 7.
            int day = (int)dTime.DayOfWeek;
            int date = dTime.Day;
            int month = dTime.Month;
            // Only the offset from 2000 is sent; ParseRTC adds 2000 back.
            int year = dTime.Year - 2000;
            try
            {
                byte[] cmd = new byte[10];
                cmd[0] = (byte)'z';
                cmd[1] = 208;
                int serialNumber = Int32.Parse(_loggerToSetup);
                cmd[2] = (byte)((serialNumber & 0x00FF0000) >> 16);
                cmd[3] = (byte)((serialNumber & 0x0000FF00) >> 8);
                cmd[4] = (byte)(serialNumber & 0x000000FF);
                // Byte 5: seconds in bits 0 to 5 and the two low minute bits in bits 6 and 7. For
                // 14:37:05 this is 5 | (1 << 6) = 69.
                cmd[5] = (byte)(sec & 0x3F);
                cmd[5] |= (byte)((mins & 0x03) << 6);
                // Byte 6: minute bits 2 to 5 in the low nibble and the hour's low nibble on top;
                // for 14:37 this is 9 | (14 << 4) = 233.
                cmd[6] = (byte)((mins & 0x3C) >> 2);
                cmd[6] |= (byte)((hrs & 0x0F) << 4);
                // Byte 7: hour bit 4 in bit 0, weekday in bits 1 to 3 and the day-of-month low
                // nibble in bits 4 to 7.
                cmd[7] = (byte)((hrs & 0x10) >> 4);
                cmd[7] |= (byte)((day & 0x07) << 1);
                cmd[7] |= (byte)((date & 0x0F) << 4);
                // Byte 8: day-of-month bit 4, month in bits 1 to 4 and the low 3 year-offset bits
                // in bits 5 to 7.
                cmd[8] = (byte)((date & 0x10) >> 4);
                cmd[8] |= (byte)((month & 0x0F) << 1);
                cmd[8] |= (byte)((year & 0x07) << 5);
                // Byte 9 holds the remaining year-offset bits.
                cmd[9] = (byte)(year >> 3);

                // As with the other senders, nothing is written and no message is shown when the
                // interface is not connected.
                if (CMessageInterface.Instance.ConnectionStatus)
                {
                    CMessageInterface.Instance.Write(cmd);
                }
            }
            catch (ArgumentNullException)
            {
                MessageBox.Show(CResourceHandler.Instance.NameText("P4_NotSelected_Msg"));
            }
        }

        /// <summary>
        /// Sends three requests in a row for the selected logger: patrol window, logging days and
        /// clock. The replies are handled elsewhere and fill the tabs through the parse methods.
        /// </summary>
        private void RequestData()
        {
            RequestPatrolWindow(_loggerToSetup);
            RequestLoggingDays(_loggerToSetup);
            RequestRTC(_loggerToSetup);
        }

        /// <summary>
        /// Central dispatcher for setup actions. It runs only while connected, and otherwise shows
        /// a not-connected message. Every command first starts the one-second interface-timeout
        /// timer with its counter reset, so even RequestTime and SetRTC, which do nothing else
        /// here, start that timer.
        /// </summary>
        private void CommandCentre(Commands commandType)
        {
            if (CMessageInterface.Instance.ConnectionStatus)
            {
                Cursor.Current = Cursors.WaitCursor;
                tmrInterfaceTimeout.Interval = 1000;
                tmrInterfaceTimeout.Enabled = true;
                _timeoutInterfaceCount = 0;
                int i;
                switch (commandType)
                {
                    case Commands.RequestTime:
                        break;
                    case Commands.SetRTC:
                        break;
                    case Commands.Discover:
                        lvPermalogList.Enabled = true;
                        SendDiscoverP4();
                        break;
                    case Commands.Edit:
                        // Edit needs a selected logger: it clears the status labels, starts the
                        // separate reply timeout with its own counter reset and then requests the
                        // three data sets.
                        if (_loggerToSetup != null)
                        {
                            pbConnectionProgress.Visible = true;
                            lblDiscoverMessage.Text = CResourceHandler.Instance.NameText("P4_ReqData_Str") + " " + _loggerToSetup;
                            lblTimeSetMessage.Text = "";
                            lblSerialNumber.Text = "";
                            lblLogDaysMessage.Text = "";
                            Cursor.Current = Cursors.WaitCursor;
                            tmrTimeout.Enabled = true;
                            _timeoutCount = 0;
                            RequestData();
                        }
                        else
                        {
                            MessageBox.Show(CResourceHandler.Instance.NameText("P4_NotSelected_Msg"));
                        }
                        break;
                    case Commands.Sleep:
                        // Sleep is sent separately to each logger ticked in _permalogList, using
                        // its serial number as text; with none ticked nothing is sent.
                        for (i = 0; i < _permalogList.Count; i++)
                        {
                            if (_permalogList[i].isChecked)
                            {
                                SetLoggerToSleep(_permalogList[i].SerialNumber.ToString());
                            }
                        }
                        break;
                    case Commands.LoggingDays:
                        SetLoggingDays();
                        break;
                    case Commands.PatrolWindow:
                        SetPatrolWindow();
                        break;
                    case Commands.SensorCheckOn:
                        // If sound checking is already on, only a new signal-level request is
                        // made; otherwise audio checking is enabled first. In both cases
                        // tmrSendCommand is started and _receivedSignal is cleared so a new reply
                        // can be detected.
                        if (_soundCheckEnabled) 
                        {
                            lblUtilityMessage.Text = "";
                            _receivedSignal = false;
                            RequestSignalLevel();
                            tmrSendCommand.Enabled = true;
                        }
                        else 
                        {
                            Cursor.Current = Cursors.WaitCursor;
                            EnableAudioCheck(true);
                            lblUtilityMessage.Text = "";
                            _receivedSignal = false;
                            RequestSignalLevel();
                            tmrSendCommand.Enabled = true;
                        }
                        break;
                    case Commands.SensorCheckOff:
                        Cursor.Current = Cursors.WaitCursor;
                        // The periodic send timer is stopped before audio checking is turned off,
                        // so no further signal requests follow the stop.
                        tmrSendCommand.Enabled = false;
                        EnableAudioCheck(false);
                        break;
                    case Commands.DownloadHisto:
                        // Old histogram entries are cleared before the request so new data is not
                        // added to a previous download.
                        _histoArray.Clear();
                        Cursor.Current = Cursors.WaitCursor;
                        tmrSendCommand.Enabled = false;
                        RequestHistogram();
                        break;
                    default:
                        break;
                }
            }
            else
            {
                MessageBox.Show(CResourceHandler.Instance.NameText("Msg_Not_Connected"));
            }
        }

        /// <summary>
        /// Switches between econ mode, which locks the setup controls to fixed values, and normal
        /// mode, which unlocks them and clears the choices.
        /// </summary>
        private void SetEconModeControls(bool econMode)
        {
            if (econMode)
            {
                //Disable Read/Write options
                chkPatrolWindow.Enabled = false;
                chkLoggingDays.Enabled = false;
                chkRtc.Enabled = false;
                chkSleep.Enabled = false;
                chkLiftAndShift.Enabled = false;
                btnRead.Enabled = false;
                chkPatrolWindow.Checked = false;
                chkLoggingDays.Checked = false;
                chkRtc.Checked = false;
                chkSleep.Checked = false;
                chkLiftAndShift.Checked = false;
                //Disable patrol window options
                rbSunday.Enabled = false;
                rbMon.Enabled = false;
                rbTue.Enabled = false;
                rbWed.Enabled = false;
                rbThu.Enabled = false;
                rbFri.Enabled = false;
                rbSat.Enabled = false;
                rbMonToFri.Enabled = false;
                rbAll.Enabled = false;
                cb12AM.Enabled = false;
                cb1AM.Enabled = false;
                cb2AM.Enabled = false;
                cb3AM.Enabled = false;
                cb4AM.Enabled = false;
                cb5AM.Enabled = false;
                cb6AM.Enabled = false;
                cb7AM.Enabled = false;
                cb8AM.Enabled = false;
                cb9AM.Enabled = false;
                cb10AM.Enabled = false;
                cb11AM.Enabled = false;
                cb12PM.Enabled = false;
                cb1PM.Enabled = false;
                cb2PM.Enabled = false;
                cb3PM.Enabled = false;
                cb4PM.Enabled = false;
                cb5PM.Enabled = false;
                cb6PM.Enabled = false;
                cb7PM.Enabled = false;
                cb8PM.Enabled = false;
                cb9PM.Enabled = false;
                cb10PM.Enabled = false;
                cb11PM.Enabled = false;
                // Econ mode sets every hour checkbox, every logging day, the first index for both
                // leak-confirmation lists, and start hour index 2 with minutes index 0.
                cb12AM.Checked = true;
                cb1AM.Checked = true;
                cb2AM.Checked = true;
                cb3AM.Checked = true;
                cb4AM.Checked = true;
                cb5AM.Checked = true;
                cb6AM.Checked = true;
                cb7AM.Checked = true;
                cb8AM.Checked = true;
                cb9AM.Checked = true;
                cb10AM.Checked = true;
                cb11AM.Checked = true;
                cb12PM.Checked = true;
                cb1PM.Checked = true;
                cb2PM.Checked = true;
                cb3PM.Checked = true;
                cb4PM.Checked = true;
                cb5PM.Checked = true;
                cb6PM.Checked = true;
                cb7PM.Checked = true;
                cb8PM.Checked = true;
                cb9PM.Checked = true;
                cb10PM.Checked = true;
                cb11PM.Checked = true;
                //Disable logging days options
                cbLogStartTimeHour.Enabled = false;
                cbLogStartTimeMinutes.Enabled = false;
                cbLeakConfTimeHour.Enabled = false;
                cbLeakConfTimeMinutes.Enabled = false;
                chkSun.Enabled = false;
                chkMon.Enabled = false;
                chkTue.Enabled = false;
                chkWed.Enabled = false;
                chkThu.Enabled = false;
                chkFri.Enabled = false;
                chkSat.Enabled = false;
                chkSun.Checked = true;
                chkMon.Checked = true;
                chkTue.Checked = true;
                chkWed.Checked = true;
                chkThu.Checked = true;
                chkFri.Checked = true;
                chkSat.Checked = true;
                cbLogStartTimeHour.SelectedIndex = 2; //2am start time
                cbLogStartTimeMinutes.SelectedIndex = 0; //2am start time
                cbLeakConfTimeHour.SelectedIndex = 0;
                cbLeakConfTimeMinutes.SelectedIndex = 0;
                // rbAll is selected and the all-hours state is copied into _bvAll, so a later
                // patrol-window send in this mode carries all 24 hours for every day.
                rbAll.Checked = true;
                SetPWData(ref _bvAll);
            }
            else
            {
                chkPatrolWindow.Enabled = true;
                chkLoggingDays.Enabled = true;
                chkRtc.Enabled = true;
                chkSleep.Enabled = true;
                btnEdit.Enabled = true;
                btnRead.Enabled = true;
                chkLiftAndShift.Enabled = true;
                rbSunday.Enabled = true;
                rbMon.Enabled = true;
                rbTue.Enabled = true;
                rbWed.Enabled = true;
                rbThu.Enabled = true;
                rbFri.Enabled = true;
                rbSat.Enabled = true;
                rbMonToFri.Enabled = true;
                rbAll.Enabled = true;
                cb12AM.Enabled = true;
                cb1AM.Enabled = true;
                cb2AM.Enabled = true;
                cb3AM.Enabled = true;
                cb4AM.Enabled = true;
                cb5AM.Enabled = true;
                cb6AM.Enabled = true;
                cb7AM.Enabled = true;
                cb8AM.Enabled = true;
                cb9AM.Enabled = true;
                cb10AM.Enabled = true;
                cb11AM.Enabled = true;
                cb12PM.Enabled = true;
                cb1PM.Enabled = true;
                cb2PM.Enabled = true;
                cb3PM.Enabled = true;
                cb4PM.Enabled = true;
                cb5PM.Enabled = true;
                cb6PM.Enabled = true;
                cb7PM.Enabled = true;
                cb8PM.Enabled = true;
                cb9PM.Enabled = true;
                cb10PM.Enabled = true;
                cb11PM.Enabled = true;
                cb12AM.Checked = false;
                cb1AM.Checked = false;
                cb2AM.Checked = false;
                cb3AM.Checked = false;
                cb4AM.Checked = false;
                cb5AM.Checked = false;
                cb6AM.Checked = false;
                cb7AM.Checked = false;
                cb8AM.Checked = false;
                cb9AM.Checked = false;
                cb10AM.Checked = false;
                cb11AM.Checked = false;
                cb12PM.Checked = false;
                cb1PM.Checked = false;
                cb2PM.Checked = false;
                cb3PM.Checked = false;
                cb4PM.Checked = false;
                cb5PM.Checked = false;
                cb6PM.Checked = false;
                cb7PM.Checked = false;
                cb8PM.Checked = false;
                cb9PM.Checked = false;
                cb10PM.Checked = false;
                cb11PM.Checked = false;
                cbLogStartTimeHour.Enabled = true;
                cbLogStartTimeMinutes.Enabled = true;
                cbLeakConfTimeHour.Enabled = true;
                cbLeakConfTimeMinutes.Enabled = true;
                chkSun.Enabled = true;
                chkMon.Enabled = true;
                chkTue.Enabled = true;
                chkWed.Enabled = true;
                chkThu.Enabled = true;
                chkFri.Enabled = true;
                chkSat.Enabled = true;
                chkSun.Checked = false;
                chkMon.Checked = false;
                chkTue.Checked = false;
                chkWed.Checked = false;
                chkThu.Checked = false;
                chkFri.Checked = false;
                chkSat.Checked = false;
                // Leaving econ mode unchecks every hour and day box and selects Monday. The stored
                // bit vectors are not touched here.
                rbMon.Checked = true;
            }
        }

        /// <summary>
        /// Writes the collected level, spread and leak readings for the selected logger to a CSV
        /// file under My Documents, asking before it overwrites a file that already exists.
        /// </summary>
        private void SaveLevelAndSpread()
        {
            try
            {
                var sb = new StringBuilder();
                foreach (string s in _tempLevel)
                {
                    // Each value is followed by a comma, so every row ends with a trailing comma;
                    // the rows are level, spread and leak, separated by '\n', and the last row has
                    // no line break.
                    sb.Append(s).Append(',');
                }
                sb.Append('\n');
                foreach (string s in _tempSpread)
                {
                    sb.Append(s).Append(',');
                }
                sb.Append('\n');
                foreach (string s in _tempLeak)
                {
                    sb.Append(s).Append(',');
                }
                string dirLocation = "\\My Documents\\Patroller History";
                if (!Directory.Exists(dirLocation))
                {
                    Directory.CreateDirectory(dirLocation);
                }
                // The name is the serial number, an underscore, then a two-digit day, the full
                // month name and a two-digit year, so saving twice on one day for the same logger
                // targets the same file.
                string fileName = dirLocation + "\\" + _loggerToSetup + "_" + DateTime.Now.ToString("ddMMMMyy") + ".csv";
                FileInfo fileInfo = new FileInfo(fileName);
                DialogResult result;
                if (fileInfo.Exists)
                {
                    result = MessageBox.Show(fileName + " " + CResourceHandler.Instance.NameText("Aq_GraphSaveQry"), CResourceHandler.Instance.NameText("Hist_Save_Str"), MessageBoxButtons.YesNo, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                    // Answering No leaves the old file in place and shows no saved message.
                    if (result == DialogResult.Yes)
                    {
                        File.Delete(fileName);
                        CUtility.Instance.MessageToFile(fileName, null, sb.ToString());
                        MessageBox.Show(fileName, CResourceHandler.Instance.NameText("Gen_SavedAs") + " ");
                    }
                }
                else
                {
                    CUtility.Instance.MessageToFile(fileName, null, sb.ToString());
                    MessageBox.Show(fileName, CResourceHandler.Instance.NameText("Gen_SavedAs") + " ");
                }
            }
            catch (NullReferenceException e)
            {
                // A null reading list ends up here; the error is logged and no file is written.
                CUtility.LogErrors(e);
            }
            catch (IndexOutOfRangeException e)
            {
                CUtility.LogErrors(e);
            }
        }

        /// <summary>
        /// Loads the saved list of LED status records from PPlusLEDStatus.xml in the program's own
        /// folder into _stackLEDStatusLogs. If the file does not exist, the field keeps its current
        /// value.
        /// </summary>
        private void DeSerializeLEDStatusData()
        {

            XmlSerializer serializer = new XmlSerializer(typeof(List<frmPatrol.PermalogLEDStatus>));
            // CodeBase is the executable's location, so the XML file is looked up next to it.
            string path = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
            string filePath = path + "\\PPlusLEDStatus.xml";
            FileInfo fi = new FileInfo(filePath);
            if (fi.Exists)
            {
                System.IO.Stream reader = new System.IO.FileStream(filePath, System.IO.FileMode.Open);

                _stackLEDStatusLogs = (List<frmPatrol.PermalogLEDStatus>)serializer.Deserialize(reader);
                reader.Close();
            }
        }

        /// <summary>
        /// Writes the GMT offset from the numeric control as one signed byte, using command 202
        /// with item 22 and a count of 1. It runs only when the version flag from
        /// ReadAppAssemblyVersion is set.
        /// </summary>
        private void SetGMTOffset()
        {
            try
            {
                if (_bIxvilorAndDortevoVer)
                {
                    // The explicit decimal-to-sbyte conversion throws OverflowException for values
                    // outside -128 to 127, and that error is shown by the catch below.
                    sbyte gmtVal = (sbyte)numericUpDownGMTOffset.Value;
                    byte[] cmd = new byte[9];
                    cmd[0] = (byte)'z';
                    cmd[1] = 202;
                    int serialNumber = Int32.Parse(_loggerToSetup);
                    cmd[2] = (byte)((serialNumber & 0x00FF0000) >> 16);
                    cmd[3] = (byte)((serialNumber & 0x0000FF00) >> 8);
                    cmd[4] = (byte)(serialNumber & 0x000000FF);
                    cmd[5] = 22;
                    cmd[6] = 0;
                    cmd[7] = 1;
                    // The byte keeps the two's-complement bits, so an offset of -5 is sent as 251
                    // (0xFB).
                    cmd[8] = (byte)gmtVal;

                    if (CMessageInterface.Instance.ConnectionStatus)
                    {
                        CMessageInterface.Instance.Write(cmd);
                    }
                }
            }
            catch (ArgumentNullException ex)
            {
                MessageBox.Show(ex.Message);
            }
            catch (OverflowException ex)
            {
                MessageBox.Show(ex.Message);
            }
            catch (FormatException ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Requests the GMT offset item (22) from the logger with command 200 and no payload, under
        /// the same version gate as the write.
        /// </summary>
        private void ReadGMTOffset()
        {
            try
            {
                if (_bIxvilorAndDortevoVer)
                {
                    sbyte gmtVal = (sbyte)numericUpDownGMTOffset.Value;
                    byte[] cmd = new byte[6];
                    cmd[0] = (byte)'z';
                    cmd[1] = 200;
                    int serialNumber = Int32.Parse(_loggerToSetup);
                    cmd[2] = (byte)((serialNumber & 0x00FF0000) >> 16);
                    cmd[3] = (byte)((serialNumber & 0x0000FF00) >> 8);
                    cmd[4] = (byte)(serialNumber & 0x000000FF);
                    cmd[5] = 22;

                    if (CMessageInterface.Instance.ConnectionStatus)
                    {
                        CMessageInterface.Instance.Write(cmd);
                    }
                }
            }
            catch (ArgumentNullException ex)
            {
                MessageBox.Show(ex.Message);
            }
            catch (OverflowException ex)
            {
                MessageBox.Show(ex.Message);
            }
            catch (FormatException ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Sets _bIxvilorAndDortevoVer from the program's assembly version; the GMT offset commands
        /// depend on this flag.
        /// </summary>
        private void ReadAppAssemblyVersion()
        {
            _bIxvilorAndDortevoVer = false;
            Version ver = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            string appVersion = ver.ToString();
            // The version must have exactly four dot-separated parts of one or two digits each. If
            // it does not match, the flag stays false from the reset above.
            System.Text.RegularExpressions.Regex appVerRegEx = new System.Text.RegularExpressions.Regex(@"(?<major>^[0-9]{1,2})\.(?<minor>[0-9]{1,2})\.(?<build>[0-9]{1,2})\.(?<rev>[0-9]{1,2}$)");
            System.Text.RegularExpressions.Match matchVersion = appVerRegEx.Match(appVersion);
            if (matchVersion.Success == true)
            {
                if (Convert.ToInt16(matchVersion.Groups["build"].Value) == 1)
                {
                    _bIxvilorAndDortevoVer = true;
                }
                else
                {
                    _bIxvilorAndDortevoVer = false;
                }
            }
        }

        /// <summary>
        /// Rebuilds the utility-tab command list. The three sensor-check entries appear first
        /// unless they are disabled in config, so the positions of the other three entries shift by
        /// three depending on that setting.
        /// </summary>
        private void SetupUtilityTabCmdCombobox()
        {
            cbP4Commands.Items.Clear();

            if (!CConfigPersisted.PplusSetupDisableSensorCheck)
            {
                cbP4Commands.Items.Add(CResourceHandler.Instance.NameText("P4_SensorCheck_Str"));
                cbP4Commands.Items.Add(CResourceHandler.Instance.NameText("P4_SensorBarChart_Str"));
                cbP4Commands.Items.Add(CResourceHandler.Instance.NameText("P4_StopSensorCheck_Str"));
                // The signal-to-file checkbox is hidden only in the branch that adds the sensor
                // entries; when they are disabled its visibility is left as it was.
                cbSignalToFile.Visible = false;
            }

            cbP4Commands.Items.Add(CResourceHandler.Instance.NameText("P4_PatrolMode_Str"));
            cbP4Commands.Items.Add(CResourceHandler.Instance.NameText("P4_FixedNetwork_Str"));  //Add the standard. 
            cbP4Commands.Items.Add(CResourceHandler.Instance.NameText("P4_ReadOperationalMode_Str"));
        }

        /// <summary>
        /// Limits how many hours can be picked on the patrol-window tab. Once the number of checked
        /// boxes reaches the limit, every unchecked box is disabled; below the limit all boxes are
        /// enabled again.
        /// </summary>
        private void RestrictPatrolWindowTo_X_hourPerDay(int ihourPerDay)
        {
            int selectedCheckboxes = 0;
            // The Checked value is read through reflection on each control, which is why the loops
            // work with plain Control references.
            PropertyInfo _info = typeof(CheckBox).GetProperty("Checked");

            foreach (Control root in tbpPatrolWindow.Controls)
            {
                // Only controls whose exact type is CheckBox are counted; subclasses and controls
                // nested in containers on the tab are not.
                if (root.GetType() == typeof(CheckBox))
                    if ((bool)_info.GetValue(root, null))
                        selectedCheckboxes++;
            }

            // The test is count >= limit. With a limit of 8, the eighth tick disables the other 16
            // boxes, and unticking one brings the count to 7 so all boxes are enabled on the next
            // call.
            if (selectedCheckboxes > (ihourPerDay - 1))
            {
                foreach (Control root in tbpPatrolWindow.Controls)
                {
                    if (root.GetType() == typeof(CheckBox))
                    {
                        // Checked boxes stay enabled so the user can still untick them to get back
                        // under the limit.
                        if (!(bool)_info.GetValue(root, null))
                            root.Enabled = false;
                    }
                }
            }
            else
            {
                foreach (Control root in tbpPatrolWindow.Controls)
                {
                    if (root.GetType() == typeof(CheckBox))
                    {
                        root.Enabled = true;
                    }
                }
            }
        }
    }
}
