using System;
using Newtonsoft.Json;
using Coconut;

namespace CaptureWindow
{
    /// <summary>
    /// Captures the window whose handle is the one argument and prints its record as JSON, then its
    /// top-left, size and rectangle.
    /// </summary>
    static class Program
    {
        static void Main( string[] args )
        {
            TargetWinInfo info = new TargetWinInfo();
            info.SetWindowInformation( new IntPtr( long.Parse( args[0] ) ) );
            Console.WriteLine( JsonConvert.SerializeObject( info ) );

            Vector2i top_left = info.GetTopLeft();
            Vector2i size = info.GetSize();
            Console.WriteLine( "top-left: " + top_left.x + "," + top_left.y );
            Console.WriteLine( "size: " + size.x + "," + size.y );
            Console.WriteLine( "rectangle: " + User32.ConvertRECT2Rectangle( info.rect ) );
        }
    }
}
