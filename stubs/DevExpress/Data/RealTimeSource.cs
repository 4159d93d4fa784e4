// Stand-in for DevExpress WinForms: a data source wrapper for lists that change often, and the column sort order.
using System.Collections;
using System.ComponentModel;

namespace DevExpress.Data
{
    public class RealTimeSource : Component, IListSource
    {
        public object DataSource { get; set; }

        public bool ContainsListCollection => false;

        public IList GetList()
        {
            if (DataSource is IListSource source)
            {
                return source.GetList();
            }
            return DataSource as IList;
        }
    }

    public enum ColumnSortOrder
    {
        None,
        Ascending,
        Descending,
    }
}
