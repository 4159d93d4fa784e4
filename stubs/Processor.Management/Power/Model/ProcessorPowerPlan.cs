// Stand-in for the hardware library (Processor.Management): the standard Windows power scheme ids.
using System;

namespace Processor.Management.Power.Model
{
    public static class ProcessorPowerPlan
    {
        public static readonly Guid BalancedPowerPlanId = new Guid("381b4222-f694-41f0-9685-ff5bb260df2e");
        public static readonly Guid HighPerformancePowerPlanId = new Guid("8c5e7fda-e8bf-4a96-9a85-a6e23a8c635c");
        public static readonly Guid PowerSaverPowerPlanId = new Guid("a1841308-3541-4fab-bc81-f71556f20b4a");

        // Windows applies power modes on top of Balanced and of plans made from it, not on High performance or Power saver.
        public static bool IsCompatibleWithPowerMode(Guid powerPlanId)
        {
            return powerPlanId != Guid.Empty && powerPlanId != HighPerformancePowerPlanId && powerPlanId != PowerSaverPowerPlanId;
        }
    }
}
