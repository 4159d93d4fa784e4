// Stand-in for the hardware library (Processor.Management): SMBIOS memory device type (type 17, offset 0x12).
namespace Processor.Management.SystemResources.Bios.Memory
{
    public enum MemoryType
    {
        Undefined = 0x00,
        Other = 0x01,
        Unknown = 0x02,
        DRAM = 0x03,
        SDRAM = 0x0F,
        DDR = 0x12,
        DDR2 = 0x13,
        DDR3 = 0x18,
        DDR4 = 0x1A,
        LPDDR3 = 0x1D,
        LPDDR4 = 0x1E,
        DDR5 = 0x22,
        LPDDR5 = 0x23,
    }
}
