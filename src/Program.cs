using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using MelneZo.QuickCPU.Infrastructure;
using MelneZo.QuickCPU.Service;

namespace MelneZo.QuickCPU
{
    internal static class Program
    {
        /// <summary>
        /// The application's entry point.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // A second instance only starts when the settings allow several.
            if (!new AppSettingsManager().AllowMultipleApplicationInstances && IsAnotherInstanceRunning())
            {
                return;
            }
            // What a UI handler leaves unhandled goes to the error report, so the program stays up.
            Application.ThreadException += (sender, e) => ApplicationExceptionService.ShowException(e.Exception, Form.ActiveForm);
            FormMain.ShowSplashScreen(true);
            Application.Run(new FormMain());
        }

        // The running instance leaves its process id in the data folder (Mono's named mutexes are not seen by other processes);
        // a process started after the file was written only reuses the id.
        private static bool IsAnotherInstanceRunning()
        {
            string pidFile = Path.Combine(ApplicationPath.PathToApplicationDataFolder, "QuickCPU.pid");
            using (Process current = Process.GetCurrentProcess())
            {
                if (File.Exists(pidFile) && int.TryParse(File.ReadAllText(pidFile), out int pid) && pid != current.Id)
                {
                    try
                    {
                        using (Process other = Process.GetProcessById(pid))
                        {
                            if (!other.HasExited && other.StartTime <= File.GetLastWriteTime(pidFile))
                            {
                                return true;
                            }
                        }
                    }
                    catch (ArgumentException)
                    {
                        // No process has that id any more.
                    }
                }
                Directory.CreateDirectory(ApplicationPath.PathToApplicationDataFolder);
                File.WriteAllText(pidFile, current.Id.ToString());
            }
            return false;
        }
    }
}
