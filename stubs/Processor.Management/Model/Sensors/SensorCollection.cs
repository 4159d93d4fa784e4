// Stand-in for the hardware library (Processor.Management): a list of like sensors updated by position (e.g. core parking states).
using System.Collections.Generic;
using System.Linq;

namespace Processor.Management.Model.Sensors
{
    public class SensorCollection
    {
        private int _timeRangeForAverageSensorValue = 1;

        public SensorCollection(IEnumerable<ISensor> sensors)
        {
            Sensors = sensors == null ? new List<ISensor>() : sensors.ToList();
        }

        public SensorCollection(int count, SensorType sensorType, string name)
        {
            Sensors = new List<ISensor>();
            for (int i = 0; i < count; i++)
            {
                string sensorName = name != null && name.Contains("{0}") ? string.Format(name, i + 1) : name + " #" + (i + 1);
                Sensors.Add(new Sensor(null, sensorType, SensorAttributeType.Core, i, sensorName));
            }
        }

        public List<ISensor> Sensors { get; }

        public int TimeRangeForAverageSensorValue
        {
            get { return _timeRangeForAverageSensorValue; }
            set
            {
                _timeRangeForAverageSensorValue = value;
                Sensors.ForEach(s => s.TimeRangeForAverageSensorValue = value);
            }
        }

        public void UpdateCollectionItem(int index, int value)
        {
            if (index >= 0 && index < Sensors.Count && Sensors[index] is Sensor sensor)
            {
                sensor.Update(value);
            }
        }
    }
}
