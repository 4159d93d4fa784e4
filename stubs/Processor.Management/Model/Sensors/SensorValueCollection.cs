// Stand-in for the hardware library (Processor.Management): readings of a sensor over time, oldest first.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Processor.Management.Model.Sensors
{
    public class SensorValueCollection : ObservableCollection<SensorValue>
    {
        public SensorValueCollection()
        {
        }

        public SensorValueCollection(IEnumerable<SensorValue> values) : base(values ?? new SensorValue[0])
        {
        }
    }
}
