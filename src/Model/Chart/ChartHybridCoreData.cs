/*
 * Holds a workload share for one hybrid core group, with the share clamped to 0..100. The group's
 * label is looked up on every read and is defined only for the Performance and Efficiency types.
 */
using Processor.Management.Model.Sensors;
using System;
using SmartAssembly.StringsEncoding;

namespace MelneZo.QuickCPU.Model.Chart
{
    public class ChartHybridCoreData
    {
        public SensorAttributeType HybridCoreType { get; }

        /// <summary>
        /// The constructor accepts any attribute type, so an unsupported type such as Core surfaces
        /// only here, as an ArgumentException, when the label is read.
        /// </summary>
        public string WorkloadUnitDescription
        {
            get
            {
                return GetCoreAttributeDescription(HybridCoreType);
            }
        }

        public double WorkloadPercent { get; }

        public ChartHybridCoreData(SensorAttributeType sensorAttributeType,
                                    double workloadPercent)
        {
            HybridCoreType = sensorAttributeType;
            WorkloadPercent = ApplyDataRuleWorkload(workloadPercent);
        }

        /// <summary>
        /// Performance and Efficiency each get their own text through Strings.Get; any other value
        /// throws instead of returning an empty string.
        /// </summary>
        private string GetCoreAttributeDescription(SensorAttributeType type)
        {
            string coreDescriptionString = string.Empty;
            if (type == SensorAttributeType.Performance)
            {
                coreDescriptionString = Strings.Get(107303906);
            }
            else if (type == SensorAttributeType.Efficiency)
            {
                coreDescriptionString = Strings.Get(107303925);
            }
            else
            {
                throw new ArgumentException(Strings.Get(107303880));
            }

            return coreDescriptionString;
        }

        /// <summary>
        /// Clamps to 0..100, e.g. 130 becomes 100 and -4 becomes 0; NaN is kept.
        /// </summary>
        private double ApplyDataRuleWorkload(double data)
        {
            if (data < 0) { return 0; }
            if (data > 100) { return 100; }

            return data;
        }

    }
}
