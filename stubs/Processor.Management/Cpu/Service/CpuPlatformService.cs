// Stand-in for the hardware library (Processor.Management): code name and process node of the simulated processor.
using Processor.Management.Cpu.Service.Message;
using Processor.Management.Simulation;

namespace Processor.Management.Cpu.Service
{
    public class CpuPlatformService
    {
        public GetCpuPlatformInformationResponse GetCpuPlatformInformation()
        {
            string codeName = SimulatedProcessor.CodeName;
            return new GetCpuPlatformInformationResponse
            {
                Success = !string.IsNullOrEmpty(codeName),
                Message = string.IsNullOrEmpty(codeName) ? "Unknown processor platform." : null,
                CodeName = codeName,
                Manufacturing = (uint)SimulatedProcessor.ManufacturingNm,
            };
        }
    }
}
