// Stand-in for the hardware library (Processor.Management): which of a sensor's values is meant.
namespace Processor.Management.Model.Sensors
{
    public enum SensorValueType
    {
        Value,
        Default = Value,
        Min,
        Max,
        Average,
        Avg = Average,
    }
}
