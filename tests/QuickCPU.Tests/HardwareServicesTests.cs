using System;
using System.IO;
using System.Linq;
using MelneZo.QuickCPU.Model.Power;
using MelneZo.QuickCPU.Properties;
using MelneZo.QuickCPU.Service;
using Melnezo.Quickcpu.Infrastructure.Model;
using Melnezo.Quickcpu.Infrastructure.Service;
using Processor.Management.Cpu.Intel.Service;
using Processor.Management.Cpu.Service;
using Processor.Management.Model.Sensors;
using Processor.Management.Model.Settings;
using Processor.Management.Power.Model;
using Processor.Management.Power.Service;
using Processor.Management.Simulation;
using Xunit;

namespace QuickCPU.Tests
{
    // Power schemes and registers are shared with other tests: these run on their own.
    [CollectionDefinition(nameof(HardwareServicesTests), DisableParallelization = true)]
    public class HardwareServicesCollection
    {
    }

    // Each test starts from the standard power schemes; the user's scheme file and QuickCPU plan id are put back afterwards.
    [Collection(nameof(HardwareServicesTests))]
    public class HardwareServicesTests : IDisposable
    {
        private static readonly string SchemesFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "MelneZo", "QuickCPU", "PowerSchemes.txt");
        private readonly RegistryManager _registry = new RegistryManager(ApplicationProductName.QuickCpu, true);
        private readonly string _schemesBackup;
        private readonly Guid _planIdBackup;

        public HardwareServicesTests()
        {
            _planIdBackup = _registry.GetApplicationPowerSchemeIdFromRegistryAsGuid();
            _schemesBackup = File.Exists(SchemesFile) ? File.ReadAllText(SchemesFile) : null;
            if (_schemesBackup != null)
            {
                File.Delete(SchemesFile);
            }
        }

        public void Dispose()
        {
            if (_schemesBackup != null)
            {
                File.WriteAllText(SchemesFile, _schemesBackup);
            }
            else if (File.Exists(SchemesFile))
            {
                File.Delete(SchemesFile);
            }
            _registry.SetApplicationPowerSchemeIdToRegistry(_planIdBackup);
        }

        [Theory]
        [InlineData(PerformanceSettingType.Minimum, 20, 5, 5, 95)]
        [InlineData(PerformanceSettingType.Auto, 100, 100, 65, 35)]
        [InlineData(PerformanceSettingType.Maximum, 100, 100, 100, 0)]
        public void PresetSetsTheFourProcessorIndexesOfTheActiveScheme(PerformanceSettingType preset, int coreParking, int frequencyScaling, int turboBoost, int energyPreference)
        {
            var manager = new ProcessorPowerManager();
            var service = new ApplicationPowerService();
            PowerStateType state = service.GetPowerState();
            PowerStateType other = state == PowerStateType.AC ? PowerStateType.DC : PowerStateType.AC;
            int otherCoreParking = manager.GetCpuCoreParkingIndex(other);

            service.SetCpuPowerSettingPerformanceType(preset, state);

            Assert.Equal(ProcessorPowerPlan.BalancedPowerPlanId, manager.GetActivePowerSchemeId());
            Assert.Equal(coreParking, manager.GetCpuCoreParkingIndex(state));
            Assert.Equal(frequencyScaling, manager.GetCpuFrequencyScalingIndex(state));
            Assert.Equal(turboBoost, manager.GetCpuTurboBoostIndex(state));
            Assert.Equal(energyPreference, manager.GetProcessorEnergyPerformancePreference(state));
            Assert.Equal(otherCoreParking, manager.GetCpuCoreParkingIndex(other));
        }

        [Fact]
        public void QuickCpuPowerPlanIsCreatedRegisteredActivatedAndThenReused()
        {
            _registry.SetApplicationPowerSchemeIdToRegistry(Guid.Empty);
            var manager = new ProcessorPowerManager();
            var service = new ApplicationPowerService();
            int schemeCount = manager.GetAllPowerSchemes().PowerSchemes.Count;

            var created = service.ConfigureQuickCpuPowerPlanLegacy();

            Assert.True(created.Success, created.Message);
            Assert.Equal(created.NewPowerPlanId, _registry.GetApplicationPowerSchemeIdFromRegistryAsGuid());
            Assert.Equal(created.NewPowerPlanId, manager.GetActivePowerSchemeId());
            Assert.Equal("QuickCPU Power Plan", manager.GetPowerSchemeById(created.NewPowerPlanId).Scheme.SchemeName);
            Assert.Equal(schemeCount + 1, manager.GetAllPowerSchemes().PowerSchemes.Count);

            manager.SetActiveSchemeG(ProcessorPowerPlan.BalancedPowerPlanId);
            var reused = service.ConfigureQuickCpuPowerPlanLegacy();

            Assert.True(reused.Success, reused.Message);
            Assert.Equal(created.NewPowerPlanId, reused.NewPowerPlanId);
            Assert.Equal(ProcessorPowerPlan.BalancedPowerPlanId, reused.OldPowerPlanId);
            Assert.Equal(created.NewPowerPlanId, manager.GetActivePowerSchemeId());
            Assert.Equal(schemeCount + 1, manager.GetAllPowerSchemes().PowerSchemes.Count);
        }

        [Fact]
        public void HwpRequestIsBuiltFromTheSpeedShiftDomain()
        {
            ISettingDomain domain = new IntelProcessorSettingsService().QuerySettingsForDomain(SettingDomainType.HWP).DomainData;
            SetValue(domain, SettingSubDomainType.SpeedShiftCore, SettingType.HWPMin, 8);
            SetValue(domain, SettingSubDomainType.SpeedShiftCore, SettingType.HWPMax, 40);
            SetValue(domain, SettingSubDomainType.SpeedShiftCore, SettingType.HWPDesired, 0);
            SetValue(domain, SettingSubDomainType.SpeedShiftCore, SettingType.HWPEPP, 64);
            var service = new ApplicationHardwareSettingService();

            var request = service.CreateIntelHwpMsrRequestFromDomain(domain, true, true);

            Assert.True(request.IsValid);
            Assert.Equal(new uint[] { 8, 40, 0, 64 }, new[] { request.MinimumPerformance, request.MaximumPerformance, request.DesiredPerformance, request.EnergyPerformancePreference });
            Assert.True(request.SaveValidBitsStatus);
            Assert.True(request.SaveEppStatus);
            Assert.Equal(128u, service.CreateIntelHwpMsrRequestFromDomain(domain, false, false).EnergyPerformancePreference);

            // A profile without an EPP setting keeps its HWP values and gets the default EPP.
            domain.GetSubdomain(SettingSubDomainType.SpeedShiftCore).Settings.RemoveAll(s => s.TypeOfSetting == SettingType.HWPEPP);
            var withoutEpp = service.CreateIntelHwpMsrRequestFromDomain(domain, true, true);
            Assert.True(withoutEpp.IsValid);
            Assert.Equal(128u, withoutEpp.EnergyPerformancePreference);
            Assert.False(withoutEpp.SaveEppStatus);

            SetValue(domain, SettingSubDomainType.SpeedShiftCore, SettingType.HWPMax, 300);
            Assert.False(service.CreateIntelHwpMsrRequestFromDomain(domain, true, true).IsValid);
        }

        [Fact]
        public void MonitorWritesHwpEnergyBiasAndPowerLimitsBackWhenTheyDriftedAndLeavesThemWhenEqual()
        {
            uint[] registers = { SimulatedProcessor.IA32_HWP_REQUEST, SimulatedProcessor.IA32_ENERGY_PERF_BIAS, SimulatedProcessor.MSR_PKG_POWER_LIMIT };
            ulong[][] saved = registers.Select(r => Enumerable.Range(0, SimulatedProcessor.LogicalProcessorCount).Select(cpu => SimulatedProcessor.ReadMsr(r, cpu)).ToArray()).ToArray();
            try
            {
                var settings = new IntelProcessorSettingsService();
                var hardware = new ApplicationHardwareSettingService();
                var monitor = new ApplicationMonitorService();
                var provider = new ProcessorInformationProvider();
                int last = SimulatedProcessor.LogicalProcessorCount - 1;

                ISettingDomain hwpDomain = settings.QuerySettingsForDomain(SettingDomainType.HWP).DomainData;
                SetValue(hwpDomain, SettingSubDomainType.SpeedShiftCore, SettingType.HWPMax, 30);
                var hwp = hardware.CreateIntelHwpMsrRequestFromDomain(hwpDomain, false, true);
                ISettingDomain generalDomain = settings.QuerySettingsForDomain(SettingDomainType.General).DomainData;
                SetValue(generalDomain, SettingSubDomainType.PepValue, SettingType.PepValue, 4);
                var pep = hardware.CreateIntelPepMsrRequestFromDomain(generalDomain);
                ISettingDomain tplDomain = settings.QuerySettingsForDomain(SettingDomainType.TplAndRatios).DomainData;
                SetValue(tplDomain, SettingSubDomainType.TurboPowerLimits, SettingType.PackagePowerLimitLong, 100);
                var tpl = hardware.CreateIntelTplMsrRequestFromDomain(tplDomain);
                Assert.True(hwp.IsValid && pep.IsValid && tpl.IsValid);

                // Drifted: written back.
                SimulatedProcessor.WriteMsr(SimulatedProcessor.IA32_HWP_REQUEST, 1UL | 50UL << 8 | 0x80UL << 24, -1);
                SimulatedProcessor.WriteMsr(SimulatedProcessor.IA32_ENERGY_PERF_BIAS, 6, -1);
                monitor.CompareAndSetHwpSettings(hwp);
                monitor.MonitorIntelPepSettings(pep, true, SimulatedProcessor.LogicalProcessorCount);
                monitor.MonitorIntelTplSettings(tpl);
                Assert.Equal(30u, provider.GetCpuHwrRequestData(last).MaximumPerformance);
                Assert.Equal(4u, provider.GetCpuPerformanceEnergyBiasForCore(last).CurrentValue);
                Assert.Equal(100.0, provider.GetCpuTurboBoostPackagePowerLimit().PackagePowerLimitLong);

                // Equal on what the monitor reads: nothing written, so the last thread's own values and a reserved power limit bit stay.
                ulong hwpLast = SimulatedProcessor.ReadMsr(SimulatedProcessor.IA32_HWP_REQUEST, last) & ~0xFF00UL | 45UL << 8;
                SimulatedProcessor.WriteMsr(SimulatedProcessor.IA32_HWP_REQUEST, hwpLast, last);
                SimulatedProcessor.WriteMsr(SimulatedProcessor.IA32_ENERGY_PERF_BIAS, 9, last);
                ulong powerLimit = SimulatedProcessor.ReadMsr(SimulatedProcessor.MSR_PKG_POWER_LIMIT, 0) | 1UL << 60;
                SimulatedProcessor.WriteMsr(SimulatedProcessor.MSR_PKG_POWER_LIMIT, powerLimit, -1);
                monitor.CompareAndSetHwpSettings(hwp);
                monitor.MonitorIntelPepSettings(pep, true, SimulatedProcessor.LogicalProcessorCount);
                monitor.MonitorIntelTplSettings(tpl);
                if (last > 0)
                {
                    Assert.Equal(hwpLast, SimulatedProcessor.ReadMsr(SimulatedProcessor.IA32_HWP_REQUEST, last));
                    Assert.Equal(9u, provider.GetCpuPerformanceEnergyBiasForCore(last).CurrentValue);
                }
                Assert.Equal(powerLimit, SimulatedProcessor.ReadMsr(SimulatedProcessor.MSR_PKG_POWER_LIMIT, 0));
            }
            finally
            {
                for (int r = 0; r < registers.Length; r++)
                {
                    for (int cpu = 0; cpu < saved[r].Length; cpu++)
                    {
                        SimulatedProcessor.WriteMsr(registers[r], saved[r][cpu], cpu);
                    }
                }
            }
        }

        [Fact]
        public void GpuBasicSensorsAreFoundByNameWithTheirValues()
        {
            var service = new ApplicationGpuService();

            var response = service.GetGpuAndBasicSensorAvailibility();

            Assert.True(response.Success, response.Message);
            Assert.True(response.IsGpuAvailable);
            Assert.Equal(1, response.NumberOfGpuDevices);
            Assert.True(response.IsCoreTemperatureSensorAvailable && response.IsHotSpotSensorAvailable && response.IsPowerSensorAvailable);
            Assert.True(response.IsClockCoreSensorAvailable && response.IsClockMemorySensorAvailable);
            Assert.True(response.IsCoreUtilizationSensorAvailable && response.IsFrameUtilizationSensorAvailable && response.IsVideoUtilizationSensorAvailable && response.IsMemoryUtilizationSensorAvailable);
            // The simulated card is an NVIDIA one: the core voltage sensor is read on ATI cards only.
            Assert.False(response.IsCoreVoltageSensorAvailable);

            var gpu = response.GpuDevice;
            ISensor coreClock = gpu.Sensors.Single(s => s.SensorType == SensorType.Clock && s.Name == Text.DeviceSensorGpuCoreClockSensorName);
            ISensor temperature = gpu.Sensors.Single(s => s.SensorType == SensorType.Temperature && s.Name == Text.DeviceSensorGpuCoreTemperatureSensorName);
            Assert.Equal(Math.Round((double)(coreClock.Value / 1000f), 2), service.GetCoreClockSensorValue(gpu));
            Assert.InRange(service.GetCoreClockSensorValue(gpu), 200, 2000);
            Assert.Equal(Math.Round((double)temperature.Value, 2), service.GetTemperatureSensorValue(gpu));
            Assert.InRange(service.GetCoreUtilizationSensorValue(gpu), 0, 100);
            Assert.InRange(service.GetHotSpotSensorValue(gpu), service.GetTemperatureSensorValue(gpu), 150);
            Assert.Equal(0.0, service.GetCoreVoltageSensorValue(gpu));
            service.CloseResources();
        }

        private static void SetValue(ISettingDomain domain, SettingSubDomainType subDomain, SettingType type, float value)
        {
            Assert.True(domain.SetSettingNewValue(domain.GetSubdomain(subDomain).Settings.Single(s => s.TypeOfSetting == type), value));
        }
    }
}
