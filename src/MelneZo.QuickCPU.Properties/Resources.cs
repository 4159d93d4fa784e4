using System.Drawing;

namespace MelneZo.QuickCPU.Properties
{
    /// <summary>
    /// Images of the program (blank 16x16 bitmaps).
    /// </summary>
    internal static class Resources
    {
        public static Image Edit_16x16 => new Bitmap(16, 16);
    }
}
