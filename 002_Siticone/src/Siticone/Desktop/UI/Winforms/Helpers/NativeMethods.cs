/*
 * Wraps user32 scroll-bar and window-style calls for WinForms controls: reading a bar's range,
 * page and position, telling which bars the window style shows, and moving a bar. Scrolling first
 * sets the thumb position directly, then posts the matching scroll message so the control shifts
 * its content when it handles that message. Every helper works through the control's Handle, and
 * reading Handle creates the native window if it does not exist yet.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Siticone.Desktop.UI.WinForms.Helpers
{
    static class NativeMethods
    {
        #region Members

        /// <summary>
        /// Index that makes GetWindowLong return the window style; WS_HSCROLL and WS_VSCROLL are
        /// the bits tested within it.
        /// </summary>
        public const int GWL_STYLE = -16;
        public const int WS_HSCROLL = 0x100000;
        public const int WS_VSCROLL = 0x200000;

        public const uint WM_VSCROLL = 0x0115;
        public const uint WM_HSCROLL = 0x0114;
        public const uint WM_MOUSEWHEEL = 0x020A;
        /// <summary>
        /// Bar identifiers and scroll command codes. The vertical and horizontal names share values
        /// because the message, not the code, picks the axis.
        /// </summary>
        public const int SB_VERT = 1;
        public const int SB_HORZ = 0;
        public const int SB_LINEUP = 0;
        public const int SB_LINELEFT = 0;
        public const int SB_LINEDOWN = 1;
        public const int SB_LINERIGHT = 1;
        public const int SB_PAGEUP = 2;
        public const int SB_PAGELEFT = 2;
        public const int SB_PAGEDOWN = 3;
        public const int SB_PAGERIGHT = 3;
        public const int SB_TOP = 6;
        public const int SB_LEFT = 6;
        public const int SB_BOTTOM = 7;
        public const int SB_RIGHT = 7;
        public const int SB_ENDSCROLL = 8;

        #endregion

        #region Structs

        /// <summary>
        /// Managed layout of the native scroll-info block. cbSize must hold its marshalled size,
        /// and fMask selects which of the remaining fields the call fills.
        /// </summary>
        public struct SCROLLINFO
        {
            public int cbSize;
            public uint fMask;
            public int nMin;
            public int nMax;
            public int nPage;
            public int nPos;
            public int nTrackPos;
            public string ToString()
            {
                return String.Format("cbSize: {0}, fMask: {1}, nMin: {2}, nMax: {3}, nPage: {4}, nPos: {5}, nTrackPos: {6}",
                    cbSize, fMask, nMin, nMax, nPage, nPos, nTrackPos);
            }
        }

        #endregion

        #region Enums

        /// <summary>
        /// Only SB_THUMBPOSITION is used here, as the low word of the wParam built in Scroll.
        /// </summary>
        private enum ScrollBarCommands : int
        {
            SB_LINEUP = 0,
            SB_LINELEFT = 0,
            SB_LINEDOWN = 1,
            SB_LINERIGHT = 1,
            SB_PAGEUP = 2,
            SB_PAGELEFT = 2,
            SB_PAGEDOWN = 3,
            SB_PAGERIGHT = 3,
            SB_THUMBPOSITION = 4,
            SB_THUMBTRACK = 5,
            SB_TOP = 6,
            SB_LEFT = 6,
            SB_BOTTOM = 7,
            SB_RIGHT = 7
        }
        /// <summary>
        /// SIF_ALL requests range, page, position and track position, and leaves out
        /// SIF_DISABLENOSCROLL.
        /// </summary>
        private enum ScrollInfoMask : uint
        {
            SIF_RANGE = 0x1,
            SIF_PAGE = 0x2,
            SIF_POS = 0x4,
            SIF_DISABLENOSCROLL = 0x8,
            SIF_TRACKPOS = 0x10,
            SIF_ALL = SIF_RANGE | SIF_PAGE | SIF_POS | SIF_TRACKPOS
        }

        #endregion

        #region p/Invoke

        [DllImport("user32.dll")]
        public static extern int SetScrollPos(IntPtr hWnd, int nBar, int nPos, bool bRedraw);

        [DllImport("user32.dll")]
        public static extern int GetScrollPos(IntPtr hWnd, int nBar);

        /// <summary>
        /// The two PostMessage overloads differ only in the message parameter type; the uint WM_
        /// constants bind to this one.
        /// </summary>
        [DllImport("User32.Dll", EntryPoint = "PostMessageA")]
        public static extern bool PostMessage(IntPtr hWnd, uint Msg, int wParam, int lParam);

        [DllImport("user32.dll", EntryPoint = "PostMessageA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern bool PostMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        [DllImport("user32.dll", EntryPoint = "GetWindowLong", SetLastError = true)]
        static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll", EntryPoint = "GetScrollInfo", SetLastError = true)]
        static extern bool GetScrollInfo(IntPtr hWnd, int nBar, ref SCROLLINFO lpsi);

        [DllImport("user32.dll", EntryPoint = "SetScrollInfo", SetLastError = true)]
        static extern bool SetScrollInfo(IntPtr hWnd, int nBar, ref SCROLLINFO lpsi, int redraw);

        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        #endregion

        #region Methods

        /// <summary>
        /// Sets cbSize and a full mask before the call, as GetScrollInfo needs them. For an
        /// orientation other than the two bars, only those two fields are set. The call's boolean
        /// result is not checked, so the block is returned as it stands.
        /// </summary>
        public static SCROLLINFO GetScrollInformation(Control target, ScrollOrientation orientation)
        {
            SCROLLINFO info = new SCROLLINFO();
            info.cbSize = Marshal.SizeOf(info);
            info.fMask = (uint)ScrollInfoMask.SIF_ALL;
            if (orientation == ScrollOrientation.HorizontalScroll)
                GetScrollInfo(target.Handle, SB_HORZ, ref info);
            else if (orientation == ScrollOrientation.VerticalScroll)
                GetScrollInfo(target.Handle, SB_VERT, ref info);

            return info;
        }

        public static ScrollBars GetVisibleScrollBars(Control target)
        {
            // A bar counts as shown when its style bit is set; for example, a style with both bits
            // set gives ScrollBars.Both.
            int style = GetWindowLong(target.Handle, GWL_STYLE);

            bool hscroll = (style & NativeMethods.WS_HSCROLL) != 0;
            bool vscroll = (style & NativeMethods.WS_VSCROLL) != 0;

            if (hscroll && vscroll)
                return ScrollBars.Both;
            if (hscroll)
                return ScrollBars.Horizontal;
            if (vscroll)
                return ScrollBars.Vertical;
            return ScrollBars.None;
        }

        public static void Scroll(Control target, int value, ScrollOrientation orientation)
        {
            if (target == null)
                return;
            if (orientation == ScrollOrientation.HorizontalScroll)
            {
                SetScrollPos(target.Handle, NativeMethods.SB_HORZ, value, true);
                // wParam packs the command into the low word and the position into the high word:
                // value 5 gives 4 + 0x50000 = 0x50004, and the high word has only 16 bits for the
                // position. The message is posted, so the content moves after this method returns,
                // while SetScrollPos has already moved and redrawn the thumb.
                NativeMethods.PostMessage(target.Handle, NativeMethods.WM_HSCROLL, ((int)ScrollBarCommands.SB_THUMBPOSITION + 0x10000 * value), 0);
            }
            else if (orientation == ScrollOrientation.VerticalScroll)
            {
                SetScrollPos(target.Handle, NativeMethods.SB_VERT, value, true);
                NativeMethods.PostMessage(target.Handle, NativeMethods.WM_VSCROLL, ((int)ScrollBarCommands.SB_THUMBPOSITION + 0x10000 * value), 0);
            }
        }

        /// <summary>
        /// Returns 0 for a null control; any orientation other than horizontal reads the vertical
        /// bar.
        /// </summary>
        public static int GetScrollPosition(Control target, ScrollOrientation orientation)
        {
            if (target == null)
                return 0;
            return NativeMethods.GetScrollPos(target.Handle, orientation == ScrollOrientation.HorizontalScroll ? SB_HORZ : SB_VERT);
        }

        #endregion
    }
}
