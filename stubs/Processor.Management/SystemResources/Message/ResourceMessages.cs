// Stand-in for the hardware library (Processor.Management): what the resource service returns.
using MelneZo.CommonTypes;

namespace Processor.Management.SystemResources.Message
{
    public class InitializePowerSchemeFileResponse : Response
    {
        public string FilePath { get; set; }
    }

    public class ExtractFileResourceResponse : Response
    {
        public string FilePath { get; set; }
    }
}
