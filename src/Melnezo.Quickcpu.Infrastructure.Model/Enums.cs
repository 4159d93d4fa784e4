namespace Melnezo.Quickcpu.Infrastructure.Model
{
    public enum PlatformType
    {
        Unknown,
        Desktop,
        Mobile
    }

    /// <summary>
    /// Whether QuickCPU supports a hardware component.
    /// </summary>
    public enum ComponentSupportStatusType
    {
        Unknown,
        Supported,
        NotSupported
    }
}
