using System;
using System.Windows.Forms;

namespace Patroller2
{
    /// <summary>
    /// Shows the DMA, grid reference and post code of one area; Edit changes them.
    /// </summary>
    public partial class AreaSummaryViewDialog : Form
    {
        /// <summary>
        /// One dialog is kept and rebound on each Instance call, so its controls and bindings
        /// outlive a single showing.
        /// </summary>
        private static AreaSummaryViewDialog defaultInstance;

        private AreaSummaryViewDialog()
        {
            InitializeComponent();

            this.Text = CResourceHandler.Instance.NameText("DMASetup_Icon_Text");
            this.mitemOK.Text = CResourceHandler.Instance.NameText("Gen_Str_OK");
            this.mitemEdit.Text = CResourceHandler.Instance.NameText("Gen_Str_Edit");
            this.lblDMA.Text = CResourceHandler.Instance.NameText("DMA_Col");
            this.lblGridRef.Text = CResourceHandler.Instance.NameText("DMA_Grid_Ref_Col");
            this.lblPostCode.Text = CResourceHandler.Instance.NameText("DMA_Grid_Post_Code");
        }

        /// <summary>
        /// The dialog, bound to the current row of the binding source.
        /// </summary>
        /// <param name="bindingSource">The areas, positioned on the row to show.</param>
        public static AreaSummaryViewDialog Instance(BindingSource bindingSource)
        {
            // A disposed form cannot be shown again, so a new one is built only in that case;
            // otherwise the same form is reused.
            if (defaultInstance == null || defaultInstance.IsDisposed)
            {
                defaultInstance = new AreaSummaryViewDialog();
            }
            // the list itself: under Mono a BindingSource over a BindingSource keeps a position whose row has gone
            defaultInstance.areaBindingSource.DataSource = bindingSource.List;
            // The position is copied after the DataSource is assigned, because the assignment
            // rebinds to the new list from its start.
            defaultInstance.areaBindingSource.Position = bindingSource.Position;
            return defaultInstance;
        }

        private void mitemOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        private void mitemEdit_Click(object sender, EventArgs e)
        {
            // The edit dialog gets this binding source, so it works on the same row that this
            // dialog shows.
            AreaEditViewDialog.Instance(this.areaBindingSource).ShowDialog();
            this.areaBindingSource.ResetBindings(false); // Mono's bindings show a changed row again only on a reset
        }
    }
}
