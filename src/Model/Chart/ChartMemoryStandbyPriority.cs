/*
 * Pairs a standby priority level with the percentage of memory it covers, for one chart entry.
 */
namespace MelneZo.QuickCPU.Model.Chart
{
    internal class ChartMemoryStandbyPriority
    {
        public int StandbyPriority { get; }
        public double StandbyPriorityPercent { get; }

        /// <summary>
        /// Only the percentage is raised to 0 when negative; the priority is stored as given.
        /// </summary>
        public ChartMemoryStandbyPriority(int standbyPriority, double standbyPriorityPercent)
        {
            StandbyPriority = standbyPriority;
            StandbyPriorityPercent = ApplyDataRule(standbyPriorityPercent);
        }

        private double ApplyDataRule(double data)
        {
            if (data < 0) { return 0; }

            return data;
        }
    }
}
