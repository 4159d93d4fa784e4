// Stand-in for DevExpress WinForms: chart element base, collections, titles, legends, palettes and chart enums.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using DevExpress.Utils;

namespace DevExpress.XtraCharts
{
    public enum ChartElementVisibility
    {
        Auto,
        Visible,
        Hidden,
    }

    public enum ViewType
    {
        Bar,
        StackedBar,
    }

    public enum ScaleType
    {
        Auto,
        Qualitative,
        Numerical,
        DateTime,
    }

    public enum ChartDataMemberType
    {
        Argument,
        Value,
        ToolTipHint,
        SeriesName,
    }

    public enum AxisAlignment
    {
        Near,
        Far,
    }

    public enum TextOrientation
    {
        Horizontal,
        TopToBottom,
        BottomToTop,
    }

    public enum ResolveOverlappingMode
    {
        None,
        Default,
    }

    public enum PieSeriesLabelPosition
    {
        Inside,
        TwoColumns,
    }

    public enum FillMode
    {
        Empty,
        Solid,
    }

    public enum LegendAlignmentHorizontal
    {
        LeftOutside,
        Left,
        Center,
        Right,
        RightOutside,
    }

    public enum LegendAlignmentVertical
    {
        TopOutside,
        Top,
        Center,
        Bottom,
        BottomOutside,
    }

    public enum LegendMarkerMode
    {
        None,
        Marker,
        CheckBox,
        MarkerAndCheckBox,
        CheckBoxAndMarker,
    }

    // Everything a chart designer puts between BeginInit and EndInit.
    public abstract class ChartElement : ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class ChartCollection<T> : Collection<T>
    {
        private readonly Action _changed;

        public ChartCollection()
        {
        }

        internal ChartCollection(Action changed)
        {
            _changed = changed;
        }

        public void AddRange(T[] items)
        {
            foreach (T item in items)
            {
                Add(item);
            }
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            _changed?.Invoke();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            _changed?.Invoke();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            _changed?.Invoke();
        }
    }

    public class RectangleIndents
    {
        public int Left { get; set; }
        public int Top { get; set; }
        public int Right { get; set; }
        public int Bottom { get; set; }
    }

    public class RectangleFillStyle
    {
        public FillMode FillMode { get; set; }
    }

    public class ChartTitle : ChartElement
    {
        public string Text { get; set; }
        public DefaultBoolean Visibility { get; set; } = DefaultBoolean.Default;
        public StringAlignment Alignment { get; set; } = StringAlignment.Center;
        public DevExpress.Drawing.DXFont DXFont { get; set; }
        public int Indent { get; set; }
        public int TitleID { get; set; }
    }

    public class PaneTitle
    {
        public string Text { get; set; }
        public DefaultBoolean Visibility { get; set; } = DefaultBoolean.Default;
    }

    public class LegendTitle
    {
        public string Text { get; set; }
        public bool Visible { get; set; }
        public object Tag { get; set; }
        public RectangleIndents Margins { get; } = new RectangleIndents();
    }

    public class Legend : ChartElement
    {
        public string Name { get; set; }
        public int LegendID { get; set; }
        public DefaultBoolean Visibility { get; set; } = DefaultBoolean.Default;
        public LegendMarkerMode MarkerMode { get; set; } = LegendMarkerMode.Marker;
        public LegendAlignmentHorizontal AlignmentHorizontal { get; set; } = LegendAlignmentHorizontal.Right;
        public LegendAlignmentVertical AlignmentVertical { get; set; } = LegendAlignmentVertical.Top;
        public string DockTargetName { get; set; }
        public LegendTitle Title { get; } = new LegendTitle();
        public RectangleIndents Margins { get; } = new RectangleIndents();
        public RectangleIndents Padding { get; } = new RectangleIndents();
    }

    public class BorderOptions
    {
        public DefaultBoolean Visibility { get; set; } = DefaultBoolean.Default;
    }

    public class CrosshairOptions
    {
        public string GroupHeaderPattern { get; set; }
        public bool ShowOnlyInFocusedPane { get; set; } = true;
    }

    public class PaletteRepository
    {
        private static readonly Dictionary<string, Color[]> Palettes = new Dictionary<string, Color[]>
        {
            { "Office", new[] { Color.FromArgb(79, 129, 189), Color.FromArgb(192, 80, 77), Color.FromArgb(155, 187, 89), Color.FromArgb(128, 100, 162), Color.FromArgb(75, 172, 198), Color.FromArgb(247, 150, 70) } },
            { "Office 2013", new[] { Color.FromArgb(91, 155, 213), Color.FromArgb(237, 125, 49), Color.FromArgb(165, 165, 165), Color.FromArgb(255, 192, 0), Color.FromArgb(68, 114, 196), Color.FromArgb(112, 173, 71) } },
            { "Apex", new[] { Color.FromArgb(206, 185, 102), Color.FromArgb(156, 176, 132), Color.FromArgb(107, 177, 201), Color.FromArgb(101, 133, 207), Color.FromArgb(126, 107, 201), Color.FromArgb(163, 121, 187) } },
            { "Chameleon", new[] { Color.FromArgb(131, 164, 44), Color.FromArgb(230, 168, 46), Color.FromArgb(56, 131, 189), Color.FromArgb(206, 61, 52), Color.FromArgb(131, 92, 168), Color.FromArgb(64, 172, 164) } },
            { "Mixed", new[] { Color.FromArgb(255, 128, 0), Color.FromArgb(0, 128, 192), Color.FromArgb(128, 192, 64), Color.FromArgb(192, 0, 64), Color.FromArgb(128, 64, 192), Color.FromArgb(0, 160, 160) } },
            { "Nature Colors", new[] { Color.FromArgb(101, 140, 55), Color.FromArgb(214, 160, 56), Color.FromArgb(95, 134, 157), Color.FromArgb(154, 84, 54), Color.FromArgb(124, 111, 152), Color.FromArgb(169, 169, 91) } },
            { "Northern Lights", new[] { Color.FromArgb(54, 170, 170), Color.FromArgb(120, 200, 120), Color.FromArgb(90, 120, 200), Color.FromArgb(170, 90, 190), Color.FromArgb(220, 200, 90), Color.FromArgb(230, 120, 120) } },
        };

        public ReadOnlyCollection<string> PaletteNames => new ReadOnlyCollection<string>(new List<string>(Palettes.Keys));

        internal static Color GetColor(string paletteName, int index)
        {
            if (paletteName == null || !Palettes.TryGetValue(paletteName, out Color[] colors))
            {
                colors = Palettes["Office"];
            }
            return colors[Math.Abs(index) % colors.Length];
        }
    }
}
