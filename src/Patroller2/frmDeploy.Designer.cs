namespace Patroller2
{
    partial class frmDeploy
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
            System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn1 = new System.Windows.Forms.DataGridTextBoxColumn();
            System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn2 = new System.Windows.Forms.DataGridTextBoxColumn();
            System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn3 = new System.Windows.Forms.DataGridTextBoxColumn();
            System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn4 = new System.Windows.Forms.DataGridTextBoxColumn();
            System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn5 = new System.Windows.Forms.DataGridTextBoxColumn();
            System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn6 = new System.Windows.Forms.DataGridTextBoxColumn();
            System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn7 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.mItemMenu = new System.Windows.Forms.MenuItem();
            this.mItemConnect = new System.Windows.Forms.MenuItem();
            this.mitemNew = new System.Windows.Forms.MenuItem();
            this.patroller2DataSet = new Patroller2.Patroller2DataSet();
            this.areaBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.cbArea = new System.Windows.Forms.ComboBox();
            this.lblArea = new System.Windows.Forms.Label();
            this.permalogBindingSource = new TableBindingSource(this.components);
            this.permalogTableAdapter = new Patroller2.Patroller2DataSetTableAdapters.PermalogTableAdapter();
            this.areaTableAdapter = new Patroller2.Patroller2DataSetTableAdapters.AreaTableAdapter();
            this.btnShowAll = new System.Windows.Forms.Button();
            this.permalogDataGrid = new System.Windows.Forms.DataGrid();
            this.permalogTableStyleDataGridTableStyle = new System.Windows.Forms.DataGridTableStyle();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rbAll = new System.Windows.Forms.RadioButton();
            this.rbSerial = new System.Windows.Forms.RadioButton();
            this.rbDMA = new System.Windows.Forms.RadioButton();
            this.tbSerial = new System.Windows.Forms.TextBox();
            this.lblLoggerCount = new System.Windows.Forms.Label();
            this.lblCount = new System.Windows.Forms.Label();
            this.noteDeploy = new Microsoft.WindowsCE.Forms.Notification();
            ((System.ComponentModel.ISupportInitialize)(this.patroller2DataSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.areaBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.permalogBindingSource)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridTextBoxColumn1
            // 
            dataGridTextBoxColumn1.Format = "00000000";
            dataGridTextBoxColumn1.FormatInfo = null;
            dataGridTextBoxColumn1.HeaderText = "SerialNumber";
            dataGridTextBoxColumn1.MappingName = "SerialNumber";
            // 
            // dataGridTextBoxColumn2
            // 
            dataGridTextBoxColumn2.Format = global::Patroller2.AppResource.String1;
            dataGridTextBoxColumn2.FormatInfo = null;
            dataGridTextBoxColumn2.HeaderText = "Location";
            dataGridTextBoxColumn2.MappingName = "Location";
            // 
            // dataGridTextBoxColumn3
            // 
            dataGridTextBoxColumn3.Format = global::Patroller2.AppResource.String1;
            dataGridTextBoxColumn3.FormatInfo = null;
            dataGridTextBoxColumn3.HeaderText = "Address1";
            dataGridTextBoxColumn3.MappingName = "Address1";
            // 
            // dataGridTextBoxColumn4
            // 
            dataGridTextBoxColumn4.Format = global::Patroller2.AppResource.String1;
            dataGridTextBoxColumn4.FormatInfo = null;
            dataGridTextBoxColumn4.HeaderText = "AdditionalInfo";
            dataGridTextBoxColumn4.MappingName = "AdditionalInfo";
            // 
            // dataGridTextBoxColumn5
            // 
            dataGridTextBoxColumn5.Format = global::Patroller2.AppResource.String1;
            dataGridTextBoxColumn5.FormatInfo = null;
            dataGridTextBoxColumn5.HeaderText = "TimeDate";
            dataGridTextBoxColumn5.MappingName = "TimeDate";
            // 
            // dataGridTextBoxColumn6
            // 
            dataGridTextBoxColumn6.Format = global::Patroller2.AppResource.String1;
            dataGridTextBoxColumn6.FormatInfo = null;
            dataGridTextBoxColumn6.HeaderText = "Address2";
            dataGridTextBoxColumn6.MappingName = "Address2";
            // 
            // dataGridTextBoxColumn7
            // 
            dataGridTextBoxColumn7.Format = global::Patroller2.AppResource.String1;
            dataGridTextBoxColumn7.FormatInfo = null;
            dataGridTextBoxColumn7.HeaderText = "DMA";
            dataGridTextBoxColumn7.MappingName = "DMA";
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.mItemMenu);
            this.mainMenu1.MenuItems.Add(this.mitemNew);
            // 
            // mItemMenu
            // 
            this.mItemMenu.MenuItems.Add(this.mItemConnect);
            this.mItemMenu.Text = "Options";
            // 
            // mItemConnect
            // 
            this.mItemConnect.Text = "Connect to Patroller Interface Unit";
            this.mItemConnect.Click += new System.EventHandler(this.mItemConnect_Click);
            // 
            // mitemNew
            // 
            this.mitemNew.Text = "New";
            this.mitemNew.Click += new System.EventHandler(this.newMenuItemMenuItem_Click);
            // 
            // patroller2DataSet
            // 
            this.patroller2DataSet.DataSetName = "Patroller2DataSet";
            this.patroller2DataSet.Prefix = global::Patroller2.AppResource.String1;
            this.patroller2DataSet.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // areaBindingSource
            // 
            this.areaBindingSource.DataMember = "Area";
            this.areaBindingSource.DataSource = this.patroller2DataSet;
            // 
            // cbArea
            // 
            this.cbArea.DataSource = this.areaBindingSource;
            this.cbArea.DisplayMember = "DMA";
            this.cbArea.Location = new System.Drawing.Point(101, 20);
            this.cbArea.Name = "cbArea";
            this.cbArea.Size = new System.Drawing.Size(105, 22);
            this.cbArea.TabIndex = 16;
            this.cbArea.Visible = false;
            this.cbArea.SelectedIndexChanged += new System.EventHandler(this.cbArea_SelectedIndexChanged);
            // 
            // lblArea
            // 
            this.lblArea.Location = new System.Drawing.Point(3, 0);
            this.lblArea.Name = "lblArea";
            this.lblArea.Size = new System.Drawing.Size(100, 20);
            this.lblArea.Text = "Filter DMA:";
            // 
            // permalogBindingSource
            // 
            this.permalogBindingSource.DataMember = "Permalog";
            this.permalogBindingSource.DataSource = this.patroller2DataSet;
            // 
            // permalogTableAdapter
            // 
            this.permalogTableAdapter.ClearBeforeFill = true;
            // 
            // areaTableAdapter
            // 
            this.areaTableAdapter.ClearBeforeFill = true;
            // 
            // btnShowAll
            // 
            this.btnShowAll.Location = new System.Drawing.Point(212, 21);
            this.btnShowAll.Name = "btnShowAll";
            this.btnShowAll.Size = new System.Drawing.Size(20, 22);
            this.btnShowAll.TabIndex = 21;
            this.btnShowAll.Text = ">";
            this.btnShowAll.Visible = false;
            this.btnShowAll.Click += new System.EventHandler(this.btnShowAll_Click);
            // 
            // permalogDataGrid
            // 
            this.permalogDataGrid.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.permalogDataGrid.DataSource = this.permalogBindingSource;
            this.permalogDataGrid.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.permalogDataGrid.Location = new System.Drawing.Point(0, 91);
            this.permalogDataGrid.Name = "permalogDataGrid";
            this.permalogDataGrid.RowHeadersVisible = false;
            this.permalogDataGrid.Size = new System.Drawing.Size(240, 177);
            this.permalogDataGrid.TabIndex = 22;
            this.permalogDataGrid.TableStyles.Add(this.permalogTableStyleDataGridTableStyle);
            this.permalogDataGrid.Click += new System.EventHandler(this.permalogDataGrid_Click);
            // 
            // permalogTableStyleDataGridTableStyle
            // 
            this.permalogTableStyleDataGridTableStyle.GridColumnStyles.Add(dataGridTextBoxColumn1);
            this.permalogTableStyleDataGridTableStyle.GridColumnStyles.Add(dataGridTextBoxColumn7);
            this.permalogTableStyleDataGridTableStyle.GridColumnStyles.Add(dataGridTextBoxColumn3);
            this.permalogTableStyleDataGridTableStyle.GridColumnStyles.Add(dataGridTextBoxColumn6);
            this.permalogTableStyleDataGridTableStyle.GridColumnStyles.Add(dataGridTextBoxColumn2);
            this.permalogTableStyleDataGridTableStyle.GridColumnStyles.Add(dataGridTextBoxColumn4);
            this.permalogTableStyleDataGridTableStyle.GridColumnStyles.Add(dataGridTextBoxColumn5);
            this.permalogTableStyleDataGridTableStyle.MappingName = "Permalog";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.rbAll);
            this.panel1.Controls.Add(this.rbSerial);
            this.panel1.Controls.Add(this.rbDMA);
            this.panel1.Location = new System.Drawing.Point(3, 18);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(89, 67);
            // 
            // rbAll
            // 
            this.rbAll.Checked = true;
            this.rbAll.Location = new System.Drawing.Point(4, 44);
            this.rbAll.Name = "rbAll";
            this.rbAll.Size = new System.Drawing.Size(82, 20);
            this.rbAll.TabIndex = 2;
            this.rbAll.Text = "All";
            this.rbAll.CheckedChanged += new System.EventHandler(this.rbDMA_CheckedChanged);
            // 
            // rbSerial
            // 
            this.rbSerial.Location = new System.Drawing.Point(4, 24);
            this.rbSerial.Name = "rbSerial";
            this.rbSerial.Size = new System.Drawing.Size(82, 20);
            this.rbSerial.TabIndex = 1;
            this.rbSerial.TabStop = false;
            this.rbSerial.Text = "Serial";
            this.rbSerial.CheckedChanged += new System.EventHandler(this.rbDMA_CheckedChanged);
            // 
            // rbDMA
            // 
            this.rbDMA.Location = new System.Drawing.Point(4, 4);
            this.rbDMA.Name = "rbDMA";
            this.rbDMA.Size = new System.Drawing.Size(82, 20);
            this.rbDMA.TabIndex = 0;
            this.rbDMA.TabStop = false;
            this.rbDMA.Text = "DMA";
            this.rbDMA.CheckedChanged += new System.EventHandler(this.rbDMA_CheckedChanged);
            // 
            // tbSerial
            // 
            this.tbSerial.Location = new System.Drawing.Point(101, 20);
            this.tbSerial.Name = "tbSerial";
            this.tbSerial.Size = new System.Drawing.Size(105, 21);
            this.tbSerial.TabIndex = 25;
            this.tbSerial.Visible = false;
            // 
            // lblLoggerCount
            // 
            this.lblLoggerCount.Location = new System.Drawing.Point(169, 62);
            this.lblLoggerCount.Name = "lblLoggerCount";
            this.lblLoggerCount.Size = new System.Drawing.Size(58, 20);
            this.lblLoggerCount.Visible = false;
            // 
            // lblCount
            // 
            this.lblCount.Location = new System.Drawing.Point(101, 62);
            this.lblCount.Name = "lblCount";
            this.lblCount.Size = new System.Drawing.Size(62, 20);
            this.lblCount.Text = "Count:";
            this.lblCount.Visible = false;
            // 
            // noteDeploy
            // 
            this.noteDeploy.Text = "notification1";
            // 
            // frmDeploy
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.lblCount);
            this.Controls.Add(this.lblLoggerCount);
            this.Controls.Add(this.tbSerial);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.permalogDataGrid);
            this.Controls.Add(this.btnShowAll);
            this.Controls.Add(this.lblArea);
            this.Controls.Add(this.cbArea);
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "frmDeploy";
            this.Text = "Deploy";
            this.Deactivate += new System.EventHandler(this.frmDeploy_Deactivate);
            this.Load += new System.EventHandler(this.frmDeploy_Load);
            this.Activated += new System.EventHandler(this.frmDeploy_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmDeploy_Closing);
            ((System.ComponentModel.ISupportInitialize)(this.patroller2DataSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.areaBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.permalogBindingSource)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.ComboBox cbArea;
        private System.Windows.Forms.Label lblArea;
        private Patroller2DataSet patroller2DataSet;
        private Patroller2.Patroller2DataSetTableAdapters.PermalogTableAdapter permalogTableAdapter;
        private Patroller2.Patroller2DataSetTableAdapters.AreaTableAdapter areaTableAdapter;
        private System.Windows.Forms.BindingSource permalogBindingSource;
        private System.Windows.Forms.BindingSource areaBindingSource;
        private System.Windows.Forms.Button btnShowAll;
        private System.Windows.Forms.DataGrid permalogDataGrid;
        private System.Windows.Forms.DataGridTableStyle permalogTableStyleDataGridTableStyle;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton rbAll;
        private System.Windows.Forms.RadioButton rbSerial;
        private System.Windows.Forms.RadioButton rbDMA;
        private System.Windows.Forms.TextBox tbSerial;
        private System.Windows.Forms.Label lblLoggerCount;
        private System.Windows.Forms.Label lblCount;
        private Microsoft.WindowsCE.Forms.Notification noteDeploy;
        private System.Windows.Forms.MenuItem mItemMenu;
        private System.Windows.Forms.MenuItem mItemConnect;
        private System.Windows.Forms.MenuItem mitemNew;
    }
}
