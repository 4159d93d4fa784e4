namespace MelneZo.QuickCPU.Controls.Memory
{
    /// <summary>
    /// Texts of the memory page.
    /// </summary>
    internal static class Resources
    {
        public static string UC_SYSTEM_MEMORY_MAIN_AVAILABLE_MEMORY_CHART_SERIES_NAME => "Available";
        public static string UC_SYSTEM_MEMORY_MAIN_INUSE_MEMORY_CHART_SERIES_NAME => "In Use";
        public static string UC_SYSTEM_MEMORY_MAIN_COMMITED_MEMORY_CHART_SERIES_NAME => "Committed";
        public static string UC_SYSTEM_MEMORY_MAIN_UNCOMMITED_MEMORY_CHART_SERIES_NAME => "Uncommitted";
        public static string UC_SYSTEM_MEMORY_MAIN_CACHED_MEMORY_CHART_SERIES_NAME => "Cached";
        public static string STRING_UNKNOWN => "Unknown";
        public static string UNKNOWN_PN => "Unknown";
        public static string STRING_NOT_AVAILABLE => "N/A";
    }
}
