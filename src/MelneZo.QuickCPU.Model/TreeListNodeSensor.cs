using Processor.Management.Model;
using Processor.Management.Model.Sensors;
using System.ComponentModel;

namespace MelneZo.QuickCPU.Model
{
    /// <summary>
    /// One row of the sensor tree: the machine, a hardware device, a sensor-type group or a sensor.
    /// The tree links rows by ID and ParentId.
    /// </summary>
    public class TreeListNodeSensor : INotifyPropertyChanged
    {
        private int _parentId;
        private bool _isChecked;
        private string _valueFormatted;
        private string _minFormatted;
        private string _maxFormatted;
        private string _averageFormatted;

        public event PropertyChangedEventHandler PropertyChanged;

        public TreeListNodeSensor(int id, int parentId, HardwareType hardwareType, SensorType sensorType, string name, int imageIndex)
        {
            ID = id;
            _parentId = parentId;
            HardwareType = hardwareType;
            SensorType = sensorType;
            Name = name;
            ImageIndex = imageIndex;
        }

        public TreeListNodeSensor(int id, int parentId, HardwareType hardwareType, SensorType sensorType, SensorAttributeType granularity,
            DeviceId identifier, string name, int index, float? value, float? min, float? max, float? average,
            string valueFormatted, string minFormatted, string maxFormatted)
            : this(id, parentId, hardwareType, sensorType, name, -1)
        {
            SensorGranularityType = granularity;
            Identifier = identifier;
            Index = index;
            Value = value;
            Min = min;
            Max = max;
            Average = average;
            _valueFormatted = valueFormatted;
            _minFormatted = minFormatted;
            _maxFormatted = maxFormatted;
        }

        public int ID { get; }

        public int ParentId => _parentId;

        public string Name { get; }

        public int ImageIndex { get; }

        public int Index { get; }

        public HardwareType HardwareType { get; }

        public SensorType SensorType { get; }

        public SensorAttributeType SensorGranularityType { get; }

        public DeviceId Identifier { get; }

        public float? Value { get; }

        public float? Min { get; }

        public float? Max { get; }

        public float? Average { get; }

        public bool IsChecked
        {
            get { return _isChecked; }
            set { _isChecked = value; OnPropertyChanged(nameof(IsChecked)); }
        }

        public string ValueFormatted
        {
            get { return _valueFormatted; }
            set { if (_valueFormatted != value) { _valueFormatted = value; OnPropertyChanged(nameof(ValueFormatted)); } }
        }

        public string MinFormatted
        {
            get { return _minFormatted; }
            set { if (_minFormatted != value) { _minFormatted = value; OnPropertyChanged(nameof(MinFormatted)); } }
        }

        public string MaxFormatted
        {
            get { return _maxFormatted; }
            set { if (_maxFormatted != value) { _maxFormatted = value; OnPropertyChanged(nameof(MaxFormatted)); } }
        }

        public string AverageFormatted
        {
            get { return _averageFormatted; }
            set { if (_averageFormatted != value) { _averageFormatted = value; OnPropertyChanged(nameof(AverageFormatted)); } }
        }

        public void SetParentId(int parentId)
        {
            _parentId = parentId;
            OnPropertyChanged(nameof(ParentId));
        }

        /// <summary>
        /// Clears the shown minimum, maximum and average until the next refresh fills them again.
        /// </summary>
        public void ResetMinMax()
        {
            MinFormatted = ValueFormatted;
            MaxFormatted = ValueFormatted;
            AverageFormatted = ValueFormatted;
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
