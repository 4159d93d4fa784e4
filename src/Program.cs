using System;
using System.Windows.Forms;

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
        }
    }
}
