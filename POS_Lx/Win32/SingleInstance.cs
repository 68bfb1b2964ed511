/*
 * Keeps a single running instance with a named mutex and lets later processes command it by
 * broadcasting registered window messages, one per action. Each message is registered with
 * Program.m_sAPPLICATION, so the IDs differ between install paths.
 */
using POS_Lx;
using System;
using System.Threading;

namespace POS_Lx.Win32
{
    public static class SingleInstance
    {
        public static readonly int WM_SHOWFIRSTINSTANCE = WinApi.RegisterWindowMessage( "WM_SHOWFIRSTINSTANCE|{0}", Program.m_sAPPLICATION );
        public static readonly int WM_SHOWCONFIG        = WinApi.RegisterWindowMessage( "WM_SHOWCONFIG|{0}", Program.m_sAPPLICATION );
        public static readonly int WM_EXIT              = WinApi.RegisterWindowMessage( "WM_EXIT|{0}", Program.m_sAPPLICATION );
        public static readonly int WM_ARTICLES          = WinApi.RegisterWindowMessage( "WM_ARTICLES|{0}", Program.m_sAPPLICATION );
        public static readonly int WM_ARTICLES_FULL     = WinApi.RegisterWindowMessage( "WM_ARTICLES_FULL|{0}", Program.m_sAPPLICATION );
        public static readonly int WM_RECEIPTS          = WinApi.RegisterWindowMessage( "WM_RECEIPTS|{0}", Program.m_sAPPLICATION );
        public static readonly int WM_CUSTOMERS         = WinApi.RegisterWindowMessage( "WM_CUSTOMERS|{0}", Program.m_sAPPLICATION );
        /// <summary>
        /// Held in a static field for the process lifetime, keeping ownership of the mutex while
        /// this instance runs.
        /// </summary>
        private static Mutex m_rMutex;

        /// <summary>
        /// If a mutex with the lowercased program name opens, another instance holds it and the
        /// result is false. Otherwise a new mutex is created and owned, and the result is false
        /// only if another process created it in between.
        /// </summary>
        public static bool IsSingleInstance()
        {
            string sMutexName = Program.m_sNAME;

            sMutexName = sMutexName.ToLower();
            try
            {
                Mutex.OpenExisting( sMutexName ).Dispose();
            } catch
            {
                bool bCreatedNew;
                m_rMutex = new Mutex( true, sMutexName, out bCreatedNew );
                return bCreatedNew;
            }
            return false;
        }

        /// <summary>
        /// Posted to all top-level windows without waiting; windows that did not register this
        /// message ignore it.
        /// </summary>
        public static void ShowFirstInstance()
        {
            WinApi.PostMessage( (System.IntPtr)WinApi.HWND_BROADCAST, WM_SHOWFIRSTINSTANCE, IntPtr.Zero, IntPtr.Zero );
        }

        public static void ShowConfig()
        {
            WinApi.PostMessage( (System.IntPtr)WinApi.HWND_BROADCAST, WM_SHOWCONFIG, IntPtr.Zero, IntPtr.Zero );
        }

        public static void Exit()
        {
            WinApi.PostMessage( (System.IntPtr)WinApi.HWND_BROADCAST, WM_EXIT, IntPtr.Zero, IntPtr.Zero );
        }

        public static void Articles()
        {
            WinApi.PostMessage( (System.IntPtr)WinApi.HWND_BROADCAST, WM_ARTICLES, IntPtr.Zero, IntPtr.Zero );
        }
        public static void ArticlesFull()
        {
            WinApi.PostMessage( (System.IntPtr)WinApi.HWND_BROADCAST, WM_ARTICLES_FULL, IntPtr.Zero, IntPtr.Zero );
        }
        public static void Receipts()
        {
            WinApi.PostMessage( (System.IntPtr)WinApi.HWND_BROADCAST, WM_RECEIPTS, IntPtr.Zero, IntPtr.Zero );
        }
        public static void Customers()
        {
            WinApi.PostMessage( (System.IntPtr)WinApi.HWND_BROADCAST, WM_CUSTOMERS, IntPtr.Zero, IntPtr.Zero );
        }
    }
}
