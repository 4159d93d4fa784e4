namespace MelneZo.QuickCPU.Model.Chart
{
    /// <summary>
    /// The CPU figures the line charts show in their own panes.
    /// </summary>
    public enum ApplicationChartType
    {
        CpuTemperature,
        CpuLoad,
        CpuClock,
        CpuPower
    }
}
