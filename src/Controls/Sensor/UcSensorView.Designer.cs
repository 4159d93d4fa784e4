namespace MelneZo.QuickCPU.Controls.Sensor {
    partial class UcSensorView {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent() {
            gridSensorData = new DevExpress.XtraGrid.GridControl();
            gridViewSensorData = new DevExpress.XtraGrid.Views.Grid.GridView();
            gcName = new DevExpress.XtraGrid.Columns.GridColumn();
            gcValue = new DevExpress.XtraGrid.Columns.GridColumn();
            gcMin = new DevExpress.XtraGrid.Columns.GridColumn();
            gcMax = new DevExpress.XtraGrid.Columns.GridColumn();
            gcAverage = new DevExpress.XtraGrid.Columns.GridColumn();
            repositoryItemButtonEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            ((System.ComponentModel.ISupportInitialize)gridSensorData).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gridViewSensorData).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemButtonEdit1).BeginInit();
            SuspendLayout();
            // 
            // gridSensorData
            // 
            gridSensorData.Dock = System.Windows.Forms.DockStyle.Fill;
            gridSensorData.Location = new System.Drawing.Point(0, 0);
            gridSensorData.MainView = gridViewSensorData;
            gridSensorData.Name = "gridSensorData";
            gridSensorData.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { repositoryItemButtonEdit1 });
            gridSensorData.Size = new System.Drawing.Size(571, 605);
            gridSensorData.TabIndex = 7;
            gridSensorData.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gridViewSensorData });
            // 
            // gridViewSensorData
            // 
            gridViewSensorData.Appearance.Row.Options.UseTextOptions = true;
            gridViewSensorData.Appearance.Row.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            gridViewSensorData.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            gridViewSensorData.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { gcName, gcValue, gcMin, gcMax, gcAverage });
            gridViewSensorData.GridControl = gridSensorData;
            gridViewSensorData.Name = "gridViewSensorData";
            gridViewSensorData.OptionsBehavior.AutoExpandAllGroups = true;
            gridViewSensorData.OptionsBehavior.AutoSelectAllInEditor = false;
            gridViewSensorData.OptionsBehavior.Editable = false;
            gridViewSensorData.OptionsCustomization.AllowFilter = false;
            gridViewSensorData.OptionsFilter.AllowAutoFilterConditionChange = DevExpress.Utils.DefaultBoolean.True;
            gridViewSensorData.OptionsFilter.AllowColumnMRUFilterList = false;
            gridViewSensorData.OptionsFilter.AllowFilterEditor = false;
            gridViewSensorData.OptionsFind.AllowFindPanel = false;
            gridViewSensorData.OptionsFind.ShowSearchNavButtons = false;
            gridViewSensorData.OptionsMenu.ShowConditionalFormattingItem = true;
            gridViewSensorData.OptionsView.ShowGroupPanel = false;
            gridViewSensorData.PopupMenuShowing += gridViewSensorData_PopupMenuShowing;
            // 
            // gcName
            // 
            gcName.AppearanceHeader.FontStyleDelta = System.Drawing.FontStyle.Bold;
            gcName.AppearanceHeader.Options.UseFont = true;
            gcName.Caption = "Name";
            gcName.FieldName = "Name";
            gcName.MaxWidth = 100;
            gcName.MinWidth = 75;
            gcName.Name = "gcName";
            gcName.OptionsColumn.AllowEdit = false;
            gcName.OptionsColumn.AllowFocus = false;
            gcName.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            gcName.OptionsFilter.AllowAutoFilter = false;
            gcName.OptionsFilter.AllowFilter = false;
            gcName.Visible = true;
            gcName.VisibleIndex = 0;
            gcName.Width = 85;
            // 
            // gcValue
            // 
            gcValue.AppearanceCell.Options.UseTextOptions = true;
            gcValue.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            gcValue.AppearanceHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            gcValue.AppearanceHeader.Options.UseFont = true;
            gcValue.AppearanceHeader.Options.UseTextOptions = true;
            gcValue.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            gcValue.Caption = "Value";
            gcValue.FieldName = "Value";
            gcValue.MinWidth = 40;
            gcValue.Name = "gcValue";
            gcValue.OptionsColumn.AllowEdit = false;
            gcValue.OptionsColumn.AllowFocus = false;
            gcValue.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            gcValue.OptionsFilter.AllowAutoFilter = false;
            gcValue.OptionsFilter.AllowFilter = false;
            gcValue.Visible = true;
            gcValue.VisibleIndex = 1;
            gcValue.Width = 170;
            // 
            // gcMin
            // 
            gcMin.AppearanceCell.Options.UseTextOptions = true;
            gcMin.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            gcMin.AppearanceHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            gcMin.AppearanceHeader.Options.UseFont = true;
            gcMin.AppearanceHeader.Options.UseTextOptions = true;
            gcMin.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            gcMin.Caption = "Min";
            gcMin.FieldName = "Min";
            gcMin.MaxWidth = 60;
            gcMin.MinWidth = 60;
            gcMin.Name = "gcMin";
            gcMin.OptionsColumn.AllowEdit = false;
            gcMin.OptionsColumn.AllowFocus = false;
            gcMin.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            gcMin.OptionsFilter.AllowAutoFilter = false;
            gcMin.OptionsFilter.AllowFilter = false;
            gcMin.Visible = true;
            gcMin.VisibleIndex = 2;
            gcMin.Width = 60;
            // 
            // gcMax
            // 
            gcMax.AppearanceCell.Options.UseTextOptions = true;
            gcMax.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            gcMax.AppearanceHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            gcMax.AppearanceHeader.Options.UseFont = true;
            gcMax.AppearanceHeader.Options.UseTextOptions = true;
            gcMax.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            gcMax.Caption = "Max";
            gcMax.FieldName = "Max";
            gcMax.MaxWidth = 60;
            gcMax.MinWidth = 60;
            gcMax.Name = "gcMax";
            gcMax.OptionsColumn.AllowEdit = false;
            gcMax.OptionsColumn.AllowFocus = false;
            gcMax.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            gcMax.OptionsFilter.AllowAutoFilter = false;
            gcMax.OptionsFilter.AllowFilter = false;
            gcMax.Visible = true;
            gcMax.VisibleIndex = 3;
            gcMax.Width = 60;
            // 
            // gcAverage
            // 
            gcAverage.AppearanceCell.Options.UseTextOptions = true;
            gcAverage.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            gcAverage.AppearanceHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            gcAverage.AppearanceHeader.Options.UseFont = true;
            gcAverage.AppearanceHeader.Options.UseTextOptions = true;
            gcAverage.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            gcAverage.Caption = "Average";
            gcAverage.FieldName = "Average";
            gcAverage.MinWidth = 40;
            gcAverage.Name = "gcAverage";
            gcAverage.OptionsColumn.AllowEdit = false;
            gcAverage.OptionsColumn.AllowFocus = false;
            gcAverage.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            gcAverage.OptionsFilter.AllowAutoFilter = false;
            gcAverage.OptionsFilter.AllowFilter = false;
            gcAverage.Visible = true;
            gcAverage.VisibleIndex = 4;
            gcAverage.Width = 170;
            // 
            // repositoryItemButtonEdit1
            // 
            repositoryItemButtonEdit1.AutoHeight = false;
            repositoryItemButtonEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
            repositoryItemButtonEdit1.Name = "repositoryItemButtonEdit1";
            // 
            // UcSensorView
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(gridSensorData);
            Name = "UcSensorView";
            Size = new System.Drawing.Size(571, 605);
            Load += UcSensorView_Load;
            ((System.ComponentModel.ISupportInitialize)gridSensorData).EndInit();
            ((System.ComponentModel.ISupportInitialize)gridViewSensorData).EndInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemButtonEdit1).EndInit();
            ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraGrid.GridControl gridSensorData;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewSensorData;
        private DevExpress.XtraGrid.Columns.GridColumn gcName;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit1;
        private DevExpress.XtraGrid.Columns.GridColumn gcValue;
        private DevExpress.XtraGrid.Columns.GridColumn gcMin;
        private DevExpress.XtraGrid.Columns.GridColumn gcMax;
        private DevExpress.XtraGrid.Columns.GridColumn gcAverage;
    }
}
