// Stand-in for the hardware library (Processor.Management): AMD/ATI cards for the sensor tree; the simulated machine has none.
using Processor.Management.Model;

namespace Processor.Management.Graphics.ATI
{
    public static class AtiHardwareService
    {
        public static InitializeHardwareResponse InitializeHardware()
        {
            return new InitializeHardwareResponse { Success = true, HardwareAvailable = false, Message = "the simulated machine has none" };
        }

        public static void CloseResources()
        {
        }
    }
}
