/*
 * Shows a topmost, non-closable wait dialog whose progress bar fills over about 30 seconds. Load
 * starts a 100 ms timer, and each tick advances the bar and re-activates the form. After 300 ticks
 * the timer stops and DialogResult is set, which ends a modal ShowDialog call.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Patroller2
{
    public class FormBluetoothConnectionProgress : System.Windows.Forms.Form
    {
        #region Instance Variables
        
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblInitialisingBluetooth;
        private System.Windows.Forms.ProgressBar progressbarBluetooth;
        private Timer timerBluetoothConnection;
        /// <summary>
        /// Counts the timer ticks since Load and moves in step with the bar value, so the bar never
        /// passes its Maximum of 300.
        /// </summary>
        private int _iProgressBarCounter = 0;

        #endregion Instance Variables
        /// <summary>
        /// Release managed resource
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region InitializeComponent
        /// <summary>
        /// This is Visual Studio's default Initialise. Do not modify this code with the code window, you will
        /// mess it up for visual studio, this wipes out changes made with the graphical designer. INstead use a
        /// init from initialisation 
        /// </summary>
        private void InitializeComponent()
        {
            this.lblInitialisingBluetooth = new System.Windows.Forms.Label();
            this.progressbarBluetooth = new System.Windows.Forms.ProgressBar();
            this.timerBluetoothConnection = new System.Windows.Forms.Timer();
            this.SuspendLayout();
            // 
            // lblInitialisingBluetooth
            // 
            this.lblInitialisingBluetooth.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblInitialisingBluetooth.Location = new System.Drawing.Point(0, 0);
            this.lblInitialisingBluetooth.Name = "lblInitialisingBluetooth";
            this.lblInitialisingBluetooth.Size = new System.Drawing.Size(240, 64);
            this.lblInitialisingBluetooth.Text = "Initialising Bluetooth... This will take up to 30 seconds. Please wait...";
            // 
            // progressbarBluetooth
            // 
            this.progressbarBluetooth.Location = new System.Drawing.Point(20, 96);
            this.progressbarBluetooth.Maximum = 300;
            this.progressbarBluetooth.Name = "progressbarBluetooth";
            this.progressbarBluetooth.Size = new System.Drawing.Size(197, 20);
            // 
            // FormBluetoothConnectionProgress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 294);
            this.ControlBox = false;
            this.Controls.Add(this.progressbarBluetooth);
            this.Controls.Add(this.lblInitialisingBluetooth);
            this.KeyPreview = true;
            this.Name = "FormBluetoothConnectionProgress";
            this.Text = "Initialising Bluetooth...";
            this.TopMost = true;
            this.ResumeLayout(false);

        }
        #endregion InitializeComponent
        #region constructor
        public FormBluetoothConnectionProgress()
        {
            this.InitializeComponent();
            // Replaces the timer that InitializeComponent created, so this instance is the one
            // that gets the Tick handler and is started in Load.
            this.timerBluetoothConnection = new System.Windows.Forms.Timer();
            this.timerBluetoothConnection.Tick += new System.EventHandler(this.timerBluetoothConnection_Tick);
            this.Load += new System.EventHandler(FormBluetoothConnectionProgress_Load);
        }
        #endregion constructor
        #region Event Procedures
       
        private void FormBluetoothConnectionProgress_Load
        (
          object sender, 
          System.EventArgs e
        )
        {
            // 100 ms times the 300-step maximum gives the 30 seconds stated in the label.
            timerBluetoothConnection.Interval = 100;
            timerBluetoothConnection.Enabled = true;
            progressbarBluetooth.Value = 0;
        }
        private void timerBluetoothConnection_Tick(object sender, EventArgs e)
        {
          _iProgressBarCounter++;
          // Ticks 1 to 300 raise the value from 1 to 300, and tick 301 takes the else branch.
          if (_iProgressBarCounter <= 300)
            {
            progressbarBluetooth.Value = progressbarBluetooth.Value + 1;
            // Brings the dialog back to the foreground on every tick.
            Activate();
           }
          else
          {
            //timeout, assume failure
            timerBluetoothConnection.Enabled = false;
            // Setting DialogResult closes a form that was shown modally.
            this.DialogResult = DialogResult.OK;

          }
        }
        #endregion Event Procedures
    }
}
