namespace MelneZo.QuickCPU.Controls.Sensor
{
    partial class UcCoreParkingData
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.XtraCharts.SwiftPlotDiagram swiftPlotDiagram1 = new DevExpress.XtraCharts.SwiftPlotDiagram();
            DevExpress.XtraCharts.Legend legend1 = new DevExpress.XtraCharts.Legend();
            DevExpress.XtraCharts.Series series1 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.DataSourceAdapter dataSourceAdapter1 = new DevExpress.XtraCharts.DataSourceAdapter();
            DevExpress.XtraCharts.DataMember dataMember1 = new DevExpress.XtraCharts.DataMember();
            DevExpress.XtraCharts.DataMember dataMember2 = new DevExpress.XtraCharts.DataMember();
            DevExpress.XtraCharts.DataMember dataMember3 = new DevExpress.XtraCharts.DataMember();
            DevExpress.XtraCharts.SwiftPlotSeriesView swiftPlotSeriesView1 = new DevExpress.XtraCharts.SwiftPlotSeriesView();
            DevExpress.XtraCharts.Series series2 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.DataSourceAdapter dataSourceAdapter2 = new DevExpress.XtraCharts.DataSourceAdapter();
            DevExpress.XtraCharts.DataMember dataMember4 = new DevExpress.XtraCharts.DataMember();
            DevExpress.XtraCharts.DataMember dataMember5 = new DevExpress.XtraCharts.DataMember();
            DevExpress.XtraCharts.DataMember dataMember6 = new DevExpress.XtraCharts.DataMember();
            DevExpress.XtraCharts.SeriesPoint seriesPoint1 = new DevExpress.XtraCharts.SeriesPoint("A", new object[] { ((object)(0D)) });
            DevExpress.XtraCharts.SwiftPlotSeriesView swiftPlotSeriesView2 = new DevExpress.XtraCharts.SwiftPlotSeriesView();
            DevExpress.XtraCharts.ChartTitle chartTitle1 = new DevExpress.XtraCharts.ChartTitle();
            DevExpress.XtraGrid.GridFormatRule gridFormatRule1 = new DevExpress.XtraGrid.GridFormatRule();
            DevExpress.XtraEditors.FormatConditionRuleDataBar formatConditionRuleDataBar1 = new DevExpress.XtraEditors.FormatConditionRuleDataBar();
            DevExpress.XtraGrid.GridFormatRule gridFormatRule2 = new DevExpress.XtraGrid.GridFormatRule();
            DevExpress.XtraEditors.FormatConditionRuleDataBar formatConditionRuleDataBar2 = new DevExpress.XtraEditors.FormatConditionRuleDataBar();
            this.gcTimeEnabled = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTimeParked = new DevExpress.XtraGrid.Columns.GridColumn();
            this.chartCpuCoreParking = new DevExpress.XtraCharts.ChartControl();
            this.gridCoreData = new DevExpress.XtraGrid.GridControl();
            this.gridViewCoreData = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcSensorName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCurrentValueFormatted = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCurrentValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemButtonEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.layoutMain = new DevExpress.XtraLayout.LayoutControl();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.splitterCoreParkingControls = new DevExpress.XtraLayout.SplitterItem();
            ((System.ComponentModel.ISupportInitialize)(this.chartCpuCoreParking)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotDiagram1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(legend1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridCoreData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewCoreData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutMain)).BeginInit();
            this.layoutMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterCoreParkingControls)).BeginInit();
            this.SuspendLayout();
            // 
            // gcTimeEnabled
            // 
            this.gcTimeEnabled.AppearanceCell.Options.UseTextOptions = true;
            this.gcTimeEnabled.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcTimeEnabled.AppearanceHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.gcTimeEnabled.AppearanceHeader.Options.UseFont = true;
            this.gcTimeEnabled.AppearanceHeader.Options.UseTextOptions = true;
            this.gcTimeEnabled.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcTimeEnabled.Caption = "Time Enabled";
            this.gcTimeEnabled.DisplayFormat.FormatString = MelneZo.Qcpu.Share.Properties.Resources.PercentFormat;
            this.gcTimeEnabled.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.gcTimeEnabled.FieldName = "PercentOfTimeEnabled";
            this.gcTimeEnabled.Name = "gcTimeEnabled";
            this.gcTimeEnabled.OptionsColumn.AllowEdit = false;
            this.gcTimeEnabled.OptionsColumn.AllowFocus = false;
            this.gcTimeEnabled.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gcTimeEnabled.Visible = true;
            this.gcTimeEnabled.VisibleIndex = 2;
            this.gcTimeEnabled.Width = 169;
            // 
            // gcTimeParked
            // 
            this.gcTimeParked.AppearanceCell.Options.UseBackColor = true;
            this.gcTimeParked.AppearanceCell.Options.UseTextOptions = true;
            this.gcTimeParked.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcTimeParked.AppearanceHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.gcTimeParked.AppearanceHeader.Options.UseFont = true;
            this.gcTimeParked.AppearanceHeader.Options.UseTextOptions = true;
            this.gcTimeParked.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcTimeParked.Caption = "Time Parked";
            this.gcTimeParked.DisplayFormat.FormatString = MelneZo.Qcpu.Share.Properties.Resources.PercentFormat;
            this.gcTimeParked.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.gcTimeParked.FieldName = "PercentOfTimeParked";
            this.gcTimeParked.Name = "gcTimeParked";
            this.gcTimeParked.OptionsColumn.AllowEdit = false;
            this.gcTimeParked.OptionsColumn.AllowFocus = false;
            this.gcTimeParked.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gcTimeParked.Visible = true;
            this.gcTimeParked.VisibleIndex = 3;
            this.gcTimeParked.Width = 160;
            // 
            // chartCpuCoreParking
            // 
            this.chartCpuCoreParking.BorderOptions.Visibility = DevExpress.Utils.DefaultBoolean.False;
            this.chartCpuCoreParking.CrosshairOptions.GroupHeaderPattern = "{A:HH:mm:ss}";
            swiftPlotDiagram1.AxisX.GridLines.Visible = true;
            swiftPlotDiagram1.AxisX.StickToEdge = true;
            swiftPlotDiagram1.AxisX.Visibility = DevExpress.Utils.DefaultBoolean.True;
            swiftPlotDiagram1.AxisX.VisibleInPanesSerializable = "-1";
            swiftPlotDiagram1.AxisX.WholeRange.AutoSideMargins = false;
            swiftPlotDiagram1.AxisX.WholeRange.EndSideMargin = 0D;
            swiftPlotDiagram1.AxisX.WholeRange.StartSideMargin = 0D;
            swiftPlotDiagram1.AxisY.Alignment = DevExpress.XtraCharts.AxisAlignment.Far;
            swiftPlotDiagram1.AxisY.Label.TextPattern = "{V}%";
            swiftPlotDiagram1.AxisY.Visibility = DevExpress.Utils.DefaultBoolean.True;
            swiftPlotDiagram1.AxisY.VisibleInPanesSerializable = "-1";
            swiftPlotDiagram1.DefaultPane.EnableAxisXScrolling = DevExpress.Utils.DefaultBoolean.True;
            swiftPlotDiagram1.DependentAxesYRange = DevExpress.Utils.DefaultBoolean.True;
            swiftPlotDiagram1.EnableAxisXZooming = true;
            this.chartCpuCoreParking.Diagram = swiftPlotDiagram1;
            this.chartCpuCoreParking.Legend.AlignmentHorizontal = DevExpress.XtraCharts.LegendAlignmentHorizontal.Left;
            this.chartCpuCoreParking.Legend.Title.Text = "Cores";
            this.chartCpuCoreParking.Legend.Title.Visible = true;
            this.chartCpuCoreParking.Legend.Visibility = DevExpress.Utils.DefaultBoolean.False;
            legend1.AlignmentHorizontal = DevExpress.XtraCharts.LegendAlignmentHorizontal.Left;
            legend1.AlignmentVertical = DevExpress.XtraCharts.LegendAlignmentVertical.Bottom;
            legend1.LegendID = 0;
            legend1.Margins.Bottom = 3;
            legend1.Margins.Left = 3;
            legend1.Margins.Right = 3;
            legend1.Margins.Top = 3;
            legend1.MarkerMode = DevExpress.XtraCharts.LegendMarkerMode.CheckBox;
            legend1.Name = "Legend 1";
            legend1.Padding.Bottom = 6;
            legend1.Padding.Top = 6;
            legend1.Title.Margins.Bottom = 2;
            legend1.Title.Margins.Left = 2;
            legend1.Title.Margins.Right = 2;
            legend1.Title.Margins.Top = 2;
            legend1.Visibility = DevExpress.Utils.DefaultBoolean.True;
            this.chartCpuCoreParking.Legends.AddRange(new DevExpress.XtraCharts.Legend[] {
            legend1});
            this.chartCpuCoreParking.Location = new System.Drawing.Point(3, 3);
            this.chartCpuCoreParking.Name = "chartCpuCoreParking";
            series1.CrosshairLabelPattern = "{S}: {V:n2}% ({HINT})";
            dataMember1.ColumnName = "TimeStamp";
            dataMember2.ColumnName = "PercentageOfParkedCores";
            dataMember2.DataMemberType = DevExpress.XtraCharts.ChartDataMemberType.Value;
            dataMember3.ColumnName = "NumberOfParkedCores";
            dataMember3.DataMemberType = DevExpress.XtraCharts.ChartDataMemberType.ToolTipHint;
            dataSourceAdapter1.DataMembers.AddRange(new DevExpress.XtraCharts.DataMember[] {
            dataMember1,
            dataMember2,
            dataMember3});
            series1.DataAdapter = dataSourceAdapter1;
            series1.LegendName = "Legend 1";
            series1.LegendTextPattern = "{S}";
            series1.Name = "Parked";
            series1.SeriesID = 0;
            series1.View = swiftPlotSeriesView1;
            series2.CrosshairLabelPattern = "{S}: {V:n2}% ({HINT})";
            dataMember4.ColumnName = "TimeStamp";
            dataMember5.ColumnName = "PercentageOfEnabledCores";
            dataMember5.DataMemberType = DevExpress.XtraCharts.ChartDataMemberType.Value;
            dataMember6.ColumnName = "NumberOfEnabledCores";
            dataMember6.DataMemberType = DevExpress.XtraCharts.ChartDataMemberType.ToolTipHint;
            dataSourceAdapter2.DataMembers.AddRange(new DevExpress.XtraCharts.DataMember[] {
            dataMember4,
            dataMember5,
            dataMember6});
            series2.DataAdapter = dataSourceAdapter2;
            series2.LegendName = "Legend 1";
            series2.LegendTextPattern = "{S}";
            series2.Name = "Enabled";
            series2.Points.AddRange(new DevExpress.XtraCharts.SeriesPoint[] {
            seriesPoint1});
            series2.SeriesID = 1;
            series2.View = swiftPlotSeriesView2;
            this.chartCpuCoreParking.SeriesSerializable = new DevExpress.XtraCharts.Series[] {
            series1,
            series2};
            this.chartCpuCoreParking.Size = new System.Drawing.Size(513, 196);
            this.chartCpuCoreParking.TabIndex = 62;
            chartTitle1.Alignment = System.Drawing.StringAlignment.Near;
            chartTitle1.DXFont = new DevExpress.Drawing.DXFont("Tahoma", 10F);
            chartTitle1.Text = "Core Parking";
            chartTitle1.TitleID = 0;
            chartTitle1.Visibility = DevExpress.Utils.DefaultBoolean.True;
            this.chartCpuCoreParking.Titles.AddRange(new DevExpress.XtraCharts.ChartTitle[] {
            chartTitle1});
            this.chartCpuCoreParking.Scroll += new DevExpress.XtraCharts.ChartScrollEventHandler(this.chartCpuCoreParking_Scroll);
            this.chartCpuCoreParking.Zoom += new DevExpress.XtraCharts.ChartZoomEventHandler(this.chartCpuCoreParking_Zoom);
            // 
            // gridCoreData
            // 
            this.gridCoreData.Location = new System.Drawing.Point(3, 213);
            this.gridCoreData.MainView = this.gridViewCoreData;
            this.gridCoreData.Name = "gridCoreData";
            this.gridCoreData.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemButtonEdit1});
            this.gridCoreData.Size = new System.Drawing.Size(513, 287);
            this.gridCoreData.TabIndex = 6;
            this.gridCoreData.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewCoreData});
            this.gridCoreData.Load += new System.EventHandler(this.gridCoreData_Load);
            // 
            // gridViewCoreData
            // 
            this.gridViewCoreData.Appearance.Row.Options.UseTextOptions = true;
            this.gridViewCoreData.Appearance.Row.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.gridViewCoreData.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gridViewCoreData.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcSensorName,
            this.gcCurrentValueFormatted,
            this.gcTimeParked,
            this.gcTimeEnabled,
            this.gcCurrentValue});
            gridFormatRule1.Column = this.gcTimeEnabled;
            gridFormatRule1.Description = null;
            gridFormatRule1.Name = "DataBar_Rule_1";
            formatConditionRuleDataBar1.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            formatConditionRuleDataBar1.MaximumType = DevExpress.XtraEditors.FormatConditionValueType.Automatic;
            formatConditionRuleDataBar1.MinimumType = DevExpress.XtraEditors.FormatConditionValueType.Automatic;
            formatConditionRuleDataBar1.PredefinedName = "Green Gradient";
            gridFormatRule1.Rule = formatConditionRuleDataBar1;
            gridFormatRule2.Column = this.gcTimeParked;
            gridFormatRule2.Description = null;
            gridFormatRule2.Name = "DataBar_Rule_2";
            formatConditionRuleDataBar2.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            formatConditionRuleDataBar2.MaximumType = DevExpress.XtraEditors.FormatConditionValueType.Automatic;
            formatConditionRuleDataBar2.MinimumType = DevExpress.XtraEditors.FormatConditionValueType.Automatic;
            formatConditionRuleDataBar2.PredefinedName = "Orange Gradient";
            gridFormatRule2.Rule = formatConditionRuleDataBar2;
            this.gridViewCoreData.FormatRules.Add(gridFormatRule1);
            this.gridViewCoreData.FormatRules.Add(gridFormatRule2);
            this.gridViewCoreData.GridControl = this.gridCoreData;
            this.gridViewCoreData.Name = "gridViewCoreData";
            this.gridViewCoreData.OptionsBehavior.AutoExpandAllGroups = true;
            this.gridViewCoreData.OptionsBehavior.AutoSelectAllInEditor = false;
            this.gridViewCoreData.OptionsBehavior.Editable = false;
            this.gridViewCoreData.OptionsCustomization.AllowFilter = false;
            this.gridViewCoreData.OptionsFilter.AllowAutoFilterConditionChange = DevExpress.Utils.DefaultBoolean.True;
            this.gridViewCoreData.OptionsFilter.AllowColumnMRUFilterList = false;
            this.gridViewCoreData.OptionsFilter.AllowFilterEditor = false;
            this.gridViewCoreData.OptionsFind.AllowFindPanel = false;
            this.gridViewCoreData.OptionsFind.ShowSearchNavButtons = false;
            this.gridViewCoreData.OptionsMenu.ShowConditionalFormattingItem = true;
            this.gridViewCoreData.OptionsView.ShowGroupPanel = false;
            this.gridViewCoreData.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.gridViewCoreData_PopupMenuShowing);
            // 
            // gcSensorName
            // 
            this.gcSensorName.AppearanceHeader.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.gcSensorName.AppearanceHeader.Options.UseFont = true;
            this.gcSensorName.Caption = "Core";
            this.gcSensorName.FieldName = "Name";
            this.gcSensorName.MaxWidth = 100;
            this.gcSensorName.MinWidth = 60;
            this.gcSensorName.Name = "gcSensorName";
            this.gcSensorName.OptionsColumn.AllowEdit = false;
            this.gcSensorName.OptionsColumn.AllowFocus = false;
            this.gcSensorName.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gcSensorName.OptionsFilter.AllowAutoFilter = false;
            this.gcSensorName.OptionsFilter.AllowFilter = false;
            this.gcSensorName.Visible = true;
            this.gcSensorName.VisibleIndex = 0;
            this.gcSensorName.Width = 90;
            // 
            // gcCurrentValueFormatted
            // 
            this.gcCurrentValueFormatted.AppearanceCell.Options.UseTextOptions = true;
            this.gcCurrentValueFormatted.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcCurrentValueFormatted.AppearanceHeader.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.gcCurrentValueFormatted.AppearanceHeader.Options.UseFont = true;
            this.gcCurrentValueFormatted.AppearanceHeader.Options.UseTextOptions = true;
            this.gcCurrentValueFormatted.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcCurrentValueFormatted.Caption = "State";
            this.gcCurrentValueFormatted.FieldName = "CurrentStateFormatted";
            this.gcCurrentValueFormatted.MaxWidth = 85;
            this.gcCurrentValueFormatted.Name = "gcCurrentValueFormatted";
            this.gcCurrentValueFormatted.OptionsColumn.AllowEdit = false;
            this.gcCurrentValueFormatted.OptionsColumn.AllowFocus = false;
            this.gcCurrentValueFormatted.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gcCurrentValueFormatted.Visible = true;
            this.gcCurrentValueFormatted.VisibleIndex = 1;
            this.gcCurrentValueFormatted.Width = 69;
            // 
            // gcCurrentValue
            // 
            this.gcCurrentValue.Caption = "Current Value";
            this.gcCurrentValue.FieldName = "CurrentState";
            this.gcCurrentValue.Name = "gcCurrentValue";
            this.gcCurrentValue.OptionsColumn.AllowShowHide = false;
            this.gcCurrentValue.OptionsColumn.ShowInCustomizationForm = false;
            this.gcCurrentValue.OptionsColumn.ShowInExpressionEditor = false;
            // 
            // repositoryItemButtonEdit1
            // 
            this.repositoryItemButtonEdit1.AutoHeight = false;
            this.repositoryItemButtonEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemButtonEdit1.Name = "repositoryItemButtonEdit1";
            // 
            // layoutMain
            // 
            this.layoutMain.AllowCustomization = false;
            this.layoutMain.Controls.Add(this.gridCoreData);
            this.layoutMain.Controls.Add(this.chartCpuCoreParking);
            this.layoutMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutMain.Location = new System.Drawing.Point(0, 0);
            this.layoutMain.Name = "layoutMain";
            this.layoutMain.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(3397, 428, 650, 400);
            this.layoutMain.Root = this.Root;
            this.layoutMain.Size = new System.Drawing.Size(519, 503);
            this.layoutMain.TabIndex = 63;
            this.layoutMain.Text = "layoutMain";
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.splitterCoreParkingControls});
            this.Root.Name = "Root";
            this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(1, 1, 1, 1);
            this.Root.Size = new System.Drawing.Size(519, 503);
            this.Root.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.chartCpuCoreParking;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(517, 200);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.gridCoreData;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 210);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(517, 291);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // splitterCoreParkingControls
            // 
            this.splitterCoreParkingControls.AllowHotTrack = true;
            this.splitterCoreParkingControls.Location = new System.Drawing.Point(0, 200);
            this.splitterCoreParkingControls.Name = "splitterCoreParkingControls";
            this.splitterCoreParkingControls.ShowSplitGlyph = DevExpress.Utils.DefaultBoolean.True;
            this.splitterCoreParkingControls.Size = new System.Drawing.Size(517, 10);
            this.splitterCoreParkingControls.PositionChanged += new System.EventHandler<System.EventArgs>(this.splitterCoreParkingControls_PositionChanged);
            // 
            // UcCoreParkingData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutMain);
            this.Margin = new System.Windows.Forms.Padding(1);
            this.Name = "UcCoreParkingData";
            this.Size = new System.Drawing.Size(519, 503);
            this.Load += new System.EventHandler(this.UcCoreParkingData_Load);
            ((System.ComponentModel.ISupportInitialize)(swiftPlotDiagram1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(legend1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartCpuCoreParking)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridCoreData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewCoreData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutMain)).EndInit();
            this.layoutMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterCoreParkingControls)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraGrid.GridControl gridCoreData;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewCoreData;
        private DevExpress.XtraGrid.Columns.GridColumn gcSensorName;
        private DevExpress.XtraGrid.Columns.GridColumn gcCurrentValueFormatted;
        private DevExpress.XtraGrid.Columns.GridColumn gcTimeEnabled;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit1;
        private DevExpress.XtraGrid.Columns.GridColumn gcTimeParked;
        private DevExpress.XtraCharts.ChartControl chartCpuCoreParking;
        private DevExpress.XtraGrid.Columns.GridColumn gcCurrentValue;
        private DevExpress.XtraLayout.LayoutControl layoutMain;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.SplitterItem splitterCoreParkingControls;
    }
}
