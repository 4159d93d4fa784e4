// Stand-in for the hardware library (Processor.Management): Intel turbo ratio limits (MSR_TURBO_RATIO_LIMIT, one byte per core group).
using MelneZo.CommonTypes;
using static Processor.Management.Simulation.SimulatedProcessor;

namespace Processor.Management.Cpu.Intel.Service
{
    public class IntelCpuGenericMsrService
    {
        public Response SetTurboBoosRatioForCore(int ratio, int coreIndex)
        {
            if (coreIndex < 0 || coreIndex > 7 || ratio < 0 || ratio > 255)
            {
                return new Response { Success = false, Message = string.Format("Turbo ratio {0} for core group {1} is out of range.", ratio, coreIndex) };
            }
            // PLATFORM_INFO bit 28: the turbo ratio limits are programmable.
            if (!Msr.Bit(MSR_PLATFORM_INFO, 28))
            {
                return new Response { Success = false, Message = "The turbo ratio limits are locked." };
            }
            WriteMsr(MSR_TURBO_RATIO_LIMIT, Msr.WithField(ReadMsr(MSR_TURBO_RATIO_LIMIT, 0), coreIndex * 8, 8, (ulong)ratio), -1);
            return new Response { Success = true };
        }
    }
}
