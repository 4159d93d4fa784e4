// Stand-in for the hardware library (Processor.Management): whether a sensor carries a measured value or a state.
namespace Processor.Management.Model.Sensors
{
    public enum SensorDataType
    {
        ValueType,
        State,
    }
}
