namespace MelneZo.QuickCPU.Langauge
{
    /// <summary>
    /// Common texts of the user interface.
    /// </summary>
    internal static class Strings
    {
        internal static class Commons
        {
            internal static class Common
            {
                public static string Bytes => "Bytes";
                public static string KB => "KB";
                public static string MB => "MB";
                public static string GB => "GB";
                public static string TB => "TB";
                public static string PB => "PB";
                public static string EB => "EB";
                public static string ZB => "ZB";
                public static string YB => "YB";
            }
        }
    }
}
