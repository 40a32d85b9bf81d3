/*
 * Checks that TargetWinInfo and the User32 helpers derive top-left, size and rectangles from a
 * RECT's edges. Also checks that capturing from the table named by USER32_WINDOWS fills a record
 * only once.
 */
using System;
using System.Drawing;
using System.IO;
using Coconut;
using Xunit;

namespace CoconutTests
{
    public class CoconutTests
    {
        [Fact]
        public void GeometryComesFromTheEdges()
        {
            TargetWinInfo info = new TargetWinInfo();
            // Size is right minus left and bottom minus top, so 110-10 gives 100 and 70-20 gives
            // 50.
            info.rect = new User32.RECT { left = 10, top = 20, right = 110, bottom = 70 };

            Assert.Equal( new Vector2i( 10, 20 ), info.GetTopLeft() );
            Assert.Equal( new Vector2i( 100, 50 ), info.GetSize() );
            Assert.Equal( new Rectangle( 10, 20, 100, 50 ), User32.ConvertRECT2Rectangle( info.rect ) );
            Assert.Equal( new User32.POINT( 3, 4 ), User32.ConvertPoint2POINT( new Vector2i( 3, 4 ) ) );
            // Swapped edges are not reordered, so 10-110 gives width -100.
            Assert.Equal( new Vector2i( -100, 50 ),
                User32.ComputeSizeFromRECT( new User32.RECT { left = 110, top = 20, right = 10, bottom = 70 } ) );
        }

        [Fact]
        public void CaptureFillsOnlyAnEmptyRecord()
        {
            string table = Path.GetTempFileName();
            // Each line holds a handle, a parent, four edges and a zoom flag.
            File.WriteAllText( table, "4660 17 10 20 110 70 1\n4661 0 1 2 3 4 0\n" );
            Environment.SetEnvironmentVariable( "USER32_WINDOWS", table );
            TargetWinInfo info = new TargetWinInfo();

            Assert.True( info.SetWindowInformation( new IntPtr( 4660 ) ) );
            // The second capture fails and keeps the first window's values.
            Assert.False( info.SetWindowInformation( new IntPtr( 4661 ) ) );

            Assert.Equal( new IntPtr( 4660 ), info.hwnd );
            Assert.Equal( new IntPtr( 17 ), info.hwnd_parent );
            Assert.True( info.was_zoomed );
            Assert.Equal( new Rectangle( 10, 20, 100, 50 ), User32.ConvertRECT2Rectangle( info.rect ) );
            File.Delete( table );
        }
    }
}
