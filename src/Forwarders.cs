// Members that hand on to a function this program already holds, in the form their callers use.
internal static unsafe partial class Module1
{
    /// <summary>
    /// Both area arguments are dropped: the overload it calls gets null for the rectangle and the
    /// region, so only flags reaches it.
    /// </summary>
    internal static int Wnd_RedrawWindow(CWnd* @this, int lpRectUpdate, int prgnUpdate, uint flags) => Wnd_RedrawWindow(@this, null, null, flags);

    internal static void* String_DeletingDestructor(ATL.ObjectHandle* @this, uint c) => String_DeletingDestructor((ATL.CStringT*)@this, c);

    internal static int UninitializeDefaultDomain() => UninitializeDefaultDomain(null);

    internal static object GetLockObject()
    {
        System.ValueType handle = GetLockHandle();
        // The lock handle comes back boxed as a GCHandle, and its Target is the lock object; when
        // there is no handle, the result is null rather than a failed cast.
        return handle == null ? null : ((System.Runtime.InteropServices.GCHandle)handle).Target;
    }

    internal static void Wnd_EnableWindow(CWnd* @this, int bEnable)
    {
        if (bEnable != 0)
        {
            Wnd_Enable(@this);
        }
        else
        {
            Wnd_Disable(@this);
        }
    }
}
