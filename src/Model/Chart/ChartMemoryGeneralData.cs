/*
 * Holds one timestamped point of the memory overview chart: three percentages, each paired with a
 * hint text. Unlike the other chart types, it applies no rule to its inputs.
 */
using System;

namespace MelneZo.QuickCPU.Model.Chart
{
    public class ChartMemoryGeneralData
    {
        public DateTime TimeStamp { get; }
        public double AvailableMemoryPercent { get; }
        public double InUseMemoryPercent { get; }
        public double CommitedMemoryPercent { get; }
        public string AvailableMemoryHint { get; }
        public string InUseMemoryHint { get; }
        public string CommitedMemoryHint { get; }

        /// <summary>
        /// Every value is stored as given, so negative or above-100 percentages and null hints
        /// reach the chart unchanged.
        /// </summary>
        public ChartMemoryGeneralData(DateTime timeStamp,
                                      double availableMemoryPercent,
                                      double inUseMemoryPercent,
                                      double commitedMemoryPercent,
                                      string availableMemoryHint,
                                      string inUseMemoryHint,
                                      string commitedMemoryHint)
        {
            TimeStamp = timeStamp;
            AvailableMemoryPercent = availableMemoryPercent;
            InUseMemoryPercent = inUseMemoryPercent;
            CommitedMemoryPercent = commitedMemoryPercent;
            AvailableMemoryHint = availableMemoryHint;
            InUseMemoryHint = inUseMemoryHint;
            CommitedMemoryHint = commitedMemoryHint;
        }
    }
}
