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
            return (list != null) ? list.GetListName(listAccessors) : "";
        }

        PropertyDescriptorCollection ITypedList.GetItemProperties(PropertyDescriptor[] listAccessors)
        {
            return this.GetItemProperties(listAccessors);
        }
    }
}
