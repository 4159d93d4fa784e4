namespace MelneZo.QuickCPU.Model.Power
{
    /// <summary>
    /// Processor performance presets.
    /// </summary>
    public enum PerformanceSettingType
    {
        Minimum,
        Auto,
        Maximum,
        Efficient = Minimum
    }
}
