using System;

namespace melravo.IO {
    /// <summary>
    /// Managed owner of one native file reader. Every member passes pFile straight to Module1, so
    /// after Dispose nulls it, further calls hand a null pointer to native code.
    /// </summary>
    public class cFileReader : IDisposable {
        // Unmanaged cFileReader pointer
        unsafe BRISATO.IO.cFileReader* pFile;

        /// <summary>
        /// Opens the file at szPath for binary reading; a path that does not open gives a reader
        /// whose Error() is true.
        /// </summary>
        internal unsafe cFileReader(melravo.Text.cString szPath) {
            pFile = Module1.OpenFileReader(Module1.CStringData(szPath.pBuf));
        }

        /// <summary>
        /// Checks for reading errors
        /// </summary>
        /// <returns>Returns <c>true</c> if there was an error otherwise <c>false</c>.</returns>
        public unsafe bool Error() {
            return Module1.HasFileReaderError(pFile);
        }

        /// <summary>
        /// Gets the entire size of the file where read is done.
        /// </summary>
        /// <returns>Returns the file size in bytes.</returns>
		public unsafe long FileSize() {
            // The size measured when the file was opened, kept natively at +8; -1 where the file
            // did not open or has been closed.
            return Module1.GetFileReaderPosition(pFile);
		}

        public unsafe bool EndOfStream() {
            return Module1.IsAtFileReaderEnd(pFile);
        }

        /// <summary>
        /// Closes the file
        /// </summary>
        /// <returns>Returns void</returns>
		public unsafe void CloseFile() {
            // Closing does not free the native object or clear pFile; Dispose is still needed
            // afterwards.
            Module1.CloseFileReader(pFile);
		}

        public unsafe UInt16 ReadUInt16() {
            return Module1.ReadFileReaderUInt16(pFile);
        }

        public unsafe UInt32 ReadUInt32() {
            return Module1.ReadFileReaderUInt32(pFile);
        }

        public unsafe UInt64 ReadUInt64() {
            return Module1.ReadFileReaderUInt64(pFile);
        }

        public unsafe byte ReadUInt8() {
            return Module1.ReadFileReaderUInt8(pFile); 
        }

        public unsafe Int16 ReadInt16() {
            return Module1.ReadFileReaderInt16(pFile);
        }

        public unsafe Int32 ReadInt32() {
            return Module1.ReadFileReaderInt32(pFile);
        }

        public unsafe Int64 ReadInt64() {
            return Module1.ReadFileReaderInt64(pFile);
        }

        public unsafe sbyte ReadInt8() {
            return Module1.ReadFileReaderInt8(pFile);
        }

        /// <summary>
        /// The managed File_Seek is cast by value to the native enum, so both must keep the same
        /// numbers.
        /// </summary>
        public unsafe void Seek(IO.File_Seek seek_where_from, int amount) {
            Module1.SeekFileReader(pFile, (BRISATO.IO.File_Seek)seek_where_from, amount);
        }

        public unsafe int Position() {
            return Module1.TellFileReader(pFile);
        }

        /// <summary>
        /// Frees the native reader once; the null check and clearing make repeated calls harmless.
        /// </summary>
        unsafe void dtm() {
            if (pFile != null) {
                Module1.DeleteFileReader(pFile, 1U);
                pFile = null;
            }
        }

        /// <summary>
        /// There is no finalizer, so an undisposed reader's native memory is only freed if Dispose
        /// is called.
        /// </summary>
        protected virtual void Dispose(bool disposing) {
            if (disposing) {
                dtm();
            }
        }

        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
