// Stand-in for the Win32 SDK's handle and structure types (windows.h), 32-bit layout.
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// Only the 32-bit sizes of these Win32 types are kept: none declares its fields, unlike windows.h,
/// and tagCREATESTRUCTA names only style, lpszClass and dwExStyle, at their real offsets.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)] [NativeCppClass] internal struct HWND__ { }
[StructLayout(LayoutKind.Sequential, Size = 4)] [NativeCppClass] internal struct HDC__ { }
[StructLayout(LayoutKind.Sequential, Size = 4)] [NativeCppClass] internal struct HICON__ { }
[StructLayout(LayoutKind.Sequential, Size = 4)] [NativeCppClass] internal struct HINSTANCE__ { }
[StructLayout(LayoutKind.Sequential, Size = 4)] [NativeCppClass] internal struct HBITMAP__ { }
[StructLayout(LayoutKind.Sequential, Size = 4)] [NativeCppClass] internal struct HBRUSH__ { }
[StructLayout(LayoutKind.Sequential, Size = 4)] [NativeCppClass] internal struct HFONT__ { }
[StructLayout(LayoutKind.Sequential, Size = 4)] [NativeCppClass] internal struct HRGN__ { }
[StructLayout(LayoutKind.Sequential, Size = 4)] [NativeCppClass] internal struct HMENU__ { }
[StructLayout(LayoutKind.Sequential, Size = 16)] [NativeCppClass] internal struct tagRECT { }
[StructLayout(LayoutKind.Sequential, Size = 28)] [NativeCppClass] internal struct tagMSG { }
[StructLayout(LayoutKind.Sequential, Size = 16)] [NativeCppClass] internal struct _SYSTEMTIME { }
[StructLayout(LayoutKind.Sequential, Size = 20)] [NativeCppClass] internal struct _DOCINFOA { }
[StructLayout(LayoutKind.Sequential, Size = 60)] [NativeCppClass] internal struct tagLOGFONTA { }
[StructLayout(LayoutKind.Sequential, Size = 56)] [NativeCppClass] internal struct tagTEXTMETRICA { }
[StructLayout(LayoutKind.Sequential, Size = 24)] [NativeCppClass] internal struct _RTL_CRITICAL_SECTION { }
[StructLayout(LayoutKind.Explicit, Size = 48)] [NativeCppClass]
internal struct tagCREATESTRUCTA
{
    [FieldOffset(32)] internal int style;
    [FieldOffset(40)] internal int lpszClass;
    [FieldOffset(44)] internal int dwExStyle;
}
