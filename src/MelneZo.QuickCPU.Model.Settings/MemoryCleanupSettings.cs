namespace MelneZo.QuickCPU.Model.Settings
{
    /// <summary>
    /// Settings of the automatic memory cleanup.
    /// </summary>
    public class MemoryCleanupSettings
    {
        private const MemoryAutoCleanupType DefaultCleanupType = MemoryAutoCleanupType.MemoryUsageCapacity;
        internal const int DefaultTimeInterval = 90;
        internal const int DefaultUsageIsAbove = 60;

        public bool MemoryAutoCleanupEnabled { get; set; }
        public bool MemoryAutoCleanupWorkingSet { get; set; }
        public bool MemoryAutoCleanupSystemCache { get; set; }
        public bool MemoryAutoCleanupStandbyList { get; set; }
        public MemoryAutoCleanupType AutoCleanupType { get; set; }

        /// <summary>
        /// Minutes between two cleanups.
        /// </summary>
        public int AutoCleanupAfterTimeInterval { get; set; }

        /// <summary>
        /// Memory usage, in percent, above which memory is cleaned.
        /// </summary>
        public int AutoCleanupAfterUsageIsAbove { get; set; }

        public MemoryCleanupSettings(bool enabled, bool workingSet, bool systemCache, bool standbyList,
                                     MemoryAutoCleanupType autoCleanupType, int autoCleanupAfterTimeInterval, int autoCleanupAfterUsageIsAbove)
        {
            MemoryAutoCleanupEnabled = enabled;
            MemoryAutoCleanupWorkingSet = workingSet;
            MemoryAutoCleanupSystemCache = systemCache;
            MemoryAutoCleanupStandbyList = standbyList;
            AutoCleanupType = autoCleanupType;
            AutoCleanupAfterTimeInterval = autoCleanupAfterTimeInterval;
            AutoCleanupAfterUsageIsAbove = autoCleanupAfterUsageIsAbove;
        }

        public bool IsValid()
        {
            return AutoCleanupType != MemoryAutoCleanupType.Undefined
                && System.Enum.IsDefined(typeof(MemoryAutoCleanupType), AutoCleanupType)
                && AutoCleanupAfterTimeInterval > 0
                && AutoCleanupAfterUsageIsAbove > 0 && AutoCleanupAfterUsageIsAbove < 100;
        }

        public void ResetAutoCleanupValuesToDefault()
        {
            AutoCleanupType = DefaultCleanupType;
            AutoCleanupAfterTimeInterval = DefaultTimeInterval;
            AutoCleanupAfterUsageIsAbove = DefaultUsageIsAbove;
        }
    }
}
