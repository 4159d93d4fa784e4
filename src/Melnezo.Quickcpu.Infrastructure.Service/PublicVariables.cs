namespace Melnezo.Quickcpu.Infrastructure.Service
{
    /// <summary>
    /// Texts and formats of the data sent with an update request; fields are separated by a tab.
    /// </summary>
    public static class PublicVariables
    {
        public const string EM_STRING_EMPTY = "";
        public const string EM_STRING_SPACE = " ";
        public const string EM_STRING_TAB_CHARACTER = "\t";
        public const string UNKNOWN_TEXT = "Unknown";
        public const string OPERATING_SYSTEM_DATA_FORMAT = "{0}\t{1}\t{2}\t{3}\t{4}\t{5}";
        public const string GPU_DATA_FORMAT = "{0}\t{1}\t{2}";
        public const string SM_BIOS_BOARD_DATA_FORMAT = "{0}\t{1}\t{2}\t{3}\t{4}";
        public const string SM_BIOS_SYSTEM_DATA_FORMAT = "{0}\t{1}";
        public const string SENSOR_AVG_DATA_PAIR_FORMAT = "{0}={1}";
    }
}
