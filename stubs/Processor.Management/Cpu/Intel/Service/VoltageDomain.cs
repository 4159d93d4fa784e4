// Stand-in for the hardware library (Processor.Management): the FIVR voltage planes (OC mailbox domain numbers).
namespace Processor.Management.Cpu.Intel.Service
{
    public enum VoltageDomain
    {
        CpuCore = 0,
        CPU = CpuCore,
        SlicedGpu = 1,
        GpuSlice = SlicedGpu,
        Cache = 2,
        CpuCache = Cache,
        UnSlicedGpu = 3,
        GpuUnslice = UnSlicedGpu,
        SystemAgent = 4,
        Uncore = SystemAgent,
    }
}
