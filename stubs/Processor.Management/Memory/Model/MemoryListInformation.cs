// Stand-in for the hardware library (Processor.Management): the page lists in bytes (Linux page-cache lists mapped onto them).
namespace Processor.Management.Memory.Model
{
    public class MemoryListInformation
    {
        public ulong Free { get; set; }

        public ulong Zeroed { get; set; }

        public ulong StandBy { get; set; }

        public ulong Modified { get; set; }

        public ulong ModifiedNW { get; set; }

        public ulong ModifiedPageFile { get; set; }

        public ulong StandByPriority0 { get; set; }

        public ulong StandByPriority1 { get; set; }

        public ulong StandByPriority2 { get; set; }

        public ulong StandByPriority3 { get; set; }

        public ulong StandByPriority4 { get; set; }

        public ulong StandByPriority5 { get; set; }

        public ulong StandByPriority6 { get; set; }

        public ulong StandByPriority7 { get; set; }
    }
}
