namespace MelneZo.QuickCPU.Model
{
    /// <summary>
    /// Memory figure shown by the memory page's real-time chart.
    /// </summary>
    public enum SystemMemoryChartType
    {
        Available,
        InUse,
        Committed,
        Uncommitted,
        Cached
    }
}
