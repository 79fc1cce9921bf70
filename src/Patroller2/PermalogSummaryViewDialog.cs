using System;
using System.Windows.Forms;

namespace Patroller2
{
    /// <summary>
    /// Shows where one Permalog is deployed; Edit changes it.
    /// </summary>
    public partial class PermalogSummaryViewDialog : Form
    {
        private static PermalogSummaryViewDialog defaultInstance;

        private PermalogSummaryViewDialog()
        {
            InitializeComponent();

            this.Text = CResourceHandler.Instance.NameText("DB_Deploy_Info_Str");
            this.mitemOK.Text = CResourceHandler.Instance.NameText("Gen_Str_OK");
            this.mitemEdit.Text = CResourceHandler.Instance.NameText("Gen_Str_Edit");
            this.lblSerial.Text = CResourceHandler.Instance.NameText("PermViewDlg_Serial");
            this.lblDMA.Text = CResourceHandler.Instance.NameText("PermViewDlg_DMA");
            this.lblAddress1.Text = CResourceHandler.Instance.NameText("PermViewDlg_Addr1");
            this.lblAddress2.Text = CResourceHandler.Instance.NameText("PermViewDlg_Addr2");
            this.lblLocation.Text = CResourceHandler.Instance.NameText("PermViewDlg_Loc");
            this.lblAdditionalInfo.Text = CResourceHandler.Instance.NameText("Dep_Grid_Col_5_Header");
            this.lblTimeDate.Text = CResourceHandler.Instance.NameText("Dep_Grid_Col_6_Header");
            // The binding is created in InitializeComponent with formatting on, so the handler can
            // only be attached after it.
            this.lblSerialValue.DataBindings["Text"].Format += new ConvertEventHandler(this.lblSerialValue_Format);
        }

        /// <summary>
        /// The dialog, bound to the current row of the binding source.
        /// </summary>
        /// <param name="bindingSource">The loggers, positioned on the row to show.</param>
        public static PermalogSummaryViewDialog Instance(BindingSource bindingSource)
        {
            // One dialog is kept and reused. A new one is built only when there is none yet or the
            // last one was disposed.
            if (defaultInstance == null || defaultInstance.IsDisposed)
            {
                defaultInstance = new PermalogSummaryViewDialog();
            }
            // the list itself: under Mono a BindingSource over a BindingSource keeps a position whose row has gone
            defaultInstance.permalogBindingSource.DataSource = bindingSource.List;
            // This is set after the list, so the position counts rows of the list just assigned.
            defaultInstance.permalogBindingSource.Position = bindingSource.Position;
            return defaultInstance;
        }

        private void lblSerialValue_Format(object sender, ConvertEventArgs e)
        {
            // the serial shows with its leading zero, as in the grid
            if (e.Value is long)
            {
                // This pads to at least eight digits, so 1234567 shows as "01234567". Values that
                // are not long pass through unchanged.
                e.Value = ((long)e.Value).ToString("00000000");
            }
        }

        private void mitemOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        private void mitemEdit_Click(object sender, EventArgs e)
        {
            // The edit dialog gets this dialog's source, so its changes land on the row shown
            // here.
            PermalogEditViewDialog.Instance(this.permalogBindingSource).ShowDialog();
            this.permalogBindingSource.ResetBindings(false); // Mono's bindings show a changed row again only on a reset
        }
    }
}
