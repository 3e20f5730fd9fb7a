// Members whose names were lost, joined to the functions that already hold their bodies.
internal static unsafe partial class Module1
{
    internal static void eej(CWnd* b, CDataExchange* pDX) => Wnd_DoDataExchange(b, pDX);

    internal static void efa(CColoredCheckBox* b, int nCheck) => ColoredCheckBox_SetCheck(b, nCheck);

    internal static int efb(CColoredCheckBox* b) => ColoredCheckBox_GetCheck(b);

    internal static int efe(CWnd* b, int lpRectUpdate, int prgnUpdate, uint flags) => Wnd_RedrawWindow(b, null, null, flags);

    internal static void efp(CObject* b) => Object_Destruct(b);

    internal static void* egu(ATL.ObjectHandle* b, uint c) => String_DeletingDestructor((ATL.ck*)b, c);

    internal static __POSITION* ekd(CPtrList* b) => PtrList_GetHeadPosition(b);

    internal static void fff(CGroup* b, CDevice* pDevice) => GroupAddDevice(b, pDevice);

    internal static void ffd(CGroup* b, CDevice* pDevice) => GroupRemoveDevice(b, pDevice);

    internal static void* fds(CServiceProvider* b, uint c) => ServiceProviderDestroy(b, c);

    internal static void fna(CServerList* b) => ClearServerList(b);

    internal static void eln(CDeviceList* b) => DeviceList_CloseEnum(b);

    internal static int edb() => UninitializeDefaultDomain(null);

    internal static object edo()
    {
        System.ValueType handle = GetLockHandle();
        return handle == null ? null : ((System.Runtime.InteropServices.GCHandle)handle).Target;
    }

    internal static void gjh(CWnd* b, int bEnable)
    {
        if (bEnable != 0)
        {
            Wnd_Enable(b);
        }
        else
        {
            Wnd_Disable(b);
        }
    }
}
