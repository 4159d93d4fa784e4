namespace MelneZo.QuickCPU.Contract
{
    /// <summary>
    /// Which of the main window's Intel setting monitors are running.
    /// </summary>
    public interface ISettingMonitorDataProvider
    {
        bool GeneralMonitorStatus { get; }
        bool TplrMonitorStatus { get; }
        bool HwpMonitorStatus { get; }
        bool FivrMonitorStatus { get; }
    }

    /// <summary>
    /// The settings the main window's settings monitor timer watches.
    /// </summary>
    public enum SettingsMonitorGroup
    {
        IntelTpl,
        IntelFivr,
        IntelGeneral,
        IntelPep,
        IntelTurboRatios,
        SystemMemoryCleanup,
        IddleStateMonitor
    }
}
