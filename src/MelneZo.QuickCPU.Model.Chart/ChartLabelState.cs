namespace MelneZo.QuickCPU.Model.Chart
{
    /// <summary>
    /// How the value labels of a bar chart's series are shown.
    /// </summary>
    public enum ChartLabelState
    {
        None,
        Horizontal,
        VerticalBottomToTop,
        VerticatTopToBottom,
        Hidden = None
    }
}
