// Stand-in for the hardware library (Processor.Management): common part of the devices (sensor list, formatting, time ranges).
using System.Collections.Generic;
using Processor.Management.Model.Sensors;

namespace Processor.Management.Model
{
    public abstract class HardwareDevice : IHardwareDevice
    {
        private int _timeRangeForAverageSensorValue = 1;
        private int _timeRangeForSensorValueCollection = 1;

        protected HardwareDevice(HardwareType typeOfHardware, string deviceName, int index)
        {
            TypeOfHardware = typeOfHardware;
            DeviceName = deviceName;
            Parameters = new HardwareParameters(index, string.Empty);
            Sensors = new List<ISensor>();
        }

        public HardwareType TypeOfHardware { get; }

        public string DeviceName { get; }

        public HardwareParameters Parameters { get; }

        public List<ISensor> Sensors { get; }

        // Minutes of readings each sensor averages over.
        public int TimeRangeForAverageSensorValue
        {
            get { return _timeRangeForAverageSensorValue; }
            set
            {
                _timeRangeForAverageSensorValue = value;
                Sensors.ForEach(s => s.TimeRangeForAverageSensorValue = value);
            }
        }

        // Minutes of readings each sensor keeps in its ValueCollection.
        public int TimeRangeForSensorValueCollection
        {
            get { return _timeRangeForSensorValueCollection; }
            set
            {
                _timeRangeForSensorValueCollection = value;
                Sensors.ForEach(s => s.TimeRangeForSensorValueCollection = value);
            }
        }

        public abstract void Invalidate();

        public void SetFormattingTypeForSensors(SensorValueFormattingType formattingType, SensorType sensorType)
        {
            Sensors.ForEach(s =>
            {
                if (s.SensorType == sensorType)
                {
                    s.FormattingType = formattingType;
                }
            });
        }

        public bool HasSensorType(SensorType sensorType)
        {
            return Sensors.Exists(s => s.SensorType == sensorType);
        }

        protected Sensor AddSensor(SensorType sensorType, SensorAttributeType granularity, int index, string name)
        {
            Sensor sensor = new Sensor(this, sensorType, granularity, index, name)
            {
                TimeRangeForAverageSensorValue = _timeRangeForAverageSensorValue,
                TimeRangeForSensorValueCollection = _timeRangeForSensorValueCollection,
            };
            Sensors.Add(sensor);
            return sensor;
        }
    }
}
