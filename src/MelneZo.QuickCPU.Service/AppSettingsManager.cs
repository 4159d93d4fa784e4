using System;
using System.ComponentModel;
using System.Net;
using Microsoft.Win32;

namespace MelneZo.QuickCPU.Service
{
    /// <summary>
    /// The application's settings, kept in the registry under HKCU. Every property reads or writes the store.
    /// </summary>
    internal class AppSettingsManager
    {
        internal const string SettingsKeyPath = @"Software\MelneZo\QuickCPU\Settings";

        // Start, window and tray
        public bool StartAppOnSystemStartup { get => Read(nameof(StartAppOnSystemStartup), false); set => Write(nameof(StartAppOnSystemStartup), value); }
        public bool StartupOnSystemTray { get => Read(nameof(StartupOnSystemTray), false); set => Write(nameof(StartupOnSystemTray), value); }
        public bool MinimizeToSystemTray { get => Read(nameof(MinimizeToSystemTray), false); set => Write(nameof(MinimizeToSystemTray), value); }
        public bool MinimizeToSystemTrayWhenClosing { get => Read(nameof(MinimizeToSystemTrayWhenClosing), false); set => Write(nameof(MinimizeToSystemTrayWhenClosing), value); }
        public bool AllowMultipleApplicationInstances { get => Read(nameof(AllowMultipleApplicationInstances), false); set => Write(nameof(AllowMultipleApplicationInstances), value); }
        public bool AlwaysOnTop { get => Read(nameof(AlwaysOnTop), false); set => Write(nameof(AlwaysOnTop), value); }
        public bool TemperatureUnitFahrenheit { get => Read(nameof(TemperatureUnitFahrenheit), false); set => Write(nameof(TemperatureUnitFahrenheit), value); }
        public bool VerboseLoggingEnabled { get => Read(nameof(VerboseLoggingEnabled), false); set => Write(nameof(VerboseLoggingEnabled), value); }
        public bool PanelSaveLayoutOnApplicationExit { get => Read(nameof(PanelSaveLayoutOnApplicationExit), true); set => Write(nameof(PanelSaveLayoutOnApplicationExit), value); }
        public string ApplicationPaletteName { get => Read<string>(nameof(ApplicationPaletteName), null); set => Write(nameof(ApplicationPaletteName), value); }
        public int? MainFormHeight { get => Read<int?>(nameof(MainFormHeight), null); set => Write(nameof(MainFormHeight), value); }
        public int? MainFormWidth { get => Read<int?>(nameof(MainFormWidth), null); set => Write(nameof(MainFormWidth), value); }
        public int? MainFormLocationX { get => Read<int?>(nameof(MainFormLocationX), null); set => Write(nameof(MainFormLocationX), value); }
        public int? MainFormLocationY { get => Read<int?>(nameof(MainFormLocationY), null); set => Write(nameof(MainFormLocationY), value); }
        public bool SysTrayNotificationEnabled { get => Read(nameof(SysTrayNotificationEnabled), true); set => Write(nameof(SysTrayNotificationEnabled), value); }
        public bool SysTrayNotificationAppearanceReasonLeftClick { get => Read(nameof(SysTrayNotificationAppearanceReasonLeftClick), true); set => Write(nameof(SysTrayNotificationAppearanceReasonLeftClick), value); }
        public int? SysTrayNotificationWindowHideDelay { get => Read<int?>(nameof(SysTrayNotificationWindowHideDelay), null); set => Write(nameof(SysTrayNotificationWindowHideDelay), value); }
        public bool SysTrayNotificationMemoryUsageInPercent { get => Read(nameof(SysTrayNotificationMemoryUsageInPercent), false); set => Write(nameof(SysTrayNotificationMemoryUsageInPercent), value); }
        public bool SysTrayNotificationShowCleanMemoryButton { get => Read(nameof(SysTrayNotificationShowCleanMemoryButton), true); set => Write(nameof(SysTrayNotificationShowCleanMemoryButton), value); }
        public bool SysTrayNotificationShowMemoryInformation { get => Read(nameof(SysTrayNotificationShowMemoryInformation), true); set => Write(nameof(SysTrayNotificationShowMemoryInformation), value); }
        public bool SysTrayNotificationShowGpuInformation { get => Read(nameof(SysTrayNotificationShowGpuInformation), true); set => Write(nameof(SysTrayNotificationShowGpuInformation), value); }
        public bool SysTrayNotificationShowPowerSensors { get => Read(nameof(SysTrayNotificationShowPowerSensors), true); set => Write(nameof(SysTrayNotificationShowPowerSensors), value); }
        public bool SysTrayNotificationShowTjMaxDistanceSensors { get => Read(nameof(SysTrayNotificationShowTjMaxDistanceSensors), false); set => Write(nameof(SysTrayNotificationShowTjMaxDistanceSensors), value); }
        public int SystemTrayNotificationXoffset { get => Read(nameof(SystemTrayNotificationXoffset), 0); set => Write(nameof(SystemTrayNotificationXoffset), value); }
        public int SystemTrayNotificationYoffset { get => Read(nameof(SystemTrayNotificationYoffset), 0); set => Write(nameof(SystemTrayNotificationYoffset), value); }

        // Charts, grids and panels
        public int? RealTimeChartRangeInMinutes { get => Read<int?>(nameof(RealTimeChartRangeInMinutes), null); set => Write(nameof(RealTimeChartRangeInMinutes), value); }
        public int? SensorAverageValueTimeRangeInMinutes { get => Read<int?>(nameof(SensorAverageValueTimeRangeInMinutes), null); set => Write(nameof(SensorAverageValueTimeRangeInMinutes), value); }
        public int? ProcessorTemperatureRangeLow { get => Read<int?>(nameof(ProcessorTemperatureRangeLow), null); set => Write(nameof(ProcessorTemperatureRangeLow), value); }
        public int? ProcessorTemperatureRangeHigh { get => Read<int?>(nameof(ProcessorTemperatureRangeHigh), null); set => Write(nameof(ProcessorTemperatureRangeHigh), value); }
        public int? CoreParkingPanelSplitterLocationY { get => Read<int?>(nameof(CoreParkingPanelSplitterLocationY), null); set => Write(nameof(CoreParkingPanelSplitterLocationY), value); }
        public int GridDataBarRulePredefinedNameCoresEnabled { get => Read(nameof(GridDataBarRulePredefinedNameCoresEnabled), 0); set => Write(nameof(GridDataBarRulePredefinedNameCoresEnabled), value); }
        public int GridDataBarRulePredefinedNameCoresParked { get => Read(nameof(GridDataBarRulePredefinedNameCoresParked), 0); set => Write(nameof(GridDataBarRulePredefinedNameCoresParked), value); }
        public int SensorViewRealtimeGridColumnDataBarColorForTemperature { get => Read(nameof(SensorViewRealtimeGridColumnDataBarColorForTemperature), 0); set => Write(nameof(SensorViewRealtimeGridColumnDataBarColorForTemperature), value); }
        public int SensorViewRealtimeGridColumnDataBarColorForLoad { get => Read(nameof(SensorViewRealtimeGridColumnDataBarColorForLoad), 0); set => Write(nameof(SensorViewRealtimeGridColumnDataBarColorForLoad), value); }
        public int SensorViewRealtimeGridColumnDataBarColorForClock { get => Read(nameof(SensorViewRealtimeGridColumnDataBarColorForClock), 0); set => Write(nameof(SensorViewRealtimeGridColumnDataBarColorForClock), value); }
        public int SensorViewRealtimeGridColumnDataBarColorForPower { get => Read(nameof(SensorViewRealtimeGridColumnDataBarColorForPower), 0); set => Write(nameof(SensorViewRealtimeGridColumnDataBarColorForPower), value); }
        public int SensorViewAvgGridColumnDataBarColorForTemperature { get => Read(nameof(SensorViewAvgGridColumnDataBarColorForTemperature), 0); set => Write(nameof(SensorViewAvgGridColumnDataBarColorForTemperature), value); }
        public int SensorViewAvgGridColumnDataBarColorForLoad { get => Read(nameof(SensorViewAvgGridColumnDataBarColorForLoad), 0); set => Write(nameof(SensorViewAvgGridColumnDataBarColorForLoad), value); }
        public int SensorViewAvgGridColumnDataBarColorForClock { get => Read(nameof(SensorViewAvgGridColumnDataBarColorForClock), 0); set => Write(nameof(SensorViewAvgGridColumnDataBarColorForClock), value); }
        public int SensorViewAvgGridColumnDataBarColorForPower { get => Read(nameof(SensorViewAvgGridColumnDataBarColorForPower), 0); set => Write(nameof(SensorViewAvgGridColumnDataBarColorForPower), value); }

        // Power plans
        public bool ShowVisiblePowerPlansOnly { get => Read(nameof(ShowVisiblePowerPlansOnly), false); set => Write(nameof(ShowVisiblePowerPlansOnly), value); }
        public bool HwpActivateQuickCpuPowerPlan { get => Read(nameof(HwpActivateQuickCpuPowerPlan), true); set => Write(nameof(HwpActivateQuickCpuPowerPlan), value); }
        public bool PerformanceProfileTypeConfigureQcPlanOnApply { get => Read(nameof(PerformanceProfileTypeConfigureQcPlanOnApply), false); set => Write(nameof(PerformanceProfileTypeConfigureQcPlanOnApply), value); }

        // Memory auto-cleanup and idle-state monitor
        public bool MemoryAutoCleanupEnabled { get => Read(nameof(MemoryAutoCleanupEnabled), false); set => Write(nameof(MemoryAutoCleanupEnabled), value); }
        public bool MemoryAutoCleanupWorkingSet { get => Read(nameof(MemoryAutoCleanupWorkingSet), true); set => Write(nameof(MemoryAutoCleanupWorkingSet), value); }
        public bool MemoryAutoCleanupSystemCache { get => Read(nameof(MemoryAutoCleanupSystemCache), true); set => Write(nameof(MemoryAutoCleanupSystemCache), value); }
        public bool MemoryAutoCleanupStandbyList { get => Read(nameof(MemoryAutoCleanupStandbyList), true); set => Write(nameof(MemoryAutoCleanupStandbyList), value); }
        public int MemoryAutoCleanupType { get => Read(nameof(MemoryAutoCleanupType), (int)Model.MemoryAutoCleanupType.MemoryUsageCapacity); set => Write(nameof(MemoryAutoCleanupType), value); }
        public int? MemoryAutoCleanupAfterUsageCapacityAbove { get => Read<int?>(nameof(MemoryAutoCleanupAfterUsageCapacityAbove), null); set => Write(nameof(MemoryAutoCleanupAfterUsageCapacityAbove), value); }
        public int? MemoryAutoCleanupAfterTimeInterval { get => Read<int?>(nameof(MemoryAutoCleanupAfterTimeInterval), null); set => Write(nameof(MemoryAutoCleanupAfterTimeInterval), value); }
        public bool IddleStateMonitorEnanbled { get => Read(nameof(IddleStateMonitorEnanbled), false); set => Write(nameof(IddleStateMonitorEnanbled), value); }
        public int? IddleStatePowerPlanSwitchInSeconds { get => Read<int?>(nameof(IddleStatePowerPlanSwitchInSeconds), null); set => Write(nameof(IddleStatePowerPlanSwitchInSeconds), value); }
        public Guid? PowerPlanIdForIddleState { get => Read<Guid?>(nameof(PowerPlanIdForIddleState), null); set => Write(nameof(PowerPlanIdForIddleState), value); }
        public bool LogIddleStateMonitorEvents { get => Read(nameof(LogIddleStateMonitorEvents), false); set => Write(nameof(LogIddleStateMonitorEvents), value); }

        // Sensor averages sent with the update check
        public double? ProcessorTimeFrameForDistributionValues { get => Read<double?>(nameof(ProcessorTimeFrameForDistributionValues), null); set => Write(nameof(ProcessorTimeFrameForDistributionValues), value); }
        public double? ProcessorTemperaturePackageValueAvg { get => Read<double?>(nameof(ProcessorTemperaturePackageValueAvg), null); set => Write(nameof(ProcessorTemperaturePackageValueAvg), value); }
        public double? ProcessorUtilizationPackageValueAvg { get => Read<double?>(nameof(ProcessorUtilizationPackageValueAvg), null); set => Write(nameof(ProcessorUtilizationPackageValueAvg), value); }
        public double? ProcessorClockPackageValueAvg { get => Read<double?>(nameof(ProcessorClockPackageValueAvg), null); set => Write(nameof(ProcessorClockPackageValueAvg), value); }
        public double? ProcessorPowerePackageValueAvg { get => Read<double?>(nameof(ProcessorPowerePackageValueAvg), null); set => Write(nameof(ProcessorPowerePackageValueAvg), value); }
        public double? ProcessorUtilizationPCoreValueAvg { get => Read<double?>(nameof(ProcessorUtilizationPCoreValueAvg), null); set => Write(nameof(ProcessorUtilizationPCoreValueAvg), value); }
        public double? ProcessorUtilizationECoreValueAvg { get => Read<double?>(nameof(ProcessorUtilizationECoreValueAvg), null); set => Write(nameof(ProcessorUtilizationECoreValueAvg), value); }
        public double? ProcessorClockPCoreValueAvg { get => Read<double?>(nameof(ProcessorClockPCoreValueAvg), null); set => Write(nameof(ProcessorClockPCoreValueAvg), value); }
        public double? ProcessorClockECoreValueAvg { get => Read<double?>(nameof(ProcessorClockECoreValueAvg), null); set => Write(nameof(ProcessorClockECoreValueAvg), value); }

        // Update check
        public string UpdateServerAddress { get => Read(nameof(UpdateServerAddress), "http://" + IPAddress.Loopback + ":8086/"); set => Write(nameof(UpdateServerAddress), value); }
        public string ApplicationInstallId { get => Read<string>(nameof(ApplicationInstallId), null); set => Write(nameof(ApplicationInstallId), value); }

        private static T Read<T>(string name, T defaultValue)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(SettingsKeyPath))
            {
                if (!(key?.GetValue(name) is string text))
                {
                    return defaultValue;
                }
                Type type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
                try
                {
                    return (T)TypeDescriptor.GetConverter(type).ConvertFromInvariantString(text);
                }
                catch (Exception ex) when (ex is FormatException || ex.InnerException is FormatException)
                {
                    return defaultValue;
                }
            }
        }

        private static void Write<T>(string name, T value)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(SettingsKeyPath))
            {
                if (value == null)
                {
                    key.DeleteValue(name, false);
                }
                else
                {
                    key.SetValue(name, TypeDescriptor.GetConverter(typeof(T)).ConvertToInvariantString(value));
                }
            }
        }
    }
}
