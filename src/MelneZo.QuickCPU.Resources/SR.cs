namespace MelneZo.QuickCPU.Resources
{
    /// <summary>
    /// Texts of the sensor tree's machine and processor nodes and its load error.
    /// </summary>
    internal static class SR
    {
        public static string Ui_SensorTree_Machine_Node_String => "{0}";

        public static string Ui_SensorTree_Machine_Node_DefaultValue_String => "Computer";

        public static string Ui_SensorTree_Machine_Group_Node_String => "{0} {1}";

        public static string Ui_SensorTree_CPU_Default_Label_String => "Processor";

        public static string Ui_SensorTree_Debug_Log_Error_LoadDialogInitException => "The sensor tree could not be loaded.";
    }
}
