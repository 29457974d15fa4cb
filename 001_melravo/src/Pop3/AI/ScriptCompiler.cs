using System;

using melravo.Text;

namespace Pop3.AI
{
    /// <summary>
    /// Compiles and decompiles ei files, used in cgl files and other maps.
    /// </summary>
	public class ScriptCompiler : IDisposable {
        public static melravo.Text.cString OriginalAuthor
        {
            get
            {
                cString s = new cString("Robin Sample");
                return s;
            }
        }

        /// <summary>
        /// Returns last compilation log, if there is any, else an empty string
        /// </summary>
        /// <returns>Returns a cString containing the compiler log</returns>
        public static unsafe cString GetLastLog()
        {
            // Builds a new managed string from the static log pointer each call.
            cString pString = new cString(Module1.szLogString);
            return pString;
        }

        /// <summary>
        /// Frees the native log string and clears the pointer, so a second Dispose does nothing.
        /// </summary>
        unsafe void dtn() {
            if (Module1.szLogString != null) {
                Module1.DeleteCString(Module1.szLogString, 1U);
                Module1.szLogString = null;
            }
        }

        /// <summary>
        /// Internal, so only this assembly creates compilers.
        /// </summary>
        internal ScriptCompiler() {
        }

        protected virtual void Dispose(bool disposing) {
            if (disposing) {
                dtn();
            }
        }

        /// <summary>
        /// Destructor
        /// </summary>
        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        }

}
