using System;
using System.Diagnostics;
using System.ServiceProcess;
using Microsoft.Win32;
using MelneZo.CommonTypes;
using Melnezo.Quickcpu.Infrastructure.Model;
using Melnezo.Quickcpu.Infrastructure.Service.Message;

namespace Melnezo.Quickcpu.Infrastructure.Service
{
    /// <summary>
    /// Queries, starts and sets to automatic start the Windows services QuickCPU depends on.
    /// Where there is no service manager every answer is a failure with its message.
    /// </summary>
    public class ApplicationDependencyService
    {
        public IsServiceRunningResponse IsWmiServiceRunning()
        {
            return IsServiceRunning(OSServiceName.Winmgmt);
        }

        public IsServiceRunningResponse IsServiceRunning(OSServiceName serviceName)
        {
            var response = new IsServiceRunningResponse();
            try
            {
                using (var service = new ServiceController(serviceName.ToString()))
                {
                    response.IsServiceRunning = service.Status == ServiceControllerStatus.Running;
                    response.Success = true;
                }
            }
            catch (Exception ex)
            {
                SetError(response, ex);
            }
            return response;
        }

        public GetServiceStatusResponse GetServiceStatus(OSServiceName serviceName)
        {
            var response = new GetServiceStatusResponse();
            try
            {
                using (var service = new ServiceController(serviceName.ToString()))
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\" + serviceName))
                {
                    response.ServiceStatus = service.Status;
                    // The service manager keeps the start type in the service's registry key.
                    response.StartMode = (ServiceStartMode)(int)key.GetValue("Start");
                    response.Success = true;
                }
            }
            catch (Exception ex)
            {
                SetError(response, ex);
            }
            return response;
        }

        public Response StartService(OSServiceName serviceName)
        {
            var response = new Response();
            try
            {
                using (var service = new ServiceController(serviceName.ToString()))
                {
                    service.Start();
                    service.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
                    response.Success = true;
                }
            }
            catch (Exception ex)
            {
                SetError(response, ex);
            }
            return response;
        }

        // The service manager's command line tool sets the start type.
        public Response SetServiceStartTypeToAutoStart(OSServiceName serviceName)
        {
            var response = new Response();
            try
            {
                var startInfo = new ProcessStartInfo("sc.exe", "config " + serviceName + " start= auto") { UseShellExecute = false, CreateNoWindow = true };
                using (Process process = Process.Start(startInfo))
                {
                    process.WaitForExit();
                    response.Success = process.ExitCode == 0;
                    response.Message = response.Success ? null : "sc.exe exited with code " + process.ExitCode;
                }
            }
            catch (Exception ex)
            {
                SetError(response, ex);
            }
            return response;
        }

        private static void SetError(Response response, Exception ex)
        {
            response.Success = false;
            response.Message = ex.Message;
            response.StackTrace = ex.StackTrace;
        }
    }
}
