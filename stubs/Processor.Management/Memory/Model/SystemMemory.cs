// Stand-in for the hardware library (Processor.Management): the system's memory figures in bytes (read from /proc/meminfo).
namespace Processor.Management.Memory.Model
{
    public class SystemMemory
    {
        public ulong TotalMemory { get; set; }

        public ulong AvailableMemory { get; set; }

        public ulong UsedMemory { get; set; }

        public ulong ReservedMemory { get; set; }

        public ulong SystemCache { get; set; }

        public ulong SystemCode { get; set; }

        public ulong SystemDriver { get; set; }

        public ulong CommitedPages { get; set; }

        public ulong CommitedLimit { get; set; }

        public ulong CommitedPeak { get; set; }

        public ulong CommitedShared { get; set; }

        public ulong PagedPoolVirtualSize { get; set; }

        public ulong NonPagedPoolUsage { get; set; }
    }
}
