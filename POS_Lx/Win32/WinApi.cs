/*
 * Wraps a few user32 calls: registering a window message from a formatted name, posting messages,
 * and bringing a window to the front. Processes that register the same resulting string get the
 * same message number, so PostMessage with HWND_BROADCAST can reach windows of another process.
 */
using System;
using System.Runtime.InteropServices;

namespace POS_Lx.Win32
{
    internal static class WinApi
    {
        public const int HWND_BROADCAST = 0xffff;
        private const int SW_RESTORE    = 9;

        [DllImport( "user32.dll", EntryPoint = "RegisterWindowMessage", CharSet = CharSet.Auto )]
        private static extern int RegisterWindowMessageApi( string i_sMessage );

        [DllImport( "user32.dll" )]
        public static extern bool PostMessage( IntPtr i_hWnd, int i_iMsg, IntPtr i_wParam, IntPtr i_lParam );

        [DllImport( "user32.dll" )]
        private static extern bool ShowWindow( IntPtr i_hWnd, int i_iCmdShow );

        [DllImport( "user32.dll" )]
        private static extern bool SetForegroundWindow( IntPtr i_hWnd );

        public static int RegisterWindowMessage( string i_sFormat, params object[] i_aArgs )
        {
            return RegisterWindowMessageApi( String.Format( i_sFormat, i_aArgs ) );
        }

        public static void ShowToFront( IntPtr i_hWnd )
        {
            // Restoring first brings a minimized window back before it is made the foreground
            // window.
            ShowWindow( i_hWnd, SW_RESTORE );
            SetForegroundWindow( i_hWnd );
        }
    }
}
