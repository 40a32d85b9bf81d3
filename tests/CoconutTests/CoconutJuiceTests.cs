/*
 * Tests the CoconutJuice controller. One test checks the status codes returned by argument
 * parsing. The other runs the built executable under mono against a folder of saved window records
 * and a process that has already exited, then checks the printed calls and which files remain.
 */
using System;
using System.Diagnostics;
using System.IO;
using CoconutJuice;
using Xunit;

namespace CoconutTests
{
    public class CoconutJuiceTests
    {
        [Fact]
        public void ArgumentsAreChecked()
        {
            MainController controller = MainController.getInstance();

            // The expected codes are 0 for a numeric id plus folder, 1 without the folder, 2 for a
            // negative id, and -1 for a non-numeric id.
            Assert.Equal( 0, controller.setCommandLineArguments( new[] { "123", "records" } ) );
            Assert.Equal( 1, controller.setCommandLineArguments( new[] { "123" } ) );
            Assert.Equal( 2, controller.setCommandLineArguments( new[] { "-5", "records" } ) );
            Assert.Equal( -1, controller.setCommandLineArguments( new[] { "abc", "records" } ) );
        }

        [Fact]
        public void WindowsComeBackOnceTheProcessIsGone()
        {
            string dir = Path.Combine( Path.GetTempPath(), Path.GetRandomFileName() );
            Directory.CreateDirectory( dir );
            // Record a stores handles as objects with a value, b as plain numbers, and c is not
            // JSON.
            File.WriteAllText( Path.Combine( dir, "a.json" ),
                "{\"hwnd\":{\"value\":4660},\"hwnd_parent\":{\"value\":17},\"rect\":{\"left\":10,\"top\":20,\"right\":110,\"bottom\":70},\"was_zoomed\":true}" );
            File.WriteAllText( Path.Combine( dir, "b.json" ),
                "{\"hwnd\":22,\"hwnd_parent\":0,\"rect\":{\"left\":-5,\"top\":6,\"right\":7,\"bottom\":8},\"was_zoomed\":false}" );
            File.WriteAllText( Path.Combine( dir, "c.json" ), "not a record" );

            // The process has already exited, so the watched process is gone from the start.
            Process ended = Process.Start( "true" );
            ended.WaitForExit();
            ProcessStartInfo start = new ProcessStartInfo( "mono",
                "\"" + Path.Combine( AppDomain.CurrentDomain.BaseDirectory, "CoconutJuice.exe" ) + "\" " + ended.Id + " \"" + dir + "\"" );
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            Process juice = Process.Start( start );
            // Reading all output before waiting keeps a full pipe from stalling the child.
            string output = juice.StandardOutput.ReadToEnd();
            Assert.True( juice.WaitForExit( 30000 ) );

            // Both readable records are deleted after restoring, and the unreadable one stays.
            Assert.Equal( new[] { Path.Combine( dir, "c.json" ) }, Directory.GetFiles( dir ) );
            Assert.Contains( "SetParent 4660 17\n", output );
            Assert.Contains( "SetWindowPos 4660 0 10 20 0 0 1309\n", output );
            // Only record a, with was_zoomed true, expects a ShowWindow call.
            Assert.Contains( "ShowWindow 4660 3\n", output );
            Assert.Contains( "SetForegroundWindow 4660\n", output );
            Assert.Contains( "SetParent 22 0\n", output );
            Assert.Contains( "SetWindowPos 22 0 -5 6 0 0 1309\n", output );
            Assert.Contains( "SetForegroundWindow 22\n", output );
            Assert.DoesNotContain( "ShowWindow 22", output );
            Directory.Delete( dir, true );
        }
    }
}
