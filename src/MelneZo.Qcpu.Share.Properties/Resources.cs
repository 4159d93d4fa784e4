namespace MelneZo.Qcpu.Share.Properties
{
    /// <summary>
    /// Texts of the shared controls (core parking view).
    /// </summary>
    internal static class Resources
    {
        public static string PercentFormat => "{0:0.0} %";
        public static string UcCoreParkingData_Initialize_Error => "Core parking view: the grid could not be initialized.";
        public static string UcCoreParkingData_ResetRowFocus_Error => "Core parking view: the row focus could not be reset.";
        public static string UcCoreParkingData_InitializeDataBarRulesPredefinedName_Error => "Core parking view: the data bar colours could not be restored.";
        public static string UcCoreParkingData_SetTimeRangeTextForAverageGridColumn_Message => "{0} during the last {1} minutes";
        public static string UcCoreParkingData_SetTitle_Message => "Core Parking: {0:0.#}% enabled, {1:0.#}% parked";
        public static string UpdateGridDataSource_Error => "Core parking view: the core data could not be updated.";
        public static string FormatRules_CollectionChanged_Error => "The chosen data bar colour could not be saved.";
        public static string FormGeneralUIManager_InitializeLicensedContent_Error => "The licensed content could not be initialized.";
        public static string CpuCoreDetails_ResetSplitterPositionY_Error => "The splitter position could not be restored.";
        public static string UcTemperature_AddCustomFormattingRuleToGridColumn_Error => "The formatting rule could not be added to the grid column.";
        public static string ProcessorDetails_ShowGridLoadingPanel_Error => "The grid loading panel could not be shown.";
        public static string ProcessorDetails_ShowException_Error => "The error report could not be shown.";
    }
}
