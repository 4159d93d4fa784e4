/*
 * Event payload carrying the CPU temperature as text, not a number, so handlers receive it already
 * formatted.
 */
using System;

namespace MelneZo.QuickCPU.Model.Event
{
    internal class SensorDataChangedEventArgs : EventArgs
    {
        private string _cpuTemperature;

        public SensorDataChangedEventArgs(string cpuTemperature)
        {
            _cpuTemperature = cpuTemperature;
        }

        public string CpuTemperature
        {
            get { return _cpuTemperature; }
        }
    }
}
