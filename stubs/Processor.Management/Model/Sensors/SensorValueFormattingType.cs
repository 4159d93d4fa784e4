// Stand-in for the hardware library (Processor.Management): how a sensor value is turned into text.
namespace Processor.Management.Model.Sensors
{
    public enum SensorValueFormattingType
    {
        Default,
        NoFormat = Default,
        Raw = Default,
        TemperatureTypes = Default,
        Celsius,
        DegreesCelcius = Celsius,
        Fahrenheit,
        Strict,
        Integer,
        U1Short,
        Display,
        GridFormatted,
    }
}
