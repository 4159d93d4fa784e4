/*
 * Event payload combining a chosen performance setting type with a flag saying whether to activate
 * the QC power plan. Both values are fixed at construction, so handlers see exactly what the
 * raiser passed.
 */
using MelneZo.QuickCPU.Model.Power;
using System;

namespace MelneZo.QuickCPU.Model.Event
{
    internal class PerformanceTypeEventArgs : EventArgs
    {
        private PerformanceSettingType _performanceType;
        private bool _activateQcPowerPlan;

        public PerformanceSettingType PerformanceType
        {
            get { return _performanceType; }
        }

        public bool ActivateQcPowerPlan
        {
            get { return _activateQcPowerPlan; }
        }

        public PerformanceTypeEventArgs(PerformanceSettingType performanceType, bool activateQcPowerPlan)
        {
            _performanceType = performanceType;
            _activateQcPowerPlan = activateQcPowerPlan;
        }
    }
}
