// Stand-in for the hardware library (Processor.Management): what part of the processor a sensor describes.
using System;

namespace Processor.Management.Model.Sensors
{
    [Flags]
    public enum SensorAttributeType
    {
        None = 0,
        Core = 1,
        Performance = 2,
        PCore = Performance,
        Efficiency = 4,
        ECore = Efficiency,
    }
}
