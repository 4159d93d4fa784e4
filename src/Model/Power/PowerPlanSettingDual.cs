/*
 * Describes one power setting as it appears in two power plans, primary and secondary, with raw AC
 * and DC values and their display names for each. Callers fill the public setters, and the two
 * existence flags decide which plan's names the combined AC and DC name properties show. The match
 * methods compare only the raw uint values.
 */
using System;
using SmartAssembly.StringsEncoding;

namespace MelneZo.QuickCPU.Model.Power
{
    public class PowerPlanSettingDual
    {
        public Guid SubGroupID { get; set; }
        public string SubGroupName { get; set; }
        public string SubGroupNameString { get; set; }
        public Guid PowerSettingId { get; set; }
        public string SettingName { get; set; }
        public string SettingDescription { get; set; }
        /// <summary>
        /// Computed on every read from the existence flags and per-plan names, so they follow later
        /// changes to those setters.
        /// </summary>
        public string CurrentValueAcName { get { return GetCurrentValueAcName(); } }
        public string CurrentValueDcName { get { return GetCurrentValueDcName(); } }

        public bool SettingExistsInPrimary { get; set; }
        public bool SettingExistsInSecondary { get; set; }
        public uint CurrentValueAcPrimary { get; set; }
        public uint CurrentValueDcPrimary { get; set; }
        public string CurrentValueAcNamePrimary { get; set; }
        public string CurrentValueDcNamePrimary { get; set; }
        public uint CurrentValueAcSecondary { get; set; }
        public uint CurrentValueDcSecondary { get; set; }
        public string CurrentValueAcNameSecondary { get; set; }
        public string CurrentValueDcNameSecondary { get; set; }

        public PowerPlanSettingDual() { }

        /// <summary>
        /// Primary wins whenever it exists: if both exist, the primary name is returned; if only
        /// the secondary exists, the secondary name is returned; if neither exists, the result is
        /// empty. A name that was never set is returned as null, not empty.
        /// </summary>
        private string GetCurrentValueAcName()
        {
            if (SettingExistsInPrimary)
            {
                return CurrentValueAcNamePrimary;
            }
            else if (SettingExistsInSecondary)
            {
                return CurrentValueAcNameSecondary;
            }

            return string.Empty;
        }

        /// <summary>
        /// Same precedence as the AC case, applied to the DC names.
        /// </summary>
        private string GetCurrentValueDcName()
        {
            if (SettingExistsInPrimary)
            {
                return CurrentValueDcNamePrimary;
            }
            else if (SettingExistsInSecondary)
            {
                return CurrentValueDcNameSecondary;
            }

            return string.Empty;
        }

        /// <summary>
        /// True only when both the AC pair and the DC pair are equal, e.g. AC 1/1 with DC 0/2 gives
        /// false. The existence flags are not consulted, so values left at the default 0 compare as
        /// equal.
        /// </summary>
        public bool DualValuesMatch()
        {
            if (CurrentValueAcPrimary == CurrentValueAcSecondary
                && CurrentValueDcPrimary == CurrentValueDcSecondary)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Compares only the AC values; the DC values and existence flags are ignored.
        /// </summary>
        public bool AcValuesMatch()
        {
            if (CurrentValueAcPrimary == CurrentValueAcSecondary)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Compares only the DC values; the AC values and existence flags are ignored.
        /// </summary>
        public bool DcValuesMatch()
        {
            if (CurrentValueDcPrimary == CurrentValueDcSecondary)
            {
                return true;
            }
            return false;
        }


    }
}
