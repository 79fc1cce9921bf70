using System;
using System.Threading;

namespace Patroller2
{
    /// <summary>
    /// A message from the state machine: the link state, or "Send" when a request goes out.
    /// </summary>
    public class SMEventArgs : EventArgs
    {
        public string message;
    }

    /// <summary>
    /// The state machine above the message interface. It connects to the interface when needed and
    /// runs a thread that either polls the interface for chirps (leak patrol) or downloads the
    /// interface's database. The replies reach the forms through CMessageInterface.completeMessage.
    /// </summary>
    public sealed class CStateMachine
    {
        #region Enumerations
        public enum StateEnum
        {
            LeakPatrol,
            NoConnect,
            Database
        }

        /// <summary>
        /// Poll times in milliseconds.
        /// </summary>
        private enum PollTimes
        {
            SCAN_TIME = 50,                 //Wait 50 millisecs between scans
            TRANSACTION_TIMEOUT = 10000,    //10 seconds from start to end of txn
            BATTERY_INTERVAL = 60000,       //Read the interface battery every minute
            CLOCK_INTERVAL = 600000,        //Check the interface clock every 10 minutes
        }
        #endregion

        #region Events
        public delegate void SMMessageEventHandler(object sender, SMEventArgs smeArgs);
        public event SMMessageEventHandler OnSMMessage;
        #endregion

        #region Member Variables
        /// <summary>
        /// volatile so the double-checked lock below never hands out a half-built instance.
        /// </summary>
        static private volatile CStateMachine _instance;
        static private object syncRoot = new Object();

        /// <summary>
        /// The running thread. Set to null to stop it; a stopped thread ends by itself.
        /// </summary>
        private volatile Thread _thread;

        /// <summary>
        /// Set when a reply comes in, for the thread that waits on it.
        /// </summary>
        private AutoResetEvent _replyEvent = new AutoResetEvent(false);

        /// <summary>
        /// The last reply from the interface.
        /// </summary>
        private volatile ReadEventArgs _reply;
        #endregion

        #region Public Members
        static public CStateMachine Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (syncRoot)
                    {
                        if (_instance == null)
                            _instance = new CStateMachine();
                    }
                }

                return _instance;
            }
        }

        private CStateMachine()
        {
        }

        /// <summary>
        /// Connects to the interface if needed, then starts the thread for the state.
        /// </summary>
        /// <returns>False when the interface could not be connected (see CErrorHandler).</returns>
        public bool StartThread(StateEnum state)
        {
            // Stopping first leaves at most one thread and removes NewMessage before it is added
            // again, so each reply sets the event only once.
            StopThread();

            // NoConnect never connects, and a link that is already up is reused.
            if (state != StateEnum.NoConnect && !CMessageInterface.Instance.ConnectionStatus)
            {
                string device = "";
                if (!CMessageInterface.Instance.Connect(ref device))
                {
                    CErrorHandler.Instance.ErrorMessage = CResourceHandler.Instance.NameText("Msg_Not_Connected") + device;
                    SendSMMessage(null, CErrorHandler.Instance.ErrorMessage);
                    return false;
                }
            }

            // Each start gets its own event. A stopped thread keeps waiting on the event it
            // captured, so a reply meant for the new thread cannot wake it.
            _replyEvent = new AutoResetEvent(false);
            CMessageInterface.Instance.completeMessage += new CompleteMessageEventHandler(this.NewMessage);

            Thread thread = new Thread(new ParameterizedThreadStart(this.Run));
            // A background thread does not keep the process alive on exit.
            thread.IsBackground = true;
            // _thread is set before Start, so the new thread's first check of me == _thread
            // already holds.
            _thread = thread;
            thread.Start(state);
            return true;
        }

        /// <summary>
        /// Stops the running thread, if any. Does not wait for it: it may be waiting on a form
        /// (Invoke) that is calling this.
        /// </summary>
        public void StopThread()
        {
            _thread = null;
            // Wakes a thread blocked in Request at once; otherwise it would notice the stop only
            // after up to 10 seconds.
            _replyEvent.Set();
            CMessageInterface.Instance.completeMessage -= new CompleteMessageEventHandler(this.NewMessage);
        }
        #endregion

        #region Thread
        /// <summary>
        /// The first message reports the link state, then the state decides between download and
        /// patrol.
        /// </summary>
        private void Run(object state)
        {
            Thread me = Thread.CurrentThread;
            AutoResetEvent replyEvent = _replyEvent;

            if ((StateEnum)state == StateEnum.NoConnect)
            {
                SendSMMessage(me, CResourceHandler.Instance.NameText("Msg_Not_Connected") + CMessageInterface.Instance.ConnectedDevice);
            }
            else
            {
                SendSMMessage(me, CResourceHandler.Instance.NameText("Msg_Connected") + CMessageInterface.Instance.ConnectedDevice);
            }

            if ((StateEnum)state == StateEnum.Database)
            {
                Download(me, replyEvent);
            }
            else
            {
                Patrol(me, replyEvent, (StateEnum)state == StateEnum.NoConnect);
            }
        }

        /// <summary>
        /// Polls the interface for chirps, now and then reading its battery and clock.
        /// </summary>
        private void Patrol(Thread me, AutoResetEvent replyEvent, bool noConnect)
        {
            // Both times are backdated by a full interval, so the clock and the battery are read
            // on the first pass. The int subtraction also stays right when TickCount wraps.
            int lastBattery = Environment.TickCount - (int)PollTimes.BATTERY_INTERVAL;
            int lastClock = Environment.TickCount - (int)PollTimes.CLOCK_INTERVAL;
            string record;

            while (me == _thread)
            {
                // In NoConnect mode the link is never checked; otherwise a lost link is reported
                // and the patrol ends.
                if (!noConnect && !LinkUp(me))
                {
                    return;
                }

                if (Environment.TickCount - lastClock >= (int)PollTimes.CLOCK_INTERVAL)
                {
                    lastClock = Environment.TickCount;
                    Request(me, replyEvent, new byte[] { (byte)CMessageInterface.BTMessage.SYS_READ_TIME_DATE });
                }
                if (Environment.TickCount - lastBattery >= (int)PollTimes.BATTERY_INTERVAL)
                {
                    lastBattery = Environment.TickCount;
                    Request(me, replyEvent, new byte[] { (byte)CMessageInterface.BTMessage.SYS_READ_MAIN_BATTERY, 2 }); //2 = volts
                }
                Request(me, replyEvent, new byte[] { (byte)CMessageInterface.BTMessage.DB_GET_CHIRP });

                //The chirps reach the forms through completeMessage: empty the interface's list of them.
                do
                {
                    CMessageInterface.Instance.GetRecord(out record);
                } while (record != "");

                Thread.Sleep((int)PollTimes.SCAN_TIME);
            }
        }

        /// <summary>
        /// Asks for the record count, then for each record until the end marker (level byte 0xFF).
        /// </summary>
        private void Download(Thread me, AutoResetEvent replyEvent)
        {
            string record;

            SendSMMessage(me, "Send");
            Request(me, replyEvent, new byte[] { (byte)CMessageInterface.BTMessage.DB_GET_RECORD_COUNT });

            while (me == _thread && LinkUp(me))
            {
                SendSMMessage(me, "Send");
                ReadEventArgs reply = Request(me, replyEvent, new byte[] { (byte)CMessageInterface.BTMessage.DB_GET_NEXT_RECORD });

                do
                {
                    CMessageInterface.Instance.GetRecord(out record);
                } while (record != "");

                // reply is null after a timeout or a stop, and then the same record is asked for
                // again. The type check makes sure the reply answers this request.
                if (reply != null && reply.messageType == (int)CMessageInterface.BTMessage.DB_GET_NEXT_RECORD && reply.completeBytes[4] == 0xFF)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Sends a request and waits for the reply.
        /// </summary>
        /// <returns>The reply, or null when none came within the transaction time.</returns>
        private ReadEventArgs Request(Thread me, AutoResetEvent replyEvent, byte[] request)
        {
            if (me != _thread)
            {
                return null;
            }
            // The old reply is cleared and the event reset before writing, so an earlier reply or
            // Set cannot end this wait.
            _reply = null;
            replyEvent.Reset();
            // A one-byte request goes through the single-byte Write overload.
            if (request.Length == 1)
            {
                CMessageInterface.Instance.Write(request[0]);
            }
            else
            {
                CMessageInterface.Instance.Write(request);
            }

            replyEvent.WaitOne((int)PollTimes.TRANSACTION_TIMEOUT, false);
            // A thread stopped during the wait returns null even if a reply came in.
            return (me == _thread) ? _reply : null;
        }

        /// <summary>
        /// Reports a lost link.
        /// </summary>
        private bool LinkUp(Thread me)
        {
            if (CMessageInterface.Instance.ConnectionStatus)
            {
                return true;
            }

            SendSMMessage(me, CResourceHandler.Instance.NameText("Msg_Not_Connected") + CMessageInterface.Instance.ConnectedDevice);
            return false;
        }

        /// <summary>
        /// Replies from the interface (UI thread).
        /// </summary>
        private void NewMessage(object sender, ReadEventArgs args)
        {
            // _reply is written before Set, so the woken thread reads this reply.
            _reply = args;
            _replyEvent.Set();
        }

        /// <summary>
        /// Stores the records and chirps in the database while a state runs; the download's end marker (level byte 0xFF) is no record.
        /// CMessageInterface joins it before any form, so a reading is stored before the forms act on it.
        /// </summary>
        internal void StoreMessage(object sender, ReadEventArgs args)
        {
            // Runs only while a thread is set; the end marker is not stored.
            if (_thread != null && (args.messageType != (int)CMessageInterface.BTMessage.DB_GET_NEXT_RECORD || args.completeBytes[4] != 0xFF))
            {
                CDatabase.Instance.NewMessage(sender, args);
            }
        }

        /// <summary>
        /// Raises OnSMMessage, unless the thread has been stopped.
        /// </summary>
        /// <param name="me">The thread sending, or null from StartThread.</param>
        private void SendSMMessage(Thread me, string message)
        {
            SMMessageEventHandler handler = OnSMMessage;
            // A null sender is the caller of StartThread, so it is always let through.
            if (handler != null && (me == null || me == _thread))
            {
                SMEventArgs smeArgs = new SMEventArgs();
                smeArgs.message = message;
                try
                {
                    handler(this, smeArgs);
                }
                catch (InvalidOperationException)
                {
                    //The form has closed.
                }
            }
        }
        #endregion
    }
}
