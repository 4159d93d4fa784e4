using System;
using Processor.Management.Model.Settings;
using Processor.Management.Model.Settings.General.Container;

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
