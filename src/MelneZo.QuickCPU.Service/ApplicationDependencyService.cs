namespace MelneZo.QuickCPU.Service
{
    /// <summary>
    /// Checks and starts the Windows services the program depends on (the members live in the other parts of this class).
    /// </summary>
    public partial class ApplicationDependencyService
    {
    }
}
