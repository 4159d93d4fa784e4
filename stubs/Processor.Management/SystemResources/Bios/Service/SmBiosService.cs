// Stand-in for the hardware library (Processor.Management): SMBIOS data from /sys/class/dmi/id and /sys/firmware/dmi/entries (memory devices), else from /proc/meminfo.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Processor.Management.SystemResources.Bios.Memory;
using Processor.Management.SystemResources.Bios.Model;

namespace Processor.Management.SystemResources.Bios.Service
{
    public class SmBiosService
    {
        private const string DmiPath = "/sys/class/dmi/id";
        private const string EntriesPath = "/sys/firmware/dmi/entries";

        public SmBiosService()
        {
            if (Directory.Exists(DmiPath))
            {
                Board = new SmBiosBoard { ManufacturerName = Dmi("board_vendor"), ProductName = Dmi("board_name"), Version = Dmi("board_version") };
                BIOS = new SmBiosBios { Vendor = Dmi("bios_vendor"), Version = Dmi("bios_version"), Date = Dmi("bios_date") };
                System = new SmBiosSystem { ManufacturerName = Dmi("sys_vendor"), ProductName = Dmi("product_name") };
            }
            MemoryDevices = ReadMemoryDevices();
        }

        public SmBiosBoard Board { get; }

        public SmBiosBios BIOS { get; }

        public SmBiosSystem System { get; }

        public MemoryInformation[] MemoryDevices { get; }

        private static string Dmi(string name)
        {
            try
            {
                string path = Path.Combine(DmiPath, name);
                return File.Exists(path) ? File.ReadAllText(path).Trim() : string.Empty;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        private static MemoryInformation[] ReadMemoryDevices()
        {
            List<MemoryInformation> devices = new List<MemoryInformation>();
            try
            {
                if (Directory.Exists(EntriesPath))
                {
                    foreach (string entry in Directory.GetDirectories(EntriesPath, "17-*").OrderBy(d => int.Parse(d.Substring(d.LastIndexOf('-') + 1))))
                    {
                        MemoryInformation device = ParseMemoryDevice(File.ReadAllBytes(Path.Combine(entry, "raw")));
                        if (device != null)
                        {
                            devices.Add(device);
                        }
                    }
                }
            }
            catch (Exception)
            {
                devices.Clear();
            }
            if (devices.Count == 0)
            {
                // No readable SMBIOS table: one module holding all the memory the system sees.
                ulong total = 0;
                foreach (string line in File.ReadAllLines("/proc/meminfo"))
                {
                    if (line.StartsWith("MemTotal:", StringComparison.Ordinal))
                    {
                        total = ulong.Parse(line.Substring(9).Trim().Split(' ')[0]) / 1024;
                    }
                }
                devices.Add(new MemoryInformation
                {
                    MemoryTypeData = MemoryType.Unknown,
                    MemoryFormFactorData = MemoryFormFactor.Unknown,
                    SizeInMb = total,
                    SizeString = SizeText(total),
                    PartNumber = string.Empty,
                    SerialNumber = string.Empty,
                });
            }
            return devices.ToArray();
        }

        // SMBIOS type 17: size 0x0C, form factor 0x0E, type 0x12, manufacturer/serial/part strings 0x17/0x18/0x1A, rank 0x1B, extended size 0x1C.
        private static MemoryInformation ParseMemoryDevice(byte[] raw)
        {
            if (raw.Length < 0x15 || raw[0] != 17)
            {
                return null;
            }
            int length = raw[1];
            ulong size = BitConverter.ToUInt16(raw, 0x0C);
            if (size == 0x7FFF && length >= 0x20)
            {
                size = BitConverter.ToUInt32(raw, 0x1C) & 0x7FFFFFFF;
            }
            else if ((size & 0x8000) != 0)
            {
                size = (size & 0x7FFF) / 1024;
            }
            if (size == 0xFFFF)
            {
                size = 0;
            }
            List<string> strings = Encoding.ASCII.GetString(raw, length, raw.Length - length).Split('\0').ToList();
            string Text(int offset) => offset < length && raw[offset] > 0 && raw[offset] <= strings.Count ? strings[raw[offset] - 1].Trim() : string.Empty;
            return new MemoryInformation
            {
                MemoryTypeData = (MemoryType)raw[0x12],
                MemoryFormFactorData = (MemoryFormFactor)raw[0x0E],
                SizeInMb = size,
                SizeString = size == 0 ? string.Empty : SizeText(size),
                ManufacturerName = Text(0x17),
                SerialNumber = Text(0x18),
                PartNumber = Text(0x1A),
                MemoryRankValue = length > 0x1B ? raw[0x1B] & 0x0F : 0,
            };
        }

        private static string SizeText(ulong megabytes)
        {
            return megabytes % 1024 == 0 ? megabytes / 1024 + " GB" : megabytes + " MB";
        }
    }
}
