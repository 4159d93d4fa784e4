using System.ComponentModel;

namespace MelneZo.QuickCPU.Model
{
    /// <summary>
    /// One row of the core parking grid: a core's parked state and the share of time it was parked or enabled.
    /// </summary>
    public class CoreParkingData : INotifyPropertyChanged
    {
        private float? _currentState;
        private string _currentStateFormatted;
        private float _percentOfTimeParked;
        private float _percentOfTimeEnabled;

        public event PropertyChangedEventHandler PropertyChanged;

        public CoreParkingData(string name, float? currentState, float percentOfTimeParked, float percentOfTimeEnabled,
            string currentStateFormatted, string percentOfTimeParkedFormatted, string percentOfTimeEnabledFormatted)
        {
            Name = name;
            _currentState = currentState;
            _percentOfTimeParked = percentOfTimeParked;
            _percentOfTimeEnabled = percentOfTimeEnabled;
            _currentStateFormatted = currentStateFormatted;
            PercentOfTimeParkedFormatted = percentOfTimeParkedFormatted;
            PercentOfTimeEnabledFormatted = percentOfTimeEnabledFormatted;
        }

        public string Name { get; set; }

        public string PercentOfTimeParkedFormatted { get; }

        public string PercentOfTimeEnabledFormatted { get; }

        public float? CurrentState
        {
            get { return _currentState; }
            set { _currentState = value; OnPropertyChanged(nameof(CurrentState)); }
        }

        public string CurrentStateFormatted
        {
            get { return _currentStateFormatted; }
            set { _currentStateFormatted = value; OnPropertyChanged(nameof(CurrentStateFormatted)); }
        }

        public float PercentOfTimeParked
        {
            get { return _percentOfTimeParked; }
            set { _percentOfTimeParked = value; OnPropertyChanged(nameof(PercentOfTimeParked)); }
        }

        public float PercentOfTimeEnabled
        {
            get { return _percentOfTimeEnabled; }
            set { _percentOfTimeEnabled = value; OnPropertyChanged(nameof(PercentOfTimeEnabled)); }
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
