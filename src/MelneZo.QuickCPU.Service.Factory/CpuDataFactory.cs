using Processor.Management.Cpu.Service;
using Processor.Management.Cpu.Service.Message;

namespace MelneZo.QuickCPU.Service.Factory
{
    /// <summary>
    /// The processor's CPUID data, queried once and shared by the services and pages.
    /// </summary>
    internal static class CpuDataFactory
    {
        private static QueryCPUIDResponse _cpuIdResponse;

        public static QueryCPUIDResponse CpuIdResponseInst
        {
            get { return _cpuIdResponse ?? (_cpuIdResponse = new ProcessorInformationProvider().QueryCpuId()); }
            set { _cpuIdResponse = value; }
        }
    }
}
