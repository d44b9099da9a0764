using System;
using System.Runtime.InteropServices;

namespace Siticone.Desktop.UI.WinForms
{
    /// <summary>
    /// The Windows task bar's progress display (the shell's ITaskbarList3 COM object).
    /// </summary>
    internal static class TaskBarNative
    {
        public enum TBPFLAG
        {
            NoProgress = 0,
            Indeterminate = 0x1,
            Normal = 0x2,
            Error = 0x4,
            Paused = 0x8
        }

        [ComImport]
        [Guid("ea1afb91-9e28-4b86-90e9-9e9f8a5eefaf")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface ITaskbarList3
        {
            // ITaskbarList
            [PreserveSig]
            void HrInit();
            [PreserveSig]
            void AddTab(IntPtr hwnd);
            [PreserveSig]
            void DeleteTab(IntPtr hwnd);
            [PreserveSig]
            void ActivateTab(IntPtr hwnd);
            [PreserveSig]
            void SetActiveAlt(IntPtr hwnd);

            // ITaskbarList2
            [PreserveSig]
            void MarkFullscreenWindow(IntPtr hwnd, [MarshalAs(UnmanagedType.Bool)] bool fFullscreen);

            // ITaskbarList3
            [PreserveSig]
            void SetProgressValue(IntPtr hwnd, ulong ullCompleted, ulong ullTotal);
            [PreserveSig]
            void SetProgressState(IntPtr hwnd, TBPFLAG tbpFlags);
        }

        [ComImport]
        [Guid("56FDF344-FD6D-11d0-958A-006097C9A090")]
        [ClassInterface(ClassInterfaceType.None)]
        private class TaskbarInstance
        {
        }

        private static ITaskbarList3 taskbarList;

        private static ITaskbarList3 TaskbarList
        {
            get
            {
                if (taskbarList == null)
                {
                    taskbarList = (ITaskbarList3)new TaskbarInstance();
                    taskbarList.HrInit();
                }
                return taskbarList;
            }
        }

        public static void SetProgressState(IntPtr windowHandle, TBPFLAG taskbarState)
        {
            TaskbarList.SetProgressState(windowHandle, taskbarState);
        }

        public static void SetProgressValue(IntPtr windowHandle, int progressValue, int progressMax)
        {
            TaskbarList.SetProgressValue(windowHandle, (ulong)progressValue, (ulong)progressMax);
        }
    }
}
