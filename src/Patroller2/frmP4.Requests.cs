using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Windows.Forms;


using System.Data.SqlServerCe;
using InTheHand.Net;
using InTheHand.Net.Sockets;

using GeoFramework;
using GeoFramework.Gps;

namespace Patroller2
{
    public partial class frmP4 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Send multi setup command to logger.
        /// Response is either ACK or NAK. Possible reasons for NAK:
        /// "stay awake" in setup messages is too short. It must be at least
        /// one minute less than the Patroller Monitoring Stay Awake time in hex. The logger
        /// will be listening at the designated start time so if there are multiple logging
        /// days, the logger will listen during this listening window
        /// </summary>
        /// <returns>false if there was an invalid entry</returns>
        private bool multisetup()
        {
            //start from index 5: using it as reference for reply
            //00 00 FF FF FF FF FF FF FF FF FF FF FF FF FF FF FF FF FF FF FF FF FF FF FF FF
            byte[] dataOut = new byte[29];
            byte headerId = 0;
            int numberOfRepliesExpected = 0;
            int i = 0;
            int numberOfLoggersToSetup = 0;

            // Frame layout: byte 0 message type, byte 1 header bits, bytes 2 to 4 serial, bytes 5
            // to 7 timing, bytes 8 to 28 seven 3-byte patrol window vectors from Sunday to
            // Saturday. Bytes no block writes stay 0.
            dataOut[0] = 0x92; //Data Info

            if (chkSleep.Checked)
            {// Sleep now

                headerId |= 0x08; //00000000 00001000
                numberOfRepliesExpected++;
            }

            if (chkRtc.Checked)
            {// RTC

                headerId |= 0x01; //00000000 00000001
                numberOfRepliesExpected++;
            }

            // Lift and shift sets both the 0x02 and 0x04 header bits and counts one reply for
            // each. The blocks below overwrite bytes 5 to 28 when their options are also checked,
            // so the last checked block decides those bytes.
            if (chkLiftAndShift.Checked)
            {//Lift and Shift

                numberOfRepliesExpected++;
                numberOfRepliesExpected++;
                headerId |= 0x06; //00000000 00000110
                dataOut[5] = (byte)8; // Start time hr
                dataOut[6] = (byte)127; //Leak Conf. start time (min)
                dataOut[7] = (byte)4; // logging interval = 00000100
                for (i = 8; i < 29; i += 3)
                {
                    dataOut[i] = 0;   // send all 21 targets for lift and shift
                    dataOut[i + 1] = 0;
                    dataOut[i + 2] = 0;
                }
            }


            if (chkLoggingDays.Checked)
            {// Logging days
                headerId |= 0x02;
                // Start time is hour index times 4 plus minute index: hour index 2 with minute
                // index 1 gives 9. A 0 is never sent, because hour index 0 with minute index 0
                // becomes 0x01. So hour index 0 with minute index 0 or 1 both encode as 1.
                if (cbLogStartTimeHour.SelectedIndex > 0)
                    dataOut[5] = (byte)((cbLogStartTimeHour.SelectedIndex * 4) + cbLogStartTimeMinutes.SelectedIndex);
                else if (cbLogStartTimeMinutes.SelectedIndex == 0)
                    dataOut[5] = 0x01;
                else
                    dataOut[5] = (byte)cbLogStartTimeMinutes.SelectedIndex;

                // Day mask bits run from Sunday 0x01 to Saturday 0x40. Sunday assigns rather than
                // ORs, so it replaces whatever byte 6 held before; the other days OR into it.
                if (chkSun.Checked)
                    dataOut[6] = 0x01;
                if (chkMon.Checked)
                    dataOut[6] |= 0x02;
                if (chkTue.Checked)
                    dataOut[6] |= 0x04;
                if (chkWed.Checked)
                    dataOut[6] |= 0x08;
                if (chkThu.Checked)
                    dataOut[6] |= 0x10;
                if (chkFri.Checked)
                    dataOut[6] |= 0x20;
                if (chkSat.Checked)
                    dataOut[6] |= 0x40;

                // A zero mask only asks for confirmation. No returns false before anything is
                // written; Yes sends the zero mask.
                if (dataOut[6] == 0x00 )
                {
                    DialogResult result = MessageBox.Show(CResourceHandler.Instance.NameText("P4_NoLoggingsDaySel_ContinueQ_Str"),
                        CResourceHandler.Instance.NameText("Icon_P4Setup_Text"), MessageBoxButtons.YesNo, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                    if (result == DialogResult.No)
                        return false;
                }

                // The leak confirmation uses hour index plus one, so the lowest normal selection
                // already gives 4: hour index 0 with minute index 2 gives 6. The clamp below
                // raises any smaller result to 4.
                dataOut[7] = (byte)(((cbLeakConfTimeHour.SelectedIndex + 1) * 4) + (cbLeakConfTimeMinutes.SelectedIndex));
                    if (dataOut[7] < 0x04) dataOut[7] = 0x04;  //ensure we are not below minimum 
                numberOfRepliesExpected++;

                // 0xFC in either the start time or the leak confirmation byte aborts the whole
                // setup and returns false. The send loop comes later, so no logger has been
                // written to yet.
                if (dataOut[5] == 0xFC || dataOut[7] == 0xFC)
                {
                    MessageBox.Show(CResourceHandler.Instance.NameText("P4_LoggingDaysIncomplete_Str"));
                    return false;
                }
            }

            if (chkPatrolWindow.Checked)
            {
                headerId |= 0x04;
                // Any single-day radio button sends all seven stored vectors, Sunday first, each
                // as 24 bits with the high byte first. A Data of 0x00FF00 gives 0x00, 0xFF, 0x00.
                if (rbSunday.Checked || rbMon.Checked || rbTue.Checked || rbWed.Checked || rbThu.Checked || rbFri.Checked || rbSat.Checked)
                {   // each day selected individually
                    dataOut[8] = (byte)(_bvSun.Data >> 16);
                    dataOut[9] = (byte)(_bvSun.Data >> 8);
                    dataOut[10] = (byte)_bvSun.Data;


                    dataOut[11] = (byte)(_bvMon.Data >> 16);
                    dataOut[12] = (byte)(_bvMon.Data >> 8);
                    dataOut[13] = (byte)_bvMon.Data;

                    dataOut[14] = (byte)(_bvTue.Data >> 16);
                    dataOut[15] = (byte)(_bvTue.Data >> 8);
                    dataOut[16] = (byte)_bvTue.Data;

                    dataOut[17] = (byte)(_bvWed.Data >> 16);
                    dataOut[18] = (byte)(_bvWed.Data >> 8);
                    dataOut[19] = (byte)_bvWed.Data;

                    dataOut[20] = (byte)(_bvThu.Data >> 16);
                    dataOut[21] = (byte)(_bvThu.Data >> 8);
                    dataOut[22] = (byte)_bvThu.Data;

                    dataOut[23] = (byte)(_bvFri.Data >> 16);
                    dataOut[24] = (byte)(_bvFri.Data >> 8);
                    dataOut[25] = (byte)_bvFri.Data;


                    dataOut[26] = (byte)(_bvSat.Data >> 16);
                    dataOut[27] = (byte)(_bvSat.Data >> 8);
                    dataOut[28] = (byte)_bvSat.Data;

                }
                else if (rbMonToFri.Checked)
                {
                    // Mon-Fri sends zero vectors for Sunday (bytes 8 to 10) and Saturday (bytes 26
                    // to 28). The shared Mon-Fri vector fills the five slots in between; the last
                    // loop pass starts at 23, the Friday slot.
                    dataOut[8] = 0x00;
                    dataOut[9] = 0x00;
                    dataOut[10] = 0x00;
                    for (i = 11; i < 25; i += 3)
                    {
                        dataOut[i] = (byte)(_bvMonToFri.Data >> 16);
                        dataOut[i + 1] = (byte)(_bvMonToFri.Data >> 8);
                        dataOut[i + 2] = (byte)_bvMonToFri.Data;
                    }
                    dataOut[26] = 0x00;
                    dataOut[27] = 0x00;
                    dataOut[28] = 0x00;
                }
                else if (rbAll.Checked)
                {
                    // The loop starts at 8, 11 and so on up to 26, filling all seven day slots. If
                    // no window radio button is checked, bytes 8 to 28 keep what earlier blocks
                    // left there.
                    for (i = 8; i < 28; i += 3)
                    {
                        dataOut[i] = (byte)(_bvAll.Data >> 16);
                        dataOut[i + 1] = (byte)(_bvAll.Data >> 8);
                        dataOut[i + 2] = (byte)_bvAll.Data;
                    }
                }

                //mask the day bit in the first byte bitvector. This is for
                //the permalog crc check because the 4 bytes are changing when stored.	
                byte temp = (byte)(dataOut[8] & 0xFE);
                // Only bit 0 of byte 8 is cleared, which is bit 16 of the Sunday vector. The other
                // 20 window bytes go out unchanged. Econ mode repeats this for its own vector.
                dataOut[8] = temp;

                numberOfRepliesExpected++; //add one for the window day
            }

            // Econ mode runs last. It overwrites bytes 5 to 28 built by the earlier blocks. It
            // also sets the expected reply count to 3 instead of adding to it, so counts from
            // Sleep, RTC or the other options are replaced.
            if(cbEconMode.Checked)
            {
                numberOfRepliesExpected = 3;   //Day window, eav intervals and the rtc.
                headerId |= 0x02; //true for eav intervals      
                dataOut[5] = (byte)8; // Start time hr
                dataOut[6] = (byte)127; //Leak Conf. start time (min)
                dataOut[7] = (byte)4; // logging interval = 00000100
                headerId |= 0x04; //00000000 00000100

                for (i = 8; i < 28; i += 3)
                {
                    dataOut[i] = (byte)(_bvAll.Data >> 16);
                    dataOut[i + 1] = (byte)(_bvAll.Data >> 8);
                    dataOut[i + 2] = (byte)_bvAll.Data;
                }

                byte temp = (byte)(dataOut[8] & 0xFE);
                dataOut[8] = temp;
            }


            // The header byte is written only after every option block has run, so it carries
            // every bit set above: 0x01 RTC, 0x02 logging days, 0x04 patrol window, 0x08 sleep.
            // Lift and shift and econ mode each set 0x02 and 0x04 together.
            dataOut[1] = headerId;

            for (i = 0; i < lvPermalogList.Items.Count; i++)
            {
                if (lvPermalogList.Items[i].Checked)
                {
                    numberOfLoggersToSetup++;
                    // _loggerToSetup is set before each send because StayAwakePeriod and Tx415
                    // address the logger through it. After the loop it holds the last checked
                    // logger, which MultisetupRead uses.
                    _loggerToSetup = lvPermalogList.Items[i].Text;
                    // Only the low 24 bits of the serial are sent, high byte first: 1193046
                    // (0x123456) gives 0x12, 0x34, 0x56. Int32.Parse is not guarded, so
                    // non-numeric item text throws out of this method after earlier loggers were
                    // already sent to.
                    int serial = Int32.Parse(lvPermalogList.Items[i].Text);
                    dataOut[2] = (byte)(serial >> 16);
                    dataOut[3] = (byte)(serial >> 8);
                    dataOut[4] = (byte)serial;

                    // For each logger the order is stay awake, then the GMT offset when RTC is
                    // checked, then the setup frame, then Tx415 in econ mode. The same dataOut is
                    // reused for every logger; only bytes 2 to 4 change.
                    if (CMessageInterface.Instance.ConnectionStatus)
                    {
                        StayAwakePeriod();
                        if (chkRtc.Checked)
                            SetGMTOffset();
                        CMessageInterface.Instance.Write(dataOut);

                        if(cbEconMode.Checked)
                            Tx415();
                    }

                    //update logger info in the array list so we can update the logger status 
                    setRepliesExpected(Int32.Parse(lvPermalogList.Items[i].Text), numberOfRepliesExpected);
                }
            }

            // These checks run after the send loop, so frames for any checked loggers are already
            // written by now. The checks only pick the message and decide whether the timer
            // starts. All three paths return true; only the two aborts above return false.
            if (numberOfLoggersToSetup == 0)
            {
                MessageBox.Show(CResourceHandler.Instance.NameText("P4_NoLoggersSelected_Str"));
                toggleButtonsStatus(true);
            }
            else if (numberOfRepliesExpected == 0)
            {
                MessageBox.Show(CResourceHandler.Instance.NameText("P4_PleaseSelectAnOption_Str"));
                toggleButtonsStatus(true);
            }
            else
            {
                //refresh the list before sending a new message
                resetPermalogList(true);
                tmrMultisetup.Enabled = true;
            }
            return true;
        }

        //*************** MULTISETUP READ
        private void MultisetupRead()
        {
            //start from index 5: using it as reference for reply
            //00 00 FF FF FF FF FF FF FF FF FF FF FF FF FF FF FF FF FF FF FF FF FF FF FF FF
          
            byte[] dataOut = new byte[5];
            byte headerId = 0;
            int numberOfRepliesExpected=0;

            // The read frame is only the header and serial, 5 bytes. The header bits select which
            // settings come back and use the same values as multisetup.
            dataOut[0] = 0x90; //Data Info

            if (chkRtc.Checked)
            {// RTC

                headerId |= 0x01; //00000000 00000001
                numberOfRepliesExpected++;
            }

            

            if (chkLoggingDays.Checked)
            {// Logging days
                headerId |= 0x02;
                numberOfRepliesExpected++;
            }

            if (chkPatrolWindow.Checked)
            {
                headerId |= 0x04;
                numberOfRepliesExpected++; 
            }

            // Lift and shift sets the same two bits as logging days plus patrol window. Its two
            // replies are still added when those options are also checked.
            if (chkLiftAndShift.Checked)
            {//Lift and Shift
                headerId |= 0x06; //00000000 00000110
                numberOfRepliesExpected++;
                numberOfRepliesExpected++;
            }

            dataOut[1] = headerId;
            // _loggerToSetup must already hold a serial, normally the last one set by multisetup.
            // Int32.Parse is unguarded here, so a null or non-numeric value throws out of this
            // method.
            int serial = Int32.Parse(_loggerToSetup);
            dataOut[2] = (byte)(serial >> 16);
            dataOut[3] = (byte)(serial >> 8);
            dataOut[4] = (byte)serial;

            if (CMessageInterface.Instance.ConnectionStatus)
            {
                // Here the GMT offset read goes before StayAwakePeriod, the opposite order from
                // multisetup. One reply beyond the option bits is counted. The count is recorded
                // only while connected, but the list reset and timer below run either way.
                if (chkRtc.Checked)
                    ReadGMTOffset();
                StayAwakePeriod();
                numberOfRepliesExpected++;
                CMessageInterface.Instance.Write(dataOut);

                //update logger info in the array list so we can update the logger status 
                setRepliesExpected(Int32.Parse(_loggerToSetup), numberOfRepliesExpected);
            }


            resetPermalogList(false);
            tmrMultisetup.Enabled = true;
        }
        //****************

        private void clearListStatus()
        {
            // Both the status and comms fields of every entry are reset to EMPTY; the entries
            // themselves stay in the list.
            for (int i = 0; i < _permalogList.Count; i++)
            {
                _permalogList[i].permalogStatus = PermalogPlus.status.EMPTY;
                _permalogList[i].permalogComms = PermalogPlus.comms.EMPTY;
            }
        }



        
       
        private void Connect()
        {

            CMessageInterface.Instance.Close();
            string strErrMsg = "";
            CMessageInterface.Instance.Connect(ref strErrMsg);
        }

        // Send discover command to the interface.
        private void SendDiscoverP4()
        {
            if (CMessageInterface.Instance.ConnectionStatus)
                CMessageInterface.Instance.Write((byte)0x78);           //Message type 

        }

        /// <summary>
        /// Send request to read patrol window - not read by currently by the logger
        /// </summary>
        private void RequestPatrolWindow(string serial)
        {
            try
            {
                // Frames starting 0x7a 0xc8 share one layout: the serial in bytes 2 to 4, high
                // byte first, then a selector in byte 5. This file uses 0x02 patrol window, 0x03
                // logging days, 0x05 operating mode and 0x09 clear level and spread.
                byte[] dataOut = new byte[6];
                dataOut[0] = 0x7a;             //Message type 
                dataOut[1] = 0xc8;        //Message type                         		
                int tmpSerial = Int32.Parse(serial);
                dataOut[2] = (byte)(tmpSerial >> 16);
                dataOut[3] = (byte)(tmpSerial >> 8);
                dataOut[4] = (byte)tmpSerial;
                dataOut[5] = 0x02;
                if (CMessageInterface.Instance.ConnectionStatus)
                    CMessageInterface.Instance.Write(dataOut);
            }
            catch (ArgumentNullException ane)
            {
                // The three handlers match what Int32.Parse throws for null, non-numeric and
                // out-of-range text. In each case nothing is written and only the message is
                // shown.
                MessageBox.Show(ane.Message);
            }
            catch (OverflowException oe)
            {
                MessageBox.Show(oe.Message);
            }
            catch (FormatException fe)
            {
                MessageBox.Show(fe.Message);
            }

        }

        /// <summary>
        /// Send request to read logging days.
        /// </summary>
        private void RequestLoggingDays(string serial)
        {
            try
            {
                byte[] dataOut = new byte[6];
                dataOut[0] = 0x7a;             //Message type 
                dataOut[1] = 0xc8;        //Message type                         		
                int tmpSerial = Int32.Parse(serial);
                dataOut[2] = (byte)(tmpSerial >> 16);
                dataOut[3] = (byte)(tmpSerial >> 8);
                dataOut[4] = (byte)tmpSerial;
                dataOut[5] = 0x03;
                if (CMessageInterface.Instance.ConnectionStatus)
                    CMessageInterface.Instance.Write(dataOut);
            }
            catch (ArgumentNullException ane)
            {
                MessageBox.Show(ane.Message);
            }
            catch (OverflowException oe)
            {
                MessageBox.Show(oe.Message);
            }
            catch (FormatException fe)
            {
                MessageBox.Show(fe.Message);
            }

        }

        /// <summary>
        /// Send request to read RTC.
        /// </summary>
        private void RequestRTC(string serial)
        {
            try
            {
                // The RTC request has no selector byte, so the frame is 5 bytes.
                byte[] dataOut = new byte[5];
                dataOut[0] = 0x7a;             //Message type 
                dataOut[1] = 0xd2;        //Message type                         		
                int tmpSerial = Int32.Parse(serial);
                dataOut[2] = (byte)(tmpSerial >> 16);
                dataOut[3] = (byte)(tmpSerial >> 8);
                dataOut[4] = (byte)tmpSerial;
                if (CMessageInterface.Instance.ConnectionStatus)
                    CMessageInterface.Instance.Write(dataOut);
            }
            catch (ArgumentNullException ane)
            {
                MessageBox.Show(ane.Message);
            }
            catch (OverflowException oe)
            {
                MessageBox.Show(oe.Message);
            }
            catch (FormatException fe)
            {
                MessageBox.Show(fe.Message);
            }
        }



        //setup command to bridge and later to rep2's to setup audio check
        //status: 0 = off, !0 = on
        private void EnableAudioCheck(bool status)
        {
            try
            {
                byte[] dataOut = new byte[8];
                dataOut[0] = 0x7a;                      //Message type 
                dataOut[1] = 0xd4;                      //Setup
                int tmpSerial = Int32.Parse(_loggerToSetup);
                dataOut[2] = (byte)(tmpSerial >> 16);
                dataOut[3] = (byte)(tmpSerial >> 8);
                dataOut[4] = (byte)tmpSerial;
                dataOut[5] = 0x07;
                // Bytes 6 and 7 form a 16-bit value, high byte first: 1 enables the test and 0
                // disables it.
                if (status)
                {
                    dataOut[6] = 0x00;
                    dataOut[7] = 0x01;                  //Enable test
                }
                else
                {
                    dataOut[6] = 0x00;
                    dataOut[7] = 0x00;                  //Disable test    
                }

                if (CMessageInterface.Instance.ConnectionStatus)
                    CMessageInterface.Instance.Write(dataOut);

            }
            catch (ArgumentNullException ane)
            {
                MessageBox.Show(ane.Message);
            }
            catch (OverflowException oe)
            {
                MessageBox.Show(oe.Message);
            }
            catch (FormatException fe)
            {
                MessageBox.Show(fe.Message);
            }
        }

        /// <summary>
        /// Set permalog in monitoring mode for mode test, 5 seconds between between
        /// samples, 10 seconds listening window.
        /// </summary>
        private void SetContinuousRF()
        {
            try
            {
                byte[] dataOut = new byte[6];
                dataOut[0] = 0x7a;                      //Message type 
                dataOut[1] = 0xe0;                      //Setup
                int tmpSerial = Int32.Parse(_loggerToSetup);
                dataOut[2] = (byte)(tmpSerial >> 16);
                dataOut[3] = (byte)(tmpSerial >> 8);
                dataOut[4] = (byte)tmpSerial;
                dataOut[5] = 0x0A;
                
                if (CMessageInterface.Instance.ConnectionStatus)
                    CMessageInterface.Instance.Write(dataOut);

            }
            catch (ArgumentNullException ane)
            {
                MessageBox.Show(ane.Message);
            }
            catch (OverflowException oe)
            {
                MessageBox.Show(oe.Message);
            }
            catch (FormatException fe)
            {
                MessageBox.Show(fe.Message);
            }

        }

        /// <summary>
        /// Send request to read operating mode.
        /// </summary>
        private void ReadPermalogOperatingMode()	
        {
            Bitmap imageMemoryDC = new Bitmap(pbP4Utility.Width, pbP4Utility.Height);
            Graphics graphicsMemoryDC = Graphics.FromImage(imageMemoryDC);
            graphicsMemoryDC.Clear(Color.White);	


            try
            {
                byte[] dataOut = new byte[6];
                dataOut[0] = 0x7a;             //Message type 
                dataOut[1] = 0xc8;        //Message type  
                
                int tmpSerial = Int32.Parse(_loggerToSetup);
                dataOut[2] = (byte)(tmpSerial >> 16);
                dataOut[3] = (byte)(tmpSerial >> 8);
                dataOut[4] = (byte)tmpSerial;
                dataOut[5] = 0x05;
                if (CMessageInterface.Instance.ConnectionStatus)
                    CMessageInterface.Instance.Write(dataOut);

         } // End of try
            catch (ArgumentNullException ane)
            {
                MessageBox.Show(ane.Message);
            }
            catch (OverflowException oe)
            {
                MessageBox.Show(oe.Message);
            }
            catch (FormatException fe)
            {
                MessageBox.Show(fe.Message);
            }
 
        }

        /// <summary>
        /// Set logger operating mode to patrol mode and set stay awake period (not transmit interval).
        /// </summary>
        private void SetPermalogToPatrolMode(byte patrollermonitoringstayawakeperiod)
        {
            
            try
            {
                byte[] dataOut = new byte[11];

                dataOut[0] = 0x7a;                  //Message type 
                dataOut[1] = 0xca;                  //Setup
                int tmpSerial = Int32.Parse(_loggerToSetup);
                dataOut[2] = (byte)(tmpSerial >> 16);
                dataOut[3] = (byte)(tmpSerial >> 8);
                dataOut[4] = (byte)tmpSerial;
                dataOut[5] = 0x05;

                // Type 0x01 and subtype 0x03 in bytes 6 and 7 are shared with
                // SetPermalogToFixedNetworkMode and Tx415. Only mode byte 8 tells them apart: 0x40
                // here, 0xFF fixed network, 0x80 Tx415. Byte 9 is the stay awake period passed in,
                // unchanged.
                dataOut[6] = 0x01;
                dataOut[7] = 0x03;
                dataOut[8] = 0x40;                      //Patrol mode allows for permalog to sleep after 10 mins.
                //Duration of sleep will be in PER file as important but less important that the device can sleep in patrol mode               
                dataOut[9] = patrollermonitoringstayawakeperiod;
                dataOut[10] = 0x14;

                if (CMessageInterface.Instance.ConnectionStatus)
                    CMessageInterface.Instance.Write(dataOut);

            }
            catch (ArgumentNullException ane)
            {
                MessageBox.Show(ane.Message);
            }
            catch (OverflowException oe)
            {
                MessageBox.Show(oe.Message);
            }
            catch (FormatException fe)
            {
                MessageBox.Show(fe.Message);
            }
        }

        /// <summary>
        /// Set logger operating mode to transmit-only setup mode. After 
        /// uploading a PER file, the logger will begin to transmit 
        /// recorded data at a faster rate until is is transmitted once.
        /// </summary>
        private void SetPermalogToFixedNetworkMode(byte patrollermonitoringstayawakeperiod)
        {
            try
            {
                byte[] dataOut = new byte[11];
                dataOut[0] = 0x7a;             //Message type 
                dataOut[1] = 0xca;        //Message type

                int tmpSerial = Int32.Parse(_loggerToSetup);
                dataOut[2] = (byte)(tmpSerial >> 16);
                dataOut[3] = (byte)(tmpSerial >> 8);
                dataOut[4] = (byte)tmpSerial;
                dataOut[5] = 0x05;
                dataOut[6] = 0x01;                 //type
                dataOut[7] = 0x03;                 //subtype, setup
                dataOut[8] = 0xFF;                 //Fixed network mode
                dataOut[9] = patrollermonitoringstayawakeperiod;  //Stay awake mode
                dataOut[10] = 0x02;                //fixed network mode  

                if (CMessageInterface.Instance.ConnectionStatus)
                    CMessageInterface.Instance.Write(dataOut);

            }
            catch (ArgumentNullException ane)
            {
                MessageBox.Show(ane.Message);
            }
            catch (OverflowException oe)
            {
                MessageBox.Show(oe.Message);
            }
            catch (FormatException fe)
            {
                MessageBox.Show(fe.Message);
            }
        }

        private void Tx415()
        {
            Bitmap imageMemoryDC = new Bitmap(pbP4Utility.Width, pbP4Utility.Height);
            Graphics graphicsMemoryDC = Graphics.FromImage(imageMemoryDC);
            graphicsMemoryDC.Clear(Color.White);	

            try
            {
                byte[] dataOut = new byte[11];
                dataOut[0] = 0x7a;                  //Message type 
                dataOut[1] = 0xca;                  //Setup
                int tmpSerial = Int32.Parse(_loggerToSetup);
                dataOut[2] = (byte)(tmpSerial >> 16);
                dataOut[3] = (byte)(tmpSerial >> 8);
                dataOut[4] = (byte)tmpSerial;
                dataOut[5] = 0x05;

                dataOut[6] = 0x01;
                dataOut[7] = 0x03;
                dataOut[8] = 0x80;
                dataOut[9] = 0x0A;
                dataOut[10] = 0x0F;

                if (CMessageInterface.Instance.ConnectionStatus)
                    CMessageInterface.Instance.Write(dataOut);

            }
            catch (ArgumentNullException ane)
            {
                MessageBox.Show(ane.Message);
            }
            catch (OverflowException oe)
            {
                MessageBox.Show(oe.Message);
            }
            catch (FormatException fe)
            {
                MessageBox.Show(fe.Message);
            }


            // The command timeout timer and wait cursor start even when nothing was written,
            // whether because the connection was down or the serial failed to parse.
            tmrCommandTimeout.Enabled = true;
            Cursor.Current = Cursors.WaitCursor;            

        }

        /// <summary>
        /// Post histo to IF.
        /// </summary>
        private void DownloadHistoToIF()
        {
        	byte seconds = 0;

            try
            {
                byte[] dataOut = new byte[7];
                // This frame has no subtype byte, so the serial sits in bytes 1 to 3. Byte 6 is
                // always 0 because seconds is never changed.
                dataOut[0] = 0x7f;      //Data Info
                int serial = Int32.Parse(_loggerToSetup);
                dataOut[1] = (byte)(serial >> 16);
                dataOut[2] = (byte)(serial >> 8);
                dataOut[3] = (byte)serial;

                dataOut[4] = 0;
                dataOut[5] = 0; // the first half of the EAV history is downloaded
                dataOut[6] = seconds;
                if (CMessageInterface.Instance.ConnectionStatus)
                    CMessageInterface.Instance.Write(dataOut);
            }
            catch (ArgumentNullException ane)
            {
                MessageBox.Show(ane.Message);
            }
            catch (OverflowException oe)
            {
                MessageBox.Show(oe.Message);
            }
            catch (FormatException fe)
            {
                MessageBox.Show(fe.Message);
            }

		}

        /// <summary>
        /// Send request to read histogram.		  
        /// </summary>
		private void RequestHistogram()
		{

			try
			{
				byte[] dataOut = new byte[5];
                dataOut[0] = 0x80;                          //Message type  
				int serial = Int32.Parse(_loggerToSetup);
				dataOut[1] = (byte)(serial >> 16);
				dataOut[2] = (byte)(serial >> 8);
				dataOut[3] = (byte)serial;
				dataOut[4] = 0x00;
                if (CMessageInterface.Instance.ConnectionStatus)
                    CMessageInterface.Instance.Write(dataOut);

				// Pauses the calling thread for 10 ms after the write, also when not connected.
				Thread.Sleep(10);
			}
			catch (ArgumentNullException ane)
			{
				MessageBox.Show(ane.Message);
			}
			catch (OverflowException oe)
			{
				MessageBox.Show(oe.Message);
			}
			catch (FormatException fe)
			{
				MessageBox.Show(fe.Message);
			}
		}

        /// <summary>
        /// Send command to set stay awake period.
        /// </summary>
		private void StayAwakePeriod()
		{

			try
			{
				byte[] dataOut = new byte[9];

                dataOut[0] = 0x7a;             //Message type 
                dataOut[1] = 0xca;        //Message type

                int tmpSerial = Int32.Parse(_loggerToSetup);
                dataOut[2] = (byte)(tmpSerial >> 16);
                dataOut[3] = (byte)(tmpSerial >> 8);
                dataOut[4] = (byte)tmpSerial;
                dataOut[5] = 0x05;
                // Uses type 0x02 and subtype 0x01 in a 9-byte frame, unlike the 11-byte type 0x01
                // mode frames. Byte 8 is always 0x0c whatever the UI holds.
                dataOut[6] = 0x02;                 //type
                dataOut[7] = 0x01;                 //subtype, setup
                dataOut[8] = 0x0c;	               //listening window, no sleep - normal operating mode

                if (CMessageInterface.Instance.ConnectionStatus)
                    CMessageInterface.Instance.Write(dataOut);
			}
			catch (ArgumentNullException ane)
			{
				MessageBox.Show(ane.Message);
			}
			catch (OverflowException oe)
			{
				MessageBox.Show(oe.Message);
			}
			catch (FormatException fe)
			{
				MessageBox.Show(fe.Message);
			}
		}

        //request signal level read by logger
		private void RequestSignalLevel()
		{

			try
			{
				byte[] dataOut = new byte[6];
                dataOut[0] = 0x7a;			//Data Info
				int serial = Int32.Parse(_loggerToSetup);
				dataOut[1] = 0xd4;			// request test fire activities
				dataOut[2] = (byte)(serial >> 16);
				dataOut[3] = (byte)(serial >> 8);
				dataOut[4] = (byte)serial;
				dataOut[5] = 2;
                if (CMessageInterface.Instance.ConnectionStatus)
                    CMessageInterface.Instance.Write(dataOut); 
			}
			catch (ArgumentNullException ane)
			{
				MessageBox.Show(ane.Message);
			}
			catch (OverflowException oe)
			{
				MessageBox.Show(oe.Message);
			}
			catch (FormatException fe)
			{
				MessageBox.Show(fe.Message);
			}
		}

        /// <summary>
        /// Reads seven 24-bit values, Sunday first, from data[9] through data[29], high byte first,
        /// so data must hold at least 30 bytes. The bytes 0x01 0x02 0x03 give 0x010203, which is
        /// 66051.
        /// </summary>
        private void ParsePatrolWindow(byte[] data)
        {
            int iIndex = 9;
            int iTemp = 0;
            try
            {
                // If data is too short, the vectors parsed before the failing index keep their new
                // values and the later ones keep their old values. No radio button is changed.
                iTemp = data[iIndex];
                iTemp = iTemp << 8;
                iTemp = iTemp + data[++iIndex];
                iTemp = iTemp << 8;
                iTemp = iTemp + data[++iIndex];
                _bvSun = new BitVector32(iTemp);

                iTemp = 0;
                iTemp = data[++iIndex];
                iTemp = iTemp << 8;
                iTemp = iTemp + data[++iIndex];
                iTemp = iTemp << 8;
                iTemp = iTemp + data[++iIndex];
                _bvMon = new BitVector32(iTemp);

                iTemp = 0;
                iTemp = data[++iIndex];
                iTemp = iTemp << 8;
                iTemp = iTemp + data[++iIndex];
                iTemp = iTemp << 8;
                iTemp = iTemp + data[++iIndex];
                _bvTue = new BitVector32(iTemp);

                iTemp = 0;
                iTemp = data[++iIndex];
                iTemp = iTemp << 8;
                iTemp = iTemp + data[++iIndex];
                iTemp = iTemp << 8;
                iTemp = iTemp + data[++iIndex];
                _bvWed = new BitVector32(iTemp);

                iTemp = 0;
                iTemp = data[++iIndex];
                iTemp = iTemp << 8;
                iTemp = iTemp + data[++iIndex];
                iTemp = iTemp << 8;
                iTemp = iTemp + data[++iIndex];
                _bvThu = new BitVector32(iTemp);

                iTemp = 0;
                iTemp = data[++iIndex];
                iTemp = iTemp << 8;
                iTemp = iTemp + data[++iIndex];
                iTemp = iTemp << 8;
                iTemp = iTemp + data[++iIndex];
                _bvFri = new BitVector32(iTemp);

                iTemp = 0;
                iTemp = data[++iIndex];
                iTemp = iTemp << 8;
                iTemp = iTemp + data[++iIndex];
                iTemp = iTemp << 8;
                iTemp = iTemp + data[++iIndex];
                _bvSat = new BitVector32(iTemp);

                //Check if the user was trying to set one of the predefined binary patterns
                bool found = false;
                // The Mon-Fri pattern is chosen when Monday to Friday match and Saturday differs;
                // Sunday is not compared on that path. When Saturday also matches but Sunday
                // differs, the code falls back to individual days. _bvMonToFri is updated whenever
                // Monday to Friday match, even on that fallback.
                if (_bvMon.Equals(_bvTue) && _bvMon.Equals(_bvWed) && _bvMon.Equals(_bvThu) && _bvMon.Equals(_bvFri))
                {
                    _bvMonToFri = _bvMon;
                    found = true;
                    if (_bvMonToFri.Equals(_bvSat))
                    {
                        if (_bvMonToFri.Equals(_bvSun))
                        {
                            _bvAll = _bvMonToFri;
                            rbAll.Checked = true;
                            SetPatrolWindowCheckBoxes(_bvAll);
                        }
                        else
                            found = false;
                    }
                    else
                    {
                        rbMonToFri.Checked = true;
                        SetPatrolWindowCheckBoxes(_bvMonToFri);
                    }
                }

                if (!found)
                {
                    //Set these to Monday for Individual Days
                    //otherwise the user will think that they have this binary pattern
                    //but it is not
                    rbMon.Checked = true;
                    SetPatrolWindowCheckBoxes(_bvMon);
                }

            }
            catch (IndexOutOfRangeException ioore)
                      {
                          MessageBox.Show(ioore.Message);
                      }
            catch (NullReferenceException ne)
            {
                MessageBox.Show(ne.Message);
            }
        }

        /// <summary>
        /// Send command to set logging days
        /// </summary>
        private void SetLoggingDays()
        {
            byte[] dataOut = new byte[11];
            try
            {
                dataOut[0] = 0x7a;                                  //Data Info
                dataOut[1] = 0xca;                                  // Setup
                int serial = Int32.Parse(_loggerToSetup);
                dataOut[2] = (byte)(serial >> 16);
                dataOut[3] = (byte)(serial >> 8);
                dataOut[4] = (byte)serial;
                dataOut[5] = 0x03;                                  //Logging mode
                dataOut[6] = 0x00;
                
                dataOut[7] = 0x03;                                  // normal traffic

                // Same start time encoding as byte 5 in multisetup, including 0x01 for hour index
                // 0.
                if (cbLogStartTimeHour.SelectedIndex > 0)
                    dataOut[8] = (byte)((cbLogStartTimeHour.SelectedIndex * 4) + cbLogStartTimeMinutes.SelectedIndex);
                else if (cbLogStartTimeMinutes.SelectedIndex == 0)
                    dataOut[8] = 0x01;	// need this otherwise it will read wrong later
                else
                    dataOut[8] = (byte)cbLogStartTimeMinutes.SelectedIndex;

                // Unlike multisetup, an empty day mask is sent without asking.
                if (chkSun.Checked)
                    dataOut[9] = 0x01;

                if (chkMon.Checked)
                    dataOut[9] |= 0x02;

                if (chkTue.Checked)
                    dataOut[9] |= 0x04;

                if (chkWed.Checked)
                    dataOut[9] |= 0x08;

                if (chkThu.Checked)
                    dataOut[9] |= 0x10;

                if (chkFri.Checked)
                    dataOut[9] |= 0x20;

                if (chkSat.Checked)
                    dataOut[9] |= 0x40;


                // Sent as computed, without the minimum of 4 or the 0xFC check that multisetup
                // applies to the same value.
                dataOut[10] = (byte)(((cbLeakConfTimeHour.SelectedIndex + 1) * 4) + (cbLeakConfTimeMinutes.SelectedIndex));

                if (CMessageInterface.Instance.ConnectionStatus)
                {
                    lblSerialNumber.Text = _loggerToSetup + " " + CResourceHandler.Instance.NameText("P4_SentLogDays_Msg");
                    _setupMessage = CResourceHandler.Instance.NameText("P4_LogDaysSet_Msg");
                    CMessageInterface.Instance.Write(dataOut);
                }
            }
            catch (ArgumentNullException)
            {
                // Only a null serial is caught here; non-numeric or out-of-range text from
                // Int32.Parse propagates to the caller.
                MessageBox.Show(CResourceHandler.Instance.NameText("P4_NotSelected_Msg"));
            }
        }

        			        			
		/// <summary>
		/// Post histo to IF.
		/// </summary>
		private void DownloadHisto()
		{
			try
			{
				byte[] dataOut = new byte[6];
				dataOut[0] = 0x8C;      //Data Info
				dataOut[1] = 0xC8;
				int serial = Int32.Parse(_loggerToSetup);
				dataOut[2] = (byte)(serial >> 16);
				dataOut[3] = (byte)(serial >> 8);
				dataOut[4] = (byte)serial;
				dataOut[5] = 0x20;      //HISTO2 Bin Number
                if (CMessageInterface.Instance.ConnectionStatus)
                    CMessageInterface.Instance.Write(dataOut);
			}
			catch (ArgumentNullException ane)
			{
				MessageBox.Show(ane.Message);
			}
			catch (OverflowException oe)
			{
				MessageBox.Show(oe.Message);
			}
			catch (FormatException fe)
			{
				MessageBox.Show(fe.Message);
			}
		}



		/// <summary>
		/// Read device and clear any current level and spread alarms.
		/// A bug in the non -DD interface will temporarily store this data and hold the operating system open long after 
        /// the download has completed.
		/// Sent by IF, not received.		  
		/// </summary>
		private void downloadTodaysLevelAndSpread()
		{
			try
			{
				byte[] dataOut = new byte[6];
                dataOut[0] = 0x7A;          // Request for setup
                dataOut[1] = 0xC8;			// Request for data
                int serial = Int32.Parse(_loggerToSetup);
                dataOut[2] = (byte)(serial >> 16);
                dataOut[3] = (byte)(serial >> 8);
                dataOut[4] = (byte)serial;
				dataOut[5] = 0x09;			//Clear current level and spread
                if (CMessageInterface.Instance.ConnectionStatus)
                    CMessageInterface.Instance.Write(dataOut);

			}
			catch (ArgumentNullException ane)
			{
				MessageBox.Show(ane.Message);
			}
			catch (OverflowException oe)
			{
				MessageBox.Show(oe.Message);
			}
			catch (FormatException fe)
			{
				MessageBox.Show(fe.Message);
			}
		}




		/// <summary>
		/// Download Level And Spread data.
		/// </summary>
		private void LevelAndSpread()
		{
			try
			{
				byte[] dataOut = new byte[6];
				dataOut[0] = 0x8E;          // level and spread
				dataOut[1] = 0xC8;
				int serial = Int32.Parse(_loggerToSetup);
				dataOut[2] = (byte)(serial >> 16);
				dataOut[3] = (byte)(serial >> 8);
				dataOut[4] = (byte)serial;
				dataOut[5] = 0x0A;			//The level and spread command is then sent to the logger (hex).
                if (CMessageInterface.Instance.ConnectionStatus)
                    CMessageInterface.Instance.Write(dataOut);

		    }
			catch (ArgumentNullException ane)
			{
				MessageBox.Show(ane.Message);
			}
			catch (OverflowException oe)
			{
				MessageBox.Show(oe.Message);
			}
			catch (FormatException fe)
			{
				MessageBox.Show(fe.Message);
			}
		}
		//****************



        //puts logger to sleep for diags after an eeprom error is listed in patrol diag. Also causes eeprom update
		private void SetLoggerToSleep(string logger)
		{
			byte[] dataOut = new byte[7];
			try
			{
				dataOut[0] = 0x7A;
                dataOut[1] = 0xD4;      
				int serial = Int32.Parse(logger);
				dataOut[2] = (byte)(serial >> 16);
				dataOut[3] = (byte)(serial >> 8);
				dataOut[4] = (byte)serial;
				// Shares the 0x7A 0xD4 layout with EnableAudioCheck (selector 0x07) and
				// RequestSignalLevel (selector 2).
				dataOut[5] = 0x04;          //logging parameters
				dataOut[6] = 0x00;
                if (CMessageInterface.Instance.ConnectionStatus)
                {
                    lblSerialNumber.Text = _loggerToSetup + " " + CResourceHandler.Instance.NameText("P4_SleepRequest_Str");
                    _setupMessage = CResourceHandler.Instance.NameText("P4_SleepRequest_Str");
                    CMessageInterface.Instance.Write(dataOut);
                }
			}
			catch (ArgumentNullException)
			{
				// Only a null serial is caught; a FormatException or OverflowException from
				// Int32.Parse propagates to the caller.
				MessageBox.Show(CResourceHandler.Instance.NameText("P4_NotSelected_Msg"));
			}
		}

    }//end of class
}
