using MelneZo.CommonTypes;
using Melnezo.Quickcpu.Infrastructure.Model;

namespace Melnezo.Quickcpu.Infrastructure.Service.Message
{
    public class OperatingSystemData
    {
        public int MajorVersion { get; set; }
        public int MinorVersion { get; set; }
        public int BuildNumber { get; set; }
        public OperatingSystemProductType ProductType { get; set; }
        public bool Is64Bit { get; set; }
        public string Language { get; set; }
    }

    public class OperatingSystemDataResponse : Response
    {
        public OperatingSystemData OperatingSystemData { get; set; }
    }

    public class GetOsVersionNtResponse : Response
    {
        public int MajorVersion { get; set; }
        public int BuildNumber { get; set; }
    }

    public class WindowsFeatureStatusResponse : Response
    {
        public bool IsEnabled { get; set; }
    }

    public class GetScheduledTaskByNameResponse : Response
    {
        public bool IsPresent { get; set; }
    }

    public class RebuildRegistryCacheResponse : Response
    {
        public string Output { get; set; }
    }
}
