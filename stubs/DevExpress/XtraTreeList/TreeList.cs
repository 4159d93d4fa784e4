// Stand-in for DevExpress WinForms: the tree list; it shows its bound records as a tree by KeyFieldName/ParentFieldName, with columns by FieldName, and exports them.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid;
using DevExpress.XtraPrinting;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Menu;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public enum NodeCheckBoxStyle
    {
        Default,
        Check,
        Radio,
    }

    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(TreeListNode node)
        {
            Node = node;
        }

        public TreeListNode Node { get; }
    }

    public delegate void NodeEventHandler(object sender, NodeEventArgs e);

    public class PopupMenuShowingEventArgs : EventArgs
    {
        public PopupMenuShowingEventArgs(TreeListMenuType menuType, TreeListMenu menu, Point point)
        {
            MenuType = menuType;
            Menu = menu;
            Point = point;
        }

        public TreeListMenuType MenuType { get; }
        public TreeListMenu Menu { get; set; }
        public Point Point { get; }
        public bool Allow { get; set; } = true;
    }

    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);

    public class TreeListOptionsView
    {
        public bool ShowFirstLines { get; set; } = true;
        public DefaultBoolean ShowHierarchyIndentationLines { get; set; } = DefaultBoolean.Default;
        public DefaultBoolean ShowTreeLines { get; set; } = DefaultBoolean.Default;
    }

    public class TreeListOptionsPrint
    {
        public bool ShowPrintExportProgress { get; set; }
    }

    // Shown in a DataGridView: a check box column, then the columns, the first indented by level with an expand glyph and the node's image.
    public class TreeList : UserControl, ISupportInitialize
    {
        private const int Indent = 16;
        private const string ImageIndexFieldName = "ImageIndex";
        private const int RootValue = 0;
        private readonly DataGridView _table;
        private readonly DataGridViewCheckBoxColumn _checkColumn = new DataGridViewCheckBoxColumn { Width = 24, Visible = false, SortMode = DataGridViewColumnSortMode.NotSortable };
        private readonly Dictionary<object, NodeCheckBoxStyle> _checkBoxStyles = new Dictionary<object, NodeCheckBoxStyle>();
        private List<TreeListNode> _allNodes = new List<TreeListNode>();
        private List<TreeListNode> _shownNodes = new List<TreeListNode>();
        private List<TreeListColumn> _shownColumns = new List<TreeListColumn>();
        private object _dataSource;
        private Action _stopWatching = () => { };
        private bool _initializing;
        private bool _built;
        private int _refreshPending;
        private TreeListColumn _sortColumn;
        private int _sortDirection;

        public TreeList()
        {
            _table = new DataGridView
            {
                Dock = DockStyle.Fill,
                VirtualMode = true,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AllowUserToResizeRows = false,
                RowHeadersVisible = false,
                MultiSelect = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                BackgroundColor = SystemColors.Window,
                BorderStyle = BorderStyle.None,
            };
            _table.Columns.Add(_checkColumn);
            Controls.Add(_table);
            Nodes = new TreeListNodes(null);
            Columns = new TreeListColumnCollection(this);
            _table.CellValueNeeded += OnCellValueNeeded;
            _table.CellPainting += OnCellPainting;
            _table.CellMouseClick += OnCellMouseClick;
            _table.CellMouseDoubleClick += (s, e) =>
            {
                if (e.RowIndex >= 0 && e.RowIndex < _shownNodes.Count && _shownNodes[e.RowIndex].HasChildren)
                {
                    _shownNodes[e.RowIndex].Expanded = !_shownNodes[e.RowIndex].Expanded;
                }
            };
            _table.MouseUp += (s, e) =>
            {
                if (e.Button == MouseButtons.Right)
                {
                    ShowPopupMenu(e.Location);
                }
            };
        }

        public event NodeEventHandler AfterCheckNode;
        public event PopupMenuShowingEventHandler PopupMenuShowing;

        public string KeyFieldName { get; set; } = "ID";
        public string ParentFieldName { get; set; } = "ParentID";
        public string CheckBoxFieldName { get; set; }
        public object SelectImageList { get; set; }
        public TreeListNodes Nodes { get; }
        public TreeListColumnCollection Columns { get; }
        public TreeListOptionsView OptionsView { get; } = new TreeListOptionsView();
        public TreeListOptionsPrint OptionsPrint { get; } = new TreeListOptionsPrint();

        // A list of records (or a list source over one); the tree follows its changes.
        public object DataSource
        {
            get { return _dataSource; }
            set
            {
                _stopWatching();
                _dataSource = value;
                _stopWatching = BoundData.Watch(value, ScheduleRefresh);
                Rebuild();
            }
        }

        public void BeginInit()
        {
            _initializing = true;
        }

        public void EndInit()
        {
            _initializing = false;
            ColumnsChanged();
        }

        public void ForceInitialize()
        {
            if (!_built)
            {
                Rebuild();
            }
        }

        public void ExpandAll()
        {
            ForceInitialize();
            foreach (TreeListNode node in _allNodes)
            {
                node.SetExpanded(true);
            }
            NodesChanged();
        }

        public object GetDataRecordByNode(TreeListNode node)
        {
            return node?.Record;
        }

        public void ExportToCsv(string filePath)
        {
            TableExporter.ToCsv(CreateExportTable(), filePath);
        }

        public void ExportToHtml(string filePath)
        {
            TableExporter.ToHtml(CreateExportTable(), filePath);
        }

        public void ExportToRtf(string filePath)
        {
            TableExporter.ToRtf(CreateExportTable(), filePath);
        }

        public void ExportToXls(string filePath)
        {
            TableExporter.ToXls(CreateExportTable(), filePath);
        }

        public void ExportToXlsx(string filePath)
        {
            TableExporter.ToXlsx(CreateExportTable(), filePath);
        }

        public void ExportToDocx(string filePath)
        {
            TableExporter.ToDocx(CreateExportTable(), filePath);
        }

        public void ExportToPdf(string filePath)
        {
            TableExporter.ToPdf(CreateExportTable(), filePath);
        }

        internal void ColumnsChanged()
        {
            if (_initializing)
            {
                return;
            }
            _shownColumns = Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex < 0 ? int.MaxValue : c.VisibleIndex).ToList();
            while (_table.Columns.Count > 1)
            {
                _table.Columns.RemoveAt(1);
            }
            foreach (TreeListColumn column in _shownColumns)
            {
                HorzAlignment alignment = column.AppearanceCell.TextOptions.HAlignment;
                var shown = new DataGridViewTextBoxColumn
                {
                    HeaderText = column.Caption ?? column.FieldName,
                    Width = Math.Max(2, column.Width),
                    SortMode = DataGridViewColumnSortMode.NotSortable,
                };
                shown.DefaultCellStyle.Alignment = alignment == HorzAlignment.Center ? DataGridViewContentAlignment.MiddleCenter
                    : alignment == HorzAlignment.Far ? DataGridViewContentAlignment.MiddleRight : DataGridViewContentAlignment.MiddleLeft;
                _table.Columns.Add(shown);
            }
            NodesChanged();
        }

        // Shows the expanded part of the tree again.
        internal void NodesChanged()
        {
            var shown = new List<TreeListNode>();
            AddShown(Nodes, shown);
            _shownNodes = shown;
            _checkColumn.Visible = CheckBoxFieldName != null && _allNodes.Any(n => n.HasChildren && n.ChildrenCheckBoxStyle == NodeCheckBoxStyle.Check);
            if (_table.RowCount != shown.Count)
            {
                _table.RowCount = shown.Count;
            }
            _table.Invalidate();
        }

        internal NodeCheckBoxStyle GetChildrenCheckBoxStyle(object key)
        {
            return key != null && _checkBoxStyles.TryGetValue(key, out NodeCheckBoxStyle style) ? style : NodeCheckBoxStyle.Default;
        }

        internal void SetChildrenCheckBoxStyle(object key, NodeCheckBoxStyle style)
        {
            if (key != null)
            {
                _checkBoxStyles[key] = style;
                NodesChanged();
            }
        }

        internal bool GetChecked(TreeListNode node)
        {
            return BoundData.GetValue(node.Record, CheckBoxFieldName) is bool isChecked && isChecked;
        }

        internal void SetChecked(TreeListNode node, bool value)
        {
            PropertyDescriptor field = BoundData.FindField(node.Record, CheckBoxFieldName);
            if (field != null && !field.IsReadOnly)
            {
                field.SetValue(node.Record, value);
            }
            _table.Invalidate();
            AfterCheckNode?.Invoke(this, new NodeEventArgs(node));
        }

        private void Rebuild()
        {
            _built = true;
            var expanded = new HashSet<object>(_allNodes.Where(n => n.Expanded && n.Key != null).Select(n => n.Key));
            List<object> rows = BoundData.GetRows(_dataSource);
            var nodes = new List<TreeListNode>();
            var byKey = new Dictionary<object, TreeListNode>();
            for (int i = 0; i < rows.Count; i++)
            {
                var node = new TreeListNode(this, i, rows[i], BoundData.GetValue(rows[i], KeyFieldName), BoundData.GetValue(rows[i], ParentFieldName));
                node.SetExpanded(node.Key != null && expanded.Contains(node.Key));
                nodes.Add(node);
                if (node.Key != null && !byKey.ContainsKey(node.Key))
                {
                    byKey[node.Key] = node;
                }
            }
            Nodes.Clear();
            foreach (TreeListNode node in nodes)
            {
                bool hasParent = node.ParentKey != null && !Equals(node.ParentKey, RootValue) && byKey.TryGetValue(node.ParentKey, out TreeListNode parent) && parent != node;
                (hasParent ? byKey[node.ParentKey].Nodes : Nodes).Add(node);
            }
            _allNodes = nodes;
            SortBy(_sortColumn, _sortDirection);
        }

        // Orders the children of every node by a column's values (direction 1 or -1), or in record order (0).
        private void SortBy(TreeListColumn column, int direction)
        {
            _sortColumn = column;
            _sortDirection = column == null ? 0 : direction;
            Nodes.Sort((a, b) =>
            {
                int order = _sortDirection == 0 ? 0 : _sortDirection * BoundData.Compare(BoundData.GetValue(a.Record, column.FieldName), BoundData.GetValue(b.Record, column.FieldName));
                return order != 0 ? order : a.Id.CompareTo(b.Id);
            });
            NodesChanged();
        }

        // The records changed: a new tree when records or their parents changed, else just their values are redrawn.
        private void RefreshFromSource()
        {
            List<object> rows = BoundData.GetRows(_dataSource);
            bool sameTree = rows.Count == _allNodes.Count && rows.Select((row, i) => ReferenceEquals(row, _allNodes[i].Record)
                && Equals(BoundData.GetValue(row, KeyFieldName), _allNodes[i].Key)
                && Equals(BoundData.GetValue(row, ParentFieldName), _allNodes[i].ParentKey)).All(same => same);
            if (sameTree)
            {
                _table.Invalidate();
            }
            else
            {
                Rebuild();
            }
        }

        // Changes may come from any thread and in bursts: one refresh on the control's thread serves them all.
        private void ScheduleRefresh()
        {
            if (IsDisposed)
            {
                return;
            }
            if (!IsHandleCreated)
            {
                RefreshFromSource();
                return;
            }
            if (Interlocked.Exchange(ref _refreshPending, 1) == 0)
            {
                BeginInvoke(new Action(() =>
                {
                    Interlocked.Exchange(ref _refreshPending, 0);
                    RefreshFromSource();
                }));
            }
        }

        private static void AddShown(TreeListNodes nodes, List<TreeListNode> shown)
        {
            foreach (TreeListNode node in nodes)
            {
                shown.Add(node);
                if (node.Expanded)
                {
                    AddShown(node.Nodes, shown);
                }
            }
        }

        private bool HasCheckBox(TreeListNode node)
        {
            return CheckBoxFieldName != null && node.ParentNode != null && node.ParentNode.ChildrenCheckBoxStyle == NodeCheckBoxStyle.Check;
        }

        private void OnCellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= _shownNodes.Count)
            {
                return;
            }
            TreeListNode node = _shownNodes[e.RowIndex];
            if (e.ColumnIndex == 0)
            {
                e.Value = HasCheckBox(node) && node.Checked;
            }
            else if (e.ColumnIndex - 1 < _shownColumns.Count)
            {
                e.Value = _shownColumns[e.ColumnIndex - 1].GetDisplayText(node.Record);
            }
        }

        // Paints the first column as the tree: indent, expand glyph, image, text; hides check boxes of nodes that have none.
        private void OnCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= _shownNodes.Count || e.ColumnIndex > 1)
            {
                return;
            }
            TreeListNode node = _shownNodes[e.RowIndex];
            bool selected = (e.State & DataGridViewElementStates.Selected) != 0;
            if (e.ColumnIndex == 0 && HasCheckBox(node))
            {
                return;
            }
            using (var back = new SolidBrush(selected ? e.CellStyle.SelectionBackColor : e.CellStyle.BackColor))
            {
                e.Graphics.FillRectangle(back, e.CellBounds.X, e.CellBounds.Y, e.CellBounds.Width - 1, e.CellBounds.Height - 1);
            }
            e.Handled = true;
            if (e.ColumnIndex == 0)
            {
                return;
            }
            int x = e.CellBounds.Left + 2 + node.Level * Indent;
            int middle = e.CellBounds.Top + e.CellBounds.Height / 2;
            if (node.HasChildren)
            {
                var box = new Rectangle(x + 3, middle - 5, 9, 9);
                e.Graphics.DrawRectangle(Pens.Gray, box);
                e.Graphics.DrawLine(Pens.Black, box.Left + 2, middle, box.Right - 2, middle);
                if (!node.Expanded)
                {
                    e.Graphics.DrawLine(Pens.Black, box.Left + 4, box.Top + 2, box.Left + 4, box.Bottom - 2);
                }
            }
            x += Indent;
            ImageList images = SelectImageList is ImageCollection collection ? collection.ImageList : SelectImageList as ImageList;
            if (images != null && BoundData.GetValue(node.Record, ImageIndexFieldName) is int index && index >= 0 && index < images.Images.Count)
            {
                e.Graphics.DrawImage(images.Images[index], x, middle - 8, 16, 16);
                x += 18;
            }
            Color color = selected ? e.CellStyle.SelectionForeColor : e.CellStyle.ForeColor;
            var text = new Rectangle(x, e.CellBounds.Top, Math.Max(0, e.CellBounds.Right - x), e.CellBounds.Height);
            TextRenderer.DrawText(e.Graphics, Convert.ToString(e.Value), e.CellStyle.Font, text, color, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
        }

        private void OnCellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || e.RowIndex < 0 || e.RowIndex >= _shownNodes.Count)
            {
                return;
            }
            TreeListNode node = _shownNodes[e.RowIndex];
            int glyphLeft = 2 + node.Level * Indent;
            if (e.ColumnIndex == 1 && node.HasChildren && e.X >= glyphLeft && e.X < glyphLeft + Indent)
            {
                node.Expanded = !node.Expanded;
            }
            else if (e.ColumnIndex == 0 && HasCheckBox(node))
            {
                node.Checked = !node.Checked;
            }
        }

        private void ShowPopupMenu(Point location)
        {
            DataGridView.HitTestInfo hit = _table.HitTest(location.X, location.Y);
            TreeListMenuType type = hit.Type == DataGridViewHitTestType.ColumnHeader ? TreeListMenuType.Column
                : hit.Type == DataGridViewHitTestType.Cell ? TreeListMenuType.Node : TreeListMenuType.User;
            if (type == TreeListMenuType.Node)
            {
                _table.ClearSelection();
                _table.Rows[hit.RowIndex].Selected = true;
            }
            var menu = new TreeListMenu(this);
            if (type == TreeListMenuType.Column && hit.ColumnIndex >= 1 && hit.ColumnIndex - 1 < _shownColumns.Count)
            {
                TreeListColumn column = _shownColumns[hit.ColumnIndex - 1];
                menu.Items.Add(new DXMenuItem("Sort Ascending", (s, a) => SortBy(column, 1)));
                menu.Items.Add(new DXMenuItem("Sort Descending", (s, a) => SortBy(column, -1)));
                menu.Items.Add(new DXMenuItem("Clear Sorting", (s, a) => SortBy(null, 0)));
            }
            var e = new PopupMenuShowingEventArgs(type, menu, location);
            PopupMenuShowing?.Invoke(this, e);
            if (e.Allow && e.Menu != null && e.Menu.Items.Count > 0)
            {
                e.Menu.ShowPopup(_table, location);
            }
        }

        // Every node, children under their parent and indented by level.
        private ExportTable CreateExportTable()
        {
            var table = new ExportTable();
            table.Columns.AddRange(_shownColumns.Select(c => c.Caption ?? c.FieldName));
            var nodes = new List<TreeListNode>();
            AddAll(Nodes, nodes);
            foreach (TreeListNode node in nodes)
            {
                string[] cells = _shownColumns.Select(c => c.GetDisplayText(node.Record)).ToArray();
                if (cells.Length > 0)
                {
                    cells[0] = new string(' ', node.Level * 4) + cells[0];
                }
                table.Rows.Add(cells);
            }
            return table;
        }

        private static void AddAll(TreeListNodes nodes, List<TreeListNode> all)
        {
            foreach (TreeListNode node in nodes)
            {
                all.Add(node);
                AddAll(node.Nodes, all);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _stopWatching();
            }
            base.Dispose(disposing);
        }
    }
}
