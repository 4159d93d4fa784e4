using System.Collections.Generic;

namespace MelneZo.QuickCPU.Languages
{
    /// <summary>
    /// Texts of the chart controls, looked up by key; an unknown key returns the key itself.
    /// </summary>
    internal static class Strings
    {
        private static readonly Dictionary<string, string> _texts = new Dictionary<string, string>
        {
            { "cUcBarChartTemperatureDistribution_SeriesNameTemperatureDistribution", "Temperature" },
            { "cUcBarChartTemperatureDistribution_SeriesNameDistanceToTjMaxDistribution", "Distance to TjMax" }
        };

        public static string Get(string key)
        {
            return _texts.TryGetValue(key, out string text) ? text : key;
        }
    }
}
