namespace Melnezo.Quickcpu.Infrastructure.Service
{
    /// <summary>
    /// Short names of the sensor averages sent with an update request.
    /// </summary>
    public static class SensorValueAbbriviation
    {
        public const string ProcessorTimeFrameForDistributionValues = "TF";
        public const string ProcessorTemperaturePackageValueAvg = "TPKG";
        public const string ProcessorUtilizationPackageValueAvg = "UPKG";
        public const string ProcessorClockPackageValueAvg = "CPKG";
        public const string ProcessorPowerePackageValueAvg = "PPKG";
        public const string ProcessorUtilizationPCoreValueAvg = "UP";
        public const string ProcessorUtilizationECoreValueAvg = "UE";
        public const string ProcessorClockPCoreValueAvg = "CP";
        public const string ProcessorClockECoreValueAvg = "CE";
    }
}
