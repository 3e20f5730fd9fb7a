// Stand-in for ATL's native types: CString (CStringT, CSimpleStringT, ObjectHandle: one pointer to its text), CComBSTR, times.
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ATL
{
    /// <summary>
    /// Only the size: none of these has ATL's members or methods.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)] [NativeCppClass] internal struct CStringT { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] [NativeCppClass] internal struct CSimpleStringT { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] [NativeCppClass] internal struct IAtlStringMgr { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] [NativeCppClass] internal struct CComBSTR { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] [NativeCppClass] internal struct CTime { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] [NativeCppClass] internal struct COleDateTime { }
    [StructLayout(LayoutKind.Sequential, Size = 24)] [NativeCppClass] internal struct CComCriticalSection { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] [NativeCppClass] internal struct CAtlReleaseManagedClassFactories { }
}
