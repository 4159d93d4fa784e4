// Stand-in for the hardware library (Processor.Management): a hardware device and its sensors.
using System.Collections.Generic;
using Processor.Management.Model.Sensors;

namespace Processor.Management.Model
{
    public interface IHardwareDevice
    {
        HardwareType TypeOfHardware { get; }

        string DeviceName { get; }

        HardwareParameters Parameters { get; }

        List<ISensor> Sensors { get; }

        void Invalidate();

        void SetFormattingTypeForSensors(SensorValueFormattingType formattingType, SensorType sensorType);
    }
}
