// Stand-in for the hardware library (Processor.Management): which Intel features the processor offers, from CPUID and its registers.
using Processor.Management.Cpu.Service.Message;
using Processor.Management.Simulation;

namespace Processor.Management.Cpu.Intel.Platform
{
    public class IntelPlatformCapabilities
    {
        private readonly CpuPlatformData _platformData;
        private readonly CpuPlatformCapabilities _capabilities;

        public IntelPlatformCapabilities(CpuPlatformData platformData, CpuPlatformCapabilities capabilities)
        {
            _platformData = platformData;
            _capabilities = capabilities;
        }

        public bool HwpPackageLevelSupported => IsIntel && _capabilities.HwpPackageLevelSupport == BitFieldStatus.Available;

        public bool HwpEppSupported => IsIntel && _capabilities.HwpEppSupport == BitFieldStatus.Available;

        private bool IsIntel => _platformData != null && _capabilities != null && _platformData.Vendor == CpuVendor.Intel;

        public bool IsHybridCorePlatform()
        {
            return IsIntel && _capabilities.HybridSupport == BitFieldStatus.Available;
        }

        public bool CpuPackagePowerSensorSupported()
        {
            return IsIntel && SimulatedProcessor.IsMsrSupported(SimulatedProcessor.MSR_PKG_ENERGY_STATUS);
        }

        public bool CpuCoresPowerSensorSupported()
        {
            return IsIntel && SimulatedProcessor.IsMsrSupported(SimulatedProcessor.MSR_PP0_ENERGY_STATUS);
        }

        public bool IntelCpuPerformanceLimitSensorsSupported()
        {
            return IsIntel && SimulatedProcessor.IsMsrSupported(SimulatedProcessor.MSR_PERF_LIMIT_REASONS);
        }

        public bool BiDirectionalProcHotSupported()
        {
            // Family 6 client parts route PROCHOT both ways (POWER_CTL bit 0).
            return IsIntel && _platformData.Family == 6 && SimulatedProcessor.IsMsrSupported(SimulatedProcessor.MSR_POWER_CTL);
        }
    }
}
