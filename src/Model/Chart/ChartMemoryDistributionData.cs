/*
 * Pairs a physical-memory slice and a committed-memory slice, each given as a type plus a value,
 * for one point of a memory distribution chart. Values are raised to 0 if negative and fixed at
 * construction. Names are looked up on every read by one shared method, and the boolean argument
 * selects which slice's type is used.
 */
using SmartAssembly.StringsEncoding;
using System;

namespace MelneZo.QuickCPU.Model.Chart
{
    public class ChartMemoryDistributionData
    {
        public ChartMemoryType PhysMemoryType { get; }

        /// <summary>
        /// Passes true, so the name reflects PhysMemoryType.
        /// </summary>
        public string PhysMemoryTypeName
        {
            get
            {
                return GetMemoryTypeName(true);
            }
        }

        public double PhysMemoryValue { get; }

        public ChartMemoryType CommitedMemoryType { get; }

        /// <summary>
        /// Passes false, so the name reflects CommitedMemoryType.
        /// </summary>
        public string CommitedMemoryTypeName
        {
            get
            {
                return GetMemoryTypeName(false);
            }
        }

        public double CommitedMemoryValue { get; }

        public ChartMemoryDistributionData(ChartMemoryType physMemoryType,
                                                   double physMemoryValue,
                                                   ChartMemoryType commitedMemoryType,
                                                   double commitedMemoryValue)
        {
            PhysMemoryType = physMemoryType;
            PhysMemoryValue = ApplyDataRule(physMemoryValue);
            CommitedMemoryType = commitedMemoryType;
            CommitedMemoryValue = ApplyDataRule(commitedMemoryValue);
        }

        /// <summary>
        /// Maps the selected type to a text through Strings.Get. Several keys are the same ones
        /// ChartMemoryCategoryDistributionData uses, so labels are shared between the two charts. A
        /// value outside the listed cases takes the default branch, and a failed lookup falls back
        /// to the same key as Undefined.
        /// </summary>
        private string GetMemoryTypeName(bool isPhysMemory)
        {
            string memoryTypeName = string.Empty;
            try
            {
                // This initial value is always replaced by one of the two properties on the next
                // line.
                ChartMemoryType typeToCheck = ChartMemoryType.Undefined;
                if (isPhysMemory) { typeToCheck = PhysMemoryType; } else { typeToCheck = CommitedMemoryType; }
                switch (typeToCheck)
                {
                    case ChartMemoryType.Undefined:
                        {
                            memoryTypeName = Strings.Get(107303728);
                            break;
                        }
                    case ChartMemoryType.Available:
                        {
                            memoryTypeName = Strings.Get(107303836);
                            break;
                        }
                    case ChartMemoryType.InUse:
                        {
                            memoryTypeName = Strings.Get(107303737);
                            break;
                        }
                    case ChartMemoryType.Committed:
                        {
                            memoryTypeName = Strings.Get(107303791);
                            break;
                        }
                    case ChartMemoryType.Uncommitted:
                        {
                            memoryTypeName = Strings.Get(107303821);
                            break;
                        }
                    default:
                        {
                            memoryTypeName = Strings.Get(107303683);
                            break;
                        }
                }
            }
            catch (Exception) 
            {
                memoryTypeName = Strings.Get(107303728);
            }

            return memoryTypeName;
        }

        /// <summary>
        /// Negative values become 0, e.g. -10 becomes 0; larger values are kept, and NaN passes
        /// through.
        /// </summary>
        private double ApplyDataRule(double data)
        {
            if (data < 0) { return 0; }

            return data;
        }
    }
}
