namespace MelneZo.QuickCPU.Service
{
    /// <summary>
    /// The main window keeps a field of this type; nothing in the application calls it.
    /// </summary>
    internal class ApplicationMetadataService
    {
    }

    /// <summary>
    /// The main window keeps a field of this type; nothing in the application calls it.
    /// </summary>
    internal class ApplicationIntegrityService
    {
    }
}
