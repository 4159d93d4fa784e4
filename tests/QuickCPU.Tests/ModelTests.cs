using System;
using MelneZo.QuickCPU.Model;
using MelneZo.QuickCPU.Model.Chart;
using MelneZo.QuickCPU.Model.Settings;
using MelneZo.QuickCPU.Service.Message;
using Processor.Management.Model.Sensors;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QuickCPU.Tests
{
    public class ModelTests
    {
        [Fact]
        public void ChartCoreDataClampsNegativeValuesAndWorkload()
        {
            var data = new ChartCoreData(1, -5, 60, 4200, -1, 30, 140, SensorAttributeType.PCore);

            Assert.Equal(0, data.Utilization);
            Assert.Equal(0, data.Power);
            Assert.Equal(4200, data.Clock);
            Assert.Equal(100, data.WorkloadPercent);
            Assert.Equal(0, new ChartCoreData(1, 1, 1, 1, 1, 1, -3).WorkloadPercent);
        }

        [Fact]
        public void ChartHybridCoreDataDescribesItsUnitByCoreKind()
        {
            var performance = new ChartHybridCoreData(SensorAttributeType.PCore, 40);
            var efficient = new ChartHybridCoreData(SensorAttributeType.ECore, 60);

            Assert.NotEqual(performance.WorkloadUnitDescription, efficient.WorkloadUnitDescription);
            Assert.Throws<ArgumentException>(() => new ChartHybridCoreData(SensorAttributeType.Core, 10).WorkloadUnitDescription);
        }

        [Fact]
        public void MemoryCategoryDataKeepsFiguresAndNamesItsCategory()
        {
            var physical = new ChartMemoryCategoryDistributionData(MemoryCategory.Physical, 16, -2, 12, 3);
            var virtualMemory = new ChartMemoryCategoryDistributionData(MemoryCategory.Virtual, 32, 10, 22, 0);

            Assert.Equal(new[] { 16d, 0, 12, 3 }, new[] { physical.Total, physical.Available, physical.Used, physical.Cached });
            Assert.NotEqual(physical.MemoryCategoryName, virtualMemory.MemoryCategoryName);
            Assert.NotEqual(physical.MemoryTotalDescription, virtualMemory.MemoryTotalDescription);
        }

        [Fact]
        public void MemoryCleanupSettingsDefaultIsValidAndResetRepairsInvalidValues()
        {
            var settings = new GetMemoryAutoCleanupSettingsResponse().MemoryCleanupSettings;
            Assert.True(settings.IsValid());
            Assert.False(settings.MemoryAutoCleanupEnabled);

            var broken = new MemoryCleanupSettings(true, true, false, true, MemoryAutoCleanupType.Undefined, 0, 0);
            Assert.False(broken.IsValid());
            broken.ResetAutoCleanupValuesToDefault();
            Assert.True(broken.IsValid());
            Assert.Equal(settings.AutoCleanupType, broken.AutoCleanupType);
            Assert.Equal(settings.AutoCleanupAfterUsageIsAbove, broken.AutoCleanupAfterUsageIsAbove);
        }
    }
}
