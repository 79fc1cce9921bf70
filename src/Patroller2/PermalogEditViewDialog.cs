using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using GeoFramework.Gps;

namespace Patroller2
{
    /// <summary>
    /// Edits the serial number, DMA, location, addresses and additional info of one Permalog.
    /// </summary>
    public partial class PermalogEditViewDialog : Form
    {
        /// <summary>
        /// One dialog is kept and rebound on every Instance call. It is created again only after it
        /// has been disposed.
        /// </summary>
        private static PermalogEditViewDialog defaultInstance;

        private Boolean _bNewDeployEntry = false;

        private PermalogEditViewDialog()
        {
            InitializeComponent();

            this.mitemOK.Text = CResourceHandler.Instance.NameText("Gen_Str_OK");
            this.mitemCancel.Text = CResourceHandler.Instance.NameText("Gen_Str_Cancel");
            this.lblSerial.Text = CResourceHandler.Instance.NameText("Dep_Grid_Col_0_Header");
            this.lblDMA.Text = CResourceHandler.Instance.NameText("Dep_Grid_Col_1_Header");
            this.lblAddress1.Text = CResourceHandler.Instance.NameText("Dep_Grid_Col_2_Header");
            this.lblAddress2.Text = CResourceHandler.Instance.NameText("Dep_Grid_Col_3_Header");
            this.lblLocation.Text = CResourceHandler.Instance.NameText("Dep_Grid_Col_4_Header");
            this.lblAdditionalInfo.Text = CResourceHandler.Instance.NameText("Dep_Grid_Col_5_Header");
            this.lblTimeDate.Text = CResourceHandler.Instance.NameText("Dep_Grid_Col_6_Header");
        }

        /// <summary>
        /// The dialog, bound to the current row of the binding source.
        /// </summary>
        /// <param name="bindingSource">The loggers, positioned on the row to edit.</param>
        public static PermalogEditViewDialog Instance(BindingSource bindingSource)
        {
            if (defaultInstance == null || defaultInstance.IsDisposed)
            {
                defaultInstance = new PermalogEditViewDialog();
            }
            defaultInstance.Text = CResourceHandler.Instance.NameText("Dep_Form_Hdr");
            // Instance always clears the new-deploy flag. A caller wanting a new entry must set it
            // after Instance returns, once the row is bound.
            defaultInstance.SetStatusFlagForNewDeployEntry(false);

            // the list itself: under Mono a BindingSource over a BindingSource keeps a position whose row has gone
            defaultInstance.permalogBindingSource.DataSource = bindingSource.List;
            // Position is set only after DataSource, which rebinds the source; this order keeps
            // the chosen row current.
            defaultInstance.permalogBindingSource.Position = bindingSource.Position;

            // the row keeps its values until OK ends the edit or Cancel cancels it
            DataRowView row = defaultInstance.permalogBindingSource.Current as DataRowView;
            if (row != null)
            {
                // BeginEdit is what lets Cancel, or closing without OK, restore the row's earlier
                // values.
                row.BeginEdit();
            }

            // the serial shows with its leading zero, and the DMA is one of the areas
            defaultInstance.tbSerial.Text = (row == null || row["SerialNumber"] is DBNull) ? "" : ((long)row["SerialNumber"]).ToString("00000000");
            defaultInstance.cbDMA.Items.Clear();
            foreach (Patroller2DataSet.AreaRow area in CDatabase.Instance.GetDmas())
            {
                defaultInstance.cbDMA.Items.Add(area.DMA);
            }
            // A DMA not among the areas gives -1 and no selection; OK then leaves the stored DMA
            // unchanged.
            defaultInstance.cbDMA.SelectedIndex = (row == null) ? -1 : defaultInstance.cbDMA.Items.IndexOf(row["DMA"].ToString());
            return defaultInstance;
        }

        /// <summary>
        /// Marks the row as a logger being deployed now: it is dated now and, when GPS deployment
        /// is on, its Address2 follows the GPS position while the dialog is open.
        /// </summary>
        /// <param name="newDeployEntry">True for a new deploy entry.</param>
        public void SetStatusFlagForNewDeployEntry(bool newDeployEntry)
        {
            _bNewDeployEntry = newDeployEntry;
            if (_bNewDeployEntry == false)
            {
                return;
            }

            DataRowView row = this.permalogBindingSource.Current as DataRowView;
            if (row != null)
            {
                // ResetCurrentItem makes the bound TimeDate label show the new time at once.
                row["TimeDate"] = DateTime.Now;
                this.permalogBindingSource.ResetCurrentItem();
            }
            if (CConfigPersisted.GPSDeploy == true)
            {
                // Removing before adding keeps a single subscription, since handlers for the same
                // method and instance compare equal.
                GPSInterface.GPSSingleton.gpsEvent -= new GPSEventHandler(this.GPSSingleton_gpsEvent); // once, however often it is set
                GPSInterface.GPSSingleton.gpsEvent += new GPSEventHandler(this.GPSSingleton_gpsEvent);
            }
        }

        private void GPSSingleton_gpsEvent(object sender, InterpreterEventArgs e)
        {
            // The event may arrive on another thread, so the update is posted to the UI thread.
            // BeginInvoke needs a window handle.
            if (e.eventType == EventType.PositionInfo && this.IsHandleCreated)
            {
                this.BeginInvoke(new gpsMessageHandler(UpdateGpsInfo), new object[] { e });
            }
        }

        private delegate void gpsMessageHandler(InterpreterEventArgs e);

        private void UpdateGpsInfo(InterpreterEventArgs e)
        {
            // A posted update can run after Closing has cleared the flag, so the flag is checked
            // again here.
            if (_bNewDeployEntry == true)
            {
                this.tbAddress2.Text = e.message; // "lat/long", as Lift & Shift stores it
            }
        }

        private void mitemOK_Click(object sender, EventArgs e)
        {
            // CUtility tells the user what is wrong with the serial
            if (CUtility.Instance.ValidSerialNumber(this.tbSerial.Text) == false)
            {
                // Returning leaves the dialog open with the edit still pending.
                return;
            }
            try
            {
                DataRowView row = (DataRowView)this.permalogBindingSource.Current;
                // no serial is no logger: the key column then refuses it
                row["SerialNumber"] = (this.tbSerial.Text.Length == 0) ? (object)DBNull.Value : Convert.ToInt64(this.tbSerial.Text);
                if (this.cbDMA.SelectedItem != null)
                {
                    row["DMA"] = this.cbDMA.SelectedItem;
                }
                // EndEdit is where a duplicate or empty serial is refused. DialogResult is set
                // only once it succeeds, so the dialog stays open on error.
                this.permalogBindingSource.EndEdit();
                this.DialogResult = DialogResult.OK;
            }
            catch (DataException ex)
            {
                // the serial number is the key of the logger: it may be neither empty nor one that exists
                MessageBox.Show(ex.Message);
            }
        }

        private void mitemCancel_Click(object sender, EventArgs e)
        {
            this.permalogBindingSource.CancelEdit();
            this.DialogResult = DialogResult.Cancel;
        }

        private void PermalogEditViewDialog_Closing(object sender, CancelEventArgs e)
        {
            // Closing by any route but OK drops the pending edit; after OK the edit has already
            // ended.
            if (this.DialogResult != DialogResult.OK)
            {
                this.permalogBindingSource.CancelEdit();
            }
            _bNewDeployEntry = false;
            // Unsubscribing stops the shared GPS object from calling into this form, or holding
            // it, after it closes.
            GPSInterface.GPSSingleton.gpsEvent -= new GPSEventHandler(this.GPSSingleton_gpsEvent);
        }
    }
}
