namespace MelneZo.QuickCPU.Model.Settings
{
    /// <summary>
    /// A modified setting handed to an apply-settings request.
    /// </summary>
    public class SettingData
    {
    }
}
