/*
 * Declares two gdi32 calls: one creates a rounded-rectangle region handle, and DeleteObject
 * releases a GDI object handle such as that region.
 */
using System;
using System.Runtime.InteropServices;

namespace Siticone.Desktop.UI.Native
{
    internal static class WinApi
    {
        [DllImport("gdi32.dll", EntryPoint = "CreateRoundRectRgn")]
        public static extern IntPtr CreateRoundRectRgn(int nLeftRect, int nTopRect, int nRightRect, int nBottomRect, int nWidthEllipse, int nHeightEllipse);
        [DllImport("gdi32.dll", EntryPoint = "DeleteObject")]
        public static extern bool DeleteObject(IntPtr hObject);
    }
}
