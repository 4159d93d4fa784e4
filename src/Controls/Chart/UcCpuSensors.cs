/*
 * A DevExpress WinForms user control that plots CPU temperature, load, clock and power against
 * time in one swift-plot diagram, split into a default pane and three named panes. The chart's
 * nine series bind by column name to a ChartSensorDataCollection that is set as the chart's data
 * source. Callers push samples through SetData, which appends each one, drops points older than
 * SelectedTimeRange minutes and moves the X-axis ranges to the current time. The Scroll and Zoom
 * handlers update two fields that SetData reads to decide whether the visible window keeps
 * following new data and how wide that window is. The other public members find panes and series
 * by the name strings that InitializeComponent assigns and toggle their visibility, scrolling,
 * palette and title.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Drawing;
using DevExpress.Utils;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using MelneZo.QuickCPU.Model;
using MelneZo.QuickCPU.Model.Chart;
using MelneZo.QuickCPU.Model.Chart.Collection;

namespace MelneZo.QuickCPU.Controls.Chart
{
    /// <summary>
    /// Hosts a single ChartControl docked to fill the control; every public member works on that
    /// chart or on its bound collection.
    /// </summary>
    internal class UcCpuSensors : XtraUserControl
    {
        #region Fields
        /// <summary>
        /// Created in InitializeData and used as the chart's DataSource. SetData appends to it and
        /// trims its front, and ClearDataSource and SetTemperatureUnitsForSeries empty it.
        /// </summary>
        private ChartSensorDataCollection _chartSensorDataCollection;

        private IContainer components = null;
        /// <summary>
        /// Created in InitializeComponent, so it is null until that call has run.
        /// </summary>
        private ChartControl chartCpuSensors;

        //CPU Pane Names
        private readonly string _paneCpuTemperatureName = "PaneCpuTemperature";
        /// <summary>
        /// InitializeComponent reads these same readonly fields to name the panes and to set legend
        /// dock targets. Field initializers run before the constructor body, so the names already
        /// exist when InitializeComponent runs, and a lookup by name always matches the designer
        /// setup.
        /// </summary>
        private readonly string _paneCpuLoadName = "PaneCpuLoad";
        private readonly string _paneCpuClockName = "PaneCpuClock";
        private readonly string _paneCpuPowerName = "PaneCpuPower";

        //CPU Temperature Pane series
        private readonly string _seriesDistanceToTjMaxName = "SeriesDistanceToTJMax";

        // CPU Load Pane series
        private readonly string _seriesLoad = "SeriesLoad";
        /// <summary>
        /// The P-core and E-core series are created with Visible = false, so only the combined load
        /// and clock series show until ShowHybridCoreSeries(true) is called.
        /// </summary>
        private readonly string _seriesLoadPcores = "SeriesLoadPcores";
        private readonly string _seriesLoadEcores = "SeriesLoadEcores";

        // CPU Clock Pane series
        private readonly string _seriesClock = "SeriesClock";
        private readonly string _seriesClockPcores = "SeriesClockPcores";
        private readonly string _seriesClockEcores = "SeriesClockEcores";

        /// <summary>
        /// True after any zoom, or after a scroll that leaves both ends of the window away from the
        /// edges of the whole range. While true, SetData leaves the visual range alone so the
        /// user's view stays put.
        /// </summary>
        private bool _mainChartManualZoom = false;
        /// <summary>
        /// TimeSpan.MinValue means no scroll has been recorded yet; in that case SetData uses a
        /// one-minute visible window.
        /// </summary>
        private TimeSpan _mainChartTimeRange = TimeSpan.MinValue;
        /// <summary>
        /// Minutes of history that are kept in the collection and covered by the whole X range.
        /// SetData reads it on every call.
        /// </summary>
        private int _chartSelectedTimeRange = 20;
        #endregion

        #region Constructor
        public UcCpuSensors()
        {
            // Must run first: InitializeData assigns the data source to chartCpuSensors, which is
            // null until InitializeComponent creates it.
            InitializeComponent();

            InitializeData();
        }
        #endregion

        #region Private/Internal Methods
        private void InitializeData()
        {
            _chartSensorDataCollection = new ChartSensorDataCollection();

            chartCpuSensors.DataSource = _chartSensorDataCollection;
        }
        #endregion

        #region Properties and Methods
        public bool CombineCrosshairOption
        {
            // Inverted mapping: true clears ShowOnlyInFocusedPane, so the crosshair is no longer
            // confined to the focused pane.
            get { return !chartCpuSensors.CrosshairOptions.ShowOnlyInFocusedPane; }
            set { chartCpuSensors.CrosshairOptions.ShowOnlyInFocusedPane = !value; }
        }

        public bool DistanceToTjMaxTempSeriesVisible
        {
            get { return GetChartSeriesIsVisible(_seriesDistanceToTjMaxName); }
            set { SetChartSeriesVisibility(_seriesDistanceToTjMaxName, value); }
        }
        /// <summary>
        /// These private toggles exist only for ShowHybridCoreSeries and work through the
        /// name-based helpers below.
        /// </summary>
        private bool LoadSeriesVisible
        {
            get { return GetChartSeriesIsVisible(_seriesLoad); }
            set { SetChartSeriesVisibility(_seriesLoad, value); }
        }
        private bool LoadPcoresSeriesVisible
        {
            get { return GetChartSeriesIsVisible(_seriesLoadPcores); }
            set { SetChartSeriesVisibility(_seriesLoadPcores, value); }
        }
        private bool LoadEcoresSeriesVisible
        {
            get { return GetChartSeriesIsVisible(_seriesLoadEcores); }
            set { SetChartSeriesVisibility(_seriesLoadEcores, value); }
        }

        private bool ClockSeriesVisible
        {
            get { return GetChartSeriesIsVisible(_seriesClock); }
            set { SetChartSeriesVisibility(_seriesClock, value); }
        }
        private bool ClockPcoresSeriesVisible
        {
            get { return GetChartSeriesIsVisible(_seriesClockPcores); }
            set { SetChartSeriesVisibility(_seriesClockPcores, value); }
        }
        private bool ClockEcoresSeriesVisible
        {
            get { return GetChartSeriesIsVisible(_seriesClockEcores); }
            set { SetChartSeriesVisibility(_seriesClockEcores, value); }
        }

        /// <summary>
        /// Returns false when the chart, its series collection or the name is null, or when the
        /// lookup yields null, so false means either hidden or not found.
        /// </summary>
        private bool GetChartSeriesIsVisible(string seriesName)
        {
            if (chartCpuSensors != null && chartCpuSensors.Series != null && seriesName != null)
            {
                Series series = chartCpuSensors.Series[seriesName];
                if (series != null)
                {
                    return series.Visible;
                }
            }
            return false;
        }
        /// <summary>
        /// Does nothing under the same conditions in which GetChartSeriesIsVisible returns false,
        /// so an unknown name is silently ignored.
        /// </summary>
        private void SetChartSeriesVisibility(string seriesName, bool isVisible)
        {
            if (chartCpuSensors != null && chartCpuSensors.Series != null && seriesName != null)
            {
                Series series = chartCpuSensors.Series[seriesName];
                if (series != null)
                {
                    series.Visible = isVisible;
                }
            }
        }

        /// <summary>
        /// Switches the load and clock panes between two mutually exclusive states: true shows the
        /// P-core and E-core series and hides the combined one, and false does the reverse. The
        /// temperature and power series are never touched.
        /// </summary>
        public void ShowHybridCoreSeries(bool showSeries)
        {
            if (showSeries)
            {
                LoadSeriesVisible = false;
                LoadPcoresSeriesVisible = true;
                LoadEcoresSeriesVisible = true;

                ClockSeriesVisible = false;
                ClockPcoresSeriesVisible = true;
                ClockEcoresSeriesVisible = true;
            }
            else
            {
                LoadSeriesVisible = true;
                LoadPcoresSeriesVisible = false;
                LoadEcoresSeriesVisible = false;

                ClockSeriesVisible = true;
                ClockPcoresSeriesVisible = false;
                ClockEcoresSeriesVisible = false;
            }
        }

        public string Palette
        {
            set
            {
                // A name not found in the palette repository is ignored, and the current palette
                // stays.
                if (chartCpuSensors.PaletteRepository != null
                    && chartCpuSensors.PaletteRepository.PaletteNames != null
                    && chartCpuSensors.PaletteRepository.PaletteNames.Contains(value))
                {
                    chartCpuSensors.PaletteName = value;
                }
            }
        }


        /// <summary>
        /// Acts only when the diagram's exact runtime type is SwiftPlotDiagram. CpuTemperature, and
        /// any type other than the three mapped ones, leaves pane null, so the call does nothing.
        /// </summary>
        public void SetAxisXVisibilityInPane(bool isVisible, ApplicationChartType chartType)
        {
            if (chartCpuSensors != null
                && chartCpuSensors.Diagram != null
                && chartCpuSensors.Diagram.GetType() == typeof(SwiftPlotDiagram))
            {
                var swiftPlotDiagram = (SwiftPlotDiagram) chartCpuSensors.Diagram;

                if (swiftPlotDiagram != null)
                {
                    //Get XYDiagramPane based on Chart Type
                    XYDiagramPaneBase pane = null;
                    if (chartType == ApplicationChartType.CpuClock)
                    {
                        pane = swiftPlotDiagram.Panes[_paneCpuClockName];
                    }
                    else if (chartType == ApplicationChartType.CpuPower)
                    {
                        pane = swiftPlotDiagram.Panes[_paneCpuPowerName];
                    }
                    else if (chartType == ApplicationChartType.CpuLoad)
                    {
                        pane = swiftPlotDiagram.Panes[_paneCpuLoadName];
                    }

                    if (pane != null && swiftPlotDiagram.AxisX != null)
                    {
                        //Set Axis Visibility in Pane
                        swiftPlotDiagram.AxisX.SetVisibilityInPane(isVisible, pane);
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same chart-type-to-pane mapping as SetAxisXVisibilityInPane. At design time
        /// scrolling is False for the load pane and True for the clock and power panes.
        /// </summary>
        public void SetAxisXScrollingInPane(ApplicationChartType chartType, bool isScrollable)
        {
            if (chartCpuSensors != null
                && chartCpuSensors.Diagram != null
                && chartCpuSensors.Diagram.GetType() == typeof(SwiftPlotDiagram))
            {
                var swiftPlotDiagram = (SwiftPlotDiagram)chartCpuSensors.Diagram;

                if (swiftPlotDiagram != null)
                {
                    //Get XYDiagramPane based on Chart Type
                    XYDiagramPaneBase pane = null;
                    if (chartType == ApplicationChartType.CpuClock)
                    {
                        pane = swiftPlotDiagram.Panes[_paneCpuClockName];
                    }
                    else if (chartType == ApplicationChartType.CpuPower)
                    {
                        pane = swiftPlotDiagram.Panes[_paneCpuPowerName];
                    }
                    else if (chartType == ApplicationChartType.CpuLoad)
                    {
                        pane = swiftPlotDiagram.Panes[_paneCpuLoadName];
                    }

                    if (pane != null)
                    {
                        pane.EnableAxisXScrolling = isScrollable ? DefaultBoolean.True : DefaultBoolean.False;
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the two methods above, this one casts the diagram without checking its type.
        /// CpuTemperature maps to DefaultPane, the only pane that is not found by name.
        /// </summary>
        public void SetPaneVisibilityState(ApplicationChartType chartType, ChartElementVisibility visibilityState)
        {
            if (chartCpuSensors != null && chartCpuSensors.Diagram != null)
            {
                SwiftPlotDiagram diagram = (SwiftPlotDiagram)chartCpuSensors.Diagram;
                if (chartType == ApplicationChartType.CpuTemperature)
                {
                    diagram.DefaultPane.Visibility = visibilityState;
                }
                else if (chartType == ApplicationChartType.CpuLoad)
                {
                    XYDiagramPane pane = diagram.Panes[_paneCpuLoadName];
                    if (pane != null)
                    {
                        pane.Visibility = visibilityState;
                    }
                }
                else if (chartType == ApplicationChartType.CpuClock)
                {
                    XYDiagramPane pane = diagram.Panes[_paneCpuClockName];
                    if (pane != null)
                    {
                        pane.Visibility = visibilityState;
                    }
                }
                else if (chartType == ApplicationChartType.CpuPower)
                {
                    XYDiagramPane pane = diagram.Panes[_paneCpuPowerName];
                    if (pane != null)
                    {
                        pane.Visibility = visibilityState;
                    }
                }
            }
        }

        /// <summary>
        /// A new value takes effect on the next SetData call, which then trims to the new range and
        /// resizes the whole X range.
        /// </summary>
        public int SelectedTimeRange
        {
            get { return _chartSelectedTimeRange; }
            set { this._chartSelectedTimeRange = value; }
        }
        /// <summary>
        /// Write-only; it sets the text of the first title only. The designer adds a single title
        /// with Visibility set to False, so setting the text alone does not make it appear.
        /// </summary>
        public string Title
        {
            set
            {
                if (chartCpuSensors.Titles != null && chartCpuSensors.Titles.Count > 0)
                {
                    chartCpuSensors.Titles[0].Text = value;
                }
            }
        }

        public void ClearDataSource()
        {
            if (_chartSensorDataCollection != null)
            {
                _chartSensorDataCollection.Clear();
            }
        }

        /// <summary>
        /// Changes only the crosshair pattern of the series named "Temperature" and the primary
        /// Y-axis label. It then clears the collection so that points recorded in the old unit are
        /// not plotted next to new ones. The clear is skipped if the label or the series is not
        /// found.
        /// </summary>
        public void SetTemperatureUnitsForSeries(TemperatureUnitType temperatureUnitType)
        {
            if (chartCpuSensors != null
                   && chartCpuSensors.Diagram != null
                   && chartCpuSensors.Series != null)
            {
                AxisLabel axislabel = ((SwiftPlotDiagram)chartCpuSensors.Diagram).AxisY.Label;
                Series series = chartCpuSensors.Series["Temperature"];

                if (axislabel != null && series != null)
                {
                    if (temperatureUnitType == TemperatureUnitType.Fahrenheit)
                    {
                        axislabel.TextPattern = "°";
                        series.CrosshairLabelPattern = "F";
                    }
                    else
                    {
                        axislabel.TextPattern = "°";
                        series.CrosshairLabelPattern = "C";
                    }
                    _chartSensorDataCollection.Clear();
                }
            }
        }

        /// <summary>
        /// A null sample is ignored. Otherwise three steps run in order: append, trim old points
        /// from the front, then set the axis ranges.
        /// </summary>
        public void SetData(ChartGeneralData chartData)
        {
            if (chartData != null)
            {

                _chartSensorDataCollection.Add(chartData);
                if (_chartSensorDataCollection.Count > 0)
                {
                    // remove the oldest points that fall outside the selected time range
                    while (_chartSensorDataCollection[0].TimeStamp < chartData.TimeStamp.AddMinutes(-_chartSelectedTimeRange))
                    {
                        // Trims from the front, so timestamps are taken to be in ascending order.
                        // Example: with a range of 20 and a new sample at 10:30:00, the cutoff is
                        // 10:10:00 and every leading point stamped earlier is removed. With a
                        // non-negative range the new point itself is never older than the cutoff,
                        // so the loop stops before the collection is empty.
                        _chartSensorDataCollection.RemoveAt(0);
                    }
                }

                // Set Time Axis Range - To fill up chart as data comes in there won't be the issue of a sudden transition of the x axis upon the arrival of second data value.
                if (chartCpuSensors.Diagram != null)
                {
                    SwiftPlotDiagram spd = (SwiftPlotDiagram)chartCpuSensors.Diagram;
                    // Uses DateTime.Now rather than the sample's timestamp, so the whole range
                    // always covers the last SelectedTimeRange minutes of wall-clock time. With
                    // the default of 20 that is now minus 20 minutes to now.
                    spd.AxisX.WholeRange.SetMinMaxValues(System.DateTime.Now.AddMinutes(-_chartSelectedTimeRange), System.DateTime.Now);
                    if (!_mainChartManualZoom)
                    {
                        if (_mainChartTimeRange != TimeSpan.MinValue)
                        {
                            // Keeps the width recorded by the last scroll, now anchored at the
                            // present. Example: a scroll that produced a five-minute window gives
                            // a visual range of now minus 300 seconds to now.
                            spd.AxisX.VisualRange.SetMinMaxValues(System.DateTime.Now.AddSeconds(-_mainChartTimeRange.TotalSeconds), System.DateTime.Now);
                        }
                        else
                        {
                            spd.AxisX.VisualRange.SetMinMaxValues(System.DateTime.Now.AddMinutes(-1), System.DateTime.Now);
                        }
                    }
                }
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Records the width of the new window and decides whether auto-follow resumes. If either
        /// end lies within one second of the matching end of the whole range, the view counts as
        /// not manual. Example: whole range 10:00–10:20 and new range 10:15–10:19:59.5, so the max
        /// is 0.5 s from the edge and following resumes. The casts expect DateTime range values.
        /// </summary>
        internal void chartCpuSensors_Scroll(object sender, ChartScrollEventArgs e)
        {

            SwiftPlotDiagram diagram = (SwiftPlotDiagram)chartCpuSensors.Diagram;

            DateTime newMin = (DateTime)e.NewXRange.MinValue;
            DateTime newMax = (DateTime)e.NewXRange.MaxValue;
            _mainChartTimeRange = newMax - newMin;

            DateTime fullDateTimeMin = (DateTime)diagram.AxisX.WholeRange.MinValue;
            DateTime fullDateTimeMax = (DateTime)diagram.AxisX.WholeRange.MaxValue;
            if (Math.Abs(newMin.Subtract(fullDateTimeMin).TotalSeconds) <= 1 || Math.Abs(newMax.Subtract(fullDateTimeMax).TotalSeconds) <= 1)
            {
                _mainChartManualZoom = false;
            }
            else
            {
                _mainChartManualZoom = true;
            }
        }

        /// <summary>
        /// Any zoom stops auto-follow but does not update _mainChartTimeRange. Only a later scroll
        /// that ends near an edge turns following back on.
        /// </summary>
        internal void chartCpuSensors_Zoom(object sender, ChartZoomEventArgs e)
        {
            _mainChartManualZoom = true;
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Disposes the designer container and then lets the base class dispose the child controls,
        /// including the chart.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the diagram: a default temperature pane, three named panes with PaneIDs 0–2,
        /// three secondary Y axes, four legends (three docked to the named panes) and nine series.
        /// Each series maps TimeStamp plus one value column by name onto the items of the bound
        /// collection, and the four P-core and E-core series start hidden. The BeginInit/EndInit
        /// pairs bracket all setup, and the Scroll and Zoom handlers are attached before layout
        /// resumes.
        /// </summary>
        private void InitializeComponent()
        {
            SwiftPlotDiagram swiftPlotDiagram1 = new SwiftPlotDiagram();
            XYDiagramPane xyDiagramPane1 = new XYDiagramPane();
            XYDiagramPane xyDiagramPane2 = new XYDiagramPane();
            XYDiagramPane xyDiagramPane3 = new XYDiagramPane();
            SwiftPlotDiagramSecondaryAxisY swiftPlotDiagramSecondaryAxisY1 = new SwiftPlotDiagramSecondaryAxisY();
            SwiftPlotDiagramSecondaryAxisY swiftPlotDiagramSecondaryAxisY2 = new SwiftPlotDiagramSecondaryAxisY();
            SwiftPlotDiagramSecondaryAxisY swiftPlotDiagramSecondaryAxisY3 = new SwiftPlotDiagramSecondaryAxisY();
            Legend legend1 = new Legend();
            Legend legend2 = new Legend();
            Legend legend3 = new Legend();
            Legend legend4 = new Legend();
            Series series1 = new Series();
            DataSourceAdapter dataSourceAdapter1 = new DataSourceAdapter();
            DataMember dataMember1 = new DataMember();
            DataMember dataMember2 = new DataMember();
            SeriesPoint seriesPoint1 = new SeriesPoint("SeriesPointArgument", new object[] { 0D });
            SwiftPlotSeriesView swiftPlotSeriesView1 = new SwiftPlotSeriesView();
            Series series2 = new Series();
            DataSourceAdapter dataSourceAdapter2 = new DataSourceAdapter();
            DataMember dataMember3 = new DataMember();
            DataMember dataMember4 = new DataMember();
            SwiftPlotSeriesView swiftPlotSeriesView2 = new SwiftPlotSeriesView();
            Series series3 = new Series();
            DataSourceAdapter dataSourceAdapter3 = new DataSourceAdapter();
            DataMember dataMember5 = new DataMember();
            DataMember dataMember6 = new DataMember();
            SwiftPlotSeriesView swiftPlotSeriesView3 = new SwiftPlotSeriesView();
            Series series4 = new Series();
            DataSourceAdapter dataSourceAdapter4 = new DataSourceAdapter();
            DataMember dataMember7 = new DataMember();
            DataMember dataMember8 = new DataMember();
            SwiftPlotSeriesView swiftPlotSeriesView4 = new SwiftPlotSeriesView();
            Series series5 = new Series();
            DataSourceAdapter dataSourceAdapter5 = new DataSourceAdapter();
            DataMember dataMember9 = new DataMember();
            DataMember dataMember10 = new DataMember();
            SwiftPlotSeriesView swiftPlotSeriesView5 = new SwiftPlotSeriesView();
            Series series6 = new Series();
            DataSourceAdapter dataSourceAdapter6 = new DataSourceAdapter();
            DataMember dataMember11 = new DataMember();
            DataMember dataMember12 = new DataMember();
            SwiftPlotSeriesView swiftPlotSeriesView6 = new SwiftPlotSeriesView();
            Series series7 = new Series();
            DataSourceAdapter dataSourceAdapter7 = new DataSourceAdapter();
            DataMember dataMember13 = new DataMember();
            DataMember dataMember14 = new DataMember();
            SwiftPlotSeriesView swiftPlotSeriesView7 = new SwiftPlotSeriesView();
            Series series8 = new Series();
            DataSourceAdapter dataSourceAdapter8 = new DataSourceAdapter();
            DataMember dataMember15 = new DataMember();
            DataMember dataMember16 = new DataMember();
            SwiftPlotSeriesView swiftPlotSeriesView8 = new SwiftPlotSeriesView();
            Series series9 = new Series();
            DataSourceAdapter dataSourceAdapter9 = new DataSourceAdapter();
            DataMember dataMember17 = new DataMember();
            DataMember dataMember18 = new DataMember();
            SwiftPlotSeriesView swiftPlotSeriesView9 = new SwiftPlotSeriesView();
            ChartTitle chartTitle1 = new ChartTitle();
            this.chartCpuSensors = new ChartControl();
            ((ISupportInitialize)(this.chartCpuSensors)).BeginInit();
            ((ISupportInitialize)(swiftPlotDiagram1)).BeginInit();
            ((ISupportInitialize)(xyDiagramPane1)).BeginInit();
            ((ISupportInitialize)(xyDiagramPane2)).BeginInit();
            ((ISupportInitialize)(xyDiagramPane3)).BeginInit();
            ((ISupportInitialize)(swiftPlotDiagramSecondaryAxisY1)).BeginInit();
            ((ISupportInitialize)(swiftPlotDiagramSecondaryAxisY2)).BeginInit();
            ((ISupportInitialize)(swiftPlotDiagramSecondaryAxisY3)).BeginInit();
            ((ISupportInitialize)(legend1)).BeginInit();
            ((ISupportInitialize)(legend2)).BeginInit();
            ((ISupportInitialize)(legend3)).BeginInit();
            ((ISupportInitialize)(legend4)).BeginInit();
            ((ISupportInitialize)(series1)).BeginInit();
            ((ISupportInitialize)(swiftPlotSeriesView1)).BeginInit();
            ((ISupportInitialize)(series2)).BeginInit();
            ((ISupportInitialize)(swiftPlotSeriesView2)).BeginInit();
            ((ISupportInitialize)(series3)).BeginInit();
            ((ISupportInitialize)(swiftPlotSeriesView3)).BeginInit();
            ((ISupportInitialize)(series4)).BeginInit();
            ((ISupportInitialize)(swiftPlotSeriesView4)).BeginInit();
            ((ISupportInitialize)(series5)).BeginInit();
            ((ISupportInitialize)(swiftPlotSeriesView5)).BeginInit();
            ((ISupportInitialize)(series6)).BeginInit();
            ((ISupportInitialize)(swiftPlotSeriesView6)).BeginInit();
            ((ISupportInitialize)(series7)).BeginInit();
            ((ISupportInitialize)(swiftPlotSeriesView7)).BeginInit();
            ((ISupportInitialize)(series8)).BeginInit();
            ((ISupportInitialize)(swiftPlotSeriesView8)).BeginInit();
            ((ISupportInitialize)(series9)).BeginInit();
            ((ISupportInitialize)(swiftPlotSeriesView9)).BeginInit();
            this.SuspendLayout();
            // 
            // chartCpuSensors
            // 
            this.chartCpuSensors.BorderOptions.Visibility = DefaultBoolean.False;
            this.chartCpuSensors.CrosshairOptions.GroupHeaderPattern = "CrosshairGroupHeaderPattern";
            swiftPlotDiagram1.AxisX.GridLines.Visible = true;
            swiftPlotDiagram1.AxisX.StickToEdge = true;
            swiftPlotDiagram1.AxisX.Visibility = DefaultBoolean.True;
            swiftPlotDiagram1.AxisX.VisibleInPanesSerializable = "AxisXVisibleInPanes";
            swiftPlotDiagram1.AxisX.WholeRange.AutoSideMargins = false;
            swiftPlotDiagram1.AxisX.WholeRange.EndSideMargin = 0D;
            swiftPlotDiagram1.AxisX.WholeRange.StartSideMargin = 0D;
            swiftPlotDiagram1.AxisY.Alignment = AxisAlignment.Far;
            swiftPlotDiagram1.AxisY.Label.TextPattern = "°";
            swiftPlotDiagram1.AxisY.Visibility = DefaultBoolean.True;
            swiftPlotDiagram1.AxisY.VisibleInPanesSerializable = "AxisYVisibleInPanes";
            swiftPlotDiagram1.DefaultPane.EnableAxisXScrolling = DefaultBoolean.False;
            swiftPlotDiagram1.DefaultPane.Title.Text = "TemperatureTitle";
            swiftPlotDiagram1.DefaultPane.Title.Visibility = DefaultBoolean.True;
            swiftPlotDiagram1.DependentAxesYRange = DefaultBoolean.True;
            swiftPlotDiagram1.EnableAxisXZooming = true;
            xyDiagramPane1.EnableAxisXScrolling = DefaultBoolean.False;
            xyDiagramPane1.EnableAxisXZooming = DefaultBoolean.True;
            xyDiagramPane1.FillStyle.FillMode = FillMode.Solid;
            xyDiagramPane1.Name = _paneCpuLoadName;
            xyDiagramPane1.PaneID = 0;
            xyDiagramPane1.Title.Text = "LoadTitle";
            xyDiagramPane1.Title.Visibility = DefaultBoolean.True;
            xyDiagramPane2.EnableAxisXScrolling = DefaultBoolean.True;
            xyDiagramPane2.EnableAxisXZooming = DefaultBoolean.True;
            xyDiagramPane2.Name = _paneCpuClockName;
            xyDiagramPane2.PaneID = 1;
            xyDiagramPane2.Title.Text = "ClockTitle";
            xyDiagramPane2.Title.Visibility = DefaultBoolean.True;
            xyDiagramPane3.EnableAxisXScrolling = DefaultBoolean.True;
            xyDiagramPane3.EnableAxisXZooming = DefaultBoolean.True;
            xyDiagramPane3.Name = _paneCpuPowerName;
            xyDiagramPane3.PaneID = 2;
            xyDiagramPane3.Title.Text = "PowerTitle";
            xyDiagramPane3.Title.Visibility = DefaultBoolean.True;
            swiftPlotDiagram1.Panes.AddRange(new XYDiagramPane[] {
            xyDiagramPane1,
            xyDiagramPane2,
            xyDiagramPane3});
            swiftPlotDiagramSecondaryAxisY1.AxisID = 27;
            swiftPlotDiagramSecondaryAxisY1.GridLines.Visible = true;
            swiftPlotDiagramSecondaryAxisY1.Label.TextPattern = "LoadAxisLabelPattern";
            swiftPlotDiagramSecondaryAxisY1.Name = "SecondaryAxisYLoad";
            swiftPlotDiagramSecondaryAxisY1.Visibility = DefaultBoolean.True;
            swiftPlotDiagramSecondaryAxisY1.VisibleInPanesSerializable = "LoadAxisVisibleInPanes";
            swiftPlotDiagramSecondaryAxisY2.AxisID = 28;
            swiftPlotDiagramSecondaryAxisY2.GridLines.Visible = true;
            swiftPlotDiagramSecondaryAxisY2.Label.TextPattern = "ClockAxisLabelPattern";
            swiftPlotDiagramSecondaryAxisY2.Name = "SecondaryAxisYClock";
            swiftPlotDiagramSecondaryAxisY2.Visibility = DefaultBoolean.True;
            swiftPlotDiagramSecondaryAxisY2.VisibleInPanesSerializable = "ClockAxisVisibleInPanes";
            swiftPlotDiagramSecondaryAxisY3.AxisID = 29;
            swiftPlotDiagramSecondaryAxisY3.GridLines.Visible = true;
            swiftPlotDiagramSecondaryAxisY3.Label.TextPattern = "PowerAxisLabelPattern";
            swiftPlotDiagramSecondaryAxisY3.Name = "SecondaryAxisYPower";
            swiftPlotDiagramSecondaryAxisY3.Visibility = DefaultBoolean.True;
            swiftPlotDiagramSecondaryAxisY3.VisibleInPanesSerializable = "PowerAxisVisibleInPanes";
            swiftPlotDiagram1.SecondaryAxesY.AddRange(new SwiftPlotDiagramSecondaryAxisY[] {
            swiftPlotDiagramSecondaryAxisY1,
            swiftPlotDiagramSecondaryAxisY2,
            swiftPlotDiagramSecondaryAxisY3});
            this.chartCpuSensors.Diagram = swiftPlotDiagram1;
            this.chartCpuSensors.Dock = DockStyle.Fill;
            this.chartCpuSensors.Legend.AlignmentHorizontal = LegendAlignmentHorizontal.Center;
            this.chartCpuSensors.Legend.AlignmentVertical = LegendAlignmentVertical.BottomOutside;
            this.chartCpuSensors.Legend.Title.Visible = true;
            this.chartCpuSensors.Legend.Visibility = DefaultBoolean.False;
            legend1.AlignmentHorizontal = LegendAlignmentHorizontal.Left;
            legend1.AlignmentVertical = LegendAlignmentVertical.Bottom;
            legend1.LegendID = 0;
            legend1.Margins.Bottom = 3;
            legend1.Margins.Left = 3;
            legend1.Margins.Right = 3;
            legend1.Margins.Top = 3;
            legend1.MarkerMode = LegendMarkerMode.Marker;
            legend1.Name = "LegendTemperature";
            legend1.Padding.Bottom = 6;
            legend1.Padding.Top = 6;
            legend1.Title.Margins.Bottom = 2;
            legend1.Title.Margins.Left = 2;
            legend1.Title.Margins.Right = 2;
            legend1.Title.Margins.Top = 2;
            legend1.Visibility = DefaultBoolean.True;
            legend2.AlignmentHorizontal = LegendAlignmentHorizontal.Left;
            legend2.AlignmentVertical = LegendAlignmentVertical.Bottom;
            legend2.DockTargetName = _paneCpuLoadName;
            legend2.LegendID = 1;
            legend2.Margins.Bottom = 3;
            legend2.Margins.Left = 3;
            legend2.Margins.Right = 3;
            legend2.Margins.Top = 3;
            legend2.MarkerMode = LegendMarkerMode.Marker;
            legend2.Name = "LegendLoad";
            legend2.Padding.Bottom = 6;
            legend2.Padding.Top = 6;
            legend2.Title.Margins.Bottom = 4;
            legend2.Title.Margins.Left = 4;
            legend2.Title.Margins.Right = 4;
            legend2.Title.Margins.Top = 4;
            legend2.Visibility = DefaultBoolean.True;
            legend3.AlignmentHorizontal = LegendAlignmentHorizontal.Left;
            legend3.AlignmentVertical = LegendAlignmentVertical.Bottom;
            legend3.DockTargetName = _paneCpuClockName;
            legend3.LegendID = 2;
            legend3.Margins.Bottom = 3;
            legend3.Margins.Left = 3;
            legend3.Margins.Right = 3;
            legend3.Margins.Top = 3;
            legend3.MarkerMode = LegendMarkerMode.Marker;
            legend3.Name = "LegendClock";
            legend3.Padding.Bottom = 6;
            legend3.Padding.Top = 6;
            legend3.Title.Margins.Bottom = 4;
            legend3.Title.Margins.Left = 4;
            legend3.Title.Margins.Right = 4;
            legend3.Title.Margins.Top = 4;
            legend3.Visibility = DefaultBoolean.True;
            legend4.AlignmentHorizontal = LegendAlignmentHorizontal.Left;
            legend4.AlignmentVertical = LegendAlignmentVertical.Bottom;
            legend4.DockTargetName = _paneCpuPowerName;
            legend4.LegendID = 3;
            legend4.Margins.Bottom = 3;
            legend4.Margins.Left = 3;
            legend4.Margins.Right = 3;
            legend4.Margins.Top = 3;
            legend4.MarkerMode = LegendMarkerMode.Marker;
            legend4.Name = "LegendPower";
            legend4.Padding.Bottom = 6;
            legend4.Padding.Top = 6;
            legend4.Visibility = DefaultBoolean.True;
            this.chartCpuSensors.Legends.AddRange(new Legend[] {
            legend1,
            legend2,
            legend3,
            legend4});
            this.chartCpuSensors.Location = new Point(0, 0);
            this.chartCpuSensors.Name = "chartCpuSensors";
            series1.CrosshairLabelPattern = "C";
            dataMember1.ColumnName = "TimeStamp";
            dataMember2.ColumnName = "Temperature";
            dataMember2.DataMemberType = ChartDataMemberType.Value;
            dataSourceAdapter1.DataMembers.AddRange(new DataMember[] {
            dataMember1,
            dataMember2});
            series1.DataAdapter = dataSourceAdapter1;
            series1.LegendName = "LegendTemperature";
            series1.LegendTextPattern = "TemperatureTitle";
            series1.Name = "Temperature";
            series1.Points.AddRange(new SeriesPoint[] {
            seriesPoint1});
            series1.SeriesID = 0;
            series1.View = swiftPlotSeriesView1;
            series2.CrosshairLabelPattern = "LoadCrosshairPattern";
            dataMember3.ColumnName = "TimeStamp";
            dataMember4.ColumnName = "Load";
            dataMember4.DataMemberType = ChartDataMemberType.Value;
            dataSourceAdapter2.DataMembers.AddRange(new DataMember[] {
            dataMember3,
            dataMember4});
            series2.DataAdapter = dataSourceAdapter2;
            series2.LegendName = "LegendLoad";
            series2.LegendTextPattern = "LoadTitle";
            series2.Name = _seriesLoad;
            series2.SeriesID = 1;
            swiftPlotSeriesView2.AxisYName = "SecondaryAxisYLoad";
            swiftPlotSeriesView2.PaneName = _paneCpuLoadName;
            series2.View = swiftPlotSeriesView2;
            series3.CrosshairLabelPattern = "ClockCrosshairPattern";
            dataMember5.ColumnName = "TimeStamp";
            dataMember6.ColumnName = "Clock";
            dataMember6.DataMemberType = ChartDataMemberType.Value;
            dataSourceAdapter3.DataMembers.AddRange(new DataMember[] {
            dataMember5,
            dataMember6});
            series3.DataAdapter = dataSourceAdapter3;
            series3.LegendName = "LegendClock";
            series3.LegendTextPattern = "ClockTitle";
            series3.Name = _seriesClock;
            series3.SeriesID = 2;
            swiftPlotSeriesView3.AxisYName = "SecondaryAxisYClock";
            swiftPlotSeriesView3.PaneName = _paneCpuClockName;
            series3.View = swiftPlotSeriesView3;
            series4.CrosshairLabelPattern = "DistanceToTjMaxCrosshairPattern";
            dataMember7.ColumnName = "TimeStamp";
            dataMember8.ColumnName = "DistanceToTjMax";
            dataMember8.DataMemberType = ChartDataMemberType.Value;
            dataSourceAdapter4.DataMembers.AddRange(new DataMember[] {
            dataMember7,
            dataMember8});
            series4.DataAdapter = dataSourceAdapter4;
            series4.LegendName = "LegendTemperature";
            series4.LegendTextPattern = "DistanceToTjMaxLegendText";
            series4.Name = _seriesDistanceToTjMaxName;
            series4.SeriesID = 3;
            series4.View = swiftPlotSeriesView4;
            series5.CrosshairLabelPattern = "PowerCrosshairPattern";
            dataMember9.ColumnName = "TimeStamp";
            dataMember10.ColumnName = "PowerPackage";
            dataMember10.DataMemberType = ChartDataMemberType.Value;
            dataSourceAdapter5.DataMembers.AddRange(new DataMember[] {
            dataMember9,
            dataMember10});
            series5.DataAdapter = dataSourceAdapter5;
            series5.LegendName = "LegendPower";
            series5.LegendTextPattern = "PowerTitle";
            series5.Name = "SeriesPower";
            series5.SeriesID = 4;
            swiftPlotSeriesView5.AxisYName = "SecondaryAxisYPower";
            swiftPlotSeriesView5.PaneName = _paneCpuPowerName;
            series5.View = swiftPlotSeriesView5;
            series6.CrosshairLabelPattern = "LoadPcoresCrosshairPattern";
            dataMember11.ColumnName = "TimeStamp";
            dataMember12.ColumnName = "LoadPcores";
            dataMember12.DataMemberType = ChartDataMemberType.Value;
            dataSourceAdapter6.DataMembers.AddRange(new DataMember[] {
            dataMember11,
            dataMember12});
            series6.DataAdapter = dataSourceAdapter6;
            series6.LegendName = "LegendLoad";
            series6.LegendTextPattern = "LoadPcoresLegendText";
            series6.Name = _seriesLoadPcores;
            series6.SeriesID = 5;
            swiftPlotSeriesView6.AxisYName = "SecondaryAxisYLoad";
            swiftPlotSeriesView6.PaneName = _paneCpuLoadName;
            series6.View = swiftPlotSeriesView6;
            series6.Visible = false;
            series7.CrosshairLabelPattern = "LoadEcoresCrosshairPattern";
            dataMember13.ColumnName = "TimeStamp";
            dataMember14.ColumnName = "LoadEcores";
            dataMember14.DataMemberType = ChartDataMemberType.Value;
            dataSourceAdapter7.DataMembers.AddRange(new DataMember[] {
            dataMember13,
            dataMember14});
            series7.DataAdapter = dataSourceAdapter7;
            series7.LegendName = "LegendLoad";
            series7.LegendTextPattern = "LoadEcoresLegendText";
            series7.Name = _seriesLoadEcores;
            series7.SeriesID = 6;
            swiftPlotSeriesView7.AxisYName = "SecondaryAxisYLoad";
            swiftPlotSeriesView7.PaneName = _paneCpuLoadName;
            series7.View = swiftPlotSeriesView7;
            series7.Visible = false;
            series8.CrosshairLabelPattern = "ClockPcoresCrosshairPattern";
            dataMember15.ColumnName = "TimeStamp";
            dataMember16.ColumnName = "ClockPcores";
            dataMember16.DataMemberType = ChartDataMemberType.Value;
            dataSourceAdapter8.DataMembers.AddRange(new DataMember[] {
            dataMember15,
            dataMember16});
            series8.DataAdapter = dataSourceAdapter8;
            series8.LegendName = "LegendClock";
            series8.LegendTextPattern = "ClockPcoresLegendText";
            series8.Name = _seriesClockPcores;
            series8.SeriesID = 7;
            swiftPlotSeriesView8.AxisYName = "SecondaryAxisYClock";
            swiftPlotSeriesView8.PaneName = _paneCpuClockName;
            series8.View = swiftPlotSeriesView8;
            series8.Visible = false;
            series9.CrosshairLabelPattern = "ClockEcoresCrosshairPattern";
            dataMember17.ColumnName = "TimeStamp";
            dataMember18.ColumnName = "ClockEcores";
            dataMember18.DataMemberType = ChartDataMemberType.Value;
            dataSourceAdapter9.DataMembers.AddRange(new DataMember[] {
            dataMember17,
            dataMember18});
            series9.DataAdapter = dataSourceAdapter9;
            series9.LegendName = "LegendClock";
            series9.LegendTextPattern = "ClockEcoresLegendText";
            series9.Name = _seriesClockEcores;
            series9.SeriesID = 8;
            swiftPlotSeriesView9.AxisYName = "SecondaryAxisYClock";
            swiftPlotSeriesView9.PaneName = _paneCpuClockName;
            series9.View = swiftPlotSeriesView9;
            series9.Visible = false;
            this.chartCpuSensors.SeriesSerializable = new Series[] {
            series1,
            series2,
            series3,
            series4,
            series5,
            series6,
            series7,
            series8,
            series9};
            this.chartCpuSensors.Size = new Size(520, 690);
            this.chartCpuSensors.TabIndex = 61;
            chartTitle1.Alignment = StringAlignment.Near;
            chartTitle1.DXFont = new DXFont("FontFamily", 10F);
            chartTitle1.Text = "ChartTitle";
            chartTitle1.TitleID = 0;
            chartTitle1.Visibility = DefaultBoolean.False;
            this.chartCpuSensors.Titles.AddRange(new ChartTitle[] {
            chartTitle1});
            this.chartCpuSensors.Scroll += new ChartScrollEventHandler(this.chartCpuSensors_Scroll);
            this.chartCpuSensors.Zoom += new ChartZoomEventHandler(this.chartCpuSensors_Zoom);
            // 
            // UcCpuSensors
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.chartCpuSensors);
            this.Margin = new Padding(1);
            this.Name = "UcCpuSensors";
            this.Size = new Size(520, 690);
            ((ISupportInitialize)(xyDiagramPane1)).EndInit();
            ((ISupportInitialize)(xyDiagramPane2)).EndInit();
            ((ISupportInitialize)(xyDiagramPane3)).EndInit();
            ((ISupportInitialize)(swiftPlotDiagramSecondaryAxisY1)).EndInit();
            ((ISupportInitialize)(swiftPlotDiagramSecondaryAxisY2)).EndInit();
            ((ISupportInitialize)(swiftPlotDiagramSecondaryAxisY3)).EndInit();
            ((ISupportInitialize)(swiftPlotDiagram1)).EndInit();
            ((ISupportInitialize)(legend1)).EndInit();
            ((ISupportInitialize)(legend2)).EndInit();
            ((ISupportInitialize)(legend3)).EndInit();
            ((ISupportInitialize)(legend4)).EndInit();
            ((ISupportInitialize)(swiftPlotSeriesView1)).EndInit();
            ((ISupportInitialize)(series1)).EndInit();
            ((ISupportInitialize)(swiftPlotSeriesView2)).EndInit();
            ((ISupportInitialize)(series2)).EndInit();
            ((ISupportInitialize)(swiftPlotSeriesView3)).EndInit();
            ((ISupportInitialize)(series3)).EndInit();
            ((ISupportInitialize)(swiftPlotSeriesView4)).EndInit();
            ((ISupportInitialize)(series4)).EndInit();
            ((ISupportInitialize)(swiftPlotSeriesView5)).EndInit();
            ((ISupportInitialize)(series5)).EndInit();
            ((ISupportInitialize)(swiftPlotSeriesView6)).EndInit();
            ((ISupportInitialize)(series6)).EndInit();
            ((ISupportInitialize)(swiftPlotSeriesView7)).EndInit();
            ((ISupportInitialize)(series7)).EndInit();
            ((ISupportInitialize)(swiftPlotSeriesView8)).EndInit();
            ((ISupportInitialize)(series8)).EndInit();
            ((ISupportInitialize)(swiftPlotSeriesView9)).EndInit();
            ((ISupportInitialize)(series9)).EndInit();
            ((ISupportInitialize)(this.chartCpuSensors)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
