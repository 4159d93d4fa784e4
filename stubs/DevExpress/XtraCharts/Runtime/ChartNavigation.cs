// Stand-in for DevExpress WinForms: zooming (mouse wheel) and scrolling (dragging) a chart's X axis, raising Zoom and Scroll.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraCharts.Native;

namespace DevExpress.XtraCharts.Runtime
{
    // Only time axes are navigated: the charts' Scroll handlers read the ranges as times.
    internal class ChartNavigation
    {
        private readonly ChartControl _chart;
        private Rectangle _plot;
        private XScale _scale;
        private int _dragX;

        public ChartNavigation(ChartControl chart)
        {
            _chart = chart;
        }

        // The plots of one paint share the X scale: the area is their union.
        public void SetPlot(Rectangle plot, XScale scale)
        {
            _plot = scale == _scale ? Rectangle.Union(_plot, plot) : plot;
            _scale = scale;
        }

        public void MouseDown(MouseEventArgs e)
        {
            _dragX = e.X;
        }

        public void MouseMove(MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || !CanNavigate() || e.X == _dragX)
            {
                return;
            }
            double shift = (_dragX - e.X) * (_scale.Max - _scale.Min) / _plot.Width;
            _dragX = e.X;
            _chart.RaiseScroll(new ChartScrollEventArgs(SetRange(_scale.Min + shift, _scale.Max + shift)));
        }

        public void MouseWheel(MouseEventArgs e)
        {
            if (!CanNavigate() || e.Delta == 0 || !_plot.Contains(e.Location))
            {
                return;
            }
            double factor = e.Delta > 0 ? 0.8 : 1.25;
            double center = _scale.Min + (e.X - _plot.Left) * (_scale.Max - _scale.Min) / _plot.Width;
            SetRange(center - (center - _scale.Min) * factor, center + (_scale.Max - center) * factor);
            _chart.RaiseZoom(new ChartZoomEventArgs());
        }

        private bool CanNavigate()
        {
            return _scale != null && _scale.IsDateTime && _plot.Width > 0 && _chart.Diagram is XYDiagram2D;
        }

        private RangeInfo SetRange(double min, double max)
        {
            Axis axisX = ((XYDiagram2D)_chart.Diagram).AxisX;
            _scale.Min = min;
            _scale.Max = max;
            axisX.VisualRange.SetMinMaxValues(_scale.ToArgument(min), _scale.ToArgument(max));
            return new RangeInfo(_scale.ToArgument(min), _scale.ToArgument(max));
        }
    }
}
