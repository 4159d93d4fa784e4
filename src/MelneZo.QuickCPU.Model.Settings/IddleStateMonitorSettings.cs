using System;

namespace MelneZo.QuickCPU.Model.Settings
{
    /// <summary>
    /// Settings of the idle-state monitor: after how many idle seconds which power plan is activated.
    /// </summary>
    public class IddleStateMonitorSettings
    {
        public bool IddleStateMonitorEnabled { get; set; }
        public int? IddleStatePowerPlanSwitchSeconds { get; set; }
        public Guid? PowerPlanIdForIddleState { get; set; }
        public bool EnableLogging { get; set; }

        public IddleStateMonitorSettings(bool enabled, int? powerPlanSwitchSeconds, Guid? powerPlanIdForIddleState, bool enableLogging)
        {
            IddleStateMonitorEnabled = enabled;
            IddleStatePowerPlanSwitchSeconds = powerPlanSwitchSeconds;
            PowerPlanIdForIddleState = powerPlanIdForIddleState;
            EnableLogging = enableLogging;
        }

        public bool IsValid()
        {
            return IddleStatePowerPlanSwitchSeconds > 0
                && PowerPlanIdForIddleState.HasValue && PowerPlanIdForIddleState.Value != Guid.Empty;
        }

        public void Reset()
        {
            IddleStateMonitorEnabled = false;
            IddleStatePowerPlanSwitchSeconds = null;
            PowerPlanIdForIddleState = null;
            EnableLogging = false;
        }
    }
}
