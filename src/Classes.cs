/*
 * Declares the native classes as opaque value types of fixed size, so the code can hold typed
 * pointers to them and allocate them by sizeof. Main, for example, allocates the application
 * object and the main frame with @new(sizeof(...)), so these sizes set how much memory those
 * objects get. Module1 reaches almost all of their contents through raw byte offsets from the
 * object's address, so changing a Size changes every allocation made with sizeof.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

// The program's own native classes, laid out as the 32-bit build lays them out. Each size reaches
// the largest offset that the code touches; fields are named only where a line uses ->name.

[StructLayout(LayoutKind.Sequential, Size = 324)] [NativeCppClass] internal struct CDevice { }
/// <summary>
/// DeviceListDeleteDevice passes a CDeviceList on as a CPtrList, so its first bytes are the pointer
/// list. The pointer lists that Device_Construct and Group_Construct allocate take 28 bytes, which
/// is where the three named fields begin. Explicit layout keeps each field at its stated offset
/// whatever else the struct is given.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 56)] [NativeCppClass]
internal struct CDeviceList
{
    [FieldOffset(28)] internal uint m_dwEnumMode;
    [FieldOffset(32)] internal int m_bEOF;
    [FieldOffset(36)] internal int m_dwQueryHandle;
}
/// <summary>
/// The 56 bytes cover the four list pointers that Group_Construct stores at +40, +44, +48 and +52,
/// the last of which ends at 56.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 56)] [NativeCppClass] internal struct CGroup { }
/// <summary>
/// GroupListDeleteGroup treats this as a CPtrList, and 28 is the same size the code allocates for
/// every pointer list.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 28)] [NativeCppClass] internal struct CGroupList { }
[StructLayout(LayoutKind.Sequential, Size = 36)] [NativeCppClass] internal struct CServer { }
[StructLayout(LayoutKind.Sequential, Size = 28)] [NativeCppClass] internal struct CServerList { }
[StructLayout(LayoutKind.Sequential, Size = 24)] [NativeCppClass] internal struct CServiceProvider { }
[StructLayout(LayoutKind.Sequential, Size = 36)] [NativeCppClass] internal struct CServiceProviderList { }
[StructLayout(LayoutKind.Sequential, Size = 36)] [NativeCppClass] internal struct CPMEXServiceList { }
[StructLayout(LayoutKind.Sequential, Size = 40)] [NativeCppClass] internal struct ServicelistStru { }
[StructLayout(LayoutKind.Sequential, Size = 56)] [NativeCppClass] internal struct PagerBlob { }
[StructLayout(LayoutKind.Explicit, Size = 88)] [NativeCppClass]
internal struct CColoredCheckBox
{
    /// <summary>
    /// The check state is the box's last 4 bytes: offset 84 plus 4 gives the declared Size of 88.
    /// </summary>
    [FieldOffset(84)] internal int m_nCheckState;
}
/// <summary>
/// Size 164 is the colour that SplashScreenExDrawWindow reads at +160 plus its 4 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 164)] [NativeCppClass] internal struct CSplashScreenEx { }
[StructLayout(LayoutKind.Sequential, Size = 84)] [NativeCppClass] internal struct CChildView { }
[StructLayout(LayoutKind.Sequential, Size = 84)] [NativeCppClass] internal struct CCtrlFind { }
[StructLayout(LayoutKind.Sequential, Size = 84)] [NativeCppClass] internal struct CCtrlToolbarEdit { }
[StructLayout(LayoutKind.Sequential, Size = 1312)] [NativeCppClass] internal struct CMainFrame { }
[StructLayout(LayoutKind.Sequential, Size = 200)] [NativeCppClass] internal struct CPageMasterApp { }
[StructLayout(LayoutKind.Sequential, Size = 368)] [NativeCppClass] internal struct CDlgAboutBox { }
[StructLayout(LayoutKind.Sequential, Size = 204)] [NativeCppClass] internal struct CDlgAddServer { }
[StructLayout(LayoutKind.Sequential, Size = 220)] [NativeCppClass] internal struct CDlgCCProperties { }
[StructLayout(LayoutKind.Sequential, Size = 132)] [NativeCppClass] internal struct CDlgDTMFProps { }
[StructLayout(LayoutKind.Sequential, Size = 244)] [NativeCppClass] internal struct CDlgDeviceProps { }
[StructLayout(LayoutKind.Sequential, Size = 244)] [NativeCppClass] internal struct CDlgDevicePropsAddress { }
[StructLayout(LayoutKind.Sequential, Size = 180)] [NativeCppClass] internal struct CDlgDevicePropsGeneral { }
[StructLayout(LayoutKind.Sequential, Size = 160)] [NativeCppClass] internal struct CDlgDevicePropsOrganization { }
[StructLayout(LayoutKind.Sequential, Size = 164)] [NativeCppClass] internal struct CDlgDevicePropsTelephones { }
/// <summary>
/// The page's last string, which DevicePropsTextMessagingSaveToDevice copies from +6320, ends at
/// 6320 + 4 = 6324, this Size.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 6324)] [NativeCppClass] internal struct CDlgDevicePropsTextMessaging { }
[StructLayout(LayoutKind.Sequential, Size = 116)] [NativeCppClass] internal struct CDlgFieldChooser { }
[StructLayout(LayoutKind.Sequential, Size = 204)] [NativeCppClass] internal struct CDlgGroupMembership { }
[StructLayout(LayoutKind.Sequential, Size = 2444)] [NativeCppClass] internal struct CDlgGroupProperties { }
[StructLayout(LayoutKind.Sequential, Size = 1568)] [NativeCppClass] internal struct CDlgPMSVV2DeviceProperties { }
[StructLayout(LayoutKind.Sequential, Size = 300)] [NativeCppClass] internal struct CDlgPassword { }
[StructLayout(LayoutKind.Sequential, Size = 244)] [NativeCppClass] internal struct CDlgPreferences { }
[StructLayout(LayoutKind.Sequential, Size = 1260)] [NativeCppClass] internal struct CDlgPreferencesDatabase { }
[StructLayout(LayoutKind.Sequential, Size = 444)] [NativeCppClass] internal struct CDlgPreferencesOptions { }
[StructLayout(LayoutKind.Sequential, Size = 144)] [NativeCppClass] internal struct CDlgSMPPProps { }
[StructLayout(LayoutKind.Sequential, Size = 128)] [NativeCppClass] internal struct CDlgSMTPProps { }
[StructLayout(LayoutKind.Sequential, Size = 232)] [NativeCppClass] internal struct CDlgSNPPProps { }
[StructLayout(LayoutKind.Sequential, Size = 628)] [NativeCppClass] internal struct CDlgSelectProtocol { }
[StructLayout(LayoutKind.Sequential, Size = 476)] [NativeCppClass] internal struct CDlgServiceProviderProperties { }
[StructLayout(LayoutKind.Sequential, Size = 224)] [NativeCppClass] internal struct CDlgTAPProps { }
[StructLayout(LayoutKind.Sequential, Size = 204)] [NativeCppClass] internal struct CDlgValidatePassword { }
[StructLayout(LayoutKind.Sequential, Size = 1424)] [NativeCppClass] internal struct CDlgViewDevices { }
[StructLayout(LayoutKind.Sequential, Size = 144)] [NativeCppClass] internal struct CDlgWCTPProps { }
