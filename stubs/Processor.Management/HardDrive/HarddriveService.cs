// Stand-in for the hardware library (Processor.Management): storage devices with sensors; none are reported.
using Processor.Management.Model;

namespace Processor.Management.HardDrive
{
    public class HarddriveService
    {
        public InitializeHardwareResponse InitializeHardware()
        {
            return new InitializeHardwareResponse { Success = true, HardwareAvailable = false, Message = "No drive sensors are available." };
        }

        public void Close()
        {
        }
    }
}
