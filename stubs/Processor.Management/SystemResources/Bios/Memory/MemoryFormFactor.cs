// Stand-in for the hardware library (Processor.Management): SMBIOS memory device form factor (type 17, offset 0x0E).
namespace Processor.Management.SystemResources.Bios.Memory
{
    public enum MemoryFormFactor
    {
        Undefined = 0x00,
        Other = 0x01,
        Unknown = 0x02,
        SIMM = 0x03,
        SIP = 0x04,
        Chip = 0x05,
        DIP = 0x06,
        ZIP = 0x07,
        ProprietaryCard = 0x08,
        DIMM = 0x09,
        TSOP = 0x0A,
        RowOfChips = 0x0B,
        RIMM = 0x0C,
        SODIMM = 0x0D,
        SRIMM = 0x0E,
        FBDIMM = 0x0F,
        Die = 0x10,
    }
}
