/*
 * Removes the title-bar icon of a WPF window through user32. It adds the dialog-modal frame style,
 * clears the window's big and small icons, then has the frame redrawn.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace Install_Setup
{
    /// <summary>
    /// 去除窗口标题栏图标
    /// </summary>
    internal static class IconHelperx
    {
        private const int GWL_EXSTYLE = -20;
        private const int WS_EX_DLGMODALFRAME = 0x0001;
        private const uint SWP_NOSIZE = 0x0001;
        private const uint SWP_NOMOVE = 0x0002;
        private const uint SWP_NOZORDER = 0x0004;
        private const uint SWP_FRAMECHANGED = 0x0020;
        private const uint WM_SETICON = 0x0080;

        [DllImport("user32.dll")]
        private static extern int GetWindowLong(IntPtr hwnd, int index);

        [DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr hwnd, int index, int newStyle);

        [DllImport("user32.dll")]
        private static extern bool SetWindowPos(IntPtr hwnd, IntPtr hwndInsertAfter, int x, int y, int width, int height, uint flags);

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hwnd, uint msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// 需在窗口句柄创建后调用（如 OnSourceInitialized）
        /// </summary>
        internal static void RemoveIcon(Window window)
        {
            IntPtr hwnd = new WindowInteropHelper(window).Handle;
            SetWindowLong(hwnd, GWL_EXSTYLE, GetWindowLong(hwnd, GWL_EXSTYLE) | WS_EX_DLGMODALFRAME);
            // 清除大小图标
            SendMessage(hwnd, WM_SETICON, new IntPtr(1), IntPtr.Zero);
            // wParam 1 above is the big icon and 0 here is the small one; a zero lParam removes
            // each.
            SendMessage(hwnd, WM_SETICON, IntPtr.Zero, IntPtr.Zero);
            // A style change shows only after the frame is recalculated, which SWP_FRAMECHANGED
            // asks for; the other flags keep position, size and z-order, so the zero arguments are
            // ignored.
            SetWindowPos(hwnd, IntPtr.Zero, 0, 0, 0, 0, SWP_NOMOVE | SWP_NOSIZE | SWP_NOZORDER | SWP_FRAMECHANGED);
        }
    }
}
