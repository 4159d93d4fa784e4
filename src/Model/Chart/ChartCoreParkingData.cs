/*
 * Holds one timestamped sample of core parking: the parked and enabled cores as percentages and as
 * counts. Negative values are raised to 0 at construction. Percentages have no upper bound, and
 * the counts are not checked against each other.
 */
using System;

namespace MelneZo.QuickCPU.Model.Chart
{
    internal class ChartCoreParkingData
    {
        public DateTime TimeStamp { get; }

        public double PercentageOfParkedCores { get; }
        public double PercentageOfEnabledCores { get; }

        public int NumberOfParkedCores { get; }
        public int NumberOfEnabledCores { get; }

        public ChartCoreParkingData(DateTime timestamp,
                            double percentageOfParkedCores,
                            double percentageOfEnabledCores,
                            int numberOfParkedCores,
                            int numberOfEnabledCores)
        {
            TimeStamp = timestamp;
            PercentageOfParkedCores = ApplyDataRule(percentageOfParkedCores);
            PercentageOfEnabledCores = ApplyDataRule(percentageOfEnabledCores);
            NumberOfParkedCores = ApplyDataRule(numberOfParkedCores);
            NumberOfEnabledCores = ApplyDataRule(numberOfEnabledCores);
        }

        /// <summary>
        /// Negative values become 0 and the rest are kept, e.g. -1.5 becomes 0. No cap at 100 is
        /// applied.
        /// </summary>
        private double ApplyDataRule(double data)
        {
            if (data < 0) { return 0; }

            return data;
        }

        /// <summary>
        /// Overload picked for the int count arguments, so counts stay ints instead of being
        /// widened to double; -2 becomes 0.
        /// </summary>
        private int ApplyDataRule(int data)
        {
            if (data < 0) { return 0; }

            return data;
        }

    }
}
