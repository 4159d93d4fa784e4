namespace MelneZo.QuickCPU.Service
{
    /// <summary>
    /// Addresses of the help pages the program opens.
    /// </summary>
    public static class NavigationLinkService
    {
        public static string PowerPlanManagementUrl => "https://learn.microsoft.com/windows-hardware/customize/power-settings/configure-power-settings";
    }
}
