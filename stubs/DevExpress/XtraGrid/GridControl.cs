// Stand-in for DevExpress WinForms: the grid control, hosting a DataGridView that its main view fills from the bound rows.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    public class ViewRepositoryCollection : Collection<BaseView>
    {
        public void AddRange(BaseView[] views)
        {
            foreach (BaseView view in views)
            {
                Add(view);
            }
        }
    }

    public class GridControl : UserControl, ISupportInitialize
    {
        private readonly TextBox _findBox = new TextBox { Dock = DockStyle.Top, Visible = false };
        private readonly Label _loadingLabel = new Label { Dock = DockStyle.Fill, Visible = false, Text = "Loading...", TextAlign = ContentAlignment.MiddleCenter, BackColor = SystemColors.Window };
        private readonly Timer _liveTimer = new Timer { Interval = 1000 };
        private object _dataSource;
        private Action _stopWatching = () => { };
        private BaseView _mainView;

        public GridControl()
        {
            Table = new DataGridView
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
            };
            Controls.Add(_loadingLabel);
            Controls.Add(Table);
            Controls.Add(_findBox);
            Table.CellValueNeeded += (s, e) => e.Value = (MainView as GridView)?.GetDisplayText(e.RowIndex, e.ColumnIndex);
            Table.MouseDoubleClick += (s, e) => MainView?.RaiseDoubleClick(new DXMouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta));
            Table.MouseUp += (s, e) =>
            {
                if (e.Button == MouseButtons.Right)
                {
                    (MainView as GridView)?.ShowPopupMenu(e.Location);
                }
            };
            _findBox.TextChanged += (s, e) =>
            {
                if (MainView is GridView view)
                {
                    view.FindFilterText = _findBox.Text;
                }
            };
            _liveTimer.Tick += (s, e) => Table.Invalidate();
        }

        public ViewRepositoryCollection ViewCollection { get; } = new ViewRepositoryCollection();
        public DevExpress.XtraBars.RepositoryItemCollection RepositoryItems { get; } = new DevExpress.XtraBars.RepositoryItemCollection();

        public BaseView MainView
        {
            get { return _mainView; }
            set
            {
                if (_mainView == value)
                {
                    return;
                }
                _mainView = value;
                if (value != null)
                {
                    if (!ViewCollection.Contains(value))
                    {
                        ViewCollection.Add(value);
                    }
                    value.GridControl = this;
                    value.Attach();
                }
            }
        }

        // A list (or a RealTimeSource or list source over one); the view shows its rows and follows its changes.
        public object DataSource
        {
            get { return _dataSource; }
            set
            {
                _stopWatching();
                _dataSource = value;
                _stopWatching = BoundData.Watch(value, () => BoundData.Post(this, RefreshRows));
                _liveTimer.Enabled = value is DevExpress.Data.RealTimeSource;
                RefreshRows();
            }
        }

        internal DataGridView Table { get; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            MainView?.Attach();
        }

        internal void ShowFindBox(string text)
        {
            _findBox.Text = text;
            _findBox.Visible = true;
            _findBox.Focus();
        }

        internal void ShowLoading(bool show)
        {
            _loadingLabel.Visible = show;
            if (show)
            {
                _loadingLabel.BringToFront();
            }
        }

        private void RefreshRows()
        {
            (MainView as GridView)?.RefreshData();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _stopWatching();
                _liveTimer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
