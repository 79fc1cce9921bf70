using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Patroller2.Properties;
using Microsoft.Win32;
using System.Text;
using CommunicationsLibrary;

namespace Patroller2
{
    /// <summary>
    /// Singleton that frames commands for the Bluetooth interface, reassembles and checks replies,
    /// decodes them and raises completeMessage. The receive state is static and shared by every
    /// read, so a reply split across several reads is rebuilt in one place.
    /// </summary>
    public sealed class CMessageInterface : IDisposable
    {
        #region Enumerations

        /// <summary>
        /// 'Patroller - Main' BT Interface messages.
        /// </summary>
        public enum BTMessage
        {
            //Enum values are hard coded and as per the Interface doc, so don't change them.
            DB_GET_RECORD_COUNT = 40,
            /// <summary>
            /// Decode reports replies to both DB_GET_ALL_RECORDS and DB_GET_NEXT_RECORD as
            /// DB_GET_NEXT_RECORD. Some values repeat in this enum (3 for MSG_TYPE_ERROR and
            /// COWL_SET_TIME, 5 for COWL_SET_PIPE and COWL_PIPE_VAR), so ToString on them may give
            /// either name.
            /// </summary>
            DB_GET_ALL_RECORDS = 41,
            DB_GET_NEXT_RECORD = 42,
            DB_DELETE_RECORD = 43,
            DB_DELETE_ALL_RECORDS = 44,
            DB_GET_CHIRP = 45,
            /// <summary>
            /// SetTimeDate sends this every time the link reports connected.
            /// </summary>
            SYS_SET_TME_DATE = 50,
            SYS_READ_TIME_DATE = 51,
            SYS_SET_SERIAL_NUMBER = 52,
            SYS_READ_SERIAL_NUMBER = 53,
            SYS_READ_BATTERY_STATUS = 54,
            SYS_READ_SYSTEM_STATUS = 55,
            SYS_READ_DONGLE_SETTING = 56,
            SYS_READ_BACKUP_BATTERY = 57,
            SYS_READ_MAIN_BATTERY = 58,
            SYS_CONFIG_SOUNDER = 59,
            SYS_SET_BT_NAME = 60,
            PROD_COMMAND = 70,
            ENG_COMMAND = 75,
            OPS_ATTENUATE_RADIO = 100,
            OPS_ENABLE_RADIO = 101,

            //Message Type defines
            /// <summary>
            /// Full listen reply from IF to PDA.
            /// </summary>
            MSG_TYPE_FULL = 1,

            /// <summary>
            /// Non chirp listen reply from IF to PDA.
            /// </summary>
            MSG_TYPE_SHORT = 232,

            /// <summary>
            /// Negative ack reply from IF to PDA.
            /// </summary>
            MSG_TYPE_ERROR = 3,

            /// <summary>
            /// Full listen reply with chirp data from IF to PDA.
            /// </summary>
            MSG_TYPE_FULL_CHIRP = 230,

            /// <summary>
            /// Short listen reply with chirp data from IF to PDA.
            /// </summary>
            MSG_TYPE_SHORT_CHIRP = 231,


            /// <summary>
            /// Used for the cowl's version.
            /// Parameters for this message are below.
            /// </summary>
            COWL_COMMS_LINK = 110,

            COWL_DUMMY = 39,

            /// <summary>
            /// COWL Test mode. No parameters on top of header and type and CS.
            /// On reception of this message, the device goes into a test mode
            /// whereby the noise level is repeatedly measured and displayed.
            /// To get out of test mode, the unit may require a communication
            /// to reset or change the user interface.
            /// </summary>
            COWL_MON_NOISE = 11,

            /// <summary>
            /// Read ID:
            /// No parameters on top of header and type and CS.
            /// The unit must respond with the SW ID string.
            /// </summary>
            COWL_READ_ID = 0,

            /// <summary>
            /// Set Time:
            /// Another 4 bytes must follow, containing the new time as a UTC 
            /// timestamp. Beware of the UTC offset for time zones and the in-built
            /// time zone offsets in the firmware.
            /// </summary>
            COWL_SET_TIME = 3,

            /// <summary>
            /// Set Standby:
            /// No parameters on top of header and type and CS.
            /// The unit must immediately go into a standby mode.
            /// </summary>
            COWL_SET_STANDBY = 13,

            /// <summary>
            /// Set Pipe:
            /// 1 parameter = unit to which following parameter(s) must be
            /// applied, on top of header and type and CS.
            /// 3 params = threshold (mat structure: TCOWL_Thresh)
            /// Response: either ACK or NAK
            /// If the ‘unit’ is Metal or Plastic:
            /// </summary>
            COWL_SET_PIPE = 5,

            /// <summary>
            /// Set Pipe (constant). Value 10.
            /// 4 more parameter = 4 bytes for min threshold.
            /// </summary>
            COWL_PIPE_METAL = 10,
            /// <summary>
            /// Set Pipe (constant). Value 15.
            /// 4 more parameter = 4 bytes for min threshold.
            /// </summary>
            COWL_PIPE_PLASTIC = 15,

            /// <summary>
            /// Value must be 'Metal' or 'Plastic'.
            /// </summary>
            COWL_PIPE_VAR = 5,

            COWL_HISTOGRAM = 8,

            /// <summary>
            /// Read Day:
            /// No parameters on top of header and type and CS.
            /// The unit must respond with an ACK and the current day, a
            /// single byte containing a number from 1 to 28. The day number
            /// represents the number of days the unit has been in storage since
            /// testing was performed.
            /// </summary>
            COWL_READ_DAY = 18,

            /// <summary>
            /// Read Time:
            /// No parameters on top of header and type and CS.
            /// The unit must respond with the current UTC time as a UTC 
            /// timestamp. Beware of the UTC offset for time zones and the in-built
            /// time zone offsets in the firmware.
            /// </summary>
            COWL_READ_TIME = 2,

            /// <summary>
            /// Read Threshold:
            /// No parameters on top of header and type and CS.
            /// The unit must respond with an ACK and the 4-byte threshold used
            /// for leak detection. Matssructure: TCOWL_Thresh.
            /// </summary>
            COWL_READ_THRESHOLD = 4,

            /// <summary>
            /// Set Serial:
            /// Another 4 bytes (N.B. these are sent MSB-LSB; so they are broken
            /// up as B1,B2,B3,B4) must follow containing a 6 digit serial number.
            /// 16777215 = 0x00ffffff.
            /// B1 = 0x00
            /// B2 = 10s (99104 would have 0x18 as B2)
            /// B3 = 1000s.10000s (0x87)
            /// B4 = 1s (0x90)
            /// This SN forms MSB:LSB as 8790 and the SW will display 1-109-8790
            /// </summary>
            COWL_SET_SERIAL = 252,

            /// <summary>
            /// Set Day:
            /// Another byte must follow, containing a new Day of 1 to 28 (sent as
            /// an 8-bit unsigned integer). Beware!
            /// </summary>
            COWL_SET_DAY = 17,

            /// <summary>
            /// Get Lev and Sp Hist:
            /// 1 more parameter = a byte = day number wanted (0 to 27)
            /// </summary>
            COWL_GET_LEV_AND_SP_HIST = 7,

            /// <summary>
            /// Enable working pattern 49 = 0x31.
            /// By default this working pattern is enabled for all Cowl groups,
            /// for a 600mS listen and check whether the group is enabled
            /// when drop out longer than 25Sec then the loggers will be
            /// disabled until you
            /// come close again, this is a safety.
            /// </summary>
            COWL_PARAM_ENABLE = 49,

            /// <summary>
            /// Enable or disables the device, send 48.
            /// 48 = 0x30.
            /// </summary>            
            COWL_PARAM_DROP = 48,

            /// <summary>
            /// Message to Iface to instruct it to DL all histogram data.
            /// </summary>
            DOWNLOAD_P4_HISTOS_TO_IF = 0x7F,

            /// <summary>
            /// Message to PDA to start new DL process.
            /// </summary>
            DOWNLOAD_P4_HISTOS_TO_PDA = 128,

            /// <summary>
            /// Message from PDA to Iface to start DL'ing the histogram data from the P4 logger.
            /// </summary>
            DOWNLOAD_P4_HISTOS = 140,
            /// <summary>
            /// Reply from Iface to PDA as result of the 140 command.
            /// </summary>
            DOWNLOAD_P4_HISTOS_REPLY = 141,
            /// <summary>
            /// PDA to Iface message to force an end to the DL process.
            /// </summary>
            TERMINATES_P4_HISTO_ACTIVITY_TO_IF = 129,
            /// <summary>
            /// Message from PDA to Iface to DL all level and spread data.
            /// </summary>
            DOWNLOAD_28DAY_LEVEL_AND_SPREAD = 142,
            /// <summary>
            /// Reply from Iface to PDA as result of the 142 command.
            /// </summary>
            DOWNLOAD_28DAY_LEVEL_AND_SPREAD_REPLY = 143,

            /// <summary>
            /// Message from PDA to Iface to read the 12 multisetup parameters.
            /// </summary>
            MULTISETUP_READ = 144,
            /// <summary>
            /// Reply from Iface to PDA as result of the 144 command
            /// </summary>
            MULTISETUP_READ_REPLY = 145,

            /// <summary>
            /// Message from PDA to Iface to write multisetup parameters.
            /// </summary>
            MULTISETUP_WRITE = 146,

            /// <summary>
            /// Reply from Iface to PDA as result of the 146 command.
            /// </summary>
            MULTISETUP_WRITE_REPLY = 147,
        }

        /// <summary>
        /// List all the BT Sub message list.
        /// </summary>
        public enum BTSubMessage
        {
            /// <summary>
            /// Sub message ENG := 70.
            /// </summary>
            SUB_ENG = 0,
        }


        /// <summary>
        /// List all the commands that can be sent to the BT device.
        /// </summary>
        public enum P4MessageCodes
        {
            START_AVAILABLE_LOGGERS = (int)120,
            NEXT_AVAILABLE_LOGGER = (int)121,
            SEND_REQUEST = (int)122,
            REQUEST_REPLY = (int)123,
            /// <summary>
            /// Each positive reply is its request code plus one: 200 gives 201, 202 gives 203, 208
            /// gives 209, 212 gives 213, 224 gives 225 and 232 gives 233.
            /// </summary>
            READ_BY_ID = (int)200,
            WRITE_BY_ID = (int)202,
            SET_REGION = (int)125,
            READ_HISTOGRAM = (int)232,
            ENUM_HISTOGRAMS = (int)234,
            ERASE_HISTOGRAMS = (int)236,
            POSITIVE_IF_TO_LOGGER_SET_RTC_ID = (int)208,
            POSITIVE_SET_RTC = (int)209,
            READID_POSITIVE = (int)201,
            WRITEID_POSITIVE = (int)203,
            EXECUTE_FUNCTION_BY_ID = (int)212,
            EXECUTE_FUNCTION_BY_ID_POSITIVE = (int)213,
            RADIO_OUTPUT_TEST_ID = (int)224,
            RADIO_OUTPUT_TEST_ID_POSITIVE = (int)225,
            READ_HISTOGRAM_POSITIVE = 233,
            ENUM_HISTO_POSITIVE = 235,
            ERASE_HISTO_POSITIVE = 237,

            //Never used by the PATROLLER IF.
            ILLEGAL = (int)255
        }


        /// <summary>
        /// Message framing bytes and message type codes.
        /// </summary>
        public enum Commands : byte
        {
            MSG_HEADER_CHAR = 36, //'$'
            /// <summary>
            /// In a payload, 36 is sent as SUB1 SUB2 (170, 254) and 170 is sent as SUB1 SUB1_SUB
            /// (170, 34). So a bare 36 on the wire can only be a message header.
            /// </summary>
            MSG_HEADER_SUB1 = 170,//'-
            MSG_HEADER_SUB2 = 254,//'×'
            MSG_SUB1_SUB = 34, //'—' The character for overboard data.
            /// <summary>
            /// A type/sequence byte splits into the top three bits (MSG_TYPE_MASK) and the low five
            /// bits (MSG_SEQ_MASK, MSG_SEQ_BITSIZE wide). For example, 0xC1 is type 0xC0
            /// (MSG_TYPE_ENDMSG) with sequence 1.
            /// </summary>
            MSG_SEQ_MASK = 0x1f,
            MSG_SEQ_BITSIZE = 5,

            /// <summary>
            /// The type values below are multiples of 32, so each one fits the top three bits: 0,
            /// 32, 64 and so on up to 224.
            /// </summary>
            MSG_TYPE_MASK = 0xE0,

            //NAK without a error code totally invalidates the message sent.
            MSG_TYPE_ACK = 0,
            MSG_TYPE_NAK_ERR = 32,

            MSG_TYPE_NAK_OOS = 64, //No longer used.
            MSG_TYPE_NAK_CSE = 96, //A message has been recieved in which the calculated check sum was not equal to the recieved check sum.
            MSG_TYPE_PARTMSG = 128,
            MSG_TYPE_RESET = 160,
            MSG_TYPE_ENDMSG = 192,
            MSG_TYPE_HEARTBEAT = 224,

        }

        //Error codes for a NAK ERR.
        //IF_TO_PDA_NO_RESP
        //...The response message exists, but has not been received.
        //IF_TO_PDA_NO_LISTENWINDOW
        //...There has not been a recent radio listen window even though the response message has not been received.
        //IF_TO_PDA_NO_SPACE_IN_IF_TX_QUEUE
        //...The message is to the P4, but the Iface has not got space in its queue to send it.  It will edend the Ack regardless.
        public enum CommandsErrorCodes : byte
        {
            IF_TO_PDA_NO_RESP = 0,
            IF_TO_PDA_NO_LISTENWINDOW = 1,
            IF_TO_PDA_NO_SPACE_IN_IF_TX_QUEUE = 2,
            IF_TO_PDA_NEGATIVE_ACK_CODE_FROM_P4 = 255,
            /// <summary>
            /// Values repeat across the interface and P4 groups (2 appears twice), so ToString on
            /// such a value cannot tell which code is meant.
            /// </summary>
            P4_ERROR_CODE_INCORRECT_PARAMETER_COUNT = 2,
            P4_ERROR_CODE_ILLEGALTIMESTAMP = 1,
        };

        public enum ENUM_PROD_COMMANDS
        {
            /// <summary>
            /// Reads the PCB Revision and Links.
            /// </summary>
            PROD_READ_PCB_REV_LINKS = 1,

            /// <summary>
            /// Reads the PCB Build Date.
            /// </summary>
            PROD_READ_PCB_BUILD = 2,

            /// <summary>
            /// Activate System Sounder.
            /// </summary>
            PROD_TEST_SOUNDER_ON = 20,

            /// <summary>
            /// Deactivate system sounder.
            /// </summary>
            PROD_TEST_SOUNDER_OFF = 21,

            /// <summary>
            /// Activate all LED's on System.
            /// </summary>
            PROD_TEST_LEDS_ON = 22,

            /// <summary>
            /// Deactivate all LED's on System.
            /// </summary>
            PROD_TEST_LEDS_OFF = 23,

            /// <summary>
            /// Read System Switch.
            /// </summary>
            PROD_TEST_SWITCH = 25,

        }


        public enum ENUM_ENG_COMMANDS
        {
            /// <summary>
            /// Provide Raw A/D Values for Battery Voltage (Vcc).
            /// </summary>
            ENG_CAL_BATTERY_VOLTAGE = 1,

            /// <summary>
            /// Provide Raw A/D Values for External Voltage (Vfault).
            /// </summary>
            ENG_CAL_EXTERNAL_VOLTAGE = 2,

            /// <summary>
            /// Provide Raw A/D Values for System Thermistor.
            /// </summary>
            ENG_CAL_THERMISTOR = 3,

            /// <summary>
            /// Provide Date for Firmware Build.
            /// </summary>
            ENG_READ_SW_BUILD_DATE = 11,

            /// <summary>
            /// Provide Time for Firmware Build.
            /// </summary>
            ENG_READ_SW_BUILD_TIME = 12,

            /// <summary>
            /// Read system Baud Rate.
            /// </summary>
            ENG_READ_DEBUG_PORT_SPEED = 21,

            /// <summary>
            /// Set system Baud Rate.
            /// </summary>
            ENG_SET_DEBUG_PORT_SPEED = 22,

            // PATROLLER DETECTION & ALARM THRESHOLD COMMANDS

            /// <summary>
            /// Set 2KHz noise count multiplier (sensitivity against noise).
            /// </summary>
            ENG_SET_RADIO_NOISE_MULTIPLIER = 30,

            /// <summary>
            /// Set 2KHz(divisor) * 100.
            ///(this is the pulse count bias evaluated against the measured noise that must be achieved within a fixed time
            ///frame in order to trigger a chirp).
            /// </summary>
            ENG_SET_RADIO_DIVISIOR = 31,

            /// <summary>
            /// Set 2KHz(signal strength threshold).
            /// </summary>
            ENG_SET_RADIO_SIG_STRENGHT_2kHz = 32,

            /// <summary>
            /// Set 1KHz(signal strength threshold).
            /// </summary>
            ENG_SET_RADIO_SIG_STRENGHT_1kHz = 33,

            ENG_GET_VERSION = 34
        }

        /// <summary>
        /// Message lengths.
        /// </summary>
        private enum MessageConstants
        {
            /// <summary>
            /// Maximum message length.
            /// Extra bytes for padding.
            /// </summary>
            MAX_MSG_LEN = 16,

            /// <summary>
            /// Minmum message length.
            /// </summary>
            MIN_MSG_LEN = 4,

            MSG_LEN = 2,
        }

        public enum P4CommandCodesID : byte
        {
            /// <summary>
            /// Read only, 4 byte.
            /// </summary>
            PERMALOG_DEVICE_SERIAL_NUMBER			= 0x00,
            /// <summary>
            /// Read only, 4 bytes.
            /// </summary>
            PERMALOG_MANUFACTURE_DATE_CODE			= 0x01,
            /// <summary>
            /// 4 bytes.
            /// </summary>
            PERMALOG_PATROL_WINDOW					= 0x02,
            /// <summary>
            /// 4 bytes.
            /// </summary>
            PERMALOG_OPERATING_SETUP				= 0x03,
            /// <summary>
            /// 4 bytes.
            /// </summary>
            PERMALOG_LED_FLASH_MODE					= 0x04,
            /// <summary>
            /// 4 bytes?
            /// </summary>
            PERMALOG_RADIO_MODE						= 0x05,
            /// <summary>
            /// Read only, 4 byte.
            /// </summary>
            PERMALOG_DAYLIGHT_SAVING_DATE			= 0x06, // DST and next DST date
            /// <summary>
            /// 4 bytes.
            /// </summary>
            PERMALOG_AQUALOG_MODE					= 0x07,
            /// <summary>
            /// 4 bytes.
            /// </summary>
            PERMALOG_SAMPLING_AND_LEAK_DETECT_THRESHOLD		= 0x08,
            
            /// <summary>
            /// Read only, 4 byte.
            /// </summary>
            PERMALOG_CURRENT_LEVEL_AND_SPREAD		= 0x09,

            /// <summary>
            /// 28 bytes.
            /// </summary>
            PERMALOG_LEVEL_HIST_DAY_1TO14			= 0x0A,

            /// <summary>
            /// 28 bytes.
            /// </summary>
            PERMALOG_LEVEL_HIST_DAY_15TO28			= 0x0B,

            //...Bizarre layout on the PD-4...

            /// <summary>
            /// 28 bytes.
            /// </summary>
            PERMALOG_SPREAD_HIST_DAY_1TO14			= 0x0C,

            /// <summary>
            /// 28 bytes.
            /// </summary>
            PERMALOG_SPREAD_HIST_DAY_15TO28			= 0x0D,

            //...Bizarre layout on the PD-4...
            PERMALOG_UNUSED_0E						= 0x0E,

            PERMALOG_UNUSED_0F						= 0x0F,

            PERMALOG_UNUSED_10						= 0x10,

            PERMALOG_UNUSED_11						= 0x11,

            /// <summary>
            /// Read only, 136 bytes.
            /// </summary>
            PERMALOG_COUNTERS_AND_FLAGS				= 0x12,

            /// <summary>
            /// Read/Write? 40 bytes.
            /// </summary>
            PERMALOG_DL_AQ_HIST_LOGGING_COUNTERS	= 0x13,

            PERMALOG_BLOCK_CHANGE_COUNTERS = 0x14,

            /// <summary>
            /// 12 bytes.
            /// </summary>
            PERMALOG_AMR_CONFIG						= 0x15,

            /// <summary>
            /// Read only, 40 bytes.
            /// Firmware generation.
            /// </summary>
            PERMALOG_VERSION_INFO					= 0x20
        }
        #endregion

        #region Constants
        /// <summary>
        /// Patrol replies: a full chirp names the logger heard (close to it),
        /// a short chirp only adds to the logging history graph.
        /// </summary>
        public const int RESPONSE_CLOSE = (int)BTMessage.MSG_TYPE_FULL_CHIRP;
        /// <summary>
        /// These are the values Decode assigns to a DB_GET_CHIRP reply: 230 for a named logger, 231
        /// when the serial field is 0xFFFFFFFE.
        /// </summary>
        public const int RESPONSE_LOG_HISTORY = (int)BTMessage.MSG_TYPE_SHORT_CHIRP;
        #endregion

        #region Member Variables
        /// <summary>
        /// Define and instance of the BT Communications Link.
        /// </summary>
        private CBluetoothComm _ccComms;

        /// <summary>
        /// Base time of the time time markings.
        /// </summary>
        private DateTime _timeBase;

        /// <summary>
        /// Used to store the number of valid acknowledgements.
        /// </summary>
        private static int _ackCount = 0;

        /// <summary>
        /// Used to store the number of negatively acknowledges.
        /// </summary>
        private static int _nackCount = 0;

        /// <summary>
        /// A byte that stores the received character.
        /// </summary>
        private byte _inByte;
        #endregion

        #region Properties
        /// <summary>
        /// Thread management.
        /// </summary>
        static object _syncRoot = new object();

        /// <summary>
        /// Thread management.
        /// </summary>
        static object _syncNewMessage = new object();

        /// <summary>
        /// Holds the message being received, from the header on. The length byte is stored
        /// un-escaped. Later bytes are stored as received, escapes included, and
        /// CheckMessageIntegrity undoes the escapes.
        /// </summary>
        private static Queue<byte> _currentQ = new Queue<byte>();

        /// <summary>
        /// The singleton instance of this class.
        /// </summary>
        private static volatile CMessageInterface instance = null;

        /// <summary>
        /// A pointer to the log of acknowledgements.
        /// </summary>
        List<string> _logs = new List<string>(1000);

        /// <summary>
        /// A pointer to the set of devices returned in a scan of the reader unit.
        /// </summary>
        string[] _devices = new string[100];

        public bool _bDodgyBluetoothConnection = false;

        /// <summary>
        /// Position counter of the message currently being received.
        /// </summary>
        private static int _rxCount = 0;

        /// <summary>
        /// A flag set when an escape character has been received.
        /// </summary>
        private static bool _escapeFlag = false;

        /// <summary>
        /// This property is used to calculate the size of the response from the reader unit.
        /// </summary>
        private static int _byteCount = 0;

        /// <summary>
        /// The CheckSum that is incremented over all the response bytes added to the current queue.
        /// </summary>
        private static byte _checkSum = 0;

        /// <summary>
        /// Property used to store the number of valid acknowledgments sent from the reader unit.
        /// </summary>
        public int AckCount
        {
            // Returns the number of decoded records still waiting in _logs, not _ackCount. Each
            // GetRecord call lowers it by one.
            get { return _logs.Count; }
        }

        /// <summary>
        /// Property used to store the number of invalid acknowledgments sent to the reader unit.
        /// </summary>
        public int NackCount
        {
            get { return _nackCount; }
        }

        /// <summary>
        /// Used to return the singleton instance.
        /// </summary>
        public static CMessageInterface Instance
        {
            get
            {
                // Lazy initialization, no need for synchronization.
                if (instance == null)
                {
                    // Synchronize the initialization.
                    lock (_syncRoot)
                    {
                        // Not enough to just use a lock, have to double check.
                        if (instance == null)
                        {
                            // Runs with _syncRoot held; the same lock also guards _logs in
                            // GetRecord and SetRecord.
                            instance = new CMessageInterface();
                        }
                    }  // End lock (_syncRoot)
                }  // End if (instance == null)

                return instance;
            }  // End get
        }  // End public static CMessageInterface Instance
        #endregion

        #region Class Methods

        #region Constructors and Cleanup
        /// <summary>
        /// A constructor.
        /// </summary>
        private CMessageInterface()
        {

            _ccComms = new CBluetoothComm();

            // connect to event from comms class
            _ccComms.connectionEvent += new CommunicationsLibrary.ConnectionEventHandler(this._ccComms_connectionEvent);

            // connect to the message decoder
            _ccComms.newMessage += new MessageEventHandler(this.NewMessage);

            // the state machine stores each reading before the forms hear of it
            completeMessage += new CompleteMessageEventHandler(CStateMachine.Instance.StoreMessage);

            //Set up the base.
            _timeBase = new DateTime(1970, 1, 1, 0, 0, 0);

            ///Init the no. of acknowledgements and their negatives.
            _ackCount = 0;
            _nackCount = 0;

        } // End CMessageInterface constructor

        /// <summary>
        /// Releases the BT link.
        /// </summary>
        public void Dispose()
        {
            // Removing with a new delegate works because delegates with the same target and method
            // compare equal. After Dispose, _ccComms is null and only Close checks for that.
            _ccComms.connectionEvent -= new CommunicationsLibrary.ConnectionEventHandler(this._ccComms_connectionEvent);
            _ccComms.newMessage -= new MessageEventHandler(this.NewMessage);

            _ccComms.Dispose();

            _ccComms = null;

        } // End Dispose
        #endregion

        #region Close
        /// <summary>
        /// Finished with the BT, close it down.
        /// </summary>
        public void Close()
        {
            if (_ccComms != null)
            {
                _ccComms.CloseStream();
            }
        } // End Close method
        #endregion

        #region Write over BT
        /// <summary>
        /// Write out a message over the BT link.
        /// </summary>
        /// <param name="data">A string containing the message to send.</param>
        public void Write(string data)
        {
            _ccComms.WriteToBTDevice();
        } // End Write method


        public void Write(byte command)
        {
            // The length counts every byte after itself: sequence, command and checksum.
            byte cmd_length = 3; //total length of the message is 5 bytes
            // Type bits 0xC0 are MSG_TYPE_ENDMSG and the sequence bits are 1; every message sent
            // from this class uses a fixed sequence.
            byte cmd_sequence = 0xc1; //0xC0 is for sequence_id_0 command
            // Two's complement makes sequence + command + checksum equal 0 mod 256. Example:
            // command 40 gives 0xC1 + 0x28 = 0xE9, so the checksum is 0x17, and 0xE9 + 0x17 =
            // 0x100.
            byte cmd_checksum = (byte)(~(cmd_sequence + command) + 1);
            byte[] toSend = { (byte)Commands.MSG_HEADER_CHAR, cmd_length, cmd_sequence, command, cmd_checksum };
            _ccComms.WriteToBTDevice(toSend);

        } // End Write method

        public void SendHeartbeat()
        {
            // 0xE0 + 1 = 0xE1, so the checksum is 0x1F, and 0xE1 + 0x1F = 0x100. The length of 2
            // covers the sequence and checksum bytes.
            byte cmd_sequence = (byte)(Commands.MSG_TYPE_HEARTBEAT + 1);
            byte cmd_checksum = (byte)(~cmd_sequence + 1);
            byte cmd_length = 2; //total length of the message is 4 bytes
            byte[] toSend = { (byte)Commands.MSG_HEADER_CHAR, cmd_length, cmd_sequence, cmd_checksum }; 
            _ccComms.WriteToBTDevice(toSend);
        } // End SendHeartbeat method

        /// <summary>
        /// Write out a command to the device using an array of bytes.
        /// </summary>
        /// <param name="command">An array of bytes to send over the BT link.</param>
        public void Write(byte[] command)
        {
            //Extra of value 1 cos of the MSB type field.
            byte cmd_sequence = 0xC1;
            // The length counts the sequence byte, the un-escaped payload and the checksum, and
            // escape bytes are not counted. Example: SetTimeDate's 5-byte payload gives a length
            // of 7.
            byte cmd_length = (byte)(command.Length + 2);
            List<byte> array = new List<byte>();

            /// The message header never gets changed.
            array.Add((byte)Commands.MSG_HEADER_CHAR);

            /// The actual content of the message length.
            array.Add(cmd_length);

            /// The sequence number of the message.
            array.Add(cmd_sequence);

            /// Now the complete content of the message.
            byte cmd_checksum = 0;
            foreach (byte b in command)
            {
                // The checksum is taken over the payload before escaping, which matches the
                // receiver, which sums un-escaped values.
                cmd_checksum += b;
                // Escaping keeps 36 out of the payload, so the receiver never mistakes a data byte
                // for a new header.
                if (b.Equals((byte)Commands.MSG_HEADER_CHAR))
                {
                    array.Add((byte)Commands.MSG_HEADER_SUB1);
                    array.Add((byte)Commands.MSG_HEADER_SUB2);
                }
                else if (b.Equals((byte)Commands.MSG_HEADER_SUB1))
                {
                    array.Add((byte)Commands.MSG_HEADER_SUB1);
                    array.Add((byte)Commands.MSG_SUB1_SUB);
                }
                else
                {
                    array.Add(b);
                }
            }

            /// Now add the checksum message to the end.
            /// I hate this casting.
            /// We have already added a 0xC1 to the original length so now add it to the checksum.
            byte chksum = (byte)(~(cmd_sequence + cmd_checksum) + 1);

            /// Now the end of sending normal message, is where the difference may be.
            /// So make sure to include three for the first escape character of 36 || escape of 170.
            /// In normal circumstances it should be 2 to add the check sum in order to traverse a special char at the end of the data.
            byte[] toSend;
            // The checksum is escaped like any payload byte, so the array grows by two instead of
            // one.
            if (chksum.Equals((byte)Commands.MSG_HEADER_SUB1))
            {
                toSend = new byte[array.Count + 2];
                array.CopyTo(toSend);
                toSend[toSend.GetUpperBound(0) - 1] = (byte)chksum;
                toSend[toSend.GetUpperBound(0)] = (byte)Commands.MSG_SUB1_SUB;
            }
            else
                if (chksum.Equals((byte)Commands.MSG_HEADER_CHAR))
                {
                    toSend = new byte[array.Count + 2];
                    array.CopyTo(toSend);
                    toSend[toSend.GetUpperBound(0) - 1] = (byte)Commands.MSG_HEADER_SUB1;
                    toSend[toSend.GetUpperBound(0)] = (byte)Commands.MSG_HEADER_SUB2;
                }
                else
                {
                    // A checksum that needs no escape takes the single extra slot.
                    toSend = new byte[array.Count + 1];
                    array.CopyTo(toSend);
                    toSend[toSend.GetUpperBound(0)] = (byte)chksum;
                }
            //Extra of value 1 cos of the MSB type field.

            _ccComms.WriteToBTDevice(toSend);
        } // End Write method

        /// <summary>
        /// Hack to cover up the poor level for medium drifting leaks.
        /// Min is too high give the modification by 5 to 0-5 to compensate for drifting.
        /// </summary>
        /// <param name="args">The full contents of the message recieved.</param>
        private void CorrectPermalogLeakStatus(ref ReadEventArgs args)
        {
            // With PatrolLeakStatusFromLevelSpread set, byte 10 (the leak flag Decode reads) is
            // rebuilt from bytes 4 and 5: it is a leak only when byte 4 exceeds byte 5 by more
            // than 15. Example: 40 and 20 differ by 20, a leak; 30 and 15 differ by exactly 15, no
            // leak. With the setting off, the received flag is kept.
            if (CConfigPersisted.PatrolLeakStatusFromLevelSpread)
            {
                int val = (int)args.completeBytes[4];
                int minVal = (int)args.completeBytes[5];

                // Only if the level is 0-5(which it should be for a moderate drifing leak), 
                // and the spread is >= 15. Then that pretty much means we have a definite leak.

                byte newLeakStatus;
                // Both bytes are unsigned, so the difference runs from -255 to 255, and byte 5
                // above byte 4 is never a leak.
                if ((val - minVal) > 15)
                {
                    newLeakStatus = 0x01;
                }
                else
                {
                    newLeakStatus = 0x00;
                }

                args.completeBytes[10] = newLeakStatus;
            }
        } // End CorrectPermalogLeakStatus method
        #endregion

        #region BT & Message processing Methods
        public bool Decode(ref ReadEventArgs args)
        {
            // Fills args from a message that CheckMessageIntegrity accepted: type, serial, time,
            // leak flag and text fields. It returns false for NAK_ERR, for a DB_GET_CHIRP reply of
            // an unexpected length, for a logger ID with a non-zero first byte, and on any
            // exception. Record replies are also queued as text for GetRecord.
            bool bRetVal = false;

            try
            {
                StringBuilder time = new StringBuilder();

                /// -1 so that the ACK is cancelled out.
                args.completeMessage = new string[args.completeBytes[1] - 1];

                // Keeps only the type bits; the sequence number in the low five bits is ignored.
                byte a = (byte)(args.completeBytes[2] & 0xE0);
                if (a.Equals((byte)Commands.MSG_TYPE_ACK))
                {

                    /// Set the message type if we have an ACK code.
                    switch (args.completeBytes[3])
                    {
                        // Both record codes are normalised to one type, so the switch below treats
                        // them alike.
                        case (byte)BTMessage.DB_GET_ALL_RECORDS: //0x29 Null terminated record number string
                        case (byte)BTMessage.DB_GET_NEXT_RECORD: //0x2a 46,00,FF,00,2A,01,72,6A,44,22,98,01,86,AB,06,20,82, D2=Db get next rec
                            args.messageType = (byte)BTMessage.DB_GET_NEXT_RECORD;
                            break;

                        case (byte)BTMessage.DB_GET_CHIRP: //z - 0x2d - repsonse 4,45,7170177
                            // A full reply carries the serial at bytes 6–9, and the time and
                            // difference fields read later reach byte 18.
                            if (args.completeBytes.Length > 18) //...Should be a longer message...
                            {
                                args.messageType = (byte)BTMessage.DB_GET_CHIRP;
                                args.serialNumber = (ulong)((args.completeBytes[6] << 24) |
                                             (args.completeBytes[7] << 16) |
                                             (args.completeBytes[8] << 8) |
                                             args.completeBytes[9]);

                                // If byte 6 is 0x80 or above, the int goes negative and the ulong
                                // cast sign-extends it. The mask keeps only the low 32 bits, so FF
                                // FF FF FE still matches.
                                if ((args.serialNumber & 0xFFFFFFFF) == 0xFFFFFFFE)
                                {
                                    args.messageType = (byte)BTMessage.MSG_TYPE_SHORT_CHIRP;
                                }
                                else
                                {
                                    args.messageType = (byte)BTMessage.MSG_TYPE_FULL_CHIRP;
                                }
                            }
                            else if (args.completeBytes.Length == 5)//...Should be a short message...
                            {
                                args.messageType = (byte)BTMessage.MSG_TYPE_SHORT;
                            }
                            else
                            {
                                // Any other length is not decoded.
                                bRetVal = false;
                                return bRetVal;
                            }
                            break;
                        default:
                            args.messageType = args.completeBytes[3];
                            break;
                    } // End switch (args.completeBytes[CR][3]).
                    _ackCount++;

                } // End if (a.Equals(Convert.ToByte(0x00))).

                /// Here we decode the 0x20 which okay not exactly an Ack but still...
                /// the download has been dispatched to the hardware but no response has been received.
                /// Otherwise there is no valid response from the hardware.
                else
                {
                    // NAK_ERR is counted and reported, and the message is not decoded.
                    if (a.Equals((byte)Commands.MSG_TYPE_NAK_ERR))
                    {
                        ++_nackCount;
                        /// Add a "Midnak error" which is a catch all.                    
                        CErrorHandler.Instance.ErrorMessage = Resources.MINAKError;

                        bRetVal = false;
                        return bRetVal;
                    }
                    else
                    {
                        // Any other non-ack type is counted but still goes through the switch
                        // below.
                        ++_nackCount;
                    }
                } // End resetting the _messageType if we went to the else branch.

                switch (args.messageType)
                {
                    case (byte)BTMessage.DB_GET_ALL_RECORDS: //0x29
                    case (byte)BTMessage.DB_GET_NEXT_RECORD: //0x2A
                    case (byte)BTMessage.MSG_TYPE_FULL_CHIRP:
                        {
                            // Bytes 11–14 are big-endian seconds from _timeBase. Casting each byte
                            // to long before shifting keeps a top byte of 0x80 or more from going
                            // negative.
                            long time_sec = (((long)args.completeBytes[11]) << 24) |
                                (((long)args.completeBytes[12]) << 16) |
                                (((long)args.completeBytes[13]) << 8) |
                                ((long)args.completeBytes[14]);

                            //Convert a timestamp in terms of seconds, to ticks.
                            time_sec *= 10000000;
                            args.timeLogged = _timeBase.Add(TimeSpan.FromTicks((long)time_sec));

                            // hh is a 12-hour clock with no AM/PM marker, so morning and evening
                            // readings print alike.
                            time.Append(args.timeLogged.ToString("hh:mm ddMMyy"));

                            /// Now set the ID from the logger.
                            args.messageTimeDiff = (int)((((long)args.completeBytes[15]) << 24) |
                                (((long)args.completeBytes[16]) << 16) |
                                (((long)args.completeBytes[17]) << 8) |
                                ((long)args.completeBytes[18]));

                            /* If the first byte is 0 it is a full length Logger ID else a short name.
                             * The name is right padded with Hash's so should not be incl. in match criteria.
                             */
                            args.serialNumber = (uint)((((long)args.completeBytes[7]) << 16) |
                               (((long)args.completeBytes[8]) << 8) |
                               ((long)args.completeBytes[9]));

                            // A zero first byte means a full logger ID, formatted to eight digits
                            // (12345 becomes "00012345"). A non-zero first byte is reported as an
                            // error and no record is queued.
                            if (args.completeBytes[6] == 0x00)
                            {
                                /// For some stupid reason this member wasn't set, MC1 didn't need it as apparently they weren't up to Ref. 503, 
                                /// which is when this Id thing became official.
                                args.serialNumber = (uint)((((long)args.completeBytes[6]) << 24) |
                                               (((long)args.completeBytes[7]) << 16) |
                                               (((long)args.completeBytes[8]) << 8) |
                                               ((long)args.completeBytes[9]));
                                string s = args.serialNumber.ToString("00000000");
                                args.completeMessage.SetValue(s, 0);
                                bRetVal = true;
                            }
                            else
                            {
                                CErrorHandler.Instance.ErrorMessage = Resources.MIDecodeBitError;
                                bRetVal = false;
                                return bRetVal;
                            }

                            if (bRetVal == true)
                            {
                                // The leak flag may be rewritten here, so byte 10 must be read
                                // after this call.
                                CorrectPermalogLeakStatus(ref args);

                                if (args.completeBytes[10] == 0x01)
                                {
                                    args.completeMessage.SetValue(CResourceHandler.Instance.NameText("Gen_Lk_Str"), 1);
                                    args.leak = true;
                                }
                                else
                                {
                                    args.completeMessage.SetValue(CResourceHandler.Instance.NameText("Gen_NoLk_Str"), 1);
                                    args.leak = false;
                                }

                                // The text slots are: 0 the ID, 1 the leak text, 2 byte 4, 3 byte
                                // 5, and 4 the formatted time.
                                args.completeMessage.SetValue(args.completeBytes[4].ToString(), 2);
                                args.completeMessage.SetValue(args.completeBytes[5].ToString(), 3);
                                args.completeMessage.SetValue(time.ToString(), 4);

                                // The record is queued as "ID,leak text,byte 4,byte 5,time" for
                                // GetRecord.
                                string val2 = "";
                                val2 = val2 + args.completeMessage[0] + ",";
                                val2 = val2 + args.completeMessage[1] + ",";
                                val2 = val2 + args.completeMessage[2] + ",";
                                val2 = val2 + args.completeMessage[3] + ",";
                                val2 = val2 + args.completeMessage[4];
                                SetRecord(val2);
                            }
                        }

                        break;
                    // These replies are accepted with no text fields filled.
                    case (byte)BTMessage.DB_GET_RECORD_COUNT: // 0x28
                        bRetVal = true;
                        break;
                    case (byte)BTMessage.DB_GET_CHIRP: // 45
                        bRetVal = true;
                        break;
                    case (byte)BTMessage.SYS_READ_TIME_DATE:
                        {
                            // Bytes 4–7 are seconds from the same base as the record time.
                            long time_sec = ((((long)args.completeBytes[4]) << 24) |
                                (((long)args.completeBytes[5]) << 16) |
                                (((long)args.completeBytes[6]) << 8) |
                                ((long)args.completeBytes[7]));
                            //Convert a timestamp in terms of seconds, to ticks.
                            time_sec *= 10000000;

                            args.timeLogged = _timeBase.Add(TimeSpan.FromTicks((long)time_sec));
                            time.Append(args.timeLogged.ToString("h:mm tt %d-MMM-yyyy"));

                            args.completeMessage.SetValue(time.ToString(), 0);
                            bRetVal = true;
                            break;
                        }
                    // Only timeLogged is set here, and completeMessage stays empty.
                    case (byte)BTMessage.COWL_READ_TIME: //2
                        long us = ((((long)args.completeBytes[4]) << 24) |
                            (((long)args.completeBytes[5]) << 16) |
                            (((long)args.completeBytes[6]) << 8) |
                            ((long)args.completeBytes[7]));
                        //Convert a timestamp in terms of seconds, to ticks.
                        us *= 10000000;

                        args.timeLogged = _timeBase.Add(TimeSpan.FromTicks((long)us));

                        bRetVal = true;
                        break;
                    // These codes are accepted as they are, with no fields decoded.
                    case (byte)CMessageInterface.BTMessage.COWL_COMMS_LINK:
                    case (byte)0x79:
                    case (byte)BTMessage.COWL_DUMMY:
                    case (byte)BTMessage.COWL_GET_LEV_AND_SP_HIST:
                    case (byte)0x83:
                    case (byte)0x84:
                    case (byte)0x85:
                    case (byte)0x86:
                    case (byte)0x87:
                    case (byte)0x88:
                    case (byte)0x89:
                    case (byte)0x8a:
                    case (byte)0x8b:
                    case (byte)0x95:
                    case (byte)0x96:
                    case (byte)0x97:
                    case (byte)0x98:
                    case (byte)0x99:
                    case (byte)0x9a:
                        bRetVal = true;
                        break;
                    // Reads bytes 10 and 15–18, which the DB_GET_CHIRP length check guarantees. A
                    // code 231 arriving directly with fewer bytes ends in the IndexOutOfRange
                    // catch as false. Slot 0 stays empty and nothing is queued for GetRecord.
                    case (byte)BTMessage.MSG_TYPE_SHORT_CHIRP:
                        {
                            /// Now set the ID from the logger.
                            args.messageTimeDiff = (int)((((long)args.completeBytes[15]) << 24) |
                                (((long)args.completeBytes[16]) << 16) |
                                (((long)args.completeBytes[17]) << 8) |
                                ((long)args.completeBytes[18]));

                            CorrectPermalogLeakStatus(ref args);

                            if (args.completeBytes[10] == 0x01)
                            {
                                args.completeMessage.SetValue(CResourceHandler.Instance.NameText("Gen_Lk_Str"), 1);
                                args.leak = true;
                            }
                            else
                            {
                                args.completeMessage.SetValue(CResourceHandler.Instance.NameText("Gen_NoLk_Str"), 1);
                                args.leak = false;
                            }
                            bRetVal = true;
                            break;
                        }
                    case (byte)BTMessage.MSG_TYPE_SHORT:
                        {
                            bRetVal = true;
                            break;
                        }
                    case (byte)BTMessage.MSG_TYPE_FULL:
                    case (byte)BTMessage.SYS_READ_BATTERY_STATUS:
                    case (byte)BTMessage.SYS_READ_DONGLE_SETTING:
                    // Unknown codes are also accepted, with completeMessage left empty.
                    default:
                        bRetVal = true;
                        break;

                }
            }
            catch (IndexOutOfRangeException e)
            {
                // '$' in the resource text marks a line break.
                MessageBox.Show(CResourceHandler.Instance.NameText("MessInt_Decode_Error_Str").Replace('$', '\n') + e.Message);
                bRetVal = false;
                return bRetVal;
            }
            catch (Exception e)
            {
                MessageBox.Show(CResourceHandler.Instance.NameText("MessInt_Decode_Error_Str").Replace('$', '\n') + e.Message);
                bRetVal = false;
                return bRetVal;
            }

            return bRetVal;
        } // End Decode method

        /// <summary>
        /// Delegate function to handle events returned from the Bluetooth system in the Oqo.
        /// </summary>
        /// <param name="args">An object representing the yield by the BT device when a message was sent or recieved.</param>
        private void NewMessage(object sender, ReadCompletedEventArgs args)
        {
            //Lock down when needed.
            lock (_syncNewMessage)
            {
                // Feeds received bytes through the framing state machine. Any number of messages,
                // or part of one, may arrive per read. The lock keeps two reads from changing the
                // shared static state together.
                try
                {
                    // Devnote: The BT Manager/Device Stack passes data in the hueristically derived message queue object.
                    if (args.byteMessage != null)
                    {
                        while (args.byteMessage.Count > 0)
                        {

                            //Dequeue into a byte.
                            byte bTempdata = args.byteMessage.Dequeue();

                            // The structure of the message, the data is in each byte.
                            _inByte = bTempdata;

                            /// Check for the header as the message should begin with the Char.
                            if (_inByte == (byte)Commands.MSG_HEADER_CHAR)
                            {
                                // We have a message with us so now we have to check for integrity of the message.
                                _rxCount = 1;

                                // Add the header to the complete queue of characters.
                                _currentQ.Enqueue(_inByte);

                                // Every 36 starts a new message: the count, checksum and escape
                                // state are reset here.
                                _checkSum = 0;
                                _escapeFlag = false;
                            } /// Check if the char is a '-' to signify that the next char is important.
                            else if (_inByte.Equals((byte)Commands.MSG_HEADER_SUB1))
                            {
                                // Only the flag is set for 170, and the byte after it decides the
                                // value.
                                _escapeFlag = true;
                                // An escape before the length byte is not queued, because the
                                // length byte is stored un-escaped.
                                if (_rxCount > 1) _currentQ.Enqueue(_inByte); // CheckMessageIntegrity un-escapes the message.
                            } /// If the char we read in the termination char then add it and check integrity.
                            else if (_rxCount > 0)
                            {
                                // Only SUB1_SUB and SUB2 are escape codes; any other byte after
                                // 170 is taken as it is.
                                if (_escapeFlag == true)
                                {
                                    _escapeFlag = false;
                                    switch (_inByte)
                                    {
                                        /// Hard code this because it is very easy to process this special sequence.
                                        /// If we recieve the message escape but...
                                        case ((byte)Commands.MSG_SUB1_SUB):
                                            _inByte = (byte)Commands.MSG_HEADER_SUB1;
                                            break;
                                        /// Hard code this because it is very easy to process this special sequence.
                                        /// If we recieve the last escape character..
                                        case ((byte)Commands.MSG_HEADER_SUB2):
                                            _inByte = (byte)Commands.MSG_HEADER_CHAR;
                                            break;
                                        default:
                                            break;
                                    } /// End switch (_inByte)
                                }/// End if (_escapeFlag == true)

                                // If the immediately next byte is the number of the bytes in the command.
                                if (_rxCount == 1)
                                {
                                    // Add the message length to the complete queue of characters.
                                    _currentQ.Enqueue(_inByte);
                                    // _rxCount stays at 2 from here on, so "_rxCount > 1" means
                                    // the length byte has been read.
                                    _rxCount++;
                                    // The length counts the sequence byte, the payload and the
                                    // checksum, all un-escaped.
                                    _byteCount = _inByte;
                                }
                                else if (_byteCount != 0)
                                {
                                    // The raw byte is queued so CheckMessageIntegrity can
                                    // un-escape it. The checksum and count use the un-escaped
                                    // value, so an escape pair counts as one byte.
                                    _currentQ.Enqueue(bTempdata);
                                    _checkSum += _inByte;
                                    _byteCount--;
                                    // The message is complete when the counted bytes sum to 0 mod
                                    // 256. Example: heartbeat bytes E1 and 1F sum to 0x100.
                                    if (_byteCount == 0 && (_checkSum & 0xFF) == 0)
                                    {
                                        /// The incoming byte array is 19 to hold the complete message.
                                        ReadEventArgs xArgs = new ReadEventArgs();
                                        byte[] xBytesTemp = new byte[_currentQ.Count];

                                        /// Empty the complete Q into the buffer and wipe it.
                                        xBytesTemp = _currentQ.ToArray();
                                        // Reset before checking, so bytes after this message are
                                        // ignored until the next 36.
                                        _currentQ.Clear();
                                        _rxCount = 0;

                                        if (CheckMessageIntegrity(xBytesTemp, ref xArgs) == false)
                                        {
                                            xArgs.messageType = (byte)BTMessage.MSG_TYPE_ERROR;
                                            return;
                                        }

                                        if (Decode(ref xArgs) == false)
                                        {
                                            xArgs.messageType = (byte)BTMessage.MSG_TYPE_ERROR;
                                            return;
                                        }

                                        if (completeMessage != null)
                                        {
                                            // Handlers run on the thread that raised newMessage
                                            // while _syncNewMessage is held, so a slow handler
                                            // holds up all further reception.
                                            completeMessage(sender, xArgs);
                                        }
                                    }
                                    else
                                    {
                                        if (_byteCount == 0 && (_checkSum & 0xFF) != 0)
                                        {
                                            // On a checksum mismatch the message is dropped, and
                                            // bytes are ignored until the next 36.
                                            _currentQ.Clear(); ;
                                            _rxCount = 0;
                                        }
                                    }
                                }
                            } /// End else if (_rxCount > 0)                    
                        } /// End while (args.byteMessage.byteMessage.Count > 0)
                    }
                }
                catch (IndexOutOfRangeException e)
                {
                    // Only IndexOutOfRangeException is caught here; Decode and
                    // CheckMessageIntegrity catch their own exceptions.
                    MessageBox.Show(CResourceHandler.Instance.NameText("MessInt_NewMessage_Error_Str").Replace('$', '\n') + e.Message);
                }
            } /// End lock (_syncNewMessage)
        } // End NewMessage method

        /// <summary>
        /// Un-escapes a received message and checks its length and checksum.
        /// </summary>
        /// <param name="message">The received message.</param>
        /// <param name="args">Receives the complete message bytes when the message is valid.</param>
        public bool CheckMessageIntegrity(byte[] message, ref ReadEventArgs args)
        {
            // Returns true only for a message of more than 4 bytes whose un-escaped form starts
            // with 36, whose length byte matches and whose checksum holds. Only then is
            // args.completeBytes set, to the un-escaped bytes.
            bool retCode = false;

            try
            {
                int _completeDataCount = 0;
                // Messages of 4 bytes or fewer return false.
                if (message.Length > 4) //...Standard message aren't longer than 4 Characters, unlike the overboard messages.
                {
                    _completeDataCount = (int)message.Length;
                    // The un-escaped size is the header, the length byte and the counted bytes.
                    // Example: a length of 7 gives 9 bytes.
                    int num = message[(int)PacketDefines.BYTE_COUNT] + 2;
                    byte[] temp = new byte[num];

                    int i = 0;
                    int j = 0;

                    string sTest = "\nLen = " + message.Length.ToString() + "\nNum = " + num.ToString();

                    // A message that un-escapes to more than num bytes overruns temp and returns
                    // false through the IndexOutOfRange catch.
                    while (i < message.Length)
                    {
                        // A 170 at the very end, or followed by anything but 254 or 34, is copied
                        // as it is.
                        if ((message[i] == (byte)Commands.MSG_HEADER_SUB1) && ((i < message.Length - 1)))
                        {

                            // If the message isn't overboard then it will include the aceepted escape characters.
                            if (message[i + 1] == (byte)Commands.MSG_HEADER_SUB2)
                            {
                                temp[j] = (byte)Commands.MSG_HEADER_CHAR;
                                i += 2;
                            }
                            else
                                if (message[i + 1] == (byte)Commands.MSG_SUB1_SUB)
                                {
                                    temp[j] = (byte)Commands.MSG_HEADER_SUB1;
                                    i += 2;
                                }
                                else
                                {
                                    /// Let the data at the end over flow.
                                    /// I'm trusting the check sum isn't an issue here.
                                    temp[j] = message[i];
                                    i += 1;
                                }
                        }
                        else
                        {
                            temp[j] = message[i];
                            i++;
                        }
                        j++;
                    }

                    // temp[0] must be the 36 header.
                    retCode = temp[0].Equals((byte)Commands.MSG_HEADER_CHAR);
                    if (((retCode == true)) && (!(temp[1] == (temp.Length - 2))))
                    {
                        retCode = false;
                    }

                    if (retCode == true)
                    {
                        byte msgtype = (byte)(temp[2] & 0xE0);
                        bool valid_ack = msgtype.Equals((byte)Commands.MSG_TYPE_ACK);
                        if (valid_ack == false)
                        {
                            // Non-ack types are counted here, and the message still goes on to the
                            // checksum test.
                            _nackCount++;
                        }
                    }
                    if (retCode == true)
                    {
                        byte checksum = (byte)0;
                        // Sums from the sequence byte to the byte before the checksum; the two's
                        // complement of that sum must equal the last byte.
                        for (int k = 2; k < (num - 1); k++)
                        {
                            checksum = (byte)(checksum + temp[k]);
                        }
                        byte chksum = (byte)(~checksum + 1);
                        if (chksum.Equals(temp[(num - 1)]))
                        {
                            /// Put it on the Queue of Complete messages.
                            args.completeBytes = new byte[temp.Length];
                            Array.Copy(temp, args.completeBytes, temp.Length);
                            retCode = true;
                        }
                        else
                        {
                            /// Otherwise int the Queue of Corrupt messages.
                            retCode = false;
                        }
                    }
                }
            }

            catch (IndexOutOfRangeException)
            {
                // A bad index returns false without showing a message.
                return false;
            }
            catch (NullReferenceException e)
            {
                // Here '$' in the resource text becomes a space, not a line break.
                MessageBox.Show(CResourceHandler.Instance.NameText("MessInt_SanityCk_Error_Str").Replace('$', ' ') + e.Message);
                return false;
            }
            catch (Exception e)
            {
                MessageBox.Show(CResourceHandler.Instance.NameText("MessInt_SanityCk_Error_Str").Replace('$', ' ') + e.Message);
                return false;
            }
            return retCode;
        }
        #endregion
        #endregion

        public string StackType { get { return _ccComms.StackType; } }

        /// <summary>
        /// If the unit is connected, set the time.
        /// </summary>
        private void _ccComms_connectionEvent(object sender, DiscoveryCompletedEventArgs args)
        {
            // Listeners hear of the connection before the time is sent.
            ConnectionEventArgs _args = new ConnectionEventArgs();
            _args.message = args.message;
            _args.status = args.connectionStatus;
            if (connectionEvent != null)
            {
                connectionEvent(sender, _args);
            }

            /// Set the time whenever the unit is connected.
            if (args.connectionStatus)
            {
                // SetTimeDate sends only while ConnectionStatus is true.
                SetTimeDate();
            }
        } // End _ccComms_connectionEvent

        /// <summary>
        /// Routine to probe for BT devices and return the list.
        /// </summary>
        public Dictionary<string, string> ScanForDevices()
        {
            return _ccComms.ScanForDevices();
        } // End ScanForDevices

        /// <summary>
        /// Routine to retreive all the registered devices.
        /// </summary>
        /// <returns>Dictionary of devices</returns>
        public Dictionary<string, string> GetRegisteredDevices()
        {
            return _ccComms.GetRegisteredDevices();
        } // End GetRegisteredDevices

        public string[] GetDevices()
        {
            Dictionary<string, string> devices = GetRegisteredDevices();
            // Only the device names (the keys) are returned, in the dictionary's enumeration
            // order.
            string[] deviceAry = new string[devices.Count];
            int i = 0;
            foreach (KeyValuePair<string, string> device in devices)
            {
                deviceAry[i++] = device.Key;
            }

            return deviceAry;
        } // End GetDevices

        /// <summary>
        /// This routine allows one to switch modes, however I have hard coded this BT device setup.
        /// So have no choice but to ALWAYS retrun TRUE.
        /// </summary>
        public bool BTMode()
        {
            ///Mustn't allow any other mode other than Bluetooth!
            return true;
        } // End BTMode

        /// <summary>
        /// Initial entry point for BT device.
        /// </summary>
        public bool Connect(ref string devicename)
        {
            bool con = false;

            Cursor.Current = Cursors.WaitCursor;
            string deviceAddress = "";

            // OpenSubKey returns null when the key is missing. GetValue then throws
            // NullReferenceException, which the catch turns into the no-device message.
            RegistryKey pKey = Registry.LocalMachine.OpenSubKey(Resources.BT_PATROLLER2_KEY);

            try
            {
                // A missing value yields the resource text as its default. The fallbacks below run
                // only when the stored address is empty.
                devicename = (string)pKey.GetValue(Resources.BT_DEFAULT_DEVICE_KEY_NAME, CResourceHandler.Instance.NameText("MessInt_NoDevSel_Str")); //...Reading addr from the reg.
                deviceAddress = (string)pKey.GetValue(Resources.BT_DEFAULT_DEVICE_KEY_ADDR, CResourceHandler.Instance.NameText("MessInt_NoDevSel_Str")); //...Reading addr from the reg.

                // The address is looked up among registered devices first, and a device scan is
                // tried only after that.
                if (deviceAddress == "")
                {
                    deviceAddress = _ccComms.GetRegisteredDevice(devicename);
                }
                if (deviceAddress == "")
                {
                    //It hopefully isn't registered, if not the scan for it calling ScanForDevices method.
                    Dictionary<string, string> devices = _ccComms.ScanForDevices();
                    //device name and address value pair list.
                    /// Dont overwrite the device name just yet!
                    devices.TryGetValue(devicename, out deviceAddress);
                }

                if (deviceAddress == "")
                {
                    MessageBox.Show(CResourceHandler.Instance.NameText("MessInt_NoDev_Msg"));
                    Cursor.Current = Cursors.Default;
                    return false;
                }

            }
            catch (NullReferenceException)
            {
                MessageBox.Show(CResourceHandler.Instance.NameText("MessInt_NoDev_Msg"));
                Cursor.Current = Cursors.Default;
                return false;
            }
            finally
            {
                // Runs on every path, including the early returns, so the key is always closed.
                if (pKey != null)
                {
                    pKey.Close();
                }
            }

            // Set before the connection attempt, so it names the device even when the connection
            // fails.
            _connectedDevice = devicename;

            /// Now add in a check whether BT is suspended or not.
            if (_ccComms.IsBluetoothSwitchedOn() == false)
            {
                // With Bluetooth off, con stays false, so the no-device message below follows this
                // one.
                MessageBox.Show(CResourceHandler.Instance.NameText("MessInt_BTOff_Msg"), CResourceHandler.Instance.NameText("MessInt_BTOff_Hdr"),
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
            else
            {
                /// The connection will entice an event.
                FormBluetoothConnectionProgress progress = new FormBluetoothConnectionProgress();
                // Update paints the progress form before ConnectToBTDevice blocks this thread.
                progress.Show();
                progress.Update();
                con = _ccComms.ConnectToBTDevice(deviceAddress);
                progress.Close();
            }
            if (con)
            {
                // A device is registered only after a successful connection, which lets the
                // registered-device lookup above find it next time.
                _ccComms.RegisterDevice(devicename, deviceAddress);
            }
            else
            {
                Cursor.Current = Cursors.Default;
                MessageBox.Show(CResourceHandler.Instance.NameText("MessInt_NoDev_Msg"));
            }

            Cursor.Current = Cursors.Default;
            return con;

        } // End Connect

        #region Connection Immplmentation
        public bool ConnectionStatus
        {
            // The state is taken from the comms object on every read, so it follows the port's
            // state.
            get
            {
                /// Devnote: gotta use the comms class's port status as that's where state
                /// is held IE BT device serial port is OPEN.
                return _ccComms.Connected;
            }
        } // End ConnectionStatus

        private string _connectedDevice = "";
        public string ConnectedDevice
        {
            get
            {
                return _connectedDevice;
            }
        }
        #endregion Connection Implementation
        
        #region Download Method
        /// <summary>
        /// Thread safe, to avoid concurrent Enq/Dq issues from the logger class.
        /// Added this 'cos in addition to the motion on screen, it became apparent
        /// that the BT device must be generating an event, everytime we called this
        /// method twice in quick succession from a separate thread.
        /// </summary>
        /// <param name="rec">A null string for the initial request. Then a serialNumber.</param>
        public void GetRecord(out string rec)
        {
            // Records come out in arrival order, and rec is empty when none are waiting.
            lock (_syncRoot)
            {
                rec = "";
                if(_logs.Count > 0)
                {
                    rec = _logs[0];
                    _logs.RemoveAt(0);
                }
            }
        }
        public void SetRecord(string rec)
        {
            lock (_syncRoot)
            {
                // The list keeps growing until GetRecord drains it; the 1000 it was created with
                // is only its initial capacity.
                _logs.Add(rec);
            }
        }
        #endregion

        /// <summary>
        /// This message is used to set the time on the device.
        /// </summary>
        private void SetTimeDate()
        {
            // The payload is command 50 followed by four big-endian bytes of seconds. Write frames
            // it with a length of 7.
            byte[] toSend = new byte[5];
            toSend[0] = (byte)BTMessage.SYS_SET_TME_DATE; /// 50=0x32.
            DateTime refTime = new DateTime(1970, 01, 01);
            // Local time, counted from the same base Decode uses, so a round trip gives back the
            // same local clock reading.
            TimeSpan otherTime = DateTime.Now - refTime;
            long ticks = otherTime.Ticks;
            /// Get the time passed since 1970 to now.
                      
            /// Convert to seconds from ticks.
            ticks /= 10000000;
            // Example: 1,000,000,000 seconds is 0x3B9ACA00, sent as 3B, 9A, CA, 00.
            toSend[1] = (byte)((ticks >> 24) & 0xff);
            toSend[2] = (byte)((ticks >> 16) & 0xff);
            toSend[3] = (byte)((ticks >> 8) & 0xff);
            toSend[4] = (byte)((ticks) & 0xff);
            if (ConnectionStatus == true)
            {
                Write(toSend);
            }
        } // End SetTimeDate method

        #region Message Types
        public enum PacketDefines : uint
        {
            /// <summary>
            /// Position of the header in buffer.
            /// </summary>
            HEADER = 0,

            /// <summary>
            /// Position of the message length in buffer.
            /// </summary>
            BYTE_COUNT = 1,

            /// <summary>
            /// Position of the message type in buffer.
            /// </summary>
            TYPE = 2,

            /// <summary>
            /// Position where the message start begins.
            /// </summary>
            MESSAGE_START = 3,

            /// <summary>
            /// Maximum message length.
            /// Extra bytes for padding.
            /// </summary>
            MAX_PACKET_SIZE = 256,
        }

        public enum OPS_ATTENUATE_RADIO_SUB_COMMANDS : byte
        {
            OPS_ATTENUATE_RADIO_SUB_CMD_OFF = 0x00,
            OPS_ATTENUATE_RADIO_SUB_CMD_ON = 0x01
        }

        public enum ENUM_SERIAL_COMMANDS
        {
            UNIT_SERIAL_NUMBER = 1,

            MAIN_PCB_SERIAL_NUMBER = 2,

            RADIO_PCB_SERIAL_NUMBER = 3,

            RADIO_A_SERIAL_NUMBER = 4,

            RADIO_A_WORKS_ORDER_NUMBER = 5,

            RADIO_B_SERIAL_NUMBER = 6,

            RADIO_B_WORKS_ORDER_NUMBER = 7,

            RESET_SN = 255
        }

        public enum P4_Level_Spread_CmdRespID_Codes : byte
        {
            /// <summary>
            /// These share values with the PERMALOG_LEVEL_HIST and PERMALOG_SPREAD_HIST codes in
            /// P4CommandCodesID, so the two enums must change together.
            /// </summary>
            Level_Day01_to_14 = 0xA,

            Level_Day15_to_28 = 0xB,

            Spread_Day01_to_14 = 0xC,

            Spread_Day15_to_28 = 0xD,
        }
        #endregion

        public event CompleteMessageEventHandler completeMessage;
        public event ConnectionEventHandler connectionEvent;
    } /// End class CMessageInterface
} /// End namespace Patroller2
