/*
 * Copies one NativeValue into another through pointers, casting both to the native type for a
 * native copy.
 */
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

[NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB]
internal struct NativeValue
{
    [SpecialName]
    public static unsafe void AssignFrom(NativeValue* target, NativeValue* source)
    {
        Module1.CopyNativeValue((std.NativeValue*)target, (std.NativeValue*)source);
    }
}
