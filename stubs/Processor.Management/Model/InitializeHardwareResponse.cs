// Stand-in for the hardware library (Processor.Management): the devices a hardware service found.
using System.Collections.Generic;
using MelneZo.CommonTypes;

namespace Processor.Management.Model
{
    public class InitializeHardwareResponse : Response
    {
        public bool HardwareAvailable { get; set; }

        public List<IHardwareDevice> HardwareDevicess { get; set; } = new List<IHardwareDevice>();
    }
}
