namespace melravo.Win32
{
    /// <summary>
    /// Win32 Message codes
    /// </summary>
    public enum WM
    {
        /// <summary>
        /// Sent as a signal that a window or an application should terminate.
        /// </summary>
        /// <remarks>
        /// See: MSDN LIbrary (http://msdn.microsoft.com/en-us/library/ms632620(VS.85).aspx) for more details
        /// </remarks>
        Close = 16,

        /// <summary>
        /// Indicates a request to terminate an application, and is generated when the application 
        /// calls the PostQuitMessage function. This message causes the GetMessage function to return zero.
        /// </summary>
        /// <remarks>
        /// See: MSDN LIbrary (http://msdn.microsoft.com/en-us/library/ms632621(VS.85).aspx) for more details
        /// </remarks>
        Quit = 18,

        /// <summary>
        /// Sent to the dialog box procedure immediately before a dialog box is displayed.
        /// </summary>
        /// <remarks>
        /// See: MSDN LIbrary (http://msdn.microsoft.com/en-us/library/ms632621(VS.85).aspx) for more details
        /// </remarks>
        InitialiseDialog = 272,

        /// <summary>
        /// Sent when a window is being destroyed, it is sent to the window after its window procedure 
        /// has processed the message.
        /// </summary>
        /// <remarks>
        /// See: MSDN LIbrary (http://msdn.microsoft.com/en-us/library/ms632620(VS.85).aspx) for more details
        /// </remarks>
        Destroy = 2,

        /// <summary>
        /// Posted when the user presses the left mouse button while the cursor is in the client area of a window.
        /// </summary>
        /// <remarks>
        /// See: MSDN LIbrary (http://msdn.microsoft.com/en-us/library/ms632612(VS.85).aspx) for more details
        /// </remarks>
        LeftMouseDown = 513,

        /// <summary>
        /// Posted when the user presses the right mouse button while the cursor is in the client area of a window.
        /// </summary>
        /// <remarks>
        /// See: MSDN LIbrary (http://msdn.microsoft.com/en-us/library/ms632644(VS.85).aspx) for more details
        /// </remarks>
        RightMouseDown = 516,

        /// <summary>
        /// Posted when the user presses the middle mouse button while the cursor is in the client area of a window.
        /// </summary>
        /// <remarks>
        /// See: MSDN LIbrary (http://msdn.microsoft.com/en-us/library/ms632641(VS.85).aspx) for more details
        /// </remarks>
        MiddleMouseDown = 519,

        /// <summary>
        /// Posted when the user releases the middle mouse button while the cursor is in the client area of a window.
        /// </summary>
        /// <remarks>
        /// See: MSDN LIbrary (http://msdn.microsoft.com/en-us/library/ms632642(VS.85).aspx) for more details
        /// </remarks>
        MiddleMouseUp = 520,

        /// <summary>
        /// Posted when the user releases the left mouse button while the cursor is in the client area of a window.
        /// </summary>
        /// <remarks>
        /// See: MSDN LIbrary (http://msdn.microsoft.com/en-us/library/ms632615(VS.85).aspx) for more details
        /// </remarks>
        LeftMouseUp = 514,

        /// <summary>
        /// Posted when the user releases the right mouse button while the cursor is in the client area of a window.
        /// </summary>
        /// <remarks>
        /// See: MSDN LIbrary (http://msdn.microsoft.com/en-us/library/ms632647(VS.85).aspx) for more details
        /// </remarks>
        RightMouseUp = 517,

        /// <summary>
        /// Posted when the user double-clicks the left mouse button while the cursor is in the client area of a window
        /// </summary>
        /// <remarks>
        /// See: MSDN LIbrary (http://msdn.microsoft.com/en-us/library/ms632614(VS.85).aspx) for more details
        /// </remarks>
        LeftMouseDblClick = 515,

        /// <summary>
        /// Posted when the user double-clicks the right mouse button while the cursor is in the client area of a window
        /// </summary>
        /// <remarks>
        /// See: MSDN LIbrary (http://msdn.microsoft.com/en-us/library/ms632644(VS.85).aspx) for more details
        /// </remarks>
        RightMouseDblClick = 518,

        /// <summary>
        /// Posted when the user double-clicks the middle mouse button while the cursor is in the client area of a window
        /// </summary>
        /// <remarks>
        /// See: MSDN LIbrary (http://msdn.microsoft.com/en-us/library/ms632641(VS.85).aspx) for more details
        /// </remarks>
        MiddleMouseDblClick = 521,

        /// <summary>
        /// Posted when a non-system key is pressed.
        /// </summary>
        /// <remarks>
        /// See: MSDN LIbrary (http://msdn.microsoft.com/en-us/library/ms646281(VS.85).aspx) for more details
        /// </remarks>
        KeyDown = 256,

        /// <summary>
        /// Posted when a non-system key is released.
        /// </summary>
        /// <remarks>
        /// See: MSDN LIbrary (http://msdn.microsoft.com/en-us/library/ms646282(VS.85).aspx) for more details
        /// </remarks>
        KeyUp = 257,

        /// <summary>
        /// Sent to a window whenever part of the client area needs to be repainted.
        /// </summary>
        /// <remarks>
        /// See: MSDN LIbrary (http://msdn.microsoft.com/en-us/library/ms632655(VS.85).aspx) for more details
        /// </remarks>
        Paint = 15,

        /// <summary>
        /// Sent to a window when the window's background must be erased
        /// </summary>
        /// <remarks>
        /// See: MSDN LIbrary (http://msdn.microsoft.com/en-us/library/ms632632(VS.85).aspx) for more details
        /// </remarks>
        EraseBackground = 20,

        /// <summary>
        /// Posted to a window when the cursor moves.
        /// </summary>
        /// <remarks>
        /// See: MSDN LIbrary (http://msdn.microsoft.com/en-us/library/ms632637(VS.85).aspx) for more details
        /// </remarks>
        MouseMove = 512,

        /// <summary>
        /// Sent when a window is losing the keyboard focus.
        /// </summary>
        /// <remarks>
        /// See: MSDN LIbrary (http://msdn.microsoft.com/en-us/library/ms646285(VS.85).aspx) for more details
        /// </remarks>
        KillFocus = 8,

        /// <summary>
        /// Sent when a window gains the keyboard focus.
        /// </summary>
        /// <remarks>
        /// See: MSDN LIbrary (http://msdn.microsoft.com/en-us/library/ms646282(VS.85).aspx) for more details
        /// </remarks>
        SetFocus = 7,

        /// <summary>
        /// Sets the text of a window.
        /// </summary>
        /// <remarks>
        /// See: MSDN LIbrary (http://msdn.microsoft.com/en-us/library/ms632644(VS.85).aspx) for more details
        /// </remarks>
        SetText = 12,

        /// <summary>
        /// Copies the text that corresponds to a window into a buffer provided by the caller.
        /// </summary>
        /// <remarks>
        /// See: MSDN LIbrary (http://msdn.microsoft.com/en-us/library/ms632628(VS.85).aspx) for more details
        /// </remarks>
        GetText = 13,

        /// <summary>
        /// Determines the length, in characters, of the text associated with a window.
        /// </summary>
        /// <remarks>
        /// See: MSDN LIbrary (http://msdn.microsoft.com/en-us/library/ms632630(VS.85).aspx) for more details
        /// </remarks>
        GetTextLength = 14,

        /// <summary>
        /// Sent to a window when its frame must be painted.
        /// </summary>
        /// <remarks>
        /// See: MSDN LIbrary (http://msdn.microsoft.com/en-us/library/ms632633(VS.85).aspx) for more details
        /// </remarks>
        NonClientPaint = 133,

        /// <summary>
        /// Sent when a window is being activated or deactivated.
        /// </summary>
        /// <remarks>
        /// See: MSDN LIbrary (http://msdn.microsoft.com/en-us/library/ms632618(VS.85).aspx) for more details
        /// </remarks>
        Activate = 6,

        /// <summary>
        /// Is sent when the user selects a command item from a menu, when a control sends a notification message to its parent window, or when an accelerator keystroke is translated.
        /// </summary>
        /// <remarks>
        /// See: MSDN LIbrary (http://msdn.microsoft.com/en-us/library/ms632617(VS.85).aspx) for more details
        /// </remarks>
        Command = 273,

        /// <summary>
        /// Sent when a window is created.
        /// </summary>
        /// <remarks>
        /// Note: This value is available on Windows CE version 1.0 and later.For more information, 
        /// see the WM_CREATE message in the Windows XP and Microsoft Windows CE .NET documentation of the Microsoft Platform SDK.
        /// See: MSDN LIbrary (http://msdn.microsoft.com/en-us/library/ms632619(VS.85).aspx) for more details
        /// </remarks>
        Create = 1,
    }
}
