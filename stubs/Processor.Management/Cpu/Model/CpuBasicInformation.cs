// Stand-in for the hardware library (Processor.Management): the processor's identity as the processor page shows it.
namespace Processor.Management.Cpu.Model
{
    public class CpuBasicInformation
    {
        public string ProcessorName { get; set; }

        public string ProcessorRevision { get; set; }

        public string ProcessorId { get; set; }

        public double BaseFrequency { get; set; }

        public int NumberOfCores { get; set; }

        public int NumberOfLogicalCores { get; set; }
    }
}
