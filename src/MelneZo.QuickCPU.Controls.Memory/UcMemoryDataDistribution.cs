using MelneZo.QuickCPU.Model.Chart;
using MelneZo.QuickCPU.Model.Chart.Collection;

namespace MelneZo.QuickCPU.Controls.Memory
{
    /// <summary>
    /// Pie charts of the memory distribution: physical memory (available / in use) and
    /// virtual memory (uncommitted / committed), in percent.
    /// </summary>
    public class UcMemoryDataDistribution : DevExpress.XtraEditors.XtraUserControl
    {
        private readonly ChartMemoryDistributionCollection _memoryDistributionCollection = new ChartMemoryDistributionCollection();
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraCharts.ChartControl chartMemoryDistribution;

        public UcMemoryDataDistribution()
        {
            InitializeComponent();
            chartMemoryDistribution.DataSource = _memoryDistributionCollection;
        }

        public string Title
        {
            set { chartMemoryDistribution.Titles[0].Text = value; }
        }

        public string SubTitle
        {
            set { chartMemoryDistribution.Titles[1].Text = value; }
        }

        public void ClearDataSource()
        {
            _memoryDistributionCollection.Clear();
        }

        public void SetData(ChartMemoryDistributionData data)
        {
            if (data != null)
            {
                _memoryDistributionCollection.Add(data);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            DevExpress.XtraCharts.Series seriesPhysical = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.DataSourceAdapter dataSourceAdapter1 = new DevExpress.XtraCharts.DataSourceAdapter();
            DevExpress.XtraCharts.DataMember dataMember1 = new DevExpress.XtraCharts.DataMember();
            DevExpress.XtraCharts.DataMember dataMember2 = new DevExpress.XtraCharts.DataMember();
            DevExpress.XtraCharts.PieSeriesLabel pieSeriesLabel1 = new DevExpress.XtraCharts.PieSeriesLabel();
            DevExpress.XtraCharts.PieSeriesView pieSeriesView1 = new DevExpress.XtraCharts.PieSeriesView();
            DevExpress.XtraCharts.Series seriesVirtual = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.DataSourceAdapter dataSourceAdapter2 = new DevExpress.XtraCharts.DataSourceAdapter();
            DevExpress.XtraCharts.DataMember dataMember3 = new DevExpress.XtraCharts.DataMember();
            DevExpress.XtraCharts.DataMember dataMember4 = new DevExpress.XtraCharts.DataMember();
            DevExpress.XtraCharts.PieSeriesLabel pieSeriesLabel2 = new DevExpress.XtraCharts.PieSeriesLabel();
            DevExpress.XtraCharts.PieSeriesView pieSeriesView2 = new DevExpress.XtraCharts.PieSeriesView();
            DevExpress.XtraCharts.ChartTitle chartTitle1 = new DevExpress.XtraCharts.ChartTitle();
            DevExpress.XtraCharts.ChartTitle chartTitle2 = new DevExpress.XtraCharts.ChartTitle();
            chartMemoryDistribution = new DevExpress.XtraCharts.ChartControl();
            ((System.ComponentModel.ISupportInitialize)chartMemoryDistribution).BeginInit();
            SuspendLayout();
            // 
            // chartMemoryDistribution
            // 
            chartMemoryDistribution.BorderOptions.Visibility = DevExpress.Utils.DefaultBoolean.False;
            chartMemoryDistribution.Dock = System.Windows.Forms.DockStyle.Fill;
            chartMemoryDistribution.Legend.Visibility = DevExpress.Utils.DefaultBoolean.True;
            chartMemoryDistribution.Location = new System.Drawing.Point(0, 0);
            chartMemoryDistribution.Name = "chartMemoryDistribution";
            dataMember1.ColumnName = "PhysMemoryTypeName";
            dataMember2.ColumnName = "PhysMemoryValue";
            dataMember2.DataMemberType = DevExpress.XtraCharts.ChartDataMemberType.Value;
            dataSourceAdapter1.DataMembers.AddRange(new DevExpress.XtraCharts.DataMember[] { dataMember1, dataMember2 });
            seriesPhysical.DataAdapter = dataSourceAdapter1;
            pieSeriesLabel1.TextPattern = "{A}: {V:0.#}%";
            seriesPhysical.Label = pieSeriesLabel1;
            seriesPhysical.Name = "Physical";
            seriesPhysical.View = pieSeriesView1;
            dataMember3.ColumnName = "CommitedMemoryTypeName";
            dataMember4.ColumnName = "CommitedMemoryValue";
            dataMember4.DataMemberType = DevExpress.XtraCharts.ChartDataMemberType.Value;
            dataSourceAdapter2.DataMembers.AddRange(new DevExpress.XtraCharts.DataMember[] { dataMember3, dataMember4 });
            seriesVirtual.DataAdapter = dataSourceAdapter2;
            pieSeriesLabel2.TextPattern = "{A}: {V:0.#}%";
            seriesVirtual.Label = pieSeriesLabel2;
            seriesVirtual.Name = "Virtual";
            seriesVirtual.View = pieSeriesView2;
            chartMemoryDistribution.SeriesSerializable = new DevExpress.XtraCharts.Series[] { seriesPhysical, seriesVirtual };
            chartMemoryDistribution.Size = new System.Drawing.Size(400, 300);
            chartTitle1.Alignment = System.Drawing.StringAlignment.Near;
            chartTitle1.Text = "Memory";
            chartTitle2.Alignment = System.Drawing.StringAlignment.Near;
            chartTitle2.Text = " ";
            chartMemoryDistribution.Titles.AddRange(new DevExpress.XtraCharts.ChartTitle[] { chartTitle1, chartTitle2 });
            // 
            // UcMemoryDataDistribution
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(chartMemoryDistribution);
            Name = "UcMemoryDataDistribution";
            Size = new System.Drawing.Size(400, 300);
            ((System.ComponentModel.ISupportInitialize)chartMemoryDistribution).EndInit();
            ResumeLayout(false);
        }
    }
}
