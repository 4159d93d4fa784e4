/*
 * Describes how one memory category is split into total, available, used and cached amounts, with
 * label texts that depend on the category. Amounts are raised to 0 if negative at construction and
 * are not checked against each other, so Used plus Available need not equal Total. Each label is
 * looked up through Strings.Get on every read and is never cached. Physical has its own set of
 * texts, and every other category shares a second set.
 */
using SmartAssembly.StringsEncoding;
using System;

namespace MelneZo.QuickCPU.Model.Chart
{
    public class ChartMemoryCategoryDistributionData
    {
        public MemoryCategory MemoryCategoryType { get; }

        public string MemoryCategoryName
        {
            get
            {
                return GetCategoryName();
            }
        }

        public double Total { get; }
        public double Available { get; }
        public double Used { get; }
        public double Cached { get; }

        /// <summary>
        /// Only Physical is tested, so Virtual and any other category value get the second text.
        /// </summary>
        public string MemoryTotalDescription
        {
            get
            {
                if (MemoryCategoryType == MemoryCategory.Physical)
                {
                    return Strings.Get(107303862);
                }
                else
                {
                    return Strings.Get(107303847);
                }
            }
        }

        public string MemoryAvailableDescription
        {
            get
            {
                if (MemoryCategoryType == MemoryCategory.Physical)
                {
                    return Strings.Get(107303836);
                }
                else
                {
                    return Strings.Get(107303821);
                }
            }
        }

        public string MemoryUsedDescription
        {
            get
            {
                if (MemoryCategoryType == MemoryCategory.Physical)
                {
                    return Strings.Get(107303778);
                }
                else
                {
                    return Strings.Get(107303791);
                }
            }
        }

        public string MemoryCachedDescription
        {
            get
            {
                if (MemoryCategoryType == MemoryCategory.Physical)
                {
                    return Strings.Get(107303792);
                }
                else
                {
                    return Strings.Get(107303801);
                }
            }
        }

        /// <summary>
        /// The inUse parameter fills the Used property; the other amounts keep their names.
        /// </summary>
        public ChartMemoryCategoryDistributionData(MemoryCategory categoryType,
                                                   double total,
                                                   double available,
                                                   double inUse,
                                                   double cached)
        {
            MemoryCategoryType = categoryType;
            Total = ApplyDataRule(total);
            Available = ApplyDataRule(available);
            Used = ApplyDataRule(inUse);
            Cached = ApplyDataRule(cached);
        }

        /// <summary>
        /// Starts from a fallback text, which is returned for any category other than Physical or
        /// Virtual. An exception from a lookup is swallowed, and the name assigned before the
        /// failure is kept.
        /// </summary>
        private string GetCategoryName()
        {
            string memoryCategoryName = Strings.Get(107397984);
            try
            {
                switch (MemoryCategoryType)
                {
                    case MemoryCategory.Physical:
                        {
                            memoryCategoryName = Strings.Get(107303747);
                            break;
                        }
                    case MemoryCategory.Virtual:
                        {
                            memoryCategoryName = Strings.Get(107303726);
                            break;
                        }
                }
            }
            catch (Exception) { }

            return memoryCategoryName;
        }

        /// <summary>
        /// Negative amounts become 0, e.g. -256 becomes 0. There is no upper bound, and NaN passes
        /// through.
        /// </summary>
        private double ApplyDataRule(double data)
        {
            if (data < 0) { return 0; }

            return data;
        }
    }
}
