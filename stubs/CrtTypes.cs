// Stand-in for the C runtime's managed start-up types (the C++/CLI module start-up, msvcmrt).
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal enum __enative_startup_state { __uninitialized, __initializing, __initialized }

internal class Progress
{
    internal enum State { NotStarted, Started, Finished }
}

internal class ThisModule { }

internal static partial class Module1
{
    [StructLayout(LayoutKind.Sequential, Size = 8)] [NativeCppClass] internal struct ManagedPointer { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] [NativeCppClass] internal struct LanguageSupport { }
}
