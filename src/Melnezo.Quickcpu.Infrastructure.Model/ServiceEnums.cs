namespace Melnezo.Quickcpu.Infrastructure.Model
{
    /// <summary>
    /// Why an update check is made.
    /// </summary>
    public enum UpdateCheckType
    {
        New
    }

    /// <summary>
    /// Products whose data the registry manager keeps.
    /// </summary>
    public enum ApplicationProductName
    {
        QuickCpu
    }

    /// <summary>
    /// Kinds of error the error report explains.
    /// </summary>
    public enum ExceptionType
    {
        None,
        DriverLoadFail,
        DriverLoadFailVistaSeven
    }

    /// <summary>
    /// Operating system product type, as Windows numbers it.
    /// </summary>
    public enum OperatingSystemProductType
    {
        Workstation = 1,
        DomainController = 2,
        Server = 3
    }
}
