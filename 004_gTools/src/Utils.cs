using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace ElanHomeSystems.Utilities
{
    public static class Utils
    {
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr FindWindow(string className, string windowName);

        [DllImport("user32.dll")]
        private static extern bool MoveWindow(IntPtr hWnd, int x, int y, int width, int height, bool repaint);

        /// <summary>
        /// Moves the HTML Help window (class "HH Parent") to r. Where there is no such window, or
        /// no user32 (Mono on Linux), nothing happens.
        /// </summary>
        public static void MoveHelpWindow(Rectangle r)
        {
            try
            {
                IntPtr window = FindWindow("HH Parent", null);
                if (window != IntPtr.Zero)
                {
                    MoveWindow(window, r.X, r.Y, r.Width, r.Height, true);
                }
            }
            catch
            {
            }
        }
    }
}
