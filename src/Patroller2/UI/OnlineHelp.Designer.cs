namespace Patroller2.UI {
    
    using System;
    using System.Windows.Forms;
    
    
    public partial class OnlineHelp {
        
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.MainMenu mainMenu;

        private System.Windows.Forms.MenuItem menuItemBlank;

        private System.Windows.Forms.MenuItem menuItemDismiss;

        private System.Windows.Forms.TextBox helpContentTextBox;

        private WebBrowser webBrowser;
        
        protected override void Dispose(bool disposing) {
            if ((disposing && (components != null))) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OnlineHelp));
            this.mainMenu = new System.Windows.Forms.MainMenu();
            this.menuItemBlank = new System.Windows.Forms.MenuItem();
            this.menuItemDismiss = new System.Windows.Forms.MenuItem();
            this.helpContentTextBox = new System.Windows.Forms.TextBox();
            this.webBrowser = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            // 
            // mainMenu
            // 
            this.mainMenu.MenuItems.Add(this.menuItemBlank);
            this.mainMenu.MenuItems.Add(this.menuItemDismiss);
            // 
            // menuItemBlank
            // 
            resources.ApplyResources(this.menuItemBlank, "menuItemBlank");
            // 
            // menuItemDismiss
            // 
            resources.ApplyResources(this.menuItemDismiss, "menuItemDismiss");
            this.menuItemDismiss.Click += new System.EventHandler(this.menuItemDismiss_Click);
            // 
            // helpContentTextBox
            // 
            this.helpContentTextBox.AcceptsReturn = true;
            this.helpContentTextBox.AcceptsTab = true;
            resources.ApplyResources(this.helpContentTextBox, "helpContentTextBox");
            this.helpContentTextBox.Name = "helpContentTextBox";
            this.helpContentTextBox.ReadOnly = true;
            // 
            // webBrowser
            // 
            resources.ApplyResources(this.webBrowser, "webBrowser");
            this.webBrowser.Name = "webBrowser";
            // 
            // OnlineHelp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.webBrowser);
            this.Controls.Add(this.helpContentTextBox);
            this.Menu = this.mainMenu;
            this.Name = "OnlineHelp";
            this.Load += new System.EventHandler(this.OnlineHelpScreen_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnlineHelpScreen_KeyDown);
            this.ResumeLayout(false);

        }
    }
}
