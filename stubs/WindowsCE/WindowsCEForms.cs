// Stand-in for Microsoft.WindowsCE.Forms (.NET Compact Framework) on this machine.
// The handheld's soft keyboard, notification bubble, screen rotation and window messages:
// there is no soft keyboard here, a notification is written to standard output, the screen
// keeps its orientation, and a message to another program's window goes nowhere.
using System;
using System.ComponentModel;
using System.Drawing;

namespace Microsoft.WindowsCE.Forms
{
    /// <summary>The soft input panel; this machine has none, so Enabled is only kept.</summary>
    public class InputPanel : Component
    {
        private bool _enabled;

        public InputPanel(IContainer container)
        {
            if (container != null)
                container.Add(this);
        }

        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }
    }

    /// <summary>The notification bubble: showing it writes "Caption: Text" to standard output.</summary>
    public class Notification : Component
    {
        private bool _visible;

        public string Caption { get; set; }
        public string Text { get; set; }
        public Icon Icon { get; set; }
        public int InitialDuration { get; set; }

        public bool Visible
        {
            get { return _visible; }
            set
            {
                if (value && !_visible)
                    Console.WriteLine(Caption + ": " + Text);
                _visible = value;
            }
        }
    }

    public enum ScreenOrientation
    {
        Angle0 = 0,
        Angle90 = 90,
        Angle180 = 180,
        Angle270 = 270
    }

    /// <summary>The screen's settings: the orientation is kept, the screen does not rotate.</summary>
    public static class SystemSettings
    {
        private static ScreenOrientation _orientation = ScreenOrientation.Angle0;

        public static ScreenOrientation ScreenOrientation
        {
            get { return _orientation; }
            set { _orientation = value; }
        }
    }

    /// <summary>A window message.</summary>
    public struct Message
    {
        public IntPtr HWnd;
        public int Msg;
        public IntPtr WParam;
        public IntPtr LParam;
        public IntPtr Result;

        public static Message Create(IntPtr hWnd, int msg, IntPtr wparam, IntPtr lparam)
        {
            Message m = new Message();
            m.HWnd = hWnd;
            m.Msg = msg;
            m.WParam = wparam;
            m.LParam = lparam;
            return m;
        }
    }

    /// <summary>A message-only window; no other program's window is reachable here.</summary>
    public class MessageWindow
    {
        public static void SendMessage(ref Message m)
        {
            m.Result = IntPtr.Zero;
        }
    }

    public enum LogFontCharSet { Default = 1 }
    public enum LogFontClipPrecision { Default = 0 }
    public enum LogFontPrecision { Default = 0 }
    public enum LogFontPitchAndFamily { Default = 0 }
    public enum LogFontQuality { Default = 0, ClearType = 5 }

    /// <summary>The description of a font as the handheld's Font.FromLogFont takes it.</summary>
    public class LogFont
    {
        public int Height;
        public int Escapement;
        public int Orientation;
        public LogFontCharSet CharSet;
        public LogFontPrecision OutPrecision;
        public LogFontClipPrecision ClipPrecision;
        public LogFontQuality Quality;
        public LogFontPitchAndFamily PitchAndFamily;
        public string FaceName;
    }
}
