using System;
using System.Windows.Forms;

namespace Patroller2
{
    /// <summary>
    /// Exports the logs of one DMA to a CSV file (Data Analysis "Select DMA", and the main menu's DMA export),
    /// all of the readings or only the latest one of each logger.
    /// </summary>
    public partial class FormDataExport : Form
    {
        /// <summary>
        /// Replaces the designer captions with localised texts; the title and the Export menu item
        /// share one resource key.
        /// </summary>
        public FormDataExport()
        {
            InitializeComponent();

            this.Text = CResourceHandler.Instance.NameText("L_S_Menu_ExportData_Str");
            this.lblDMA.Text = CResourceHandler.Instance.NameText("DB_Menu_SelectDMA_Str");
            this.chkLatestOnly.Text = CResourceHandler.Instance.NameText("P4_Latest_Str");
            this.mitemExport.Text = CResourceHandler.Instance.NameText("L_S_Menu_ExportData_Str");
            this.mitemClose.Text = CResourceHandler.Instance.NameText("Close_button_str");
        }

        private void FormDataExport_Load(object sender, EventArgs e)
        {
            // An empty DMA table only shows a notice, so the form stays open with nothing to
            // export.
            cbDMA.DataSource = CDatabase.Instance.GetDmas();
            if (cbDMA.Items.Count == 0)
            {
                MessageBox.Show(CResourceHandler.Instance.NameText("L_S_NoAvailDMA_Str"));
            }
        }

        private void mitemExport_Click(object sender, EventArgs e)
        {
            // Also -1 when the table is empty.
            if (cbDMA.SelectedIndex == -1)
            {
                MessageBox.Show(CResourceHandler.Instance.NameText("L_S_Pls_SelDMA_Str"));
                return;
            }
            // A null exclusion list exports every logger of the DMA.
            CDatabase.Instance.DMAToCSV_FastPatrolAndLiftShift(cbDMA.SelectedValue.ToString(), null, chkLatestOnly.Checked, false);
        }

        private void mitemClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
