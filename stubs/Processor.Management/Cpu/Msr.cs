// Stand-in for the hardware library (Processor.Management): bit helpers over the simulated processor's registers.
using Processor.Management.Simulation;

namespace Processor.Management.Cpu
{
    internal static class Msr
    {
        public static ulong Field(ulong value, int low, int width)
        {
            return value >> low & ((1UL << width) - 1);
        }

        public static ulong WithField(ulong value, int low, int width, ulong field)
        {
            ulong mask = ((1UL << width) - 1) << low;
            return value & ~mask | field << low & mask;
        }

        public static bool Bit(uint msr, int bit, int cpu = 0)
        {
            return Field(SimulatedProcessor.ReadMsr(msr, cpu), bit, 1) == 1;
        }

        // Sets one bit on every logical processor, keeping each one's other bits.
        public static void SetBit(uint msr, int bit, bool set)
        {
            for (int cpu = 0; cpu < SimulatedProcessor.LogicalProcessorCount; cpu++)
            {
                ulong value = SimulatedProcessor.ReadMsr(msr, cpu);
                SimulatedProcessor.WriteMsr(msr, WithField(value, bit, 1, set ? 1UL : 0), cpu);
            }
        }
    }
}
