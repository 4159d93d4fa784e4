using System;
using System.Globalization;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using MelneZo.CommonTypes;
using Melnezo.Quickcpu.Infrastructure.Model;
using Melnezo.Quickcpu.Infrastructure.Service.Message;

namespace Melnezo.Quickcpu.Infrastructure.Service
{
    /// <summary>
    /// Operating system details and services: version, start with the system, idle state.
    /// </summary>
    public class SystemService
    {
        private const string StartupKeyPath = @"Software\Microsoft\Windows\CurrentVersion\Run";

        private static readonly object _idleLock = new object();
        private static IntPtr _display;

        public OperatingSystemDataResponse GetOperatingSystemDetails()
        {
            OperatingSystemDataResponse response = new OperatingSystemDataResponse();
            try
            {
                Version version = Environment.OSVersion.Version;
                string language = CultureInfo.InstalledUICulture.Name;
                response.OperatingSystemData = new OperatingSystemData
                {
                    MajorVersion = version.Major,
                    MinorVersion = version.Minor,
                    BuildNumber = version.Build,
                    ProductType = OperatingSystemProductType.Workstation,
                    Is64Bit = Environment.Is64BitOperatingSystem,
                    Language = language.Length > 0 ? language : null
                };
                response.Success = true;
            }
            catch (Exception ex)
            {
                SetError(response, ex);
            }
            return response;
        }

        public GetOsVersionNtResponse GetOsVersionNt()
        {
            Version version = Environment.OSVersion.Version;
            return new GetOsVersionNtResponse { Success = true, MajorVersion = version.Major, BuildNumber = version.Build };
        }

        /// <summary>
        /// Key of the data sent to the update server, which knows the application's id.
        /// </summary>
        public string GetKeyData()
        {
            return MelneZo.QuickCPU.ApplicationGlobals.ApplicationID.ToString("N");
        }

        public string EncodeBase64String(byte[] data)
        {
            return Convert.ToBase64String(data);
        }

        /// <summary>
        /// Windows optional features exist only on Windows; elsewhere the state cannot be queried.
        /// </summary>
        public WindowsFeatureStatusResponse IsVirtualMachinePlatformEnabled(int timeoutMilliseconds)
        {
            return new WindowsFeatureStatusResponse
            {
                Success = false,
                Message = "The Virtual Machine Platform feature cannot be queried on " + Environment.OSVersion + "."
            };
        }

        /// <summary>
        /// True when the session has had no user input (keyboard or pointer) for the given number of seconds.
        /// </summary>
        public bool IsSystemIdle(int idleSeconds)
        {
            return GetIdleMilliseconds() >= idleSeconds * 1000L;
        }

        // Time since the session's last input: GetLastInputInfo on Windows, the X server's idle time (MIT-SCREEN-SAVER) elsewhere.
        private static long GetIdleMilliseconds()
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                LastInputInfo info = new LastInputInfo { Size = (uint)Marshal.SizeOf(typeof(LastInputInfo)) };
                return GetLastInputInfo(ref info) ? (uint)Environment.TickCount - info.Time : 0;
            }
            lock (_idleLock)
            {
                if (_display == IntPtr.Zero)
                {
                    _display = XOpenDisplay(null);
                }
                return _display != IntPtr.Zero && XScreenSaverQueryInfo(_display, XDefaultRootWindow(_display), out XScreenSaverInfo info) != 0 ? (long)info.Idle.ToUInt64() : 0;
            }
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct LastInputInfo
        {
            public uint Size;
            public uint Time;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct XScreenSaverInfo
        {
            public UIntPtr Window;
            public int State;
            public int Kind;
            public UIntPtr TilOrSince;
            public UIntPtr Idle;
            public UIntPtr EventMask;
        }

        [DllImport("user32.dll")]
        private static extern bool GetLastInputInfo(ref LastInputInfo info);

        [DllImport("libX11.so.6")]
        private static extern IntPtr XOpenDisplay(string displayName);

        [DllImport("libX11.so.6")]
        private static extern UIntPtr XDefaultRootWindow(IntPtr display);

        [DllImport("libXss.so.1")]
        private static extern int XScreenSaverQueryInfo(IntPtr display, UIntPtr drawable, out XScreenSaverInfo info);

        public GetScheduledTaskByNameResponse GetScheduledTaskByName(string taskName)
        {
            GetScheduledTaskByNameResponse response = new GetScheduledTaskByNameResponse();
            try
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(StartupKeyPath))
                {
                    response.IsPresent = key?.GetValue(taskName) != null;
                }
                response.Success = true;
            }
            catch (Exception ex)
            {
                SetError(response, ex);
            }
            return response;
        }

        /// <summary>
        /// Registers the application to start when the user logs on.
        /// </summary>
        public Response StartApplicationTaskOnSystemStartup(string executablePath, string parameter, string taskName, string applicationName)
        {
            Response response = new Response();
            try
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(StartupKeyPath))
                {
                    key.SetValue(taskName, ("\"" + executablePath + "\" " + parameter).Trim());
                }
                response.Success = true;
            }
            catch (Exception ex)
            {
                SetError(response, ex);
            }
            return response;
        }

        public Response StartApplicationTaskOnSystemStartupRemove(string taskName)
        {
            Response response = new Response();
            try
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(StartupKeyPath, true))
                {
                    key?.DeleteValue(taskName, false);
                }
                response.Success = true;
            }
            catch (Exception ex)
            {
                SetError(response, ex);
            }
            return response;
        }

        /// <summary>
        /// Rebuilds the performance counter registry settings (lodctr /R) through the system management service.
        /// </summary>
        public RebuildRegistryCacheResponse RebuildRegistryCache()
        {
            RebuildRegistryCacheResponse response = new RebuildRegistryCacheResponse();
            try
            {
                Response result = new Processor.Management.SystemManagementService().RunCmdCommand("lodctr /R", string.Empty);
                response.Success = result.Success;
                response.Message = result.Message;
                response.Output = result.Message;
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
