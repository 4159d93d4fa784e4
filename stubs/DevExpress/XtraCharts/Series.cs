// Stand-in for DevExpress WinForms: chart series, their points (added or bound by member name), views and labels.
using System.Collections.Generic;
using DevExpress.Utils;
using DevExpress.XtraGrid;

namespace DevExpress.XtraCharts
{
    public class Series : ChartElement
    {
        private bool _visible = true;
        private SeriesViewBase _view = new SideBySideBarSeriesView();

        public Series()
        {
            Points = new ChartCollection<SeriesPoint>(Changed);
            ValueDataMembers = new ChartCollection<string>(Changed);
        }

        public string Name { get; set; }
        public int SeriesID { get; set; }
        public string ArgumentDataMember { get; set; }
        public ChartCollection<string> ValueDataMembers { get; }
        public ScaleType ArgumentScaleType { get; set; }
        public DataSourceAdapter DataAdapter { get; set; }
        public ChartCollection<SeriesPoint> Points { get; }
        public SeriesLabelBase Label { get; set; } = new SideBySideBarSeriesLabel();
        public DefaultBoolean LabelsVisibility { get; set; } = DefaultBoolean.Default;
        public string LegendName { get; set; }
        public string LegendTextPattern { get; set; }
        public string CrosshairLabelPattern { get; set; }

        public bool Visible
        {
            get { return _visible; }
            set
            {
                _visible = value;
                Changed();
            }
        }

        public SeriesViewBase View
        {
            get { return _view; }
            set
            {
                _view = value ?? new SideBySideBarSeriesView();
                Changed();
            }
        }

        internal ChartControl Chart { get; set; }

        public void ChangeView(ViewType viewType)
        {
            View = viewType == ViewType.StackedBar ? (SeriesViewBase)new StackedBarSeriesView() : new SideBySideBarSeriesView();
        }

        // The points to draw: the rows of the data source read by the argument and value members, else the added points.
        internal List<SeriesPointData> GetPoints(object chartDataSource)
        {
            var result = new List<SeriesPointData>();
            string argumentMember = ArgumentDataMember ?? FindAdapterMember(ChartDataMemberType.Argument);
            string valueMember = ValueDataMembers.Count > 0 ? ValueDataMembers[0] : FindAdapterMember(ChartDataMemberType.Value);
            string hintMember = FindAdapterMember(ChartDataMemberType.ToolTipHint);
            if (chartDataSource != null && valueMember != null)
            {
                foreach (object row in BoundData.GetRows(chartDataSource))
                {
                    if (BoundData.TryGetNumber(BoundData.GetValue(row, valueMember), out double value))
                    {
                        result.Add(new SeriesPointData(BoundData.GetValue(row, argumentMember), value, BoundData.GetValue(row, hintMember)));
                    }
                }
                return result;
            }
            foreach (SeriesPoint point in Points)
            {
                if (point.Values.Length > 0 && BoundData.TryGetNumber(point.Values[0], out double value))
                {
                    result.Add(new SeriesPointData(point.Argument, value, null));
                }
            }
            return result;
        }

        private string FindAdapterMember(ChartDataMemberType type)
        {
            if (DataAdapter != null)
            {
                foreach (DataMember member in DataAdapter.DataMembers)
                {
                    if (member.DataMemberType == type && !string.IsNullOrEmpty(member.ColumnName))
                    {
                        return member.ColumnName;
                    }
                }
            }
            return null;
        }

        private void Changed()
        {
            Chart?.RequestRepaint();
        }
    }

    internal struct SeriesPointData
    {
        public SeriesPointData(object argument, double value, object hint)
        {
            Argument = argument;
            Value = value;
            Hint = hint;
        }

        public object Argument { get; }
        public double Value { get; }
        public object Hint { get; }
    }

    public class SeriesCollection : ChartCollection<Series>
    {
        private readonly ChartControl _chart;

        internal SeriesCollection(ChartControl chart)
            : base(chart.RequestRepaint)
        {
            _chart = chart;
        }

        public Series this[string name]
        {
            get
            {
                foreach (Series series in this)
                {
                    if (series.Name == name)
                    {
                        return series;
                    }
                }
                return null;
            }
        }

        protected override void InsertItem(int index, Series item)
        {
            item.Chart = _chart;
            base.InsertItem(index, item);
        }
    }

    public class SeriesPoint : ChartElement
    {
        public SeriesPoint(object argument, params object[] values)
        {
            Argument = argument;
            Values = values ?? new object[0];
        }

        public object Argument { get; set; }
        public object[] Values { get; set; }
    }

    public class DataMember
    {
        public string ColumnName { get; set; }
        public ChartDataMemberType DataMemberType { get; set; }
    }

    public class DataSourceAdapter : ChartElement
    {
        public ChartCollection<DataMember> DataMembers { get; } = new ChartCollection<DataMember>();
    }

    public abstract class SeriesViewBase : ChartElement
    {
    }

    public abstract class XYDiagramSeriesViewBase : SeriesViewBase
    {
        public string PaneName { get; set; }
        public string AxisYName { get; set; }
    }

    public class SwiftPlotSeriesView : XYDiagramSeriesViewBase
    {
    }

    public abstract class BarSeriesView : XYDiagramSeriesViewBase
    {
    }

    public class SideBySideBarSeriesView : BarSeriesView
    {
    }

    public class StackedBarSeriesView : BarSeriesView
    {
    }

    public class PieSeriesView : SeriesViewBase
    {
    }

    public abstract class SeriesLabelBase : ChartElement
    {
        public string TextPattern { get; set; }
        public TextOrientation TextOrientation { get; set; }
        public ResolveOverlappingMode ResolveOverlappingMode { get; set; }
    }

    public class SideBySideBarSeriesLabel : SeriesLabelBase
    {
        public bool ShowForZeroValues { get; set; }
    }

    public class PieSeriesLabel : SeriesLabelBase
    {
        public PieSeriesLabelPosition Position { get; set; }
    }
}
