// Stand-in for the hardware library (Processor.Management): the SMBIOS records the program reads (board, BIOS, system, memory device).
using Processor.Management.SystemResources.Bios.Memory;

namespace Processor.Management.SystemResources.Bios.Model
{
    public class SmBiosBoard
    {
        public string ManufacturerName { get; set; }

        public string ProductName { get; set; }

        public string Version { get; set; }
    }

    public class SmBiosBios
    {
        public string Vendor { get; set; }

        public string Version { get; set; }

        public string Date { get; set; }
    }

    public class SmBiosSystem
    {
        public string ManufacturerName { get; set; }

        public string ProductName { get; set; }
    }

    public class MemoryInformation
    {
        public MemoryType MemoryTypeData { get; set; }

        public MemoryFormFactor MemoryFormFactorData { get; set; }

        public ulong SizeInMb { get; set; }

        public string SizeString { get; set; }

        public string ManufacturerName { get; set; }

        public string PartNumber { get; set; }

        public string SerialNumber { get; set; }

        public int MemoryRankValue { get; set; }
    }
}
