namespace Patroller2
{
    partial class FormDataExport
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
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.mitemExport = new System.Windows.Forms.MenuItem();
            this.mitemClose = new System.Windows.Forms.MenuItem();
            this.lblDMA = new System.Windows.Forms.Label();
            this.cbDMA = new System.Windows.Forms.ComboBox();
            this.chkLatestOnly = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.mitemExport);
            this.mainMenu1.MenuItems.Add(this.mitemClose);
            // 
            // mitemExport
            // 
            this.mitemExport.Text = "Export Data";
            this.mitemExport.Click += new System.EventHandler(this.mitemExport_Click);
            // 
            // mitemClose
            // 
            this.mitemClose.Text = "Close";
            this.mitemClose.Click += new System.EventHandler(this.mitemClose_Click);
            // 
            // lblDMA
            // 
            this.lblDMA.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblDMA.Location = new System.Drawing.Point(3, 6);
            this.lblDMA.Name = "lblDMA";
            this.lblDMA.Size = new System.Drawing.Size(234, 20);
            this.lblDMA.Text = "Select DMA";
            // 
            // cbDMA
            // 
            this.cbDMA.DisplayMember = "DMA";
            this.cbDMA.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDMA.Location = new System.Drawing.Point(3, 26);
            this.cbDMA.Name = "cbDMA";
            this.cbDMA.Size = new System.Drawing.Size(234, 22);
            this.cbDMA.TabIndex = 0;
            this.cbDMA.ValueMember = "DMA";
            // 
            // chkLatestOnly
            // 
            this.chkLatestOnly.Location = new System.Drawing.Point(3, 56);
            this.chkLatestOnly.Name = "chkLatestOnly";
            this.chkLatestOnly.Size = new System.Drawing.Size(234, 22);
            this.chkLatestOnly.TabIndex = 1;
            this.chkLatestOnly.Text = "Latest";
            // 
            // FormDataExport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.chkLatestOnly);
            this.Controls.Add(this.cbDMA);
            this.Controls.Add(this.lblDMA);
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "FormDataExport";
            this.Text = "Export Data";
            this.Load += new System.EventHandler(this.FormDataExport_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.MenuItem mitemExport;
        private System.Windows.Forms.MenuItem mitemClose;
        private System.Windows.Forms.Label lblDMA;
        private System.Windows.Forms.ComboBox cbDMA;
        private System.Windows.Forms.CheckBox chkLatestOnly;
    }
}
