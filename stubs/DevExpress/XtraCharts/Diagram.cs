// Stand-in for DevExpress WinForms: chart diagrams, their panes, axes, axis ranges and labels.
using System.Collections.Generic;
using DevExpress.Utils;

namespace DevExpress.XtraCharts
{
    public abstract class Diagram : ChartElement
    {
        internal ChartControl Chart { get; set; }
    }

    // An XY diagram: one X axis shared by the default pane and the added panes, a Y axis and optional secondary Y axes.
    public abstract class XYDiagram2D : Diagram
    {
        protected XYDiagram2D()
        {
            AxisX = new Axis(this);
            AxisY = new Axis(this);
            Panes = new XYDiagramPaneCollection(this);
            DefaultPane.Owner = this;
        }

        public Axis AxisX { get; }
        public Axis AxisY { get; }
        public XYDiagramDefaultPane DefaultPane { get; } = new XYDiagramDefaultPane();
        public XYDiagramPaneCollection Panes { get; }
        public bool EnableAxisXZooming { get; set; }
        public DefaultBoolean DependentAxesYRange { get; set; } = DefaultBoolean.Default;

        internal abstract IEnumerable<Axis> GetSecondaryAxesY();
    }

    public class XYDiagram : XYDiagram2D
    {
        public ChartCollection<SecondaryAxisY> SecondaryAxesY { get; } = new ChartCollection<SecondaryAxisY>();

        internal override IEnumerable<Axis> GetSecondaryAxesY()
        {
            return SecondaryAxesY;
        }
    }

    public class SwiftPlotDiagram : XYDiagram2D
    {
        public ChartCollection<SwiftPlotDiagramSecondaryAxisY> SecondaryAxesY { get; } = new ChartCollection<SwiftPlotDiagramSecondaryAxisY>();

        internal override IEnumerable<Axis> GetSecondaryAxesY()
        {
            return SecondaryAxesY;
        }
    }

    public class Axis : ChartElement
    {
        private readonly Dictionary<XYDiagramPaneBase, bool> _visibilityInPanes = new Dictionary<XYDiagramPaneBase, bool>();

        public Axis()
            : this(null)
        {
        }

        internal Axis(XYDiagram2D diagram)
        {
            Diagram = diagram;
            WholeRange = new Range(this);
            VisualRange = new Range(this);
        }

        public string Name { get; set; }
        public int AxisID { get; set; }
        public AxisAlignment Alignment { get; set; }
        public DefaultBoolean Visibility { get; set; } = DefaultBoolean.Default;
        public string VisibleInPanesSerializable { get; set; }
        public bool StickToEdge { get; set; }
        public GridLines GridLines { get; } = new GridLines();
        public AxisLabel Label { get; } = new AxisLabel();
        public NumericScaleOptions NumericScaleOptions { get; } = new NumericScaleOptions();
        public DateTimeScaleOptions DateTimeScaleOptions { get; } = new DateTimeScaleOptions();
        public Range WholeRange { get; }
        public Range VisualRange { get; }
        public ChartCollection<CustomAxisLabel> CustomLabels { get; } = new ChartCollection<CustomAxisLabel>();

        internal XYDiagram2D Diagram { get; }

        public void SetVisibilityInPane(bool visible, XYDiagramPaneBase pane)
        {
            if (pane != null)
            {
                _visibilityInPanes[pane] = visible;
                Diagram?.Chart?.RequestRepaint();
            }
        }

        public bool GetVisibilityInPane(XYDiagramPaneBase pane)
        {
            return pane == null || !_visibilityInPanes.TryGetValue(pane, out bool visible) || visible;
        }
    }

    public class SecondaryAxisY : Axis
    {
    }

    public class SwiftPlotDiagramSecondaryAxisY : Axis
    {
    }

    public class GridLines
    {
        public bool Visible { get; set; }
    }

    public class NumericScaleOptions
    {
        public bool AutoGrid { get; set; } = true;
        public double GridOffset { get; set; }
    }

    public enum DateTimeMeasureUnit
    {
        Second,
        Minute,
        Hour,
        Day,
    }

    public class DateTimeScaleOptions
    {
        public DateTimeMeasureUnit MeasureUnit { get; set; } = DateTimeMeasureUnit.Second;
    }

    public class AxisLabel2D
    {
        public string TextPattern { get; set; }
    }

    public class AxisLabel : AxisLabel2D
    {
        public TextOrientation TextOrientation { get; set; }
    }

    public class CustomAxisLabel : ChartElement
    {
        public string Name { get; set; }
        public object AxisValue { get; set; }
    }

    // An axis range: what was set, else what the chart found in its data when it last painted.
    public class Range
    {
        private readonly Axis _axis;
        private object _min;
        private object _max;

        internal Range(Axis axis)
        {
            _axis = axis;
        }

        public object MinValue => _min ?? AutoMinValue;
        public object MaxValue => _max ?? AutoMaxValue;
        public bool AutoSideMargins { get; set; } = true;
        public double StartSideMargin { get; set; }
        public double EndSideMargin { get; set; }

        internal object AutoMinValue { get; set; }
        internal object AutoMaxValue { get; set; }
        internal bool IsSet => _min != null && _max != null;
        internal object SetMin => _min;
        internal object SetMax => _max;

        public void SetMinMaxValues(object minValue, object maxValue)
        {
            _min = minValue;
            _max = maxValue;
            _axis?.Diagram?.Chart?.RequestRepaint();
        }
    }

    public class RangeInfo
    {
        public RangeInfo(object minValue, object maxValue)
        {
            MinValue = minValue;
            MaxValue = maxValue;
        }

        public object MinValue { get; }
        public object MaxValue { get; }
    }

    public abstract class XYDiagramPaneBase : ChartElement
    {
        private ChartElementVisibility _visibility;

        public string Name { get; set; }
        public PaneTitle Title { get; } = new PaneTitle();
        public DefaultBoolean EnableAxisXScrolling { get; set; } = DefaultBoolean.Default;
        public DefaultBoolean EnableAxisXZooming { get; set; } = DefaultBoolean.Default;
        public RectangleFillStyle FillStyle { get; } = new RectangleFillStyle();

        public ChartElementVisibility Visibility
        {
            get { return _visibility; }
            set
            {
                _visibility = value;
                Owner?.Chart?.RequestRepaint();
            }
        }

        internal XYDiagram2D Owner { get; set; }
    }

    public class XYDiagramDefaultPane : XYDiagramPaneBase
    {
    }

    public class XYDiagramPane : XYDiagramPaneBase
    {
        public int PaneID { get; set; }
    }

    public class XYDiagramPaneCollection : ChartCollection<XYDiagramPane>
    {
        private readonly XYDiagram2D _diagram;

        internal XYDiagramPaneCollection(XYDiagram2D diagram)
            : base(() => diagram.Chart?.RequestRepaint())
        {
            _diagram = diagram;
        }

        protected override void InsertItem(int index, XYDiagramPane item)
        {
            item.Owner = _diagram;
            base.InsertItem(index, item);
        }

        public XYDiagramPane this[string name]
        {
            get
            {
                foreach (XYDiagramPane pane in this)
                {
                    if (pane.Name == name)
                    {
                        return pane;
                    }
                }
                return null;
            }
        }
    }
}
