/*
 * A 4-byte native value whose assignment hook copy-constructs target from source through
 * Module1.BstrCopyConstruct, and whose release hook runs Module1.BstrDestruct on target.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal partial struct _bstr_t
{
    [SpecialName]
    public static unsafe void AssignFrom(_bstr_t* target, _bstr_t* source)
    {
        Module1.BstrCopyConstruct(target, source);
    }

    [SpecialName]
    public static unsafe void ReleaseString(_bstr_t* target)
    {
        Module1.BstrDestruct(target);
    }
}
