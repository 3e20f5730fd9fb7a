// Stand-in for the MFC class library's native classes (sized as the 32-bit build lays them out).
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// Unlike MFC, these structs have no constructors, virtual functions or methods; they keep only the
/// 32-bit sizes and a few fields at fixed offsets, so no MFC behaviour runs through them.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)] [NativeCppClass] internal struct CObject { }
[StructLayout(LayoutKind.Sequential, Size = 4)] [NativeCppClass] internal struct CException { }
[StructLayout(LayoutKind.Sequential, Size = 24)] [NativeCppClass] internal struct CRuntimeClass { }
[StructLayout(LayoutKind.Sequential, Size = 8)] [NativeCppClass] internal struct AFX_MSGMAP { }
/// <summary>
/// MFC's CDataExchange also keeps the last control's window and whether that control was an edit
/// box. This stub holds only the save flag and the dialog's CWnd pointer, stored as a 32-bit int.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)] [NativeCppClass] internal struct CDataExchange { internal int m_bSaveAndValidate; internal int m_pDlgWnd; }
[StructLayout(LayoutKind.Sequential, Size = 4)] [NativeCppClass] internal struct CDumpContext { }
[StructLayout(LayoutKind.Sequential, Size = 4)] [NativeCppClass] internal struct CArchive { }
[StructLayout(LayoutKind.Sequential, Size = 4)] [NativeCppClass] internal struct __POSITION { }
[StructLayout(LayoutKind.Explicit, Size = 84)] [NativeCppClass]
internal struct CWnd
{
    [FieldOffset(32)] internal int m_hWnd;
}
[StructLayout(LayoutKind.Sequential, Size = 84)] [NativeCppClass] internal struct CButton { }
[StructLayout(LayoutKind.Sequential, Size = 132)] [NativeCppClass] internal struct CBitmapButton { }
[StructLayout(LayoutKind.Sequential, Size = 84)] [NativeCppClass] internal struct CComboBox { }
[StructLayout(LayoutKind.Sequential, Size = 84)] [NativeCppClass] internal struct CListBox { }
[StructLayout(LayoutKind.Sequential, Size = 84)] [NativeCppClass] internal struct CRichEditCtrl { }
[StructLayout(LayoutKind.Sequential, Size = 84)] [NativeCppClass] internal struct CProgressCtrl { }
[StructLayout(LayoutKind.Sequential, Size = 116)] [NativeCppClass] internal struct CDialog { }
[StructLayout(LayoutKind.Sequential, Size = 136)] [NativeCppClass] internal struct CPropertyPage { }
[StructLayout(LayoutKind.Sequential, Size = 236)] [NativeCppClass] internal struct CFrameWnd { }
[StructLayout(LayoutKind.Sequential, Size = 200)] [NativeCppClass] internal struct CWinApp { }
[StructLayout(LayoutKind.Sequential, Size = 200)] [NativeCppClass] internal struct CWinAppEx { }
[StructLayout(LayoutKind.Explicit, Size = 12)] [NativeCppClass]
internal unsafe struct CGdiObject
{
    [FieldOffset(4)] internal void* m_hObject;
}
[StructLayout(LayoutKind.Sequential, Size = 12)] [NativeCppClass] internal struct CBitmap { }
[StructLayout(LayoutKind.Sequential, Size = 12)] [NativeCppClass] internal struct CBrush { }
[StructLayout(LayoutKind.Sequential, Size = 12)] [NativeCppClass] internal struct CFont { }
[StructLayout(LayoutKind.Sequential, Size = 12)] [NativeCppClass] internal struct CRgn { }
[StructLayout(LayoutKind.Explicit, Size = 16)] [NativeCppClass]
internal struct CDC
{
    [FieldOffset(4)] internal int m_hDC;
}
[StructLayout(LayoutKind.Sequential, Size = 8)] [NativeCppClass] internal struct CMenu { }
[StructLayout(LayoutKind.Sequential, Size = 8)] [NativeCppClass] internal struct CImageList { }
[StructLayout(LayoutKind.Sequential, Size = 8)] [NativeCppClass] internal struct CPoint { }
[StructLayout(LayoutKind.Sequential, Size = 8)] [NativeCppClass] internal struct CSize { }
[StructLayout(LayoutKind.Sequential, Size = 16)] [NativeCppClass] internal struct CRect { }
[StructLayout(LayoutKind.Sequential, Size = 20)] [NativeCppClass] internal struct CDllIsolationWrapperBase { }
internal struct CComCtlWrapper
{
    [StructLayout(LayoutKind.Sequential, Size = 4)] [NativeCppClass] internal struct ImageList_ReplaceIcon_Type { }
}
[StructLayout(LayoutKind.Sequential, Size = 20)] [NativeCppClass] internal struct CWordArray { }
[StructLayout(LayoutKind.Explicit, Size = 28)] [NativeCppClass]
internal unsafe struct CPtrList
{
    [FieldOffset(4)] internal int m_pNodeHead;
    [FieldOffset(8)] internal int m_pNodeTail;
    [FieldOffset(12)] internal int m_nCount;

    [StructLayout(LayoutKind.Sequential, Size = 12)] [NativeCppClass]
    internal struct CNode { internal int pNext; internal int pPrev; internal int data; }
}
[StructLayout(LayoutKind.Explicit, Size = 28)] [NativeCppClass]
internal unsafe struct CStringList
{
    [FieldOffset(4)] internal int m_pNodeHead;
    [FieldOffset(8)] internal int m_pNodeTail;
    [FieldOffset(12)] internal int m_nCount;

    [StructLayout(LayoutKind.Sequential, Size = 12)] [NativeCppClass]
    internal struct CNode { internal int pNext; internal int pPrev; internal int data; }
}
