namespace Patroller2
{
    partial class AreaSummaryViewDialog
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
            this.areaBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.lblDMA = new System.Windows.Forms.Label();
            this.lblDMAValue = new System.Windows.Forms.Label();
            this.lblGridRef = new System.Windows.Forms.Label();
            this.lblGridRefValue = new System.Windows.Forms.Label();
            this.lblPostCode = new System.Windows.Forms.Label();
            this.lblPostCodeValue = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.areaBindingSource)).BeginInit();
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
            // lblDMA
            // 
            this.lblDMA.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblDMA.Location = new System.Drawing.Point(3, 6);
            this.lblDMA.Name = "lblDMA";
            this.lblDMA.Size = new System.Drawing.Size(234, 20);
            this.lblDMA.Text = "DMA";
            // 
            // lblDMAValue
            // 
            this.lblDMAValue.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.areaBindingSource, "DMA", true));
            this.lblDMAValue.Location = new System.Drawing.Point(3, 26);
            this.lblDMAValue.Name = "lblDMAValue";
            this.lblDMAValue.Size = new System.Drawing.Size(234, 20);
            // 
            // lblGridRef
            // 
            this.lblGridRef.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblGridRef.Location = new System.Drawing.Point(3, 56);
            this.lblGridRef.Name = "lblGridRef";
            this.lblGridRef.Size = new System.Drawing.Size(234, 20);
            this.lblGridRef.Text = "GridRef";
            // 
            // lblGridRefValue
            // 
            this.lblGridRefValue.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.areaBindingSource, "GridRef", true));
            this.lblGridRefValue.Location = new System.Drawing.Point(3, 76);
            this.lblGridRefValue.Name = "lblGridRefValue";
            this.lblGridRefValue.Size = new System.Drawing.Size(234, 20);
            // 
            // lblPostCode
            // 
            this.lblPostCode.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblPostCode.Location = new System.Drawing.Point(3, 106);
            this.lblPostCode.Name = "lblPostCode";
            this.lblPostCode.Size = new System.Drawing.Size(234, 20);
            this.lblPostCode.Text = "PostCode";
            // 
            // lblPostCodeValue
            // 
            this.lblPostCodeValue.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.areaBindingSource, "PostCode", true));
            this.lblPostCodeValue.Location = new System.Drawing.Point(3, 126);
            this.lblPostCodeValue.Name = "lblPostCodeValue";
            this.lblPostCodeValue.Size = new System.Drawing.Size(234, 20);
            // 
            // AreaSummaryViewDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.lblPostCodeValue);
            this.Controls.Add(this.lblPostCode);
            this.Controls.Add(this.lblGridRefValue);
            this.Controls.Add(this.lblGridRef);
            this.Controls.Add(this.lblDMAValue);
            this.Controls.Add(this.lblDMA);
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "AreaSummaryViewDialog";
            this.Text = "DMA Setup";
            ((System.ComponentModel.ISupportInitialize)(this.areaBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.MenuItem mitemOK;
        private System.Windows.Forms.MenuItem mitemEdit;
        private System.Windows.Forms.BindingSource areaBindingSource;
        private System.Windows.Forms.Label lblDMA;
        private System.Windows.Forms.Label lblDMAValue;
        private System.Windows.Forms.Label lblGridRef;
        private System.Windows.Forms.Label lblGridRefValue;
        private System.Windows.Forms.Label lblPostCode;
        private System.Windows.Forms.Label lblPostCodeValue;
    }
}
