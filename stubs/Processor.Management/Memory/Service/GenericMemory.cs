// Stand-in for the hardware library (Processor.Management): system memory as a sensor device (load and amounts from /proc/meminfo).
using Processor.Management.Memory.Model;
using Processor.Management.Model;
using Processor.Management.Model.Sensors;

namespace Processor.Management.Memory.Service
{
    public class GenericMemory : HardwareDevice
    {
        private const double Gigabyte = 1024.0 * 1024 * 1024;
        private readonly SystemMemoryService _service = new SystemMemoryService();
        private readonly Sensor _load;
        private readonly Sensor _used;
        private readonly Sensor _available;
        private readonly Sensor _committed;

        public GenericMemory() : base(HardwareType.Memory, "Generic Memory", 0)
        {
            _load = AddSensor(SensorType.Load, SensorAttributeType.None, 0, "Memory");
            _used = AddSensor(SensorType.Data, SensorAttributeType.None, 0, "Used Memory");
            _available = AddSensor(SensorType.Data, SensorAttributeType.None, 1, "Available Memory");
            _committed = AddSensor(SensorType.Data, SensorAttributeType.None, 2, "Committed Memory");
            Invalidate();
        }

        public override void Invalidate()
        {
            var response = _service.GetSystemMemory();
            if (!response.Success)
            {
                return;
            }
            SystemMemory memory = response.Memory;
            _load.Update(memory.TotalMemory == 0 ? (float?)null : (float)(100.0 * memory.UsedMemory / memory.TotalMemory));
            _used.Update((float)(memory.UsedMemory / Gigabyte));
            _available.Update((float)(memory.AvailableMemory / Gigabyte));
            _committed.Update((float)(memory.CommitedPages / Gigabyte));
        }
    }
}
