using System.ComponentModel;
using System.Windows.Forms;

namespace Patroller2
{
    /// <summary>
    /// A BindingSource whose list is named after the table it shows, as a DataGrid looks up its table style
    /// (MappingName "Log", "Missed", ...). Mono names a BindingSource's list after its item type (DataRowView),
    /// so the grid's table styles would never apply.
    /// </summary>
    public class TableBindingSource : BindingSource, ITypedList
    {
        public TableBindingSource(IContainer container)
            : base(container)
        {
        }

        string ITypedList.GetListName(PropertyDescriptor[] listAccessors)
        {
            ITypedList list = this.List as ITypedList;
            // A list that names no table gets an empty name, which matches no table style.
            return (list != null) ? list.GetListName(listAccessors) : "";
        }

        PropertyDescriptorCollection ITypedList.GetItemProperties(PropertyDescriptor[] listAccessors)
        {
            return this.GetItemProperties(listAccessors);
        }

        /// <summary>
        /// The grid that shows this source. Mono's DataGrid ends its edit and binds its columns anew only when its
        /// DataSource is set: it would read another table's rows through the old table's columns, and after that
        /// error take no tap. So it is bound again whenever the list becomes another table's.
        /// </summary>
        public DataGrid Grid
        {
            set
            {
                _grid = value;
                // The list at the time of binding is recorded, so later changes that keep the same
                // list do not bind the grid again.
                _list = this.List;
            }
        }

        protected override void OnListChanged(ListChangedEventArgs e)
        {
            // The grid is bound again only when the list object itself changes. Row and item
            // changes go straight to the base.
            if (_grid != null && this.List != _list)
            {
                _list = this.List;
                bool visible = _grid.Visible;
                _grid.Visible = false;  // it would paint the new rows with the old columns as its edit box hides
                foreach (Control box in _grid.Controls)
                    if (box is TextBox)
                        box.Visible = false;    // the old table style's edit box, which the new style would leave showing
                // DataSource is cleared first, so that setting it to this same source counts as a
                // new binding.
                _grid.DataSource = null;
                _grid.DataSource = this;
                // This restores the grid's earlier visibility rather than forcing it visible.
                _grid.Visible = visible;
            }
            // The base event is raised last, so the grid already has the new table's columns when
            // it hears of the change.
            base.OnListChanged(e);
        }

        private DataGrid _grid;
        private object _list;
    }
}
