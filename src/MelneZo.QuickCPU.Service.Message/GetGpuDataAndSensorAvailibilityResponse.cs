using MelneZo.CommonTypes;
using Processor.Management.Model;

namespace MelneZo.QuickCPU.Service.Message
{
    /// <summary>
    /// The first graphics card and which of its basic sensors it has.
    /// </summary>
    internal class GetGpuDataAndSensorAvailibilityResponse : Response
    {
        public bool IsGpuAvailable { get; set; }

        public IHardwareDevice GpuDevice { get; set; }

        public int NumberOfGpuDevices { get; set; }

        public bool IsCoreTemperatureSensorAvailable { get; set; }

        public bool IsHotSpotSensorAvailable { get; set; }

        public bool IsPowerSensorAvailable { get; set; }

        public bool IsClockCoreSensorAvailable { get; set; }

        public bool IsClockMemorySensorAvailable { get; set; }

        public bool IsCoreVoltageSensorAvailable { get; set; }

        public bool IsCoreUtilizationSensorAvailable { get; set; }

        public bool IsFrameUtilizationSensorAvailable { get; set; }

        public bool IsVideoUtilizationSensorAvailable { get; set; }

        public bool IsMemoryUtilizationSensorAvailable { get; set; }
    }
}
