/*
 * Carries a list of modified settings plus a set of boolean switches from the code that builds a
 * request to the code that applies it. The class is public, but its constructors and getters are
 * internal, so only this assembly can create or read a request. Each value is fixed at
 * construction. Which constructor is used decides whether the per-domain flags carry real values
 * or stay false.
 */
using MelneZo.QuickCPU.Model.Settings;
using System.Collections.Generic;

namespace MelneZo.QuickCPU.Messages
{
    public class ApplySettingsRequest
    {
        /// <summary>
        /// Kept as the caller's list reference, not a copy, so edits to that list after
        /// construction are visible here.
        /// </summary>
        private List<SettingData> _modifiedSettings;
        private bool _generalDomainSupported;
        private bool _tplAndRatiosDomainSupported;
        private bool _hwpDomainSupported;
        private bool _fivrDomainSupported;
        private bool _ignoreQcPowerPlan;
        private bool _customProfileSettings;
        private bool _setCurrentStateForMonitorControls;

        internal List<SettingData> ModifiedSettings
        {
            get { return _modifiedSettings; }
        }

        internal bool GeneralDomainSupported
        {
            get { return _generalDomainSupported; }
        }

        internal bool TplAndRatiosDomainSupported
        {
            get { return _tplAndRatiosDomainSupported; }
        }

        internal bool HwpDomainSupported
        {
            get { return _hwpDomainSupported; }
        }

        internal bool FivrDomainSupported
        {
            get { return _fivrDomainSupported; }
        }

        internal bool IgnoreQcPowerPlan
        {
            get { return _ignoreQcPowerPlan; }
        }

        internal bool IsCustomProfileSettings
        {
            get { return _customProfileSettings; }
        }

        internal bool SetCurrentStateForMonitorControls
        {
            get { return _setCurrentStateForMonitorControls; }
        }

        /// <summary>
        /// Full form: the caller states which of the four domains are supported and whether monitor
        /// controls should take the current state, along with the power-plan and custom-profile
        /// switches.
        /// </summary>
        internal ApplySettingsRequest(
                            List<SettingData> modifiedSettings,
                            bool generalDomainSupported,
                            bool tplAndRatiosDomainSupported,
                            bool hwpDomainSupported,
                            bool fivrDomainSupported,
                            bool ignoreQcPowerPlan,
                            bool customProfileSettings,
                            bool setCurrentStateForMonitorControls)
        {
            _modifiedSettings = modifiedSettings;
            _generalDomainSupported = generalDomainSupported;
            _tplAndRatiosDomainSupported = tplAndRatiosDomainSupported;
            _hwpDomainSupported = hwpDomainSupported;
            _fivrDomainSupported = fivrDomainSupported;
            _ignoreQcPowerPlan = ignoreQcPowerPlan;
            _customProfileSettings = customProfileSettings;
            _setCurrentStateForMonitorControls = setCurrentStateForMonitorControls;
        }

        /// <summary>
        /// Short form: only the settings list and two switches are set. The four domain flags and
        /// SetCurrentStateForMonitorControls keep the bool default false, so a reader of such a
        /// request sees every domain as unsupported.
        /// </summary>
        internal ApplySettingsRequest(List<SettingData> modifiedSettings,
                                      bool ignoreQcPowerPlan,
                                      bool customProfileSettings)
        {
            _modifiedSettings = modifiedSettings;
            _ignoreQcPowerPlan = ignoreQcPowerPlan;
            _customProfileSettings = customProfileSettings;
        }
    }
}
