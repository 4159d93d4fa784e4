// Stand-in for DevExpress WinForms: tree list columns (bound field, caption, width, order).
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListColumn : Component
    {
        private string _caption;
        private bool _visible;
        private int _visibleIndex = -1;
        private int _width = 75;

        public string Name { get; set; }
        public string FieldName { get; set; }
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public OptionsColumnFilter OptionsFilter { get; } = new OptionsColumnFilter();

        public string Caption
        {
            get { return _caption; }
            set
            {
                _caption = value;
                Changed();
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

        internal TreeList TreeList { get; set; }

        internal string GetDisplayText(object record)
        {
            return Convert.ToString(BoundData.GetValue(record, FieldName), CultureInfo.CurrentCulture) ?? string.Empty;
        }

        private void Changed()
        {
            TreeList?.ColumnsChanged();
        }
    }

    public class TreeListColumnCollection : Collection<TreeListColumn>
    {
        private readonly TreeList _treeList;

        internal TreeListColumnCollection(TreeList treeList)
        {
            _treeList = treeList;
        }

        public void AddRange(TreeListColumn[] columns)
        {
            foreach (TreeListColumn column in columns)
            {
                Add(column);
            }
        }

        protected override void InsertItem(int index, TreeListColumn item)
        {
            item.TreeList = _treeList;
            base.InsertItem(index, item);
            _treeList.ColumnsChanged();
        }
    }
}
