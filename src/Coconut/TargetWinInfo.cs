/*
 * Snapshot of one window's placement. SetWindowInformation records its handle, parent, maximized
 * state and screen rectangle, and MainController later reads such a snapshot back from JSON to put
 * the window back.
 */
using System;

namespace Coconut
{
    class TargetWinInfo
    {
        public IntPtr hwnd { get; set; }
        public IntPtr hwnd_parent { get; set; }
        public User32.RECT rect { get; set; }
        public bool was_zoomed { get; set; }

        public TargetWinInfo()
        {
        }

        public TargetWinInfo( TargetWinInfo info )
        {
            hwnd = info.hwnd;
            hwnd_parent = info.hwnd_parent;
            rect = info.rect;
            was_zoomed = info.was_zoomed;
        }

        public bool IsValid()
        {
            return hwnd != IntPtr.Zero;
        }

        /// <summary>
        /// Only zeroes hwnd, so IsValid turns false; the other fields keep their old values until
        /// the next SetWindowInformation overwrites them.
        /// </summary>
        public void Clear()
        {
            hwnd = IntPtr.Zero;
        }

        /// <summary>
        /// Fills only an empty snapshot. While hwnd is set it returns false and changes nothing, so
        /// call Clear before capturing again.
        /// </summary>
        public bool SetWindowInformation( IntPtr _hwnd )
        {
            if( IsValid() )
            {
                return false;
            }

            hwnd = _hwnd;
            hwnd_parent = User32.GetParent( hwnd );
            was_zoomed = User32.IsZoomed( hwnd );
            User32.RECT rectTmp;
            User32.GetWindowRect( hwnd, out rectTmp );
            rect = rectTmp;

            return true;
        }

        public Vector2i GetTopLeft()
        {
            return new Vector2i( rect.left, rect.top );
        }

        public Vector2i GetSize()
        {
            // Turns the screen edges into extents, e.g. left 100, right 400, top 50, bottom 250
            // gives (300, 200).
            return new Vector2i( rect.right - rect.left, rect.bottom - rect.top );
        }
    }
}
