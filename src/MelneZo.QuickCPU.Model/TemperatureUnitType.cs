namespace MelneZo.QuickCPU.Model
{
    /// <summary>
    /// Unit in which temperatures are shown.
    /// </summary>
    public enum TemperatureUnitType
    {
        None,
        Celsius,
        Fahrenheit
    }
}
