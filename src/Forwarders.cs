// Members that hand on to a function this program already holds, in the form their callers use.
internal static unsafe partial class Module1
{
    internal static int Wnd_RedrawWindow(CWnd* b, int lpRectUpdate, int prgnUpdate, uint flags) => Wnd_RedrawWindow(b, null, null, flags);

    internal static void* String_DeletingDestructor(ATL.ObjectHandle* b, uint c) => String_DeletingDestructor((ATL.CStringT*)b, c);

    internal static int UninitializeDefaultDomain() => UninitializeDefaultDomain(null);

    internal static object GetLockObject()
    {
        System.ValueType handle = GetLockHandle();
        return handle == null ? null : ((System.Runtime.InteropServices.GCHandle)handle).Target;
    }

    internal static void Wnd_EnableWindow(CWnd* b, int bEnable)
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
