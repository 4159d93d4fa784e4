using DevExpress.XtraLayout;
using Processor.Management.Model.Sensors;
using System.Windows.Forms;

namespace MelneZo.QuickCPU.Service
{
    /// <summary>
    /// Helpers shared by the pages: value format strings per sensor type and layout item states.
    /// </summary>
    public partial class ApplicationControlService
    {
        /// <summary>
        /// Shows or hides a control hosted in a layout; the layout is redrawn unless told otherwise.
        /// </summary>
        public static void SetLayoutControlItemContentVisibilityState(LayoutControl layout, Control control, bool visible, bool refreshLayout = true)
        {
            if (layout == null || control == null)
            {
                return;
            }

            control.Visible = visible;

            if (refreshLayout)
            {
                layout.Refresh();
            }
        }

        /// <summary>
        /// Crosshair/axis pattern for a chart value ({V} is the point value).
        /// </summary>
        public string GetChartValueFormatStringBySensorType(SensorType sensorType, SensorValueFormattingType formattingType = SensorValueFormattingType.NoFormat)
        {
            return "{V:0.##} " + GetUnit(sensorType, formattingType);
        }

        /// <summary>
        /// Display format for a grid cell holding a sensor value ({0} is the value).
        /// </summary>
        public string GetGridValueFormatStringBySensorType(SensorType sensorType, SensorValueFormattingType formattingType)
        {
            return "{0:0.#} " + GetUnit(sensorType, formattingType);
        }

        private static string GetUnit(SensorType sensorType, SensorValueFormattingType formattingType)
        {
            switch (sensorType)
            {
                case SensorType.Temperature:
                case SensorType.TemperatureDistance:
                    return formattingType == SensorValueFormattingType.Fahrenheit ? "°F" : "°C";
                case SensorType.Load:
                    return "%";
                case SensorType.Clock:
                    return "MHz";
                case SensorType.Power:
                    return "W";
                case SensorType.Voltage:
                    return "V";
                case SensorType.Multiplier:
                    return "x";
                case SensorType.SystemMemoryInformation:
                    return "GB";
                default:
                    return string.Empty;
            }
        }
    }
}
