namespace MelneZo.QuickCPU.Resources
{
    /// <summary>
    /// Texts of the sensor tree (UcSensorTreeList).
    /// </summary>
    internal static class Strings
    {
        public static string UI_SensorTree_CPU_Default_Label_String => "Processor";

        public static string UI_SensorTree_Device_CPU_String => "{0}";

        public static string UI_SensorTree_Device_Label_Unknown => "Unknown device";

        public static string Ui_SensorTree_Machine_Node_DefaultValue_String => "Computer";

        public static string UI_SensorTree_Sensor_Label_BatteryCapacity => "Battery Capacity";

        public static string UI_SensorTree_Sensor_Label_C_State => "C-States";

        public static string UI_SensorTree_Sensor_Label_Clock => "Clocks";

        public static string UI_SensorTree_Sensor_Label_Control => "Controls";

        public static string UI_SensorTree_Sensor_Label_Control_Linear => "Controls (Linear)";

        public static string UI_SensorTree_Sensor_Label_Control_Logarithmic => "Controls (Logarithmic)";

        public static string UI_SensorTree_Sensor_Label_Current => "Currents";

        public static string UI_SensorTree_Sensor_Label_Data => "Data";

        public static string UI_SensorTree_Sensor_Label_Decibel => "Noise (dB)";

        public static string UI_SensorTree_Sensor_Label_Decibel_A => "Noise (dBA)";

        public static string UI_SensorTree_Sensor_Label_Factor => "Factors";

        public static string UI_SensorTree_Sensor_Label_Fan => "Fans";

        public static string UI_SensorTree_Sensor_Label_FanController => "Fan Controllers";

        public static string UI_SensorTree_Sensor_Label_Fixed_MTRR => "Fixed MTRRs";

        public static string UI_SensorTree_Sensor_Label_Frequency => "Frequencies";

        public static string UI_SensorTree_Sensor_Label_Frequency_PLL => "Frequencies (PLL)";

        public static string UI_SensorTree_Sensor_Label_Invalid_State => "Invalid States";

        public static string UI_SensorTree_Sensor_Label_Load => "Load";

        public static string UI_SensorTree_Sensor_Label_Multiplier => "Ratios";

        public static string UI_SensorTree_Sensor_Label_PWM_Speed => "Duty Cycles";

        public static string UI_SensorTree_Sensor_Label_P_State => "P-States";

        public static string UI_SensorTree_Sensor_Label_Power => "Power";

        public static string UI_SensorTree_Sensor_Label_Ratio_PLL => "Ratios (PLL)";

        public static string UI_SensorTree_Sensor_Label_Temperature => "Temperatures";

        public static string UI_SensorTree_Sensor_Label_Time => "Times";

        public static string UI_SensorTree_Sensor_Label_Time_Ms => "Times (ms)";

        public static string UI_SensorTree_Sensor_Label_Time_Ns => "Times (ns)";

        public static string UI_SensorTree_Sensor_Label_Time_Us => "Times (us)";

        public static string UI_SensorTree_Sensor_Label_Variable_MTRR => "Variable MTRRs";

        public static string UI_SensorTree_Sensor_Label_Voltage => "Voltages";

        public static string UI_SensorTree_Sensor_Label_WattHour => "Energy (Wh)";

        public static string UI_SensorTree_Exception_Device_FormattedString => "No sensor, or an invalid device id: {0}.";

        public static string UI_SensorTree_Verbose_Log_DebugInfo_String => "Sensor tree: {0}";

        public static string UI_SensorTree_Verbose_Logging_Query_Exception => "Querying the machine data for the sensor tree failed.";

        public static string UI_SensorTree_Debug_Log_Error_HybridArchProf_FormattedString => "Sensor tree: arranging the hybrid cores of the {0} sensors failed.";

        public static string UI_SensorTree_Debug_Log_Error_MinMaxAvgDataReset => "Sensor tree: resetting the minimum, maximum and average values failed.";

        public static string Ui_SensorTree_Debug_Log_Debug_ExitDialogShowExceptionString => "Sensor tree: the error report could not be shown.";

        public static string Ui_SensorTree_Debug_Log_Error_LoadDialogInitException => "Sensor tree: loading the sensors failed.";

        public static string UI_Reporting_Error_Log_Exporting_PData_FormattedString => "Exporting the sensor data to {0} failed.";
    }
}
