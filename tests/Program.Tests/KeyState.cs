using System;
using System.Drawing;
using System.Windows.Forms;

namespace Program.Tests
{
    // Real input under Xvfb (xdotool): a key held down, so that Control.ModifierKeys sees it, mouse clicks and keys.
    internal static class KeyState
    {
        /// <summary>
        /// The key is released in finally, so a failing action does not leave it held for later
        /// tests.
        /// </summary>
        public static void Hold(string windowTitle, string key, Action action)
        {
            Xdotool("search --name " + windowTitle + " windowfocus keydown " + key);
            try { action(); }
            finally { Xdotool("keyup " + key); }
        }

        public static void Click(Control control, Point point)
        {
            // xdotool works in screen coordinates, so the client point is converted first.
            Point screen = control.PointToScreen(point);
            Xdotool("mousemove " + screen.X + " " + screen.Y + " click 1");
        }

        // Runs the input through a message loop for 200 ms, as Application.Run does in the program:
        // Application.DoEvents skips the key preprocessing that hands Tab to the grid.
        public static void Xdotool(string arguments)
        {
            System.Diagnostics.Process.Start("xdotool", arguments).WaitForExit();
            ApplicationContext loop = new ApplicationContext();
            Timer timer = new Timer { Interval = 200 };
            // The timer is disposed on its first tick so it fires only once. ExitThread then ends
            // Application.Run.
            timer.Tick += (sender, e) => { timer.Dispose(); loop.ExitThread(); };
            timer.Start();
            Application.Run(loop);
        }
    }
}
