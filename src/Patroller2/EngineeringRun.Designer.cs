namespace Patroller2
{
    partial class frmEngineering
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MainMenu mainMenu1;
        private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
        private System.Windows.Forms.MenuItem mitemConnect;
        private System.Windows.Forms.StatusBar sbEng;
        private System.Windows.Forms.TextBox tbCustomCommand;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Label lblCustom;
        private System.Windows.Forms.TabControl tbcCommands;
        private System.Windows.Forms.TabPage tbpCustom;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.ListBox lbCustomCmdList;
        private System.Windows.Forms.MenuItem itemSend;
        private System.Windows.Forms.TabPage tabSysSetup;
        private System.Windows.Forms.ComboBox cbSysCommands;
        private System.Windows.Forms.Label lblSysCmd;
        private System.Windows.Forms.ComboBox cbSysSubCommands;
        private System.Windows.Forms.TabPage tabProduction;
        private System.Windows.Forms.ComboBox cbProdCmds;
        private System.Windows.Forms.Label lblProdCmd;
        private System.Windows.Forms.TextBox tbCommandEdit;
        private System.Windows.Forms.Label lblSysSubCommand;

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
            this.mitemConnect = new System.Windows.Forms.MenuItem();
            this.itemSend = new System.Windows.Forms.MenuItem();
            this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
            this.sbEng = new System.Windows.Forms.StatusBar();
            this.tbCustomCommand = new System.Windows.Forms.TextBox();
            this.btnAdd = new System.Windows.Forms.Button();
            this.lblCustom = new System.Windows.Forms.Label();
            this.tbcCommands = new System.Windows.Forms.TabControl();
            this.tabSysSetup = new System.Windows.Forms.TabPage();
            this.lblSysSubCommand = new System.Windows.Forms.Label();
            this.lblSysCmd = new System.Windows.Forms.Label();
            this.cbSysSubCommands = new System.Windows.Forms.ComboBox();
            this.cbSysCommands = new System.Windows.Forms.ComboBox();
            this.tabProduction = new System.Windows.Forms.TabPage();
            this.cbProdCmds = new System.Windows.Forms.ComboBox();
            this.lblProdCmd = new System.Windows.Forms.Label();
            this.tbpCustom = new System.Windows.Forms.TabPage();
            this.tbCommandEdit = new System.Windows.Forms.TextBox();
            this.lbCustomCmdList = new System.Windows.Forms.ListBox();
            this.btnDelete = new System.Windows.Forms.Button();
            this.tbcCommands.SuspendLayout();
            this.tabSysSetup.SuspendLayout();
            this.tabProduction.SuspendLayout();
            this.tbpCustom.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.mitemConnect);
            this.mainMenu1.MenuItems.Add(this.itemSend);
            // 
            // mitemConnect
            // 
            this.mitemConnect.Text = "Connect";
            this.mitemConnect.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // itemSend
            // 
            this.itemSend.Text = "Send";
            this.itemSend.Click += new System.EventHandler(this.itemSend_Click);
            // 
            // sbEng
            // 
            this.sbEng.Location = new System.Drawing.Point(0, 246);
            this.sbEng.Name = "sbEng";
            this.sbEng.Size = new System.Drawing.Size(240, 22);
            // 
            // tbCustomCommand
            // 
            this.tbCustomCommand.Location = new System.Drawing.Point(120, 27);
            this.tbCustomCommand.Name = "tbCustomCommand";
            this.tbCustomCommand.Size = new System.Drawing.Size(100, 21);
            this.tbCustomCommand.TabIndex = 7;
            this.tbCustomCommand.Visible = false;
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(14, 63);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(72, 20);
            this.btnAdd.TabIndex = 9;
            this.btnAdd.Text = "Add";
            this.btnAdd.Visible = false;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // lblCustom
            // 
            this.lblCustom.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblCustom.Location = new System.Drawing.Point(0, 0);
            this.lblCustom.Name = "lblCustom";
            this.lblCustom.Size = new System.Drawing.Size(240, 20);
            this.lblCustom.Text = "Build custom command:";
            // 
            // tbcCommands
            // 
            this.tbcCommands.Controls.Add(this.tabSysSetup);
            this.tbcCommands.Controls.Add(this.tabProduction);
            this.tbcCommands.Controls.Add(this.tbpCustom);
            this.tbcCommands.Location = new System.Drawing.Point(0, 0);
            this.tbcCommands.Name = "tbcCommands";
            this.tbcCommands.SelectedIndex = 0;
            this.tbcCommands.Size = new System.Drawing.Size(240, 158);
            this.tbcCommands.TabIndex = 12;
            this.tbcCommands.SelectedIndexChanged += new System.EventHandler(this.tbcCommands_SelectedIndexChanged);
            // 
            // tabSysSetup
            // 
            this.tabSysSetup.Controls.Add(this.lblSysSubCommand);
            this.tabSysSetup.Controls.Add(this.lblSysCmd);
            this.tabSysSetup.Controls.Add(this.cbSysSubCommands);
            this.tabSysSetup.Controls.Add(this.cbSysCommands);
            this.tabSysSetup.Location = new System.Drawing.Point(0, 0);
            this.tabSysSetup.Name = "tabSysSetup";
            this.tabSysSetup.Size = new System.Drawing.Size(240, 135);
            this.tabSysSetup.Text = "System";
            // 
            // lblSysSubCommand
            // 
            this.lblSysSubCommand.Location = new System.Drawing.Point(9, 36);
            this.lblSysSubCommand.Name = "lblSysSubCommand";
            this.lblSysSubCommand.Size = new System.Drawing.Size(72, 31);
            this.lblSysSubCommand.Text = "Sub Command:";
            this.lblSysSubCommand.Visible = false;
            // 
            // lblSysCmd
            // 
            this.lblSysCmd.Location = new System.Drawing.Point(9, 16);
            this.lblSysCmd.Name = "lblSysCmd";
            this.lblSysCmd.Size = new System.Drawing.Size(72, 20);
            this.lblSysCmd.Text = "Command:";
            // 
            // cbSysSubCommands
            // 
            this.cbSysSubCommands.Location = new System.Drawing.Point(87, 42);
            this.cbSysSubCommands.Name = "cbSysSubCommands";
            this.cbSysSubCommands.Size = new System.Drawing.Size(146, 22);
            this.cbSysSubCommands.TabIndex = 1;
            this.cbSysSubCommands.Visible = false;
            // 
            // cbSysCommands
            // 
            this.cbSysCommands.Location = new System.Drawing.Point(87, 14);
            this.cbSysCommands.Name = "cbSysCommands";
            this.cbSysCommands.Size = new System.Drawing.Size(146, 22);
            this.cbSysCommands.TabIndex = 0;
            this.cbSysCommands.SelectedIndexChanged += new System.EventHandler(this.cbSysCommands_SelectedIndexChanged);
            // 
            // tabProduction
            // 
            this.tabProduction.Controls.Add(this.cbProdCmds);
            this.tabProduction.Controls.Add(this.lblProdCmd);
            this.tabProduction.Location = new System.Drawing.Point(0, 0);
            this.tabProduction.Name = "tabProduction";
            this.tabProduction.Size = new System.Drawing.Size(232, 132);
            this.tabProduction.Text = "Production";
            // 
            // cbProdCmds
            // 
            this.cbProdCmds.Location = new System.Drawing.Point(33, 39);
            this.cbProdCmds.Name = "cbProdCmds";
            this.cbProdCmds.Size = new System.Drawing.Size(179, 22);
            this.cbProdCmds.TabIndex = 10;
            // 
            // lblProdCmd
            // 
            this.lblProdCmd.Location = new System.Drawing.Point(33, 16);
            this.lblProdCmd.Name = "lblProdCmd";
            this.lblProdCmd.Size = new System.Drawing.Size(100, 20);
            this.lblProdCmd.Text = "Commands:";
            // 
            // tbpCustom
            // 
            this.tbpCustom.Controls.Add(this.tbCommandEdit);
            this.tbpCustom.Controls.Add(this.lbCustomCmdList);
            this.tbpCustom.Controls.Add(this.btnDelete);
            this.tbpCustom.Controls.Add(this.lblCustom);
            this.tbpCustom.Controls.Add(this.tbCustomCommand);
            this.tbpCustom.Controls.Add(this.btnAdd);
            this.tbpCustom.Location = new System.Drawing.Point(0, 0);
            this.tbpCustom.Name = "tbpCustom";
            this.tbpCustom.Size = new System.Drawing.Size(240, 135);
            this.tbpCustom.Text = "Custom";
            // 
            // tbCommandEdit
            // 
            this.tbCommandEdit.Location = new System.Drawing.Point(19, 27);
            this.tbCommandEdit.Multiline = true;
            this.tbCommandEdit.Name = "tbCommandEdit";
            this.tbCommandEdit.Size = new System.Drawing.Size(201, 91);
            this.tbCommandEdit.TabIndex = 17;
            // 
            // lbCustomCmdList
            // 
            this.lbCustomCmdList.Location = new System.Drawing.Point(14, 27);
            this.lbCustomCmdList.Name = "lbCustomCmdList";
            this.lbCustomCmdList.Size = new System.Drawing.Size(100, 30);
            this.lbCustomCmdList.TabIndex = 15;
            this.lbCustomCmdList.Visible = false;
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(92, 63);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(72, 20);
            this.btnDelete.TabIndex = 12;
            this.btnDelete.Text = "Delete";
            this.btnDelete.Visible = false;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // frmEngineering
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.tbcCommands);
            this.Controls.Add(this.sbEng);
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "frmEngineering";
            this.Text = "Commands";
            this.Deactivate += new System.EventHandler(this.frmEngineering_Deactivate);
            this.Load += new System.EventHandler(this.frmEngineering_Load);
            this.Activated += new System.EventHandler(this.frmEngineering_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmEngineering_Closing);
            this.tbcCommands.ResumeLayout(false);
            this.tabSysSetup.ResumeLayout(false);
            this.tabProduction.ResumeLayout(false);
            this.tbpCustom.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
