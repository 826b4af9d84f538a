using System;
using System.Windows.Forms;

namespace Program.Tests
{
    // Holds a real key down under Xvfb (xdotool), so that Control.ModifierKeys sees it.
    internal static class KeyState
    {
        public static void Hold(string windowTitle, string key, Action action)
        {
            Xdotool("search --name " + windowTitle + " windowfocus keydown " + key);
            try { action(); }
            finally { Xdotool("keyup " + key); }
        }

        private static void Xdotool(string arguments)
        {
            System.Diagnostics.Process.Start("xdotool", arguments).WaitForExit();
            for (int i = 0; i < 20; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }
    }
}
