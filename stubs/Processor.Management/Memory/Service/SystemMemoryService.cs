// Stand-in for the hardware library (Processor.Management): memory figures from /proc/meminfo and the three memory cleaners, done as far as Linux allows.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using Processor.Management.Memory.Model;
using Processor.Management.Memory.Service.Message;

namespace Processor.Management.Memory.Service
{
    public class SystemMemoryService
    {
        private static readonly string[] Suffixes = { "bytes", "KB", "MB", "GB", "TB", "PB", "EB", "ZB", "YB" };
        private static ulong _commitedPeak;

        public GetSystemMemoryResponse GetSystemMemory()
        {
            GetSystemMemoryResponse response = new GetSystemMemoryResponse();
            try
            {
                Dictionary<string, ulong> info = MemInfo.Read();
                ulong total = info.Get("MemTotal");
                ulong available = info.ContainsKey("MemAvailable") ? info.Get("MemAvailable") : info.Get("MemFree") + info.Get("Cached");
                ulong installed = GetPhysicallyInstalledSystemMemory();
                // Windows semantics: the commit limit is RAM plus page file.
                ulong limit = total + info.Get("SwapTotal");
                ulong committed = Math.Min(info.Get("Committed_AS"), limit);
                _commitedPeak = Math.Max(_commitedPeak, committed);
                response.Memory = new SystemMemory
                {
                    TotalMemory = total,
                    AvailableMemory = available,
                    UsedMemory = total - Math.Min(total, available),
                    ReservedMemory = installed > total ? installed - total : 0,
                    SystemCache = info.Get("Cached") + info.Get("Buffers"),
                    SystemCode = info.Get("KernelStack"),
                    SystemDriver = info.Get("VmallocUsed"),
                    CommitedPages = committed,
                    CommitedLimit = limit,
                    CommitedPeak = _commitedPeak,
                    CommitedShared = info.Get("Shmem"),
                    PagedPoolVirtualSize = info.Get("SReclaimable"),
                    NonPagedPoolUsage = info.Get("SUnreclaim"),
                };
                response.Success = true;
            }
            catch (Exception ex)
            {
                Fail(response, ex);
            }
            return response;
        }

        // Linux has no standby priorities: the inactive file cache is reported as priority 2, the active one as priority 5.
        public GetMemoryListInformationResponse GetMemoryListInformation()
        {
            GetMemoryListInformationResponse response = new GetMemoryListInformationResponse();
            try
            {
                Dictionary<string, ulong> info = MemInfo.Read();
                ulong inactive = info.Get("Inactive(file)");
                ulong active = info.Get("Active(file)");
                response.MemoryListInformation = new MemoryListInformation
                {
                    Free = info.Get("MemFree"),
                    StandBy = inactive + active,
                    StandByPriority2 = inactive,
                    StandByPriority5 = active,
                    Modified = info.Get("Dirty") + info.Get("Writeback"),
                    ModifiedPageFile = info.Get("SwapCached"),
                };
                response.Success = true;
            }
            catch (Exception ex)
            {
                Fail(response, ex);
            }
            return response;
        }

        public GetSysMemoryCapacityPercentageResponse GetSysMemoryCapacityPercentage()
        {
            GetSysMemoryCapacityPercentageResponse response = new GetSysMemoryCapacityPercentageResponse();
            GetSystemMemoryResponse memory = GetSystemMemory();
            if (!memory.Success || memory.Memory.TotalMemory == 0)
            {
                response.Message = memory.Message ?? "No memory figures.";
                response.StackTrace = memory.StackTrace;
                return response;
            }
            SystemMemory m = memory.Memory;
            response.MemoryUsed = Percent(m.UsedMemory, m.TotalMemory);
            response.MemoryAvailable = Percent(m.AvailableMemory, m.TotalMemory);
            response.MemoryCommited = Percent(m.CommitedPages, m.CommitedLimit);
            response.Success = true;
            return response;
        }

        // Bytes of memory the machine has: online memory blocks in /sys, or 0 when they cannot be read.
        public ulong GetPhysicallyInstalledSystemMemory()
        {
            try
            {
                const string root = "/sys/devices/system/memory";
                ulong blockSize = Convert.ToUInt64(File.ReadAllText(Path.Combine(root, "block_size_bytes")).Trim(), 16);
                int online = Directory.GetDirectories(root, "memory*")
                    .Count(d => File.Exists(Path.Combine(d, "online")) && File.ReadAllText(Path.Combine(d, "online")).Trim() == "1");
                return blockSize * (ulong)online;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        // The memory the system sees, rounded up to whole gigabytes.
        public ulong TryGetPhysicallyInstalledSystemMemoryFromAvailable()
        {
            try
            {
                const ulong gigabyte = 1UL << 30;
                ulong total = MemInfo.Read().Get("MemTotal");
                return (total + gigabyte - 1) / gigabyte * gigabyte;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        // Only this process's working set can be trimmed without privileges: a full garbage collection.
        public EmptyProcessesWorkingSetResponse EmptyProcessesWorkingSet()
        {
            EmptyProcessesWorkingSetResponse response = new EmptyProcessesWorkingSetResponse();
            try
            {
                using (Process process = Process.GetCurrentProcess())
                {
                    long before = process.WorkingSet64;
                    long managedBefore = GC.GetTotalMemory(false);
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    GC.Collect();
                    process.Refresh();
                    response.Message = string.Format(CultureInfo.InvariantCulture,
                        "Collected this process's memory: managed heap {0} -> {1}, working set {2} -> {3}. Other processes' working sets cannot be emptied here.",
                        MemSizeSuffix((ulong)managedBefore, 2), MemSizeSuffix((ulong)GC.GetTotalMemory(false), 2),
                        MemSizeSuffix((ulong)before, 2), MemSizeSuffix((ulong)process.WorkingSet64, 2));
                }
                response.Success = true;
            }
            catch (Exception ex)
            {
                Fail(response, ex);
            }
            return response;
        }

        // The kernel's own caches (dentries and inodes): drop_caches mode 2, which needs root.
        public ClearSystemCacheResponse ClearSystemCache()
        {
            ClearSystemCacheResponse response = new ClearSystemCacheResponse();
            DropCaches(response, "2", "SReclaimable", "kernel slab cache");
            return response;
        }

        // The page cache, Linux's standby list: drop_caches mode 1, which needs root.
        public ClearSystemStandbyPagesResponse ClearSystemStandbyPages()
        {
            ClearSystemStandbyPagesResponse response = new ClearSystemStandbyPagesResponse();
            DropCaches(response, "1", "Cached", "page cache");
            return response;
        }

        public string MemSizeSuffix(ulong value, int decimalPlaces)
        {
            if (value == 0)
            {
                return "0 bytes";
            }
            int magnitude = (int)Math.Log(value, 1024);
            decimal adjusted = (decimal)value / (1UL << (magnitude * 10));
            if (Math.Round(adjusted, Math.Max(decimalPlaces, 0)) >= 1000 && magnitude < Suffixes.Length - 1)
            {
                magnitude++;
                adjusted /= 1024;
            }
            return string.Format(CultureInfo.CurrentCulture, "{0} {1}", Math.Round(adjusted, Math.Max(decimalPlaces, 0)), Suffixes[magnitude]);
        }

        private void DropCaches(MelneZo.CommonTypes.Response response, string mode, string figure, string what)
        {
            try
            {
                ulong before = MemInfo.Read().Get(figure);
                using (Process sync = Process.Start(new ProcessStartInfo("sync") { UseShellExecute = false }))
                {
                    sync?.WaitForExit(10000);
                }
                File.WriteAllText("/proc/sys/vm/drop_caches", mode);
                ulong after = MemInfo.Read().Get(figure);
                response.Message = string.Format(CultureInfo.InvariantCulture, "Dropped the {0}: {1} -> {2}.", what, MemSizeSuffix(before, 2), MemSizeSuffix(after, 2));
                response.Success = true;
            }
            catch (Exception ex)
            {
                response.Success = false;
                response.Message = string.Format(CultureInfo.InvariantCulture, "Could not drop the {0} (writing /proc/sys/vm/drop_caches needs root): {1}", what, ex.Message);
                response.StackTrace = ex.StackTrace;
            }
        }

        private static double Percent(ulong part, ulong whole)
        {
            return whole == 0 ? 0 : Math.Round(100.0 * part / whole, 2);
        }

        private static void Fail(MelneZo.CommonTypes.Response response, Exception ex)
        {
            response.Success = false;
            response.Message = ex.Message;
            response.StackTrace = ex.StackTrace;
        }
    }
}
