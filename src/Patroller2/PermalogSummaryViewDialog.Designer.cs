namespace Patroller2
{
    partial class PermalogSummaryViewDialog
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
            this.mitemEdit = new System.Windows.Forms.MenuItem();
            this.permalogBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.lblSerial = new System.Windows.Forms.Label();
            this.lblSerialValue = new System.Windows.Forms.Label();
            this.lblDMA = new System.Windows.Forms.Label();
            this.lblDMAValue = new System.Windows.Forms.Label();
            this.lblAddress1 = new System.Windows.Forms.Label();
            this.lblAddress1Value = new System.Windows.Forms.Label();
            this.lblAddress2 = new System.Windows.Forms.Label();
            this.lblAddress2Value = new System.Windows.Forms.Label();
            this.lblLocation = new System.Windows.Forms.Label();
            this.lblLocationValue = new System.Windows.Forms.Label();
            this.lblAdditionalInfo = new System.Windows.Forms.Label();
            this.lblAdditionalInfoValue = new System.Windows.Forms.Label();
            this.lblTimeDate = new System.Windows.Forms.Label();
            this.lblTimeDateValue = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.permalogBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.mitemOK);
            this.mainMenu1.MenuItems.Add(this.mitemEdit);
            // 
            // mitemOK
            // 
            this.mitemOK.Text = "OK";
            this.mitemOK.Click += new System.EventHandler(this.mitemOK_Click);
            // 
            // mitemEdit
            // 
            this.mitemEdit.Text = "Edit";
            this.mitemEdit.Click += new System.EventHandler(this.mitemEdit_Click);
            // 
            // lblSerial
            // 
            this.lblSerial.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblSerial.Location = new System.Drawing.Point(3, 8);
            this.lblSerial.Name = "lblSerial";
            this.lblSerial.Size = new System.Drawing.Size(100, 20);
            this.lblSerial.Text = "Serial";
            // 
            // lblSerialValue
            // 
            this.lblSerialValue.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.permalogBindingSource, "SerialNumber", true));
            this.lblSerialValue.Location = new System.Drawing.Point(104, 8);
            this.lblSerialValue.Name = "lblSerialValue";
            this.lblSerialValue.Size = new System.Drawing.Size(133, 20);
            // 
            // lblDMA
            // 
            this.lblDMA.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblDMA.Location = new System.Drawing.Point(3, 34);
            this.lblDMA.Name = "lblDMA";
            this.lblDMA.Size = new System.Drawing.Size(100, 20);
            this.lblDMA.Text = "DMA";
            // 
            // lblDMAValue
            // 
            this.lblDMAValue.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.permalogBindingSource, "DMA", true));
            this.lblDMAValue.Location = new System.Drawing.Point(104, 34);
            this.lblDMAValue.Name = "lblDMAValue";
            this.lblDMAValue.Size = new System.Drawing.Size(133, 20);
            // 
            // lblAddress1
            // 
            this.lblAddress1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblAddress1.Location = new System.Drawing.Point(3, 60);
            this.lblAddress1.Name = "lblAddress1";
            this.lblAddress1.Size = new System.Drawing.Size(100, 20);
            this.lblAddress1.Text = "Address1";
            // 
            // lblAddress1Value
            // 
            this.lblAddress1Value.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.permalogBindingSource, "Address1", true));
            this.lblAddress1Value.Location = new System.Drawing.Point(104, 60);
            this.lblAddress1Value.Name = "lblAddress1Value";
            this.lblAddress1Value.Size = new System.Drawing.Size(133, 20);
            // 
            // lblAddress2
            // 
            this.lblAddress2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblAddress2.Location = new System.Drawing.Point(3, 86);
            this.lblAddress2.Name = "lblAddress2";
            this.lblAddress2.Size = new System.Drawing.Size(100, 20);
            this.lblAddress2.Text = "Address2";
            // 
            // lblAddress2Value
            // 
            this.lblAddress2Value.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.permalogBindingSource, "Address2", true));
            this.lblAddress2Value.Location = new System.Drawing.Point(104, 86);
            this.lblAddress2Value.Name = "lblAddress2Value";
            this.lblAddress2Value.Size = new System.Drawing.Size(133, 20);
            // 
            // lblLocation
            // 
            this.lblLocation.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblLocation.Location = new System.Drawing.Point(3, 112);
            this.lblLocation.Name = "lblLocation";
            this.lblLocation.Size = new System.Drawing.Size(100, 20);
            this.lblLocation.Text = "Location";
            // 
            // lblLocationValue
            // 
            this.lblLocationValue.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.permalogBindingSource, "Location", true));
            this.lblLocationValue.Location = new System.Drawing.Point(104, 112);
            this.lblLocationValue.Name = "lblLocationValue";
            this.lblLocationValue.Size = new System.Drawing.Size(133, 20);
            // 
            // lblAdditionalInfo
            // 
            this.lblAdditionalInfo.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblAdditionalInfo.Location = new System.Drawing.Point(3, 138);
            this.lblAdditionalInfo.Name = "lblAdditionalInfo";
            this.lblAdditionalInfo.Size = new System.Drawing.Size(100, 20);
            this.lblAdditionalInfo.Text = "AdditionalInfo";
            // 
            // lblAdditionalInfoValue
            // 
            this.lblAdditionalInfoValue.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.permalogBindingSource, "AdditionalInfo", true));
            this.lblAdditionalInfoValue.Location = new System.Drawing.Point(104, 138);
            this.lblAdditionalInfoValue.Name = "lblAdditionalInfoValue";
            this.lblAdditionalInfoValue.Size = new System.Drawing.Size(133, 20);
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
            // PermalogSummaryViewDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.lblTimeDateValue);
            this.Controls.Add(this.lblTimeDate);
            this.Controls.Add(this.lblAdditionalInfoValue);
            this.Controls.Add(this.lblAdditionalInfo);
            this.Controls.Add(this.lblLocationValue);
            this.Controls.Add(this.lblLocation);
            this.Controls.Add(this.lblAddress2Value);
            this.Controls.Add(this.lblAddress2);
            this.Controls.Add(this.lblAddress1Value);
            this.Controls.Add(this.lblAddress1);
            this.Controls.Add(this.lblDMAValue);
            this.Controls.Add(this.lblDMA);
            this.Controls.Add(this.lblSerialValue);
            this.Controls.Add(this.lblSerial);
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "PermalogSummaryViewDialog";
            this.Text = "Deployment Info";
            ((System.ComponentModel.ISupportInitialize)(this.permalogBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.MenuItem mitemOK;
        private System.Windows.Forms.MenuItem mitemEdit;
        private System.Windows.Forms.BindingSource permalogBindingSource;
        private System.Windows.Forms.Label lblSerial;
        private System.Windows.Forms.Label lblSerialValue;
        private System.Windows.Forms.Label lblDMA;
        private System.Windows.Forms.Label lblDMAValue;
        private System.Windows.Forms.Label lblAddress1;
        private System.Windows.Forms.Label lblAddress1Value;
        private System.Windows.Forms.Label lblAddress2;
        private System.Windows.Forms.Label lblAddress2Value;
        private System.Windows.Forms.Label lblLocation;
        private System.Windows.Forms.Label lblLocationValue;
        private System.Windows.Forms.Label lblAdditionalInfo;
        private System.Windows.Forms.Label lblAdditionalInfoValue;
        private System.Windows.Forms.Label lblTimeDate;
        private System.Windows.Forms.Label lblTimeDateValue;
    }
}
