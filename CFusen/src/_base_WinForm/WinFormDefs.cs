/*
 * Win32 message numbers, WM_SIZING edge codes, and sequential-layout structs that mirror the Win32
 * RECT and WINDOWPLACEMENT so they can be marshalled to and from unmanaged memory. PanelTextBox
 * uses RECT this way for WM_MOVING and WM_SIZING.
 */
using System.Runtime.InteropServices;

namespace _base_WinForm
{
    //-------------------------------------------------------
    // Win32 のメッセージ番号と構造体
    public static class WinFormDefs
    {
        public const int WM_SETCURSOR = 0x0020;
        public const int WM_NCHITTEST = 0x0084;
        public const int WM_NCMOUSEMOVE = 0x00A0;
        public const int WM_NCLBUTTONDOWN = 0x00A1;
        public const int WM_NCLBUTTONDBLCLK = 0x00A3;
        public const int WM_NCRBUTTONDOWN = 0x00A4;
        public const int WM_KEYDOWN = 0x0100;
        public const int WM_SIZING = 0x0214;
        public const int WM_MOVING = 0x0216;
        public const int WM_ENTERSIZEMOVE = 0x0231;
        public const int WM_NCMOUSELEAVE = 0x02A2;
        // 付箋にリンクを開かせるアプリケーション定義のメッセージ (WM_APP + 1)
        public const int WM_OPENLINK = 0x8000 + 1;

        // WM_SIZING の wParam: ドラッグされている辺
        public const int WMSZ_LEFT = 1;
        public const int WMSZ_RIGHT = 2;
        public const int WMSZ_TOP = 3;
        public const int WMSZ_TOPLEFT = 4;
        public const int WMSZ_TOPRIGHT = 5;
        public const int WMSZ_BOTTOM = 6;
        public const int WMSZ_BOTTOMLEFT = 7;
        public const int WMSZ_BOTTOMRIGHT = 8;

        /// <summary>
        /// Field order Left, Top, Right, Bottom must match the Win32 layout. Right and Bottom are
        /// edges, not sizes: RECT(10,20,110,70) is 100 wide and 50 high.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;

            public RECT(int left, int top, int right, int bottom)
            {
                Left = left;
                Top = top;
                Right = right;
                Bottom = bottom;
            }
        }

        /// <summary>
        /// Each Point is two ints, which matches the Win32 POINT layout. Win32 expects length to
        /// hold the structure's size before the structure is passed in.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct WINDOWPLACEMENT
        {
            public int length;
            public int flags;
            public int showCmd;
            public System.Drawing.Point ptMinPosition;
            public System.Drawing.Point ptMaxPosition;
            public RECT rcNormalPosition;
        }
    }
}
