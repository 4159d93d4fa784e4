namespace MelneZo.QuickCPU.Properties
{
    /// <summary>
    /// Texts of the program: the names the graphics library gives the GPU sensors, and GPU model name parts.
    /// </summary>
    internal static class Text
    {
        public static string DeviceSensorGpuCoreTemperatureSensorName => "GPU Core";

        public static string DeviceSensorGpuHotSpotSensorName => "GPU Hot Spot";

        public static string DeviceSensorGpuPowerSensorName => "GPU Power";

        public static string DeviceSensorGpuPowerTotalSensorNameAti => "GPU Total";

        public static string DeviceSensorGpuCoreClockSensorName => "GPU Core";

        public static string DeviceSensorGpuMemoryClockSensorName => "GPU Memory";

        public static string DeviceSensorGpuCoreVoltageSensorNameAti => "GPU Core";

        public static string DeviceSensorGpuCoreUtilizationSensorName => "GPU Core";

        public static string DeviceSensorGpuFrameUtilizationSensorName => "GPU Frame Buffer";

        public static string DeviceSensorGpuVideoUtilizationSensorName => "GPU Video Engine";

        public static string DeviceSensorGpuMemoryUtilizationSensorName => "GPU Memory";

        public static string DeviceDetailsGpuModelNameRadeonSearchText => "Radeon";

        public static string DeviceDetailsGpuModelNameNvidiaSearchText => "NVIDIA";

        public static string StandardSuffixWhiteSpace => " ";
    }
}
