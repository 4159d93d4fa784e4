// Stand-in for DevExpress WinForms: paints a chart plainly: titles, XY panes with lines and bars, or pie slices, and a legend row.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using DevExpress.Utils;
using DevExpress.XtraGrid;

namespace DevExpress.XtraCharts.Native
{
    // The X axis as painted: categories (bars, text arguments) or a numeric or time span.
    internal class XScale
    {
        public bool Categorical;
        public bool IsDateTime;
        public string TimeFormat = "HH:mm:ss";
        public double Min;
        public double Max;
        public List<string> Categories = new List<string>();

        public static bool TryGetX(object argument, out double x)
        {
            if (argument is DateTime time)
            {
                x = time.Ticks;
                return true;
            }
            return BoundData.TryGetNumber(argument is string ? null : argument, out x);
        }

        public object ToArgument(double x)
        {
            return IsDateTime ? (object)new DateTime((long)Math.Max(0, x)) : x;
        }
    }

    internal static class ChartText
    {
        private static readonly Regex Placeholder = new Regex(@"\{(\w+)(?::([^}]*))?\}");

        // Fills a DevExpress text pattern: {S} series, {A} argument, {V} value, {VP} percent, {TV} total, {HINT} hint.
        public static string Format(string pattern, string series, object argument, double value, object hint, double total)
        {
            if (string.IsNullOrEmpty(pattern))
            {
                return value.ToString("G4", CultureInfo.CurrentCulture);
            }
            string text = Placeholder.Replace(pattern, m =>
            {
                string format = m.Groups[2].Success ? m.Groups[2].Value : null;
                switch (m.Groups[1].Value)
                {
                    case "S":
                        return series ?? string.Empty;
                    case "A":
                        return argument is IFormattable formattable && format != null ? formattable.ToString(format, CultureInfo.CurrentCulture) : Convert.ToString(argument, CultureInfo.CurrentCulture);
                    case "V":
                        return value.ToString(format ?? "G4", CultureInfo.CurrentCulture);
                    case "VP":
                        return (total > 0 ? value / total : 0).ToString(format ?? "P0", CultureInfo.CurrentCulture);
                    case "TV":
                        return total.ToString(format ?? "G4", CultureInfo.CurrentCulture);
                    case "HINT":
                        return Convert.ToString(hint, CultureInfo.CurrentCulture);
                    default:
                        return m.Value;
                }
            });
            return text.Replace("\\n", " ").Replace("\n", " ");
        }

        public static string Argument(object argument)
        {
            return argument is DateTime time ? time.ToString("HH:mm:ss", CultureInfo.CurrentCulture) : Convert.ToString(argument, CultureInfo.CurrentCulture) ?? string.Empty;
        }
    }

    internal class ChartPainter
    {
        private readonly ChartControl _chart;
        private readonly Graphics _g;
        private readonly Font _font;
        private readonly List<SeriesData> _series = new List<SeriesData>();

        public ChartPainter(ChartControl chart, Graphics graphics)
        {
            _chart = chart;
            _g = graphics;
            _font = chart.Font;
        }

        private class SeriesData
        {
            public Series Series;
            public List<SeriesPointData> Points;
            public Color Color;
        }

        public void Paint(Rectangle bounds)
        {
            _g.Clear(_chart.BackColor);
            _g.SmoothingMode = SmoothingMode.AntiAlias;
            Rectangle area = PaintTitles(Rectangle.Inflate(bounds, -4, -4));
            for (int i = 0; i < _chart.Series.Count; i++)
            {
                Series series = _chart.Series[i];
                if (series.Visible)
                {
                    _series.Add(new SeriesData { Series = series, Points = series.GetPoints(_chart.DataSource), Color = PaletteRepository.GetColor(_chart.PaletteName, i) });
                }
            }
            area = PaintLegend(area);
            if (_series.Any(s => s.Series.View is PieSeriesView))
            {
                PaintPies(area);
            }
            else
            {
                PaintPanes(area);
            }
            if (_chart.BorderOptions.Visibility != DefaultBoolean.False)
            {
                _g.DrawRectangle(Pens.Gray, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
            }
        }

        private Rectangle PaintTitles(Rectangle area)
        {
            foreach (ChartTitle title in _chart.Titles)
            {
                if (title.Visibility == DefaultBoolean.False || string.IsNullOrEmpty(title.Text))
                {
                    continue;
                }
                using (var font = new Font(_font, FontStyle.Bold))
                using (var format = new StringFormat { Alignment = title.Alignment })
                {
                    int height = (int)Math.Ceiling(_g.MeasureString(title.Text, font, area.Width).Height);
                    _g.DrawString(title.Text, font, Brushes.Black, new RectangleF(area.X + title.Indent, area.Y, area.Width - title.Indent, height), format);
                    area = Rectangle.FromLTRB(area.Left, area.Top + height + 2, area.Right, area.Bottom);
                }
            }
            return area;
        }

        private Legend FindLegend(string name)
        {
            return _chart.Legends.FirstOrDefault(l => name != null && l.Name == name) ?? _chart.Legend;
        }

        private class LegendEntry
        {
            public string Text;
            public Color Color;
            public Series Series;
            public int X;
            public int Row;
        }

        // Legend entries (series, or pie slices) in rows under the diagram; with a check box marker a hidden series
        // stays listed, and a click on its entry shows or hides it.
        private Rectangle PaintLegend(Rectangle area)
        {
            var entries = new List<LegendEntry>();
            string title = null;
            for (int i = 0; i < _chart.Series.Count; i++)
            {
                Series series = _chart.Series[i];
                Legend legend = FindLegend(series.LegendName);
                bool checkable = legend.MarkerMode == LegendMarkerMode.CheckBox || legend.MarkerMode == LegendMarkerMode.MarkerAndCheckBox || legend.MarkerMode == LegendMarkerMode.CheckBoxAndMarker;
                if (legend.Visibility == DefaultBoolean.False || (!series.Visible && !checkable))
                {
                    continue;
                }
                if (title == null && legend.Title.Visible && !string.IsNullOrEmpty(legend.Title.Text))
                {
                    title = legend.Title.Text;
                }
                List<SeriesPointData> points = _series.FirstOrDefault(d => d.Series == series)?.Points ?? new List<SeriesPointData>();
                if (series.View is PieSeriesView)
                {
                    for (int p = 0; p < points.Count; p++)
                    {
                        entries.Add(new LegendEntry { Text = ChartText.Argument(points[p].Argument), Color = PaletteRepository.GetColor(_chart.PaletteName, p) });
                    }
                }
                else
                {
                    double mean = points.Count > 0 ? points.Average(p => p.Value) : 0;
                    string text = ChartText.Format(series.LegendTextPattern ?? "{S}", series.Name, null, mean, null, 0);
                    text = string.IsNullOrWhiteSpace(text) ? series.Name : text;
                    entries.Add(new LegendEntry { Text = text, Color = PaletteRepository.GetColor(_chart.PaletteName, i), Series = checkable ? series : null });
                }
            }
            _chart.LegendHits.Clear();
            if (entries.Count == 0)
            {
                return area;
            }
            int rowHeight = _font.Height + 4;
            int x = title != null ? (int)_g.MeasureString(title, _font).Width + 8 : 0;
            int row = 0;
            foreach (LegendEntry entry in entries)
            {
                int width = (int)_g.MeasureString(entry.Text, _font).Width + rowHeight * (entry.Series != null ? 2 : 1) + 8;
                if (x > 0 && x + width > area.Width)
                {
                    row++;
                    x = 0;
                }
                entry.X = x;
                entry.Row = row;
                x += width;
            }
            int top = area.Bottom - (row + 1) * rowHeight;
            if (title != null)
            {
                using (var bold = new Font(_font, FontStyle.Bold))
                {
                    _g.DrawString(title, bold, Brushes.Black, area.X, top);
                }
            }
            foreach (LegendEntry entry in entries)
            {
                int left = area.X + entry.X;
                int y = top + entry.Row * rowHeight;
                var box = new Rectangle(left, y + 3, rowHeight - 6, rowHeight - 6);
                if (entry.Series != null)
                {
                    _g.DrawRectangle(Pens.DimGray, box);
                    if (entry.Series.Visible)
                    {
                        _g.DrawLines(Pens.Black, new[] { new Point(box.Left + 2, box.Top + box.Height / 2), new Point(box.Left + box.Width / 2, box.Bottom - 2), new Point(box.Right - 2, box.Top + 2) });
                    }
                    _chart.LegendHits.Add(new KeyValuePair<Rectangle, Series>(new Rectangle(left, y, rowHeight * 2, rowHeight), entry.Series));
                    box.Offset(rowHeight, 0);
                }
                using (var brush = new SolidBrush(entry.Color))
                {
                    _g.FillRectangle(brush, box);
                }
                _g.DrawString(entry.Text, _font, Brushes.Black, box.Right + 4, y);
            }
            return Rectangle.FromLTRB(area.Left, area.Top, area.Right, top - 2);
        }

        private void PaintPies(Rectangle area)
        {
            List<SeriesData> pies = _series.Where(s => s.Series.View is PieSeriesView).ToList();
            int slotWidth = area.Width / pies.Count;
            for (int p = 0; p < pies.Count; p++)
            {
                Series series = pies[p].Series;
                List<SeriesPointData> points = pies[p].Points;
                int size = Math.Min(slotWidth, area.Height) - 16;
                if (size < 8)
                {
                    continue;
                }
                var pie = new Rectangle(area.X + p * slotWidth + (slotWidth - size) / 2, area.Y + (area.Height - size) / 2, size, size);
                double total = points.Where(pt => pt.Value > 0).Sum(pt => pt.Value);
                if (total <= 0)
                {
                    _g.DrawEllipse(Pens.LightGray, pie);
                    continue;
                }
                float angle = -90;
                for (int i = 0; i < points.Count; i++)
                {
                    if (points[i].Value <= 0)
                    {
                        continue;
                    }
                    float sweep = (float)(points[i].Value / total * 360);
                    using (var brush = new SolidBrush(PaletteRepository.GetColor(_chart.PaletteName, i)))
                    {
                        _g.FillPie(brush, pie, angle, sweep);
                    }
                    _g.DrawPie(Pens.White, pie, angle, sweep);
                    if (series.LabelsVisibility != DefaultBoolean.False && sweep >= 12)
                    {
                        double middle = (angle + sweep / 2) * Math.PI / 180;
                        string text = ChartText.Format(series.Label?.TextPattern ?? "{A}: {VP:P0}", series.Name, points[i].Argument, points[i].Value, points[i].Hint, total);
                        SizeF textSize = _g.MeasureString(text, _font);
                        float cx = pie.X + pie.Width / 2f + (float)(Math.Cos(middle) * size * 0.32) - textSize.Width / 2;
                        float cy = pie.Y + pie.Height / 2f + (float)(Math.Sin(middle) * size * 0.32) - textSize.Height / 2;
                        _g.DrawString(text, _font, Brushes.Black, cx, cy);
                    }
                    angle += sweep;
                }
            }
        }

        private void PaintPanes(Rectangle area)
        {
            var diagram = _chart.Diagram as XYDiagram2D;
            XYDiagramPaneBase defaultPane = diagram != null ? diagram.DefaultPane : (XYDiagramPaneBase)new XYDiagramDefaultPane();
            var panes = new List<XYDiagramPaneBase> { defaultPane };
            if (diagram != null)
            {
                panes.AddRange(diagram.Panes);
            }
            var paneSeries = panes.ToDictionary(p => p, p => new List<SeriesData>());
            foreach (SeriesData data in _series)
            {
                string paneName = (data.Series.View as XYDiagramSeriesViewBase)?.PaneName;
                XYDiagramPaneBase pane = paneName != null && diagram != null ? diagram.Panes[paneName] : null;
                paneSeries[pane ?? defaultPane].Add(data);
            }
            List<XYDiagramPaneBase> shown = panes.Where(p => p.Visibility == ChartElementVisibility.Visible
                || (p.Visibility == ChartElementVisibility.Auto && (paneSeries[p].Count > 0 || panes.Count == 1))).ToList();
            if (shown.Count == 0 || area.Height < 20)
            {
                return;
            }
            XScale scale = BuildXScale(diagram, shown.SelectMany(p => paneSeries[p]).ToList());
            int height = area.Height / shown.Count;
            for (int i = 0; i < shown.Count; i++)
            {
                PaintPane(diagram, shown[i], paneSeries[shown[i]], new Rectangle(area.X, area.Y + i * height, area.Width, height), scale);
            }
        }

        // One X scale for all panes: categories when bars or text arguments are drawn, else the set, visual or data range.
        private XScale BuildXScale(XYDiagram2D diagram, List<SeriesData> series)
        {
            var scale = new XScale();
            var arguments = series.SelectMany(s => s.Points).Select(p => p.Argument).ToList();
            scale.Categorical = series.Any(s => s.Series.View is BarSeriesView) || arguments.Any(a => !XScale.TryGetX(a, out _));
            if (scale.Categorical)
            {
                scale.Categories = arguments.Select(ChartText.Argument).Distinct().ToList();
                return scale;
            }
            scale.IsDateTime = arguments.Any(a => a is DateTime) || series.Any(s => s.Series.ArgumentScaleType == ScaleType.DateTime)
                || (diagram != null && (diagram.AxisX.VisualRange.SetMin is DateTime || diagram.AxisX.WholeRange.SetMin is DateTime));
            if (diagram != null)
            {
                DateTimeMeasureUnit unit = diagram.AxisX.DateTimeScaleOptions.MeasureUnit;
                scale.TimeFormat = unit >= DateTimeMeasureUnit.Day ? "d" : unit >= DateTimeMeasureUnit.Minute ? "HH:mm" : "HH:mm:ss";
            }
            var xs = arguments.Select(a => XScale.TryGetX(a, out double x) ? x : 0).ToList();
            scale.Min = xs.Count > 0 ? xs.Min() : 0;
            scale.Max = xs.Count > 0 ? xs.Max() : 1;
            if (diagram != null)
            {
                diagram.AxisX.WholeRange.AutoMinValue = scale.ToArgument(scale.Min);
                diagram.AxisX.WholeRange.AutoMaxValue = scale.ToArgument(scale.Max);
                Range range = diagram.AxisX.VisualRange.IsSet ? diagram.AxisX.VisualRange : diagram.AxisX.WholeRange;
                if (range.IsSet && XScale.TryGetX(range.SetMin, out double min) && XScale.TryGetX(range.SetMax, out double max))
                {
                    scale.Min = min;
                    scale.Max = max;
                }
            }
            if (scale.Max <= scale.Min)
            {
                scale.Max = scale.Min + (scale.IsDateTime ? TimeSpan.TicksPerSecond : 1);
            }
            if (diagram != null)
            {
                diagram.AxisX.VisualRange.AutoMinValue = scale.ToArgument(scale.Min);
                diagram.AxisX.VisualRange.AutoMaxValue = scale.ToArgument(scale.Max);
            }
            return scale;
        }

        private void PaintPane(XYDiagram2D diagram, XYDiagramPaneBase pane, List<SeriesData> series, Rectangle bounds, XScale scale)
        {
            int top = bounds.Top;
            if (pane.Title.Visibility == DefaultBoolean.True && !string.IsNullOrEmpty(pane.Title.Text))
            {
                _g.DrawString(pane.Title.Text, _font, Brushes.Black, bounds.X + 64, top);
                top += _font.Height + 2;
            }
            bool showX = diagram == null || (diagram.AxisX.Visibility != DefaultBoolean.False && diagram.AxisX.GetVisibilityInPane(pane));
            Rectangle plot = Rectangle.FromLTRB(bounds.Left + 64, top + 4, bounds.Right - 8, bounds.Bottom - (showX ? _font.Height + 6 : 4));
            if (plot.Width < 10 || plot.Height < 10)
            {
                return;
            }
            if (!scale.Categorical)
            {
                _chart.Navigation.SetPlot(plot, scale);
            }

            List<SeriesData> bars = series.Where(s => s.Series.View is BarSeriesView).ToList();
            var values = new List<double>();
            var stacked = new double[scale.Categories.Count];
            foreach (SeriesData data in series)
            {
                foreach (SeriesPointData point in data.Points)
                {
                    int category = scale.Categorical ? scale.Categories.IndexOf(ChartText.Argument(point.Argument)) : -1;
                    if (data.Series.View is StackedBarSeriesView && category >= 0)
                    {
                        stacked[category] += point.Value;
                        values.Add(stacked[category]);
                    }
                    else
                    {
                        values.Add(point.Value);
                    }
                }
            }
            double yMin = Math.Min(0, values.Count > 0 ? values.Min() : 0);
            double yMax = Math.Max(yMin, values.Count > 0 ? values.Max() : 1);
            if (yMax - yMin < 1e-9)
            {
                yMax = yMin + 1;
            }
            yMax += (yMax - yMin) * (bars.Any(b => b.Series.LabelsVisibility == DefaultBoolean.True) ? 0.15 : 0.05);
            Func<double, float> toY = v => (float)(plot.Bottom - (v - yMin) / (yMax - yMin) * plot.Height);

            Axis axisY = AxisYFor(diagram, series);
            _g.FillRectangle(Brushes.White, plot);
            using (var grid = new Pen(Color.Gainsboro))
            using (var right = new StringFormat { Alignment = StringAlignment.Far, LineAlignment = StringAlignment.Center })
            {
                for (int k = 0; k <= 4; k++)
                {
                    double v = yMin + (yMax - yMin) * k / 4;
                    _g.DrawLine(grid, plot.Left, toY(v), plot.Right, toY(v));
                    string text = ChartText.Format(axisY?.Label.TextPattern ?? "{V}", null, null, v, null, 0);
                    _g.DrawString(text, _font, Brushes.DimGray, new RectangleF(bounds.Left, toY(v) - _font.Height, plot.Left - bounds.Left - 3, _font.Height * 2), right);
                }
            }
            _g.DrawRectangle(Pens.Gray, plot);
            if (diagram != null && axisY == diagram.AxisY && pane == diagram.DefaultPane)
            {
                PaintCustomLabels(axisY, plot, yMin, yMax, toY);
            }
            if (showX)
            {
                PaintXLabels(plot, scale);
            }

            GraphicsState state = _g.Save();
            _g.SetClip(plot);
            PaintBars(bars, plot, scale, toY);
            foreach (SeriesData data in series.Where(s => !(s.Series.View is BarSeriesView)))
            {
                PaintLine(data, plot, scale, toY);
            }
            _g.Restore(state);
        }

        private static Axis AxisYFor(XYDiagram2D diagram, List<SeriesData> series)
        {
            if (diagram == null)
            {
                return null;
            }
            string name = series.Select(s => (s.Series.View as XYDiagramSeriesViewBase)?.AxisYName).FirstOrDefault(n => n != null);
            return diagram.GetSecondaryAxesY().FirstOrDefault(a => a.Name == name) ?? diagram.AxisY;
        }

        private void PaintCustomLabels(Axis axisY, Rectangle plot, double yMin, double yMax, Func<double, float> toY)
        {
            using (var pen = new Pen(Color.DarkOrange) { DashStyle = DashStyle.Dash })
            {
                foreach (CustomAxisLabel label in axisY.CustomLabels)
                {
                    if (BoundData.TryGetNumber(label.AxisValue, out double v) && v >= yMin && v <= yMax)
                    {
                        float y = toY(v);
                        _g.DrawLine(pen, plot.Left, y, plot.Right, y);
                        string text = label.Name ?? string.Empty;
                        SizeF size = _g.MeasureString(text, _font);
                        _g.FillRectangle(Brushes.DarkOrange, plot.Right - size.Width - 2, y - size.Height, size.Width + 2, size.Height);
                        _g.DrawString(text, _font, Brushes.White, plot.Right - size.Width - 1, y - size.Height);
                    }
                }
            }
        }

        private void PaintXLabels(Rectangle plot, XScale scale)
        {
            using (var center = new StringFormat { Alignment = StringAlignment.Center })
            {
                if (scale.Categorical)
                {
                    if (scale.Categories.Count == 0)
                    {
                        return;
                    }
                    float slot = plot.Width / (float)scale.Categories.Count;
                    float widest = scale.Categories.Max(c => _g.MeasureString(c, _font).Width);
                    int step = Math.Max(1, (int)Math.Ceiling(widest / Math.Max(1, slot)));
                    for (int c = 0; c < scale.Categories.Count; c += step)
                    {
                        _g.DrawString(scale.Categories[c], _font, Brushes.DimGray, plot.Left + slot * (c + 0.5f), plot.Bottom + 2, center);
                    }
                    return;
                }
                for (int k = 0; k <= 4; k++)
                {
                    double x = scale.Min + (scale.Max - scale.Min) * k / 4;
                    string text = scale.IsDateTime ? ((DateTime)scale.ToArgument(x)).ToString(scale.TimeFormat, CultureInfo.CurrentCulture) : x.ToString("G4", CultureInfo.CurrentCulture);
                    float width = _g.MeasureString(text, _font).Width;
                    float left = Math.Min(Math.Max(plot.Left + plot.Width * k / 4f - width / 2, plot.Left - 20), plot.Right - width + 6);
                    _g.DrawString(text, _font, Brushes.DimGray, left, plot.Bottom + 2);
                }
            }
        }

        // Bars of a category side by side, stacked series on one pile in the last place.
        private void PaintBars(List<SeriesData> bars, Rectangle plot, XScale scale, Func<double, float> toY)
        {
            if (bars.Count == 0 || scale.Categories.Count == 0)
            {
                return;
            }
            List<SeriesData> sideBySide = bars.Where(b => !(b.Series.View is StackedBarSeriesView)).ToList();
            int groups = sideBySide.Count + (bars.Count > sideBySide.Count ? 1 : 0);
            float slot = plot.Width / (float)scale.Categories.Count;
            float barWidth = slot * 0.8f / groups;
            var piles = new double[scale.Categories.Count];
            foreach (SeriesData data in bars)
            {
                bool isStacked = data.Series.View is StackedBarSeriesView;
                int group = isStacked ? groups - 1 : sideBySide.IndexOf(data);
                using (var brush = new SolidBrush(data.Color))
                {
                    foreach (SeriesPointData point in data.Points)
                    {
                        int c = scale.Categories.IndexOf(ChartText.Argument(point.Argument));
                        if (c < 0)
                        {
                            continue;
                        }
                        double from = isStacked ? piles[c] : 0;
                        double to = from + point.Value;
                        if (isStacked)
                        {
                            piles[c] = to;
                        }
                        float left = plot.Left + slot * c + slot * 0.1f + group * barWidth;
                        float top = toY(Math.Max(from, to));
                        float height = Math.Max(1, toY(Math.Min(from, to)) - top);
                        _g.FillRectangle(brush, left, top, Math.Max(1, barWidth - 1), height);
                        if (data.Series.LabelsVisibility == DefaultBoolean.True)
                        {
                            string text = ChartText.Format(data.Series.Label?.TextPattern ?? "{V}", data.Series.Name, point.Argument, point.Value, point.Hint, 0);
                            PaintBarLabel(text, data.Series.Label?.TextOrientation ?? TextOrientation.Horizontal, left + barWidth / 2, top);
                        }
                    }
                }
            }
        }

        private void PaintBarLabel(string text, TextOrientation orientation, float x, float top)
        {
            SizeF size = _g.MeasureString(text, _font);
            if (orientation == TextOrientation.Horizontal)
            {
                _g.DrawString(text, _font, Brushes.Black, x - size.Width / 2, top - size.Height);
                return;
            }
            GraphicsState state = _g.Save();
            _g.TranslateTransform(x, top - 2);
            _g.RotateTransform(orientation == TextOrientation.BottomToTop ? -90 : 90);
            _g.DrawString(text, _font, Brushes.Black, orientation == TextOrientation.BottomToTop ? 0 : -size.Width, -size.Height / 2);
            _g.Restore(state);
        }

        private void PaintLine(SeriesData data, Rectangle plot, XScale scale, Func<double, float> toY)
        {
            var points = new List<PointF>();
            foreach (SeriesPointData point in data.Points)
            {
                float x;
                if (scale.Categorical)
                {
                    int c = scale.Categories.IndexOf(ChartText.Argument(point.Argument));
                    if (c < 0)
                    {
                        continue;
                    }
                    x = plot.Left + plot.Width * (c + 0.5f) / Math.Max(1, scale.Categories.Count);
                }
                else
                {
                    XScale.TryGetX(point.Argument, out double value);
                    x = (float)(plot.Left + (value - scale.Min) / (scale.Max - scale.Min) * plot.Width);
                }
                points.Add(new PointF(x, toY(point.Value)));
            }
            using (var pen = new Pen(data.Color, 1.5f))
            using (var brush = new SolidBrush(data.Color))
            {
                if (points.Count > 1)
                {
                    _g.DrawLines(pen, points.ToArray());
                }
                else if (points.Count == 1)
                {
                    _g.FillEllipse(brush, points[0].X - 2, points[0].Y - 2, 4, 4);
                }
            }
        }
    }
}
