/*
 * Starts the program from a clean device and checks what a first start and later starts leave
 * behind: the passcode file, the database tables, the registry first-run value and two config
 * flags. DBHelper is also called directly to follow both answers to an existing database,
 * replacing it or keeping it and adding the newer tables. One test holds the program's named event
 * open and shows that a second copy exits before first-start setup. Another waits for the start-up
 * splash to close on its own and builds the About form without showing it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;
using Patroller2.Utilities;
using Xunit;

namespace Patroller2.Tests
{
    public class StartTests
    {
        /// <summary>
        /// Passcodes are stored as the Base64 of the MD5 of the UTF-8 text, so the expected
        /// administrator value is built the same way.
        /// </summary>
        private static string Hash(string text)
        {
            return Convert.ToBase64String(new MD5CryptoServiceProvider().ComputeHash(Encoding.UTF8.GetBytes(text)));
        }

        /// <summary>
        /// Reads the first-run value that the program stores under its key in HKLM.
        /// </summary>
        private static string FirstRunValue()
        {
            RegistryKey key = Registry.LocalMachine.OpenSubKey(Patroller2.Properties.Resources.BT_PATROLLER2_KEY);
            return (string)key.GetValue(Patroller2.Properties.Resources.FIRST_RUN);
        }

        [Fact]
        public void FirstStart_WritesPasscodesAndDatabase_ThenShowsMainForm()
        {
            Device.Clean();

            Assert.True(Device.RunMain<frmMain>(form => { }));

            XmlDocument doc = new XmlDocument();
            doc.Load(Device.PasscodeFile);
            // The administrator hash is salted with the user Guid stored in the same file.
            string guid = doc.SelectSingleNode("/Passcode/User/Guid").InnerText;
            Assert.Equal(Hash(guid + "admin"), doc.SelectSingleNode("/Passcode/User/Administrator").InnerText);
            Assert.Equal("E0000003", doc.SelectSingleNode("/Passcode/Cfg/AdminCfg").InnerText);
            Assert.Equal("FFA4", doc.SelectSingleNode("/Passcode/Cfg/GenCfg").InnerText);
            // A first start creates these tables empty and gives Version a single row.
            foreach (string table in new[] { "Area", "Permalog", "Log", "LiftAndShift" })
                Assert.Equal(0L, Convert.ToInt64(Device.Scalar("SELECT COUNT(*) FROM " + table)));
            Assert.Equal(1L, Convert.ToInt64(Device.Scalar("SELECT COUNT(*) FROM Version")));
            Assert.Equal("False", FirstRunValue());
            Assert.True(CConfigPersisted.LSAddTimestamp && CConfigPersisted.LSClearLsInfo);
        }

        [Fact]
        public void FirstStart_WithDatabase_YesReplacesIt_NoKeepsItAndAddsNewTables()
        {
            Device.Clean();
            DBHelper helper = new DBHelper();
            helper.CreateDB();
            Device.Scalar("INSERT INTO Area (DMA) VALUES ('North')");
            Assert.True(helper.CheckDBExists());
            // A database made by CreateDB alone reports an empty version.
            Assert.Equal("", helper.CheckVersion());

            // No: the data stays and the tables of this version are added, once
            helper.CreateLsAndVersionTables();
            helper.CreateLsAndVersionTables();
            Assert.Equal(1L, Convert.ToInt64(Device.Scalar("SELECT COUNT(*) FROM Area")));
            Assert.NotEqual("", helper.CheckVersion());
            Assert.Equal(0L, Convert.ToInt64(Device.Scalar("SELECT COUNT(*) FROM LiftAndShift")));

            // Yes: a new, empty database
            helper.CreateDB();
            helper.CreateLsAndVersionTables();
            Assert.Equal(0L, Convert.ToInt64(Device.Scalar("SELECT COUNT(*) FROM Area")));
            Assert.NotEqual("", helper.CheckVersion());
        }

        [Fact]
        public void LaterStart_KeepsTheDatabase_OrCreatesAMissingOne()
        {
            Device.Clean();
            Assert.True(Device.RunMain<frmMain>(form => { }));
            Device.Scalar("INSERT INTO Area (DMA) VALUES ('North')");

            // A second start must leave existing rows in place.
            Assert.True(Device.RunMain<frmMain>(form => { }));
            Assert.Equal(1L, Convert.ToInt64(Device.Scalar("SELECT COUNT(*) FROM Area")));

            // Once the file is gone, the next start builds a new, empty database.
            File.Delete(Device.DatabaseFile);
            Assert.True(Device.RunMain<frmMain>(form => { }));
            Assert.True(File.Exists(Device.DatabaseFile));
            Assert.Equal(0L, Convert.ToInt64(Device.Scalar("SELECT COUNT(*) FROM Area")));
        }

        [Fact]
        public void SecondCopy_ExitsWithoutAWindow()
        {
            Device.Clean();
            Type program = typeof(Program);
            // The assembly CodeBase is used as the event name, so a starting copy finds its event
            // already created.
            string appName = program.Assembly.GetName().CodeBase;
            // CreateEvent is private to Program, so it is reached through reflection.
            IntPtr first = (IntPtr)program.GetMethod("CreateEvent", BindingFlags.Static | BindingFlags.NonPublic)
                .Invoke(null, new object[] { IntPtr.Zero, false, false, appName });
            try
            {
                Assert.Equal(0, Marshal.GetLastWin32Error());
                // RunMain is false when no main form showed; the absent passcode file shows the
                // copy quit before first-start setup.
                Assert.False(Device.RunMain<frmMain>(form => { }));
                Assert.False(File.Exists(Device.PasscodeFile));
            }
            finally
            {
                // The handle is closed even when an assert fails; otherwise later tests that start
                // the program would be treated as a second copy.
                program.GetMethod("CloseHandle", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { first });
            }
        }

        [Fact]
        public void StartUpSplashClosesItself_AboutShowsTheSplash()
        {
            Device.Clean();
            // Forms already open from earlier tests are left out of the search.
            List<Form> earlier = Application.OpenForms.Cast<Form>().ToList();
            bool shown = false;
            string aboutTitle = null;
            bool splashShown = false;
            bool splashClosed = false;
            shown = Device.RunMain<frmMain>(form =>
            {
                // a splash whose program was closed within its display time stays open on its ended thread
                Func<frmSplash> splash = () => Application.OpenForms.OfType<frmSplash>().FirstOrDefault(f => f.Visible && !earlier.Contains(f));
                splashShown = splash() != null;
                // Waits up to 10 seconds, 100 checks 100 ms apart, for the splash to go.
                for (int i = 0; i < 100 && splash() != null; i++)
                    System.Threading.Thread.Sleep(100);
                splashClosed = splash() == null;

                // About opens this form with ShowDialog; a modal dialog closed from a test hangs Mono now and then
                form.Invoke(new MethodInvoker(delegate
                {
                    // About's form is built and read on the UI thread and disposed without being
                    // shown.
                    frmSplash about = new frmSplash();
                    aboutTitle = about.Text;
                    about.Dispose();
                }));
            });
            Assert.True(shown, "the main form did not show");
            Assert.True(splashShown, "the start-up splash did not show");
            Assert.True(splashClosed, "the start-up splash did not close itself");
            Assert.Equal(CResourceHandler.Instance.NameText("Icon_About_Text"), aboutTitle);
        }
    }
}
