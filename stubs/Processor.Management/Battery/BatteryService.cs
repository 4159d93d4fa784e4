// Stand-in for the hardware library (Processor.Management): batteries with sensors; none are reported.
using Processor.Management.Model;

namespace Processor.Management.Battery
{
    public class BatteryService
    {
        public InitializeHardwareResponse InitializeHardware()
        {
            return new InitializeHardwareResponse { Success = true, HardwareAvailable = false, Message = "No battery sensors are available." };
        }
    }
}
