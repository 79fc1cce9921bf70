namespace Patroller2
{
    partial class AreaEditViewDialog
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
            this.areaBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.lblDMA = new System.Windows.Forms.Label();
            this.tbDMA = new System.Windows.Forms.TextBox();
            this.lblGridRef = new System.Windows.Forms.Label();
            this.tbGridRef = new System.Windows.Forms.TextBox();
            this.lblPostCode = new System.Windows.Forms.Label();
            this.tbPostCode = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.areaBindingSource)).BeginInit();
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
            // lblDMA
            // 
            this.lblDMA.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblDMA.Location = new System.Drawing.Point(3, 6);
            this.lblDMA.Name = "lblDMA";
            this.lblDMA.Size = new System.Drawing.Size(234, 20);
            this.lblDMA.Text = "DMA";
            // 
            // tbDMA
            // 
            this.tbDMA.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.areaBindingSource, "DMA", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.tbDMA.Location = new System.Drawing.Point(3, 26);
            this.tbDMA.Name = "tbDMA";
            this.tbDMA.Size = new System.Drawing.Size(234, 21);
            this.tbDMA.TabIndex = 0;
            // 
            // lblGridRef
            // 
            this.lblGridRef.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblGridRef.Location = new System.Drawing.Point(3, 56);
            this.lblGridRef.Name = "lblGridRef";
            this.lblGridRef.Size = new System.Drawing.Size(234, 20);
            this.lblGridRef.Text = "GridRef";
            // 
            // tbGridRef
            // 
            this.tbGridRef.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.areaBindingSource, "GridRef", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.tbGridRef.Location = new System.Drawing.Point(3, 76);
            this.tbGridRef.Name = "tbGridRef";
            this.tbGridRef.Size = new System.Drawing.Size(234, 21);
            this.tbGridRef.TabIndex = 1;
            // 
            // lblPostCode
            // 
            this.lblPostCode.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblPostCode.Location = new System.Drawing.Point(3, 106);
            this.lblPostCode.Name = "lblPostCode";
            this.lblPostCode.Size = new System.Drawing.Size(234, 20);
            this.lblPostCode.Text = "PostCode";
            // 
            // tbPostCode
            // 
            this.tbPostCode.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.areaBindingSource, "PostCode", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.tbPostCode.Location = new System.Drawing.Point(3, 126);
            this.tbPostCode.Name = "tbPostCode";
            this.tbPostCode.Size = new System.Drawing.Size(234, 21);
            this.tbPostCode.TabIndex = 2;
            // 
            // AreaEditViewDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.tbPostCode);
            this.Controls.Add(this.lblPostCode);
            this.Controls.Add(this.tbGridRef);
            this.Controls.Add(this.lblGridRef);
            this.Controls.Add(this.tbDMA);
            this.Controls.Add(this.lblDMA);
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "AreaEditViewDialog";
            this.Text = "DMA Setup";
            ((System.ComponentModel.ISupportInitialize)(this.areaBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.MenuItem mitemOK;
        private System.Windows.Forms.MenuItem mitemCancel;
        private System.Windows.Forms.BindingSource areaBindingSource;
        private System.Windows.Forms.Label lblDMA;
        private System.Windows.Forms.TextBox tbDMA;
        private System.Windows.Forms.Label lblGridRef;
        private System.Windows.Forms.TextBox tbGridRef;
        private System.Windows.Forms.Label lblPostCode;
        private System.Windows.Forms.TextBox tbPostCode;
    }
}
