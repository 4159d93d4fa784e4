/*
 * Event payload that carries idle-state monitor settings unchanged to handlers; the settings
 * object is shared by reference, not copied.
 */
using MelneZo.QuickCPU.Model.Settings;
using System;

namespace MelneZo.QuickCPU.Model.Event
{
    internal class IddleStateMonitorEventArgs : EventArgs
    {
        private IddleStateMonitorSettings _settings;

        public IddleStateMonitorSettings Settings
        {
            get { return _settings; }
        }

        public IddleStateMonitorEventArgs(IddleStateMonitorSettings settings)
        {
            _settings = settings;
        }
    }
}
