// Stand-in for the hardware library (Processor.Management): reads /proc/meminfo (values in bytes).
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Processor.Management.Memory.Service
{
    internal static class MemInfo
    {
        public static Dictionary<string, ulong> Read()
        {
            Dictionary<string, ulong> values = new Dictionary<string, ulong>();
            foreach (string line in File.ReadAllLines("/proc/meminfo"))
            {
                int colon = line.IndexOf(':');
                if (colon <= 0)
                {
                    continue;
                }
                string[] parts = line.Substring(colon + 1).Trim().Split(' ');
                if (ulong.TryParse(parts[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out ulong value))
                {
                    values[line.Substring(0, colon)] = parts.Length > 1 && parts[1] == "kB" ? value * 1024 : value;
                }
            }
            return values;
        }

        public static ulong Get(this Dictionary<string, ulong> values, string key)
        {
            return values.TryGetValue(key, out ulong value) ? value : 0;
        }
    }
}
