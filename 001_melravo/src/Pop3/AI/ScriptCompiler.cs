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

        // Pointer to last compilation log
        static unsafe BRISATO.Text.cString* szLogText;

        /// <summary>
        /// Returns last compilation log, if there is any, else an empty string
        /// </summary>
        /// <returns>Returns a cString containing the compiler log</returns>
        public static unsafe cString GetLastLog()
        {
            // Builds a new managed string from the static log pointer each call.
            cString pString = new cString(szLogText);
            return pString;
        }

        /// <summary>
        /// This frees the native log string but does not null it, so a second Dispose would pass
        /// the freed pointer again.
        /// </summary>
        unsafe void dtn() {
            if (Module1.szLogString != null)
                Module1.DeleteCString(Module1.szLogString, 1U);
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
