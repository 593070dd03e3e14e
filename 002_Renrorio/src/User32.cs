/*
 * P/Invoke declaration of the Win32 SetWindowPos call for placing a window.
 */
using System.Runtime.InteropServices;

namespace Renrorio {
    public class User32 {
        [DllImport("user32.dll")]
        public static extern void SetWindowPos(uint Hwnd, uint Level, int X, int Y, int W, int H, uint Flags);
    }
}
