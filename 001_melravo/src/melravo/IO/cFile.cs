using System;

namespace melravo.IO
{
    public class cFile 
    {
        /// <summary>
        /// Opens the file for read only.
        /// </summary>
        /// <param name="szPath">File path.</param>
        /// <returns>cFileReader class pointer/object.</returns>
		public static cFileReader OpenRead(melravo.Text.cString szPath) {
            // Null is rejected before the native reader is built, so no reader is made for a
            // missing path.
            if (object.ReferenceEquals(szPath, null))
                throw new System.NullReferenceException("szPath");
            return new cFileReader(szPath);
        }

        /// <summary>
        /// Opens the file for write only.
        /// </summary>
        /// <param name="szPath">File path.</param>
        /// <returns>cFileWriter class pointer/object.</returns>
        public static cFileWriter OpenWrite(melravo.Text.cString szPath) {
            // Same null rule as OpenRead, applied before the writer is built.
            if (object.ReferenceEquals(szPath, null))
                throw new System.NullReferenceException("szPath");
            return new cFileWriter(szPath);
        }

    }
}
