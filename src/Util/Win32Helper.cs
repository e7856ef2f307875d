/*
 * Hooks the main window's message loop so that window messages can end the process or report a
 * finished install. The constructor needs the main window's handle to exist, and it stores itself
 * in the static instance field used by the hook.
 */
using System;
using System.Windows.Interop;
using System.Windows;

namespace TormeNex.Util
{
    public delegate void InstallDoneEventHandler();

    public class Win32Helper
    {
        public event InstallDoneEventHandler InstallDoneCallback;
        public const int WM_USER = 0x0400;
        /// <summary>
        /// WM_USER + 0x100 is 0x0500, a private message meaning copying has finished.
        /// </summary>
        public const int WM_FINISH_COPYING = WM_USER + 0x100;
        public const int WM_CLOSE = 0x0010;
        public static Win32Helper instance;

        public Win32Helper()
        {
            HwndSource source = HwndSource.FromHwnd((new WindowInteropHelper(Application.Current.MainWindow)).Handle);
            source.AddHook(new HwndSourceHook(WndProc));
            instance = this;
        }
        
        private static IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, 
                                ref bool handled)
        {
            // The handled flag is left unset, so these messages still reach normal processing.
            switch(msg)
            {
                case WM_CLOSE:
                    System.Environment.Exit((int)ExitCodes.Success);
                    break;
                case WM_FINISH_COPYING:
                    if(instance.InstallDoneCallback != null)
                    {
                        instance.InstallDoneCallback();
                    }
                    break;
            }

            return IntPtr.Zero;
        }
    }
}
