// Stand-in for the hardware library (Processor.Management): the one simulated Intel hybrid processor, its identity, loads and MSRs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Processor.Management.Simulation
{
    public static class SimulatedProcessor
    {
        public const uint IA32_BIOS_SIGN_ID = 0x8B;
        public const uint IA32_MPERF = 0xE7;
        public const uint IA32_APERF = 0xE8;
        public const uint MSR_PLATFORM_INFO = 0xCE;
        public const uint IA32_PERF_STATUS = 0x198;
        public const uint IA32_PERF_CTL = 0x199;
        public const uint MSR_FLEX_RATIO = 0x194;
        public const uint IA32_OVERCLOCKING_STATUS = 0x195;
        public const uint IA32_THERM_STATUS = 0x19C;
        public const uint IA32_MISC_ENABLE = 0x1A0;
        public const uint MSR_TEMPERATURE_TARGET = 0x1A2;
        public const uint MSR_TURBO_RATIO_LIMIT = 0x1AD;
        public const uint MSR_TURBO_RATIO_LIMIT1 = 0x1AE;
        public const uint IA32_ENERGY_PERF_BIAS = 0x1B0;
        public const uint IA32_PACKAGE_THERM_STATUS = 0x1B1;
        public const uint MSR_POWER_CTL = 0x1FC;
        public const uint MSR_RAPL_POWER_UNIT = 0x606;
        public const uint MSR_PKG_POWER_LIMIT = 0x610;
        public const uint MSR_PKG_ENERGY_STATUS = 0x611;
        public const uint MSR_PKG_POWER_INFO = 0x614;
        public const uint MSR_PP0_ENERGY_STATUS = 0x639;
        public const uint MSR_PERF_LIMIT_REASONS = 0x64F;
        public const uint IA32_PM_ENABLE = 0x770;
        public const uint IA32_HWP_CAPABILITIES = 0x771;
        public const uint IA32_HWP_REQUEST_PKG = 0x772;
        public const uint IA32_HWP_REQUEST = 0x774;
        public const uint MSR_VR_CURRENT_CONFIG = 0x601;
        public const uint IA32_PKG_HDC_CTL = 0xDB0;
        public const uint MSR_OC_MAILBOX = 0x150;

        private static readonly object sync = new object();
        private static readonly Dictionary<string, string> identity = LoadIdentity();
        private static readonly Dictionary<uint, ulong[]> registers = new Dictionary<uint, ulong[]>();
        private static ulong[] previousTotal;
        private static ulong[] previousIdle;

        static SimulatedProcessor()
        {
            SeedRegisters();
        }

        public static string Name => Get("Name");
        public static string Vendor => Get("Vendor");
        public static int Family => GetInt("Family");
        public static int Model => GetInt("Model");
        public static int Stepping => GetInt("Stepping");
        public static uint Microcode => Convert.ToUInt32(Get("Microcode"), 16);
        public static string CodeName => Get("CodeName");
        public static int L1DataCacheKB => GetInt("L1DataCacheKB");
        public static int L1InstructionCacheKB => GetInt("L1InstructionCacheKB");
        public static int L2CacheKB => GetInt("L2CacheKB");
        public static int L3CacheKB => GetInt("L3CacheKB");
        public static int TdpWatts => GetInt("TdpWatts");
        public static int MaxTurboPowerWatts => GetInt("MaxTurboPowerWatts");
        public static double BusClockMHz => GetInt("BusClockMHz");
        public static int BaseRatio => GetInt("BaseRatio");
        public static int MinRatio => GetInt("MinRatio");
        public static int MaxTurboRatio => GetInt("MaxTurboRatio");
        public static int EfficientBaseRatio => GetInt("EfficientBaseRatio");
        public static int EfficientMaxRatio => GetInt("EfficientMaxRatio");
        public static int TjMax => GetInt("TjMax");
        public static int ManufacturingNm => GetInt("ManufacturingNm");
        public static string Revision => Get("Revision");

        public static uint CpuidSignature
        {
            get
            {
                int family = Family, model = Model;
                uint baseFamily = (uint)Math.Min(family, 15);
                uint extFamily = family > 15 ? (uint)(family - 15) : 0;
                return (uint)Stepping | (uint)(model & 0xF) << 4 | baseFamily << 8 | (uint)(model >> 4) << 16 | extFamily << 20;
            }
        }

        public static int LogicalProcessorCount => Environment.ProcessorCount;

        public static int PerformanceCoreCount => (LogicalProcessorCount + 1) / 2;

        public static int EfficiencyCoreCount => LogicalProcessorCount - PerformanceCoreCount;

        public static bool IsPerformanceCore(int logical)
        {
            return logical < PerformanceCoreCount;
        }

        public static double[] GetLoads()
        {
            int count = LogicalProcessorCount;
            double[] loads = new double[count];
            string[] lines;
            try
            {
                if (!File.Exists("/proc/stat"))
                {
                    return loads;
                }
                lines = File.ReadAllLines("/proc/stat");
            }
            catch (IOException)
            {
                return loads;
            }
            lock (sync)
            {
                ulong[] total = new ulong[count];
                ulong[] idle = new ulong[count];
                foreach (string line in lines)
                {
                    if (!line.StartsWith("cpu") || line.Length < 4 || !char.IsDigit(line[3]))
                    {
                        continue;
                    }
                    string[] parts = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    int index = int.Parse(parts[0].Substring(3), CultureInfo.InvariantCulture);
                    if (index >= count)
                    {
                        continue;
                    }
                    ulong[] values = parts.Skip(1).Select(p => ulong.Parse(p, CultureInfo.InvariantCulture)).ToArray();
                    total[index] = values.Take(8).Aggregate(0UL, (a, b) => a + b);
                    idle[index] = values[3] + (values.Length > 4 ? values[4] : 0);
                }
                for (int i = 0; i < count; i++)
                {
                    ulong prevTotal = previousTotal?[i] ?? 0;
                    ulong prevIdle = previousIdle?[i] ?? 0;
                    if (total[i] > prevTotal)
                    {
                        double busy = (total[i] - prevTotal) - (double)(idle[i] - Math.Min(idle[i], prevIdle));
                        loads[i] = Math.Max(0, Math.Min(100, busy * 100.0 / (total[i] - prevTotal)));
                    }
                }
                previousTotal = total;
                previousIdle = idle;
            }
            return loads;
        }

        public static ulong ReadMsr(uint msr, int cpu)
        {
            lock (sync)
            {
                if (!registers.TryGetValue(msr, out ulong[] values))
                {
                    return 0;
                }
                return values[cpu < 0 || cpu >= values.Length ? 0 : cpu];
            }
        }

        public static void WriteMsr(uint msr, ulong value, int cpu)
        {
            lock (sync)
            {
                if (!registers.TryGetValue(msr, out ulong[] values))
                {
                    values = new ulong[LogicalProcessorCount];
                    registers[msr] = values;
                }
                for (int i = 0; i < values.Length; i++)
                {
                    if (cpu < 0 || cpu == i)
                    {
                        values[i] = value;
                    }
                }
                if (msr == IA32_HWP_REQUEST || msr == IA32_PERF_CTL)
                {
                    UpdatePerfStatus();
                }
            }
        }

        public static bool IsMsrSupported(uint msr)
        {
            lock (sync)
            {
                return registers.ContainsKey(msr);
            }
        }

        private static void SeedRegisters()
        {
            int n = LogicalProcessorCount;
            ulong baseRatio = (ulong)BaseRatio, minRatio = (ulong)MinRatio, maxRatio = (ulong)MaxTurboRatio;
            for (int i = 0; i < n; i++)
            {
                bool pCore = IsPerformanceCore(i);
                ulong highest = pCore ? maxRatio : (ulong)EfficientMaxRatio;
                ulong guaranteed = pCore ? baseRatio : (ulong)EfficientBaseRatio;
                Set(IA32_HWP_CAPABILITIES, i, highest | guaranteed << 8 | (minRatio + 1) << 16 | minRatio << 24);
                // HWP request: min ratio, max = highest, desired 0 (auto), EPP 0x80 (balanced).
                Set(IA32_HWP_REQUEST, i, minRatio | highest << 8 | 0UL << 16 | 0x80UL << 24);
                Set(IA32_PERF_CTL, i, baseRatio << 8);
                Set(IA32_PERF_STATUS, i, baseRatio << 8 | 0x1D00UL << 32);
            }
            SetAll(MSR_PLATFORM_INFO, baseRatio << 8 | 1UL << 28 | 1UL << 29 | 1UL << 30 | minRatio << 40 | 1UL << 32);
            SetAll(MSR_TEMPERATURE_TARGET, (ulong)TjMax << 16);
            // IA32_MISC_ENABLE: fast strings, thermal control, perf monitoring, EIST (bit 16), monitor/mwait; turbo enabled (bit 38 clear).
            SetAll(IA32_MISC_ENABLE, 0x850089UL | 1UL << 16);
            ulong turbo = 0;
            for (int group = 0; group < 8; group++)
            {
                turbo |= (maxRatio - (ulong)Math.Min(group * 2, 12)) << (group * 8);
            }
            SetAll(MSR_TURBO_RATIO_LIMIT, turbo);
            SetAll(MSR_TURBO_RATIO_LIMIT1, 0x0807060504030201UL);
            SetAll(IA32_ENERGY_PERF_BIAS, 6);
            // POWER_CTL: bit 1 C1E enable, bit 19 race-to-halt disable off, bit 20 energy-efficient turbo disable off.
            SetAll(MSR_POWER_CTL, 0x2404005FUL);
            // RAPL units: power 1/8 W, energy 1/16384 J, time 1/1024 s.
            SetAll(MSR_RAPL_POWER_UNIT, 0xA0E03UL);
            ulong pl1 = (ulong)TdpWatts * 8, pl2 = (ulong)MaxTurboPowerWatts * 8;
            // PL1 enabled + clamped, time window 28 s (0x6E); PL2 enabled + clamped, short window.
            ulong powerLimit = pl1 | 1UL << 15 | 1UL << 16 | 0x6EUL << 17 | (pl2 | 1UL << 15 | 1UL << 16 | 0x21UL << 17) << 32;
            SetAll(MSR_PKG_POWER_LIMIT, powerLimit);
            SetAll(MSR_PKG_POWER_INFO, pl1);
            SetAll(MSR_PKG_ENERGY_STATUS, 0);
            SetAll(MSR_PP0_ENERGY_STATUS, 0);
            SetAll(IA32_PM_ENABLE, 1);
            SetAll(IA32_HWP_REQUEST_PKG, minRatio | maxRatio << 8 | 0x80UL << 24);
            SetAll(IA32_THERM_STATUS, 0x88000000UL | 60UL << 16);
            SetAll(IA32_PACKAGE_THERM_STATUS, 0x88000000UL | 58UL << 16);
            // VR current config: current limit 1/8 A units (280 A), lock clear.
            SetAll(MSR_VR_CURRENT_CONFIG, 280 * 8);
            SetAll(MSR_OC_MAILBOX, 0);
            SetAll(IA32_BIOS_SIGN_ID, (ulong)Microcode << 32);
            // FLEX_RATIO bit 20 is the overclocking lock; clear.
            SetAll(MSR_FLEX_RATIO, 0);
            SetAll(IA32_OVERCLOCKING_STATUS, 0);
            SetAll(MSR_PERF_LIMIT_REASONS, 0);
            SetAll(IA32_PKG_HDC_CTL, 1);
            SetAll(IA32_MPERF, 0);
            SetAll(IA32_APERF, 0);
        }

        private static void UpdatePerfStatus()
        {
            ulong[] perfStatus = registers[IA32_PERF_STATUS];
            ulong[] hwp = registers[IA32_HWP_REQUEST];
            ulong[] caps = registers[IA32_HWP_CAPABILITIES];
            for (int i = 0; i < perfStatus.Length; i++)
            {
                ulong min = hwp[i] & 0xFF, max = hwp[i] >> 8 & 0xFF, desired = hwp[i] >> 16 & 0xFF;
                ulong guaranteed = caps[i] >> 8 & 0xFF;
                ulong ratio = desired != 0 ? desired : Math.Min(max, Math.Max(min, guaranteed));
                perfStatus[i] = (perfStatus[i] & ~0xFFFFUL) | ratio << 8;
            }
        }

        private static void Set(uint msr, int cpu, ulong value)
        {
            if (!registers.TryGetValue(msr, out ulong[] values))
            {
                values = new ulong[LogicalProcessorCount];
                registers[msr] = values;
            }
            values[cpu] = value;
        }

        private static void SetAll(uint msr, ulong value)
        {
            for (int i = 0; i < LogicalProcessorCount; i++)
            {
                Set(msr, i, value);
            }
        }

        private static string Get(string key)
        {
            return identity.TryGetValue(key, out string value) ? value : string.Empty;
        }

        private static int GetInt(string key)
        {
            return int.TryParse(Get(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out int value) ? value : 0;
        }

        private static Dictionary<string, string> LoadIdentity()
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            using (Stream stream = typeof(SimulatedProcessor).Assembly.GetManifestResourceStream("Processor.Management.Simulation.processor.txt"))
            using (StreamReader reader = new StreamReader(stream))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    int eq = line.IndexOf('=');
                    if (eq > 0)
                    {
                        result[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
                    }
                }
            }
            return result;
        }
    }
}
