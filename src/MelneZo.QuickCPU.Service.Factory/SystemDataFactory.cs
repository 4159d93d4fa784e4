using Melnezo.Quickcpu.Infrastructure.Service.Message;

namespace MelneZo.QuickCPU.Service.Factory
{
    /// <summary>
    /// System facts found at start-up and shared by the pages.
    /// </summary>
    internal static class SystemDataFactory
    {
        public static bool IsRuntimeOverclockingAvailable { get; set; }

        public static WindowsFeatureStatusResponse VirtualMachinePlatformStateIns { get; set; }
    }
}
