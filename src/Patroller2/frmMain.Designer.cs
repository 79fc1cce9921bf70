namespace Patroller2
{
    partial class frmMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.mitemExit = new System.Windows.Forms.MenuItem();
            this.mitemDataExport = new System.Windows.Forms.MenuItem();
            this.pnlIcons = new System.Windows.Forms.Panel();
            this.btnPatrol = new System.Windows.Forms.Button();
            this.btnFastPatrol = new System.Windows.Forms.Button();
            this.btnLiftAndShift = new System.Windows.Forms.Button();
            this.btnSetup = new System.Windows.Forms.Button();
            this.btnDMA = new System.Windows.Forms.Button();
            this.btnImport = new System.Windows.Forms.Button();
            this.btnAqualog = new System.Windows.Forms.Button();
            this.btnDeploy = new System.Windows.Forms.Button();
            this.btnHistory = new System.Windows.Forms.Button();
            this.btnP4Setup = new System.Windows.Forms.Button();
            this.btnIFSetup = new System.Windows.Forms.Button();
            this.btnCowl = new System.Windows.Forms.Button();
            this.btnDatabase = new System.Windows.Forms.Button();
            this.btnOptions = new System.Windows.Forms.Button();
            this.btnAbout = new System.Windows.Forms.Button();
            this.tmrSplash = new System.Windows.Forms.Timer(this.components);
            this.pnlIcons.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.mitemExit);
            this.mainMenu1.MenuItems.Add(this.mitemDataExport);
            // 
            // mitemExit
            // 
            this.mitemExit.Text = "Exit";
            this.mitemExit.Click += new System.EventHandler(this.mitemExit_Click);
            // 
            // mitemDataExport
            // 
            this.mitemDataExport.Text = "Export Data";
            this.mitemDataExport.Click += new System.EventHandler(this.mitemDataExport_Click);
            // 
            // pnlIcons
            // 
            this.pnlIcons.AutoScroll = true;
            this.pnlIcons.Controls.Add(this.btnPatrol);
            this.pnlIcons.Controls.Add(this.btnFastPatrol);
            this.pnlIcons.Controls.Add(this.btnLiftAndShift);
            this.pnlIcons.Controls.Add(this.btnSetup);
            this.pnlIcons.Controls.Add(this.btnDMA);
            this.pnlIcons.Controls.Add(this.btnImport);
            this.pnlIcons.Controls.Add(this.btnAqualog);
            this.pnlIcons.Controls.Add(this.btnDeploy);
            this.pnlIcons.Controls.Add(this.btnHistory);
            this.pnlIcons.Controls.Add(this.btnP4Setup);
            this.pnlIcons.Controls.Add(this.btnIFSetup);
            this.pnlIcons.Controls.Add(this.btnCowl);
            this.pnlIcons.Controls.Add(this.btnDatabase);
            this.pnlIcons.Controls.Add(this.btnOptions);
            this.pnlIcons.Controls.Add(this.btnAbout);
            this.pnlIcons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlIcons.Location = new System.Drawing.Point(0, 0);
            this.pnlIcons.Name = "pnlIcons";
            this.pnlIcons.Size = new System.Drawing.Size(240, 268);
            // 
            // btnPatrol
            // 
            this.btnPatrol.Name = "btnPatrol";
            this.btnPatrol.Size = new System.Drawing.Size(112, 36);
            this.btnPatrol.Text = "Patrol";
            this.btnPatrol.Click += new System.EventHandler(this.btnPatrol_Click);
            // btnFastPatrol
            // 
            this.btnFastPatrol.Name = "btnFastPatrol";
            this.btnFastPatrol.Size = new System.Drawing.Size(112, 36);
            this.btnFastPatrol.Text = "Fast Patrol";
            this.btnFastPatrol.Click += new System.EventHandler(this.btnFastPatrol_Click);
            // 
            // btnLiftAndShift
            // 
            this.btnLiftAndShift.Name = "btnLiftAndShift";
            this.btnLiftAndShift.Size = new System.Drawing.Size(112, 36);
            this.btnLiftAndShift.Text = "Lift & Shift";
            this.btnLiftAndShift.UseMnemonic = false;
            this.btnLiftAndShift.Click += new System.EventHandler(this.btnLiftAndShift_Click);
            // 
            // btnSetup
            // 
            this.btnSetup.Name = "btnSetup";
            this.btnSetup.Size = new System.Drawing.Size(112, 36);
            this.btnSetup.Text = "PDA Setup";
            this.btnSetup.Click += new System.EventHandler(this.btnSetup_Click);
            // btnDMA
            // 
            this.btnDMA.Name = "btnDMA";
            this.btnDMA.Size = new System.Drawing.Size(112, 36);
            this.btnDMA.Text = "DMA Setup";
            this.btnDMA.Click += new System.EventHandler(this.btnDMA_Click);
            // 
            // btnImport
            // 
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(112, 36);
            this.btnImport.Text = "Import DMA";
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // btnAqualog
            // 
            this.btnAqualog.Name = "btnAqualog";
            this.btnAqualog.Size = new System.Drawing.Size(112, 36);
            this.btnAqualog.Text = "Aqualog";
            this.btnAqualog.Click += new System.EventHandler(this.btnAqualog_Click);
            // 
            // btnDeploy
            // 
            this.btnDeploy.Name = "btnDeploy";
            this.btnDeploy.Size = new System.Drawing.Size(112, 36);
            this.btnDeploy.Text = "Deploy";
            this.btnDeploy.Click += new System.EventHandler(this.btnDeploy_Click);
            // 
            // btnHistory
            // 
            this.btnHistory.Name = "btnHistory";
            this.btnHistory.Size = new System.Drawing.Size(112, 36);
            this.btnHistory.Text = "History";
            this.btnHistory.Click += new System.EventHandler(this.btnHistory_Click);
            // 
            // btnP4Setup
            // 
            this.btnP4Setup.Name = "btnP4Setup";
            this.btnP4Setup.Size = new System.Drawing.Size(112, 36);
            this.btnP4Setup.Text = "Permalog+ Setup";
            this.btnP4Setup.Click += new System.EventHandler(this.btnP4Setup_Click);
            // 
            // btnIFSetup
            // 
            this.btnIFSetup.Name = "btnIFSetup";
            this.btnIFSetup.Size = new System.Drawing.Size(112, 36);
            this.btnIFSetup.Text = "Interface Setup";
            this.btnIFSetup.Click += new System.EventHandler(this.btnIFSetup_Click);
            // 
            // btnCowl
            // 
            this.btnCowl.Name = "btnCowl";
            this.btnCowl.Size = new System.Drawing.Size(112, 36);
            this.btnCowl.Text = "Permalog Cowl";
            this.btnCowl.Click += new System.EventHandler(this.btnCowl_Click);
            // 
            // btnDatabase
            // 
            this.btnDatabase.Name = "btnDatabase";
            this.btnDatabase.Size = new System.Drawing.Size(112, 36);
            this.btnDatabase.Text = "Log Data";
            this.btnDatabase.Click += new System.EventHandler(this.btnDatabase_Click);
            // 
            // btnOptions
            // 
            this.btnOptions.Name = "btnOptions";
            this.btnOptions.Size = new System.Drawing.Size(112, 36);
            this.btnOptions.Text = "Options";
            this.btnOptions.Click += new System.EventHandler(this.btnOptions_Click);
            // 
            // btnAbout
            // 
            this.btnAbout.Name = "btnAbout";
            this.btnAbout.Size = new System.Drawing.Size(112, 36);
            this.btnAbout.Text = "About";
            this.btnAbout.Click += new System.EventHandler(this.btnAbout_Click);
            // 
            // tmrSplash
            // 
            this.tmrSplash.Tick += new System.EventHandler(this.tmrSplash_Tick);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.pnlIcons);
            this.Menu = this.mainMenu1;
            this.Name = "frmMain";
            this.Text = "Patroller";
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.Activated += new System.EventHandler(this.frmMain_Activated);
            this.pnlIcons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem mitemExit;
        private System.Windows.Forms.Panel pnlIcons;
        private System.Windows.Forms.Button btnPatrol;
        private System.Windows.Forms.Button btnFastPatrol;
        private System.Windows.Forms.Button btnLiftAndShift;
        private System.Windows.Forms.Button btnSetup;
        private System.Windows.Forms.Button btnDMA;
        private System.Windows.Forms.Button btnImport;
        private System.Windows.Forms.Button btnAqualog;
        private System.Windows.Forms.Button btnDeploy;
        private System.Windows.Forms.Button btnHistory;
        private System.Windows.Forms.Button btnP4Setup;
        private System.Windows.Forms.Button btnIFSetup;
        private System.Windows.Forms.Button btnCowl;
        private System.Windows.Forms.Button btnDatabase;
        private System.Windows.Forms.MenuItem mitemDataExport;
        private System.Windows.Forms.Button btnOptions;
        private System.Windows.Forms.Button btnAbout;
        private System.Windows.Forms.Timer tmrSplash;
    }
}
