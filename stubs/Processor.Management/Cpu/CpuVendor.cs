// Stand-in for the hardware library (Processor.Management): the processor's maker.
namespace Processor.Management.Cpu
{
    public enum CpuVendor
    {
        Unknown,
        Intel,
        GenuineIntel = Intel,
        AMD,
        Amd = AMD,
        AuthenticAMD = AMD,
    }
}
