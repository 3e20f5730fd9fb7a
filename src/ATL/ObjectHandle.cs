/*
 * A 4-byte native value whose copy hook builds target from source through Module1.StringConstruct,
 * and whose release hook runs Module1.StringDestruct on target; both work on raw pointers.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

namespace ATL
{
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    [DebugInfoInPDB]
    [MiscellaneousBits(64)]
    [NativeCppClass]
    internal struct ObjectHandle
    {
        [SpecialName]
        public static unsafe void CopyFrom(ObjectHandle* target, ObjectHandle* source)
        {
            Module1.StringConstruct(target, source);
        }

        [SpecialName]
        public static unsafe void ReleaseHandle(ObjectHandle* target)
        {
            Module1.StringDestruct(target);
        }
    }
}
