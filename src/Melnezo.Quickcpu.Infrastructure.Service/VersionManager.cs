namespace Melnezo.Quickcpu.Infrastructure.Service
{
    /// <summary>
    /// The application's version, from its assembly.
    /// </summary>
    public class VersionManager
    {
        public string GetApplicationVersionString()
        {
            return typeof(VersionManager).Assembly.GetName().Version.ToString();
        }
    }
}
