// Stand-in for DevExpress WinForms: the chart control; it paints its series from a bound list or added points and repaints when the list changes.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraCharts.Native;
using DevExpress.XtraCharts.Runtime;
using DevExpress.XtraGrid;

namespace DevExpress.XtraCharts
{
    public class ChartScrollEventArgs : EventArgs
    {
        public ChartScrollEventArgs(RangeInfo newXRange)
        {
            NewXRange = newXRange;
        }

        public RangeInfo NewXRange { get; }
    }

    public delegate void ChartScrollEventHandler(object sender, ChartScrollEventArgs e);

    public class ChartZoomEventArgs : EventArgs
    {
    }

    public delegate void ChartZoomEventHandler(object sender, ChartZoomEventArgs e);

    public class ChartControl : Control, ISupportInitialize
    {
        private object _dataSource;
        private Action _stopWatching = () => { };
        private Diagram _diagram;
        private string _paletteName = "Office";

        public ChartControl()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            BackColor = Color.White;
            Series = new SeriesCollection(this);
            Titles = new ChartCollection<ChartTitle>(RequestRepaint);
            Navigation = new ChartNavigation(this);
        }

        public event EventHandler BoundDataChanged;
        public event ChartScrollEventHandler Scroll;
        public event ChartZoomEventHandler Zoom;

        public object DataSource
        {
            get { return _dataSource; }
            set
            {
                _stopWatching();
                _dataSource = value;
                _stopWatching = BoundData.Watch(value, OnBoundDataChanged);
                OnBoundDataChanged();
            }
        }

        public Diagram Diagram
        {
            get { return _diagram; }
            set
            {
                _diagram = value;
                if (value != null)
                {
                    value.Chart = this;
                }
                RequestRepaint();
            }
        }

        public SeriesCollection Series { get; }

        public Series[] SeriesSerializable
        {
            get
            {
                var items = new Series[Series.Count];
                Series.CopyTo(items, 0);
                return items;
            }
            set
            {
                Series.Clear();
                Series.AddRange(value);
            }
        }

        public ChartCollection<ChartTitle> Titles { get; }
        public Legend Legend { get; } = new Legend();
        public ChartCollection<Legend> Legends { get; } = new ChartCollection<Legend>();
        public PaletteRepository PaletteRepository { get; } = new PaletteRepository();
        public BorderOptions BorderOptions { get; } = new BorderOptions();
        public CrosshairOptions CrosshairOptions { get; } = new CrosshairOptions();

        public string PaletteName
        {
            get { return _paletteName; }
            set
            {
                _paletteName = value;
                RequestRepaint();
            }
        }

        internal ChartNavigation Navigation { get; }
        internal List<KeyValuePair<Rectangle, Series>> LegendHits { get; } = new List<KeyValuePair<Rectangle, Series>>();

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            RequestRepaint();
        }

        internal void RequestRepaint()
        {
            BoundData.Post(this, Invalidate);
        }

        private void OnBoundDataChanged()
        {
            BoundData.Post(this, () =>
            {
                Invalidate();
                BoundDataChanged?.Invoke(this, EventArgs.Empty);
            });
        }

        internal void RaiseScroll(ChartScrollEventArgs e)
        {
            Scroll?.Invoke(this, e);
        }

        internal void RaiseZoom(ChartZoomEventArgs e)
        {
            Zoom?.Invoke(this, e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            new ChartPainter(this, e.Graphics).Paint(ClientRectangle);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            foreach (KeyValuePair<Rectangle, Series> hit in LegendHits)
            {
                if (hit.Key.Contains(e.Location))
                {
                    hit.Value.Visible = !hit.Value.Visible;
                    return;
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Navigation.MouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Navigation.MouseMove(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            Navigation.MouseWheel(e);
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
