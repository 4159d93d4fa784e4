/*
 * Holds one power plan's display values for a setting, for AC and DC, plus whether the plan is a
 * system plan. Values are set only by the constructor, and the system-plan text is looked up on
 * every read.
 */
using SmartAssembly.StringsEncoding;

namespace MelneZo.QuickCPU.Model.Power
{
    public class PowerPlanSettingValues
    {
        public string PowerPlanName { get; private set; }
        public string ValueAcPluggedIn { get; private set; }
        public string ValueDcOnBattery { get; private set; }
        public bool IsSystemPowerPlan { get; private set; }

        /// <summary>
        /// Picks one of two texts through Strings.Get based on IsSystemPowerPlan, so the display
        /// follows the flag set at construction.
        /// </summary>
        public string SystemPowerPlan
        {
            get
            {
                if (IsSystemPowerPlan)
                {
                    return Strings.Get(107393481);
                }
                else
                {
                    return Strings.Get(107393486);
                }
            }
        }

        public PowerPlanSettingValues(string powerPlanName, string valueAcPluggedIn, string valueDcOnBattery, bool systemPowerPlan)
        {
            PowerPlanName = powerPlanName;
            ValueAcPluggedIn = valueAcPluggedIn;
            ValueDcOnBattery = valueDcOnBattery;
            IsSystemPowerPlan = systemPowerPlan;
        }
    }
}
