/*
 * Draws a single pie series from a bound collection of hybrid core data. Each item becomes one
 * slice, sized by "WorkloadPercent" and named by "WorkloadUnitDescription", which is also used as
 * the tooltip hint. InitializeComponent builds the chart before InitializeData binds the
 * collection, and then SetData and ClearDataSource change the slices. The remaining properties
 * adjust the crosshair, title, palette and legend, and the legend starts hidden.
 */
using MelneZo.QuickCPU.Model.Chart;
using MelneZo.QuickCPU.Model.Chart.Collection;
using System.Linq;

namespace MelneZo.QuickCPU.Controls.Chart
{
    public class UcPieChartWorkloadDelegation : DevExpress.XtraEditors.XtraUserControl
    {
        // Data collection for the pie chart
        private ChartHybridCoreDataCollection _chartLoadDistributionCollection;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraCharts.ChartControl chartWorkloadDelegation;

        public UcPieChartWorkloadDelegation()
        {
            InitializeComponent();
            // The chart control is created in InitializeComponent, so binding must happen after
            // it.
            InitializeData();
        }

        private void InitializeData()
        {
            // Initialize the data collection and set it as the chart's data source
            _chartLoadDistributionCollection = new ChartHybridCoreDataCollection();
            chartWorkloadDelegation.DataSource = _chartLoadDistributionCollection;
        }

        /// <summary>
        /// Inverted on both sides: true means ShowOnlyInFocusedPane is false, so crosshairs are not
        /// limited to the focused pane.
        /// </summary>
        public bool CombineCrosshairOption
        {
            get
            {
                // Get the value indicating whether crosshairs are combined
                return !chartWorkloadDelegation.CrosshairOptions.ShowOnlyInFocusedPane;
            }
            set
            {
                // Set whether crosshairs should only appear in the focused pane
                chartWorkloadDelegation.CrosshairOptions.ShowOnlyInFocusedPane = !value;
            }
        }

        public string Title
        {
            set
            {
                // Set the title of the chart if titles exist
                if (chartWorkloadDelegation.Titles != null && chartWorkloadDelegation.Titles.Count > 0)
                {
                    // Only the first title changes, and InitializeComponent adds one. With no
                    // titles the value is ignored.
                    chartWorkloadDelegation.Titles[0].Text = value;
                }
            }
        }

        public string Palette
        {
            set
            {
                var paletteRepo = chartWorkloadDelegation.PaletteRepository;
                // Set the chart palette if the repository and palette exist
                if (paletteRepo != null && paletteRepo.PaletteNames != null && paletteRepo.PaletteNames.Contains(value))
                {
                    // Unknown names are ignored. InitializeComponent sets no palette, so the
                    // chart's default stays until a valid name arrives.
                    chartWorkloadDelegation.PaletteName = value;
                }
            }
        }

        /// <summary>
        /// InitializeComponent sets this to False, so a caller must set True for slices to get a
        /// legend.
        /// </summary>
        public DevExpress.Utils.DefaultBoolean DefaultLegendVisibility
        {
            get
            {
                // Get the visibility state of the default legend
                return chartWorkloadDelegation.Legend.Visibility;
            }
            set
            {
                // Set the visibility state of the default legend
                chartWorkloadDelegation.Legend.Visibility = value;
            }
        }

        public void ClearDataSource()
        {
            // Clear all data from the chart data source
            _chartLoadDistributionCollection.Clear();
        }

        public void SetData(ChartHybridCoreData chartData)
        {
            // Add chart data if it is not null
            if (chartData != null)
            {
                // A null argument is skipped. Each added item becomes one slice.
                _chartLoadDistributionCollection.Add(chartData);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Dispose the components and clean up resources
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Labels use the "{TV:N2}" pattern in TwoColumns placement. The argument and tooltip hint
        /// members both read WorkloadUnitDescription.
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.XtraCharts.Series serie1 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.DataSourceAdapter dataSourceAdapter1 = new DevExpress.XtraCharts.DataSourceAdapter();
            DevExpress.XtraCharts.DataMember dataMember1 = new DevExpress.XtraCharts.DataMember();
            DevExpress.XtraCharts.DataMember dataMember2 = new DevExpress.XtraCharts.DataMember();
            DevExpress.XtraCharts.DataMember dataMember3 = new DevExpress.XtraCharts.DataMember();
            DevExpress.XtraCharts.PieSeriesLabel pieSeriesLabel1 = new DevExpress.XtraCharts.PieSeriesLabel();
            DevExpress.XtraCharts.PieSeriesView pieSeriesView1 = new DevExpress.XtraCharts.PieSeriesView();
            DevExpress.XtraCharts.ChartTitle chartTitle1 = new DevExpress.XtraCharts.ChartTitle();
            chartWorkloadDelegation = new DevExpress.XtraCharts.ChartControl();
            ((System.ComponentModel.ISupportInitialize)chartWorkloadDelegation).BeginInit();
            ((System.ComponentModel.ISupportInitialize)serie1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pieSeriesLabel1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pieSeriesView1).BeginInit();
            SuspendLayout();
            // 
            // chartWorkloadDelegation
            // 
            chartWorkloadDelegation.BorderOptions.Visibility = DevExpress.Utils.DefaultBoolean.False;
            chartWorkloadDelegation.Dock = System.Windows.Forms.DockStyle.Fill;
            chartWorkloadDelegation.Legend.LegendID = -1;
            chartWorkloadDelegation.Legend.Visibility = DevExpress.Utils.DefaultBoolean.False;
            chartWorkloadDelegation.Location = new System.Drawing.Point(0, 0);
            chartWorkloadDelegation.Name = "chartWorkloadDelegation";
            dataMember1.ColumnName = "WorkloadUnitDescription";
            dataMember2.ColumnName = "WorkloadPercent";
            dataMember2.DataMemberType = DevExpress.XtraCharts.ChartDataMemberType.Value;
            dataMember3.ColumnName = "WorkloadUnitDescription";
            dataMember3.DataMemberType = DevExpress.XtraCharts.ChartDataMemberType.ToolTipHint;
            dataSourceAdapter1.DataMembers.AddRange(new DevExpress.XtraCharts.DataMember[] { dataMember1, dataMember2, dataMember3 });
            serie1.DataAdapter = dataSourceAdapter1;
            pieSeriesLabel1.Position = DevExpress.XtraCharts.PieSeriesLabelPosition.TwoColumns;
            pieSeriesLabel1.ResolveOverlappingMode = DevExpress.XtraCharts.ResolveOverlappingMode.Default;
            pieSeriesLabel1.TextPattern = "{TV:N2}";
            serie1.Label = pieSeriesLabel1;
            serie1.Name = "ProcessorWorkloadDistribution";
            serie1.SeriesID = 0;
            serie1.View = pieSeriesView1;
            chartWorkloadDelegation.SeriesSerializable = new DevExpress.XtraCharts.Series[] { serie1 };
            chartWorkloadDelegation.Size = new System.Drawing.Size(509, 561);
            chartWorkloadDelegation.TabIndex = 2;
            // 
            // chartTitle1
            // 
            chartTitle1.Alignment = System.Drawing.StringAlignment.Near;
            chartTitle1.DXFont = new DevExpress.Drawing.DXFont("Verdana", 10F);
            chartTitle1.Text = "Processor Workload Distribution";
            chartTitle1.TitleID = 0;
            chartTitle1.Visibility = DevExpress.Utils.DefaultBoolean.True;
            chartWorkloadDelegation.Titles.AddRange(new DevExpress.XtraCharts.ChartTitle[] { chartTitle1 });
            // 
            // UcPieChartWorkloadDelegation
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(chartWorkloadDelegation);
            Name = "UcPieChartWorkloadDelegation";
            Size = new System.Drawing.Size(509, 561);
            ((System.ComponentModel.ISupportInitialize)pieSeriesLabel1).EndInit();
            ((System.ComponentModel.ISupportInitialize)pieSeriesView1).EndInit();
            ((System.ComponentModel.ISupportInitialize)serie1).EndInit();
            ((System.ComponentModel.ISupportInitialize)chartWorkloadDelegation).EndInit();
            ResumeLayout(false);
        }
    }
}
