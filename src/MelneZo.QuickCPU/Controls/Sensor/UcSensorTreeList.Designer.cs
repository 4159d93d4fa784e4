namespace MelneZo.QuickCPU.Controls.Sensor {
    partial class UcSensorTreeList {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UcSensorTreeList));
            this.treeListSensors = new DevExpress.XtraTreeList.TreeList();
            this.colName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colCurrent = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colMinimum = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colMaximum = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colAverage = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.imageCollection = new DevExpress.Utils.ImageCollection(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.treeListSensors)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection)).BeginInit();
            this.SuspendLayout();
            // 
            // treeListSensors
            // 
            this.treeListSensors.CheckBoxFieldName = "IsChecked";
            this.treeListSensors.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colName,
            this.colCurrent,
            this.colMinimum,
            this.colMaximum,
            this.colAverage});
            this.treeListSensors.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeListSensors.Location = new System.Drawing.Point(0, 0);
            this.treeListSensors.Name = "treeListSensors";
            this.treeListSensors.OptionsView.ShowFirstLines = false;
            this.treeListSensors.OptionsView.ShowHierarchyIndentationLines = DevExpress.Utils.DefaultBoolean.False;
            this.treeListSensors.OptionsView.ShowTreeLines = DevExpress.Utils.DefaultBoolean.True;
            this.treeListSensors.ParentFieldName = "ParentId";
            this.treeListSensors.SelectImageList = this.imageCollection;
            this.treeListSensors.Size = new System.Drawing.Size(577, 280);
            this.treeListSensors.TabIndex = 0;
            this.treeListSensors.AfterCheckNode += new DevExpress.XtraTreeList.NodeEventHandler(this.treeListSensors_AfterCheckNode);
            this.treeListSensors.PopupMenuShowing += new DevExpress.XtraTreeList.PopupMenuShowingEventHandler(this.treeListSensors_PopupMenuShowing);
            // 
            // colName
            // 
            this.colName.AppearanceHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.colName.AppearanceHeader.Options.UseFont = true;
            this.colName.Caption = "Name";
            this.colName.FieldName = "Name";
            this.colName.Name = "colName";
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
            this.colCurrent.AppearanceHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.colCurrent.AppearanceHeader.Options.UseFont = true;
            this.colCurrent.AppearanceHeader.Options.UseTextOptions = true;
            this.colCurrent.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colCurrent.Caption = "Current";
            this.colCurrent.FieldName = "ValueFormatted";
            this.colCurrent.Name = "colCurrent";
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
            this.colMinimum.AppearanceHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.colMinimum.AppearanceHeader.Options.UseFont = true;
            this.colMinimum.AppearanceHeader.Options.UseTextOptions = true;
            this.colMinimum.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colMinimum.Caption = "Minimum";
            this.colMinimum.FieldName = "MinFormatted";
            this.colMinimum.Name = "colMinimum";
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
            this.colMaximum.AppearanceHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.colMaximum.AppearanceHeader.Options.UseFont = true;
            this.colMaximum.AppearanceHeader.Options.UseTextOptions = true;
            this.colMaximum.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colMaximum.Caption = "Maximum";
            this.colMaximum.FieldName = "MaxFormatted";
            this.colMaximum.Name = "colMaximum";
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
            this.colAverage.AppearanceHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.colAverage.AppearanceHeader.Options.UseFont = true;
            this.colAverage.AppearanceHeader.Options.UseTextOptions = true;
            this.colAverage.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colAverage.Caption = "Average";
            this.colAverage.FieldName = "AverageFormatted";
            this.colAverage.Name = "colAverage";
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
            this.imageCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection.ImageStream")));
            this.imageCollection.Images.SetKeyName(0, "image_00");
            this.imageCollection.Images.SetKeyName(1, "image_01");
            this.imageCollection.Images.SetKeyName(2, "image_02");
            this.imageCollection.Images.SetKeyName(3, "image_03");
            this.imageCollection.Images.SetKeyName(4, "image_04");
            this.imageCollection.Images.SetKeyName(5, "image_05");
            this.imageCollection.Images.SetKeyName(6, "image_06");
            this.imageCollection.Images.SetKeyName(7, "image_07");
            this.imageCollection.Images.SetKeyName(8, "image_08");
            this.imageCollection.Images.SetKeyName(9, "image_09");
            this.imageCollection.Images.SetKeyName(10, "image_10");
            this.imageCollection.Images.SetKeyName(11, "image_11");
            this.imageCollection.Images.SetKeyName(12, "image_12");
            this.imageCollection.Images.SetKeyName(13, "image_13");
            this.imageCollection.Images.SetKeyName(14, "image_14");
            this.imageCollection.Images.SetKeyName(15, "image_15");
            this.imageCollection.Images.SetKeyName(16, "image_16");
            this.imageCollection.Images.SetKeyName(17, "image_17");
            this.imageCollection.Images.SetKeyName(18, "image_18");
            this.imageCollection.Images.SetKeyName(19, "image_19");
            this.imageCollection.Images.SetKeyName(20, "image_20");
            this.imageCollection.Images.SetKeyName(21, "image_21");
            this.imageCollection.Images.SetKeyName(22, "image_22");
            this.imageCollection.Images.SetKeyName(23, "image_23");
            this.imageCollection.Images.SetKeyName(24, "image_24");
            this.imageCollection.Images.SetKeyName(25, "image_25");
            this.imageCollection.Images.SetKeyName(26, "image_26");
            this.imageCollection.Images.SetKeyName(27, "image_27");
            this.imageCollection.Images.SetKeyName(28, "image_28");
            this.imageCollection.Images.SetKeyName(29, "image_29");
            this.imageCollection.Images.SetKeyName(30, "image_30");
            this.imageCollection.Images.SetKeyName(31, "image_31");
            this.imageCollection.Images.SetKeyName(32, "image_32");
            this.imageCollection.Images.SetKeyName(33, "image_33");
            this.imageCollection.Images.SetKeyName(34, "image_34");
            this.imageCollection.Images.SetKeyName(35, "image_35");
            this.imageCollection.Images.SetKeyName(36, "image_36");
            this.imageCollection.Images.SetKeyName(37, "image_37");
            this.imageCollection.Images.SetKeyName(38, "image_38");
            this.imageCollection.Images.SetKeyName(39, "image_39");
            this.imageCollection.Images.SetKeyName(40, "image_40");
            this.imageCollection.Images.SetKeyName(41, "image_41");
            this.imageCollection.Images.SetKeyName(42, "image_42");
            this.imageCollection.Images.SetKeyName(43, "image_43");
            this.imageCollection.Images.SetKeyName(44, "image_44");
            this.imageCollection.Images.SetKeyName(45, "image_45");
            this.imageCollection.Images.SetKeyName(46, "image_46");
            this.imageCollection.Images.SetKeyName(47, "image_47");
            this.imageCollection.Images.SetKeyName(48, "image_48");
            // 
            // UcSensorTreeList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.treeListSensors);
            this.Name = "UcSensorTreeList";
            this.Size = new System.Drawing.Size(577, 280);
            this.Load += new System.EventHandler(this.UcSensorTreeList_Load);
            ((System.ComponentModel.ISupportInitialize)(this.treeListSensors)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection)).EndInit();
            this.ResumeLayout(false);
        }

        private DevExpress.XtraTreeList.TreeList treeListSensors;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colCurrent;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colMinimum;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colMaximum;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colAverage;
        private DevExpress.Utils.ImageCollection imageCollection;
    }
}
