// Stand-in for the hardware library (Processor.Management): what the AMD Zen look-ups return.
using MelneZo.CommonTypes;

namespace Processor.Management.Cpu.Amd.Zen.Service.Message
{
    public class GetZenCodeNameResponse : Response
    {
        public string CodeName { get; set; }
    }

    public class ZenProcessorInformation
    {
        // Process node in nanometres.
        public int Manufacturing { get; set; }

        public int MaxBoostMhz { get; set; }
    }

    public class GetProcessorStaticInformationResponse : Response
    {
        public bool InformationAvailable { get; set; }

        public ZenProcessorInformation ProcessorInformation { get; set; }
    }
}
