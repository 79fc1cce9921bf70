using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;


namespace Patroller2
{
    public class frmSplash : System.Windows.Forms.Form
    {
        /// <summary>
        /// Screen rectangle the bitmap is drawn into, the bitmap's own size, positioned to centre
        /// it.
        /// </summary>
        private Rectangle _splashRegion = new Rectangle(0, 0, 0, 0);
        private Rectangle _splashSrc = new Rectangle(0, 0, 0, 0);
        private Font _localfont = new Font(FontFamily.GenericSansSerif, 6, FontStyle.Regular);
        private System.ComponentModel.IContainer components;
        private MainMenu mainMenu1;
        private Bitmap _bmpSplash;
        private System.Threading.Timer _splashTimer;
        private int _timerInterval;
        private int _numTicks;
        private Graphics g;
        private float _textStartX;
        private float _textStartY;
        private float _textHeight;
        private float _textWidth;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.SuspendLayout();

            // frmSplash
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Menu = this.mainMenu1;
            this.Name = "frmSplash";
            this.Text = "frmSplash";
            this.ResumeLayout(false);
        }
        #endregion


        public frmSplash()
        {
            this._bmpSplash = new Bitmap(Patroller2.Properties.Resources.pda_splash_screen);
            this.InitializeComponent();
            this.Text = CResourceHandler.Instance.NameText("Icon_About_Text");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Menu = null;

            //setup splash region
            this._splashRegion.X = (Screen.PrimaryScreen.Bounds.Width - this._bmpSplash.Width) / 2;
            this._splashRegion.Y = (Screen.PrimaryScreen.Bounds.Height - this._bmpSplash.Height) / 2;
            this._splashRegion.Width = this._bmpSplash.Width;
            this._splashRegion.Height = this._bmpSplash.Height;
            // If the image plus 11 pixels would run past the screen bottom, it is moved to the top
            // instead. E.g. a 268-pixel image on a 320-pixel screen gets Y = 26, bottom 294, and
            // 305 fits, so it stays centred.
            if (_splashRegion.Bottom + 11 > Screen.PrimaryScreen.Bounds.Height)
            {
                _splashRegion.Y = 0;
            }

            this._splashSrc.X = 0;
            this._splashSrc.Y = 0;
            this._splashSrc.Width = this._bmpSplash.Width;
            this._splashSrc.Height = this._bmpSplash.Height;

            //text to draw
            _textStartX = 22;
            // Text starts 22 pixels below two-thirds of the image height, using integer division;
            // a 240-pixel bitmap gives 240 / 3 * 2 + 22 = 182.
            _textStartY = ((this._bmpSplash.Height / 3) * 2) + 22;
            _textWidth = 150;
            _textHeight = 9;



            //create the graphics object
            this.g = this.CreateGraphics();

            //draw the initial splash
            this.Draw(true, false);
        }

        public frmSplash(int timerInterval)
        {
            this._timerInterval = timerInterval;
            this._bmpSplash = new Bitmap(Patroller2.Properties.Resources.pda_splash_screen);
            this.InitializeComponent();
            this.Text = "";
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ControlBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Menu = null;

            //setup splash region
            this._splashRegion.X = (Screen.PrimaryScreen.Bounds.Width - this._bmpSplash.Width) / 2;
            this._splashRegion.Y = (Screen.PrimaryScreen.Bounds.Height - this._bmpSplash.Height) / 2;
            this._splashRegion.Width = this._bmpSplash.Width;
            this._splashRegion.Height = this._bmpSplash.Height;
            this._splashSrc.X = 0;
            this._splashSrc.Y = 0;
            this._splashSrc.Width = this._bmpSplash.Width;
            this._splashSrc.Height = this._bmpSplash.Height;

            //create the graphics object
            this.g = this.CreateGraphics();

            //draw the initial splash
            this.Draw(true, false);

            //start the display timer
            System.Threading.TimerCallback tcb = new System.Threading.TimerCallback(Draw);
            // First fires after one interval, then every interval; the callback runs on a
            // thread-pool thread, not the UI thread.
            this._splashTimer = new System.Threading.Timer(tcb, null, this._timerInterval, this._timerInterval);
        }

        /// <summary>
        /// Elapsed display time in milliseconds, e.g. 5 ticks at 500 ms gives 2500. It stays zero
        /// with the parameterless constructor, which starts no timer.
        /// </summary>
        public int GetDisplayTime ()
        {
            return (this._numTicks * this._timerInterval);
        }

        /// <summary>
        /// Has the EventHandler signature so it can be attached directly to an event.
        /// </summary>
        public void KillMe(Object o, EventArgs e)
        {
            this._splashTimer.Dispose();
            this.Close();
        }

#region Paint events
        
        /// <summary>
        /// Repaints image and text through the stored Graphics, not e.Graphics.
        /// </summary>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            this.Draw(true, false);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
        }

        //this one is called by timer
        protected void Draw(Object state)
        {
            // Counts the tick; Draw(false, true) then paints nothing, because only the fullimage
            // branch draws.
            this._numTicks++;
            this.Draw(false, true);
        }

        //this one is called by event
        protected void Draw(bool fullimage, bool updateanim)
        {

            // Nothing is drawn until the constructor has created the Graphics.
            if (this.g == null)
            {
                return;
            }

            if (fullimage)
            {
                //draw the background image
                this.g.DrawImage(this._bmpSplash, this._splashRegion, this._splashSrc, System.Drawing.GraphicsUnit.Pixel);

                SolidBrush whiteBrush = new SolidBrush(Color.Black);

                string text = "M";
                //we need to print some info about the package
                System.Version appVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
                string copyrightStr = "© LANLAVIO-Water Limited";  //default string, just in case
                string versionStr;
                object[] attributes = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), true);
                if (attributes.Length > 0)
                {
                    copyrightStr = ((AssemblyCopyrightAttribute)attributes[0]).Copyright;
                }

                // The height of one "M" serves as the line height, and the text goes below the
                // image only if four line heights fit there. E.g. bottom 294 with a 10-pixel line
                // needs a screen at least 334 pixels high.
                SizeF stringSize = g.MeasureString(text, this._localfont);
                bool splashFits= this._splashRegion.Bottom + (stringSize.Height * 4) <= Screen.PrimaryScreen.Bounds.Height;               
                if (appVersion.Revision % 2 == 0)
                {
                     text = "ALNORIO WATER MANAGEMENT";
                     copyrightStr = copyrightStr;
                     versionStr = "Version " + appVersion.ToString();
                }
                else
                {
                     text = copyrightStr;
                     copyrightStr = "NOT FOR CUSTOMER USE";
                     versionStr = "V " + appVersion.ToString() + " BETA";
                }

                if(!splashFits)
                {
                    //no room below the splash, so draw the version info on the image itself
                    g.DrawString(text, this._localfont, whiteBrush, new RectangleF(this._textStartX, this._textStartY, this._textWidth, this._textHeight));
                    g.DrawString(copyrightStr, this._localfont, whiteBrush, new RectangleF(this._textStartX, this._textStartY + 9, this._textWidth, this._textHeight));
                    g.DrawString(versionStr, this._localfont, whiteBrush, new RectangleF(this._textStartX + 148, this._textStartY, this._textWidth, this._textHeight));
                }
                else
                {
                    //there is room below the splash, so draw the version info underneath it
                    stringSize = g.MeasureString(text, this._localfont);
                    // Each line is centred by its own measured width and placed one, two or three
                    // line heights below the image.
                    g.DrawString(text, this._localfont, whiteBrush, (Screen.PrimaryScreen.Bounds.Width - stringSize.Width) / 2, this._splashRegion.Bottom + (stringSize.Height));
                    stringSize = g.MeasureString(copyrightStr, this._localfont);
                    g.DrawString(copyrightStr, this._localfont, whiteBrush, (Screen.PrimaryScreen.Bounds.Width - stringSize.Width) / 2, this._splashRegion.Bottom + (stringSize.Height * 2));
                    stringSize = g.MeasureString(versionStr, this._localfont);
                    g.DrawString(versionStr, this._localfont, whiteBrush, (Screen.PrimaryScreen.Bounds.Width - stringSize.Width) / 2, this._splashRegion.Bottom + (stringSize.Height * 3));
                }
            }
        }

#endregion
    }
}
