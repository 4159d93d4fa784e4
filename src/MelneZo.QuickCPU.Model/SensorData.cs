using Processor.Management.Model;
using Processor.Management.Model.Sensors;
using System.ComponentModel;

namespace MelneZo.QuickCPU.Model
{
    /// <summary>
    /// One row of a sensor grid: a sensor's current, minimum, maximum and average value.
    /// </summary>
    public class SensorData : INotifyPropertyChanged
    {
        private string _name;
        private float _value;
        private float _min;
        private float _max;
        private float _average;

        public event PropertyChangedEventHandler PropertyChanged;

        public SensorData(string group, object tag, HardwareType hardwareType, SensorType sensorType, DeviceId identifier, string name, int index,
            float value, float min, float max, float average, string valueFormatted, string minFormatted, string maxFormatted)
        {
            Group = group;
            Tag = tag;
            HardwareType = hardwareType;
            SensorType = sensorType;
            Identifier = identifier;
            _name = name;
            Index = index;
            _value = value;
            _min = min;
            _max = max;
            _average = average;
            ValueFormatted = valueFormatted;
            MinFormatted = minFormatted;
            MaxFormatted = maxFormatted;
        }

        public string Group { get; }

        public object Tag { get; }

        public HardwareType HardwareType { get; }

        public SensorType SensorType { get; }

        public DeviceId Identifier { get; }

        public int Index { get; }

        public string ValueFormatted { get; }

        public string MinFormatted { get; }

        public string MaxFormatted { get; }

        public string Name
        {
            get { return _name; }
            set { _name = value; OnPropertyChanged(nameof(Name)); }
        }

        public float Value
        {
            get { return _value; }
            set { _value = value; OnPropertyChanged(nameof(Value)); }
        }

        public float Min
        {
            get { return _min; }
            set { _min = value; OnPropertyChanged(nameof(Min)); }
        }

        public float Max
        {
            get { return _max; }
            set { _max = value; OnPropertyChanged(nameof(Max)); }
        }

        public float Average
        {
            get { return _average; }
            set { _average = value; OnPropertyChanged(nameof(Average)); }
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
