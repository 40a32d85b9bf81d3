/*
 * Win32 user32 bindings that find, reparent, move, show and raise windows, with the flag and
 * message constants passed to them and helpers that turn a RECT into a Rectangle or size vector.
 * The structs mirror the native layouts so they can be passed by value or filled through out
 * parameters. TargetWinInfo calls these to capture window placement and MainController calls them
 * to restore it.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Drawing;

namespace Coconut
{
    public static class User32
    {
        [DllImport( "USER32.DLL", CharSet = CharSet.Auto )]
        public static extern IntPtr WindowFromPoint( POINT Point );

        /// <summary>
        /// Sequential layout keeps x before y, so the struct marshals as the native POINT that is
        /// passed by value to WindowFromPoint.
        /// </summary>
        [StructLayout( LayoutKind.Sequential )]
        public struct POINT
        {
            public int x;
            public int y;

            public POINT( int _x, int _y )
            {
                x = _x;
                y = _y;
            }
        }

        /// <summary>
        /// Field order left, top, right, bottom matches the native RECT that GetWindowRect fills;
        /// right and bottom are edges, not width and height.
        /// </summary>
        [StructLayout( LayoutKind.Sequential )]
        public struct RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }
        [DllImport( "USER32.DLL", CharSet = CharSet.Auto )]
        public static extern bool GetWindowRect( IntPtr hWnd, out RECT lpRect );

        [DllImport( "USER32.DLL", CharSet = CharSet.Auto )]
        public static extern bool ScreenToClient( IntPtr hWnd, out POINT lpPoint );

        [DllImport( "USER32.DLL", CharSet = CharSet.Auto )]
        public static extern bool IsZoomed( IntPtr hWnd );

        [DllImport( "USER32.DLL", CharSet = CharSet.Auto )]
        public static extern IntPtr SetParent( IntPtr hWndChild, IntPtr hWndNewParent );

        [DllImport( "USER32.DLL", CharSet = CharSet.Auto )]
        public static extern IntPtr GetParent( IntPtr hWnd );

        [DllImport( "USER32.DLL", CharSet = CharSet.Auto )]
        public static extern IntPtr GetAncestor( IntPtr hWnd, uint gaFlags );

        [DllImport( "USER32.DLL", CharSet = CharSet.Auto )]
        public static extern bool SetWindowPos( IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags );

        [DllImport( "USER32.DLL", CharSet = CharSet.Auto )]
        public static extern bool SetForegroundWindow( IntPtr hWnd );

        [DllImport( "USER32.DLL", CharSet = CharSet.Auto )]
        public static extern IntPtr SendMessage( IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam );

        [DllImport( "USER32.DLL", CharSet = CharSet.Auto )]
        public static extern bool ReleaseCapture();

        [DllImport( "USER32.DLL", CharSet = CharSet.Auto )]
        public static extern bool ShowWindow( IntPtr hWnd, uint nCmdShow );

        [DllImport( "USER32.DLL", CharSet = CharSet.Auto )]
        public static extern IntPtr GetWindow( IntPtr hWnd, uint uCmd );

        [DllImport( "USER32.DLL", CharSet = CharSet.Auto )]
        public static extern int GetWindowText( IntPtr hWnd, StringBuilder lpString, int nMaxCount );

        /// <summary>
        /// The SWP_ values are distinct bits that are combined with | into the uFlags of
        /// SetWindowPos, as Restore_ does; GA_ values go to GetAncestor and GW_ values go to
        /// GetWindow.
        /// </summary>
        public static uint GA_PARENT = 0x0001;
        public static uint GA_ROOT = 0x0002;
        public static uint GA_ROOTOWNER = 0x0003;
        public static uint GW_HWNDNEXT = 0x0002;
        public static uint GW_HWNDPREV = 0x0003;
        public static uint SWP_NOSIZE = 0x0001;
        public static uint SWP_NOMOVE = 0x0002;
        public static uint SWP_NOZORDER = 0x0004;
        public static uint SWP_NOREDRAW = 0x0008;
        public static uint SWP_NOACTIVATE = 0x0010;
        public static uint SWP_NOCOPYBITS = 0x0100;
        public static uint SWP_NOSENDCHANGING = 0x0400;
        public static uint HT_CAPTION = 0x0002;
        public static uint WM_NCLBUTTONDOWN = 0x00A1;
        public static uint SW_MAXIMIZE = 3;

        /// <summary>
        /// Rectangle takes x, y, width and height, so the right and bottom edges become extents:
        /// left 10, top 20, right 110, bottom 70 gives Rectangle(10, 20, 100, 50).
        /// </summary>
        public static Rectangle ConvertRECT2Rectangle( RECT rect )
        {
            return new Rectangle( rect.left, rect.top, rect.right - rect.left, rect.bottom - rect.top );
        }

        public static POINT ConvertPoint2POINT( Vector2i vector2i )
        {
            return new POINT( vector2i.x, vector2i.y );
        }

        /// <summary>
        /// Same subtraction as ConvertRECT2Rectangle and TargetWinInfo.GetSize but keeping only the
        /// size, e.g. (100, 50) for left 10, top 20, right 110, bottom 70.
        /// </summary>
        public static Vector2i ComputeSizeFromRECT( RECT rect )
        {
            return new Vector2i( rect.right - rect.left, rect.bottom - rect.top );
        }
    }
}
