using Processor.Management.Model.Sensors;

namespace MelneZo.QuickCPU.Model
{
    /// <summary>
    /// Names a sensor by name and type (used for the list of sensors hidden from the sensor tree).
    /// </summary>
    public class SensorDescription
    {
        public SensorDescription(string sensorName, SensorType sensorType)
        {
            SensorName = sensorName;
            SensorType = sensorType;
        }

        public string SensorName { get; }

        public SensorType SensorType { get; }
    }
}
