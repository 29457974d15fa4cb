using System;
using System.Collections.Generic;
using System.Windows.Forms;
using melravo.Text;

namespace melravo.Win32
{
    public class WinAPIInterop
    {
        static string Author = "Sam Example";
        static string Copyright = "Copyright (c) Sam Example 2009";

        /// <summary>
        /// Uses the framework message box directly, not this library's MsgBox wrapper.
        /// </summary>
        public static void About()
        {
            System.Windows.Forms.MessageBox.Show(AboutText(), "About WinAPIInterop",
                System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        public static string AboutText()
        {
            string szOutput = "WinAPIInterop lib written by: " + WinAPIInterop.Author + "\r\n"
                + WinAPIInterop.Copyright;
            return szOutput;
        }

        /// <summary>
        /// Enables double buffering of a listview object
        /// </summary>
        /// <param name="pListView">The listview control to set double buffering</param>
        public static unsafe void EnableLVDblBuf(System.Windows.Forms.ListView pListView) {
            if (pListView == null)
                throw new System.NullReferenceException("List view pointer is null!");
            uint styles;
            // Handle creates the native window if it does not exist yet, so this can force handle
            // creation.
            HWND__* hWnd = (HWND__*)pListView.Handle.ToPointer();
            // Reads the current extended list view styles so that adding the double buffer flag
            // keeps the others.
            styles = (uint)Module1.SendMessage(hWnd, 0x1037, 0, 0);
            styles |= 0x00010000;
            // Writes the merged styles back; the wParam mask is 0, passed as in the read call.
            Module1.SendMessage(hWnd, 0x1036, 0, (int)styles);
        }
        
        public static unsafe void SetRedraw(IntPtr hWnd, bool bState)
        {
            // Message 11 toggles redraw; wParam 1 enables it and 0 disables it, lParam is unused.
            Module1.SendMessage((HWND__*)hWnd.ToPointer(), 11U,
                (bState ? 1U : 0U), 0);
        }

        /// <summary>
        /// Posts a close message to a window. POST MESSAGE DOES NOT GUARANTEE PROCESSING!!!
        /// </summary>
        /// <param name="hWnd">HWND of the window to close</param>
        public static unsafe void PostMsgClose(IntPtr hWnd)
        {
            // The close message is only queued; the window may ignore it or handle it later.
            Module1.PostMessageA((HWND__*)hWnd.ToPointer(), (uint)WM.Close, 
                0, 0);
        }

        /// <summary>
        /// Post a quit message to the OS
        /// </summary>
        /// <param name="nCode">Always set to 0, zero</param>
        public static void PostQuitMsg(int nCode)
        {
            Module1.PostQuitMessage(nCode);
        }

        /// <summary>
        /// Sends a ANSI message to the GUI
        /// </summary>
        /// <param name="hWnd">HWND of the window to send message to</param>
        /// <param name="nMsg">The message ID to send</param>
        public static unsafe IntPtr WINAPISendMessageA(IntPtr hWnd, UInt32 nMsg, IntPtr wParam, IntPtr lParam)
        {
            IntPtr pr = new IntPtr(Module1.SendMessageA((HWND__*)hWnd.ToPointer(), nMsg, 
                (uint)wParam.ToPointer(), (int)lParam.ToPointer()));
            return pr;
        }

        /// <summary>
        /// Sends a Unicode string message to the GUI
        /// </summary>
        /// <param name="hWnd">The window to send message to</param>
        /// <param name="nMsg">The message ID to send</param>
        public static unsafe IntPtr WINAPISendMessageW(IntPtr hWnd, UInt32 nMsg, IntPtr wParam, IntPtr lParam)
        {
            IntPtr pr = new IntPtr(Module1.SendMessageW((HWND__*)hWnd.ToPointer(), nMsg, 
                (uint)wParam.ToPointer(), (int)lParam.ToPointer()));
            return pr;
        }

        /// <summary>
        /// Returns generic API invalid handle value
        /// </summary>
        public static unsafe IntPtr INVALID_HANDLE
        {
            get
            {
                // -1 is the standard Win32 invalid handle value.
                IntPtr pr = new IntPtr(-1);
                return pr;
            }
        }

        /// <summary>
        /// Sets the apps current directory
        /// </summary>
        public static unsafe melravo.Text.cString CurrentDirectory
        {
            set
            {
                // Uses the ANSI call, so characters outside the current code page may not survive;
                // value must not be null.
                Module1.SetCurrentDirectoryA(Module1.CStringData(value.pBuf));
            }
        }

        /// <summary>
        /// Returns API MaxPath constant
        /// </summary>
        public static long MaxPath
        {
            get
            {
                // 260 is the Win32 MAX_PATH limit, in characters and counting the terminator.
                long l = 260;
                return l;
            }
        }
    }
}
