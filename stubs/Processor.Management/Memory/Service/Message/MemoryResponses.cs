// Stand-in for the hardware library (Processor.Management): results of the memory service.
using MelneZo.CommonTypes;
using Processor.Management.Memory.Model;

namespace Processor.Management.Memory.Service.Message
{
    public class GetSystemMemoryResponse : Response
    {
        public SystemMemory Memory { get; set; }
    }

    public class GetMemoryListInformationResponse : Response
    {
        public MemoryListInformation MemoryListInformation { get; set; }
    }

    public class GetSysMemoryCapacityPercentageResponse : Response
    {
        public double MemoryUsed { get; set; }

        public double MemoryAvailable { get; set; }

        public double MemoryCommited { get; set; }
    }

    public class EmptyProcessesWorkingSetResponse : Response
    {
    }

    public class ClearSystemCacheResponse : Response
    {
    }

    public class ClearSystemStandbyPagesResponse : Response
    {
    }
}
