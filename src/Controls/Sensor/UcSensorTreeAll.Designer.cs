using SmartAssembly.StringsEncoding;

namespace MelneZo.QuickCPU.Controls.Sensor
{
    partial class UcSensorTreeAll
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UcSensorTreeAll));
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip3 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem3 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip4 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem4 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip5 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem5 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip6 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem6 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip7 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem7 = new DevExpress.Utils.ToolTipItem();
            this.treeListSensors = new DevExpress.XtraTreeList.TreeList();
            this.colName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colCurrent = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colMinimum = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colMaximum = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colAverage = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.imageCollection = new DevExpress.Utils.ImageCollection(this.components);
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.toolBar = new DevExpress.XtraBars.Bar();
            this.barMenuReset = new DevExpress.XtraBars.BarSubItem();
            this.barBtnResetToolBarLayout = new DevExpress.XtraBars.BarButtonItem();
            this.bbiExportToPdf = new DevExpress.XtraBars.BarButtonItem();
            this.bbiExportToCsv = new DevExpress.XtraBars.BarButtonItem();
            this.bbiExportToHtml = new DevExpress.XtraBars.BarButtonItem();
            this.bbiExportToDoc = new DevExpress.XtraBars.BarButtonItem();
            this.bbiExportToXls = new DevExpress.XtraBars.BarButtonItem();
            this.bbiExportToRtf = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            ((System.ComponentModel.ISupportInitialize)(this.treeListSensors)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            this.SuspendLayout();
            // 
            // treeListSensors
            // 
            this.treeListSensors.CheckBoxFieldName = Strings.Get(107101106);
            this.treeListSensors.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colName,
            this.colCurrent,
            this.colMinimum,
            this.colMaximum,
            this.colAverage});
            this.treeListSensors.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeListSensors.Location = new System.Drawing.Point(0, 28);
            this.treeListSensors.Name = Strings.Get(107101061);
            this.treeListSensors.OptionsView.ShowFirstLines = false;
            this.treeListSensors.OptionsView.ShowHierarchyIndentationLines = DevExpress.Utils.DefaultBoolean.False;
            this.treeListSensors.OptionsView.ShowTreeLines = DevExpress.Utils.DefaultBoolean.True;
            this.treeListSensors.ParentFieldName = Strings.Get(107101072);
            this.treeListSensors.SelectImageList = this.imageCollection;
            this.treeListSensors.Size = new System.Drawing.Size(749, 353);
            this.treeListSensors.TabIndex = 1;
            this.treeListSensors.PopupMenuShowing += new DevExpress.XtraTreeList.PopupMenuShowingEventHandler(this.treeListSensors_PopupMenuShowing);
            // 
            // colName
            // 
            this.colName.AppearanceHeader.Font = new System.Drawing.Font(Strings.Get(107393973), 8.25F, System.Drawing.FontStyle.Bold);
            this.colName.AppearanceHeader.Options.UseFont = true;
            this.colName.Caption = Strings.Get(107354056);
            this.colName.FieldName = Strings.Get(107354056);
            this.colName.Name = Strings.Get(107101027);
            this.colName.OptionsColumn.AllowEdit = false;
            this.colName.OptionsColumn.ReadOnly = true;
            this.colName.OptionsFilter.AllowAutoFilter = false;
            this.colName.OptionsFilter.AllowFilter = false;
            this.colName.Visible = true;
            this.colName.VisibleIndex = 0;
            this.colName.Width = 300;
            // 
            // colCurrent
            // 
            this.colCurrent.AppearanceCell.Options.UseTextOptions = true;
            this.colCurrent.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colCurrent.AppearanceHeader.Font = new System.Drawing.Font(Strings.Get(107393973), 8.25F, System.Drawing.FontStyle.Bold);
            this.colCurrent.AppearanceHeader.Options.UseFont = true;
            this.colCurrent.AppearanceHeader.Options.UseTextOptions = true;
            this.colCurrent.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colCurrent.Caption = Strings.Get(107137099);
            this.colCurrent.FieldName = Strings.Get(107354505);
            this.colCurrent.Name = Strings.Get(107101046);
            this.colCurrent.OptionsColumn.AllowEdit = false;
            this.colCurrent.OptionsColumn.ReadOnly = true;
            this.colCurrent.OptionsFilter.AllowAutoFilter = false;
            this.colCurrent.OptionsFilter.AllowFilter = false;
            this.colCurrent.Visible = true;
            this.colCurrent.VisibleIndex = 1;
            this.colCurrent.Width = 72;
            // 
            // colMinimum
            // 
            this.colMinimum.AppearanceCell.Options.UseTextOptions = true;
            this.colMinimum.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colMinimum.AppearanceHeader.Font = new System.Drawing.Font(Strings.Get(107393973), 8.25F, System.Drawing.FontStyle.Bold);
            this.colMinimum.AppearanceHeader.Options.UseFont = true;
            this.colMinimum.AppearanceHeader.Options.UseTextOptions = true;
            this.colMinimum.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colMinimum.Caption = Strings.Get(107100997);
            this.colMinimum.FieldName = Strings.Get(107303600);
            this.colMinimum.Name = Strings.Get(107101016);
            this.colMinimum.OptionsColumn.AllowEdit = false;
            this.colMinimum.OptionsColumn.ReadOnly = true;
            this.colMinimum.OptionsFilter.AllowAutoFilter = false;
            this.colMinimum.OptionsFilter.AllowFilter = false;
            this.colMinimum.Visible = true;
            this.colMinimum.VisibleIndex = 2;
            this.colMinimum.Width = 72;
            // 
            // colMaximum
            // 
            this.colMaximum.AppearanceCell.Options.UseTextOptions = true;
            this.colMaximum.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colMaximum.AppearanceHeader.Font = new System.Drawing.Font(Strings.Get(107393973), 8.25F, System.Drawing.FontStyle.Bold);
            this.colMaximum.AppearanceHeader.Options.UseFont = true;
            this.colMaximum.AppearanceHeader.Options.UseTextOptions = true;
            this.colMaximum.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colMaximum.Caption = Strings.Get(107100967);
            this.colMaximum.FieldName = Strings.Get(107303583);
            this.colMaximum.Name = Strings.Get(107100986);
            this.colMaximum.OptionsColumn.AllowEdit = false;
            this.colMaximum.OptionsColumn.ReadOnly = true;
            this.colMaximum.OptionsFilter.AllowAutoFilter = false;
            this.colMaximum.OptionsFilter.AllowFilter = false;
            this.colMaximum.Visible = true;
            this.colMaximum.VisibleIndex = 3;
            this.colMaximum.Width = 72;
            // 
            // colAverage
            // 
            this.colAverage.AppearanceCell.Options.UseTextOptions = true;
            this.colAverage.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colAverage.AppearanceHeader.Font = new System.Drawing.Font(Strings.Get(107393973), 8.25F, System.Drawing.FontStyle.Bold);
            this.colAverage.AppearanceHeader.Options.UseFont = true;
            this.colAverage.AppearanceHeader.Options.UseTextOptions = true;
            this.colAverage.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colAverage.Caption = Strings.Get(107303613);
            this.colAverage.FieldName = Strings.Get(107303534);
            this.colAverage.Name = Strings.Get(107100937);
            this.colAverage.OptionsColumn.AllowEdit = false;
            this.colAverage.OptionsColumn.ReadOnly = true;
            this.colAverage.OptionsFilter.AllowAutoFilter = false;
            this.colAverage.OptionsFilter.AllowFilter = false;
            this.colAverage.Visible = true;
            this.colAverage.VisibleIndex = 4;
            this.colAverage.Width = 72;
            // 
            // imageCollection
            // 
            this.imageCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject(Strings.Get(107353944))));
            this.imageCollection.Images.SetKeyName(0, Strings.Get(107100952));
            this.imageCollection.Images.SetKeyName(1, Strings.Get(107100415));
            this.imageCollection.Images.SetKeyName(2, Strings.Get(107100354));
            this.imageCollection.Images.SetKeyName(3, Strings.Get(107100333));
            this.imageCollection.Images.SetKeyName(4, Strings.Get(107100288));
            this.imageCollection.Images.SetKeyName(5, Strings.Get(107100275));
            this.imageCollection.Images.SetKeyName(6, Strings.Get(107100194));
            this.imageCollection.Images.SetKeyName(7, Strings.Get(107100173));
            this.imageCollection.Images.SetKeyName(8, Strings.Get(107100184));
            this.imageCollection.Images.SetKeyName(9, Strings.Get(107100671));
            this.imageCollection.Images.SetKeyName(10, Strings.Get(107100638));
            this.imageCollection.Images.SetKeyName(11, Strings.Get(107100605));
            this.imageCollection.Images.SetKeyName(12, Strings.Get(107100552));
            this.imageCollection.Images.SetKeyName(13, Strings.Get(107100523));
            this.imageCollection.Images.SetKeyName(14, Strings.Get(107100542));
            this.imageCollection.Images.SetKeyName(15, Strings.Get(107100497));
            this.imageCollection.Images.SetKeyName(16, Strings.Get(107100468));
            this.imageCollection.Images.SetKeyName(17, Strings.Get(107100419));
            this.imageCollection.Images.SetKeyName(18, Strings.Get(107099886));
            this.imageCollection.Images.SetKeyName(19, Strings.Get(107099897));
            this.imageCollection.Images.SetKeyName(20, Strings.Get(107099808));
            this.imageCollection.Images.SetKeyName(21, Strings.Get(107099755));
            this.imageCollection.Images.SetKeyName(22, Strings.Get(107099770));
            this.imageCollection.Images.SetKeyName(23, Strings.Get(107099725));
            this.imageCollection.Images.SetKeyName(24, Strings.Get(107099740));
            this.imageCollection.Images.SetKeyName(25, Strings.Get(107099691));
            this.imageCollection.Images.SetKeyName(26, Strings.Get(107099710));
            this.imageCollection.Images.SetKeyName(27, Strings.Get(107099669));
            this.imageCollection.Images.SetKeyName(28, Strings.Get(107100156));
            this.imageCollection.Images.SetKeyName(29, Strings.Get(107100119));
            this.imageCollection.Images.SetKeyName(30, Strings.Get(107100090));
            this.imageCollection.Images.SetKeyName(31, Strings.Get(107100037));
            this.imageCollection.Images.SetKeyName(32, Strings.Get(107100016));
            this.imageCollection.Images.SetKeyName(33, Strings.Get(107099947));
            this.imageCollection.Images.SetKeyName(34, Strings.Get(107099918));
            this.imageCollection.Images.SetKeyName(35, Strings.Get(107099369));
            this.imageCollection.Images.SetKeyName(36, Strings.Get(107099336));
            this.imageCollection.Images.SetKeyName(37, Strings.Get(107099351));
            this.imageCollection.Images.SetKeyName(38, Strings.Get(107099278));
            this.imageCollection.Images.SetKeyName(39, Strings.Get(107099289));
            this.imageCollection.Images.SetKeyName(40, Strings.Get(107099244));
            this.imageCollection.Images.SetKeyName(41, Strings.Get(107099255));
            this.imageCollection.Images.SetKeyName(42, Strings.Get(107099202));
            this.imageCollection.Images.SetKeyName(43, Strings.Get(107099221));
            this.imageCollection.Images.SetKeyName(44, Strings.Get(107099184));
            this.imageCollection.Images.SetKeyName(45, Strings.Get(107099159));
            this.imageCollection.Images.SetKeyName(46, Strings.Get(107099590));
            this.imageCollection.Images.SetKeyName(47, Strings.Get(107099609));
            this.imageCollection.Images.SetKeyName(48, Strings.Get(107099560));
            // 
            // barManager
            // 
            this.barManager.AllowCustomization = false;
            this.barManager.AllowShowToolbarsPopup = false;
            this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.toolBar});
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.bbiExportToPdf,
            this.bbiExportToCsv,
            this.bbiExportToHtml,
            this.bbiExportToDoc,
            this.bbiExportToXls,
            this.bbiExportToRtf,
            this.barMenuReset,
            this.barBtnResetToolBarLayout});
            this.barManager.MaxItemId = 8;
            this.barManager.OptionsLayout.LayoutVersion = Strings.Get(107397816);
            // 
            // toolBar
            // 
            this.toolBar.BarName = Strings.Get(107123673);
            this.toolBar.DockCol = 0;
            this.toolBar.DockRow = 0;
            this.toolBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.toolBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barMenuReset),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiExportToPdf, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiExportToCsv),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiExportToHtml),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiExportToDoc),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiExportToXls),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiExportToRtf)});
            this.toolBar.OptionsBar.DisableClose = true;
            this.toolBar.Text = Strings.Get(107123673);
            // 
            // barMenuReset
            // 
            this.barMenuReset.Caption = Strings.Get(107301061);
            this.barMenuReset.Id = 6;
            this.barMenuReset.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject(Strings.Get(107123664))));
            this.barMenuReset.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnResetToolBarLayout)});
            this.barMenuReset.Name = Strings.Get(107123615);
            this.barMenuReset.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
            toolTipItem1.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject(Strings.Get(107397850))));
            toolTipItem1.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            toolTipItem1.Text = Strings.Get(107301061);
            superToolTip1.Items.Add(toolTipItem1);
            this.barMenuReset.SuperTip = superToolTip1;
            // 
            // barBtnResetToolBarLayout
            // 
            this.barBtnResetToolBarLayout.Caption = Strings.Get(107123168);
            this.barBtnResetToolBarLayout.Id = 7;
            this.barBtnResetToolBarLayout.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject(Strings.Get(107123139))));
            this.barBtnResetToolBarLayout.Name = Strings.Get(107123074);
            this.barBtnResetToolBarLayout.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnResetToolBarLayout_ItemClick);
            // 
            // bbiExportToPdf
            // 
            this.bbiExportToPdf.Caption = Strings.Get(107099547);
            this.bbiExportToPdf.Id = 0;
            this.bbiExportToPdf.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject(Strings.Get(107099490))));
            this.bbiExportToPdf.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject(Strings.Get(107099477))));
            this.bbiExportToPdf.Name = Strings.Get(107099392);
            toolTipItem2.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject(Strings.Get(107397753))));
            toolTipItem2.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            toolTipItem2.Text = Strings.Get(107099547);
            superToolTip2.Items.Add(toolTipItem2);
            this.bbiExportToPdf.SuperTip = superToolTip2;
            this.bbiExportToPdf.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiExportToPdf_ItemClick);
            // 
            // bbiExportToCsv
            // 
            this.bbiExportToCsv.Caption = Strings.Get(107098859);
            this.bbiExportToCsv.Id = 1;
            this.bbiExportToCsv.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject(Strings.Get(107098866))));
            this.bbiExportToCsv.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject(Strings.Get(107098789))));
            this.bbiExportToCsv.Name = Strings.Get(107098768);
            toolTipItem3.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject(Strings.Get(107397648))));
            toolTipItem3.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            toolTipItem3.Text = Strings.Get(107098859);
            superToolTip3.Items.Add(toolTipItem3);
            this.bbiExportToCsv.SuperTip = superToolTip3;
            this.bbiExportToCsv.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiExportToCsv_ItemClick);
            // 
            // bbiExportToHtml
            // 
            this.bbiExportToHtml.Caption = Strings.Get(107098747);
            this.bbiExportToHtml.Id = 2;
            this.bbiExportToHtml.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject(Strings.Get(107098718))));
            this.bbiExportToHtml.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject(Strings.Get(107098637))));
            this.bbiExportToHtml.Name = Strings.Get(107099128);
            toolTipItem4.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject(Strings.Get(107398067))));
            toolTipItem4.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            toolTipItem4.Text = Strings.Get(107098747);
            superToolTip4.Items.Add(toolTipItem4);
            this.bbiExportToHtml.SuperTip = superToolTip4;
            this.bbiExportToHtml.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiExportToHtml_ItemClick);
            // 
            // bbiExportToDoc
            // 
            this.bbiExportToDoc.Caption = Strings.Get(107099075);
            this.bbiExportToDoc.Id = 3;
            this.bbiExportToDoc.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject(Strings.Get(107099046))));
            this.bbiExportToDoc.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject(Strings.Get(107099033))));
            this.bbiExportToDoc.Name = Strings.Get(107098948);
            toolTipItem5.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject(Strings.Get(107397889))));
            toolTipItem5.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            toolTipItem5.Text = Strings.Get(107099075);
            superToolTip5.Items.Add(toolTipItem5);
            this.bbiExportToDoc.SuperTip = superToolTip5;
            this.bbiExportToDoc.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiExportToDoc_ItemClick);
            // 
            // bbiExportToXls
            // 
            this.bbiExportToXls.Caption = Strings.Get(107098927);
            this.bbiExportToXls.Id = 4;
            this.bbiExportToXls.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject(Strings.Get(107098934))));
            this.bbiExportToXls.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject(Strings.Get(107098345))));
            this.bbiExportToXls.Name = Strings.Get(107098324);
            toolTipItem6.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject(Strings.Get(107397228))));
            toolTipItem6.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            toolTipItem6.Text = Strings.Get(107098927);
            superToolTip6.Items.Add(toolTipItem6);
            this.bbiExportToXls.SuperTip = superToolTip6;
            this.bbiExportToXls.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiExportToXls_ItemClick);
            // 
            // bbiExportToRtf
            // 
            this.bbiExportToRtf.Caption = Strings.Get(107098303);
            this.bbiExportToRtf.Id = 5;
            this.bbiExportToRtf.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject(Strings.Get(107098246))));
            this.bbiExportToRtf.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject(Strings.Get(107098233))));
            this.bbiExportToRtf.Name = Strings.Get(107098148);
            toolTipItem7.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject(Strings.Get(107397627))));
            toolTipItem7.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            toolTipItem7.Text = Strings.Get(107098303);
            superToolTip7.Items.Add(toolTipItem7);
            this.bbiExportToRtf.SuperTip = superToolTip7;
            this.bbiExportToRtf.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiExportToRtf_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager;
            this.barDockControlTop.Size = new System.Drawing.Size(749, 28);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 381);
            this.barDockControlBottom.Manager = this.barManager;
            this.barDockControlBottom.Size = new System.Drawing.Size(749, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 28);
            this.barDockControlLeft.Manager = this.barManager;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 353);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(749, 28);
            this.barDockControlRight.Manager = this.barManager;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 353);
            // 
            // UcSensorTreeAll
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.treeListSensors);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = Strings.Get(107413186);
            this.Size = new System.Drawing.Size(749, 381);
            this.Load += new System.EventHandler(this.UcSensorTreeAll_Load);
            ((System.ComponentModel.ISupportInitialize)(this.treeListSensors)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private DevExpress.XtraTreeList.TreeList treeListSensors;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colCurrent;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colMinimum;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colMaximum;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colAverage;
        private DevExpress.Utils.ImageCollection imageCollection;
        private DevExpress.XtraBars.BarManager barManager;
        private DevExpress.XtraBars.Bar toolBar;
        private DevExpress.XtraBars.BarButtonItem bbiExportToPdf;
        private DevExpress.XtraBars.BarButtonItem bbiExportToCsv;
        private DevExpress.XtraBars.BarButtonItem bbiExportToHtml;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarButtonItem bbiExportToDoc;
        private DevExpress.XtraBars.BarButtonItem bbiExportToXls;
        private DevExpress.XtraBars.BarButtonItem bbiExportToRtf;
        private DevExpress.XtraBars.BarSubItem barMenuReset;
        private DevExpress.XtraBars.BarButtonItem barBtnResetToolBarLayout;
    }
}
