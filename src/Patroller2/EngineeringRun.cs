/*
 * Runs an engineering command screen for a connected unit. The user picks a command on the System,
 * Production or Custom tab, and the Send menu item routes it through CommandCentre to a small
 * builder method that writes a byte packet through CMessageInterface. Replies arrive through the
 * completeMessage event, are moved to the UI thread with BeginInvoke, and are decoded by
 * UpdateMessageDisplay into text that the chart draws below the tabs. Which commands and tabs
 * appear depends on CConfigPersisted flags, read once in the constructor into
 * _sUserPermittedAccess as "1" or "0" strings. Commands are identified by their localized display
 * text, so SetupSysTab, cbSysCommands_SelectedIndexChanged and CommandCentre must all use the same
 * resource keys. _bFirstRun keeps both selection handlers idle until the first activation has
 * filled the lists.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using OpenNETCF;
using ChartLib;
using System.IO.Ports; //for serial
using System.Threading; //for thread sleeping
using System.Net.Sockets;
using System.Data;
using GeoFramework;
using System.Data.SqlServerCe;

namespace Patroller2
{
    public partial class frmEngineering : Form
    {
        /// <summary>
        /// Logical regions picked from the System list. SetRegion turns each one into the byte that
        /// is actually sent, so these values (0 to 5) never go to the unit themselves.
        /// </summary>
        public enum RadioRegion : int
        {
            UK = 0,
            USA,
            HK,
            CHINA_784,
            CHINA_433,
            JAPAN
        };

        /// <summary>
        /// Positions of the items in cbProdCmds. The order must match the Add calls in
        /// SetupProdTab, because CommandCentre, TestSounder and TestLED compare SelectedIndex
        /// against these values.
        /// </summary>
        public enum ProductionCommand : uint
        {
            READ_PCB_REV = 0,
            TEST_SOUNDER_ON,
            TEST_SOUNDER_OFF,
            TEST_LED_ON,
            TEST_LED_OFF,
            TEST_SWITCH,
            READ_BACKUP_BATT
        };

        /// <summary>
        /// Only GET_VERSION, READ_SYS_MAIN_BATT, TOGGLE_SOUNDER and ATTENUATE are used in this
        /// class. They serve as local tags in cbSysCommands_SelectedIndexChanged, and GET_VERSION
        /// (0) also stands for the System tab's index in tbcCommands_SelectedIndexChanged and
        /// CommandCentre.
        /// </summary>
        public enum SystemCommand : uint
        {
            GET_VERSION = 0,
            SET_TIME,
            GET_TIME,
            READ_SYS_MAIN_BATT,
            TOGGLE_SOUNDER,
            ATTENUATE,
            SET_UK_RADIO,
            SET_USA_RADIO,
            SET_HK_RADIO,
            SET_CHINA_784_RADIO,
            SET_CHINA_433_RADIO,
            SET_LOGGER_LED_OFF,
            SET_LOGGER_LED_ON,
            SET_LOGGER_LED_DEFAULT
        };

        /// <summary>
        /// Resistor values used in the divider formula of Steinhart_Hart_Equation. R59 is the
        /// numerator and R60 is subtracted from the quotient.
        /// </summary>
        public enum Resistor : int
        {
            R59 = 10000,
            R60 = 1000
        };

        //Permitted Data
        private enum eUserPermittedAccess
        {
            /// <summary>
            /// Each value is an index into _sUserPermittedAccess. The constructor fills each slot
            /// from the matching CConfigPersisted flag, with SetTime taken from IFSetupSetIFRTC.
            /// </summary>
            SetTime = 0,
            RadioPower = 1,
            RadioRegion = 2,
            PplusLEDStatus = 3,
            DistProductionTab = 4,
            DistCustomTab = 5
        }

        /// <summary>
        /// Permission flags stored as strings. Every check in the form compares against "1", so any
        /// other value, including null, counts as denied.
        /// </summary>
        private string[] _sUserPermittedAccess;

        //----------------------------------------------------------------------------------

        //defining delegates for thread safe write
        private delegate void MHandler(ReadEventArgs args);
        /// <summary>
        /// These delegates give BeginInvoke a typed target, so NewMessage and ConnectionEvent can
        /// hand their event arguments to the UI-thread handlers.
        /// </summary>
        private delegate void SMMessageHandler(SMEventArgs smeArgs);
        private delegate void ConnectionHandler(ConnectionEventArgs args);

        /// <summary>
        /// Last decoded reply text. UpdateMessageDisplay stores it so that OnPaintBackground can
        /// draw it again after the background has been repainted.
        /// </summary>
        private string _graphicsText = "";

        /// <summary>
        /// Draws reply text into the rectangle that the constructor sets below the tab control.
        /// </summary>
        private ChartLib.CChart _chart;
        /// <summary>
        /// Stays true until the first Activated run finishes building the System list. While it is
        /// true, both SelectedIndexChanged handlers do nothing, so the selection changes caused by
        /// construction and by SetupSysTab's first run are ignored.
        /// </summary>
        private bool _bFirstRun = true;
        private char[] cDistributorOptionsArray = null;


        //-------------CONSTRUCTOR-----------------

        public frmEngineering()
        {
            // Must come first, because every control used below is created here.
            InitializeComponent();

            //User's Permitted Access	        
            _sUserPermittedAccess = new string[Enum2.GetValues(typeof(eUserPermittedAccess)).Length];
            // Permissions are read only here. A config change made while this form exists has no
            // effect until a new form is built.
            _sUserPermittedAccess[(int)eUserPermittedAccess.SetTime] = CConfigPersisted.IFSetupSetIFRTC ? "1" : "0";
            _sUserPermittedAccess[(int)eUserPermittedAccess.RadioPower] = CConfigPersisted.IFSetupRadioPower ? "1" : "0";
            _sUserPermittedAccess[(int)eUserPermittedAccess.RadioRegion] = CConfigPersisted.IFSetupRadioRegion ? "1" : "0";
            _sUserPermittedAccess[(int)eUserPermittedAccess.PplusLEDStatus] = CConfigPersisted.IFSetupPplusLEDStatus ? "1" : "0";
            _sUserPermittedAccess[(int)eUserPermittedAccess.DistProductionTab] = CConfigPersisted.InterfaceSetupProductionTab ? "1" : "0";
            _sUserPermittedAccess[(int)eUserPermittedAccess.DistCustomTab] = CConfigPersisted.InterfaceSetupCustomTab ? "1" : "0";
            //END

            mitemConnect.Text = CResourceHandler.Instance.NameText("Eng_Mnu_Connect");
            // Replaces the designer's fixed captions with localized text from the resource
            // handler.
            itemSend.Text = CResourceHandler.Instance.NameText("Eng_Send_Btn");
            this.Text = CResourceHandler.Instance.NameText("Icon_IFSetup_Text");
            lblSysCmd.Text = CResourceHandler.Instance.NameText("Eng_Cmd_Lbl");
            lblCustom.Text = CResourceHandler.Instance.NameText("Eng_CustLbl_Name");
            lblSysSubCommand.Text = CResourceHandler.Instance.NameText("Cowl_Param_Lbl");

            // Tab captions are set even for tabs that may stay hidden, so they are ready whenever
            // Activated adds them.
            tabSysSetup.Text = CResourceHandler.Instance.NameText("Eng_SysTab_Name");
            tabProduction.Text = CResourceHandler.Instance.NameText("Eng_ProdTab_Name");
            tbpCustom.Text = CResourceHandler.Instance.NameText("Eng_CustTab_Name");

            //Chart
            _chart = new CChart();
            // The text area starts 5 pixels below the tab control's bottom edge and is 200 by 130.
            // At the designer's 96 DPI layout that is 0 + 158 + 5 = 163 from the top.
            RectangleF rect = new RectangleF(20, tbcCommands.Bottom + 5, 200, 130);
            _chart.SetTextArea(rect);

            // Both optional tabs start out removed, which leaves the System tab alone at index 0.
            // frmEngineering_Activated adds each one back only if its permission is "1".
            tbcCommands.TabPages.RemoveAt(tbcCommands.TabPages.IndexOf(tabProduction));
            tbcCommands.TabPages.RemoveAt(tbcCommands.TabPages.IndexOf(tbpCustom));

            // Subscribed here and unsubscribed in frmEngineering_Closing. The handlers only queue
            // work onto the UI thread with BeginInvoke.
            CMessageInterface.Instance.completeMessage += new CompleteMessageEventHandler(NewMessage);
            CMessageInterface.Instance.connectionEvent += new ConnectionEventHandler(ConnectionEvent);
            // Keeps the soft input panel hidden until a field's focus handler enables it.
            inputPanel1.Enabled = false;
        }

        //-------------END CONSTRUCTOR-----------------	

        #region gps routines

        #endregion

        #region Events
        private void tbSerialNo_GotFocus(object sender, EventArgs e)
        {
            // Shows the soft input panel when this focus handler runs. The constructor and Closing
            // keep it disabled otherwise.
            inputPanel1.Enabled = true;
        }

        private void frmEngineering_Activated(object sender, EventArgs e)
        {
            // Rebuilds the System list on every activation, so the list always reflects the
            // permission flags and starts at item 0.
            SetupSysTab();
            // Cleared only after SetupSysTab, so the selection change that SetupSysTab causes is
            // ignored the first time but handled from then on.
            _bFirstRun = false;

            // Tabs are appended after the System tab, so Production takes index 1, and Custom
            // takes index 2 or 1 depending on whether Production is present. CommandCentre and
            // tbcCommands_SelectedIndexChanged depend on these positions.
            if (_sUserPermittedAccess[(int)eUserPermittedAccess.DistProductionTab] == "1")
            {
                tbcCommands.TabPages.Add(tabProduction);
                // Refills the production list each time the tab is added, so its items stay in
                // ProductionCommand order.
                SetupProdTab();
            }

            if (_sUserPermittedAccess[(int)eUserPermittedAccess.DistCustomTab] == "1")
            {
                // Custom needs no list setup, since its content is the free-text edit box read by
                // itemSend_Click.
                tbcCommands.TabPages.Add(tbpCustom);
            }
        }

        private void frmEngineering_Deactivate(object sender, EventArgs e)
        {
            // Mirrors Activated by removing the permitted tabs it added, located by IndexOf
            // because their positions depend on which tabs are present.
            if (_sUserPermittedAccess[(int)eUserPermittedAccess.DistProductionTab] == "1")
            {
                tbcCommands.TabPages.RemoveAt(tbcCommands.TabPages.IndexOf(tabProduction));
            }

            if (_sUserPermittedAccess[(int)eUserPermittedAccess.DistCustomTab] == "1")
            {
                tbcCommands.TabPages.RemoveAt(tbcCommands.TabPages.IndexOf(tbpCustom));
            }
        }

        private void frmEngineering_Load(object sender, EventArgs e)
        {
            //updating connection status info:
            if (CMessageInterface.Instance.ConnectionStatus)
            {
                // Already connected, so the status and device name are shown without reconnecting.
                sbEng.Text = CResourceHandler.Instance.NameText("Msg_Connected") + CMessageInterface.Instance.ConnectedDevice;
            }
            else
            {
                // Starts a connection and then shows the not-connected text.
                // UpdateConnectionStatus overwrites it if the message interface later raises
                // connectionEvent.
                Connect();
                sbEng.Text = CResourceHandler.Instance.NameText("Msg_Not_Connected") + CMessageInterface.Instance.ConnectedDevice;
            }
            // Load therefore performs the same list building and tab insertion as an activation.
            frmEngineering_Activated(sender, e); // Mono raises no Activated without a window manager
        }

        private void frmEngineering_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Removes the handlers added in the constructor, so the shared CMessageInterface
            // instance stops calling into this form. A newly built delegate works for removal
            // because delegates for the same method and target compare equal.
            CMessageInterface.Instance.completeMessage -= new CompleteMessageEventHandler(NewMessage);
            CMessageInterface.Instance.connectionEvent -= new ConnectionEventHandler(ConnectionEvent);
            // Leaves the soft input panel off when the form closes.
            inputPanel1.Enabled = false;
        }

        private void menuItem1_Click(object sender, EventArgs e)
        {
            // Closes the current link first, so Connect starts from a closed interface instead of
            // an open one.
            CMessageInterface.Instance.Close();
            Connect();
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // Appends the text as typed, with no validation. Empty text adds an empty entry.
            lbCustomCmdList.Items.Add(tbCustomCommand.Text);
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, and this check skips that case.
            if (lbCustomCmdList.SelectedIndex >= 0)
            {
                lbCustomCmdList.Items.RemoveAt(lbCustomCmdList.SelectedIndex);
            }
        }

        private void itemSend_Click(object sender, EventArgs e)
        {
            try
            {
                // Only Production and Custom are ever removed from the tab control, so this branch
                // is taken and the else branch falls back to the System commands.
                if (tbcCommands.TabPages.Contains(tabSysSetup))
                {
                    // When the Custom tab is absent, IndexOf returns -1, which no selected tab
                    // index equals, so the request goes to CommandCentre.
                    if (tbcCommands.SelectedIndex == tbcCommands.TabPages.IndexOf(tbpCustom))
                    {
                        // Custom Commands
                        string[] sCommands = tbCommandEdit.Text.Split(new char[] { ',' });
                        // The comma-separated hex text becomes one packet with one byte per piece.
                        // For example, "4B,22" gives {0x4B, 0x22}.
                        byte[] buffer = new byte[sCommands.Length];
                        int i = 0;

                        try
                        {
                            foreach (string str in sCommands)
                            {
                                // Each piece is parsed as hex, so "FF" gives 255 and "100"
                                // overflows. An empty piece, such as one left by a trailing comma,
                                // throws FormatException, which the outer catch reports instead of
                                // this one.
                                buffer[i++] = byte.Parse(str, System.Globalization.NumberStyles.HexNumber);
                            }
                        }
                        catch (OverflowException except)
                        {
                            // If any piece is out of range, the message box is shown and nothing
                            // is sent.
                            MessageBox.Show(except.Message, CResourceHandler.Instance.NameText("Eng_CustomCmdErr_Str"));
                            return;
                        }

                        // The packet is written only while connected. Otherwise the parsed bytes
                        // are dropped without a message.
                        if (CMessageInterface.Instance.ConnectionStatus)
                        {
                            CMessageInterface.Instance.Write(buffer);
                        }
                    }
                    else
                    {
                        //All other Commands
                        CommandCentre(tbcCommands.SelectedIndex);
                    }
                }
                else
                {
                    // Falls back to the System command handling, index 0.
                    CommandCentre(0);
                }
            }
            catch (IndexOutOfRangeException except)
            {
                // Exceptions from parsing and from the command builders are shown in a message box
                // instead of escaping the menu click.
                MessageBox.Show(except.Message);
            }
            catch (Exception except)
            {
                MessageBox.Show(except.Message);
            }
        }

        private void tbcCommands_SelectedIndexChanged(object sender, EventArgs e)
        {
            //reset now the sub command index.
            if ((_bFirstRun == false) && (true == tbcCommands.TabPages.Contains(tabSysSetup)))
            {
                // Index 0 is always the System tab. Indices 1 and 2 hold Production and Custom
                // only when both are present, so each branch checks its permission again before
                // touching its controls.
                switch (tbcCommands.SelectedIndex)
                {
                    case (int)SystemCommand.GET_VERSION:

                        cbSysCommands.Focus();
                        // Resets the System tab to its first command and, if a sub-command list
                        // has items, to its first sub-command.
                        cbSysCommands.SelectedIndex = (int)SystemCommand.GET_VERSION;
                        if (cbSysSubCommands.Items.Count > 0)
                        {
                            cbSysSubCommands.SelectedIndex = 0;
                        }
                        break;

                    case 1:
                        if (_sUserPermittedAccess[(int)eUserPermittedAccess.DistProductionTab] == "1")
                        {
                            cbProdCmds.Focus();
                            // Activated runs SetupProdTab before adding this tab, so the list has
                            // an item at index 0 here.
                            cbProdCmds.SelectedIndex = 0;
                        }
                        break;

                    case 2:
                        if (_sUserPermittedAccess[(int)eUserPermittedAccess.DistCustomTab] == "1")
                        {
                            // Moves focus to the custom command field when the Custom tab is
                            // selected.
                            tbCustomCommand.Focus();
                        }
                        break;
                }
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // The base call paints the background first. The stored reply text is then drawn on
            // top, but only while the first System command is selected.
            base.OnPaintBackground(e);
            if (cbSysCommands.SelectedIndex == 0)
            {
                _chart.DrawString(this, _graphicsText);
            }
        }
        #region Button Press Events
        private void btnDisconn_Click(object sender, EventArgs e)
        {
            // Shows the not-connected text without the device name, unlike the other status
            // updates in this form.
            CMessageInterface.Instance.Close();
            sbEng.Text = CResourceHandler.Instance.NameText("Msg_Not_Connected");
        }


        //--------------------------------------------------------------------
        //--------------------------------------------------------------------

        #endregion

        #region Other Events

        private void cbSysCommands_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignored until the first activation has finished building the lists.
            if (_bFirstRun == false)
            {
                // Defaults to GET_VERSION, which reaches the default branch below, so any command
                // without sub-commands hides the sub-command controls.
                SystemCommand iSysCmd = SystemCommand.GET_VERSION;

                // Compares the localized text against the selected item, so the match works in any
                // resource language as long as SetupSysTab used the same keys.
                if (CResourceHandler.Instance.NameText("Sys_Cmd_Sounder").Equals(cbSysCommands.SelectedItem))
                {
                    iSysCmd = SystemCommand.TOGGLE_SOUNDER;
                }
                else if (CResourceHandler.Instance.NameText("Sys_Cmd_RdMainBatt").Equals(cbSysCommands.SelectedItem))
                {
                    iSysCmd = SystemCommand.READ_SYS_MAIN_BATT;
                }
                else if (CResourceHandler.Instance.NameText("Sys_Att_Radio").Equals(cbSysCommands.SelectedItem))
                {
                    iSysCmd = SystemCommand.ATTENUATE;
                }

                // Each branch rebuilds cbSysSubCommands. The order of the added items fixes the
                // SelectedIndex that SysMainBattery, ToggleSounder and AttenuateRadio later turn
                // into packet bytes.
                switch ((uint)iSysCmd)
                {
                    case (uint)SystemCommand.TOGGLE_SOUNDER:

                        cbSysSubCommands.Items.Clear();
                        lblSysSubCommand.Visible = true;
                        cbSysSubCommands.Visible = true;

                        // Five sounder options. ToggleSounder sends 16, 48, 20, 60 and 0 for
                        // indices 0 to 4.
                        cbSysSubCommands.Items.Add(CResourceHandler.Instance.NameText("Sys_SubCmd_SndLongLeak"));
                        cbSysSubCommands.Items.Add(CResourceHandler.Instance.NameText("Sys_SubCmd_SndLongAny"));
                        cbSysSubCommands.Items.Add(CResourceHandler.Instance.NameText("Sys_SubCmd_SndAnyLeak"));
                        cbSysSubCommands.Items.Add(CResourceHandler.Instance.NameText("Sys_SubCmd_SndAny"));
                        cbSysSubCommands.Items.Add(CResourceHandler.Instance.NameText("Sys_SubCmd_SndOff"));

                        break;

                    case (uint)SystemCommand.READ_SYS_MAIN_BATT:

                        cbSysSubCommands.Items.Clear();
                        lblSysSubCommand.Visible = true;
                        cbSysSubCommands.Visible = true;

                        // Four readings. SysMainBattery sends sub-codes 1 to 4 for indices 0 to 3,
                        // and the reply decoder reads the same codes from byte 4.
                        cbSysSubCommands.Items.Add(CResourceHandler.Instance.NameText("Sys_SubCmd_BattTemp"));
                        cbSysSubCommands.Items.Add(CResourceHandler.Instance.NameText("Sys_SubCmd_BattVolts"));
                        cbSysSubCommands.Items.Add(CResourceHandler.Instance.NameText("Sys_SubCmd_BattExtVolts"));
                        cbSysSubCommands.Items.Add(CResourceHandler.Instance.NameText("Sys_SubCmd_BattChg"));

                        break;

                    case (uint)SystemCommand.ATTENUATE:

                        cbSysSubCommands.Items.Clear();
                        lblSysSubCommand.Visible = true;
                        cbSysSubCommands.Visible = true;

                        // AttenuateRadio sends 0 for index 0 and 1 for any other index.
                        cbSysSubCommands.Items.Add(CResourceHandler.Instance.NameText("Sys_SubCmd_AttOff"));
                        cbSysSubCommands.Items.Add(CResourceHandler.Instance.NameText("Sys_SubCmd_AttOn"));

                        break;

                    default:
                        // Hides the controls but keeps their previous items, so the check below
                        // can still select index 0 of a hidden list.
                        lblSysSubCommand.Visible = false;
                        cbSysSubCommands.Visible = false;
                        break;
                }

                if (cbSysSubCommands.Items.Count > 0)
                {
                    // Starts each non-empty list at its first entry, so Send has a sub-command
                    // selected.
                    cbSysSubCommands.SelectedIndex = 0;
                }
            }
        }

        #endregion
        #endregion

        // OTHER ROUTINES
        // ================= NEW MESSAGE ========================
        /* Delegates or Invoke methods are required whenever you run 
        * events and messages in different threads. In general, you 
        * should always update the UI in the thread that it was created in */
        private void NewMessage(object sender, ReadEventArgs args)
        {
            // BeginInvoke queues UpdateMessageDisplay on the UI thread and returns without
            // waiting, so the raising thread is not held up by decoding or drawing.
            BeginInvoke(new MHandler(UpdateMessageDisplay), new object[] { args });
        }

        private void ConnectionEvent(object sender, ConnectionEventArgs args)
        {
            // Connection changes take the same BeginInvoke route, because sbEng may only be
            // updated on the UI thread.
            BeginInvoke(new ConnectionHandler(UpdateConnectionStatus), new object[] { args });
        }
        public void UpdateConnectionStatus(ConnectionEventArgs args)
        {
            //updating connection status info:
            if (args.status)
            {
                // args.status being true means connected. The device name is read from the
                // interface, not from the event.
                sbEng.Text = CResourceHandler.Instance.NameText("Msg_Connected") + CMessageInterface.Instance.ConnectedDevice;
            }
            else
            {
                sbEng.Text = CResourceHandler.Instance.NameText("Msg_Not_Connected") + CMessageInterface.Instance.ConnectedDevice;
            }
        }

        //This is the function that is run whenever the Invoke notifies it of the event
        // ================= UPDATE MESSAGE ================	
        public void UpdateMessageDisplay(ReadEventArgs args)
        {
            string str = "";

            try
            {
                // Byte 3 is taken as the reply's command code. A reply shorter than 4 bytes throws
                // IndexOutOfRangeException, which the catch below shows.
                switch (args.completeBytes[3]) //Switch case based on the command
                {
                    case 57:
                    case 58:
                        {
                            int ipad;
                            int adc;
                            double dvalue;
                            // Bytes 5 and 6 form a big-endian 16-bit value. For example, 0x0C and
                            // 0xE4 give 0x0CE4 = 3300.
                            ipad = args.completeBytes[5];
                            adc = args.completeBytes[6];
                            int combined16bit = (ipad << 8) | (adc);

                            // Byte 4 picks the reading, using the same codes 1 to 4 that
                            // SysMainBattery sends.
                            switch (args.completeBytes[4])
                            {
                                case 1:

                                    // Converts the raw count to degrees Celsius with the
                                    // thermistor formula.
                                    dvalue = Steinhart_Hart_Equation(combined16bit);
                                    str = dvalue.ToString("0.00") + " ºC";
                                    break;

                                case 2:
                                case 3:
                                    // The value is divided by 1000, so 3300 becomes "3.30 V".
                                    dvalue = (combined16bit / 1000.0);
                                    str = dvalue.ToString("0.00") + " V";
                                    break;

                                case 4:

                                    // Only the high byte is checked: 1 means charging and any
                                    // other value means discharging.
                                    if (ipad == 1)
                                    {
                                        str = CResourceHandler.Instance.NameText("Eng_Msg_Charging");
                                    }
                                    else
                                    {
                                        str = CResourceHandler.Instance.NameText("Eng_Msg_Discharging");
                                    }
                                    break;

                                default:
                                    str = CResourceHandler.Instance.NameText("Gen_Str_NotRecog");
                                    break;
                            }
                            break;
                        }

                    case 50:
                        str =CResourceHandler.Instance.NameText("Eng_Time_Reply"); //String representing Time Set
                        break;

                    case 51:
                        // Uses the first text already decoded with the reply, not the raw bytes.
                        str = args.completeMessage[0]; //String representing Time Status
                        break;

                    case 100:
                        // Byte 4 is 0 or 1, as in AttenuateRadio's second byte. Any other value
                        // leaves str empty, and a blank is drawn.
                        if (args.completeBytes[4] == 0)
                        {
                            str = CResourceHandler.Instance.NameText("Eng_RadioNotAttenuated_Reply");
                        }
                        else if (args.completeBytes[4] == 1) //0x01
                        {
                            str = CResourceHandler.Instance.NameText("Eng_RadioAttenuated_Reply");
                        }
                        break;

                    case 75:
                        switch (args.completeBytes[4])
                        {
                            // 0x22 is 34, the sub-code that GetSWVersion sends.
                            case 0x22:
                                byte[] version;
                                // Copies everything after byte 4, then decodes all but its last 3
                                // bytes as ASCII. A 12-byte reply gives 7 copied bytes and 4
                                // characters. A reply under 8 bytes makes the count negative, and
                                // the resulting exception is reported below.
                                version = new byte[args.completeBytes.Length - 5];
                                Array.Copy(args.completeBytes, 5, version, 0, args.completeBytes.Length - 5);
                                char[] chars = new char[System.Text.Encoding.ASCII.GetCharCount(version, 0, version.Length - 3)];
                                System.Text.Encoding.ASCII.GetChars(version, 0, version.Length - 3, chars, 0);

                                str = new string(chars);
                                break;

                            default:
                                str = CResourceHandler.Instance.NameText("Gen_Str_NotRecog");
                                break;
                        }
                        break;

                    case 52:     //Set Serial Number    
                        // Replies for which a fixed confirmation text is enough map straight to a
                        // resource string, with no payload decoding.
                        str = CResourceHandler.Instance.NameText("Eng_Serial_Set");
                        break;

                    case 60:      //Set Bluetooth Name
                        str = CResourceHandler.Instance.NameText("Eng_BTName_Set");
                        break;

                    case 59:     //Set Sounder
                        str = CResourceHandler.Instance.NameText("Eng_Sounder_Set");
                        break;

                    case 56:     //Read System Status
                        //Not yet implemented
                        str = CResourceHandler.Instance.NameText("Gen_Not_Implemented");
                        break;

                    case 54:     //Read Dongle
                        //Not yet implemented
                        str = CResourceHandler.Instance.NameText("Gen_Not_Implemented");
                        break;

                    case 3:     //NACK
                        // Reply code 3 shows a generic error text.
                        str = CResourceHandler.Instance.NameText("Gen_Msg_Error");
                        break;

                    case 125:     //Set Radio Region
                        // The same code 125 that SetRegion sends.
                        str = CResourceHandler.Instance.NameText("Eng_Att_Reply");
                        break;

                    case 164:     //Set LED Status
                        // Byte 4 is the LED state 0, 1 or 2 that SetPPlusLED sends. Other values
                        // leave str empty.
                        if (args.completeBytes[4] == 0)
                        {
                            str = CResourceHandler.Instance.NameText("Eng_PermalogLEDStatusOff_Str");
                        }
                        else if (args.completeBytes[4] == 1)
                        {
                            str = CResourceHandler.Instance.NameText("Eng_PermalogLEDStatusOn_Str");
                        }
                        else if (args.completeBytes[4] == 2)
                        {
                            str = CResourceHandler.Instance.NameText("Eng_PermalogLEDStatusDefault_Str");
                        }
                        break;

                    default:   //Default case - if received unknown message
                        // Unknown codes are shown as a hex dump. For example, bytes 1 and 171 give
                        // "0x01 0xAB ".
                        System.Text.StringBuilder sb = new System.Text.StringBuilder(args.completeBytes.Length * 2);
                        foreach (byte b in args.completeBytes)
                            sb.AppendFormat(CResourceHandler.Instance.Culture, "0x{0:X2} ", b);
                        str = sb.ToString();
                        break;
                }       //End of switch on the opcode


                // Only replies longer than 4 bytes are stored and drawn. A 4-byte reply is decoded
                // but not displayed.
                if (args.completeBytes.Length > 4)
                {
                    _graphicsText = str; // kept for OnPaintBackground to draw again
                    _chart.DrawString(this, str);
                }

            }
            catch (IndexOutOfRangeException e)
            {
                // Decoding errors, such as a reply too short for the bytes read, are reported in a
                // message box on the UI thread.
                MessageBox.Show(e.Message);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }   //End of UpdateMessageDisplay

        public void UpdateMessageDisplay(string str)
        {
            // Draws the text without storing it in _graphicsText, so a later repaint draws the
            // previously stored reply instead.
            _chart.DrawString(this, str);
        }


        //=== END OF UPDATE MESSAGE =====


        private void CommandCentre(int tabIndex)
        {
            // Commands are identified by the selected item's text, so cbSysCommands must hold
            // exactly the resource strings compared below.
            string strSelectedCommand = cbSysCommands.SelectedItem.ToString();

            // tabIndex is the tab position: 0 for System and 1 for Production when that tab is
            // present.
            switch (tabIndex)
            {
                case (int)SystemCommand.GET_VERSION:

                    // A text that matches none of these branches sends nothing.
                    if (strSelectedCommand == CResourceHandler.Instance.NameText("Sys_CmdList_SWGetVersion"))
                    {
                        GetSWVersion();
                    }
                    else if (strSelectedCommand == CResourceHandler.Instance.NameText("Sys_CmdList_SetTime"))
                    {
                        SetTimeDate();
                    }
                    else if (strSelectedCommand == CResourceHandler.Instance.NameText("Sys_CmdList_GetTime"))
                    {
                        GetTimeDate();
                    }
                    else if (strSelectedCommand == CResourceHandler.Instance.NameText("Sys_Cmd_RdMainBatt"))
                    {
                        SysMainBattery();
                    }
                    else if (strSelectedCommand == CResourceHandler.Instance.NameText("Sys_Cmd_Sounder"))
                    {
                        ToggleSounder();
                    }
                    else if (strSelectedCommand == CResourceHandler.Instance.NameText("Sys_Att_Radio"))
                    {
                        AttenuateRadio();
                    }
                    else if (strSelectedCommand == CResourceHandler.Instance.NameText("Eng_UKRadioPermalog_Str"))
                    {
                        // Each region string maps to a RadioRegion, which SetRegion converts to
                        // its wire byte.
                        SetRegion(RadioRegion.UK);
                    }
                    else if (strSelectedCommand == CResourceHandler.Instance.NameText("Eng_USARadioPermalog_Str"))
                    {
                        SetRegion(RadioRegion.USA);
                    }
                    else if (strSelectedCommand == CResourceHandler.Instance.NameText("Eng_HongKongRadioPermalog_Str"))
                    {
                        SetRegion(RadioRegion.HK);
                    }
                    else if (strSelectedCommand == CResourceHandler.Instance.NameText("Eng_China784RadioPermalog_Str"))
                    {
                        SetRegion(RadioRegion.CHINA_784);
                    }
                    else if (strSelectedCommand == CResourceHandler.Instance.NameText("Eng_China433RadioPermalog_Str"))
                    {
                        SetRegion(RadioRegion.CHINA_433);
                    }
                    else if (strSelectedCommand == CResourceHandler.Instance.NameText("Eng_JapanRadioPermalog_Str"))
                    {
                        SetRegion(RadioRegion.JAPAN);
                    }
                    else if (strSelectedCommand == CResourceHandler.Instance.NameText("Eng_PermalogLEDOff_Str"))
                    {
                        // LED states are 0 for off, 1 for on and 2 for default, the same values
                        // the decoder reads back for code 164.
                        SetPPlusLED(0);
                    }
                    else if (strSelectedCommand == CResourceHandler.Instance.NameText("Eng_PermalogLEDOn_Str"))
                    {
                        SetPPlusLED(1);
                    }
                    else if (strSelectedCommand == CResourceHandler.Instance.NameText("Eng_PermalogLEDStatusDefault_Str"))
                    {
                        SetPPlusLED(2);
                    }
                    break;

                case 1:
                    {
                        // Depends on the cbProdCmds order matching ProductionCommand. With no
                        // selection, SelectedIndex is -1, which matches no case, and nothing is
                        // sent.
                        switch (cbProdCmds.SelectedIndex)
                        {
                            case (int)ProductionCommand.READ_PCB_REV:
                                ReadPCBRev();
                                break;

                            case (int)ProductionCommand.TEST_SOUNDER_ON:
                            // On and off share one builder, which reads the selection again to
                            // choose the byte.
                            case (int)ProductionCommand.TEST_SOUNDER_OFF:
                                TestSounder();
                                break;

                            case (int)ProductionCommand.TEST_LED_ON:
                            case (int)ProductionCommand.TEST_LED_OFF:
                                TestLED();
                                break;

                            case (int)ProductionCommand.TEST_SWITCH:
                                TestSwitch();
                                break;

                            case (int)ProductionCommand.READ_BACKUP_BATT:
                                ReadBackupBatt();
                                break;
                        }
                    }
                    break;

                default:
                    // Reached for any tab index other than 0 or 1.
                    MessageBox.Show(CResourceHandler.Instance.NameText("Gen_Str_NotRecog"));
                    break;
            }
        }

        //New connection to a Bluetooth or Serial Device 
        private void Connect()
        {
            string result = "";
            // The result text that Connect fills is discarded here. The status bar is updated from
            // ConnectionStatus in Load or by UpdateConnectionStatus.
            CMessageInterface.Instance.Connect(ref result);
        }

        // Commands

        #region Commands
        private bool ValidSounderParam(string text)
        {
            // Empty text counts as valid. Otherwise the text must convert to a byte from 0 to 255:
            // "300" overflows and "abc" is a format error, and both show the message and return
            // false.
            try
            {
                if (text != "")
                {
                    Convert.ToByte(text);
                }
            }
            catch (OverflowException)
            {
                MessageBox.Show(CResourceHandler.Instance.NameText("Eng_SounderParam_Msg"));
                return false;
            }
            catch (FormatException)
            {
                MessageBox.Show(CResourceHandler.Instance.NameText("Eng_SounderParam_Msg"));
                return false;
            }
            return true;
        }

        private bool ValidAttenuateParam(string text)
        {
            // Accepts empty text, "0" or "1". "2" fails the range check, "-1" overflows and
            // non-numeric text fails to parse, and each case shows the same message and returns
            // false.
            try
            {
                if (text != "")
                {
                    byte bTextValue = Convert.ToByte(text);
                    if (bTextValue > 1)
                    {
                        MessageBox.Show(CResourceHandler.Instance.NameText("Eng_AttParam_Msg"));
                        return false;
                    }                    
                }
            }
            catch (OverflowException)
            {
                MessageBox.Show(CResourceHandler.Instance.NameText("Eng_AttParam_Msg"));
                return false;
            }
            catch (FormatException)
            {
                MessageBox.Show(CResourceHandler.Instance.NameText("Eng_AttParam_Msg"));
                return false;
            }
            return true;
        }


        private void SetupProdTab()
        {
            // Clears the list before adding, so repeated activations do not duplicate items. The
            // Add order defines the ProductionCommand indices.
            lblProdCmd.Text = CResourceHandler.Instance.NameText("Eng_Cmd_Lbl");
            cbProdCmds.Items.Clear();
            cbProdCmds.Items.Add(CResourceHandler.Instance.NameText("Eng_ProdList_ReadPCBRev"));
            cbProdCmds.Items.Add(CResourceHandler.Instance.NameText("Eng_ProdList_TestSoundOn"));
            cbProdCmds.Items.Add(CResourceHandler.Instance.NameText("Eng_ProdList_TestSoundOff"));
            cbProdCmds.Items.Add(CResourceHandler.Instance.NameText("Eng_ProdList_TestLEDOn"));
            cbProdCmds.Items.Add(CResourceHandler.Instance.NameText("Eng_ProdList_TestLEDOff"));
            cbProdCmds.Items.Add(CResourceHandler.Instance.NameText("Eng_ProdList_TestSwitch"));
            cbProdCmds.Items.Add(CResourceHandler.Instance.NameText("Sys_Cmd_RdBackBatt"));
        }

        private void SetupSysTab()
        {
            // Rebuilt from scratch on every call. Optional entries are inserted depending on
            // permissions, so item positions shift and only the text identifies a command.
            cbSysCommands.Items.Clear();
            cbSysCommands.Items.Add(CResourceHandler.Instance.NameText("Sys_CmdList_SWGetVersion"));
            cbSysCommands.Items.Add(CResourceHandler.Instance.NameText("Sys_CmdList_GetTime"));

            // Set Time sits between Get Time and the battery entry, and only when permitted.
            if (_sUserPermittedAccess[(int)eUserPermittedAccess.SetTime] == "1")
            {
                cbSysCommands.Items.Add(CResourceHandler.Instance.NameText("Sys_CmdList_SetTime"));
            }

            cbSysCommands.Items.Add(CResourceHandler.Instance.NameText("Sys_Cmd_RdMainBatt"));
            cbSysCommands.Items.Add(CResourceHandler.Instance.NameText("Sys_Cmd_Sounder"));

            if (_sUserPermittedAccess[(int)eUserPermittedAccess.RadioPower] == "1")
            {
                cbSysCommands.Items.Add(CResourceHandler.Instance.NameText("Sys_Att_Radio"));
            }

            //the commands from this point to EOF are strickly for Permalog units only
            if (_sUserPermittedAccess[(int)eUserPermittedAccess.RadioRegion] == "1")
            {
                // Six region entries in RadioRegion order, each matched by its text in
                // CommandCentre.
                cbSysCommands.Items.Add(CResourceHandler.Instance.NameText("Eng_UKRadioPermalog_Str"));
                cbSysCommands.Items.Add(CResourceHandler.Instance.NameText("Eng_USARadioPermalog_Str"));
                cbSysCommands.Items.Add(CResourceHandler.Instance.NameText("Eng_HongKongRadioPermalog_Str"));
                cbSysCommands.Items.Add(CResourceHandler.Instance.NameText("Eng_China784RadioPermalog_Str"));
                cbSysCommands.Items.Add(CResourceHandler.Instance.NameText("Eng_China433RadioPermalog_Str"));
                cbSysCommands.Items.Add(CResourceHandler.Instance.NameText("Eng_JapanRadioPermalog_Str"));
            }

            //to access and set Permalog+ LED status
            //this command allows the user to disable the permalog LED    
            if (_sUserPermittedAccess[(int)eUserPermittedAccess.PplusLEDStatus] == "1")
            {
                // Three LED entries that CommandCentre turns into SetPPlusLED states 0, 1 and 2.
                cbSysCommands.Items.Add(CResourceHandler.Instance.NameText("Eng_PermalogLEDOff_Str"));
                cbSysCommands.Items.Add(CResourceHandler.Instance.NameText("Eng_PermalogLEDOn_Str"));
                cbSysCommands.Items.Add(CResourceHandler.Instance.NameText("Eng_PermalogLEDStatusDefault_Str"));
            }

            // Selects Get Version. On the first run the resulting change event does nothing,
            // because _bFirstRun is still true.
            cbSysCommands.SelectedIndex = 0;
        }

        private void ReadPCBRev()
        {
            // All production commands share first byte 70. The second byte picks the test: 1 for
            // the PCB revision, 20 or 21 for the sounder, 22 or 23 for the LED and 25 for the
            // switch.
            byte[] buffer = new byte[2];

            buffer[0] = 70;
            buffer[1] = 1;

            if (CMessageInterface.Instance.ConnectionStatus)
            {
                CMessageInterface.Instance.Write(buffer);
            }
        }

        private void TestSounder()
        {
            byte[] buffer = new byte[2];

            buffer[0] = 70;

            // Any selection other than the two sounder items leaves byte 1 at 0.
            switch (cbProdCmds.SelectedIndex)
            {
                case (int)ProductionCommand.TEST_SOUNDER_ON:
                    buffer[1] = 20;
                    break;

                case (int)ProductionCommand.TEST_SOUNDER_OFF:
                    buffer[1] = 21;
                    break;
            }

            if (CMessageInterface.Instance.ConnectionStatus)
            {
                CMessageInterface.Instance.Write(buffer);
            }
        }

        private void TestLED()
        {
            byte[] buffer = new byte[2];

            buffer[0] = 70;

            // Any selection other than the two LED items leaves byte 1 at 0.
            switch (cbProdCmds.SelectedIndex)
            {
                case (int)ProductionCommand.TEST_LED_ON:
                    buffer[1] = 22;
                    break;

                case (int)ProductionCommand.TEST_LED_OFF:
                    buffer[1] = 23;
                    break;
            }

            if (CMessageInterface.Instance.ConnectionStatus)
            {
                CMessageInterface.Instance.Write(buffer);
            }
        }

        private void TestSwitch()
        {
            byte[] buffer = new byte[2];

            buffer[0] = 70;
            buffer[1] = 25;

            if (CMessageInterface.Instance.ConnectionStatus)
            {
                CMessageInterface.Instance.Write(buffer);
            }
        }

        private void SetRegion(RadioRegion radioRegion)
        {
            byte[] buffer = new byte[2];

            // 125 is also the reply code that UpdateMessageDisplay reports for this command.
            buffer[0] = 125;

            // Translates the logical region into the byte to send. A value outside the enum leaves
            // byte 1 at 0.
            switch (radioRegion)
            {
                case RadioRegion.UK:
                    {
                        buffer[1] = 1;
                    }
                    break;

                case RadioRegion.USA:
                    {
                        buffer[1] = 68;
                    }
                    break;

                case RadioRegion.HK:
                    {
                        buffer[1] = 133;
                    }
                    break;

                case RadioRegion.CHINA_784:
                    {
                        buffer[1] = 134;
                    }
                    break;

                case RadioRegion.CHINA_433:
                    {
                        buffer[1] = 138;
                    }
                    break;

                case RadioRegion.JAPAN:
                    {
                        buffer[1] = 81;
                    }
                    break;
            }

            if (CMessageInterface.Instance.ConnectionStatus)
            {
                CMessageInterface.Instance.Write(buffer);
            }
        }

        private void GetSWVersion()
        {
            byte[] buffer = new byte[2];

            // Command 75 with sub-code 34 (0x22). The decoder's 75/0x22 case extracts the version
            // text from the reply.
            buffer[0] = 75;
            buffer[1] = 34;

            if (CMessageInterface.Instance.ConnectionStatus)
            {
                CMessageInterface.Instance.Write(buffer);
            }
        }

        private void SetTimeDate()
        {
            // Five bytes: command 50 followed by a 32-bit seconds count, most significant byte
            // first.
            byte[] buffer = new byte[5];

            buffer[0] = 50;

            DateTime T = new DateTime(1970, 01, 01);
            // DateTime.Now is local time, so the count is measured from the epoch built above to
            // the handheld's local clock, not to UTC.
            TimeSpan diff = DateTime.Now - T;
            System.Int64 timeInSec = diff.Ticks;
            // Ticks are 100-nanosecond units, so dividing by 10,000,000 gives whole seconds.
            timeInSec /= 10000000;

            // Only the low 32 bits are kept. For example, 0x12345678 seconds gives the bytes 0x12,
            // 0x34, 0x56 and 0x78.
            buffer[1] = (byte)((timeInSec >> 24) & 0xFF);
            buffer[2] = (byte)((timeInSec >> 16) & 0xFF);
            buffer[3] = (byte)((timeInSec >> 8) & 0xFF);
            buffer[4] = (byte)(timeInSec & 0xFF);

            if (CMessageInterface.Instance.ConnectionStatus)
            {
                CMessageInterface.Instance.Write(buffer);
            }
        }

        private void GetTimeDate()
        {
            if (CMessageInterface.Instance.ConnectionStatus)
            {
                // A one-byte request. The reply, code 51, is shown from its decoded message text.
                CMessageInterface.Instance.Write((byte)51);
            }
        }

        private void ReadBattStatus()
        {
            if (CMessageInterface.Instance.ConnectionStatus)
            {
                // Requests 54, 55 and 56 below follow the same pattern: a single byte with no
                // parameters, sent only while connected.
                CMessageInterface.Instance.Write((byte)54);
            }
        }

        private void ReadSysStatus()
        {
            if (CMessageInterface.Instance.ConnectionStatus)
            {
                CMessageInterface.Instance.Write((byte)55);
            }
        }

        private void ReadDongle()
        {
            if (CMessageInterface.Instance.ConnectionStatus)
            {
                CMessageInterface.Instance.Write((byte)56);
            }
        }

        private void ReadBackupBatt()
        {
            if (CMessageInterface.Instance.ConnectionStatus)
            {
                // Request 57 alone, with no sub-code. The decoder handles reply code 57 together
                // with 58 and reads byte 4 as the reading type.
                CMessageInterface.Instance.Write((byte)57);
            }
        }

        private void SysMainBattery()
        {
            byte[] sqmsg = new byte[2];
            // Command 58 with a sub-code taken from the sub-command list.
            sqmsg[0] = 58;

            // Index 0 to 3 becomes sub-code 1 to 4. With no selection (-1), byte 1 stays 0.
            switch (cbSysSubCommands.SelectedIndex)
            {
                case 0:
                    sqmsg[1] = 1;
                    break;
                case 1:
                    sqmsg[1] = 2;
                    break;
                case 2:
                    sqmsg[1] = 3;
                    break;
                case 3:

                    sqmsg[1] = 4;
                    break;
            }

            if (CMessageInterface.Instance.ConnectionStatus)
            {
                CMessageInterface.Instance.Write(sqmsg);
            }
        }

        private void ToggleSounder()
        {
            byte[] buffer = new byte[2];

            buffer[0] = 59;

            // Index 0 sends 16, 1 sends 48, 2 sends 20, 3 sends 60 and 4 sends 0. Any other index
            // leaves the byte at 0.
            switch (cbSysSubCommands.SelectedIndex)
            {
                case 0:
                    buffer[1] = 16;
                    break;
                case 1:
                    buffer[1] = 48;
                    break;
                case 2:
                    buffer[1] = 20;
                    break;
                case 3:
                    buffer[1] = 60;
                    break;
                case 4:
                    buffer[1] = 0;
                    break;
            }

            if (CMessageInterface.Instance.ConnectionStatus)
            {
                CMessageInterface.Instance.Write(buffer);
            }
        }

        private void AttenuateRadio()
        {
            byte[] buffer = new byte[2];

            buffer[0] = 100;

            // Index 0 sends 0. Every other index, including -1 for no selection, sends 1.
            if (cbSysSubCommands.SelectedIndex == 0)
            {
                buffer[1] = 0;
            }
            else
            {
                buffer[1] = 1;
            }

            if (CMessageInterface.Instance.ConnectionStatus)
            {
                CMessageInterface.Instance.Write(buffer);
            }

        }

        //to access and set Permalog+ LED status
        //this command allows the user to disable the permalog LED

        private void SetPPlusLED(int status)
        {
            byte[] buffer = new byte[2];

            buffer[0] = 164;

            // 0 and 1 pass through unchanged, and any other status becomes 2.
            if (status == 0)
            {
                buffer[1] = 0;
            }
            else if (status == 1)
            {
                buffer[1] = 1;
            }
            else
            {
                buffer[1] = 2;
            }

            if (CMessageInterface.Instance.ConnectionStatus)
            {
                CMessageInterface.Instance.Write(buffer);
            }
        }

        // This function converts the adcvalue to temperature readings
        private double Steinhart_Hart_Equation(int adcvalue)
        {
            //Convert the Count to ADC Voltage
            //The codes was run on the 3.3V supply, so ADC reference is 3V
            double Adc = (adcvalue / (Math.Pow(2.0, 16.00))) * 3.0;

            //Calculate Resistance
            /*
             * The temperature perspective, this belongs to an NTC or NTF type resistor with the following specifications:
             * PN5-502N
             * NTC SMD Thermistor - Type: NTC; R25: 5KΩ±2%; B25/85: 3440±1%
             * 
            */

            double Resistance = (int)Resistor.R59 / ((3.3 / Adc) - 1) - (int)Resistor.R60;

            //Steinhart-Hart Equation
            //T = 1/(a + b[ln(Rth)] + c[ln(Rth)]^3)
            double T1 = 0.0011379;
            // Coefficients b and c of the equation, with T1 as a.
            double T2 = 2.3249 * Math.Pow(10, -4);
            double T3 = 0.95782 * Math.Pow(10, -7);
            // For example, adcvalue 32768 gives Adc = 32768 / 65536 × 3.0 = 1.5, Resistance =
            // 10000 / (3.3 / 1.5 − 1) − 1000 ≈ 7333, and ln 7333 ≈ 8.90, which gives about 305.4
            // K. A zero count makes the resistance −1000, so the logarithm and the result are NaN.
            double Temp = 1.0 / (T1 + T2 * Math.Log(Resistance) + T3 * Math.Pow(Math.Log(Resistance), 3));

            //Convert to Celsius
            double Temperature = Temp - 273.0;

            // The Kelvin value minus 273.0, so the example above returns about 32.4 °C.
            return Temperature;

        }
        #endregion
        // END OTHER FUNCTIONS
    }
}
