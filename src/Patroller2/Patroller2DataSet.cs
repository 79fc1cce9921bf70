using System.Data;
using Patroller2.Patroller2DataSetTableAdapters;

namespace Patroller2
{
    public partial class Patroller2DataSet
    {
        /// <summary> The DataSet the forms share </summary>
        private static Patroller2DataSet _patrollerData;

        /// <summary>
        /// The Area, Permalog and Log rows of the database, in one DataSet that the forms share.
        /// A table is read again only when it holds no unsaved rows, so a row that a form has added
        /// or edited stays until the form saves it (the forms call this again in Activated).
        /// </summary>
        /// <returns> The shared DataSet </returns>
        public static Patroller2DataSet GetPatrollerData()
        {
            if (_patrollerData == null)
            {
                _patrollerData = new Patroller2DataSet();
            }

            if (!HasChanges(_patrollerData.Area))
            {
                new AreaTableAdapter().Fill(_patrollerData.Area);
            }
            if (!HasChanges(_patrollerData.Permalog))
            {
                new PermalogTableAdapter().Fill(_patrollerData.Permalog);
            }
            if (!HasChanges(_patrollerData.Log))
            {
                new LogTableAdapter().Fill(_patrollerData.Log);
            }

            return _patrollerData;
        }

        private static bool HasChanges(DataTable table)
        {
            return table.Select("", "", DataViewRowState.Added | DataViewRowState.ModifiedCurrent | DataViewRowState.Deleted).Length > 0;
        }
    }
}
