// Stand-in for the hardware library (Processor.Management): one sensor of a hardware device.
using Processor.Management.Model;

namespace Processor.Management.Model.Sensors
{
    public interface ISensor
    {
        IHardwareDevice Hardware { get; }

        DeviceId Identifier { get; }

        SensorType SensorType { get; }

        SensorAttributeType SensorGranularity { get; }

        string Name { get; }

        int Index { get; }

        float? Value { get; }

        float? Min { get; }

        float? Max { get; }

        float? Average { get; }

        double ValueRounded { get; }

        double MinRounded { get; }

        double MaxRounded { get; }

        double AverageRounded { get; }

        SensorValueCollection ValueCollection { get; }

        double AvgValueCollectionCurrentTimeFrameInSeconds { get; }

        SensorValueFormattingType FormattingType { get; set; }

        int TimeRangeForAverageSensorValue { get; set; }

        int TimeRangeForSensorValueCollection { get; set; }

        SensorDataType TypeOfSensorData();

        string ValueFormatted(SensorValueFormattingType formattingType);

        string MinFormatted(SensorValueFormattingType formattingType);

        string MaxFormatted(SensorValueFormattingType formattingType);

        string AverageFormatted(SensorValueFormattingType formattingType);

        void ResetMinMaxAvg();

        void ResetAllData();
    }
}
