// Stand-in for the hardware library (Processor.Management): the Intel processor's family/model, kept for the sensor pages.
using Processor.Management.Cpu.Service.Message;

namespace Processor.Management.Cpu.Intel.Platform
{
    public class IntelPlatformArchitecture
    {
        public IntelPlatformArchitecture(CpuPlatformData platformData)
        {
            PlatformData = platformData;
        }

        public CpuPlatformData PlatformData { get; }
    }
}
