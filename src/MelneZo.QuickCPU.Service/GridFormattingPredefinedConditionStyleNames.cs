namespace MelneZo.QuickCPU.Service
{
    /// <summary>
    /// Names of the grid's predefined conditional-formatting appearances.
    /// </summary>
    public static class GridFormattingPredefinedConditionStyleNames
    {
        public const string LightGreen = "Green Fill";
    }
}
