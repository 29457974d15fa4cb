using System;
using System.Windows.Forms;
using System.Security.Principal;
using System.Security;

using melravo.Text;

namespace melravo.Win32
{
    /// <summary>
    /// Wrapper of Win32 MessageBox
    /// </summary>
    public partial class MsgBox {

        /// <summary>
        /// Internal so callers use the static Show overloads instead of making instances.
        /// </summary>
        internal MsgBox() {
        }

        /// <summary>
        /// Win32 MessageBox
        /// </summary>
        /// <param name="szMessage">Body text of the message box</param>
        /// <returns>Result of buttons pressed i.e. ok, cancel</returns>
        public static DialogResult Show(cString szMessage) {
            // An empty title is passed rather than null, so every overload ends in one full Show
            // call with defined values.
            return Show(szMessage, cString.EmptyString());
        }

        /// <summary>
        /// Win32 MessageBox
        /// </summary>
        /// <param name="szMessage">Body text of the message box</param>
        /// <param name="szTitle">Title text of the message box (Titlebar text)</param>
        /// <returns>Result of buttons pressed i.e. ok, cancel</returns>
        public static DialogResult Show(cString szMessage, cString szTitle) {
            // Each shorter overload fills one default and forwards: OK button, then no icon, then
            // the first button as default.
            return Show(szMessage, szTitle, MessageBoxButtons.OK);
        }

        /// <summary>
        /// Win32 MessageBox
        /// </summary>
        /// <param name="szMessage">Body text of the message box</param>
        /// <param name="szTitle">Title text of the message box (Titlebar text)</param>
        /// <param name="buttons">Buttons to show i.e. ok, cancel</param>
        /// <returns>Result of buttons pressed i.e. ok, cancel</returns>
        public static DialogResult Show(cString szMessage, cString szTitle, MessageBoxButtons buttons) {
            return Show(szMessage, szTitle, buttons, MessageBoxIcon.None);
        }

        /// <summary>
        /// Win32 MessageBox
        /// </summary>
        /// <param name="szMessage">Body text of the message box</param>
        /// <param name="szTitle">Title text of the message box (Titlebar text)</param>
        /// <param name="buttons">Buttons to show i.e. ok, cancel</param>
        /// <param name="icon">Message box icon</param>
        /// <returns>Result of buttons pressed i.e. ok, cancel</returns>
        public static DialogResult Show(cString szMessage,
                                        cString szTitle,
                                        MessageBoxButtons buttons,
                                        MessageBoxIcon icon) {
            // The five-argument overload without an owner lives in another part of this partial
            // class.
            return Show(szMessage, szTitle, buttons, icon, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// Win32 MessageBox
        /// </summary>
        /// <param name="hwndOwner">HWND of the parent i.e. main window</param>
        /// <param name="szMessage">Body text of the message box</param>
        /// <returns>Result of buttons pressed i.e. ok, cancel</returns>
        public static DialogResult Show(IntPtr hwndOwner, cString szMessage) {
            // Owner overloads follow the same default chain as the ownerless ones but keep
            // hwndOwner.
            return Show(hwndOwner, szMessage, cString.EmptyString());
        }

        /// <summary>
        /// Win32 MessageBox
        /// </summary>
        /// <param name="hwndOwner">HWND of the parent i.e. main window</param>
        /// <param name="szMessage">Body text of the message box</param>
        /// <param name="szTitle">Title text of the message box (Titlebar text)</param>
        /// <returns>Result of buttons pressed i.e. ok, cancel</returns>
        public static DialogResult Show(IntPtr hwndOwner,
                                        cString szMessage,
                                        cString szTitle) {
            return Show(hwndOwner, szMessage, szTitle, MessageBoxButtons.OK);
        }

        /// <summary>
        /// Win32 MessageBox
        /// </summary>
        /// <param name="hwndOwner">HWND of the parent i.e. main window</param>
        /// <param name="szMessage">Body text of the message box</param>
        /// <param name="szTitle">Title text of the message box (Titlebar text)</param>
        /// <param name="buttons">Buttons to show i.e. ok, cancel</param>
        /// <returns>Result of buttons pressed i.e. ok, cancel</returns>
        public static DialogResult Show(IntPtr hwndOwner,
                                        cString szMessage,
                                        cString szTitle,
                                        MessageBoxButtons buttons) {
            // This skips the five-argument owner overload and passes both remaining defaults at
            // once; the result is the same.
            return Show(hwndOwner, szMessage, szTitle, buttons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// Win32 MessageBox
        /// </summary>
        /// <param name="hwndOwner">HWND of the parent i.e. main window</param>
        /// <param name="szMessage">Body text of the message box</param>
        /// <param name="szTitle">Title text of the message box (Titlebar text)</param>
        /// <param name="buttons">Buttons to show i.e. ok, cancel</param>
        /// <param name="icon">Message box icon</param>
        /// <returns>Result of buttons pressed i.e. ok, cancel</returns>
        public static DialogResult Show(IntPtr hwndOwner,
                                        cString szMessage,
                                        cString szTitle,
                                        MessageBoxButtons buttons,
                                        MessageBoxIcon icon) {
            // The six-argument owner overload lives in another part of this partial class.
            return Show(hwndOwner, szMessage, szTitle, buttons, icon, MessageBoxDefaultButton.Button1);
        }
    }
}
