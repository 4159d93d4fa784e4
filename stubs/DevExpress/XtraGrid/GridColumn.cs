// Stand-in for DevExpress WinForms: grid columns (bound field, caption, format, width, order) and their sort order.
using System.Collections.ObjectModel;
using System.ComponentModel;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool AllowFocus { get; set; } = true;
        public bool ReadOnly { get; set; }
        public DefaultBoolean AllowGroup { get; set; } = DefaultBoolean.Default;
        public bool AllowShowHide { get; set; } = true;
        public bool ShowInCustomizationForm { get; set; } = true;
        public bool ShowInExpressionEditor { get; set; } = true;
    }

    public class OptionsColumnFilter
    {
        public bool AllowAutoFilter { get; set; } = true;
        public bool AllowFilter { get; set; } = true;
    }

    // A column shows the field of each row named by FieldName; changing what it shows redraws its view.
    public class GridColumn : Component
    {
        private string _caption;
        private string _toolTip;
        private bool _visible;
        private int _visibleIndex = -1;
        private int _width = 75;

        public string Name { get; set; }
        public string FieldName { get; set; }
        public int MinWidth { get; set; }
        public int MaxWidth { get; set; }
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public OptionsColumnFilter OptionsFilter { get; } = new OptionsColumnFilter();

        public string Caption
        {
            get { return _caption; }
            set
            {
                _caption = value;
                View?.ColumnTextChanged(this);
            }
        }

        public string ToolTip
        {
            get { return _toolTip; }
            set
            {
                _toolTip = value;
                View?.ColumnTextChanged(this);
            }
        }

        public bool Visible
        {
            get { return _visible; }
            set
            {
                _visible = value;
                Changed();
            }
        }

        public int VisibleIndex
        {
            get { return _visibleIndex; }
            set
            {
                _visibleIndex = value;
                Changed();
            }
        }

        public int Width
        {
            get { return _width; }
            set
            {
                _width = value;
                Changed();
            }
        }

        internal GridView View { get; set; }

        internal string GetDisplayText(object row)
        {
            return DisplayFormat.GetDisplayText(BoundData.GetValue(row, FieldName));
        }

        private void Changed()
        {
            View?.ColumnsChanged();
        }
    }

    public class GridColumnCollection : Collection<GridColumn>
    {
        private readonly GridView _view;

        internal GridColumnCollection(GridView view)
        {
            _view = view;
        }

        public void AddRange(GridColumn[] columns)
        {
            foreach (GridColumn column in columns)
            {
                Add(column);
            }
        }

        public GridColumn ColumnByName(string name)
        {
            foreach (GridColumn column in this)
            {
                if (column.Name == name)
                {
                    return column;
                }
            }
            return null;
        }

        protected override void InsertItem(int index, GridColumn item)
        {
            item.View = _view;
            base.InsertItem(index, item);
            _view.ColumnsChanged();
        }

        protected override void RemoveItem(int index)
        {
            this[index].View = null;
            base.RemoveItem(index);
            _view.ColumnsChanged();
        }
    }

    public class GridColumnSortInfo
    {
        public GridColumnSortInfo(GridColumn column, ColumnSortOrder sortOrder)
        {
            Column = column;
            SortOrder = sortOrder;
        }

        public GridColumn Column { get; }
        public ColumnSortOrder SortOrder { get; }
    }

    public class GridColumnSortInfoCollection : Collection<GridColumnSortInfo>
    {
        private readonly GridView _view;

        internal GridColumnSortInfoCollection(GridView view)
        {
            _view = view;
        }

        public void AddRange(GridColumnSortInfo[] items)
        {
            foreach (GridColumnSortInfo item in items)
            {
                Add(item);
            }
        }

        protected override void InsertItem(int index, GridColumnSortInfo item)
        {
            base.InsertItem(index, item);
            _view.RefreshData();
        }
    }
}
