/*
 * Shows Permalog rows from the shared dataset in a grid and lets the user filter them by DMA or
 * serial number, add a new entry, or open a summary of the selected row. Each time the form is
 * activated it reloads the dataset, points both binding sources at the fresh tables and reapplies
 * the radio-button filter. Load and Activated also check the link to the interface unit and may
 * start GPS or a connection attempt. Connection events arrive through BeginInvoke to update the
 * menu check mark. Closing saves Permalog changes, unsubscribes from those events and stops GPS.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using Microsoft.WindowsCE.Forms;

using GeoFramework.Gps;

namespace Patroller2
{
    public partial class frmDeploy : Form
    {
        /// <summary>
        /// Makes the no-connection warning in Activated appear once per spell of disconnection; it
        /// is set back to true when Activated sees a connection or when Closing saves successfully.
        /// </summary>
        private Boolean _bShowFailureToConnect = true;

        public frmDeploy()
        {
            InitializeComponent();
            ((TableBindingSource)permalogBindingSource).Grid = permalogDataGrid;

            this.lblArea.Text = CResourceHandler.Instance.NameText("Dep_Lbl_Area");
            this.lblCount.Text = CResourceHandler.Instance.NameText("Deploy_Count_lbl_Str");
            this.mitemNew.Text = CResourceHandler.Instance.NameText("Gen_Str_New");
            this.mItemMenu.Text = CResourceHandler.Instance.NameText("LS_Options_Str");
            this.Text = CResourceHandler.Instance.NameText("Dep_Form_Hdr");
            this.mItemConnect.Text = CResourceHandler.Instance.NameText("Deploy_Connect_Str");

            // grid headers
            this.permalogDataGrid.TableStyles[0].GridColumnStyles[0].HeaderText = CResourceHandler.Instance.NameText("Dep_Grid_Col_0_Header");
            // Indexes follow the order in which the designer adds columns to the table style, not
            // the column variable numbers: 0 SerialNumber, 1 DMA, 2 Address1, 3 Address2, 4
            // Location, 5 AdditionalInfo, 6 TimeDate.
            this.permalogDataGrid.TableStyles[0].GridColumnStyles[1].HeaderText = CResourceHandler.Instance.NameText("Dep_Grid_Col_1_Header");
            this.permalogDataGrid.TableStyles[0].GridColumnStyles[2].HeaderText = CResourceHandler.Instance.NameText("Dep_Grid_Col_2_Header");
            this.permalogDataGrid.TableStyles[0].GridColumnStyles[3].HeaderText = CResourceHandler.Instance.NameText("Dep_Grid_Col_3_Header");
            this.permalogDataGrid.TableStyles[0].GridColumnStyles[4].HeaderText = CResourceHandler.Instance.NameText("Dep_Grid_Col_4_Header");
            this.permalogDataGrid.TableStyles[0].GridColumnStyles[5].HeaderText = CResourceHandler.Instance.NameText("Dep_Grid_Col_5_Header");
            this.permalogDataGrid.TableStyles[0].GridColumnStyles[6].HeaderText = CResourceHandler.Instance.NameText("Dep_Grid_Col_6_Header");
            // Radio Buttons
            this.rbAll.Text = CResourceHandler.Instance.NameText("DB_CBItem_All");
            this.rbDMA.Text = CResourceHandler.Instance.NameText("DMA_Col");
            this.rbSerial.Text = CResourceHandler.Instance.NameText("DB_LogGrid_Serial_Header");

            // Only the first four columns get widths, 55+50+50+50 = 205 of the 240-pixel grid; the
            // rest keep their default widths and are reached by scrolling.
            this.permalogDataGrid.TableStyles[0].GridColumnStyles[0].Width = 55;//serial
            this.permalogDataGrid.TableStyles[0].GridColumnStyles[1].Width = 50;//dma
            this.permalogDataGrid.TableStyles[0].GridColumnStyles[2].Width = 50;
            this.permalogDataGrid.TableStyles[0].GridColumnStyles[3].Width = 50;

            // Removed again in the finally block of frmDeploy_Closing; the handler may be raised
            // off the UI thread, so it defers its work with BeginInvoke.
            CMessageInterface.Instance.connectionEvent += ConnectionEvent;
        }

        private void frmDeploy_Load(object sender, EventArgs e)
        {
            this.frmDeploy_Activated(sender, e); // Mono raises no Activated without a window manager (and its grid keeps the columns it first bound)
            // GPS is started only when the persisted setting asks for it; the notification is
            // shown only if initialisation reports success.
            if (CConfigPersisted.GPSDeploy == true)
            {
                GPSInterface.GPSSingleton.StartGPS(false);
                if (GPSInterface.GPSSingleton.b_GPSInitialised == true)
                {
                    noteDeploy.Caption = CResourceHandler.Instance.NameText("Dep_Form_Hdr");
                    noteDeploy.InitialDuration = 30;
                    noteDeploy.Text = CResourceHandler.Instance.NameText("Deploy_GPSStarting_Str");
                    noteDeploy.Visible = true;
                }
            }

            // When already connected there is nothing more to do, so the auto-connect branch below
            // is skipped.
            if (CMessageInterface.Instance.ConnectionStatus)
            {
                mItemConnect.Checked = true;
                return;
            }
            if (CConfigPersisted.DeploySetPplusRTCOnDeploy == true)
            {
                if (CMessageInterface.Instance.ConnectionStatus == true)
                {
                    mItemConnect.Checked = true;
                    return;
                }
                else
                {
                    // Clearing the once-flag lets Connect make its attempt, because Connect does
                    // nothing while the flag is set.
                    mItemConnect.Checked = false;
                    this._bBTConnectTriedOnce = false;
                    Connect();
                }
            }
            else
            {
                mItemConnect.Checked = false;
            }
        }

        private void newMenuItemMenuItem_Click(object sender, EventArgs e)
        {
            permalogBindingSource.Position = permalogBindingSource.IndexOf(permalogBindingSource.AddNew()); // Mono's AddNew does not move to the new row

            // The dialog receives the binding source positioned on the row just added, so it edits
            // that new row.
            PermalogEditViewDialog editDialog = PermalogEditViewDialog.Instance(permalogBindingSource);
            editDialog.SetStatusFlagForNewDeployEntry(true);
            editDialog.Text = CResourceHandler.Instance.NameText("Deploy_NewPermalog");
            editDialog.ShowDialog();
            DeployScreenRadioButtonCheckStateFunction(); // Mono raises no Activated when the dialog closes
        }

        private void frmDeploy_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // Writes pending Permalog changes from the dataset instance loaded by the last
                // Activated call.
                permalogTableAdapter.Update(patroller2DataSet);
                _bShowFailureToConnect = true;
            }
            catch (SqlCeException sqlCeSpel)
            {
                MessageBox.Show(CResourceHandler.Instance.NameText("Dep_Error") + sqlCeSpel.Message);
            }
            finally
            {
                // The finally block runs whether or not the save throws, so the event handler is
                // always removed and GPS stopped; a save error does not cancel the close.
                CMessageInterface.Instance.connectionEvent -= ConnectionEvent;
                if (GPSInterface.GPSSingleton.GpsState != ExecutionState.Stopped)
                {
                    GPSInterface.GPSSingleton.StopGPS();
                }
            }
        }

        private void permalogDataGrid_Click(object sender, EventArgs e)
        {
            // The summary dialog is opened only when the grid shows rows; it works from the
            // binding source's current row.
            if (this.permalogDataGrid.VisibleRowCount > 0)
            {
                PermalogSummaryViewDialog.Instance(permalogBindingSource).ShowDialog();
            }
        }

        private void cbArea_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Single quotes are doubled so the text stays a valid filter literal, e.g. O'Neil
            // becomes DMA='O''Neil'.
            string filterExpression = "DMA='" + cbArea.Text.Replace("'", "''") + "'";

            permalogBindingSource.Filter = filterExpression;


            // Count is the number of rows after filtering; "d" prints it as a plain integer.
            lblLoggerCount.Text = permalogBindingSource.Count.ToString("d");
            permalogDataGrid.Invalidate(); // Mono's DataGrid does not repaint when a filter brings rows back
        }

        private void btnShowAll_Click(object sender, EventArgs e)
        {
            // Applies the filter for the checked mode without touching control visibility; in
            // Serial mode this button is what applies typed text.
            RadioButtonFilterFunction();
            permalogDataGrid.Invalidate();

        }

        private void frmDeploy_Activated(object sender, EventArgs e)
        {
            // Reloading on every activation lets rows changed in the edit or summary dialogs show
            // when the form comes back into focus.
            patroller2DataSet = Patroller2DataSet.GetPatrollerData();

            areaBindingSource.DataSource = patroller2DataSet.Area;
            permalogBindingSource.DataSource = patroller2DataSet.Permalog;
            DeployScreenRadioButtonCheckStateFunction();

            // Lets connect
            if (CConfigPersisted.DeploySetPplusRTCOnDeploy == true)
            {
                mItemConnect.Enabled = true;
                if (CMessageInterface.Instance.ConnectionStatus == true)
                {
                    mItemConnect.Checked = true;
                    _bShowFailureToConnect = true;
                }
                else
                {
                    mItemConnect.Checked = false;
                    // The flag is cleared before the box is shown, so later activations while
                    // still disconnected do not warn again.
                    if (_bShowFailureToConnect == true)
                    {
                        _bShowFailureToConnect = false;
                        MessageBox.Show(CResourceHandler.Instance.NameText("Deploy_SetPermalogRTCOnDeploy_NoConnection_Str"),
                                            CResourceHandler.Instance.NameText("Dep_Form_Hdr"),
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Warning,
                                            MessageBoxDefaultButton.Button1);
                    }
                }
            }
            else
            {
                // With the option off, manual connection from the menu is not offered.
                mItemConnect.Enabled = false;
            }
        }

        private void frmDeploy_Deactivate(object sender, EventArgs e)
        {
        }

        private void rbDMA_CheckedChanged(object sender, System.EventArgs e)
        {
            DeployScreenRadioButtonCheckStateFunction();
            permalogDataGrid.Invalidate();
        }

        /// <summary>
        /// Changes only the filter, unlike DeployScreenRadioButtonCheckStateFunction, which also
        /// sets visibility and the count label.
        /// </summary>
        private void RadioButtonFilterFunction()
        {
            if (rbAll.Checked)
            {
                permalogBindingSource.RemoveFilter();
                return;
            }

            if (rbDMA.Checked)
            {
                string filterExpression = "DMA='" + cbArea.Text.Replace("'", "''") + "'";
                permalogBindingSource.Filter = filterExpression;
                return;
            }

            if (rbSerial.Checked)
            {
                if (tbSerial.Text.Length != 0)
                {
                    if (CUtility.Instance.ValidSerialNumber(tbSerial.Text) == true)
                    {
                        string filterExpression = "SerialNumber='" + tbSerial.Text.Replace("'", "''") + "'";
                        permalogBindingSource.Filter = filterExpression;
                    }
                }
            }
        }

        /// <summary>
        /// Sets which input controls are visible for the checked mode and applies its filter; the
        /// count label is refreshed only for All and DMA. If no radio button is checked, nothing
        /// changes.
        /// </summary>
        private void DeployScreenRadioButtonCheckStateFunction()
        {
            if (rbAll.Checked)
            {
                permalogBindingSource.RemoveFilter();

                // Hiding all other controls
                cbArea.Visible = false; // Hide Combobox
                tbSerial.Visible = false; // Hide TextBox
                btnShowAll.Visible = false; // Hide Search Button
                lblCount.Visible = true; // Showing Text Label
                lblLoggerCount.Visible = true;
                lblLoggerCount.Text = permalogBindingSource.Count.ToString("d");
                return;
            }

            if (rbDMA.Checked)
            {
                // DMA GUI Setup
                cbArea.Visible = true;   // Reveal ComboBox
                tbSerial.Visible = false; // Hide texbox 
                btnShowAll.Visible = false; // Hide Search Button
                lblCount.Visible = true; // Showing Text Label
                lblLoggerCount.Visible = true;

                string filterExpression = "DMA='" + cbArea.Text.Replace("'", "''") + "'";
                permalogBindingSource.Filter = filterExpression;
                lblLoggerCount.Text = permalogBindingSource.Count.ToString("d"); 
                return;
            }

            if (rbSerial.Checked)
            {
                // Serial Nunmber GUI Setup
                cbArea.Visible = false; // Hide Combobox
                tbSerial.Visible = true; // Reveal TextBox
                btnShowAll.Visible = true; // Reval Search Button
                lblCount.Visible = false; // Hide Count Label
                lblLoggerCount.Visible = false;

                // An empty or invalid serial leaves the earlier filter in place; for example,
                // switching from DMA to Serial with an empty box keeps the DMA filter active.
                if (tbSerial.Text.Length != 0)
                {
                    if (CUtility.Instance.ValidSerialNumber(tbSerial.Text) == true)
                    {
                        string filterExpression = "SerialNumber='" + tbSerial.Text.Replace("'", "''") + "'";
                        permalogBindingSource.Filter = filterExpression;
                    }
                }
            }
        }

        /// <summary>
        /// BeginInvoke queues UpdateConnectionStatus on the form's UI thread and returns at once,
        /// so the thread raising the event is not blocked.
        /// </summary>
        private void ConnectionEvent(object sender, ConnectionEventArgs args)
        {
            this.BeginInvoke(new ConnectionHandler(UpdateConnectionStatus), new object[] { args });
        }

        /// <summary>
        /// Mirrors the reported status in the Connect menu item's check mark.
        /// </summary>
        public void UpdateConnectionStatus(ConnectionEventArgs args)
        {
            if (args.status == true)
            {
                mItemConnect.Checked = true;
            }
            else
            {
                mItemConnect.Checked = false;
            }
        }

        private delegate void ConnectionHandler(ConnectionEventArgs args);

        /// <summary>
        /// Lets Connect make at most one attempt until a caller resets it; both callers reset it
        /// just before calling Connect.
        /// </summary>
        Boolean _bBTConnectTriedOnce = false;
        /// <summary>
        /// Connect runs synchronously, so the status is read straight after it; a later
        /// ConnectionEvent can still change the check mark.
        /// </summary>
        private void mItemConnect_Click(object sender, EventArgs e)
        {
            _bBTConnectTriedOnce = false;

            Connect();
            if (CMessageInterface.Instance.ConnectionStatus == true)   
            {
                mItemConnect.Checked = true;
                return;
            }
            mItemConnect.Checked = false;
        }

        /// <summary>
        /// errorInfo is passed by reference for CMessageInterface.Connect to fill in.
        /// </summary>
        private void Connect()
        {
            if (this._bBTConnectTriedOnce == false)
            {
                this._bBTConnectTriedOnce = true;
                string errorInfo = "";
                CMessageInterface.Instance.Connect(ref errorInfo);
            }
        }
    }
}
