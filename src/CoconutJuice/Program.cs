/*
 * Starts the watcher. Bad arguments end the program silently; otherwise Run starts the timer and
 * Application.Run keeps a formless message loop alive so the timer's ticks fire.
 */
using System;
using System.Windows.Forms;

namespace CoconutJuice
{
    static class EntryPoint
    {
        [STAThread]
        static void Main(string[] args)
        {
            MainController controller = MainController.getInstance();
            int error = controller.setCommandLineArguments(args);
            if (error != 0)
            {
                return;
            }

            controller.Run();
            Application.EnableVisualStyles();
            Application.Run();
        }
    }
}
