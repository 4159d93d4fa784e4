using System;
using Processor.Management.Model.Settings;

namespace MelneZo.QuickCPU.Model.Event
{
    /// <summary>
    /// Event payload giving a domain type and whether monitoring for it is enabled. Both values are
    /// set once by the constructor and exposed read-only.
    /// </summary>
    internal class DomainSettingMonitorStatusEventArgs : EventArgs
    {
        private SettingDomainType _domainType;
        private bool _isEnabled;

        public SettingDomainType DomainType
        {
            get { return _domainType; }
        }

        public bool IsEnabled
        {
            get { return _isEnabled; }
        }

        public DomainSettingMonitorStatusEventArgs(SettingDomainType domainType, bool isEnabled)
        {
            _domainType = domainType;
            _isEnabled = isEnabled;
        }
    }
}
