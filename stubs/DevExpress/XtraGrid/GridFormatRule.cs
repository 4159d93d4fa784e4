// Stand-in for DevExpress WinForms: a grid view's conditional formatting rules, kept with their column and reported when added or removed.
using System;
using System.Collections.ObjectModel;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid
{
    public class GridFormatRule : FormatRuleBase
    {
        public GridColumn Column { get; set; }
        public GridColumn ColumnApplyTo { get; set; }
    }

    public class GridFormatRuleCollection : Collection<GridFormatRule>
    {
        public event EventHandler<FormatConditionCollectionChangedEventArgs> CollectionChanged;

        protected override void InsertItem(int index, GridFormatRule item)
        {
            base.InsertItem(index, item);
            CollectionChanged?.Invoke(this, new FormatConditionCollectionChangedEventArgs(CollectionChangedAction.Add, item));
        }

        protected override void RemoveItem(int index)
        {
            GridFormatRule item = this[index];
            base.RemoveItem(index);
            CollectionChanged?.Invoke(this, new FormatConditionCollectionChangedEventArgs(CollectionChangedAction.Remove, item));
        }
    }
}
