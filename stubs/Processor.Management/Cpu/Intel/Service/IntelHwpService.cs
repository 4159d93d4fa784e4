// Stand-in for the hardware library (Processor.Management): Intel Speed Shift (HWP) over IA32_PM_ENABLE and IA32_HWP_REQUEST(_PKG).
using MelneZo.CommonTypes;
using Processor.Management.Cpu.Service.Message;
using static Processor.Management.Simulation.SimulatedProcessor;

namespace Processor.Management.Cpu.Intel.Service
{
    public class IntelHwpService
    {
        public bool IsHwpEnabled(BitFieldStatus hwpSupport)
        {
            return hwpSupport == BitFieldStatus.Available && Msr.Bit(IA32_PM_ENABLE, 0);
        }

        public Response EnableHwp()
        {
            if (!IsMsrSupported(IA32_PM_ENABLE))
            {
                return new Response { Success = false, Message = "HWP is not supported." };
            }
            Msr.SetBit(IA32_PM_ENABLE, 0, true);
            return new Response { Success = true };
        }

        public bool IsHwpPackageSupported()
        {
            return IsMsrSupported(IA32_HWP_REQUEST_PKG);
        }

        public SetHwpDataResponse SetHwpSettings(IntelSetHwpMsrRequest request)
        {
            if (request == null || !request.IsValid)
            {
                return new SetHwpDataResponse { Success = false, Message = "The HWP request is not valid." };
            }
            if (request.MinimumPerformance > 255 || request.MaximumPerformance > 255 || request.DesiredPerformance > 255 || request.EnergyPerformancePreference > 255)
            {
                return new SetHwpDataResponse { Success = false, Message = "HWP values are 0 to 255." };
            }
            if (!Msr.Bit(IA32_PM_ENABLE, 0))
            {
                return new SetHwpDataResponse { Success = false, Message = "HWP is not enabled." };
            }
            for (int cpu = 0; cpu < LogicalProcessorCount; cpu++)
            {
                WriteMsr(IA32_HWP_REQUEST, Apply(ReadMsr(IA32_HWP_REQUEST, cpu), request), cpu);
            }
            if (request.SaveValidBitsStatus && IsHwpPackageSupported())
            {
                WriteMsr(IA32_HWP_REQUEST_PKG, Apply(ReadMsr(IA32_HWP_REQUEST_PKG, 0), request) & ((1UL << 42) - 1), -1);
            }
            return new SetHwpDataResponse { Success = true };
        }

        private static ulong Apply(ulong value, IntelSetHwpMsrRequest request)
        {
            if (request.SaveEppStatus || request.UseEppOnly)
            {
                value = Msr.WithField(value, 24, 8, request.EnergyPerformancePreference);
            }
            if (request.UseEppOnly)
            {
                return value;
            }
            value = Msr.WithField(value, 0, 8, request.MinimumPerformance);
            value = Msr.WithField(value, 8, 8, request.MaximumPerformance);
            value = Msr.WithField(value, 16, 8, request.DesiredPerformance);
            if (request.SaveValidBitsStatus)
            {
                value = Msr.WithField(value, 42, 1, request.PackageControl ? 1UL : 0);
                value = Msr.WithField(value, 60, 1, request.EppValid ? 1UL : 0);
                value = Msr.WithField(value, 61, 1, request.DesiderValid ? 1UL : 0);
                value = Msr.WithField(value, 62, 1, request.MaximumValid ? 1UL : 0);
                value = Msr.WithField(value, 63, 1, request.MinimumValid ? 1UL : 0);
            }
            return value;
        }
    }
}
