namespace Melnezo.Quickcpu.Infrastructure.Model
{
    /// <summary>
    /// Windows services QuickCPU depends on or watches; the member name is the service name.
    /// </summary>
    public enum OSServiceName
    {
        Winmgmt,
        WmiApSrv,
        DcfSrv,
        ipfsvc
    }
}
