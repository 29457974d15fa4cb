using System;
using System.Windows.Forms;

using melravo.Text;

namespace melravo.Win32
{
    public partial class MsgBox {

        /// <summary>
        /// Win32 MessageBox
        /// </summary>
        /// <param name="szMessage">Body text of the message box</param>
        /// <param name="szTitle">Title text of the message box (Titlebar text)</param>
        /// <param name="buttons">Buttons to show i.e. ok, cancel</param>
        /// <param name="icon">Message box icon</param>
        /// <param name="defaultButton">The button that is the default</param>
        /// <returns>Result of buttons pressed i.e. ok, cancel</returns>
        public static DialogResult Show(cString szMessage,
                                        cString szTitle,
                                        MessageBoxButtons buttons,
                                        MessageBoxIcon icon,
                                        MessageBoxDefaultButton defaultButton) {
            // No owner window.
            return Show(IntPtr.Zero, szMessage, szTitle, buttons, icon, defaultButton);
        }

        /// <summary>
        /// Win32 MessageBox
        /// </summary>
        /// <param name="hwndOwner">HWND of the parent i.e. main window</param>
        /// <param name="szMessage">Body text of the message box</param>
        /// <param name="szTitle">Title text of the message box (Titlebar text)</param>
        /// <param name="buttons">Buttons to show i.e. ok, cancel</param>
        /// <param name="icon">Message box icon</param>
        /// <param name="defaultButton">The button that is the default</param>
        /// <returns>Result of buttons pressed i.e. ok, cancel</returns>
        public static unsafe DialogResult Show(IntPtr hwndOwner,
                                               cString szMessage,
                                               cString szTitle,
                                               MessageBoxButtons buttons,
                                               MessageBoxIcon icon,
                                               MessageBoxDefaultButton defaultButton) {
            // The WinForms enums carry the MB_* values, and DialogResult the ID* values.
            return (DialogResult)Module1.MessageBoxA((HWND__*)hwndOwner.ToPointer(),
                Module1.CStringData(szMessage.pBuf), Module1.CStringData(szTitle.pBuf),
                (uint)buttons | (uint)icon | (uint)defaultButton);
        }
    }
}
