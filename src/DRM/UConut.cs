using System;
using System.Runtime.InteropServices;

namespace DRM.FaceManager
{
    /// <summary>
    /// The user32 calls that let a borderless form be dragged by its skin.
    /// </summary>
    public static class UConut
    {
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();

        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);
    }
}
