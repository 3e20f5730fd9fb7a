// Stand-in for COM, comutil and the ADO type library's native types (no COM on this host).
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 16)] [NativeCppClass] internal struct _GUID { }
[StructLayout(LayoutKind.Sequential, Size = 4)] [NativeCppClass] internal struct IUnknown { }
[StructLayout(LayoutKind.Sequential, Size = 12)] [NativeCppClass] internal struct _Connection { }
[StructLayout(LayoutKind.Sequential, Size = 12)] [NativeCppClass] internal struct _Recordset { }
[StructLayout(LayoutKind.Sequential, Size = 12)] [NativeCppClass] internal struct Fields { }
[StructLayout(LayoutKind.Sequential, Size = 12)] [NativeCppClass] internal struct Field { }
[StructLayout(LayoutKind.Sequential, Size = 8)] [NativeCppClass] internal struct _com_error { }
[StructLayout(LayoutKind.Explicit, Size = 16)] [NativeCppClass]
internal unsafe struct tagVARIANT
{
    [FieldOffset(0)] internal ushort vt;
}
/// <summary>
/// Only vt and bstrVal are laid out here, where comutil's _variant_t also has constructors,
/// conversions and a destructor that clears the VARIANT.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 16)] [NativeCppClass]
internal unsafe struct _variant_t
{
    [FieldOffset(0)] internal ushort vt;
    [FieldOffset(8)] internal char* bstrVal;
}
[StructLayout(LayoutKind.Sequential, Size = 8)] [NativeCppClass] internal unsafe struct FieldPtr { internal Field* m_pInterface; }
[StructLayout(LayoutKind.Sequential, Size = 8)] [NativeCppClass] internal unsafe struct _ConnectionPtr { internal _Connection* m_pInterface; }
[StructLayout(LayoutKind.Sequential, Size = 8)] [NativeCppClass] internal unsafe struct _RecordsetPtr { internal _Recordset* m_pInterface; }
[StructLayout(LayoutKind.Sequential, Size = 8)] [NativeCppClass] internal unsafe struct FieldsPtr { internal Fields* m_pInterface; }

internal partial struct _bstr_t
{
    [StructLayout(LayoutKind.Sequential, Size = 12)] [NativeCppClass] internal struct Data_t { }
}
