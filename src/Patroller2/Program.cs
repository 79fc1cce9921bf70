/*
 * Starts the application once per device: a named event keyed on the assembly's code base tells
 * whether another instance already holds that name. The first instance sets
 * Devices.AllowBluetoothConnections to false, runs Devices.Detect, reads two registry flags,
 * prepares the database (on a first run asking whether to rebuild an existing one), records that
 * the first run is over and runs the main form until it closes. A later instance instead looks for
 * the first one's window, sends it a message and returns. An unhandled-exception handler
 * registered for both paths shows the exception text.
 */
using System;
using System.Runtime.InteropServices;
using System.Reflection;
using Microsoft.Win32;
using GeoFramework.IO;
using Microsoft.WindowsCE.Forms;
using System.Windows.Forms;
using Patroller2.Properties;

namespace Patroller2
{
    static class Program
    {
        /// <summary>
        /// CreateEvent leaves this error when an event of that name already exists, and still
        /// returns a handle to it.
        /// </summary>
        const int ERROR_ALREADY_EXISTS = 183;

        [DllImport("coredll.dll", SetLastError = true)]
        static extern IntPtr CreateEvent(
            IntPtr lpEventAttributes,	// SD
            bool bManualReset,			// reset type
            bool bInitialState,			// initial state
            string lpName);				// object name

        [DllImport("coredll.dll", SetLastError = true)]
        static extern bool CloseHandle(IntPtr hObject); // handle to object

        [DllImport("coredll.dll", SetLastError = true)]
        static extern IntPtr FindWindow(string className, string wndName);

        [MTAThread]
        static void Main()
        {
            string appName = System.Reflection.Assembly.GetExecutingAssembly().
                GetName().CodeBase;

            // The event serves only as a named marker, and it stays open until the end of Main, so
            // any launch while the first instance runs finds the name taken.
            IntPtr hWnd = CreateEvent(IntPtr.Zero, false, false, appName);

            // Must be read right after CreateEvent, before another call can overwrite the last
            // error.
            int e = Marshal.GetLastWin32Error();

            AppDomain currentDomain = AppDomain.CurrentDomain;
            currentDomain.UnhandledException += new UnhandledExceptionEventHandler(ExceptionHandler);

            if (e != ERROR_ALREADY_EXISTS)
            {
                Devices.AllowBluetoothConnections = false;
                Devices.Detect();

                RegistryKey bt_reg = Registry.LocalMachine.CreateSubKey(Resources.BT_PATROLLER2_KEY);
                // Both flags are strings parsed with bool.Parse, and the defaults "false" and
                // "true" make a new key behave as a first run; text other than true or false in
                // any case makes Parse throw.
                bool showlogin = bool.Parse((string)bt_reg.GetValue(Resources.SHOW_LOGIN, "false"));
                bool firstrun = bool.Parse((string)bt_reg.GetValue(Resources.FIRST_RUN, "true"));
                bt_reg.Close();

                Patroller2.Utilities.DBHelper m_data = new Patroller2.Utilities.DBHelper();

                if (firstrun)
                {
                    CPassword passcode = new CPassword();
                    passcode.CreatePasscodeXML();
                    passcode.ReadPassCodeXML();

                    // Reads the sixth passcode entry as hex and renders it in binary digits, for
                    // example "1A" gives 26 and then "11010".
                    String a = Convert.ToString(Convert.ToInt16(passcode._spasscodeArray[5], 16), 2);
                    char[] passResultBinary = a.ToCharArray();

                    bool no_db = false;
                    if (!no_db)
                    {
                        // On a first run with an existing database, Yes rebuilds it with both
                        // tables, while No keeps it and adds the tables only when CheckVersion
                        // returns null or empty.
                        if (m_data.CheckDBExists())
                        {
                            DialogResult result = MessageBox.Show(CResourceHandler.Instance.NameText("Main_Gen_DB_Exist_Prompt_Str"),
                                CResourceHandler.Instance.NameText("Icon_IFSetup_Text"), MessageBoxButtons.YesNo,
                                MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);

                            if (result == DialogResult.Yes)
                            {
                                m_data.CreateDB();
                                m_data.CreateLsAndVersionTables();
                            }
                            else
                            {
                                if (string.IsNullOrEmpty(m_data.CheckVersion()))
                                {
                                    MessageBox.Show(CResourceHandler.Instance.NameText("Main_Gen_DB_Update_Confirm_Str"));
                                    m_data.CreateLsAndVersionTables();
                                }
                            }
                        }
                        else
                        {
                            m_data.CreateDB();
                            m_data.CreateLsAndVersionTables();
                        }
                    }

                    bt_reg = Registry.LocalMachine.CreateSubKey(Resources.BT_PATROLLER2_KEY);
                    // The bool is stored through its string form "False", which the bool.Parse
                    // above reads back as false on the next start.
                    bt_reg.SetValue(Resources.FIRST_RUN, false);
                    bt_reg.Close();
                }
                else
                {
                    // Later runs recreate the database only when it is missing, and skip the table
                    // step.
                    if (!m_data.CheckDBExists())
                        m_data.CreateDB();
                }

                frmMain mainForm = new frmMain();
                // Blocks until the main form closes, then control falls through to closing the
                // event handle.
                Application.Run(mainForm);
            }
            else
            {
                // The window class name joins a fixed prefix to the same code base string used for
                // the event; if no window is found, nothing is sent.
                IntPtr hwnd = FindWindow("#NETCF_AGL_PARK_" + appName, String.Empty);
                if (hwnd != IntPtr.Zero)
                {
                    // Sends message 0x8001 with both parameters zero and waits for it to be
                    // handled.
                    Microsoft.WindowsCE.Forms.Message winMessage = Microsoft.WindowsCE.Forms.Message.Create(hwnd, 0x8001, IntPtr.Zero, IntPtr.Zero);
                    MessageWindow.SendMessage(ref winMessage);
                }
            }

            // Runs on both paths; once the first instance releases its handle, a new launch can
            // take the name again.
            CloseHandle(hWnd);
        }

        private static void ExceptionHandler(Object sender, UnhandledExceptionEventArgs args)
        {
            Exception ex = (Exception)args.ExceptionObject;
            MessageBox.Show(CResourceHandler.Instance.NameText("Main_Gen_Exception_Str") + ex.Message);
        }
    }
}
