// Stand-in for the hardware library (Processor.Management): whether a CPUID/MSR feature bit is set.
namespace Processor.Management
{
    public enum BitFieldStatus
    {
        NotAvailable,
        Available,
        Enabled = Available,
        On = Available,
    }
}
