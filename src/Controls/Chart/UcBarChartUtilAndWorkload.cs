/*
 * Draws per-core data as two bar series that read the same bound collection, one plotting
 * "Utilization" and the other "WorkloadPercent" for each item. The constructor builds the chart in
 * InitializeComponent and then binds the collection in InitializeData, so SetData and
 * ClearDataSource decide what the chart draws. The property setters change the title, palette,
 * label orientation, stacking and legend markers of the two series built at startup.
 * ShowClockDistribution points the first series at a "Clock" column with GHz labels and hides the
 * second series.
 */
using MelneZo.QuickCPU.Model.Chart;
using MelneZo.QuickCPU.Model.Chart.Collection;
using System.Linq;

namespace MelneZo.QuickCPU.Controls.Chart
{
    public class UcBarChartUtilAndWorkload : DevExpress.XtraEditors.XtraUserControl
    {
        // Chart data collections
        private ChartCoreDataCollection _chartDataDistributionCollection;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraCharts.ChartControl chartDataDistribution;

        // Constant series names for chart data
        private readonly string _seriesNameLoadDistribution = "BarLoadDistribution";
        private readonly string _seriesNameWorkloadDistribution = "BarWorkloadDistribution";

        public UcBarChartUtilAndWorkload()
        {
            InitializeComponent();
            // This call must come after InitializeComponent, because the chart control it binds to
            // is created there and would still be null before.
            InitializeData();
        }

        private void InitializeData()
        {
            // Initialize the chart data collection and set it as the chart's data source
            _chartDataDistributionCollection = new ChartCoreDataCollection();
            // Both series use this one source, so each Add or Clear on the collection changes the
            // bars in both series at once.
            chartDataDistribution.DataSource = _chartDataDistributionCollection;
        }

        public void SetData(ChartCoreData chartData)
        {
            // Add chart data if it is not null
            if (chartData != null)
            {
                // A null argument is ignored without error. Each non-null item adds one point to
                // each bound series.
                _chartDataDistributionCollection.Add(chartData);
            }
        }

        public string Title
        {
            set
            {
                // Set the chart title if titles exist
                if (chartDataDistribution.Titles != null && chartDataDistribution.Titles.Count > 0)
                {
                    // Only the first title is changed, and InitializeComponent adds exactly one.
                    // With no titles the value is dropped.
                    chartDataDistribution.Titles[0].Text = value;
                }
            }
        }

        public void ClearDataSource()
        {
            // Clear all data from the chart data collection
            _chartDataDistributionCollection.Clear();
        }

        public string Palette
        {
            set
            {
                var paletteRepo = chartDataDistribution.PaletteRepository;
                // Assign the palette if the repository and palette name are valid
                if (paletteRepo != null && paletteRepo.PaletteNames != null && paletteRepo.PaletteNames.Contains(value))
                {
                    // A name that is not in the repository is ignored, so the chart keeps its
                    // current palette, which starts as "Apex".
                    chartDataDistribution.PaletteName = value;
                }
            }
        }

        public ChartLabelState ShowLableForAllChartSeries
        {
            set
            {
                // Update the label visibility for all chart series based on the given state
                if (chartDataDistribution != null && chartDataDistribution.Series != null)
                {
                    // The same state is applied to every series. A value that matches none of the
                    // four branches leaves that series' labels as they are.
                    foreach (DevExpress.XtraCharts.Series serie in chartDataDistribution.Series)
                    {
                        if (value == ChartLabelState.Hidden)
                        {
                            // Hidden only turns labels off and keeps the last orientation. Each
                            // visible state sets the orientation again.
                            serie.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
                        }
                        else if (value == ChartLabelState.Horizontal)
                        {
                            serie.LabelsVisibility = DevExpress.Utils.DefaultBoolean.True;
                            serie.Label.TextOrientation = DevExpress.XtraCharts.TextOrientation.Horizontal;
                        }
                        else if (value == ChartLabelState.VerticalBottomToTop)
                        {
                            serie.LabelsVisibility = DevExpress.Utils.DefaultBoolean.True;
                            serie.Label.TextOrientation = DevExpress.XtraCharts.TextOrientation.BottomToTop;
                        }
                        else if (value == ChartLabelState.VerticatTopToBottom)
                        {
                            serie.LabelsVisibility = DevExpress.Utils.DefaultBoolean.True;
                            serie.Label.TextOrientation = DevExpress.XtraCharts.TextOrientation.TopToBottom;
                        }
                    }
                }
            }
        }

        internal bool ShowStackedBarView
        {
            set
            {
                // Change the view of chart series to stacked mode or side-by-side mode based on the boolean value
                if (chartDataDistribution.Series != null && chartDataDistribution.Series.Count >= 2)
                {
                    // The Count >= 2 guard runs first. Each lookup is then checked on its own, so
                    // if one name is not found the other series still switches view.
                    var load = chartDataDistribution.Series[_seriesNameLoadDistribution];
                    var workload = chartDataDistribution.Series[_seriesNameWorkloadDistribution];

                    if (load != null)
                    {
                        if (value)
                        {
                            // With true both series become StackedBar, so a core's two values sit
                            // in one column. With false they return to Bar, side by side.
                            load.ChangeView(DevExpress.XtraCharts.ViewType.StackedBar);
                        }
                        else
                        {
                            load.ChangeView(DevExpress.XtraCharts.ViewType.Bar);
                        }
                    }
                    if (workload != null)
                    {
                        if (value)
                        {
                            workload.ChangeView(DevExpress.XtraCharts.ViewType.StackedBar);
                        }
                        else
                        {
                            workload.ChangeView(DevExpress.XtraCharts.ViewType.Bar);
                        }
                    }
                }
            }
        }

        internal DevExpress.XtraCharts.LegendMarkerMode LegendMarkerMode
        {
            // Returns None when the chart has no legend, which matches the setter ignoring writes
            // in that case.
            get
            {
                // Get the legend marker mode of the chart
                return chartDataDistribution.Legend != null ? chartDataDistribution.Legend.MarkerMode : DevExpress.XtraCharts.LegendMarkerMode.None;
            }
            set
            {
                // Set the legend marker mode if the legend exists
                if (chartDataDistribution.Legend != null)
                {
                    chartDataDistribution.Legend.MarkerMode = value;
                }
            }
        }

        /// <summary>
        /// Plots another value of the cores' data (the clock, in GHz) in place of the utilization, without the workload series.
        /// </summary>
        internal void ShowClockDistribution()
        {
            var load = chartDataDistribution.Series[_seriesNameLoadDistribution];
            var workload = chartDataDistribution.Series[_seriesNameWorkloadDistribution];
            // Takes the first Value-type data member of the load series. InitializeComponent sets
            // that member to the "Utilization" column.
            var value = load?.DataAdapter?.DataMembers.FirstOrDefault(m => m.DataMemberType == DevExpress.XtraCharts.ChartDataMemberType.Value);
            // If the series or its Value member is missing, nothing is renamed and the axis and
            // legend keep their percent text.
            if (value != null)
            {
                // After this the load series reads each item's Clock column instead of
                // Utilization.
                value.ColumnName = "Clock";
                // A fixed legend string replaces the "{S}" pattern with "{V}% Mean", so the legend
                // no longer shows the mean value.
                load.LegendTextPattern = "Clock (GHz)";
                ((DevExpress.XtraCharts.XYDiagram)chartDataDistribution.Diagram).AxisY.Label.TextPattern = "{V} GHz";
            }
            if (workload != null)
            {
                // Hiding the workload series leaves only the clock bars, drawn against the axis
                // now labelled in GHz.
                workload.Visible = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Release resources when disposing of the control
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Diagram, series, labels and title are configured between BeginInit and EndInit. The
        /// column names on the data members must match properties of the items in the bound
        /// collection. The Y axis starts with "{V}%" labels, and the load series shows labels even
        /// for zero values while the workload series does not.
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.XtraCharts.XYDiagram xyDiagram = new DevExpress.XtraCharts.XYDiagram();
            DevExpress.XtraCharts.Series serie1 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.DataSourceAdapter dataSourceAdapter1 = new DevExpress.XtraCharts.DataSourceAdapter();
            DevExpress.XtraCharts.DataMember dataMember1 = new DevExpress.XtraCharts.DataMember();
            DevExpress.XtraCharts.DataMember dataMember2 = new DevExpress.XtraCharts.DataMember();
            DevExpress.XtraCharts.DataMember dataMember3 = new DevExpress.XtraCharts.DataMember();
            DevExpress.XtraCharts.SideBySideBarSeriesLabel sideBySideBarSeriesLabel1 = new DevExpress.XtraCharts.SideBySideBarSeriesLabel();
            DevExpress.XtraCharts.Series serie2 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.DataSourceAdapter dataSourceAdapter2 = new DevExpress.XtraCharts.DataSourceAdapter();
            DevExpress.XtraCharts.DataMember dataMember4 = new DevExpress.XtraCharts.DataMember();
            DevExpress.XtraCharts.DataMember dataMember5 = new DevExpress.XtraCharts.DataMember();
            DevExpress.XtraCharts.DataMember dataMember6 = new DevExpress.XtraCharts.DataMember();
            DevExpress.XtraCharts.SideBySideBarSeriesLabel sideBySideBarSeriesLabel2 = new DevExpress.XtraCharts.SideBySideBarSeriesLabel();
            DevExpress.XtraCharts.ChartTitle chartTitle1 = new DevExpress.XtraCharts.ChartTitle();
            chartDataDistribution = new DevExpress.XtraCharts.ChartControl();
            ((System.ComponentModel.ISupportInitialize)chartDataDistribution).BeginInit();
            ((System.ComponentModel.ISupportInitialize)xyDiagram).BeginInit();
            ((System.ComponentModel.ISupportInitialize)serie1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)sideBySideBarSeriesLabel1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)serie2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)sideBySideBarSeriesLabel2).BeginInit();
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
            xyDiagram.AxisY.Alignment = DevExpress.XtraCharts.AxisAlignment.Far;
            xyDiagram.AxisY.Label.TextPattern = "{V}%";
            xyDiagram.AxisY.Visibility = DevExpress.Utils.DefaultBoolean.True;
            xyDiagram.AxisY.VisibleInPanesSerializable = "-1";
            chartDataDistribution.Diagram = xyDiagram;
            chartDataDistribution.Dock = System.Windows.Forms.DockStyle.Fill;
            chartDataDistribution.Legend.AlignmentHorizontal = DevExpress.XtraCharts.LegendAlignmentHorizontal.Center;
            chartDataDistribution.Legend.Title.Tag = "Mean/Max";
            chartDataDistribution.Legend.Visibility = DevExpress.Utils.DefaultBoolean.True;
            chartDataDistribution.Location = new System.Drawing.Point(0, 0);
            chartDataDistribution.Name = "chartDataDistribution";
            chartDataDistribution.PaletteName = "Apex";
            serie1.CrosshairLabelPattern = "{S} - {A}";
            dataMember1.ColumnName = "CoreNumber";
            dataMember2.ColumnName = "Utilization";
            dataMember2.DataMemberType = DevExpress.XtraCharts.ChartDataMemberType.Value;
            dataMember3.ColumnName = "CoreAttribute";
            dataMember3.DataMemberType = DevExpress.XtraCharts.ChartDataMemberType.ToolTipHint;
            dataSourceAdapter1.DataMembers.AddRange(new DevExpress.XtraCharts.DataMember[] { dataMember1, dataMember2, dataMember3 });
            serie1.DataAdapter = dataSourceAdapter1;
            sideBySideBarSeriesLabel1.ResolveOverlappingMode = DevExpress.XtraCharts.ResolveOverlappingMode.Default;
            sideBySideBarSeriesLabel1.ShowForZeroValues = true;
            serie1.Label = sideBySideBarSeriesLabel1;
            serie1.LabelsVisibility = DevExpress.Utils.DefaultBoolean.True;
            serie1.LegendTextPattern = "{S}" + "\\n{V}% Mean";
            serie1.Name = "BarLoadDistribution";
            serie1.SeriesID = 0;
            serie2.CrosshairLabelPattern = "{S} - {A}";
            dataMember4.ColumnName = "CoreNumber";
            dataMember5.ColumnName = "WorkloadPercent";
            dataMember5.DataMemberType = DevExpress.XtraCharts.ChartDataMemberType.Value;
            dataMember6.ColumnName = "CoreAttribute";
            dataMember6.DataMemberType = DevExpress.XtraCharts.ChartDataMemberType.ToolTipHint;
            dataSourceAdapter2.DataMembers.AddRange(new DevExpress.XtraCharts.DataMember[] { dataMember4, dataMember5, dataMember6 });
            serie2.DataAdapter = dataSourceAdapter2;
            sideBySideBarSeriesLabel2.ResolveOverlappingMode = DevExpress.XtraCharts.ResolveOverlappingMode.Default;
            serie2.Label = sideBySideBarSeriesLabel2;
            serie2.LabelsVisibility = DevExpress.Utils.DefaultBoolean.True;
            serie2.LegendTextPattern = "{S}" + "\\n{V}% Max";
            serie2.Name = "BarWorkloadDistribution";
            serie2.SeriesID = 1;
            chartDataDistribution.SeriesSerializable = new DevExpress.XtraCharts.Series[] { serie1, serie2 };
            chartDataDistribution.Size = new System.Drawing.Size(530, 566);
            chartDataDistribution.TabIndex = 2;
            chartTitle1.Alignment = System.Drawing.StringAlignment.Near;
            chartTitle1.DXFont = new DevExpress.Drawing.DXFont("Segoe UI", 9.5F);
            chartTitle1.Indent = 1;
            chartTitle1.Text = "Processor Workload Distribution";
            chartTitle1.TitleID = 0;
            chartTitle1.Visibility = DevExpress.Utils.DefaultBoolean.True;
            chartDataDistribution.Titles.AddRange(new DevExpress.XtraCharts.ChartTitle[] { chartTitle1 });
            // 
            // UcBarChartUtilAndWorkload
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(this.chartDataDistribution);
            Name = "UcBarChartUtilAndWorkload";
            Size = new System.Drawing.Size(530, 566);
            ((System.ComponentModel.ISupportInitialize)xyDiagram).EndInit();
            ((System.ComponentModel.ISupportInitialize)sideBySideBarSeriesLabel1).EndInit();
            ((System.ComponentModel.ISupportInitialize)serie1).EndInit();
            ((System.ComponentModel.ISupportInitialize)sideBySideBarSeriesLabel2).EndInit();
            ((System.ComponentModel.ISupportInitialize)serie2).EndInit();
            ((System.ComponentModel.ISupportInitialize)chartDataDistribution).EndInit();
            ResumeLayout(false);
        }
    }
}
