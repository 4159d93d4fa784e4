// Stand-in for the hardware library (Processor.Management): a sensor that keeps its current, min, max and average values and a timed history.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Processor.Management.Model;

namespace Processor.Management.Model.Sensors
{
    public class Sensor : ISensor
    {
        private readonly object _sync = new object();
        private readonly Queue<SensorValue> _averageWindow = new Queue<SensorValue>();
        private readonly List<SensorValue> _history = new List<SensorValue>();
        private double _averageSum;

        public Sensor(IHardwareDevice hardware, SensorType sensorType, SensorAttributeType granularity, int index, string name)
        {
            Hardware = hardware;
            SensorType = sensorType;
            SensorGranularity = granularity;
            Index = index;
            Name = name;
            int owner = hardware == null ? 0 : (int)hardware.TypeOfHardware + (hardware.Parameters == null ? 0 : hardware.Parameters.Index);
            Identifier = new DeviceId(string.Format(CultureInfo.InvariantCulture, "/{0}/{1}/{2}", owner, (int)sensorType, index));
            TimeRangeForAverageSensorValue = 1;
            TimeRangeForSensorValueCollection = 1;
        }

        public IHardwareDevice Hardware { get; }

        public DeviceId Identifier { get; }

        public SensorType SensorType { get; }

        public SensorAttributeType SensorGranularity { get; }

        public string Name { get; }

        public int Index { get; }

        public float? Value { get; private set; }

        public float? Min { get; private set; }

        public float? Max { get; private set; }

        public float? Average { get; private set; }

        public double ValueRounded => Round(Value);

        public double MinRounded => Round(Min);

        public double MaxRounded => Round(Max);

        public double AverageRounded => Round(Average);

        public SensorValueFormattingType FormattingType { get; set; }

        // Raw units per shown unit: the graphics card's clocks are kept in kHz and shown in MHz.
        internal float DisplayDivisor { get; set; } = 1;

        // Minutes of readings that the average covers.
        public int TimeRangeForAverageSensorValue { get; set; }

        // Minutes of readings that ValueCollection keeps.
        public int TimeRangeForSensorValueCollection { get; set; }

        public SensorValueCollection ValueCollection
        {
            get
            {
                lock (_sync)
                {
                    return new SensorValueCollection(_history);
                }
            }
        }

        public double AvgValueCollectionCurrentTimeFrameInSeconds
        {
            get
            {
                lock (_sync)
                {
                    return _averageWindow.Count < 2 ? 0 : (_averageWindow.Last().TimeStamp - _averageWindow.Peek().TimeStamp).TotalSeconds;
                }
            }
        }

        public void Update(float? value)
        {
            lock (_sync)
            {
                Value = value;
                if (!value.HasValue || float.IsNaN(value.Value))
                {
                    return;
                }
                float v = value.Value;
                DateTime now = DateTime.Now;
                Min = Min.HasValue ? Math.Min(Min.Value, v) : v;
                Max = Max.HasValue ? Math.Max(Max.Value, v) : v;
                SensorValue reading = new SensorValue(v, Math.Round(v, Decimals), now);
                _averageWindow.Enqueue(reading);
                _averageSum += v;
                while (_averageWindow.Count > 1 && _averageWindow.Peek().TimeStamp < now.AddMinutes(-Math.Max(TimeRangeForAverageSensorValue, 0)))
                {
                    _averageSum -= _averageWindow.Dequeue().Value;
                }
                Average = (float)(_averageSum / _averageWindow.Count);
                _history.Add(reading);
                int old = _history.FindIndex(r => r.TimeStamp >= now.AddMinutes(-Math.Max(TimeRangeForSensorValueCollection, 0)));
                if (old > 0)
                {
                    _history.RemoveRange(0, old);
                }
            }
        }

        public SensorDataType TypeOfSensorData()
        {
            return SensorType == SensorType.CoreParking ? SensorDataType.State : SensorDataType.ValueType;
        }

        public string ValueFormatted(SensorValueFormattingType formattingType)
        {
            return Format(Value, formattingType);
        }

        public string MinFormatted(SensorValueFormattingType formattingType)
        {
            return Format(Min, formattingType);
        }

        public string MaxFormatted(SensorValueFormattingType formattingType)
        {
            return Format(Max, formattingType);
        }

        public string AverageFormatted(SensorValueFormattingType formattingType)
        {
            return Format(Average, formattingType);
        }

        public void ResetMinMaxAvg()
        {
            lock (_sync)
            {
                Min = Value;
                Max = Value;
                Average = Value;
                _averageWindow.Clear();
                _averageSum = 0;
            }
        }

        public void ResetAllData()
        {
            lock (_sync)
            {
                ResetMinMaxAvg();
                _history.Clear();
            }
        }

        public override string ToString()
        {
            return Name;
        }

        private bool IsTemperature => SensorType == SensorType.Temperature || SensorType == SensorType.TjMax
            || SensorType == SensorType.TemperatureDistanceToTjMax || SensorType == SensorType.NvidiaGpuTemperature || SensorType == SensorType.SsdTemperature;

        private int Decimals
        {
            get
            {
                switch (SensorType)
                {
                    case SensorType.Clock:
                    case SensorType.CoreParking:
                    case SensorType.SmallData:
                        return 0;
                    case SensorType.Load:
                    case SensorType.Temperature:
                    case SensorType.TemperatureDistanceToTjMax:
                    case SensorType.TjMax:
                    case SensorType.Multiplier:
                    case SensorType.Ratio:
                        return 1;
                    case SensorType.Voltage:
                    case SensorType.CoreVoltage:
                        return 3;
                    default:
                        return 2;
                }
            }
        }

        private string Unit
        {
            get
            {
                switch (SensorType)
                {
                    case SensorType.Load:
                    case SensorType.AtiUtilization:
                    case SensorType.GenericMemoryLoad:
                        return "%";
                    case SensorType.Clock:
                    case SensorType.Frequency:
                    case SensorType.GenericMemoryClock:
                    case SensorType.NvidiaGpuClockFrequency:
                        return "MHz";
                    case SensorType.Power:
                        return "W";
                    case SensorType.Voltage:
                    case SensorType.CoreVoltage:
                        return "V";
                    case SensorType.Current:
                        return "A";
                    case SensorType.Multiplier:
                    case SensorType.Ratio:
                        return "x";
                    case SensorType.Data:
                    case SensorType.GenericMemoryData:
                        return "GB";
                    case SensorType.SmallData:
                        return "MB";
                    case SensorType.Fan:
                        return "RPM";
                    default:
                        return IsTemperature ? "°C" : string.Empty;
                }
            }
        }

        private double Round(float? value)
        {
            return value.HasValue ? Math.Round(value.Value, Decimals) : 0;
        }

        private string Format(float? value, SensorValueFormattingType formattingType)
        {
            if (!value.HasValue)
            {
                return "-";
            }
            double v = value.Value / DisplayDivisor;
            if (SensorType == SensorType.CoreParking && (formattingType == SensorValueFormattingType.Display || formattingType == SensorValueFormattingType.GridFormatted))
            {
                return v >= 1 ? "Parked" : "Unparked";
            }
            string unit = Unit;
            bool fahrenheit = formattingType == SensorValueFormattingType.Fahrenheit
                || (formattingType != SensorValueFormattingType.Celsius && FormattingType == SensorValueFormattingType.Fahrenheit);
            if (IsTemperature && fahrenheit)
            {
                v = SensorType == SensorType.TemperatureDistanceToTjMax ? v * 9 / 5 : v * 9 / 5 + 32;
                unit = "°F";
            }
            int decimals = formattingType == SensorValueFormattingType.Integer || FormattingType == SensorValueFormattingType.Integer ? 0
                : formattingType == SensorValueFormattingType.U1Short ? 1 : Decimals;
            string text = v.ToString("F" + decimals, CultureInfo.CurrentCulture);
            return unit.Length == 0 ? text : text + " " + unit;
        }
    }
}
