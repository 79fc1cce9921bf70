/*
 * Shows the Area rows of a dataset in a data grid, with menu items to add a row and to save. On
 * load and on each activation, the form swaps in the dataset returned by
 * Patroller2DataSet.GetPatrollerData and binds its Area table to the binding source the grid reads
 * from. A new row is added through the binding source and edited in AreaEditViewDialog. A click on
 * a non-empty grid opens AreaSummaryViewDialog over the current row. Save sends the dataset
 * through the AreaTableAdapter.
 */
using System;
using System.Data.SqlServerCe;
using System.ComponentModel;
using System.Windows.Forms;

using Patroller2.Patroller2DataSetTableAdapters;

namespace Patroller2
{
    /// <summary>
    /// DMA setup form.
    /// </summary>
    public class frmDMA : Form
    {
        private IContainer components;
        private MainMenu mainMenu1;
        private Patroller2DataSet patroller2DataSet;
        private BindingSource areaBindingSource;
        private AreaTableAdapter areaTableAdapter;
        private DataGrid areaDataGrid;
        private DataGridTableStyle areaTableStyleDataGridTableStyle;
        private DataGridTextBoxColumn dataGridTextBoxColumn1;
        private DataGridTextBoxColumn dataGridTextBoxColumn2;
        private DataGridTextBoxColumn dataGridTextBoxColumn3;
        private DataGridTextBoxColumn dataGridTextBoxColumn4;
        private MenuItem mitemNew;
        private MenuItem mitemSave;

        /// <summary>
        /// Constructor.
        /// </summary>
        public frmDMA()
        {
            this.InitializeComponent();

            this.mitemSave.Text = CResourceHandler.Instance.NameText("Gen_Str_Save");
            this.mitemNew.Text = CResourceHandler.Instance.NameText("Gen_Str_New");

            this.Text = CResourceHandler.Instance.NameText("DMASetup_Icon_Text");
            // The column indexes follow the order in which InitializeComponent adds the columns: 0
            // is DMA, 1 is GridRef and 2 is PostCode, while the GUID column at index 3 keeps its
            // design-time header.
            this.areaDataGrid.TableStyles[0].GridColumnStyles[0].HeaderText = CResourceHandler.Instance.NameText("DMA_Col");
            this.areaDataGrid.TableStyles[0].GridColumnStyles[1].HeaderText = CResourceHandler.Instance.NameText("DMA_Grid_Ref_Col");
            this.areaDataGrid.TableStyles[0].GridColumnStyles[2].HeaderText = CResourceHandler.Instance.NameText("DMA_Grid_Post_Code");
        }

        private void FormDMA_Load(object sender, EventArgs e) 
        {
            Patroller2DataSetUtil.DesignerUtil.IsRunTime();
            // Calling the handler directly binds the data before the form is first shown; where
            // Activated is also raised, the data is bound a second time.
            this.frmDMA_Activated(sender, e); // Mono raises no Activated without a window manager
        }

        private void newMenuItemMenuItem_Click(object sender, EventArgs e) 
        {
            this.areaBindingSource.AddNew();
            AreaEditViewDialog aDialog = AreaEditViewDialog.Instance(this.areaBindingSource);
            aDialog.ShowDialog();
        }

        private void areaDataGrid_Click(object sender, EventArgs e) 
        {
            // With no visible rows there is no current row to summarise, so a click on an empty
            // grid opens nothing.
            if (this.areaDataGrid.VisibleRowCount > 0) 
            {
                AreaSummaryViewDialog aDialog = AreaSummaryViewDialog.Instance(this.areaBindingSource);
                aDialog.ShowDialog();
            }
        }        

        private void mitemNew_Click(object sender, EventArgs e)
        {
            // AddNew returns the new item, and IndexOf turns it into a position; making it current
            // lets the dialog, which receives only the binding source, edit the new row and not
            // the one selected before.
            this.areaBindingSource.Position = this.areaBindingSource.IndexOf(this.areaBindingSource.AddNew()); // Mono's AddNew does not move to the new row
            AreaEditViewDialog aDialog = AreaEditViewDialog.Instance(this.areaBindingSource);
            aDialog.Text = CResourceHandler.Instance.NameText("DMA_Setup_NewDMA");
            aDialog.ShowDialog();
        }

        private void mitemSave_Click(object sender, EventArgs e)
        {
            try
            {
                // The adapter saves whichever dataset the field holds at that moment, which is the
                // one bound by the last activation, not the one created in InitializeComponent.
                this.areaTableAdapter.Update(this.patroller2DataSet);
            }
            catch (SqlCeException ex)
            {
                // A database error is shown to the user and the form stays open.
                MessageBox.Show("SQL Error: " + ex.Message);
            }
        }

        private void frmDMA_Activated(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor; // wait cursor

            // Replacing the field on every activation keeps Save and the grid on the same dataset
            // instance.
            this.patroller2DataSet = Patroller2DataSet.GetPatrollerData();
            this.areaBindingSource.DataSource = this.patroller2DataSet.Area;

            Cursor.Current = Cursors.Default; // default cursor
        }

        /// <summary>
        /// Dispose.
        /// </summary>
        /// <param name="disposing">Do disposing.</param>
        protected override void Dispose(bool disposing)
        {
            // The container owns the binding source, so it is released only on an explicit Dispose
            // and not during finalization.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.mitemSave = new System.Windows.Forms.MenuItem();
            this.mitemNew = new System.Windows.Forms.MenuItem();
            this.areaBindingSource  = new System.Windows.Forms.BindingSource(this.components);
            this.patroller2DataSet  = new Patroller2DataSet();
            this.areaDataGrid = new System.Windows.Forms.DataGrid();
            this.areaTableStyleDataGridTableStyle = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTextBoxColumn3 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn1 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn2 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn4 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.areaTableAdapter = new Patroller2.Patroller2DataSetTableAdapters.AreaTableAdapter();
            ((System.ComponentModel.ISupportInitialize)(this.areaBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.patroller2DataSet)).BeginInit();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.mitemSave);
            this.mainMenu1.MenuItems.Add(this.mitemNew);
            // 
            // mitemSave
            // 
            this.mitemSave.Text = "Save";            
            this.mitemSave.Click += new System.EventHandler(this.mitemSave_Click);
            // 
            // mitemNew
            // 
            this.mitemNew.Text = "New";            
            this.mitemNew.Click += new System.EventHandler(this.mitemNew_Click);
            // 
            // areaBindingSource
            // 
            this.areaBindingSource.DataMember = "Area";
            this.areaBindingSource.DataSource = this.patroller2DataSet;
            // 
            // patroller2DataSet
            // 
            this.patroller2DataSet.DataSetName = "Patroller2DataSet";
            this.patroller2DataSet.Prefix = "";
            this.patroller2DataSet.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // areaDataGrid
            // 
            this.areaDataGrid.BackgroundColor = System.Drawing.Color.FromArgb(128, 128, 128);
            this.areaDataGrid.DataSource = this.areaBindingSource;
            this.areaDataGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.areaDataGrid.Location = new System.Drawing.Point(0, 0);
            this.areaDataGrid.Name = "areaDataGrid";
            this.areaDataGrid.Size = new System.Drawing.Size(240, 268);
            this.areaDataGrid.TabIndex = 0;
            this.areaDataGrid.TableStyles.Add(this.areaTableStyleDataGridTableStyle);            
            this.areaDataGrid.Click += new System.EventHandler(this.areaDataGrid_Click);
            // 
            // areaTableStyleDataGridTableStyle
            // 
            this.areaTableStyleDataGridTableStyle.GridColumnStyles.Add(this.dataGridTextBoxColumn4);
            this.areaTableStyleDataGridTableStyle.GridColumnStyles.Add(this.dataGridTextBoxColumn1);
            this.areaTableStyleDataGridTableStyle.GridColumnStyles.Add(this.dataGridTextBoxColumn2);
            this.areaTableStyleDataGridTableStyle.GridColumnStyles.Add(this.dataGridTextBoxColumn3);
            this.areaTableStyleDataGridTableStyle.MappingName = "Area";            
            // 
            // dataGridTextBoxColumn3
            // 
            this.dataGridTextBoxColumn3.Format = "";
            this.dataGridTextBoxColumn3.FormatInfo = null;
            this.dataGridTextBoxColumn3.HeaderText = "GUID";
            this.dataGridTextBoxColumn3.MappingName = "GUID";            
            // 
            // dataGridTextBoxColumn1
            // 
            this.dataGridTextBoxColumn1.Format = "";
            this.dataGridTextBoxColumn1.FormatInfo = null;
            this.dataGridTextBoxColumn1.HeaderText = "GridRef";
            this.dataGridTextBoxColumn1.MappingName = "GridRef";            
            // 
            // dataGridTextBoxColumn2
            // 
            this.dataGridTextBoxColumn2.Format = "";
            this.dataGridTextBoxColumn2.FormatInfo = null;
            this.dataGridTextBoxColumn2.HeaderText = "PostCode";
            this.dataGridTextBoxColumn2.MappingName = "PostCode";            
            // 
            // dataGridTextBoxColumn4
            // 
            this.dataGridTextBoxColumn4.Format = "";
            this.dataGridTextBoxColumn4.FormatInfo = null;
            this.dataGridTextBoxColumn4.HeaderText = "DMA";
            this.dataGridTextBoxColumn4.MappingName = "DMA";            
            // 
            // areaTableAdapter
            // 
            this.areaTableAdapter.ClearBeforeFill = true;
            // 
            // frmDMA
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.areaDataGrid);
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "frmDMA";
            this.Text = "FormDMA";            
            this.Load += new System.EventHandler(this.FormDMA_Load);
            this.Activated += new System.EventHandler(this.frmDMA_Activated);
            ((System.ComponentModel.ISupportInitialize)(this.areaBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.patroller2DataSet)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
