/*
 * Event payload that carries memory cleanup settings to handlers; the object is held by reference
 * and exposed under the MemoryAutoCleanSettings name.
 */
using MelneZo.QuickCPU.Model.Settings;
using System;

namespace MelneZo.QuickCPU.Model.Event
{
    internal class MemoryAutoCleanupEventArgs : EventArgs
    {
        private MemoryCleanupSettings _memSettings;

        public MemoryCleanupSettings MemoryAutoCleanSettings
        {
            get { return _memSettings; }
        }

        public MemoryAutoCleanupEventArgs(MemoryCleanupSettings settings)
        {
            _memSettings = settings;
        }
    }
}
