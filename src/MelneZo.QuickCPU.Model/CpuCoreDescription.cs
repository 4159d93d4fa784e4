using Processor.Management.Model.Sensors;

namespace MelneZo.QuickCPU.Model
{
    /// <summary>
    /// Describes a processor core by its kind (performance, efficient or plain core) for charts and grids.
    /// </summary>
    public class CpuCoreDescription
    {
        private readonly SensorAttributeType _attribute;

        public CpuCoreDescription(SensorAttributeType attribute)
        {
            _attribute = attribute;
        }

        public bool HasExtendedAttributes
        {
            get { return IsPerformance || IsEfficient; }
        }

        public string CoreAttributeDescriptionForChartCtrlFull
        {
            get { return IsPerformance ? "Performance core" : IsEfficient ? "Efficient core" : "Core"; }
        }

        public string CoreAttributeDescriptionForChartCtrlShort
        {
            get { return IsPerformance ? "P" : IsEfficient ? "E" : string.Empty; }
        }

        public string GetCoreNameByIndex(int index)
        {
            return (IsPerformance ? "P-Core #" : IsEfficient ? "E-Core #" : "Core #") + index;
        }

        private bool IsPerformance
        {
            get { return _attribute.HasFlag(SensorAttributeType.Performance); }
        }

        private bool IsEfficient
        {
            get { return _attribute.HasFlag(SensorAttributeType.Efficiency); }
        }
    }
}
