// Stand-in for the hardware library (Processor.Management): the graphics cards of the machine (one simulated card).
using System.Collections.Generic;
using Processor.Management.Model;

namespace Processor.Management.Graphics
{
    public class GpuService
    {
        public GpuService()
        {
            ListOfGpus = new List<IHardwareDevice> { new SimulatedGpu(0) };
        }

        public IList<IHardwareDevice> ListOfGpus { get; private set; }

        public void CloseResources()
        {
            foreach (IHardwareDevice gpu in ListOfGpus)
            {
                (gpu as SimulatedGpu)?.Close();
            }
            ListOfGpus = new List<IHardwareDevice>();
        }
    }
}
