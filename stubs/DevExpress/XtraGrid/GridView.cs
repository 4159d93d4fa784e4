// Stand-in for DevExpress WinForms: the grid view; it shows the grid's bound rows with its columns by FieldName, finds, sorts and exports them.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraGrid.Views.Base
{
    public abstract class BaseView : Component, ISupportInitialize
    {
        private GridControl _gridControl;
        private BorderStyles _borderStyle;

        public string Name { get; set; }

        public event EventHandler DoubleClick;

        public GridControl GridControl
        {
            get { return _gridControl; }
            set
            {
                if (_gridControl == value)
                {
                    return;
                }
                _gridControl = value;
                if (value != null && value.MainView != this)
                {
                    value.MainView = this;
                }
                Attach();
            }
        }

        public object DataSource => _gridControl?.DataSource;

        public BorderStyles BorderStyle
        {
            get { return _borderStyle; }
            set
            {
                _borderStyle = value;
                Attach();
            }
        }

        protected bool IsInitializing { get; private set; }

        public void BeginInit()
        {
            IsInitializing = true;
        }

        public void EndInit()
        {
            IsInitializing = false;
            Attach();
        }

        // Shows the view in its grid control: columns, rows, border.
        internal abstract void Attach();

        internal void RaiseDoubleClick(EventArgs e)
        {
            DoubleClick?.Invoke(this, e);
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public class GridHitInfo
    {
        public bool InRow { get; internal set; }
        public bool InRowCell { get; internal set; }
        public bool InColumn { get; internal set; }
        public int RowHandle { get; internal set; } = -1;
        public GridColumn Column { get; internal set; }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum GridMenuType
    {
        User,
        Column,
        Row,
    }

    public class PopupMenuShowingEventArgs : EventArgs
    {
        public PopupMenuShowingEventArgs(GridMenuType menuType, GridViewMenu menu, GridHitInfo hitInfo, Point point)
        {
            MenuType = menuType;
            Menu = menu;
            HitInfo = hitInfo;
            Point = point;
        }

        public GridMenuType MenuType { get; }
        public GridViewMenu Menu { get; set; }
        public GridHitInfo HitInfo { get; }
        public Point Point { get; }
        public bool Allow { get; set; } = true;
    }

    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);

    public class GridViewAppearances
    {
        public AppearanceObject Row { get; } = new AppearanceObject();
    }

    public class GridOptionsBehavior
    {
        public bool AutoExpandAllGroups { get; set; }
        public bool AutoSelectAllInEditor { get; set; } = true;
        public bool Editable { get; set; } = true;
    }

    public class GridOptionsCustomization
    {
        public bool AllowFilter { get; set; } = true;
    }

    public class GridOptionsFilter
    {
        public DefaultBoolean AllowAutoFilterConditionChange { get; set; } = DefaultBoolean.Default;
        public bool AllowColumnMRUFilterList { get; set; } = true;
        public bool AllowFilterEditor { get; set; } = true;
    }

    public class GridOptionsFind
    {
        public bool AllowFindPanel { get; set; } = true;
        public bool ShowSearchNavButtons { get; set; } = true;
    }

    public class GridOptionsMenu
    {
        public bool ShowConditionalFormattingItem { get; set; }
    }

    public class GridOptionsView
    {
        public bool ShowGroupPanel { get; set; } = true;
    }

    public class GridOptionsPrint
    {
        public string RtfPageHeader { get; set; }
        public string RtfPageFooter { get; set; }
        public bool ExpandAllDetails { get; set; }
    }

    public class GridView : Base.BaseView
    {
        private List<object> _rows = new List<object>();
        private List<GridColumn> _shownColumns = new List<GridColumn>();
        private string _findFilterText = string.Empty;
        private int _updateCount;

        public GridView()
        {
            Columns = new GridColumnCollection(this);
            SortInfo = new GridColumnSortInfoCollection(this);
        }

        public event PopupMenuShowingEventHandler PopupMenuShowing;

        public GridColumnCollection Columns { get; }
        public GridColumnSortInfoCollection SortInfo { get; }
        public GridFormatRuleCollection FormatRules { get; } = new GridFormatRuleCollection();
        public GridViewAppearances Appearance { get; } = new GridViewAppearances();
        public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();
        public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();
        public GridOptionsFilter OptionsFilter { get; } = new GridOptionsFilter();
        public GridOptionsFind OptionsFind { get; } = new GridOptionsFind();
        public GridOptionsMenu OptionsMenu { get; } = new GridOptionsMenu();
        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public GridOptionsPrint OptionsPrint { get; } = new GridOptionsPrint();
        public int GroupCount { get; set; }

        // Rows whose shown text contains this text (any column) are shown; empty shows all.
        public string FindFilterText
        {
            get { return _findFilterText; }
            set
            {
                _findFilterText = value ?? string.Empty;
                RefreshData();
            }
        }

        private DataGridView Table => GridControl?.Table;

        public void BeginUpdate()
        {
            _updateCount++;
        }

        public void EndUpdate()
        {
            _updateCount = Math.Max(0, _updateCount - 1);
            RefreshData();
        }

        // Reads the rows again from the data source, finds and sorts them, and redraws.
        public void RefreshData()
        {
            DataGridView table = Table;
            if (table == null || _updateCount > 0 || IsInitializing)
            {
                return;
            }
            List<object> rows = BoundData.GetRows(DataSource);
            if (_findFilterText.Length > 0)
            {
                rows = rows.Where(r => _shownColumns.Any(c => c.GetDisplayText(r).IndexOf(_findFilterText, StringComparison.CurrentCultureIgnoreCase) >= 0)).ToList();
            }
            if (SortInfo.Count > 0)
            {
                rows.Sort(CompareRows);
            }
            _rows = rows;
            if (table.ColumnCount > 0 && table.RowCount != rows.Count)
            {
                table.RowCount = rows.Count;
            }
            table.Invalidate();
        }

        // The stand-in filters only by the find panel, so clearing the column filters shows the found rows again.
        public void ClearColumnsFilter()
        {
            RefreshData();
        }

        // Grouped rows are shown sorted by their group column, never collapsed, so they are always expanded.
        public void ExpandAllGroups()
        {
        }

        public void ShowFindPanel()
        {
            GridControl?.ShowFindBox(_findFilterText);
        }

        public void FocusInvalidRow()
        {
            DataGridView table = Table;
            if (table != null)
            {
                table.ClearSelection();
                table.CurrentCell = null;
            }
        }

        public void ShowLoadingPanel()
        {
            GridControl?.ShowLoading(true);
        }

        public void HideLoadingPanel()
        {
            GridControl?.ShowLoading(false);
        }

        public int[] GetSelectedRows()
        {
            DataGridView table = Table;
            if (table == null)
            {
                return new int[0];
            }
            int[] selected = table.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).OrderBy(i => i).ToArray();
            if (selected.Length == 0 && table.CurrentCell != null)
            {
                selected = new[] { table.CurrentCell.RowIndex };
            }
            return selected;
        }

        public object GetRow(int rowHandle)
        {
            return rowHandle >= 0 && rowHandle < _rows.Count ? _rows[rowHandle] : null;
        }

        public GridHitInfo CalcHitInfo(Point point)
        {
            var info = new GridHitInfo();
            DataGridView table = Table;
            if (table == null)
            {
                return info;
            }
            DataGridView.HitTestInfo hit = table.HitTest(point.X, point.Y);
            info.InRowCell = hit.Type == DataGridViewHitTestType.Cell;
            info.InRow = info.InRowCell || hit.Type == DataGridViewHitTestType.RowHeader;
            info.InColumn = hit.Type == DataGridViewHitTestType.ColumnHeader;
            info.RowHandle = hit.RowIndex;
            info.Column = hit.ColumnIndex >= 0 && hit.ColumnIndex < _shownColumns.Count ? _shownColumns[hit.ColumnIndex] : null;
            return info;
        }

        public void ShowPrintPreview()
        {
            TableExporter.ShowPreview(CreateExportTable(true));
        }

        public void ExportToCsv(string filePath)
        {
            TableExporter.ToCsv(CreateExportTable(false), filePath);
        }

        public void ExportToHtml(string filePath)
        {
            TableExporter.ToHtml(CreateExportTable(true), filePath);
        }

        public void ExportToRtf(string filePath)
        {
            TableExporter.ToRtf(CreateExportTable(true), filePath);
        }

        public void ExportToXls(string filePath)
        {
            TableExporter.ToXls(CreateExportTable(false), filePath);
        }

        public void ExportToXlsx(string filePath)
        {
            TableExporter.ToXlsx(CreateExportTable(false), filePath);
        }

        public void ExportToDocx(string filePath)
        {
            TableExporter.ToDocx(CreateExportTable(true), filePath);
        }

        public void ExportToPdf(string filePath)
        {
            TableExporter.ToPdf(CreateExportTable(true), filePath);
        }

        internal void ColumnsChanged()
        {
            Attach();
        }

        internal void ColumnTextChanged(GridColumn column)
        {
            int index = _shownColumns.IndexOf(column);
            if (Table != null && index >= 0 && index < Table.ColumnCount)
            {
                Table.Columns[index].HeaderText = column.Caption ?? column.FieldName;
                Table.Columns[index].ToolTipText = column.ToolTip ?? string.Empty;
            }
        }

        internal override void Attach()
        {
            DataGridView table = Table;
            if (table == null || IsInitializing)
            {
                return;
            }
            table.BorderStyle = BorderStyle == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
            _shownColumns = Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex < 0 ? int.MaxValue : c.VisibleIndex).ToList();
            table.RowCount = 0;
            table.Columns.Clear();
            foreach (GridColumn column in _shownColumns)
            {
                int minWidth = Math.Max(2, column.MinWidth);
                int width = Math.Max(minWidth, column.Width);
                var shown = new DataGridViewTextBoxColumn
                {
                    Name = column.Name ?? column.FieldName,
                    HeaderText = column.Caption ?? column.FieldName,
                    ToolTipText = column.ToolTip ?? string.Empty,
                    SortMode = DataGridViewColumnSortMode.NotSortable,
                    MinimumWidth = minWidth,
                    Width = column.MaxWidth > 0 ? Math.Min(width, Math.Max(minWidth, column.MaxWidth)) : width,
                };
                HorzAlignment alignment = column.AppearanceCell.TextOptions.HAlignment;
                shown.DefaultCellStyle.Alignment = alignment == HorzAlignment.Center ? DataGridViewContentAlignment.MiddleCenter
                    : alignment == HorzAlignment.Far ? DataGridViewContentAlignment.MiddleRight : DataGridViewContentAlignment.MiddleLeft;
                table.Columns.Add(shown);
            }
            RefreshData();
        }

        internal string GetDisplayText(int rowIndex, int columnIndex)
        {
            return rowIndex >= 0 && rowIndex < _rows.Count && columnIndex >= 0 && columnIndex < _shownColumns.Count
                ? _shownColumns[columnIndex].GetDisplayText(_rows[rowIndex])
                : string.Empty;
        }

        // A right click offers the row or column menu, which handlers of PopupMenuShowing fill.
        internal void ShowPopupMenu(Point location)
        {
            GridHitInfo hit = CalcHitInfo(location);
            if (hit.InRow && hit.RowHandle >= 0)
            {
                Table.ClearSelection();
                Table.Rows[hit.RowHandle].Selected = true;
                Table.CurrentCell = Table.Rows[hit.RowHandle].Cells[Math.Max(0, Table.HitTest(location.X, location.Y).ColumnIndex)];
            }
            GridMenuType type = hit.InColumn ? GridMenuType.Column : hit.InRow ? GridMenuType.Row : GridMenuType.User;
            GridViewMenu menu = hit.InColumn ? new GridViewColumnMenu(this) : new GridViewMenu(this);
            if (hit.Column != null && hit.InColumn)
            {
                menu.Items.Add(new DXMenuItem("Sort Ascending", (s, a) => SortBy(hit.Column, ColumnSortOrder.Ascending)));
                menu.Items.Add(new DXMenuItem("Sort Descending", (s, a) => SortBy(hit.Column, ColumnSortOrder.Descending)));
                menu.Items.Add(new DXMenuItem("Clear Sorting", (s, a) => SortBy(null, ColumnSortOrder.None)));
            }
            var e = new PopupMenuShowingEventArgs(type, menu, hit, location);
            PopupMenuShowing?.Invoke(this, e);
            if (e.Allow && e.Menu != null && e.Menu.Items.Count > 0)
            {
                e.Menu.ShowPopup(Table, location);
            }
        }

        // Sorts by one column after the grouped ones (or by the grouped ones alone when no column is given).
        private void SortBy(GridColumn column, ColumnSortOrder order)
        {
            while (SortInfo.Count > GroupCount)
            {
                SortInfo.RemoveAt(GroupCount);
            }
            if (column != null)
            {
                SortInfo.Add(new GridColumnSortInfo(column, order));
            }
            RefreshData();
        }

        private int CompareRows(object a, object b)
        {
            foreach (GridColumnSortInfo sort in SortInfo)
            {
                if (sort.Column == null || sort.SortOrder == ColumnSortOrder.None)
                {
                    continue;
                }
                int order = BoundData.Compare(BoundData.GetValue(a, sort.Column.FieldName), BoundData.GetValue(b, sort.Column.FieldName));
                if (order != 0)
                {
                    return sort.SortOrder == ColumnSortOrder.Descending ? -order : order;
                }
            }
            return 0;
        }

        private ExportTable CreateExportTable(bool withPageText)
        {
            var table = new ExportTable
            {
                Header = withPageText ? OptionsPrint.RtfPageHeader : null,
                Footer = withPageText ? OptionsPrint.RtfPageFooter : null,
            };
            foreach (GridColumn column in _shownColumns)
            {
                table.Columns.Add(column.Caption ?? column.FieldName);
            }
            foreach (object row in _rows)
            {
                table.Rows.Add(_shownColumns.Select(c => c.GetDisplayText(row)).ToArray());
            }
            return table;
        }
    }
}
