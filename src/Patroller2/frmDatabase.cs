/*
 * Shows the logs held in the local database in a grid and lets the user filter, sort, export,
 * delete and download them. Choosing an entry in cbSelectRecords runs FilterData, which clears the
 * previous filter state, shows the controls that option needs and points logBindingSource at a new
 * table: the full Log table, a missed-logger table, one area's logs, or a table that
 * CreateFilteredTable builds row by row with a leak test per pipe material. The area combo box and
 * the three radio buttons rerun the area query through GetDMALogs or CreateFilteredTable, and the
 * _filter fields record the active choice so the filtered export can repeat it. A download
 * subscribes to state machine and message events, moves a progress bar as messages arrive, and on
 * completion unsubscribes and reloads all logs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlServerCe;
using System.Drawing;
using Microsoft.WindowsCE.Forms;
using System.Text;
using System.Windows.Forms;
using Patroller2.Properties;

namespace Patroller2
{
    /// <summary>
    /// The same handler runs on both Load and Activated: it reloads the data and reselects the All
    /// option. Deactivate stops the state machine thread and drops both event subscriptions.
    /// </summary>
    public class frmDatabase : Form
    {
        #region Enums
        private enum eDataAnalysis
        {
            DMDeleteLogs = 0,
            DMDeleteSerial,
            CMDeleteLogger
        };
        #endregion

        /// <summary>
        /// Each value is the index of an entry in cbSelectRecords, so the constructor must add the
        /// items in exactly this order (LeakOnly 0 through Sensitive 8); FilterData casts the
        /// selected index straight to this enum.
        /// </summary>
        private enum DataFilterOptions
        {
            LeakOnly = 0,
            SerialNumber,
            Missed,
            All,
            ByDMA,
            MissedByDMA,
            Normal,
            Plastic,
            Sensitive

        }
        /// <summary>
        /// These values are stored as an int in _filterPipeLeakStatusValue and passed to the
        /// filtered export; CreateFilteredTable maps each one to its own leak threshold.
        /// </summary>
        enum PipeMaterialFilter
        {
            Normal = 0,
            Sensitive,
            Plastic
        }
        /// <summary>
        /// Name of the DataTable column the grid was last sorted by, set on each header tap in
        /// logDataGrid_MouseUp.
        /// </summary>
        private string _CurrentSortedColumn = null;
        /// <summary>
        /// True from an activation until the next FilterData call finishes. The LeakOnly option
        /// applies its filter only while this is false, so the LeakOnly pass that the activation
        /// handler forces does nothing but clear the flag.
        /// </summary>
        private bool _activated = true;

        /// <summary>
        /// Set while the "Leak only" radio button is checked; passed to DataFilteredToCSV.
        /// </summary>
        private bool _filterDMALeakOnly = false;
        /// <summary>
        /// Set by btnFilterTwo and cleared when "Leak by date" is unchecked; together with
        /// _filterDMALeakDateTime it tells the export which day was filtered.
        /// </summary>
        private bool _filterDMALeakByDate = false;
        private DateTime _filterDMALeakDateTime = DateTime.Now;
        /// <summary>
        /// PipeMaterialFilter value of the current material option, 0 (Normal) unless Plastic or
        /// Sensitive is chosen.
        /// </summary>
        private int _filterPipeLeakStatusValue = 0;
        /// <summary>
        /// Set only when the LeakOnly option actually applies its filter.
        /// </summary>
        private bool _filterLEAKOnly = false;

        /// <summary>
        /// Holds the last table read by GetLogsByDMA; it starts as an empty Log table so it is
        /// never null.
        /// </summary>
        private Patroller2DataSet.LogDataTable _tableDMAFiltered = new Patroller2DataSet.LogDataTable();

        public frmDatabase()
        {
            // Must run first: every line below reads controls and table styles that
            // InitializeComponent creates.
            InitializeComponent();
            ((TableBindingSource)logBindingSource).Grid = logDataGrid;

            _filterDMALeakByDate = false;
            _filterDMALeakDateTime = DateTime.Now;
            _filterDMALeakOnly = false;
            _filterPipeLeakStatusValue = 0;
            _filterLEAKOnly = false;

            // The three log-style table styles share one column layout (serial, level, spread,
            // status, time at indexes 0 to 4, the order they are added in InitializeComponent), so
            // each header text is set on all three at once. The Missed style has different columns
            // and keeps its designer headers.
            this.logTableStyleDataGridTableStyle.GridColumnStyles[0].HeaderText = 
                this.dataGridFilterTableStyle.GridColumnStyles[0].HeaderText =
                this.dataGridTempTableStyle.GridColumnStyles[0].HeaderText = CResourceHandler.Instance.NameText("DB_LogGrid_Serial_Header");
            this.logTableStyleDataGridTableStyle.GridColumnStyles[1].HeaderText =
                this.dataGridFilterTableStyle.GridColumnStyles[1].HeaderText =
                this.dataGridTempTableStyle.GridColumnStyles[1].HeaderText = CResourceHandler.Instance.NameText("DB_LogGrid_Lv_Header");
            this.logTableStyleDataGridTableStyle.GridColumnStyles[2].HeaderText =
                this.dataGridFilterTableStyle.GridColumnStyles[2].HeaderText =
                this.dataGridTempTableStyle.GridColumnStyles[2].HeaderText = CResourceHandler.Instance.NameText("DB_LogGrid_Sp_Header");
            this.logTableStyleDataGridTableStyle.GridColumnStyles[3].HeaderText =
                this.dataGridFilterTableStyle.GridColumnStyles[3].HeaderText =
                this.dataGridTempTableStyle.GridColumnStyles[3].HeaderText = CResourceHandler.Instance.NameText("DB_LogGrid_Lk_Header");
            this.logTableStyleDataGridTableStyle.GridColumnStyles[4].HeaderText =
                this.dataGridFilterTableStyle.GridColumnStyles[4].HeaderText =
                this.dataGridTempTableStyle.GridColumnStyles[4].HeaderText = CResourceHandler.Instance.NameText("DB_LogGrid_Time_Header");            

            this.Text = CResourceHandler.Instance.NameText("Main_Data_Sub_Txt");
            this.mitemMain.Text = CResourceHandler.Instance.NameText("Gen_Menu_Str");
            this.mitemDBMaint.Text = CResourceHandler.Instance.NameText("DB_Maintenance_Str");
            this.subDeleteLogs.Text = CResourceHandler.Instance.NameText("DB_Del_Logs");
            this.mitemDeleteSerial.Text = CResourceHandler.Instance.NameText("DeleteLogsBySerial_Str");
            this.mitemCreateCSV.Text = CResourceHandler.Instance.NameText("DB_CBItem_Create");
            this.mitemExportAll.Text = CResourceHandler.Instance.NameText("DB_CBItem_All");
            this.mitemSelectDMA.Text = CResourceHandler.Instance.NameText("DB_Menu_SelectDMA_Str");
            this.mitemExportFiltered.Text = CResourceHandler.Instance.NameText("DB_CBItem_Filtered");
            // The submenu caption joins two resource texts with a space between them.
            this.menuItem1.Text = CResourceHandler.Instance.NameText("Main_Patroller_Sub_Txt") +" "+ CResourceHandler.Instance.NameText("DB_Mnu_DLoad");
            this.mitemPatrollerDownload.Text = CResourceHandler.Instance.NameText("Gen_Start_Str");
            this.mitemStopDownload.Text = CResourceHandler.Instance.NameText("Gen_Stop_Str");
            this.mitemShowInfo.Text = CResourceHandler.Instance.NameText("DB_ContextMenu_ShowInfo_Str");
            this.cmitemDeleteSerial.Text = CResourceHandler.Instance.NameText("DeleteLogsBySerial_Str");
            this.lblFilter.Text = CResourceHandler.Instance.NameText("DB_Filter_Lbl");
            this.lblParams.Text = CResourceHandler.Instance.NameText("DB_LogGrid_Serial_Header")+":";
            this.rbShowAllDMA.Text = CResourceHandler.Instance.NameText("DB_CBItem_All");
            this.rbLeakOnly.Text = CResourceHandler.Instance.NameText("DB_CBItem_LkOnly");
            this.rbLeakByDate.Text = CResourceHandler.Instance.NameText("DB_CBItem_LeakbyDate");

            // The order of these Add calls defines the index to DataFilterOptions mapping;
            // inserting or reordering an item shifts every option after it.
            cbSelectRecords.Items.Add(CResourceHandler.Instance.NameText("DB_CBItem_LkOnly"));
            cbSelectRecords.Items.Add(CResourceHandler.Instance.NameText("DB_CBItem_Serial"));
            cbSelectRecords.Items.Add(CResourceHandler.Instance.NameText("DB_CBItem_Missed"));
            cbSelectRecords.Items.Add(CResourceHandler.Instance.NameText("DB_CBItem_All"));
            cbSelectRecords.Items.Add(CResourceHandler.Instance.NameText("DB_ByDMA_Str"));
            cbSelectRecords.Items.Add(CResourceHandler.Instance.NameText("DB_MissedbyDMA_Str"));
            cbSelectRecords.Items.Add(CResourceHandler.Instance.NameText("Gen_Pipe_Normal"));
            cbSelectRecords.Items.Add(CResourceHandler.Instance.NameText("Gen_Pipe_Plastic"));
            cbSelectRecords.Items.Add(CResourceHandler.Instance.NameText("Gen_Pipe_Sensitive"));
            
        }

        /// <summary>
        /// Called when the state machine sends us a message
        /// </summary>
        private void NewSMMessage(object sender, SMEventArgs smeArgs)
        {
            // Invoke runs UpdateMessageDisplay on the form's UI thread and blocks the caller until
            // the label has been updated.
            this.Invoke(new SMMessageHandler(UpdateMessageDisplay), new object[] { smeArgs });
        }

        private delegate void SMMessageHandler(SMEventArgs smeArgs);
        private delegate void MHandler(ReadEventArgs e);

        private void NewMessage(object sender, ReadEventArgs args)
        {
            // BeginInvoke queues NewLog on the UI thread and returns at once, so the raising
            // thread does not wait for the grid reload that a completed download triggers.
            this.BeginInvoke(new MHandler(NewLog), new object[] { args });
        }

        public void UpdateMessageDisplay(SMEventArgs smeArgs)
        {
            // State machine messages with the text "Send" are skipped, so the label keeps the
            // previous message.
            if (smeArgs.message != "Send")
            {
                lblMessage.Text = smeArgs.message;
            }
        }

        public void UpdateMessageDisplay(String str)
        {
            lblMessage.Text = str;
        }

        protected void NewLog(ReadEventArgs args)
        {
            // The catch blocks go from most to least specific: ArgumentOutOfRangeException and
            // ArgumentNullException derive from ArgumentException, so the C# compiler rejects them
            // if placed after it. A progress value pushed past Maximum lands in the first one and
            // shows its message.
            try
            {
                // Messages without a complete payload are ignored.
                if (args.completeMessage != null)
                {
                    switch (args.messageType)
                    {
                        // Message type 40 carries the number of items to download in byte 4, so
                        // the count is 0 to 255. A count of 0 leaves the bar hidden and the label
                        // unchanged.
                        case 40:
                            byte count = args.completeBytes[4];
                            if (count > 0)
                            {
                                this.pbDownload.Visible = true;
                                // The bar counts up one step per received item, so its maximum is
                                // the announced count, for example 12 items gives Maximum 12.
                                this.pbDownload.Maximum = count;
                                this.pbDownload.Value = 0;
                                // Each '$' in the resource text becomes a space, and the text
                                // follows the count with no separator, so a count of 12 comes
                                // first on the label.
                                lblMessage.Text = count + CResourceHandler.Instance.NameText("FrmDB_ToDownload_Str").Replace('$', ' ');
                            }
                            break;
                        // Message type 42 is either one received item or, when byte 4 is 0xFF, the
                        // end of the download.
                        case 42:
                            if (args.completeBytes[4] == 0xFF)
                            {
                                this.pbDownload.Visible = false;
                                // DownloadDB(false) unsubscribes both handlers and stops the state
                                // machine thread, so no further messages reach this form.
                                DownloadDB(false);
                                lblMessage.Text = CResourceHandler.Instance.NameText("Gen_DownLdComp_Msg");
                                // Rebinds the grid to the full Log table so the newly downloaded
                                // logs appear; cbSelectRecords keeps whatever option it showed.
                                FilterData((int)DataFilterOptions.All);
                            }
                            else
                            {
                                // One step per item; with Maximum 12 the twelfth message brings
                                // the bar to 12 and the label to "12".
                                pbDownload.Value += 1;
                                lblMessage.Text = pbDownload.Value.ToString();
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (ArgumentOutOfRangeException e1)
            {
                MessageBox.Show(e1.Message);
            }
            catch (ArgumentNullException e2)
            {
                MessageBox.Show(e2.Message);
            }
            catch (ArgumentException e3)
            {
                MessageBox.Show(e3.Message);
            }
        }

        private void cbSelectRecords_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected; -1 matches no case in FilterData, so
            // only the reset part of FilterData runs.
            FilterData(cbSelectRecords.SelectedIndex);
        }

        private void FilterData(int index)
        {
            string filterString = "";

            // Every option starts from a blank state: the export flags, the parameter controls and
            // any row filter from the previous option are cleared, and each case below turns on
            // only what it needs.
            _filterDMALeakByDate = false;
            _filterDMALeakDateTime = DateTime.Now;
            _filterDMALeakOnly = false;
            _filterPipeLeakStatusValue = 0;
            _filterLEAKOnly = false;
            // Export menus are re-enabled here and switched off again by the options that do not
            // support them (All disables the filtered export, the missed options disable the whole
            // export menu).
            mitemExportFiltered.Enabled = true;
            tbSerialNumber.Visible = false;
            cbDMAFilterSelection.Visible = false;
            lblParams.Visible = false;
            lblSelectDate.Visible = false;
            btnGoFilter.Visible = false;
            logBindingSource.RemoveFilter();
            rbLeakByDate.Visible = false;
            rbLeakOnly.Visible = false;
            btnFilterTwo.Visible = false;
            dtpSearchTime.Visible = false;
            rbShowAllDMA.Visible = false;
            dtpSearchTime.Value = DateTime.Now;
            mitemCreateCSV.Enabled = true;
            cbDMAFilterSelection.SelectedIndex = areaBindingSource.Position; // under Mono the combo box loses its row when the form shows

            switch ((DataFilterOptions)index)
            {
                case DataFilterOptions.LeakOnly:
                    // Skipped on the forced LeakOnly pass of the activation handler; see
                    // _activated.
                    if (!_activated)
                    {
                        _filterLEAKOnly = true;
                        patroller2DataSet = Patroller2DataSet.GetPatrollerData();
                        logBindingSource.DataSource = patroller2DataSet.Log;
                        // The filter keeps only rows whose LeakStatus equals the localized leak
                        // text exactly, the same text CreateFilteredTable writes; the embedded
                        // quotes delimit a string literal in the DataView filter syntax.
                        filterString = "LeakStatus='" + CResourceHandler.Instance.NameText("Gen_Lk_Str") + "'";
                        logBindingSource.Filter = filterString;
                    }
                    break;
                // Only prepares the serial text box and the full Log table; the filter itself is
                // applied when btnGoFilter is clicked.
                case DataFilterOptions.SerialNumber:
                    btnGoFilter.Visible = true;
                    tbSerialNumber.Visible = true;
                    cbDMAFilterSelection.Visible = false;
                    lblParams.Visible = true;
                    lblParams.Text = CResourceHandler.Instance.NameText("DB_LogGrid_Serial_Header") + ":";
                    patroller2DataSet = Patroller2DataSet.GetPatrollerData();
                    logBindingSource.DataSource = patroller2DataSet.Log;
                    break;
                case DataFilterOptions.Missed:
                    // Missed results are a different table ("Missed", shown with its own table
                    // style), so CSV export is disabled for them.
                    mitemCreateCSV.Enabled = false;
                    patroller2DataSet = CDatabase.Instance.GetMissedPermalogs();
                    logBindingSource.DataSource = patroller2DataSet.Tables["Missed"];
                    break;
                case DataFilterOptions.MissedByDMA:
                    mitemCreateCSV.Enabled = false;
                    lblParams.Visible = true;
                    lblParams.Text = CResourceHandler.Instance.NameText("DB_Menu_SelectDMA_Str") + ": ";
                    cbDMAFilterSelection.Visible = true;
                    cbDMAFilterSelection.DataSource = areaBindingSource;
                    // The area query needs a selected area; with no areas loaded the grid keeps
                    // its previous data source.
                    if (cbDMAFilterSelection.Items.Count > 0)
                    {
                        patroller2DataSet = CDatabase.Instance.GetMissedPermalogsByDMA(cbDMAFilterSelection.SelectedValue.ToString());
                        logBindingSource.DataSource = patroller2DataSet.Tables["Missed"];
                    }
                    break;
                case DataFilterOptions.All:
                    patroller2DataSet = Patroller2DataSet.GetPatrollerData();
                    logBindingSource.DataSource = patroller2DataSet.Log;
                    // The filtered export is disabled because nothing is filtered.
                    mitemExportFiltered.Enabled = false;
                    break;
                // All four options show an area's logs; they differ only in the leak threshold
                // CreateFilteredTable uses, with ByDMA and Normal both using the Normal threshold.
                case DataFilterOptions.ByDMA:
                case DataFilterOptions.Sensitive:
                case DataFilterOptions.Normal:
                case DataFilterOptions.Plastic:
                    // With "Leak by date" already checked, the date controls are shown again
                    // because the reset above hid them.
                    if (rbLeakByDate.Checked)
                    {
                        lblSelectDate.Visible = true;
                        lblSelectDate.Text = CResourceHandler.Instance.NameText("DB_Menu_SelectDate_Str");
                        dtpSearchTime.Visible = true; 
                        btnFilterTwo.Visible = true;
                    }
                    else if ( !rbLeakOnly.Checked && !rbLeakByDate.Checked && !rbShowAllDMA.Checked)
                        rbShowAllDMA.Checked = true; //need a filter selection or the grid is empty
                    // ByDMA and Normal leave the value at 0, which is PipeMaterialFilter.Normal.
                    if (index == (int)DataFilterOptions.Plastic)
                        _filterPipeLeakStatusValue = (int)PipeMaterialFilter.Plastic;
                    else if (index == (int)DataFilterOptions.Sensitive)
                        _filterPipeLeakStatusValue = (int)PipeMaterialFilter.Sensitive;
                    lblParams.Visible = true;
                    lblParams.Text = CResourceHandler.Instance.NameText("DB_Menu_SelectDMA_Str") + ": ";
                    tbSerialNumber.Visible = false;
                    cbDMAFilterSelection.Visible = true;
                    rbLeakByDate.Visible = true;
                    rbLeakOnly.Visible = true;
                    rbShowAllDMA.Visible = true;
                    cbDMAFilterSelection.DataSource = areaBindingSource;
                    if (cbDMAFilterSelection.Items.Count > 0)
                    {
                        // This table becomes the data source only briefly: GetDMALogs reads
                        // cbSelectRecords.SelectedIndex and, for these four options, replaces it
                        // with the table CreateFilteredTable builds.
                        _tableDMAFiltered = CDatabase.Instance.GetLogsByDMA(cbDMAFilterSelection.SelectedValue.ToString());
                        logBindingSource.DataSource = _tableDMAFiltered;
                        GetDMALogs();
                    }                    
                    break; 
                default:
                    break;
            }
            // From here on a LeakOnly selection applies its filter.
            _activated = false;
        }

        private void frmDatabase_Activated(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
           
            // The maintenance menu is enabled if either delete setting is on, and each delete item
            // follows its own setting, the context menu item following the by-serial setting.
            if (CConfigPersisted.DataAnalysisMenuDMDeleteLogs || CConfigPersisted.DataAnalysisMenuDMDeleteLogsBySerial)
            {
                mitemDBMaint.Enabled = true;
                subDeleteLogs.Enabled = CConfigPersisted.DataAnalysisMenuDMDeleteLogs;
                mitemDeleteSerial.Enabled = CConfigPersisted.DataAnalysisMenuDMDeleteLogsBySerial;
                cmitemDeleteSerial.Enabled = CConfigPersisted.DataAnalysisMenuDMDeleteLogsBySerial;
            }
            else
            {
                // The two submenu items are left as they were; they are not reachable while their
                // parent menu is disabled.
                mitemDBMaint.Enabled = false;
                cmitemDeleteSerial.Enabled = false;
            }

            cbDMAFilterSelection.Visible = false;
            tbSerialNumber.Visible = false;
            lblParams.Visible = false;
            lblSelectDate.Visible = false;

            // Each activation reloads the data set, so logs changed on other forms show up here.
            patroller2DataSet = Patroller2DataSet.GetPatrollerData();
            logBindingSource.DataSource = patroller2DataSet.Log;
            // The Area table feeds cbDMAFilterSelection through areaBindingSource.
            areaBindingSource.DataSource = patroller2DataSet.Area;
            _activated = true;
            
            // Selecting LeakOnly and then All forces two index changes, so FilterData runs for All
            // even when All was already selected. The LeakOnly pass does nothing because
            // _activated is still true, and it clears _activated.
            cbSelectRecords.SelectedIndex = (int)DataFilterOptions.LeakOnly;
            cbSelectRecords.SelectedIndex = (int)DataFilterOptions.All;
            // Hidden after both FilterData passes; the All pass leaves it hidden already.
            btnGoFilter.Visible = false;
            Cursor.Current = Cursors.Default;
        }

        private void frmDatabase_Deactivate(object sender, EventArgs e)
        {
            // Leaving the form stops any download: the thread is stopped and the interface closed
            // before the handlers are removed.
            CStateMachine.Instance.StopThread();
            CMessageInterface.Instance.Close();
            // Removing with a new delegate instance works because delegates compare equal when
            // they have the same target and method.
            CStateMachine.Instance.OnSMMessage -= new CStateMachine.SMMessageEventHandler(this.NewSMMessage);
            CMessageInterface.Instance.completeMessage -= new CompleteMessageEventHandler(this.NewMessage);  
            
        }

        private void subDeleteLogs_Click(object sender, EventArgs e)
        {
            // Button2 (Cancel) is the default button, so an accidental Enter does not delete.
            DialogResult dlgResult = MessageBox.Show(CResourceHandler.Instance.NameText("Gen_Del_Logs_Msg"),
                CResourceHandler.Instance.NameText("DB_Del_DB_Hdr_Str"),
                MessageBoxButtons.OKCancel, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button2);
            
            if (dlgResult == DialogResult.OK)
            {
                // Deletes every row of the Log table in the database, then refills the in-memory
                // Log table from it.
                CDatabase.Instance.DeleteTable(DataTables.Log);
                logDataGrid.DataSource = logBindingSource;
                // The adapter has ClearBeforeFill set, so the refill replaces the old rows instead
                // of adding to them.
                logTableAdapter.Fill(patroller2DataSet.Log);
            }

        }

        private void logDataGrid_Click(object sender, EventArgs e)
        {
            DataRowView rowView;
            string str;
            ulong longSerial;

            // Reads the serial of the row under the binding position and shows the extra
            // information the database returns for it on the message label.
            rowView = (DataRowView)logBindingSource.Current;
            longSerial = ulong.Parse(rowView["SerialNumber"].ToString());
            str = CDatabase.Instance.GetAdditionalInfo(longSerial);
            lblMessage.Text = str;
        }

        private void mitemExportAll_Click(object sender, EventArgs e)
        {
            CDatabase.Instance.DataToCSV();
        }

        private void mitemSelectDMA_Click(object sender, EventArgs e)
        {
            // Opened non-modally; this form stays usable while the export form is shown.
            FormDataExport dataExportFrm = new FormDataExport();
            dataExportFrm.Show();
            
        }

        private void tbSerialNumber_Validating(object sender, CancelEventArgs e)
        {
            // Cancelling the validation keeps the focus in the text box, and selecting all of the
            // text lets the user type over the bad serial.
            if (!CUtility.Instance.ValidSerialNumber(tbSerialNumber.Text))
            {
                e.Cancel = true;
                tbSerialNumber.Select(0, tbSerialNumber.Text.Length);                
            }            
        }

        private void cbDMAFilterSelection_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Choosing another area reruns the query for the current option; ByDMA and Normal both
            // use the Normal threshold, and a SelectedIndex of -1 (no area) leaves the grid as it
            // is.
            if (cbSelectRecords.SelectedIndex == (int)DataFilterOptions.ByDMA)
            {
                if (cbDMAFilterSelection.SelectedIndex != -1)
                    this.CreateFilteredTable(PipeMaterialFilter.Normal);
            }
            else if (cbSelectRecords.SelectedIndex == (int)DataFilterOptions.MissedByDMA)
            {
                 if (cbDMAFilterSelection.SelectedIndex != -1)
                 {
                     patroller2DataSet = CDatabase.Instance.GetMissedPermalogsByDMA(cbDMAFilterSelection.SelectedValue.ToString());
                     logBindingSource.DataSource = patroller2DataSet.Tables["Missed"];
                 }
            }
            else if (cbSelectRecords.SelectedIndex == (int)DataFilterOptions.Normal)
            {
                if (cbDMAFilterSelection.SelectedIndex != -1)
                    this.CreateFilteredTable(PipeMaterialFilter.Normal);
            }
            else if (cbSelectRecords.SelectedIndex == (int)DataFilterOptions.Plastic)
            {
                if (cbDMAFilterSelection.SelectedIndex != -1)
                    CreateFilteredTable(PipeMaterialFilter.Plastic);
            }
            else if (cbSelectRecords.SelectedIndex == (int)DataFilterOptions.Sensitive)
            {
                if (cbDMAFilterSelection.SelectedIndex != -1)
                    CreateFilteredTable(PipeMaterialFilter.Sensitive);
            }
            
        }

        private void btnGoFilter_Click(object sender, EventArgs e)
        {
            string filterString="";
            string serialNumberString ="";
            if (tbSerialNumber.Text != "")
            {
                // Only one leading zero is removed: "01234567" becomes "1234567", but "00123"
                // becomes "0123".
                if (tbSerialNumber.Text[0] == '0')
                {
                     serialNumberString = tbSerialNumber.Text.Remove(0, 1);
                }
                else
                {
                    serialNumberString = tbSerialNumber.Text; 
                }

                // Single quotes are doubled so a quote in the text stays inside the filter's
                // string literal instead of ending it.
                filterString = "SerialNumber='" + serialNumberString.Replace("'", "''") + "'";
                logBindingSource.Filter = filterString;
            }
            else
            {
                MessageBox.Show(CResourceHandler.Instance.NameText("Gen_Enter_Serial_Msg"));
            }
        }

        private void mitemDeleteSerial_Click(object sender, EventArgs e)
        {
            DataRowView rowView;
            ulong longSerial;            

            // The current row may come from whichever table the grid shows; with no current row
            // there is nothing to delete.
            rowView = (DataRowView)logBindingSource.Current;
            if (rowView == null)
                return;
            longSerial = ulong.Parse(rowView["SerialNumber"].ToString());

            // Button1 (Yes) is the default, unlike the delete-all prompt.
            DialogResult dlgResult = MessageBox.Show(CResourceHandler.Instance.NameText("Gen_AreYouSure_Str"),
                 CResourceHandler.Instance.NameText("Patrol_DeleteLogger_Str")+": "+rowView["SerialNumber"].ToString()
                , MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

            if (dlgResult == DialogResult.Yes)
            {
                // Deletes every log stored for that serial, not only the selected row.
                CDatabase.Instance.DeleteLogBySerial((long)longSerial);
                // Reloads the full Log table into the grid whatever filter option is selected.
                patroller2DataSet = Patroller2DataSet.GetPatrollerData();
                logBindingSource.DataSource = patroller2DataSet.Log;
            }
        }

        private void logDataGrid_MouseUp(object sender, MouseEventArgs e)
        {
            DataGrid dg = sender as DataGrid;
            // Only taps on a column header sort; taps on cells fall through.
            DataGrid.HitTestInfo htInfo = dg.HitTest(e.X, e.Y);
            if (htInfo.Type == DataGrid.HitTestType.ColumnHeader)
            {
                // The cast relies on DataSource being a DataTable, which is what the Load and
                // Activated handler and every filter path assign. Sorting its DefaultView reorders
                // the grid because a BindingSource over a DataTable binds to that view.
                DataTable dt = (DataTable)logBindingSource.DataSource;
                DataView dv = dt.DefaultView;
                string sortedColumn="";
                #region "column header in the grid based on how many columns there are"
                // Tables with more than four columns whose first column is "GUID" have a column
                // the table style does not show, so the grid column index is shifted by one: a tap
                // on grid column 0 sorts SerialNumber when the table starts GUID, SerialNumber.
                if (dt.Columns.Count > 4)
                {
                    if (dt.Columns[0].ColumnName == "GUID")
                        sortedColumn = dt.Columns[htInfo.Column + 1].ColumnName;
                    else
                        sortedColumn = dt.Columns[htInfo.Column].ColumnName;
                }
                else
                {
                    sortedColumn = dt.Columns[htInfo.Column].ColumnName;
                }
                #endregion
                // Repeated taps toggle direction: a first tap on Level sorts "Level", a second
                // "Level DESC", and a third finds "Level DESC" not equal to "Level" and sorts
                // ascending again.
                if (dv.Sort == sortedColumn)
                    dv.Sort = sortedColumn + " DESC";
                else
                    dv.Sort = sortedColumn;
                _CurrentSortedColumn = sortedColumn;
                dg.Invalidate(); // Mono's grid repaints a reset list only when its row count changes
            }
        }

        
        private void CreateFilteredTable(PipeMaterialFilter filter)
        {
            // Recorded first so the filtered export sees the material even if the query below
            // throws.
            _filterPipeLeakStatusValue = (int)filter;
            int decreasePercentLeakLevAmount = 0;
            string dmaNumber;
            // A row counts as a leak when Level minus Spread exceeds the threshold: Level 40,
            // Spread 20 gives 20, a leak under every threshold; Level 30, Spread 18 gives 12, no
            // leak for Normal (15) but a leak for Sensitive (10) and no leak for Plastic (12,
            // since the test is strictly greater).
            switch (filter)
            {
                case PipeMaterialFilter.Normal:
                    decreasePercentLeakLevAmount = 15;
                    break;
                case PipeMaterialFilter.Plastic:
                    decreasePercentLeakLevAmount = 12;
                    break;
                case PipeMaterialFilter.Sensitive:
                    decreasePercentLeakLevAmount = 10;
                    break;
                default:
                    break;
            }
            try
            {     
                dmaNumber = cbDMAFilterSelection.SelectedValue.ToString();
                // Same call GetDMALogs uses, passing false where GetDMALogs passes
                // rbLeakOnly.Checked; the leak test and the radio button choice are applied row by
                // row below.
                Patroller2DataSet.LogDataTable dmaLogTable = CDatabase.Instance.GetLogsByDMA(dmaNumber, false);

                // The table name "FilterTable" matches dataGridFilterTableStyle's MappingName, so
                // the grid picks that style for this table.
                DataTable tempTable = CreateTable("FilterTable");
                foreach (Patroller2DataSet.LogRow logRow in dmaLogTable)
                { 
                        DataRow newRow = tempTable.NewRow();
                        newRow["SerialNumber"] = logRow.SerialNumber;
                        if ((logRow.Level - logRow.Spread) > decreasePercentLeakLevAmount)                        
                            newRow["LeakStatus"] = CResourceHandler.Instance.NameText("Gen_Lk_Str");
                        else
                            newRow["LeakStatus"] = CResourceHandler.Instance.NameText("Gen_NoLk_Str");
                        newRow["Level"] = logRow.Level;
                        newRow["Spread"] = logRow.Spread;
                        newRow["TimeDate"] = logRow.TimeDate;
                        // A row made by NewRow is not part of the table until added, so rows that
                        // fail the radio button test are simply dropped.
                        if (rbLeakOnly.Checked)
                        {
                            if ((string)newRow["LeakStatus"] == CResourceHandler.Instance.NameText("Gen_Lk_Str"))
                                tempTable.Rows.Add(newRow);
                        }
                        else if (rbLeakByDate.Checked)
                        {
                            // Only the date parts are compared, so any time on the chosen day
                            // matches, and the row must also be a leak.
                            if ((dtpSearchTime.Value.Date == logRow.TimeDate.Date) && (string)newRow["LeakStatus"] == CResourceHandler.Instance.NameText("Gen_Lk_Str"))
                                 tempTable.Rows.Add(newRow);
                        }
                        else
                        {
                            tempTable.Rows.Add(newRow);
                        }                 
                }
                
                // The grid shows a table built in memory; changes to it are not written back to
                // the database.
                logBindingSource.DataSource = tempTable;
            }
            catch (System.Data.SqlServerCe.SqlCeException sce)
            {
                MessageBox.Show(sce.Message, CResourceHandler.Instance.NameText("DB_Filter_Error_Str"));
            }
        }

        /// <summary>
        /// Column names and types must match what CreateFilteredTable writes and what the
        /// FilterTable style maps; a missing name would throw when a row value is assigned.
        /// </summary>
        private DataTable CreateTable(string name)
        {
            DataTable table = new DataTable(name);

            DataColumn column = new DataColumn();
            // Type.GetType with these full names returns the core types, so SerialNumber is a
            // long, Level and Spread are ints.
            column.DataType = System.Type.GetType("System.Int64");
            column.ColumnName = "SerialNumber";
            table.Columns.Add(column);

            column = new DataColumn();
            column.DataType = System.Type.GetType("System.Int32");
            column.ColumnName = "Level";
            table.Columns.Add(column);

            column = new DataColumn();
            column.DataType = System.Type.GetType("System.Int32");
            column.ColumnName = "Spread";
            table.Columns.Add(column);

            column = new DataColumn();
            column.DataType = System.Type.GetType("System.String");
            column.ColumnName = "LeakStatus";
            table.Columns.Add(column);

            column = new DataColumn();
            column.DataType = System.Type.GetType("System.DateTime");
            column.ColumnName = "TimeDate";
            column.Caption = "Time";
            table.Columns.Add(column);

            return table;
        }

        private void mitemShowInfo_Click(object sender, EventArgs e)
        {
            DataRowView rowView;
            ulong longSerial;
            string permInfoString;

            rowView = (DataRowView)logBindingSource.Current;
            if (rowView == null)
                return;
            longSerial = ulong.Parse(rowView["SerialNumber"].ToString());
            permInfoString = "";

            patroller2DataSet = Patroller2DataSet.GetPatrollerData();
            // The serial is formatted to eight digits, for example 1234 becomes "00001234", to
            // match the quoted value in the Permalog filter; only the first matching row is shown
            // below.
            DataRow[] myPermalogRow = patroller2DataSet.Permalog.Select("SerialNumber='" + longSerial.ToString("00000000") + "'");

            if (myPermalogRow.Length > 0)
            {
                StringBuilder sb = new StringBuilder();
                // Each line pairs a resource label with one column of the Permalog row, separated
                // by newlines in the message box.
                sb.Append(CResourceHandler.Instance.NameText("PermViewDlg_DMA")).Append(((Patroller2DataSet.PermalogRow)myPermalogRow[0])["DMA"].ToString()).Append("\n");
                sb.Append(CResourceHandler.Instance.NameText("PermViewDlg_Loc")).Append(((Patroller2DataSet.PermalogRow)myPermalogRow[0])["Location"].ToString()).Append("\n");
                sb.Append(CResourceHandler.Instance.NameText("PermViewDlg_Addr1")).Append(((Patroller2DataSet.PermalogRow)myPermalogRow[0])["Address1"].ToString()).Append("\n");
                sb.Append(CResourceHandler.Instance.NameText("PermViewDlg_Addr2")).Append(((Patroller2DataSet.PermalogRow)myPermalogRow[0])["Address2"].ToString()).Append("\n");
                permInfoString = sb.ToString();                
                MessageBox.Show(permInfoString, CResourceHandler.Instance.NameText("DB_Deploy_Info_Str") +" : "+ longSerial.ToString()); // the row is gone: GetPatrollerData refilled the shared Log table
            }
            else
            {
                // No Permalog row for this serial: a no-data message is shown instead.
                MessageBox.Show(CResourceHandler.Instance.NameText("P4_NoData_Str"), CResourceHandler.Instance.NameText("DB_Deploy_Info_Str"));
            }
        }

        private void mitemPatrollerDownload_Click(object sender, EventArgs e)
        {
            DownloadDB(true);
        }

        private void mitemStopDownload_Click(object sender, EventArgs e)
        {
            DownloadDB(false);
        }

        /// <summary>
        /// Start/Stop download of permanent database from patroller
        /// </summary>
        /// <param name="download">True to start downloading</param>
        private void DownloadDB(bool download)
        {
            // Stop path: both handlers are removed before the thread stops, so no message is
            // handled after the bar is hidden.
            if (!download)
            {
                CMessageInterface.Instance.completeMessage -= new CompleteMessageEventHandler(this.NewMessage);
                CStateMachine.Instance.OnSMMessage -= new CStateMachine.SMMessageEventHandler(this.NewSMMessage);
                pbDownload.Visible = false;

                CStateMachine.Instance.StopThread();
            }
            else
            {
                //subscribe to messages from patroller
                CStateMachine.Instance.OnSMMessage += new CStateMachine.SMMessageEventHandler(this.NewSMMessage);
                // Handlers are attached before the thread starts so the first messages are not
                // missed.
                CMessageInterface.Instance.completeMessage += new CompleteMessageEventHandler(this.NewMessage);

                // On a false return the error text that CErrorHandler holds is shown; the handlers
                // stay attached until a stop or deactivation.
                bool sucess = CStateMachine.Instance.StartThread(CStateMachine.StateEnum.Database);

                if (!sucess)
                {
                    // Shows whatever text CErrorHandler currently holds.
                    MessageBox.Show(CErrorHandler.Instance.ErrorMessage);
                }
            }


        }

        private void btnFilterTwo_Click(object sender, EventArgs e)
        {
            // The date is stored for the export before the grid is rebuilt for it.
            _filterDMALeakByDate = true;
            _filterDMALeakDateTime = dtpSearchTime.Value;
            GetDMALogs();
        }

        /// <summary>
        /// Rebuilds the grid for the selected area. For the material options it goes through
        /// CreateFilteredTable; for any other option it picks the GetLogsByDMA overload that
        /// matches the checked radio button.
        /// </summary>
        private void GetDMALogs()
        {
            #region check for valid combo box selection
            // With no areas loaded there is no SelectedValue, so nothing is queried.
            if (cbDMAFilterSelection.Items.Count > 0)
            {
                if ((cbSelectRecords.SelectedIndex == (int)DataFilterOptions.Normal) ||
                    cbSelectRecords.SelectedIndex == (int)DataFilterOptions.ByDMA)
                {
                    if (cbDMAFilterSelection.SelectedIndex != -1)
                        this.CreateFilteredTable(PipeMaterialFilter.Normal);
                }
                else if (cbSelectRecords.SelectedIndex == (int)DataFilterOptions.Plastic)
                {
                    if (cbDMAFilterSelection.SelectedIndex != -1)
                        CreateFilteredTable(PipeMaterialFilter.Plastic);
                }
                else if (cbSelectRecords.SelectedIndex == (int)DataFilterOptions.Sensitive)
                {
                    if (cbDMAFilterSelection.SelectedIndex != -1)
                        CreateFilteredTable(PipeMaterialFilter.Sensitive);
                }
                else
                {
                    // The last branch covers "Leak by date", where rbLeakOnly.Checked is false, so
                    // false is passed along with the picker date.
                    if (rbShowAllDMA.Checked)
                    {
                        _tableDMAFiltered = CDatabase.Instance.GetLogsByDMA(cbDMAFilterSelection.SelectedValue.ToString());
                        logBindingSource.DataSource = _tableDMAFiltered;                        
                    }
                    else if (rbLeakOnly.Checked)
                    {
                        _tableDMAFiltered = CDatabase.Instance.GetLogsByDMA(cbDMAFilterSelection.SelectedValue.ToString(), rbLeakOnly.Checked);
                        logBindingSource.DataSource = _tableDMAFiltered;
                    }
                    else
                    {
                        _tableDMAFiltered = CDatabase.Instance.GetLogsByDMA(cbDMAFilterSelection.SelectedValue.ToString(), rbLeakOnly.Checked, dtpSearchTime.Value);
                        logBindingSource.DataSource = _tableDMAFiltered;
                    }                    
                }
            }
            #endregion check for valid combo box selection
        }

        private void rbLeakOnly_CheckedChanged(object sender, EventArgs e)
        {
            // The three radio buttons share panel1, so checking one unchecks the others and this
            // handler also runs for the one being cleared, which only resets the flag.
            if (rbLeakOnly.Checked)
            {
                _filterDMALeakOnly = true;
                GetDMALogs();
            }
            else
            {
                _filterDMALeakOnly = false;
            }
        }

        private void rbShowAllDMA_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking "All" does nothing here; the button being checked does the rebuild.
            if (rbShowAllDMA.Checked)
            {
                GetDMALogs();
            }
        }

        private void rbLeakByDate_CheckedChanged(object sender, EventArgs e)
        {
            // Checking "Leak by date" only shows the date controls; the grid is rebuilt when
            // btnFilterTwo is clicked.
            if (rbLeakByDate.Checked)
            {
                lblSelectDate.Visible = true;
                lblSelectDate.Text = CResourceHandler.Instance.NameText("DB_Menu_SelectDate_Str");
                dtpSearchTime.Visible = true; 
                btnFilterTwo.Visible = true;               
            }
            else
            {
                // Hiding the date controls also clears the date filter so the export no longer
                // uses it.
                lblSelectDate.Visible = false;
                dtpSearchTime.Visible = false;
                btnFilterTwo.Visible = false;
                _filterDMALeakByDate = false;
                _filterDMALeakDateTime = DateTime.Now;
            }
        }

        private void mitemExportFiltered_Click(object sender, EventArgs e)
        {
            // Nothing is exported when the grid shows no rows.
            if (logDataGrid.VisibleRowCount > 0)
            {
                
                Cursor.Current = Cursors.WaitCursor;

                int countRecs = 0;
                //first move to the last record to get the count
                logBindingSource.MoveLast();
                // The row count is read from the grid's current row after moving to the last
                // position: 25 rows leave CurrentRowIndex at 24, so countRecs is 25.
                countRecs = logDataGrid.CurrentRowIndex +1;
                logBindingSource.MoveFirst();
                
                DataRowView rowView;

                #region "Get list of distinct serial numbers"
                // Walks every row from the first and collects each serial once as a string; the
                // list is searched linearly, so the work grows with rows times distinct serials.
                ArrayList serialList = new ArrayList();
                for (int i = 0; i < countRecs; i++)
                {
                    rowView = (DataRowView)logBindingSource.Current;
                    bool itemFoundInList = false;
                    for (int j = 0; j < serialList.Count; j++)
                    {
                        // Serials are compared as text, so the same number always gives the same
                        // string.
                        if ((string)serialList[j] == Convert.ToString(rowView["SerialNumber"]) )
                        {
                            itemFoundInList = true;
                            break;
                        }
                    }
                    if (!itemFoundInList)
                    {
                        serialList.Add(Convert.ToString(rowView["SerialNumber"]));
                    }
                    logBindingSource.MoveNext();
                }
                #endregion "Get list of distinct serial numbers"

                // The export receives the flags that FilterData and the filter handlers recorded,
                // the row count and the distinct serials, so it can repeat the filter shown in the
                // grid.
                CDatabase.Instance.DataFilteredToCSV(_filterDMALeakByDate, _filterDMALeakDateTime,
                    _filterDMALeakOnly, _filterPipeLeakStatusValue, _filterLEAKOnly, countRecs, serialList); 

                Cursor.Current = Cursors.Default;
            }
        }

        #region Designer

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.ComboBox cbSelectRecords;
        private System.Windows.Forms.TextBox tbSerialNumber;
        private System.Windows.Forms.MenuItem mitemMain;
        private System.Windows.Forms.Label lblParams;
        private System.Windows.Forms.MenuItem mitemDBMaint;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.Label lblFilter;
        /// <summary>
        /// Replaced by each FilterData option and handler that reloads data, so it refers to
        /// whatever data set was loaded last.
        /// </summary>
        private Patroller2DataSet patroller2DataSet;
        /// <summary>
        /// Every filter option changes this source's DataSource or Filter; logDataGrid is bound to
        /// it and never to a table directly, except in the delete-all handler.
        /// </summary>
        private System.Windows.Forms.BindingSource logBindingSource;
        private Patroller2.Patroller2DataSetTableAdapters.LogTableAdapter logTableAdapter;
        private System.Windows.Forms.MenuItem subDeleteLogs;
        private System.Windows.Forms.DataGrid logDataGrid;
        private System.Windows.Forms.DataGridTableStyle logTableStyleDataGridTableStyle;
        private System.Windows.Forms.MenuItem mitemCreateCSV;
        private System.Windows.Forms.MenuItem mitemExportAll;
        private System.Windows.Forms.MenuItem mitemSelectDMA;
        private System.Windows.Forms.Button btnGoFilter;
        private System.Windows.Forms.ComboBox cbDMAFilterSelection;
        private System.Windows.Forms.BindingSource areaBindingSource;
        private System.Windows.Forms.MenuItem mitemDeleteSerial;
        private System.Windows.Forms.DataGridTableStyle dataGridFilterTableStyle;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxSerialColumn;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxLevelColumn;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxSpreadColumn;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxStatusColumn;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxTimeColumn;
        private System.Windows.Forms.DataGridTableStyle dataGridTempTableStyle;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextSerialColumn;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextLevelColumn;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextSpreadColumn;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextStatusColumn;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextTimeColumn;
        private System.Windows.Forms.DataGridTableStyle dataGridMissedTableStyle;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridMissedSerialColumn;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridMissedAddInfoColumn;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridMissedAddress1Column;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridMissedAddress2Column;
        private System.Windows.Forms.ContextMenu cmDataAnalysis;
        private System.Windows.Forms.MenuItem mitemShowInfo;
        private System.Windows.Forms.BindingSource permalogBindingSource;
        private System.Windows.Forms.MenuItem cmitemDeleteSerial;
        private System.Windows.Forms.ProgressBar pbDownload;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem mitemPatrollerDownload;
        private System.Windows.Forms.MenuItem mitemStopDownload;
        private System.Windows.Forms.DateTimePicker dtpSearchTime;
        private System.Windows.Forms.RadioButton rbLeakOnly;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton rbLeakByDate;
        private System.Windows.Forms.Label lblSelectDate;
        private System.Windows.Forms.Button btnFilterTwo;
        private System.Windows.Forms.RadioButton rbShowAllDMA;
        private System.Windows.Forms.MenuItem mitemExportFiltered;

        /// <summary>
        /// Disposing the container also disposes the binding sources created with it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls, table styles and menus and wires every event handler. The grid
        /// picks a table style by the name of the bound table: "Log", "FilterTable", "TempLogs" or
        /// "Missed". Load and Activated both run frmDatabase_Activated, so the data can be reloaded
        /// twice when the form first opens.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.mitemMain = new System.Windows.Forms.MenuItem();
            this.mitemDBMaint = new System.Windows.Forms.MenuItem();
            this.subDeleteLogs = new System.Windows.Forms.MenuItem();
            this.mitemDeleteSerial = new System.Windows.Forms.MenuItem();
            this.mitemCreateCSV = new System.Windows.Forms.MenuItem();
            this.mitemExportAll = new System.Windows.Forms.MenuItem();
            this.mitemSelectDMA = new System.Windows.Forms.MenuItem();
            this.mitemExportFiltered = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.mitemPatrollerDownload = new System.Windows.Forms.MenuItem();
            this.mitemStopDownload = new System.Windows.Forms.MenuItem();
            this.tbSerialNumber = new System.Windows.Forms.TextBox();
            this.cbSelectRecords = new System.Windows.Forms.ComboBox();
            this.lblParams = new System.Windows.Forms.Label();
            this.lblMessage = new System.Windows.Forms.Label();
            this.lblFilter = new System.Windows.Forms.Label();
            this.patroller2DataSet = new Patroller2DataSet();
            this.logBindingSource = new TableBindingSource(this.components);
            this.logTableAdapter = new Patroller2.Patroller2DataSetTableAdapters.LogTableAdapter();
            this.logDataGrid = new System.Windows.Forms.DataGrid();
            this.cmDataAnalysis = new System.Windows.Forms.ContextMenu();
            this.mitemShowInfo = new System.Windows.Forms.MenuItem();
            this.cmitemDeleteSerial = new System.Windows.Forms.MenuItem();
            this.logTableStyleDataGridTableStyle = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridFilterTableStyle = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTextBoxSerialColumn = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxLevelColumn = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxSpreadColumn = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxStatusColumn = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxTimeColumn = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTempTableStyle = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTextSerialColumn = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextLevelColumn = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextSpreadColumn = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextStatusColumn = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextTimeColumn = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridMissedTableStyle = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridMissedSerialColumn = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridMissedAddress1Column = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridMissedAddress2Column = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridMissedAddInfoColumn = new System.Windows.Forms.DataGridTextBoxColumn();
            this.btnGoFilter = new System.Windows.Forms.Button();
            this.areaBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.cbDMAFilterSelection = new System.Windows.Forms.ComboBox();
            this.permalogBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.pbDownload = new System.Windows.Forms.ProgressBar();
            this.dtpSearchTime = new System.Windows.Forms.DateTimePicker();
            this.rbLeakOnly = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rbShowAllDMA = new System.Windows.Forms.RadioButton();
            this.rbLeakByDate = new System.Windows.Forms.RadioButton();
            this.lblSelectDate = new System.Windows.Forms.Label();
            this.btnFilterTwo = new System.Windows.Forms.Button();
            System.Windows.Forms.DataGridTextBoxColumn logSerialColumn = new System.Windows.Forms.DataGridTextBoxColumn();
            System.Windows.Forms.DataGridTextBoxColumn logLevelColumn = new System.Windows.Forms.DataGridTextBoxColumn();
            System.Windows.Forms.DataGridTextBoxColumn logSpreadColumn = new System.Windows.Forms.DataGridTextBoxColumn();
            System.Windows.Forms.DataGridTextBoxColumn logStatusColumn = new System.Windows.Forms.DataGridTextBoxColumn();
            System.Windows.Forms.DataGridTextBoxColumn logTimeColumn = new System.Windows.Forms.DataGridTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.patroller2DataSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.logBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.areaBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.permalogBindingSource)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // logSerialColumn
            // 
            logSerialColumn.Format = "00000000";
            logSerialColumn.FormatInfo = null;
            logSerialColumn.HeaderText = "Serial";
            logSerialColumn.MappingName = "SerialNumber";
            logSerialColumn.Width = 60;
            // 
            // logLevelColumn
            // 
            logLevelColumn.Format = "d";
            logLevelColumn.FormatInfo = null;
            logLevelColumn.HeaderText = "Lv";
            logLevelColumn.MappingName = "Level";
            logLevelColumn.Width = 20;
            // 
            // logSpreadColumn
            // 
            logSpreadColumn.Format = "d";
            logSpreadColumn.FormatInfo = null;
            logSpreadColumn.HeaderText = "Sp";
            logSpreadColumn.MappingName = "Spread";
            logSpreadColumn.Width = 20;
            // 
            // logStatusColumn
            // 
            logStatusColumn.Format = "s";
            logStatusColumn.FormatInfo = null;
            logStatusColumn.HeaderText = "St";
            logStatusColumn.MappingName = "LeakStatus";
            logStatusColumn.Width = 20;
            // 
            // logTimeColumn
            // 
            logTimeColumn.Format = "f";
            logTimeColumn.FormatInfo = null;
            logTimeColumn.HeaderText = "Time";
            logTimeColumn.MappingName = "TimeDate";
            logTimeColumn.Width = 120;
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.mitemMain);
            // 
            // mitemMain
            // 
            this.mitemMain.MenuItems.Add(this.mitemDBMaint);
            this.mitemMain.MenuItems.Add(this.mitemCreateCSV);
            this.mitemMain.MenuItems.Add(this.menuItem1);
            this.mitemMain.Text = "Menu";
            // 
            // mitemDBMaint
            // 
            this.mitemDBMaint.MenuItems.Add(this.subDeleteLogs);
            this.mitemDBMaint.MenuItems.Add(this.mitemDeleteSerial);
            this.mitemDBMaint.Text = "Database Maintenance";
            // 
            // subDeleteLogs
            // 
            this.subDeleteLogs.Text = "Delete Logs";
            this.subDeleteLogs.Click += new System.EventHandler(this.subDeleteLogs_Click);
            // 
            // mitemDeleteSerial
            // 
            this.mitemDeleteSerial.Text = "Delete Logs by Serial";
            this.mitemDeleteSerial.Click += new System.EventHandler(this.mitemDeleteSerial_Click);
            // 
            // mitemCreateCSV
            // 
            this.mitemCreateCSV.MenuItems.Add(this.mitemExportAll);
            this.mitemCreateCSV.MenuItems.Add(this.mitemSelectDMA);
            this.mitemCreateCSV.MenuItems.Add(this.mitemExportFiltered);
            this.mitemCreateCSV.Text = "Export Data";
            // 
            // mitemExportAll
            // 
            this.mitemExportAll.Text = "All";
            this.mitemExportAll.Click += new System.EventHandler(this.mitemExportAll_Click);
            // 
            // mitemSelectDMA
            // 
            this.mitemSelectDMA.Text = "Select DMA";
            this.mitemSelectDMA.Click += new System.EventHandler(this.mitemSelectDMA_Click);
            // 
            // mitemExportFiltered
            // 
            this.mitemExportFiltered.Text = "Filtered";
            this.mitemExportFiltered.Click += new System.EventHandler(this.mitemExportFiltered_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.MenuItems.Add(this.mitemPatrollerDownload);
            this.menuItem1.MenuItems.Add(this.mitemStopDownload);
            this.menuItem1.Text = "Patroller Download";
            // 
            // mitemPatrollerDownload
            // 
            this.mitemPatrollerDownload.Text = "Start";
            this.mitemPatrollerDownload.Click += new System.EventHandler(this.mitemPatrollerDownload_Click);
            // 
            // mitemStopDownload
            // 
            this.mitemStopDownload.Text = "Stop";
            this.mitemStopDownload.Click += new System.EventHandler(this.mitemStopDownload_Click);
            // 
            // tbSerialNumber
            // 
            this.tbSerialNumber.Location = new System.Drawing.Point(109, 17);
            this.tbSerialNumber.Name = "tbSerialNumber";
            this.tbSerialNumber.Size = new System.Drawing.Size(91, 21);
            this.tbSerialNumber.TabIndex = 2;
            this.tbSerialNumber.Validating += new System.ComponentModel.CancelEventHandler(this.tbSerialNumber_Validating);
            // 
            // cbSelectRecords
            // 
            this.cbSelectRecords.Location = new System.Drawing.Point(3, 17);
            this.cbSelectRecords.Name = "cbSelectRecords";
            this.cbSelectRecords.Size = new System.Drawing.Size(100, 22);
            this.cbSelectRecords.TabIndex = 1;
            this.cbSelectRecords.SelectedIndexChanged += new System.EventHandler(this.cbSelectRecords_SelectedIndexChanged);
            // 
            // lblParams
            // 
            this.lblParams.Location = new System.Drawing.Point(109, 1);
            this.lblParams.Name = "lblParams";
            this.lblParams.Size = new System.Drawing.Size(128, 12);
            this.lblParams.Text = "Parameters:";
            // 
            // lblMessage
            // 
            this.lblMessage.BackColor = System.Drawing.SystemColors.Info;
            this.lblMessage.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblMessage.Location = new System.Drawing.Point(0, 242);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(240, 26);
            // 
            // lblFilter
            // 
            this.lblFilter.Location = new System.Drawing.Point(3, 0);
            this.lblFilter.Name = "lblFilter";
            this.lblFilter.Size = new System.Drawing.Size(103, 13);
            this.lblFilter.Text = "Filter data:";
            // 
            // patroller2DataSet
            // 
            this.patroller2DataSet.DataSetName = "Patroller2DataSet";
            this.patroller2DataSet.Prefix = AppResource.Gen_Str_OK;
            this.patroller2DataSet.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // logBindingSource
            // 
            this.logBindingSource.DataMember = "Log";
            this.logBindingSource.DataSource = this.patroller2DataSet;
            // 
            // logTableAdapter
            // 
            this.logTableAdapter.ClearBeforeFill = true;
            // 
            // logDataGrid
            // 
            this.logDataGrid.BackgroundColor = System.Drawing.Color.FromArgb(128, 128, 128);
            this.logDataGrid.ContextMenu = this.cmDataAnalysis;
            this.logDataGrid.DataSource = this.logBindingSource;
            this.logDataGrid.Location = new System.Drawing.Point(0, 107);
            this.logDataGrid.Name = "logDataGrid";
            this.logDataGrid.RowHeadersVisible = false;
            this.logDataGrid.AllowSorting = false; // as on the handheld, whose grid does not sort: a header tap sorts in logDataGrid_MouseUp
            this.logDataGrid.Size = new System.Drawing.Size(240, 132);
            this.logDataGrid.TabIndex = 8;
            this.logDataGrid.MouseUp += new System.Windows.Forms.MouseEventHandler(this.logDataGrid_MouseUp);
            // 
            // cmDataAnalysis
            // 
            this.cmDataAnalysis.MenuItems.Add(this.mitemShowInfo);
            this.cmDataAnalysis.MenuItems.Add(this.cmitemDeleteSerial);
            // 
            // mitemShowInfo
            // 
            this.mitemShowInfo.Text = "Show Info";
            this.mitemShowInfo.Click += new System.EventHandler(this.mitemShowInfo_Click);
            // 
            // cmitemDeleteSerial
            // 
            this.cmitemDeleteSerial.Text = "Delete Logs";
            this.cmitemDeleteSerial.Click += new System.EventHandler(this.mitemDeleteSerial_Click);
            // 
            // logTableStyleDataGridTableStyle
            // 
            this.logTableStyleDataGridTableStyle.GridColumnStyles.Add(logSerialColumn);
            this.logTableStyleDataGridTableStyle.GridColumnStyles.Add(logLevelColumn);
            this.logTableStyleDataGridTableStyle.GridColumnStyles.Add(logSpreadColumn);
            this.logTableStyleDataGridTableStyle.GridColumnStyles.Add(logStatusColumn);
            this.logTableStyleDataGridTableStyle.GridColumnStyles.Add(logTimeColumn);
            this.logTableStyleDataGridTableStyle.MappingName = "Log";
            // 
            // dataGridFilterTableStyle
            // 
            this.dataGridFilterTableStyle.GridColumnStyles.Add(this.dataGridTextBoxSerialColumn);
            this.dataGridFilterTableStyle.GridColumnStyles.Add(this.dataGridTextBoxLevelColumn);
            this.dataGridFilterTableStyle.GridColumnStyles.Add(this.dataGridTextBoxSpreadColumn);
            this.dataGridFilterTableStyle.GridColumnStyles.Add(this.dataGridTextBoxStatusColumn);
            this.dataGridFilterTableStyle.GridColumnStyles.Add(this.dataGridTextBoxTimeColumn);
            this.dataGridFilterTableStyle.MappingName = "FilterTable";
            // 
            // dataGridTextBoxSerialColumn
            // 
            this.dataGridTextBoxSerialColumn.Format = "00000000";
            this.dataGridTextBoxSerialColumn.FormatInfo = null;
            this.dataGridTextBoxSerialColumn.HeaderText = "Serial";
            this.dataGridTextBoxSerialColumn.MappingName = "SerialNumber";
            this.dataGridTextBoxSerialColumn.Width = 60;
            // 
            // dataGridTextBoxLevelColumn
            // 
            this.dataGridTextBoxLevelColumn.Format = "d";
            this.dataGridTextBoxLevelColumn.FormatInfo = null;
            this.dataGridTextBoxLevelColumn.HeaderText = "Lv";
            this.dataGridTextBoxLevelColumn.MappingName = "Level";
            this.dataGridTextBoxLevelColumn.Width = 20;
            // 
            // dataGridTextBoxSpreadColumn
            // 
            this.dataGridTextBoxSpreadColumn.Format = "d";
            this.dataGridTextBoxSpreadColumn.FormatInfo = null;
            this.dataGridTextBoxSpreadColumn.HeaderText = "Sp";
            this.dataGridTextBoxSpreadColumn.MappingName = "Spread";
            this.dataGridTextBoxSpreadColumn.Width = 20;
            // 
            // dataGridTextBoxStatusColumn
            // 
            this.dataGridTextBoxStatusColumn.Format = "s";
            this.dataGridTextBoxStatusColumn.FormatInfo = null;
            this.dataGridTextBoxStatusColumn.HeaderText = "Lk";
            this.dataGridTextBoxStatusColumn.MappingName = "LeakStatus";
            this.dataGridTextBoxStatusColumn.Width = 20;
            // 
            // dataGridTextBoxTimeColumn
            // 
            this.dataGridTextBoxTimeColumn.Format = "f";
            this.dataGridTextBoxTimeColumn.FormatInfo = null;
            this.dataGridTextBoxTimeColumn.MappingName = "TimeDate";
            this.dataGridTextBoxTimeColumn.Width = 120;
            // 
            // dataGridTempTableStyle
            // 
            this.dataGridTempTableStyle.GridColumnStyles.Add(this.dataGridTextSerialColumn);
            this.dataGridTempTableStyle.GridColumnStyles.Add(this.dataGridTextLevelColumn);
            this.dataGridTempTableStyle.GridColumnStyles.Add(this.dataGridTextSpreadColumn);
            this.dataGridTempTableStyle.GridColumnStyles.Add(this.dataGridTextStatusColumn);
            this.dataGridTempTableStyle.GridColumnStyles.Add(this.dataGridTextTimeColumn);
            this.dataGridTempTableStyle.MappingName = "TempLogs";
            // 
            // dataGridTextSerialColumn
            // 
            this.dataGridTextSerialColumn.Format = "00000000";
            this.dataGridTextSerialColumn.FormatInfo = null;
            this.dataGridTextSerialColumn.HeaderText = "Serial";
            this.dataGridTextSerialColumn.MappingName = "SerialNumber";
            this.dataGridTextSerialColumn.Width = 60;
            // 
            // dataGridTextLevelColumn
            // 
            this.dataGridTextLevelColumn.Format = "d";
            this.dataGridTextLevelColumn.FormatInfo = null;
            this.dataGridTextLevelColumn.HeaderText = "Lv";
            this.dataGridTextLevelColumn.MappingName = "Level";
            this.dataGridTextLevelColumn.Width = 20;
            // 
            // dataGridTextSpreadColumn
            // 
            this.dataGridTextSpreadColumn.Format = "d";
            this.dataGridTextSpreadColumn.FormatInfo = null;
            this.dataGridTextSpreadColumn.HeaderText = "Sp";
            this.dataGridTextSpreadColumn.MappingName = "Spread";
            this.dataGridTextSpreadColumn.Width = 20;
            // 
            // dataGridTextStatusColumn
            // 
            this.dataGridTextStatusColumn.Format = "s";
            this.dataGridTextStatusColumn.FormatInfo = null;
            this.dataGridTextStatusColumn.HeaderText = "St";
            this.dataGridTextStatusColumn.MappingName = "LeakStatus";
            this.dataGridTextStatusColumn.Width = 20;
            // 
            // dataGridTextTimeColumn
            // 
            this.dataGridTextTimeColumn.Format = "f";
            this.dataGridTextTimeColumn.FormatInfo = null;
            this.dataGridTextTimeColumn.HeaderText = "Time";
            this.dataGridTextTimeColumn.MappingName = "TimeDate";
            this.dataGridTextTimeColumn.Width = 120;
            // 
            // dataGridMissedTableStyle
            // 
            this.dataGridMissedTableStyle.GridColumnStyles.Add(this.dataGridMissedSerialColumn);
            this.dataGridMissedTableStyle.GridColumnStyles.Add(this.dataGridMissedAddress1Column);
            this.dataGridMissedTableStyle.GridColumnStyles.Add(this.dataGridMissedAddress2Column);
            this.dataGridMissedTableStyle.GridColumnStyles.Add(this.dataGridMissedAddInfoColumn);
            this.dataGridMissedTableStyle.MappingName = "Missed";
            // added once named: Mono refuses a second table style with the same (empty) mapping name
            this.logDataGrid.TableStyles.Add(this.logTableStyleDataGridTableStyle);
            this.logDataGrid.TableStyles.Add(this.dataGridFilterTableStyle);
            this.logDataGrid.TableStyles.Add(this.dataGridTempTableStyle);
            this.logDataGrid.TableStyles.Add(this.dataGridMissedTableStyle);
            // 
            // dataGridMissedSerialColumn
            // 
            this.dataGridMissedSerialColumn.Format = "00000000";
            this.dataGridMissedSerialColumn.FormatInfo = null;
            this.dataGridMissedSerialColumn.HeaderText = "Serial";
            this.dataGridMissedSerialColumn.MappingName = "SerialNumber";
            this.dataGridMissedSerialColumn.Width = 60;
            // 
            // dataGridMissedAddress1Column
            // 
            this.dataGridMissedAddress1Column.Format = "s";
            this.dataGridMissedAddress1Column.FormatInfo = null;
            this.dataGridMissedAddress1Column.HeaderText = "Address1";
            this.dataGridMissedAddress1Column.MappingName = "Address1";
            this.dataGridMissedAddress1Column.NullText = "\" \"";
            // 
            // dataGridMissedAddress2Column
            // 
            this.dataGridMissedAddress2Column.Format = "s";
            this.dataGridMissedAddress2Column.FormatInfo = null;
            this.dataGridMissedAddress2Column.HeaderText = "Address2";
            this.dataGridMissedAddress2Column.MappingName = "Address2";
            this.dataGridMissedAddress2Column.NullText = "\" \"";
            // 
            // dataGridMissedAddInfoColumn
            // 
            this.dataGridMissedAddInfoColumn.Format = "s";
            this.dataGridMissedAddInfoColumn.FormatInfo = null;
            this.dataGridMissedAddInfoColumn.HeaderText = "Additional Info";
            this.dataGridMissedAddInfoColumn.MappingName = "AdditionalInfo";
            this.dataGridMissedAddInfoColumn.NullText = "\" \"";
            // 
            // btnGoFilter
            // 
            this.btnGoFilter.Location = new System.Drawing.Point(209, 17);
            this.btnGoFilter.Name = "btnGoFilter";
            this.btnGoFilter.Size = new System.Drawing.Size(23, 20);
            this.btnGoFilter.TabIndex = 12;
            this.btnGoFilter.Text = ">";
            this.btnGoFilter.Click += new System.EventHandler(this.btnGoFilter_Click);
            // 
            // areaBindingSource
            // 
            this.areaBindingSource.DataMember = "Area";
            this.areaBindingSource.DataSource = this.patroller2DataSet;
            // 
            // cbDMAFilterSelection
            // 
            this.cbDMAFilterSelection.DataSource = this.areaBindingSource;
            this.cbDMAFilterSelection.DisplayMember = "DMA";
            this.cbDMAFilterSelection.Location = new System.Drawing.Point(109, 17);
            this.cbDMAFilterSelection.Name = "cbDMAFilterSelection";
            this.cbDMAFilterSelection.Size = new System.Drawing.Size(123, 22);
            this.cbDMAFilterSelection.TabIndex = 13;
            this.cbDMAFilterSelection.ValueMember = "DMA";
            this.cbDMAFilterSelection.SelectedIndexChanged += new System.EventHandler(this.cbDMAFilterSelection_SelectedIndexChanged);
            // 
            // permalogBindingSource
            // 
            this.permalogBindingSource.DataMember = "Permalog";
            this.permalogBindingSource.DataSource = this.patroller2DataSet;
            // 
            // pbDownload
            // 
            this.pbDownload.Location = new System.Drawing.Point(38, 226);
            this.pbDownload.Name = "pbDownload";
            this.pbDownload.Size = new System.Drawing.Size(164, 11);
            this.pbDownload.Visible = false;
            // 
            // dtpSearchTime
            // 
            this.dtpSearchTime.CustomFormat = AppResource.Eng_CmdList_SetRadSig2khz;
            this.dtpSearchTime.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpSearchTime.Location = new System.Drawing.Point(109, 56);
            this.dtpSearchTime.Name = "dtpSearchTime";
            this.dtpSearchTime.Size = new System.Drawing.Size(84, 22);
            this.dtpSearchTime.TabIndex = 23;
            this.dtpSearchTime.Visible = false;
            // 
            // rbLeakOnly
            // 
            this.rbLeakOnly.Location = new System.Drawing.Point(3, 17);
            this.rbLeakOnly.Name = "rbLeakOnly";
            this.rbLeakOnly.Size = new System.Drawing.Size(100, 20);
            this.rbLeakOnly.TabIndex = 28;
            this.rbLeakOnly.Text = "Leak only";
            this.rbLeakOnly.Visible = false;
            this.rbLeakOnly.CheckedChanged += new System.EventHandler(this.rbLeakOnly_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.rbShowAllDMA);
            this.panel1.Controls.Add(this.rbLeakByDate);
            this.panel1.Controls.Add(this.rbLeakOnly);
            this.panel1.Location = new System.Drawing.Point(3, 41);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(116, 69);
            // 
            // rbShowAllDMA
            // 
            this.rbShowAllDMA.Location = new System.Drawing.Point(3, -1);
            this.rbShowAllDMA.Name = "rbShowAllDMA";
            this.rbShowAllDMA.Size = new System.Drawing.Size(100, 20);
            this.rbShowAllDMA.TabIndex = 30;
            this.rbShowAllDMA.Text = "All";
            this.rbShowAllDMA.Visible = false;
            this.rbShowAllDMA.CheckedChanged += new System.EventHandler(this.rbShowAllDMA_CheckedChanged);
            // 
            // rbLeakByDate
            // 
            this.rbLeakByDate.Location = new System.Drawing.Point(3, 39);
            this.rbLeakByDate.Name = "rbLeakByDate";
            this.rbLeakByDate.Size = new System.Drawing.Size(226, 21);
            this.rbLeakByDate.TabIndex = 29;
            this.rbLeakByDate.Text = "Leak by date";
            this.rbLeakByDate.Visible = false;
            this.rbLeakByDate.CheckedChanged += new System.EventHandler(this.rbLeakByDate_CheckedChanged);
            // 
            // lblSelectDate
            // 
            this.lblSelectDate.Location = new System.Drawing.Point(109, 39);
            this.lblSelectDate.Name = "lblSelectDate";
            this.lblSelectDate.Size = new System.Drawing.Size(128, 16);
            this.lblSelectDate.Text = "Select date:";
            this.lblSelectDate.Visible = false;
            // 
            // btnFilterTwo
            // 
            this.btnFilterTwo.Location = new System.Drawing.Point(209, 58);
            this.btnFilterTwo.Name = "btnFilterTwo";
            this.btnFilterTwo.Size = new System.Drawing.Size(23, 20);
            this.btnFilterTwo.TabIndex = 28;
            this.btnFilterTwo.Text = ">";
            this.btnFilterTwo.Visible = false;
            this.btnFilterTwo.Click += new System.EventHandler(this.btnFilterTwo_Click);
            // 
            // frmDatabase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.btnFilterTwo);
            this.Controls.Add(this.lblSelectDate);
            this.Controls.Add(this.dtpSearchTime);
            this.Controls.Add(this.pbDownload);
            this.Controls.Add(this.cbDMAFilterSelection);
            this.Controls.Add(this.btnGoFilter);
            this.Controls.Add(this.logDataGrid);
            this.Controls.Add(this.lblFilter);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.lblParams);
            this.Controls.Add(this.tbSerialNumber);
            this.Controls.Add(this.cbSelectRecords);
            this.Controls.Add(this.panel1);
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "frmDatabase";
            this.Text = "Database";
            this.Deactivate += new System.EventHandler(this.frmDatabase_Deactivate);
            this.Activated += new System.EventHandler(this.frmDatabase_Activated);
            this.Load += new System.EventHandler(this.frmDatabase_Activated); // Mono raises no Activated without a window manager
            ((System.ComponentModel.ISupportInitialize)(this.patroller2DataSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.logBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.areaBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.permalogBindingSource)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
