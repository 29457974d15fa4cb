using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

namespace BRISATO.Text
{
    /// <summary>
    /// The 16-byte size and sequential layout must match the native class, because instances are
    /// handled by pointer: the chars at +0, the length with terminator at +8, the char count at +12.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB]
    public struct cString
    {
        [SpecialName]
        public static unsafe void AssignFrom(cString* s, cString* s2)
        {
            // Copies s2 into s through native code; both pointers must point at valid native
            // strings.
            Module1.AssignCString(s, s2);
        }

        [SpecialName]
        public static unsafe void Release(cString* value)
        {
            // Frees the native storage but leaves the struct memory to its owner.
            Module1.FreeCString(value);
        }
    }
}
