/*
 * Holds one timestamped chart point of package-wide CPU readings, including split clock and load
 * values for the two core groups. Every reading passes through the same non-negative rule at
 * construction, and nothing can be changed afterwards.
 */
using System;

namespace MelneZo.QuickCPU.Model.Chart
{
    public class ChartGeneralData
    {
        public DateTime TimeStamp { get; }
        public double Temperature { get; }
        public double Load { get; }
        public double LoadPcores { get; }
        public double LoadEcores { get; }
        public double Clock { get; }
        public double ClockPcores { get; }
        public double ClockEcores { get; }
        public double DistanceToTjMax { get; }
        public double PowerPackage { get; }

        /// <summary>
        /// The parameter order differs from the property order: the two clock splits come before
        /// the two load splits, and all follow powerPackage. Because every value is a double, a
        /// misordered call still compiles.
        /// </summary>
        public ChartGeneralData(DateTime timeStamp,
                            double temperature,
                            double load,
                            double clock,
                            double distanceToTjMax,
                            double powerPackage,
                            double clockPcores,
                            double clockEcores,
                            double loadPcores,
                            double loadEcores)
        {
            TimeStamp = timeStamp;
            Temperature = ApplyDataRule(temperature);
            Load = ApplyDataRule(load);
            Clock = ApplyDataRule(clock);
            DistanceToTjMax = ApplyDataRule(distanceToTjMax);
            PowerPackage = ApplyDataRule(powerPackage);
            ClockPcores = ApplyDataRule(clockPcores);
            ClockEcores = ApplyDataRule(clockEcores);
            LoadPcores = ApplyDataRule(loadPcores);
            LoadEcores = ApplyDataRule(loadEcores);
        }

        /// <summary>
        /// Only negatives are lowered to 0, e.g. -1 becomes 0; load values above 100 are not capped
        /// here, unlike the workload rule in ChartCoreData. NaN is passed through.
        /// </summary>
        private double ApplyDataRule(double data)
        {
            if (data < 0) { return 0; }

            return data;
        }
    }
}
