namespace Patroller2
{
    partial class PermalogEditViewDialog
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
            this.mitemOK = new System.Windows.Forms.MenuItem();
            this.mitemCancel = new System.Windows.Forms.MenuItem();
            this.permalogBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.lblSerial = new System.Windows.Forms.Label();
            this.tbSerial = new System.Windows.Forms.TextBox();
            this.lblDMA = new System.Windows.Forms.Label();
            this.cbDMA = new System.Windows.Forms.ComboBox();
            this.lblAddress1 = new System.Windows.Forms.Label();
            this.tbAddress1 = new System.Windows.Forms.TextBox();
            this.lblAddress2 = new System.Windows.Forms.Label();
            this.tbAddress2 = new System.Windows.Forms.TextBox();
            this.lblLocation = new System.Windows.Forms.Label();
            this.tbLocation = new System.Windows.Forms.TextBox();
            this.lblAdditionalInfo = new System.Windows.Forms.Label();
            this.tbAdditionalInfo = new System.Windows.Forms.TextBox();
            this.lblTimeDate = new System.Windows.Forms.Label();
            this.lblTimeDateValue = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.permalogBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.mitemOK);
            this.mainMenu1.MenuItems.Add(this.mitemCancel);
            // 
            // mitemOK
            // 
            this.mitemOK.Text = "OK";
            this.mitemOK.Click += new System.EventHandler(this.mitemOK_Click);
            // 
            // mitemCancel
            // 
            this.mitemCancel.Text = "Cancel";
            this.mitemCancel.Click += new System.EventHandler(this.mitemCancel_Click);
            // 
            // lblSerial
            // 
            this.lblSerial.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblSerial.Location = new System.Drawing.Point(3, 8);
            this.lblSerial.Name = "lblSerial";
            this.lblSerial.Size = new System.Drawing.Size(100, 20);
            this.lblSerial.Text = "Serial";
            // 
            // tbSerial
            // 
            this.tbSerial.Location = new System.Drawing.Point(104, 6);
            this.tbSerial.Name = "tbSerial";
            this.tbSerial.Size = new System.Drawing.Size(133, 21);
            this.tbSerial.TabIndex = 0;
            // 
            // lblDMA
            // 
            this.lblDMA.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblDMA.Location = new System.Drawing.Point(3, 34);
            this.lblDMA.Name = "lblDMA";
            this.lblDMA.Size = new System.Drawing.Size(100, 20);
            this.lblDMA.Text = "DMA";
            // 
            // cbDMA
            // 
            this.cbDMA.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDMA.Location = new System.Drawing.Point(104, 32);
            this.cbDMA.Name = "cbDMA";
            this.cbDMA.Size = new System.Drawing.Size(133, 22);
            this.cbDMA.TabIndex = 1;
            // 
            // lblAddress1
            // 
            this.lblAddress1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblAddress1.Location = new System.Drawing.Point(3, 60);
            this.lblAddress1.Name = "lblAddress1";
            this.lblAddress1.Size = new System.Drawing.Size(100, 20);
            this.lblAddress1.Text = "Address1";
            // 
            // tbAddress1
            // 
            this.tbAddress1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.permalogBindingSource, "Address1", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.tbAddress1.Location = new System.Drawing.Point(104, 58);
            this.tbAddress1.Name = "tbAddress1";
            this.tbAddress1.Size = new System.Drawing.Size(133, 21);
            this.tbAddress1.TabIndex = 2;
            // 
            // lblAddress2
            // 
            this.lblAddress2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblAddress2.Location = new System.Drawing.Point(3, 86);
            this.lblAddress2.Name = "lblAddress2";
            this.lblAddress2.Size = new System.Drawing.Size(100, 20);
            this.lblAddress2.Text = "Address2";
            // 
            // tbAddress2
            // 
            this.tbAddress2.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.permalogBindingSource, "Address2", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.tbAddress2.Location = new System.Drawing.Point(104, 84);
            this.tbAddress2.Name = "tbAddress2";
            this.tbAddress2.Size = new System.Drawing.Size(133, 21);
            this.tbAddress2.TabIndex = 3;
            // 
            // lblLocation
            // 
            this.lblLocation.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblLocation.Location = new System.Drawing.Point(3, 112);
            this.lblLocation.Name = "lblLocation";
            this.lblLocation.Size = new System.Drawing.Size(100, 20);
            this.lblLocation.Text = "Location";
            // 
            // tbLocation
            // 
            this.tbLocation.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.permalogBindingSource, "Location", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.tbLocation.Location = new System.Drawing.Point(104, 110);
            this.tbLocation.Name = "tbLocation";
            this.tbLocation.Size = new System.Drawing.Size(133, 21);
            this.tbLocation.TabIndex = 4;
            // 
            // lblAdditionalInfo
            // 
            this.lblAdditionalInfo.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblAdditionalInfo.Location = new System.Drawing.Point(3, 138);
            this.lblAdditionalInfo.Name = "lblAdditionalInfo";
            this.lblAdditionalInfo.Size = new System.Drawing.Size(100, 20);
            this.lblAdditionalInfo.Text = "AdditionalInfo";
            // 
            // tbAdditionalInfo
            // 
            this.tbAdditionalInfo.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.permalogBindingSource, "AdditionalInfo", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.tbAdditionalInfo.Location = new System.Drawing.Point(104, 136);
            this.tbAdditionalInfo.Name = "tbAdditionalInfo";
            this.tbAdditionalInfo.Size = new System.Drawing.Size(133, 21);
            this.tbAdditionalInfo.TabIndex = 5;
            // 
            // lblTimeDate
            // 
            this.lblTimeDate.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblTimeDate.Location = new System.Drawing.Point(3, 164);
            this.lblTimeDate.Name = "lblTimeDate";
            this.lblTimeDate.Size = new System.Drawing.Size(100, 20);
            this.lblTimeDate.Text = "TimeDate";
            // 
            // lblTimeDateValue
            // 
            this.lblTimeDateValue.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.permalogBindingSource, "TimeDate", true));
            this.lblTimeDateValue.Location = new System.Drawing.Point(104, 164);
            this.lblTimeDateValue.Name = "lblTimeDateValue";
            this.lblTimeDateValue.Size = new System.Drawing.Size(133, 20);
            // 
            // PermalogEditViewDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.lblTimeDateValue);
            this.Controls.Add(this.lblTimeDate);
            this.Controls.Add(this.tbAdditionalInfo);
            this.Controls.Add(this.lblAdditionalInfo);
            this.Controls.Add(this.tbLocation);
            this.Controls.Add(this.lblLocation);
            this.Controls.Add(this.tbAddress2);
            this.Controls.Add(this.lblAddress2);
            this.Controls.Add(this.tbAddress1);
            this.Controls.Add(this.lblAddress1);
            this.Controls.Add(this.cbDMA);
            this.Controls.Add(this.lblDMA);
            this.Controls.Add(this.tbSerial);
            this.Controls.Add(this.lblSerial);
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "PermalogEditViewDialog";
            this.Text = "Deploy";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.PermalogEditViewDialog_Closing);
            ((System.ComponentModel.ISupportInitialize)(this.permalogBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.MenuItem mitemOK;
        private System.Windows.Forms.MenuItem mitemCancel;
        private System.Windows.Forms.BindingSource permalogBindingSource;
        private System.Windows.Forms.Label lblSerial;
        private System.Windows.Forms.TextBox tbSerial;
        private System.Windows.Forms.Label lblDMA;
        private System.Windows.Forms.ComboBox cbDMA;
        private System.Windows.Forms.Label lblAddress1;
        private System.Windows.Forms.TextBox tbAddress1;
        private System.Windows.Forms.Label lblAddress2;
        private System.Windows.Forms.TextBox tbAddress2;
        private System.Windows.Forms.Label lblLocation;
        private System.Windows.Forms.TextBox tbLocation;
        private System.Windows.Forms.Label lblAdditionalInfo;
        private System.Windows.Forms.TextBox tbAdditionalInfo;
        private System.Windows.Forms.Label lblTimeDate;
        private System.Windows.Forms.Label lblTimeDateValue;
    }
}
