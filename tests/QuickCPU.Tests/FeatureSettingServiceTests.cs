using System;
using MelneZo.QuickCPU.Model;
using MelneZo.QuickCPU.Model.Settings;
using MelneZo.QuickCPU.Service;
using Xunit;

namespace QuickCPU.Tests
{
    public class FeatureSettingServiceTests
    {
        [Fact]
        public void MemoryAutoCleanupSettingsAreSavedAndReadBack()
        {
            var service = new ApplicationFeatureSettingService();
            var saved = service.GetMemoryAutoCleanupSettings().MemoryCleanupSettings;
            try
            {
                var settings = new MemoryCleanupSettings(true, false, true, false, MemoryAutoCleanupType.TimeInterval, 75, 15);
                Assert.True(service.SetMemoryAutoCleanupSettings(settings).Success);

                var read = new ApplicationFeatureSettingService().GetMemoryAutoCleanupSettings();

                Assert.True(read.Success);
                Assert.True(read.MemoryCleanupSettings.MemoryAutoCleanupEnabled);
                Assert.False(read.MemoryCleanupSettings.MemoryAutoCleanupWorkingSet);
                Assert.True(read.MemoryCleanupSettings.MemoryAutoCleanupSystemCache);
                Assert.False(read.MemoryCleanupSettings.MemoryAutoCleanupStandbyList);
                Assert.Equal(MemoryAutoCleanupType.TimeInterval, read.MemoryCleanupSettings.AutoCleanupType);
                Assert.Equal(settings.AutoCleanupAfterUsageIsAbove, read.MemoryCleanupSettings.AutoCleanupAfterUsageIsAbove);
                Assert.Equal(settings.AutoCleanupAfterTimeInterval, read.MemoryCleanupSettings.AutoCleanupAfterTimeInterval);
            }
            finally
            {
                service.SetMemoryAutoCleanupSettings(saved);
            }
        }

        [Fact]
        public void IdleStateMonitorSettingsAreSavedAndReadBack()
        {
            var service = new ApplicationFeatureSettingService();
            var saved = service.GetIddleStateMonitorSettings().Settings;
            try
            {
                Guid plan = Guid.NewGuid();
                Assert.True(service.SetIddleStateMonitorSettings(new IddleStateMonitorSettings(true, 120, plan, true)).Success);

                var read = new ApplicationFeatureSettingService().GetIddleStateMonitorSettings();

                Assert.True(read.Success);
                Assert.True(read.Settings.IddleStateMonitorEnabled);
                Assert.Equal(120, read.Settings.IddleStatePowerPlanSwitchSeconds);
                Assert.Equal(plan, read.Settings.PowerPlanIdForIddleState);
                Assert.True(read.Settings.EnableLogging);
            }
            finally
            {
                service.SetIddleStateMonitorSettings(saved);
            }
        }
    }
}
