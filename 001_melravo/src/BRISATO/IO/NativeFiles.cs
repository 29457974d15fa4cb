using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

namespace BRISATO.IO
{
    /// <summary>
    /// Native reader: the FILE* at +0 and the file's size (a long) at +8.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB]
    public struct cFileReader
    {
    }

    /// <summary>
    /// Native writer: the FILE* at +0.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB]
    public struct cFileWriter
    {
    }

    /// <summary>
    /// Native file information: a valid byte at +0 and the file's size (a long) at +8.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB]
    public struct cFileInfo
    {
    }

    /// <summary>
    /// The same numbers as melravo.IO.File_Seek and as fseek's origins.
    /// </summary>
    public enum File_Seek
    {
        Seek_Begin = 0,
        Seek_Current = 1,
        Seek_End = 2,
    }
}
