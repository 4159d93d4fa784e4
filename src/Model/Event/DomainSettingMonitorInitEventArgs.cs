/*
 * Event payload pairing a settings domain with a flag saying whether to monitor it. Both are fixed
 * at construction, and a null domain is stored without a check.
 */
using System;
using Processor.Management.Model.Settings;

namespace MelneZo.QuickCPU.Model.Event
{
    internal class DomainSettingMonitorInitEventArgs : EventArgs
    {
        private ISettingDomain _settingDomain;
        private bool _monitorSettings;

        public ISettingDomain SettingDomain
        {
            get { return _settingDomain; }
        }

        public bool MonitorSettings
        {
            get { return _monitorSettings; }
        }

        public DomainSettingMonitorInitEventArgs(ISettingDomain settingDomain, bool monitorSettings)
        {
            _settingDomain = settingDomain;
            _monitorSettings = monitorSettings;
        }
    }
}
