// Stand-in for the hardware library (Processor.Management): names of the main window's page controls and a log text.
namespace Processor.Management.Cpu.Intel.Constant
{
    public static class Constants
    {
        public const string NavigationFramePageMonitorControlName = "ucSensorTreeAll";
        public const string NavigationFramePageChartControlName = "ucDataCharts";
        public const string NavigationFramePageAppSettingControlName = "ucApplicationSettings";
        public const string PlugInCollectionControlGetFPageControlError = "Error while getting the control of a navigation frame page.";
    }
}
