using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

namespace Populous.HDR
{
    /// <summary>
    /// Native map header: the level name at 0 to 31, flags and bytes to 98, start markers in
    /// byte pairs from 99 (index 255 reaches 610).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 616), NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB]
    public struct cHeaderData
    {
    }
}
