namespace MelneZo.QuickCPU.Model
{
    /// <summary>
    /// Result of a licence check.
    /// </summary>
    public enum LicenseCheckState
    {
        Passed,
        NoLicense,
        InactiveError,
        DisabledError,
        ExpiredError,
        ProductMismatchError,
        DeviceNotLicensedError,
        DateTimeTamperError,
        SignatureMismatchError,
        MaxFloatingReachedError,
        ServerError,
        NetworkError,
        ApiKeyError,
        InvalidError,
        InstallFileError,
        UnknownError
    }

    /// <summary>
    /// What triggers the automatic memory cleanup.
    /// </summary>
    public enum MemoryAutoCleanupType
    {
        Undefined,
        MemoryUsageCapacity,
        TimeInterval,
        Any
    }

    public enum MemoryCategory
    {
        Physical,
        Virtual
    }

    public enum ChartMemoryType
    {
        Undefined,
        Available,
        InUse,
        Committed,
        Uncommitted
    }

    /// <summary>
    /// Pages of the main window.
    /// </summary>
    public enum ApplicationPageType
    {
        Home,
        Monitor,
        Charts,
        Memory,
        Setting,
        PowerPlanSettings,
        PowerPlanManage,
        PowerPlanCompare,
        IntelCpuSettings
    }

    public enum DockPanelLayoutConfigurationType
    {
        Simple,
        MultiRow,
        Hidden
    }

    /// <summary>
    /// State of the Intel setting profile found at start-up.
    /// </summary>
    public enum SettingProfilePresentStatusType
    {
        NoProfile,
        ProfileDbInitError,
        ProfilePresent,
        ProfileDbReadError,
        ProfileAtStartupPresent,
        ProfileAtStartupLoaded,
        ProfileAtStartupError,
        NotSupported
    }
}
