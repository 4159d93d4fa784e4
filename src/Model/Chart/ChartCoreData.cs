/*
 * Holds one chart point for a single CPU core: its readings plus two label texts describing the
 * core's attribute. The constructor cleans the readings once: negative values become 0, and the
 * workload percentage is also capped at 100. Only CoreNumber can be changed afterwards.
 */
using Processor.Management.Model.Sensors;
using SmartAssembly.StringsEncoding;

namespace MelneZo.QuickCPU.Model.Chart
{
    public class ChartCoreData
    {
        /// <summary>
        /// Built from the sensor attribute type in the constructor; both label properties read from
        /// it on every access.
        /// </summary>
        private CpuCoreDescription _cpuCoreDescription;

        public int CoreNumber { get; set; }
        public double Utilization { get; }
        public double Temperature { get; }
        public double Clock { get; }
        public double Power { get; }
        public double DistanceToTjMax { get; }
        public double WorkloadPercent { get; }

        public string CoreAttribute
        {
            get
            {
                return _cpuCoreDescription.CoreAttributeDescriptionForChartCtrlFull;
            }
        }

        public string CoreAttributeShort
        {
            get
            {
                return _cpuCoreDescription.CoreAttributeDescriptionForChartCtrlShort;
            }
        }

        /// <summary>
        /// The attribute type defaults to Core when omitted, so callers that don't pass one get the
        /// plain-core labels.
        /// </summary>
        public ChartCoreData(int coreNumber,
                            double utilization,
                            double temperature,
                            double clock,
                            double power,
                            double distanceToTjMax,
                            double workloadPercent,
                            SensorAttributeType sensorAttributeType = SensorAttributeType.Core)
        {
            _cpuCoreDescription = new CpuCoreDescription(sensorAttributeType);

            CoreNumber = coreNumber;
            Utilization = ApplyDataRule(utilization);
            Temperature = ApplyDataRule(temperature);
            Clock = ApplyDataRule(clock);
            Power = ApplyDataRule(power);
            DistanceToTjMax = ApplyDataRule(distanceToTjMax);
            WorkloadPercent = ApplyDataRuleWorkload(workloadPercent);
        }

        /// <summary>
        /// Raises negative values to 0 and leaves all others unchanged, e.g. -5 becomes 0 and 42.7
        /// stays 42.7. NaN fails the comparison and is returned as NaN.
        /// </summary>
        private double ApplyDataRule(double data)
        {
            if (data < 0) { return 0; }

            return data;
        }

        /// <summary>
        /// Clamps to 0..100, e.g. -3 becomes 0, 120 becomes 100 and 55 stays 55; NaN passes through
        /// unchanged.
        /// </summary>
        private double ApplyDataRuleWorkload(double data)
        {
            if (data < 0) { return 0; }
            if (data > 100) { return 100; }

            return data;
        }

    }
}
