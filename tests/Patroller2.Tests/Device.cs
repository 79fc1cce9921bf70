using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Patroller2.Tests
{
    /// <summary>
    /// The handheld as the tests see it: the files beside Patroller2.exe, its registry keys,
    /// and the program's forms on the display.
    /// </summary>
    static class Device
    {
        public static readonly string ExeFolder = Path.GetDirectoryName(typeof(Program).Assembly.Location);
        public static string DatabaseFile { get { return Path.Combine(ExeFolder, "Patroller2.sdf"); } }
        public static string PasscodeFile { get { return Path.Combine(ExeFolder, "PasscodeXML.xml"); } }
        public static string ConnectionString { get { return "Data Source =" + DatabaseFile + ";"; } }

        /// <summary>A handheld on which Patroller2 has never run.</summary>
        public static void Clean()
        {
            // File.Delete doesn't throw for a missing file, so a handheld that never ran needs no
            // check.
            File.Delete(DatabaseFile);
            File.Delete(PasscodeFile);
            // CConfigPersisted and Services keep the Patroller key open for the whole run, and under Mono
            // deleting or closing that key breaks every open copy of it: empty it instead
            RegistryKey lanlavio = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\LANLAVIO");
            // Every sibling key goes whole; Patroller itself is kept and only its values are
            // removed.
            foreach (string name in lanlavio.GetSubKeyNames())
                if (!name.Equals("Patroller", StringComparison.OrdinalIgnoreCase))
                    lanlavio.DeleteSubKeyTree(name);
            RegistryKey settings = lanlavio.CreateSubKey("Patroller");
            foreach (string name in settings.GetValueNames())
                settings.DeleteValue(name);
        }

        /// <summary>
        /// A fresh connection for each statement, closed even when the SQL fails. Returns null when
        /// a query yields no row, and for an INSERT.
        /// </summary>
        public static object Scalar(string sql)
        {
            SqlCeConnection conn = new SqlCeConnection(ConnectionString);
            conn.Open();
            try
            {
                SqlCeCommand command = conn.CreateCommand();
                command.CommandText = sql;
                return command.ExecuteScalar();
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Runs Program.Main on its own thread; once a form of type T shows, hands it to
        /// whileShown on the test's thread, then closes it. Returns whether T showed.
        /// </summary>
        public static bool RunMain<T>(Action<T> whileShown) where T : Form
        {
            T form = null;
            Exception failure = null;
            // Main is called through reflection, so its exceptions arrive wrapped in
            // TargetInvocationException and are unwrapped here.
            Thread main = new Thread(() =>
            {
                try
                {
                    typeof(Program).GetMethod("Main", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).Invoke(null, null);
                }
                catch (System.Reflection.TargetInvocationException e)
                {
                    failure = e.InnerException;
                }
            });
            main.Start();
            // T has 20 s to show; the wait also ends if Main ends first.
            DateTime end = DateTime.Now.AddSeconds(20);
            while (form == null && main.IsAlive && DateTime.Now < end)
            {
                Thread.Sleep(200);
                form = Find<T>();
            }
            string unexpected = null;
            Exception stepFailure = null;
            if (form != null)
            {
                // a message box that no step closes holds the Invoke that opened it for ever: close it after a while, and fail with its text
                Dictionary<Form, DateTime> boxes = new Dictionary<Form, DateTime>();
                System.Threading.Timer watchdog = new System.Threading.Timer(state =>
                {
                    // Timer ticks can overlap, so the dictionary is used under a lock; only the
                    // first forgotten box's text is kept.
                    lock (boxes)
                    {
                        string text = CloseForgottenBox(boxes);
                        if (unexpected == null)
                            unexpected = text;
                    }
                }, null, 1000, 1000);
                try
                {
                    whileShown(form);
                }
                catch (Exception e)
                {
                    stepFailure = e;
                }
                finally
                {
                    // a Close that arrives while a dialog's loop is ending is lost under Mono: repeat it, and close
                    // what a failed step left open over the form (a dialog or a message box), the last first, so Main ends
                    for (int i = 0; i < 40 && !main.Join(500); i++)
                        foreach (Form open in OpenForms().Where(f => f.IsHandleCreated && !f.IsDisposed).Reverse())
                            try
                            {
                                open.BeginInvoke(new MethodInvoker(delegate
                                {
                                    // The watched form is closed without a DialogResult; any form
                                    // shown over it gets Cancel so its ShowDialog returns.
                                    if (open != form)
                                        open.DialogResult = DialogResult.Cancel;
                                    open.Close();
                                }));
                            }
                            catch (InvalidOperationException) { }    // closed meanwhile
                    watchdog.Dispose();
                }
            }
            // An unexpected box is reported first, and the step's failure becomes its inner
            // exception.
            if (unexpected != null)
                throw new InvalidOperationException("Unexpected message box: " + unexpected, stepFailure);
            // ExceptionDispatchInfo rethrows with the step's original stack trace.
            if (stepFailure != null)
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(stepFailure).Throw();
            if (!main.Join(TimeSpan.FromSeconds(20)))
                throw new TimeoutException("Program.Main did not end");
            if (failure != null)
                throw failure;
            return form != null;
        }

        /// <summary>Closes a message box open for 20 s (longer than any step waits for one) and returns its text, else null.</summary>
        static string CloseForgottenBox(Dictionary<Form, DateTime> boxes)
        {
            string text = null;
            // Boxes are matched by type name and their text is read from a private field, since
            // the type isn't referenced here.
            foreach (Form box in OpenForms().Where(f => f.GetType().Name == "MessageBoxForm" && f.IsHandleCreated && !f.IsDisposed))
            {
                DateTime since;
                // A box is timed from the first tick that sees it, so it is closed between 20 and
                // 21 s after it showed.
                if (!boxes.TryGetValue(box, out since))
                    boxes[box] = DateTime.Now;
                else if (DateTime.Now - since > TimeSpan.FromSeconds(20))
                {
                    text = (string)box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(box);
                    try
                    {
                        box.BeginInvoke(new MethodInvoker(box.Close));
                    }
                    catch (InvalidOperationException) { }    // closed meanwhile
                }
            }
            return text;
        }

        static Form[] OpenForms()
        {
            try
            {
                // Enumerating while a form opens or closes throws. An empty list is returned
                // instead, and callers look again later.
                return Application.OpenForms.Cast<Form>().ToArray();
            }
            catch (InvalidOperationException)
            {
                return new Form[0];
            }
        }

        /// <summary>Closes a dialog shown over owner; a Close that arrives as the dialog's loop starts is lost under Mono, so it is repeated.</summary>
        public static void CloseDialog(Form owner, Form dialog)
        {
            // First waits up to 10 s for the dialog's loop to start. Then it posts a Close every
            // 300 ms, at most 30 times, while the dialog is still shown.
            for (int i = 0; i < 100 && !dialog.Modal; i++)
                Thread.Sleep(100);
            for (int i = 0; i < 30 && (dialog.Modal || dialog.Visible); i++)
            {
                Thread.Sleep(300);
                owner.BeginInvoke(new MethodInvoker(delegate { dialog.DialogResult = DialogResult.Cancel; dialog.Close(); }));
            }
        }

        /// <summary>Taps a cell of the grid (row, column as shown) through the display: a real click, by xdotool, as a user's pen would.</summary>
        public static void TapCell(DataGrid grid, int row, int column)
        {
            System.Drawing.Point screen = System.Drawing.Point.Empty;
            grid.Invoke(new MethodInvoker(delegate
            {
                // The cell's centre is computed on the grid's thread and turned into screen
                // coordinates for xdotool.
                System.Drawing.Rectangle cell = grid.GetCellBounds(row, column);
                screen = grid.PointToScreen(new System.Drawing.Point(cell.X + cell.Width / 2, cell.Y + cell.Height / 2));
            }));
            using (System.Diagnostics.Process xdotool = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("xdotool",
                string.Format("mousemove {0} {1} click 1", screen.X, screen.Y)) { UseShellExecute = false }))
                xdotool.WaitForExit();
        }

        /// <summary>Waits until a form of type T is open (or, with open false, until none is).</summary>
        public static T WaitFor<T>(bool open) where T : Form
        {
            // Returns the last Find after 10 s even if the wait failed: null when T never opened,
            // or the form still open when waiting for it to close.
            DateTime end = DateTime.Now.AddSeconds(10);
            while ((Find<T>() != null) != open && DateTime.Now < end)
                Thread.Sleep(100);
            return Find<T>();
        }

        /// <summary>The open form of type T that shows, its Load done, or null.</summary>
        public static T Find<T>() where T : Form
        {
            try
            {
                // under Mono a form shows and has its handle while its Load still runs, but until Load ends its
                // Invoke runs on the caller's thread: such a form is not open yet
                foreach (Form form in Application.OpenForms)
                    if (form is T && form.IsHandleCreated && form.Visible && form.InvokeRequired)
                        return (T)form;
            }
            catch (InvalidOperationException) { }
            return null;
        }
    }
}
