using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

namespace BRISATO.Graphics.Colour
{
    /// <summary>
    /// Native colour: alpha, red, green and blue, one byte each from +0.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB]
    public struct cColour
    {
    }
}
