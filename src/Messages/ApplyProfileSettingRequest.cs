/*
 * Packs a list of modified settings, a list of setting domain types and a power-plan flag into one
 * request that can't be changed after construction.
 */
using Processor.Management.Model.Settings;
using System.Collections.Generic;

namespace MelneZo.QuickCPU.Messages
{
    internal class ApplyProfileSettingRequest
    {
        private List<ISetting> _modifiedSettings;
        private List<SettingDomainType> _profileDomainList;
        private bool _applyQCPowerPlan;

        /// <summary>
        /// The lists are stored as references and not copied, so later changes the caller makes to
        /// them show through the getters; null lists are accepted and returned as null.
        /// </summary>
        internal ApplyProfileSettingRequest(
                            List<ISetting> modifiedSettings,
                            List<SettingDomainType> profileDomainList,
                            bool applyQCPowerPlan)
        {
            _modifiedSettings = modifiedSettings;
            _profileDomainList = profileDomainList;
            _applyQCPowerPlan = applyQCPowerPlan;
        }

        public List<ISetting> ModifiedSettings
        {
            get { return _modifiedSettings; }
        }

        public List<SettingDomainType> ProfileDomainList
        {
            get { return _profileDomainList; }
        }

        public bool ApplyQcPowerPlan
        {
            get { return _applyQCPowerPlan; }
        }
    }
}
