// Stand-in for the hardware library (Processor.Management): NVIDIA cards for the sensor tree (the one simulated card).
using Processor.Management.Model;

namespace Processor.Management.Graphics.Nvidia
{
    public static class NvidiaHarwareService
    {
        private static SimulatedGpu _gpu;

        public static InitializeHardwareResponse InitializeHardware()
        {
            if (_gpu == null)
            {
                _gpu = new SimulatedGpu(0);
            }
            InitializeHardwareResponse response = new InitializeHardwareResponse { Success = true, HardwareAvailable = true };
            response.HardwareDevicess.Add(_gpu);
            return response;
        }

        public static void CloseResources()
        {
            _gpu?.Close();
            _gpu = null;
        }
    }
}
