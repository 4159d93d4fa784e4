using System.ServiceProcess;
using MelneZo.CommonTypes;

namespace Melnezo.Quickcpu.Infrastructure.Service.Message
{
    public class IsServiceRunningResponse : Response
    {
        public bool IsServiceRunning { get; set; }
    }

    public class GetServiceStatusResponse : Response
    {
        public ServiceControllerStatus ServiceStatus { get; set; }
        public ServiceStartMode StartMode { get; set; }
    }
}
