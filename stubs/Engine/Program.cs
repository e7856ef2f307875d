// Stands in for the installer engine, another program that is not part of this project. It starts
// the front end, waits until the user has started the install, then tells the front end that
// copying is done. It does no copying.
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using TormeNex.Util;

namespace TormeNex.Engine
{
    class Program
    {
        [DllImport("user32.dll")]
        static extern bool PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Engine.exe TormeNex.exe [/updateFlow PREVIOUS CURRENT]
        /// </summary>
        static int Main(string[] args)
        {
            Process frontEnd = Process.Start(args[0], String.Join(" ", args.Skip(1)));

            Mutex installStarted = null;
            while (!frontEnd.HasExited && !Mutex.TryOpenExisting(MutexHelper.Messages.Install_Started.ToString(), out installStarted))
            {
                Thread.Sleep(250);
            }

            if (installStarted != null)
            {
                frontEnd.Refresh();
                PostMessage(frontEnd.MainWindowHandle, Win32Helper.WM_FINISH_COPYING, IntPtr.Zero, IntPtr.Zero);
            }

            frontEnd.WaitForExit();
            Console.WriteLine("The front end exited with code {0}.", frontEnd.ExitCode);
            return frontEnd.ExitCode;
        }
    }
}
