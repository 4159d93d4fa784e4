using System;
using System.IO;

namespace MelneZo.QuickCPU.Infrastructure
{
    /// <summary>
    /// Folders and files of the application under the user's local application data folder.
    /// </summary>
    internal static class ApplicationPath
    {
        public const string CompanyFolderName = "MelneZo";

        public static string PathToApplicationCompanyFolder =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), CompanyFolderName);

        public static string PathToApplicationDataFolder => Path.Combine(PathToApplicationCompanyFolder, "Data");

        public static string PathToApplicationDatabaseFile => Path.Combine(PathToApplicationDataFolder, "qcappdb.db");

        public static string PathToApplicationMiscFolder => Path.Combine(PathToApplicationCompanyFolder, "Misc");

        public static string PathToApplicationLogFolder => Path.Combine(PathToApplicationDataFolder, "Logs");

        public static string PathToApplicationLayoutFolder => Path.Combine(PathToApplicationCompanyFolder, "Layout");

        public static string PathToApplicationMemoryLayoutFile => Path.Combine(PathToApplicationLayoutFolder, "MemoryLayout.xml");

        public static string PathToApplicationChartsLayoutFile => Path.Combine(PathToApplicationLayoutFolder, "ChartsLayout.xml");

        public static string PathToBarLayoutFolderForMemoryCtrl => Path.Combine(PathToApplicationLayoutFolder, "MemoryBars");

        public static string PathToBarLayoutFileForMemoryCtrl => Path.Combine(PathToBarLayoutFolderForMemoryCtrl, "BarLayout.xml");

        public static string PathToBarLayoutFolderForMonitorCtrl => Path.Combine(PathToApplicationLayoutFolder, "MonitorBars");

        public static string PathToBarLayoutFileForMonitorCtrl => Path.Combine(PathToBarLayoutFolderForMonitorCtrl, "BarLayout.xml");
    }
}
