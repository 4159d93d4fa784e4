/*
 * A WinForms user control that wraps a DevExpress bar chart of per-core temperatures and distances
 * to TjMax. Callers add ChartCoreData items through SetData into a collection that InitializeData
 * binds as the chart's data source, and ClearDataSource empties that collection. The two series
 * built in InitializeComponent take CoreNumber as the argument and Temperature or DistanceToTjMax
 * as the value, and split points into series by CoreAttribute. The setters for unit, label
 * orientation and stacking find those series by their localized names, so they depend on
 * InitializeComponent having created them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraCharts;
using MelneZo.QuickCPU.Model;
using MelneZo.QuickCPU.Model.Chart;
using DevExpress.XtraEditors;
using MelneZo.QuickCPU.Languages;
using MelneZo.QuickCPU.Model.Chart.Collection;

namespace MelneZo.QuickCPU.Controls.Chart
{
    /// <summary>
    /// Bar chart of the temperature distribution over the cores.
    /// </summary>
    public class UcBarChartTemperatureDistribution : XtraUserControl
    {
        /// <summary>
        /// SetData and ClearDataSource change this one instance and never replace it, so the data
        /// source bound in InitializeData keeps pointing at the same collection.
        /// </summary>
        private ChartCoreDataCollection _chartDataDistributionCollection;
        private IContainer components;
        private ChartControl chartDataDistribution;

        /// <summary>
        /// Field initializers run before the constructor body, so both names are set before
        /// InitializeComponent assigns them as Series.Name. They are the keys the unit and stacking
        /// setters use to find the series again.
        /// </summary>
        private readonly string _seriesNameTemperatureDistribution = Strings.Get("cUcBarChartTemperatureDistribution_SeriesNameTemperatureDistribution");
        private readonly string _seriesNameDistanceToTjMaxDistribution = Strings.Get("cUcBarChartTemperatureDistribution_SeriesNameDistanceToTjMaxDistribution");

        public UcBarChartTemperatureDistribution()
        {
            // Must come before InitializeData, which dereferences chartDataDistribution; that
            // control is only created inside InitializeComponent.
            InitializeComponent();

            InitializeData();
        }
        private void InitializeData()
        {
            _chartDataDistributionCollection = new ChartCoreDataCollection();
            chartDataDistribution.DataSource = _chartDataDistributionCollection;
        }

        public void SetData(ChartCoreData chartData)
        {
            // A null item is dropped without error. Duplicates are not checked here, so adding the
            // same core twice adds it twice to the collection.
            if (chartData != null)
            {
                _chartDataDistributionCollection.Add(chartData);
            }
        }

        public string Title
        {
            set
            {
                // Only the first title is changed. If the chart has no titles, the value is
                // discarded.
                if (chartDataDistribution.Titles != null && chartDataDistribution.Titles.Count > 0)
                {
                    chartDataDistribution.Titles[0].Text = value;
                }
            }
        }

        public void ClearDataSource()
        {
            _chartDataDistributionCollection.Clear();
        }

        public string Palette
        {
            set
            {
                // A name not in the palette repository is ignored and the current palette stays in
                // effect.
                if (chartDataDistribution.PaletteRepository != null && chartDataDistribution.PaletteRepository.PaletteNames != null && chartDataDistribution.PaletteRepository.PaletteNames.Contains(value))
                {
                    chartDataDistribution.PaletteName = value;
                }
            }
        }

        internal void SetTemperatureUnitsForSeries(TemperatureUnitType temperatureUnitType)
        {
            if (chartDataDistribution != null && chartDataDistribution.Diagram != null && chartDataDistribution.Series != null)
            {
                // The cast relies on the diagram being the XYDiagram assigned in
                // InitializeComponent. Any other diagram type would throw InvalidCastException
                // here.
                var axisY = ((XYDiagram)chartDataDistribution.Diagram).AxisY;

                if (axisY != null)
                {
                    var axisLabel = axisY.Label;
                    var temperatureSeries = chartDataDistribution.Series[_seriesNameTemperatureDistribution];
                    var distanceToTjMaxSeries = chartDataDistribution.Series[_seriesNameDistanceToTjMaxDistribution];

                    // Only the display patterns change. The values are not converted, so the data
                    // passed to SetData must already be in the chosen unit.
                    if (axisLabel != null && temperatureSeries != null)
                    {
                        if (temperatureUnitType == TemperatureUnitType.Fahrenheit)
                        {
                            // N0 rounds to whole degrees, for example 67.6 is shown as 68°F. The
                            // initial axis pattern "{V}°C" has no N0, so the axis rounds only
                            // after this method has run.
                            axisLabel.TextPattern = "{V:N0}°F";
                            temperatureSeries.CrosshairLabelPattern = "{A}：{V:N0}°F";
                        }
                        else
                        {
                            axisLabel.TextPattern = "{V:N0}°C";
                            temperatureSeries.CrosshairLabelPattern = "{A}：{V:N0}°C";
                        }

                        if (distanceToTjMaxSeries != null)
                        {
                            if (temperatureUnitType == TemperatureUnitType.Fahrenheit)
                            {

                                // This pattern keeps plain {V} without N0, so distances are shown
                                // as stored rather than rounded like the temperature series.
                                distanceToTjMaxSeries.CrosshairLabelPattern = "{A}：  {V}°F";
                            }
                            else
                            {
                                distanceToTjMaxSeries.CrosshairLabelPattern = "{A}：   {V}°C";
                            }
                        }
                    }
                }
            }
        }

        public ChartLabelState ShowLableForAllChartSeries
        {
            set
            {
                if (chartDataDistribution != null && chartDataDistribution.Series != null)
                {
                    // Every series gets the same setting. An enum value that matches none of the
                    // four checks leaves the series unchanged.
                    foreach (Series series in chartDataDistribution.Series)
                    {
                        if (value == ChartLabelState.None)
                        {
                            series.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
                            // Each branch ends with continue, so at most one setting is applied to
                            // each series.
                            continue;
                        }

                        if (value == ChartLabelState.Horizontal)
                        {
                            series.LabelsVisibility = DevExpress.Utils.DefaultBoolean.True;
                            series.Label.TextOrientation = TextOrientation.Horizontal;
                            continue;
                        }

                        if (value == ChartLabelState.VerticalBottomToTop)
                        {
                            series.LabelsVisibility = DevExpress.Utils.DefaultBoolean.True;
                            series.Label.TextOrientation = TextOrientation.BottomToTop;
                            continue;
                        }

                        if (value == ChartLabelState.VerticatTopToBottom)
                        {
                            series.LabelsVisibility = DevExpress.Utils.DefaultBoolean.True;
                            series.Label.TextOrientation = TextOrientation.TopToBottom;
                            continue;
                        }
                    }
                }
            }
        }

        internal bool ShowStackedBarView
        {
            set
            {
                // With fewer than two series, neither view is changed, even if one of the named
                // series exists.
                if (chartDataDistribution.Series != null && chartDataDistribution.Series.Count >= 2)
                {
                    var temperatureSeries = chartDataDistribution.Series[_seriesNameTemperatureDistribution];
                    var distanceToTjMaxSeries = chartDataDistribution.Series[_seriesNameDistanceToTjMaxDistribution];

                    if (temperatureSeries != null)
                    {
                        if (value)
                        {
                            // Both series switch together. Stacked, each core shows one bar made
                            // of its temperature with its distance to TjMax on top. Unstacked, the
                            // two bars for a core stand side by side.
                            temperatureSeries.ChangeView(ViewType.StackedBar);
                        }
                        else
                        {
                            temperatureSeries.ChangeView(ViewType.Bar);
                        }
                    }

                    if (distanceToTjMaxSeries != null)
                    {
                        if (value)
                        {
                            distanceToTjMaxSeries.ChangeView(ViewType.StackedBar);
                        }
                        else
                        {
                            distanceToTjMaxSeries.ChangeView(ViewType.Bar);
                        }
                    }
                }
            }
        }

        internal LegendMarkerMode LegendMarkerMode
        {
            get
            {
                // Without a legend, the getter reports MarkerAndCheckBox and the setter below does
                // nothing, so the two may disagree.
                return chartDataDistribution.Legend != null ? chartDataDistribution.Legend.MarkerMode : LegendMarkerMode.MarkerAndCheckBox;
            }
            set
            {
                if (chartDataDistribution.Legend != null)
                {
                    chartDataDistribution.Legend.MarkerMode = value;
                }
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here. The chart is a child in Controls, and
            // its disposal is left to base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            XYDiagram xyDiagram = new XYDiagram();
            Series series = new Series();
            DataSourceAdapter dataSourceAdapter = new DataSourceAdapter();
            DataMember dataMember = new DataMember();
            DataMember dataMember2 = new DataMember();
            DataMember dataMember3 = new DataMember();
            SideBySideBarSeriesLabel sideBySideBarSeriesLabel = new SideBySideBarSeriesLabel();
            Series series2 = new Series();
            DataSourceAdapter dataSourceAdapter2 = new DataSourceAdapter();
            DataMember dataMember4 = new DataMember();
            DataMember dataMember5 = new DataMember();
            DataMember dataMember6 = new DataMember();
            SideBySideBarSeriesLabel sideBySideBarSeriesLabel2 = new SideBySideBarSeriesLabel();
            ChartTitle chartTitle = new ChartTitle();
            chartDataDistribution = new DevExpress.XtraCharts.ChartControl();
            ((ISupportInitialize)(chartDataDistribution)).BeginInit();
            ((ISupportInitialize)(xyDiagram)).BeginInit();
            ((ISupportInitialize)(series)).BeginInit();
            ((ISupportInitialize)(sideBySideBarSeriesLabel)).BeginInit();
            ((ISupportInitialize)(series2)).BeginInit();
            ((ISupportInitialize)(sideBySideBarSeriesLabel2)).BeginInit();
            SuspendLayout();
            // 
            // chartDataDistribution
            // 
            chartDataDistribution.BorderOptions.Visibility = DevExpress.Utils.DefaultBoolean.False;
            chartDataDistribution.CrosshairOptions.GroupHeaderPattern = "{A}";
            xyDiagram.AxisX.NumericScaleOptions.AutoGrid = false;
            xyDiagram.AxisX.NumericScaleOptions.GridOffset = 1D;
            xyDiagram.AxisX.Visibility = DevExpress.Utils.DefaultBoolean.True;
            xyDiagram.AxisX.VisibleInPanesSerializable = "-1";
            xyDiagram.AxisY.Alignment = AxisAlignment.Far;
            xyDiagram.AxisY.Label.TextPattern = "{V}°C";
            xyDiagram.AxisY.Visibility = DevExpress.Utils.DefaultBoolean.True;
            xyDiagram.AxisY.VisibleInPanesSerializable = "-1";
            chartDataDistribution.Diagram = xyDiagram;
            chartDataDistribution.Dock = DockStyle.Fill;
            chartDataDistribution.Legend.AlignmentHorizontal = LegendAlignmentHorizontal.Center;
            chartDataDistribution.Legend.Visibility = DevExpress.Utils.DefaultBoolean.True;
            chartDataDistribution.Location = new System.Drawing.Point(0, 0);
            chartDataDistribution.Name = "chartDataDistribution";
            series.CrosshairLabelPattern = "{A}：{V}°C";
            dataMember.ColumnName = "CoreNumber";
            dataMember2.ColumnName = "Temperature";
            dataMember2.DataMemberType = ChartDataMemberType.Value;
            dataMember3.ColumnName = "CoreAttribute";
            dataMember3.DataMemberType = ChartDataMemberType.SeriesName;
            dataSourceAdapter.DataMembers.AddRange(new DataMember[] { dataMember, dataMember2, dataMember3 });
            series.DataAdapter = dataSourceAdapter;
            sideBySideBarSeriesLabel.ResolveOverlappingMode = ResolveOverlappingMode.Default;
            sideBySideBarSeriesLabel.ShowForZeroValues = true;
            series.Label = sideBySideBarSeriesLabel;
            series.LabelsVisibility = DevExpress.Utils.DefaultBoolean.True;
            series.LegendTextPattern = "{A}";
            series.Name = _seriesNameTemperatureDistribution;
            series.SeriesID = 0;
            series2.CrosshairLabelPattern = "{A}：   {V}°C";
            dataMember4.ColumnName = "CoreNumber";
            dataMember5.ColumnName = "DistanceToTjMax";
            dataMember5.DataMemberType = ChartDataMemberType.Value;
            dataMember6.ColumnName = "CoreAttribute";
            dataMember6.DataMemberType = ChartDataMemberType.SeriesName;
            dataSourceAdapter2.DataMembers.AddRange(new DataMember[] { dataMember4, dataMember5, dataMember6 });
            series2.DataAdapter = dataSourceAdapter2;
            sideBySideBarSeriesLabel2.ResolveOverlappingMode = ResolveOverlappingMode.Default;
            sideBySideBarSeriesLabel2.ShowForZeroValues = true;
            series2.Label = sideBySideBarSeriesLabel2;
            series2.LabelsVisibility = DevExpress.Utils.DefaultBoolean.True;
            series2.LegendTextPattern = "{A}";
            series2.Name = _seriesNameDistanceToTjMaxDistribution;
            series2.SeriesID = 1;
            chartDataDistribution.SeriesSerializable = new Series[]
            {
                series,
                series2
            };
            chartDataDistribution.Size = new System.Drawing.Size(504, 545);
            chartDataDistribution.TabIndex = 2;
            chartTitle.Alignment = System.Drawing.StringAlignment.Near;
            chartTitle.DXFont = new DevExpress.Drawing.DXFont("Arial", 9.5F);
            chartTitle.Indent = 1;
            chartTitle.Text = "各核心温度分布柱状图";
            chartTitle.TitleID = 0;
            chartTitle.Visibility = DevExpress.Utils.DefaultBoolean.True;
            chartDataDistribution.Titles.AddRange(new ChartTitle[] {
            chartTitle});
            // 
            // UcBarChartTemperatureDistribution
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(chartDataDistribution);
            Name = "UcBarChartTemperatureDistribution";
            Size = new System.Drawing.Size(504, 545);
            ((ISupportInitialize)(xyDiagram)).EndInit();
            ((ISupportInitialize)(sideBySideBarSeriesLabel)).EndInit();
            ((ISupportInitialize)(series)).EndInit();
            ((ISupportInitialize)(sideBySideBarSeriesLabel2)).EndInit();
            ((ISupportInitialize)(series2)).EndInit();
            ((ISupportInitialize)(chartDataDistribution)).EndInit();
            ResumeLayout(false);
        }
        #endregion
    }
}
