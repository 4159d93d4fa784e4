// Stand-in for the hardware library (Processor.Management): the kind of a hardware device; other spellings alias one member.
namespace Processor.Management.Model
{
    public enum HardwareType
    {
        None = 0,
        LoadControl = 100,
        Cpu = 200,
        CPU = Cpu,
        Unknown = 300,
        Memory = 400,
        Nvidia = 500,
        GpuNvidia = Nvidia,
        GPU = Nvidia,
        Ati = 600,
        GpuAti = Ati,
        Ssd = 700,
        Battery = 800,
        Motherboard = 900,
    }
}
