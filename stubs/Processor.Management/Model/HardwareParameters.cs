// Stand-in for the hardware library (Processor.Management): where a device sits among devices of its kind.
namespace Processor.Management.Model
{
    public class HardwareParameters
    {
        public HardwareParameters(int index, string tag)
        {
            Index = index;
            Tag = tag;
        }

        public int Index { get; }

        public string Tag { get; }
    }
}
