using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace Patroller2
{
    /// <summary>
    /// Edits the DMA, grid reference and post code of one area.
    /// </summary>
    public partial class AreaEditViewDialog : Form
    {
        /// <summary>
        /// One shared dialog, reused across calls and recreated only once it has been disposed.
        /// </summary>
        private static AreaEditViewDialog defaultInstance;

        private AreaEditViewDialog()
        {
            InitializeComponent();

            this.mitemOK.Text = CResourceHandler.Instance.NameText("Gen_Str_OK");
            this.mitemCancel.Text = CResourceHandler.Instance.NameText("Gen_Str_Cancel");
            this.lblDMA.Text = CResourceHandler.Instance.NameText("DMA_Col");
            this.lblGridRef.Text = CResourceHandler.Instance.NameText("DMA_Grid_Ref_Col");
            this.lblPostCode.Text = CResourceHandler.Instance.NameText("DMA_Grid_Post_Code");
            // Hooked up after InitializeComponent, because that is where the Text binding this
            // looks up is created.
            this.tbDMA.DataBindings["Text"].Parse += new ConvertEventHandler(this.tbDMA_Parse);
        }

        /// <summary>
        /// The dialog, bound to the current row of the binding source.
        /// </summary>
        /// <param name="bindingSource">The areas, positioned on the row to edit.</param>
        public static AreaEditViewDialog Instance(BindingSource bindingSource)
        {
            if (defaultInstance == null || defaultInstance.IsDisposed)
            {
                defaultInstance = new AreaEditViewDialog();
            }
            defaultInstance.Text = CResourceHandler.Instance.NameText("DMASetup_Icon_Text");
            // the list itself: under Mono a BindingSource over a BindingSource keeps a position whose row has gone
            defaultInstance.areaBindingSource.DataSource = bindingSource.List;
            // Uses the same index in the same list, so the dialog edits the row the caller has
            // selected.
            defaultInstance.areaBindingSource.Position = bindingSource.Position;

            // the row keeps its values until OK ends the edit or Cancel cancels it
            IEditableObject row = defaultInstance.areaBindingSource.Current as IEditableObject;
            if (row != null)
            {
                row.BeginEdit();
            }
            return defaultInstance;
        }

        /// <summary>
        /// Because the binding updates OnPropertyChanged, this runs on every change of the text,
        /// not only when leaving the box.
        /// </summary>
        private void tbDMA_Parse(object sender, ConvertEventArgs e)
        {
            // no name is no DMA: the key column then refuses it
            if ("".Equals(e.Value))
            {
                e.Value = DBNull.Value;
            }
        }

        private void mitemOK_Click(object sender, EventArgs e)
        {
            try
            {
                this.areaBindingSource.EndEdit();
                // Set only after EndEdit succeeds. On a DataException the dialog stays open and
                // the edit is still pending.
                this.DialogResult = DialogResult.OK;
            }
            catch (DataException ex)
            {
                // the DMA is the key of the area: it may be neither empty nor one that exists
                MessageBox.Show(ex.Message);
            }
        }

        private void mitemCancel_Click(object sender, EventArgs e)
        {
            // Restores the values held since BeginEdit was called in Instance.
            this.areaBindingSource.CancelEdit();
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
