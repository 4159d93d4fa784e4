// Stand-in for the hardware library (Processor.Management): one timed reading of a sensor.
using System;

namespace Processor.Management.Model.Sensors
{
    public class SensorValue
    {
        public SensorValue(float value, double valueRounded, DateTime timeStamp)
        {
            Value = value;
            ValueRounded = valueRounded;
            TimeStamp = timeStamp;
        }

        public float Value { get; }

        public double ValueRounded { get; }

        public DateTime TimeStamp { get; }
    }
}
