using SmartAssembly.StringsEncoding;

namespace MelneZo.QuickCPU
{
    /// <summary>
    /// The processor's thermal state; the value is the state index of the thermal gauge.
    /// </summary>
    public enum TemperatureThresholdState
    {
        Low = 0,
        Moderate = 1,
        High = 2
    }

    /// <summary>
    /// Sensor names the processor page looks for; the same texts the hardware library gives its sensors.
    /// </summary>
    internal static class AppConstants
    {
        public static readonly string CPU_POWER_PACKAGE = Strings.Get(107206149);
        public static readonly string CPU_TEMPERATURE = Strings.Get(107206183);
        public static readonly string CPU_TEMPERATURE_DIE = Strings.Get(107206198);
    }

    /// <summary>
    /// Texts of the processor page.
    /// </summary>
    internal static class UiConstants
    {
        public const string Core0VoltageVid = "Core #0 VID";
        public const string ErrorMeasurementService = "The processor's sensors could not be read for the distribution charts.";
    }
}
