// Stand-in for the hardware library (Processor.Management): AMD Zen code names and process nodes by CPUID family and model.
using System.Collections.Generic;
using Processor.Management.Cpu.Amd.Zen.Service.Message;

namespace Processor.Management.Cpu.Amd.Zen.Service
{
    internal static class ZenPlatforms
    {
        // (family, extended model) -> (code name, manufacturing node in nm)
        public static readonly Dictionary<(int, int), (string, int)> Known = new Dictionary<(int, int), (string, int)>
        {
            { (0x17, 0x01), ("Summit Ridge", 14) },
            { (0x17, 0x08), ("Pinnacle Ridge", 12) },
            { (0x17, 0x11), ("Raven Ridge", 14) },
            { (0x17, 0x18), ("Picasso", 12) },
            { (0x17, 0x60), ("Renoir", 7) },
            { (0x17, 0x71), ("Matisse", 7) },
            { (0x19, 0x21), ("Vermeer", 7) },
            { (0x19, 0x50), ("Cezanne", 7) },
            { (0x19, 0x61), ("Raphael", 5) },
            { (0x19, 0x74), ("Phoenix", 4) },
            { (0x1A, 0x24), ("Strix Point", 4) },
            { (0x1A, 0x44), ("Granite Ridge", 4) },
        };
    }

    public class ZenSettingService
    {
        public GetZenCodeNameResponse GetZenCodeName(int family, int modelEx)
        {
            if (ZenPlatforms.Known.TryGetValue((family, modelEx), out var platform))
            {
                return new GetZenCodeNameResponse { Success = true, CodeName = platform.Item1 };
            }
            return new GetZenCodeNameResponse { Success = false, Message = string.Format("No Zen code name for family 0x{0:X} model 0x{1:X}.", family, modelEx) };
        }
    }

    public class ZenStaticDataService
    {
        public GetProcessorStaticInformationResponse GetProcessorStaticInformation(string name, int family, int modelEx, int stepping)
        {
            bool known = ZenPlatforms.Known.TryGetValue((family, modelEx), out var platform);
            return new GetProcessorStaticInformationResponse
            {
                Success = true,
                InformationAvailable = known,
                ProcessorInformation = known ? new ZenProcessorInformation { Manufacturing = platform.Item2 } : null,
            };
        }
    }
}
