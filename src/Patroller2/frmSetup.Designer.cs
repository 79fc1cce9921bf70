namespace Patroller2
{
    partial class frmSetup
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MainMenu mainMenu1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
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
            this.components = new System.ComponentModel.Container();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.mitemSave = new System.Windows.Forms.MenuItem();
            this.lblSelectDefDevice = new System.Windows.Forms.Label();
            this.tbSetup = new System.Windows.Forms.TabControl();
            this.tbpPatrolSetup = new System.Windows.Forms.TabPage();
            this.cbEnableGpsDeploy = new System.Windows.Forms.CheckBox();
            this.lblMessage = new System.Windows.Forms.Label();
            this.cbPairedDevices = new System.Windows.Forms.ComboBox();
            this.ipSetup = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
            this.tbSetup.SuspendLayout();
            this.tbpPatrolSetup.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.mitemSave);
            // 
            // mitemSave
            // 
            this.mitemSave.Text = "Save";
            this.mitemSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // lblSelectDefDevice
            // 
            this.lblSelectDefDevice.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblSelectDefDevice.Location = new System.Drawing.Point(17, 4);
            this.lblSelectDefDevice.Name = "lblSelectDefDevice";
            this.lblSelectDefDevice.Size = new System.Drawing.Size(220, 20);
            this.lblSelectDefDevice.Text = "Select default device :";
            // 
            // tbSetup
            // 
            this.tbSetup.Controls.Add(this.tbpPatrolSetup);
            this.tbSetup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbSetup.Location = new System.Drawing.Point(0, 0);
            this.tbSetup.Name = "tbSetup";
            this.tbSetup.SelectedIndex = 0;
            this.tbSetup.Size = new System.Drawing.Size(240, 268);
            this.tbSetup.TabIndex = 2;
            // 
            // tbpPatrolSetup
            // 
            this.tbpPatrolSetup.Controls.Add(this.cbEnableGpsDeploy);
            this.tbpPatrolSetup.Controls.Add(this.lblMessage);
            this.tbpPatrolSetup.Controls.Add(this.cbPairedDevices);
            this.tbpPatrolSetup.Controls.Add(this.lblSelectDefDevice);
            this.tbpPatrolSetup.Location = new System.Drawing.Point(0, 0);
            this.tbpPatrolSetup.Name = "tbpPatrolSetup";
            this.tbpPatrolSetup.Size = new System.Drawing.Size(240, 245);
            this.tbpPatrolSetup.Text = "Patrol Setup";
            // 
            // cbEnableGpsDeploy
            // 
            this.cbEnableGpsDeploy.Location = new System.Drawing.Point(33, 98);
            this.cbEnableGpsDeploy.Name = "cbEnableGpsDeploy";
            this.cbEnableGpsDeploy.Size = new System.Drawing.Size(204, 20);
            this.cbEnableGpsDeploy.TabIndex = 8;
            this.cbEnableGpsDeploy.Text = "Enable GPS deployment";
            // 
            // lblMessage
            // 
            this.lblMessage.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.lblMessage.Location = new System.Drawing.Point(70, 211);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(100, 20);
            // 
            // cbPairedDevices
            // 
            this.cbPairedDevices.Location = new System.Drawing.Point(17, 25);
            this.cbPairedDevices.Name = "cbPairedDevices";
            this.cbPairedDevices.Size = new System.Drawing.Size(204, 22);
            this.cbPairedDevices.TabIndex = 3;
            this.cbPairedDevices.SelectedIndexChanged += new System.EventHandler(this.cbPairedDevices_SelectedIndexChanged);
            // 
            // frmSetup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.tbSetup);
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "frmSetup";
            this.Text = "Setup";
            this.Load += new System.EventHandler(this.frmSetup_Load);
            this.tbSetup.ResumeLayout(false);
            this.tbpPatrolSetup.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblSelectDefDevice;
        private System.Windows.Forms.TabControl tbSetup;
        private System.Windows.Forms.TabPage tbpPatrolSetup;
        private System.Windows.Forms.ComboBox cbPairedDevices;
        private System.Windows.Forms.MenuItem mitemSave;
        private System.Windows.Forms.Label lblMessage;
        private Microsoft.WindowsCE.Forms.InputPanel ipSetup;
        private System.Windows.Forms.CheckBox cbEnableGpsDeploy;
    }
}
