/*
 * Holds the static module plumbing that several parts of the program use, with defining TRACE
 * keeping the Trace.WriteLine call in Device_Exists compiled in. The first group of methods
 * manages module loading and unloading: Initialize counts each initialised domain in
 * InitializedDomainCount before running the load stages, and DomainUnload or Cleanup decrement it
 * so that only the last domain also tears down the default domain. A GCHandle stored in the
 * module's first pointer slot carries the error message for the current stage, and a
 * reference-counted lock object guards the exit lists that the _initatexit methods allocate. The
 * remaining methods are thin wrappers over window, GDI, list, string, GUID, VARIANT and
 * COM-pointer operations. These are used by a child view, a colored check box, find and toolbar
 * edit controls, and the device list and group code, several of which read fields at fixed byte
 * offsets.
 */
#define TRACE

using System;
using System.Diagnostics;
using System.DirectoryServices;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Threading;


internal unsafe partial class Module1
{
    internal static bool IsSafeForManagedCode()
    {
        bool result;
        // A reason of uint.MaxValue means no native DllMain reason is recorded, which counts as safe.
        if (Module1.__native_dllmain_reason == uint.MaxValue)
        {
            result = true;
        }
        else
        {
            // A recorded vcclrit reason counts as safe too.
            if (Module1.__native_vcclrit_reason != uint.MaxValue)
            {
                result = true;
            }
            else
            {
                // When only a DllMain reason is recorded, reasons 0 and 1 are unsafe and any other
                // value is safe; for example, reason 2 returns true and reason 1 returns false.
                result = Module1.__native_dllmain_reason != 1u && Module1.__native_dllmain_reason != 0u;
            }
        }
        return result;
    }

    /// <summary>
    /// Ignores cookie and returns 0 every time; the KeepAlive call does not affect the result.
    /// </summary>
    internal static int DoNothing(void* cookie)
    {
        GC.KeepAlive(int.MaxValue);
        return 0;
    }

    internal static bool NeedsInitialization()
    {
        // Needed while the per-process part is not initialised, or the native part is neither
        // initialised nor started.
        return (Module1.DefaultDomainHasPerProcess() && !Module1.DefaultDomainInitializedPerProcess) || (Module1.DefaultDomainHasNative() && !Module1.DefaultDomainInitializedNative && Module1.__native_startup_state == __enative_startup_state.__uninitialized);
    }

    /// <summary>
    /// While DomainInitialized is 0, DomainUnload skips all of its work.
    /// </summary>
    internal static void ResetDomainInitializedFlag()
    {
        Module1.DomainInitialized = 0;
    }

    /// <summary>
    /// Setting this back to 0 re-arms the Interlocked.Exchange gate in DomainUnload, so a later
    /// unload can run the exit callbacks again.
    /// </summary>
    internal static void ResetUninitializedFlag()
    {
        Module1.DomainUninitialized = 0;
    }

    internal static void ResetDefaultDomainFlag()
    {
        Module1.IsDefaultDomain = false;
    }

    internal static void ResetFirstProgressState()
    {
        Module1.VtablesProgress = Progress.State.NotStarted;
    }

    internal static void ResetSecondProgressState()
    {
        Module1.NativeProgress = Progress.State.NotStarted;
    }

    internal static void ResetThirdProgressState()
    {
        Module1.PerProcessProgress = Progress.State.NotStarted;
    }

    internal static void ResetFourthProgressState()
    {
        Module1.PerAppDomainProgress = Progress.State.NotStarted;
    }

    internal static void InitializeDefaultAppDomain(Module1.LanguageSupport* pmodule)
    {
        // The message is stored before the callback runs, so a failure reported from the stored
        // handle names this stage.
        Module1.SetManagedPointer((Module1.ManagedPointer*)pmodule, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        Module1.CallBackInDefaultDomain();
    }

    [DebuggerStepThrough]
    internal static void InitializeUninitializer(Module1.LanguageSupport* pmodule)
    {
        Module1.SetManagedPointer((Module1.ManagedPointer*)pmodule, "The C++ module failed to load during registration for the unload events.\n");
        // From here on, DomainUnload runs on unload and decides, through the shared domain count,
        // whether the default domain is torn down as well.
        Module1.AddUnloadHandler(new EventHandler(Module1.DomainUnload));
    }

    internal static void UninitializeAppDomain()
    {
        Module1._app_exit_callback();
    }

    internal static int UninitializeDefaultDomain(void* cookie)
    {
        Module1._exit_callback();
        Module1.DefaultDomainInitializedPerProcess = false;
        // _cexit and the native startup reset happen only when NativeInitializedByModule was set, and NativeInitializedByModule is cleared so
        // they cannot run twice.
        if (Module1.NativeInitializedByModule)
        {
            Module1._cexit();
            Module1.__native_startup_state = __enative_startup_state.__uninitialized;
            Module1.NativeInitializedByModule = false;
        }
        Module1.DefaultDomainInitializedNative = false;
        return 0;
    }

    [PrePrepareMethod]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static void DomainUnload(object source, EventArgs arguments)
    {
        if (Module1.DomainInitialized != 0)
        {
            // Only the first unload that swaps DomainUninitialized from 0 to 1 proceeds, so
            // repeated unload events cannot decrement InitializedDomainCount twice.
            if (Interlocked.Exchange(ref Module1.DomainUninitialized, 1) == 0)
            {
                // The decrement must happen before UninitializeAppDomain so the last domain is
                // known, but UninitializeDefaultDomain runs only after the per-domain exit callbacks have finished.
                bool lastDomain = Interlocked.Decrement(ref Module1.InitializedDomainCount) == 0;
                Module1.UninitializeAppDomain();
                if (lastDomain)
                {
                    Module1.UninitializeDefaultDomain();
                }
            }
        }
    }

    [DebuggerStepThrough]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static void Cleanup(Module1.LanguageSupport* pmodule, Exception innerException)
    {
        try
        {
            // InitializedDomainCount counts initialized domains; only the domain that brings it to zero also runs UninitializeDefaultDomain
            // after its own exit callbacks.
            if (Interlocked.Decrement(ref Module1.InitializedDomainCount) == 0)
            {
                Module1.UninitializeAppDomain();
                Module1.UninitializeDefaultDomain();
            }
            else
            {
                Module1.UninitializeAppDomain();
            }
        }
        catch (Exception cause)
        {
            // A failure during cleanup is raised together with the original load failure; the
            // catch below has no Exception object and passes null as the cause.
            Module1.ThrowNestedModuleLoadException(innerException, cause);
        }
        catch
        {
            Module1.ThrowNestedModuleLoadException(innerException, null);
        }
    }

    [DebuggerStepThrough]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static void Initialize(Module1.LanguageSupport* pmodule)
    {
        bool counted = false;
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            // Each stage overwrites the message held in the module's GCHandle, and the catch
            // blocks below read the latest one with GetManagedPointer, so the thrown exception
            // describes the stage that was running.
            Module1.SetManagedPointer((Module1.ManagedPointer*)pmodule, "The C++ module failed to load.\n");
            // The increment sits in a finally block of a constrained region, so a thread abort
            // cannot land between the increment and setting counted; Cleanup then decrements only
            // what was counted.
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                Interlocked.Increment(ref Module1.InitializedDomainCount);
                counted = true;
            }
            // The load stages run only after the domain is counted, so any failure from them
            // reaches Cleanup with counted set to true.
            Module1.RunLoadStages(pmodule);
        }
        catch (Exception ex)
        {
            // Cleanup runs only when InitializedDomainCount was incremented, so a failure before the increment does
            // not unbalance the domain count.
            if (counted)
            {
                Module1.Cleanup(pmodule, ex);
            }
            // Whether or not Cleanup ran, this always ends in a module load exception built from
            // the stored stage message and the caught exception.
            Module1.ThrowModuleLoadException(Module1.GetManagedPointer((Module1.ManagedPointer*)pmodule), ex);
        }
        catch
        {
            if (counted)
            {
                Module1.Cleanup(pmodule, null);
            }
            Module1.ThrowModuleLoadException(Module1.GetManagedPointer((Module1.ManagedPointer*)pmodule), null);
        }
    }

    internal static Module1.LanguageSupport* ConstructLanguageSupport(Module1.LanguageSupport* pmodule)
    {
        // Only the first pointer-sized slot of the language support block is used here, as the
        // managed pointer that holds the error-message handle.
        Module1.ConstructManagedPointer((Module1.ManagedPointer*)pmodule);
        return pmodule;
    }

    internal static void DestructLanguageSupport(Module1.LanguageSupport* pmodule)
    {
        Module1.DestructManagedPointer((Module1.ManagedPointer*)pmodule);
    }

    [DebuggerStepThrough]
    internal static Module1.ManagedPointer* ConstructManagedPointer(Module1.ManagedPointer* pmodule)
    {
        // Allocates a normal GCHandle with no target and stores its raw value in the slot;
        // SetManagedPointer and GetManagedPointer rely on this slot already holding a live handle.
        IntPtr value = (IntPtr)GCHandle.Alloc(null);
        *(void**)pmodule = value.ToPointer();
        return pmodule;
    }

    [DebuggerStepThrough]
    internal static void DestructManagedPointer(Module1.ManagedPointer* pmodule)
    {
        // Frees the handle and nulls the slot, so after this call the Set and Get methods must not
        // be used on the same block.
        IntPtr intPtr = new IntPtr(*(void**)pmodule);
        GCHandle gchandle = (GCHandle)intPtr;
        gchandle.Free();
        *(void**)pmodule = null;
    }

    [DebuggerStepThrough]
    internal static Module1.ManagedPointer* SetManagedPointer(Module1.ManagedPointer* pmodule, string error)
    {
        IntPtr intPtr = new IntPtr(*(void**)pmodule);
        GCHandle gchandle = (GCHandle)intPtr;
        // Only the handle's target changes; the handle stays the same, so the slot still points to
        // it.
        gchandle.Target = error;
        return pmodule;
    }

    internal static string GetManagedPointer(Module1.ManagedPointer* pmodule)
    {
        IntPtr intPtr = new IntPtr(*(void**)pmodule);
        GCHandle gchandle = (GCHandle)intPtr;
        // Returns null while no message has been set; a target that is not a string makes the cast
        // throw.
        return (string)gchandle.Target;
    }

    [DebuggerStepThrough]
    internal static ValueType GetLockHandle()
    {
        // LockHandle holds a GCHandle as a raw pointer; null means no lock object has been created yet.
        if (Module1.LockHandle != null)
        {
            IntPtr value = new IntPtr(Module1.LockHandle);
            return GCHandle.FromIntPtr(value);
        }
        return null;
    }

    [DebuggerStepThrough]
    internal static bool IsLockInitialized()
    {
        return Module1.GetLockObject() != null;
    }

    [DebuggerStepThrough]
    internal static void AddLockReference()
    {
        // The first reference creates a new lock object and resets the count to 0 before the
        // increment below, so the count is 1 after the first call and each later call adds one.
        if (!Module1.IsLockInitialized())
        {
            object lockObject = new object();
            Module1.LockHandle = null;
            Module1.AllocateLockHandle(lockObject);
            Module1.LockReferenceCount = 0;
        }
        Module1.LockReferenceCount++;
    }

    [DebuggerStepThrough]
    internal static bool EnterLock()
    {
        bool result = false;
        // Without an initialised lock, EnterLock and ExitLock both do nothing and return false, so
        // callers must check the result to know whether the monitor is held.
        if (Module1.IsLockInitialized())
        {
            Monitor.Enter(Module1.GetLockObject());
            result = true;
        }
        return result;
    }

    [DebuggerStepThrough]
    internal static bool ExitLock()
    {
        bool result = false;
        if (Module1.IsLockInitialized())
        {
            Monitor.Exit(Module1.GetLockObject());
            result = true;
        }
        return result;
    }

    [DebuggerStepThrough]
    internal static bool InitializeLock()
    {
        // Every call adds a reference, so each successful InitializeLock needs a matching
        // RemoveLockReference before the count can reach zero.
        Module1.AddLockReference();
        return Module1.IsLockInitialized();
    }

    [DebuggerStepThrough]
    internal static void RemoveLockReference()
    {
        // The lock object is released by FreeLockHandle only when the last reference is removed; a call
        // without a matching AddLockReference drives the count negative.
        Module1.LockReferenceCount--;
        if (Module1.LockReferenceCount == 0)
        {
            Module1.FreeLockHandle();
        }
    }

    [DebuggerStepThrough]
    internal static int _initatexit_m()
    {
        int result = 0;
        if (Module1.InitializeLock())
        {
            // 128 bytes with a recorded size of 32 gives 4 bytes per exit slot; the begin and end
            // pointers start equal, which marks the list as empty, and both hold the encoded
            // pointer.
            IntPtr list = Marshal.AllocHGlobal(128);
            Module1.__onexitbegin_m = (delegate*<void>*)Module1._encode_pointer(list.ToPointer());
            Module1.__onexitend_m = Module1.__onexitbegin_m;
            Module1.__exit_list_size = 32u;
            result = 1;
        }
        return result;
    }

    [DebuggerStepThrough]
    internal static int _initatexit_app_domain()
    {
        // Unlike _initatexit_m, this returns 1 even when the lock is not initialised, and in that
        // case the app-domain list fields are left unchanged.
        if (Module1.InitializeLock())
        {
            IntPtr list = Marshal.AllocHGlobal(128);
            Module1.__onexitbegin_app_domain = (delegate*<void>*)Module1._encode_pointer(list.ToPointer());
            Module1.__onexitend_app_domain = Module1.__onexitbegin_app_domain;
            Module1.__exit_list_size_app_domain = 32u;
        }
        return 1;
    }

    [DebuggerStepThrough]
    internal static ModuleHandle GetThisModuleHandle()
    {
        // Uses the module that contains ThisModule, so the tokens resolved below must belong to
        // that module.
        return typeof(ThisModule).Module.ModuleHandle;
    }

    [DebuggerStepThrough]
    internal static delegate*<void*> ResolveMethod(delegate*<void*> methodToken)
    {
        // The function-pointer value is read as a metadata token, resolved to a method of this
        // module, and the method's entry address is returned in place of the token.
        RuntimeMethodHandle handle = Module1.GetThisModuleHandle().ResolveMethodHandle((int)(void*)methodToken);
        return (delegate*<void*>)handle.GetFunctionPointer().ToPointer();
    }

    internal static AFX_MSGMAP* ChildView_GetMessageMap(CChildView* @this)
    {
        return Module1.ChildViewGetThisMessageMap();
    }

    internal static int ChildView_PreCreateWindow(CChildView* @this, tagCREATESTRUCTA* cs)
    {
        int result;
        // If the base pre-create step returns 0, cs is left untouched and 0 is returned, which
        // stops window creation at that point.
        if (Module1.WndPreCreateWindow((CWnd*)@this, cs) == 0)
        {
            result = 0;
        }
        else
        {
            cs->dwExStyle |= 512;
            // The mask has every bit set except bit 23, so exactly that style bit is cleared and
            // every other bit is kept.
            cs->style &= -8388609;
            // Registers a window class and stores its name in cs so the window is created with
            // that class instead of the default one.
            cs->lpszClass = Module1.AfxRegisterWndClass(11u, Module1.LoadCursorA(0, (sbyte*)32512), 6, 0);
            result = 1;
        }
        return result;
    }

    internal static int ChildView_OnCreate(CChildView* @this, tagCREATESTRUCTA* lpCreateStruct)
    {
        int result;
        // The base result is normalised: -1 stays -1 and any other value becomes 0.
        if (Module1.Wnd_OnCreate((CWnd*)@this, lpCreateStruct) == -1)
        {
            result = -1;
        }
        else
        {
            result = 0;
        }
        return result;
    }

    internal static void Wnd_Enable(CWnd* @this)
    {
        Module1.EnableWindow(@this->m_hWnd, 1);
    }

    internal static void Wnd_Disable(CWnd* @this)
    {
        Module1.EnableWindow(@this->m_hWnd, 0);
    }

    internal static void Wnd_DoDataExchange(CWnd* @this, CDataExchange* pDX)
    {
    }

    internal static void Object_Dump(CObject* @this, CDumpContext* dc)
    {
    }

    internal static void Object_AssertValid(CObject* @this)
    {
    }

    internal static void Object_Serialize(CObject* @this, CArchive* ar)
    {
    }

    /// <summary>
    /// Like the other Wnd_ handlers here, it ignores its arguments and forwards the current message
    /// to WndDefault.
    /// </summary>
    internal static void Wnd_OnSize(CWnd* @this, uint nType, int cx, int cy)
    {
        Module1.WndDefault(@this);
    }

    internal static int Wnd_OnCreate(CWnd* @this, tagCREATESTRUCTA* lpCreateStruct)
    {
        return Module1.WndDefault(@this);
    }

    internal static void* OperatorNew(uint nSize)
    {
        return Module1.@new(nSize);
    }

    internal static void Wnd_GetClientRect(CWnd* @this, tagRECT* lpRect)
    {
        Module1.GetClientRect(@this->m_hWnd, lpRect);
    }

    internal static void OperatorDelete(void* p)
    {
        Module1.delete(p);
    }

    internal static AFX_MSGMAP* ColoredCheckBox_GetMessageMap(CColoredCheckBox* @this)
    {
        return Module1.ColoredCheckBoxGetThisMessageMap();
    }

    internal static void ColoredCheckBox_OnMouseMove(CColoredCheckBox* @this, uint nFlags, CPoint point)
    {
        // Capture is released on every move, whether or not the box changes.
        Module1.ReleaseCapture();
        // With bit 0 of nFlags set, each box the mouse passes over takes the shared state left by
        // the last click; for example, a click that turns box A from 0 to 1 sets the shared state
        // to 1, and dragging over box B at 0 sets B to 1 and redraws it.
        if ((nFlags & 1u) != 0u && @this->m_nCheckState != Module1.m_ccbGlobalState)
        {
            @this->m_nCheckState = Module1.m_ccbGlobalState;
            Module1.Wnd_RedrawWindow((CWnd*)@this, null, null, 261u);
        }
        Module1.Wnd_OnMouseMove((CWnd*)@this, nFlags, point);
    }

    internal static void ColoredCheckBox_OnLButtonDown(CColoredCheckBox* @this, uint nFlags, CPoint point)
    {
        Module1.ReleaseCapture();
        // Any nonzero state, including values other than 1, becomes 0, and only 0 becomes 1.
        if (@this->m_nCheckState != 0)
        {
            @this->m_nCheckState = 0;
        }
        else
        {
            @this->m_nCheckState = 1;
        }
        Module1.Wnd_RedrawWindow((CWnd*)@this, null, null, 261u);
        // The shared state is updated after this box's own toggle, so dragging copies the new
        // value to other boxes in OnMouseMove.
        Module1.m_ccbGlobalState = @this->m_nCheckState;
        Module1.Wnd_OnLButtonDown((CWnd*)@this, nFlags, point);
    }

    internal static void ColoredCheckBox_SetCheck(CColoredCheckBox* @this, int pbState)
    {
        // A redraw happens only when the state actually changes, so setting the same value twice
        // repaints once.
        if (@this->m_nCheckState != pbState)
        {
            @this->m_nCheckState = pbState;
            Module1.Wnd_RedrawWindow((CWnd*)@this, null, null, 261u);
        }
    }

    internal static int ColoredCheckBox_GetCheck(CColoredCheckBox* @this)
    {
        return @this->m_nCheckState;
    }

    internal static void Wnd_OnLButtonDown(CWnd* @this, uint nFlags, CPoint point)
    {
        Module1.WndDefault(@this);
    }

    internal static void Wnd_OnMouseMove(CWnd* @this, uint nFlags, CPoint point)
    {
        Module1.WndDefault(@this);
    }

    internal static int Wnd_RedrawWindow(CWnd* @this, tagRECT* lpRectUpdate, CRgn* prgnUpdate, uint flags)
    {
        // A null region pointer becomes a null region handle through GdiObject_GetSafeHandle, so
        // the call works without a region.
        return Module1.RedrawWindow(@this->m_hWnd, lpRectUpdate, (HRGN__*)Module1.GdiObject_GetSafeHandle((CGdiObject*)prgnUpdate), flags);
    }

    internal static CBitmap* Bitmap_FromHandle(HBITMAP__* hBitmap)
    {
        return (CBitmap*)Module1.GdiObjectFromHandle(hBitmap);
    }

    internal static void* GdiObject_GetSafeHandle(CGdiObject* @this)
    {
        void* m_hObject;
        // This null check lets wrappers such as Wnd_RedrawWindow and DC_SelectBitmap accept a null
        // GDI object.
        if (@this == null)
        {
            m_hObject = null;
        }
        else
        {
            m_hObject = @this->m_hObject;
        }
        return m_hObject;
    }

    internal static CBitmap* DC_SelectBitmap(CDC* @this, CBitmap* pBitmap)
    {
        // The previously selected object is returned as a CBitmap pointer, whatever kind of object
        // it was.
        return (CBitmap*)Module1.DCSelectGdiObject(@this->m_hDC, Module1.GdiObject_GetSafeHandle((CGdiObject*)pBitmap));
    }

    internal static int GetObject(void* h, int c, void* pv)
    {
        return Module1.GetObjectA(h, c, pv);
    }

    internal static int GdiObject_GetObject(CGdiObject* @this, int nCount, void* lpObject)
    {
        return Module1.GetObject(@this->m_hObject, nCount, lpObject);
    }

    internal static int GdiObject_GetObjectInfo(CGdiObject* @this, int nCount, void* lpObject)
    {
        // Passes through GdiObject_GetObject and GetObject to GetObjectA with the object's raw
        // handle, buffer and size unchanged.
        return Module1.GdiObject_GetObject(@this, nCount, lpObject);
    }

    internal static int Bitmap_LoadBitmap(CBitmap* @this, uint nIDResource)
    {
        // The resource id is truncated to 16 bits for both the lookup and the load, so for example
        // 65537 is treated as 1.
        return Module1.GdiObjectAttach((CGdiObject*)@this, (void*)Module1.LoadBitmapA(Module1.AfxFindResourceHandle((ushort)nIDResource, 2), (ushort)nIDResource));
    }

    internal static CObject* Object_Construct(CObject* @this)
    {
        // Returns the same pointer without touching any field; Point_Construct and Size_Construct
        // below do the same.
        return @this;
    }

    internal static void Object_Destruct(CObject* @this)
    {
    }

    internal static CPoint* Point_Construct(CPoint* @this)
    {
        return @this;
    }

    internal static CSize* Size_Construct(CSize* @this)
    {
        return @this;
    }

    internal static CRuntimeClass* GetBaseClass()
    {
        return Module1.EditGetThisClass();
    }

    internal static AFX_MSGMAP* CtrlFind_GetMessageMap(CCtrlFind* @this)
    {
        return Module1.CtrlFindGetThisMessageMap();
    }

    internal static void CtrlFind_OnKeyDown(CCtrlFind* @this, uint nChar, uint nRepCnt, uint nFlags)
    {
        // The key arguments reach Wnd_OnKeyDown but are not used there; the message goes to
        // WndDefault.
        Module1.Wnd_OnKeyDown((CWnd*)@this, nChar, nRepCnt, nFlags);
    }

    internal static void Wnd_OnKeyDown(CWnd* @this, uint nChar, uint nRepCnt, uint nFlags)
    {
        Module1.WndDefault(@this);
    }

    internal static void CtrlToolbarEdit_OnChange(CCtrlToolbarEdit* @this)
    {
        // PostMessageA queues the fixed message to the window stored in g_hMainWindow and returns
        // without waiting for it to be handled.
        Module1.PostMessageA(Module1.g_hMainWindow, 273u, 50389284u, 0);
    }

    internal static void* String_DeletingDestructor(ATL.CStringT* @this, uint c)
    {
        Module1.StringDestruct(@this);
        // Bit 0 of c decides whether the memory is freed after the string is destroyed; the
        // pointer is returned either way, and after a delete it must not be dereferenced.
        if ((c & 1u) != 0u)
        {
            Module1.delete(@this);
        }
        return @this;
    }

    internal static int Device_Exists(CDevice* @this)
    {
        int exists = 0;
        try
        {
            exists = DirectoryEntry.Exists("LDAP://" + new string(Module1.StringGetString((ATL.CSimpleStringT*)((byte*)@this + 20)))) ? 1 : 0;
        }
        catch (DirectoryServicesCOMException ex)
        {
            // Only DirectoryServicesCOMException is caught and traced, leaving the result at 0;
            // any other exception propagates to the caller.
            Trace.WriteLine(ex.Message);
        }
        return exists;
    }

    internal static void Device_FreePagerBlob(CDevice* @this, PagerBlob* pBlob)
    {
        // A null blob does nothing; otherwise it is read as 14 consecutive string pointers, and
        // each non-null one is destroyed and freed before the blob itself is deleted.
        if (pBlob != null)
        {
            ATL.CStringT** strings = (ATL.CStringT**)pBlob;
            for (int i = 0; i < 14; i++)
            {
                if (strings[i] != null)
                {
                    Module1.String_DeletingDestructor(strings[i], 1u);
                }
            }
            Module1.delete(pBlob);
        }
    }

    internal static void Device_AddGroup(CDevice* @this, CGroup* pGroup)
    {
        // The list held at offset 276 gets the group only when the group is not already present,
        // so duplicates are ignored; the int at offset 320 is set to 1 only when the list changes.
        if (Module1.PtrListFind(*(int*)((byte*)@this + 276), pGroup, 0) == null)
        {
            Module1.PtrListAddTail(*(int*)((byte*)@this + 276), pGroup);
            *(int*)((byte*)@this + 320) = 1;
        }
    }

    internal static void Device_RemoveGroup(CDevice* @this, CGroup* pGroup)
    {
        __POSITION* position = Module1.PtrListFind(*(int*)((byte*)@this + 276), pGroup, 0);
        // A group that is not in the list leaves both the list and the int at offset 320
        // unchanged.
        if (position != null)
        {
            Module1.PtrListRemoveAt(*(int*)((byte*)@this + 276), position);
            *(int*)((byte*)@this + 320) = 1;
        }
    }

    internal static Guid Device_ToGuid(CDevice* @this, _GUID* guid)
    {
        // Reads the 16 bytes in memory order: a 4-byte value, two 2-byte values, then 8 single
        // bytes, matching the System.Guid constructor's parameters.
        return new Guid((uint)(*(int*)guid), *(ushort*)((byte*)guid + 4), *(ushort*)((byte*)guid + 6), *((byte*)guid + 8), *((byte*)guid + 9), *((byte*)guid + 10), *((byte*)guid + 11), *((byte*)guid + 12), *((byte*)guid + 13), *((byte*)guid + 14), *((byte*)guid + 15));
    }

    internal static bool StringNotEquals(ATL.CStringT* str1, sbyte* psz2)
    {
        return Module1.StringCompare(str1, psz2) != 0;
    }

    internal static FieldPtr* FieldPtr_Construct(FieldPtr* @this, Field* pInterface, bool fAddRef)
    {
        @this->m_pInterface = pInterface;
        if (fAddRef)
        {
            // With fAddRef false, the wrapper takes over a reference the caller already holds,
            // since FieldPtr_Destruct calls FieldPtrRelease however the wrapper was built.
            Module1.FieldPtrAddRef((FieldPtr*)((byte*)@this));
        }
        return @this;
    }

    internal static void FieldPtr_Destruct(FieldPtr* @this)
    {
        Module1.FieldPtrRelease((FieldPtr*)((byte*)@this));
    }

    internal static Field* FieldPtr_Get(FieldPtr* @this)
    {
        // A null interface is passed to _com_issue_error with a fixed error code, so callers get
        // an error raised instead of a silent null; RecordsetPtr_Get and FieldsPtr_Get follow the
        // same rule.
        if (@this->m_pInterface == null)
        {
            Module1._com_issue_error(-2147467261);
        }
        return @this->m_pInterface;
    }

    internal static _Recordset* RecordsetPtr_Get(_RecordsetPtr* @this)
    {
        if (@this->m_pInterface == null)
        {
            Module1._com_issue_error(-2147467261);
        }
        return @this->m_pInterface;
    }

    internal static FieldsPtr* FieldsPtr_Construct(FieldsPtr* @this, Fields* pInterface, bool fAddRef)
    {
        @this->m_pInterface = pInterface;
        if (fAddRef)
        {
            Module1.FieldsPtrAddRef((FieldsPtr*)((byte*)@this));
        }
        return @this;
    }

    internal static void FieldsPtr_Destruct(FieldsPtr* @this)
    {
        Module1.FieldsPtrRelease((FieldsPtr*)((byte*)@this));
    }

    internal static Fields* FieldsPtr_Get(FieldsPtr* @this)
    {
        if (@this->m_pInterface == null)
        {
            Module1._com_issue_error(-2147467261);
        }
        return @this->m_pInterface;
    }

    internal static int IsEqualGUID(_GUID* rguid1, _GUID* rguid2)
    {
        // Compares the two GUIDs byte by byte over all 16 bytes and returns 1 or 0 rather than a
        // bool.
        return Module1.memcmp(rguid1, rguid2, 16u) == 0 ? 1 : 0;
    }

    internal static int GuidEquals(_GUID* guidOne, _GUID* guidOther)
    {
        return Module1.IsEqualGUID(guidOne, guidOther);
    }

    internal static int GuidNotEquals(_GUID* guidOne, _GUID* guidOther)
    {
        // Inverts GuidEquals, so it returns 1 exactly when any of the 16 bytes differ.
        return Module1.GuidEquals(guidOne, guidOther) == 0 ? 1 : 0;
    }

    internal static ATL.CStringT* StringList_GetAt(CStringList* @this, __POSITION* position)
    {
        // The position is the node pointer itself, and the element lives at byte offset 8 of the
        // node; a null position throws instead of being dereferenced.
        CStringList.CNode* node = (CStringList.CNode*)position;
        if (node == null)
        {
            Module1.AfxThrowInvalidArgException();
        }
        return (ATL.CStringT*)((byte*)node + 8);
    }

    internal static sbyte* AfxGetAppName()
    {
        // Reads the pointer stored at offset 16 of the module state block.
        return *(sbyte**)((byte*)Module1.AfxGetModuleState() + 16);
    }

    internal static int MessageBox(HWND__* hWnd, sbyte* lpText, sbyte* lpCaption, uint uType)
    {
        return Module1.MessageBoxA(hWnd, lpText, lpCaption, uType);
    }

    internal static _variant_t* Variant_Construct(_variant_t* @this, sbyte* pSrc)
    {
        @this->vt = 8;
        // Only the type tag and the string field are written; the rest of the variant is not
        // initialised first.
        @this->bstrVal = Module1.ConvertStringToBSTR(pSrc);
        return @this;
    }

    internal static _variant_t* Variant_CopyConstruct(_variant_t* @this, _variant_t* varSrc)
    {
        // The destination is initialised before copying so VariantCopy starts from an empty
        // variant; a failing copy is raised through CheckHResult.
        Module1.VariantInit((tagVARIANT*)@this);
        Module1.CheckHResult(Module1.VariantCopy((tagVARIANT*)@this, (tagVARIANT*)varSrc));
        return @this;
    }

    internal static _variant_t* Variant_Construct(_variant_t* @this)
    {
        Module1.VariantInit((tagVARIANT*)@this);
        return @this;
    }

    internal static ATL.CStringT* StringList_GetNext(CStringList* @this, __POSITION** rPosition)
    {
        // The position variable is read as an int-sized node pointer and advanced to that node's
        // pNext before the element is returned, so a loop from GetHeadPosition ends once pNext is
        // null; PtrList_GetNext works the same way.
        CStringList.CNode* node = (CStringList.CNode*)(*(int*)rPosition);
        if (node == null)
        {
            Module1.AfxThrowInvalidArgException();
        }
        *(int*)rPosition = (int)node->pNext;
        return (ATL.CStringT*)((byte*)node + 8);
    }

    internal static __POSITION* StringList_GetHeadPosition(CStringList* @this)
    {
        return (__POSITION*)@this->m_pNodeHead;
    }

    internal static void** PtrList_GetNext(CPtrList* @this, __POSITION** rPosition)
    {
        CPtrList.CNode* node = (CPtrList.CNode*)(*(int*)rPosition);
        if (node == null)
        {
            Module1.AfxThrowInvalidArgException();
        }
        *(int*)rPosition = (int)node->pNext;
        return (void**)((byte*)node + 8);
    }

    internal static __POSITION* PtrList_GetHeadPosition(CPtrList* @this)
    {
        return (__POSITION*)@this->m_pNodeHead;
    }

    internal static int StringList_GetCount(CStringList* @this)
    {
        return @this->m_nCount;
    }

    internal static bool StringEquals(ATL.CStringT* str1, ATL.CStringT* str2)
    {
        return Module1.StringCompare(str1, Module1.StringGetString((ATL.CSimpleStringT*)str2)) == 0;
    }

    internal static bool StringEquals(ATL.CStringT* str1, sbyte* psz2)
    {
        return Module1.StringCompare(str1, psz2) == 0;
    }

    internal static ATL.IAtlStringMgr* GetStringManager()
    {
        return Module1.AfxGetStringManager();
    }

    internal static void Variant_Destruct(_variant_t* @this)
    {
        Module1.VariantClear((tagVARIANT*)@this);
    }

    internal static void CheckHResult(int hr)
    {
        // Only negative HRESULTs raise an error; 0 and positive codes such as 1 pass through
        // quietly.
        if (hr < 0)
        {
            Module1._com_issue_error(hr);
        }
    }

    internal static _variant_t* Variant_Construct(_variant_t* @this, tagVARIANT* varSrc, bool fCopy)
    {
        if (fCopy)
        {
            Module1.VariantInit((tagVARIANT*)@this);
            Module1.CheckHResult(Module1.VariantCopy((tagVARIANT*)@this, varSrc));
        }
        else
        {
            // Without fCopy, the 16 bytes are moved and the source's type tag is set to 0, so
            // clearing the source later does not free the contents that now belong to this
            // variant.
            Module1.memcpy_s(@this, 16u, varSrc, 16u);
            varSrc->vt = 0;
        }
        return @this;
    }

    internal static Guid DeviceList_ToGuid(CDeviceList* @this, _GUID* guid)
    {
        return new Guid((uint)(*(int*)guid), *(ushort*)((byte*)guid + 4), *(ushort*)((byte*)guid + 6), *((byte*)guid + 8), *((byte*)guid + 9), *((byte*)guid + 10), *((byte*)guid + 11), *((byte*)guid + 12), *((byte*)guid + 13), *((byte*)guid + 14), *((byte*)guid + 15));
    }

    internal static void DeviceList_AddToGroup(CDeviceList* @this, CDevice* pDevice, CGroup* pGroup)
    {
        // Links both sides: the group is added to the device's list and the device is added to the
        // group.
        Module1.Device_AddGroup(pDevice, pGroup);
        Module1.GroupAddDevice(pGroup, pDevice);
    }

    internal static void DeviceList_RemoveFromGroup(CDeviceList* @this, CDevice* pDevice, CGroup* pGroup)
    {
        Module1.Device_RemoveGroup(pDevice, pGroup);
        Module1.GroupRemoveDevice(pGroup, pDevice);
    }

    internal static void* Device_DeletingDestructor(CDevice* @this, uint c)
    {
        Module1.DeviceDestruct(@this);
        if ((c & 1u) != 0u)
        {
            Module1.delete(@this);
        }
        return @this;
    }

    internal static void DeviceList_RemoveAll(CDeviceList* @this)
    {
        // Each pass removes the head element through DeviceListDeleteDevice, so the loop ends only if DeviceListDeleteDevice really
        // takes it out of the list.
        while (Module1.PtrList_GetHeadPosition((CPtrList*)((byte*)@this)) != null)
        {
            // The head element is read as an int and passed on as the device to delete.
            Module1.DeviceListDeleteDevice(@this, *(int*)Module1.PtrListGetHead((CPtrList*)((byte*)@this)));
        }
    }

    internal static void* Group_DeletingDestructor(CGroup* @this, uint c)
    {
        Module1.GroupDestruct(@this);
        if ((c & 1u) != 0u)
        {
            Module1.delete(@this);
        }
        return @this;
    }

    internal static void DeviceList_CloseEnum(CDeviceList* @this)
    {
        // How an enumeration is closed depends on how it was opened; modes 2 to 5 own a query
        // handle that must be released with CloseQueryHandle.
        switch (@this->m_dwEnumMode)
        {
            case 0u:
                Module1.DeviceListCloseEnumMode0(@this);
                @this->m_bEOF = 0;
                break;
            case 1u:
                Module1.DeviceListCloseEnumMode1(@this, (ATL.CStringT*)((byte*)@this + 52));
                @this->m_bEOF = 0;
                break;
            case 2u:
            case 3u:
                // Modes 2 and 3 only close the query handle and leave m_bEOF as it was; mode 4
                // aborts only when the end was not reached and also leaves m_bEOF, while mode 5
                // resets it; any other mode does nothing.
                Module1.CloseQueryHandle(@this->m_dwQueryHandle);
                break;
            case 4u:
                if (@this->m_bEOF == 0)
                {
                    Module1.DeviceListAbortEnumMode4(@this);
                }
                Module1.CloseQueryHandle(@this->m_dwQueryHandle);
                break;
            case 5u:
                if (@this->m_bEOF == 0)
                {
                    Module1.DeviceListAbortEnumMode5(@this);
                }
                Module1.CloseQueryHandle(@this->m_dwQueryHandle);
                @this->m_bEOF = 0;
                break;
        }
    }

    internal static int DeviceList_CloseEnumForDevice(CDeviceList* @this, CDevice* pDevice)
    {
        bool aborted = false;
        // Uses the same mode dispatch as DeviceList_CloseEnum, but modes 4 and 5 act on pDevice,
        // and mode 5 calls DeviceCloseEnumMode5 without closing the query handle.
        switch (@this->m_dwEnumMode)
        {
            case 0u:
                Module1.DeviceListCloseEnumMode0(@this);
                @this->m_bEOF = 0;
                break;
            case 1u:
                Module1.DeviceListCloseEnumMode1(@this, (ATL.CStringT*)((byte*)@this + 52));
                @this->m_bEOF = 0;
                break;
            case 2u:
            case 3u:
                Module1.CloseQueryHandle(@this->m_dwQueryHandle);
                break;
            case 4u:
                if (@this->m_bEOF == 0)
                {
                    // Returns 0 only when mode 4 ended early and DeviceAbortEnumMode4 reported success; every other
                    // case returns 1.
                    aborted = (Module1.DeviceAbortEnumMode4(pDevice) != 0);
                }
                Module1.CloseQueryHandle(@this->m_dwQueryHandle);
                break;
            case 5u:
                Module1.DeviceCloseEnumMode5(pDevice);
                @this->m_bEOF = 0;
                break;
        }
        return aborted ? 0 : 1;
    }

    internal static CGroup* DeviceList_GetGroup(CDeviceList* @this, int bLocal)
    {
        // The group is looked up through the enumeration's current query handle, so the result
        // depends on which enumeration is open.
        return Module1.GetQueryGroup(@this->m_dwQueryHandle, bLocal);
    }

    internal static _ConnectionPtr* ConnectionPtr_Construct(_ConnectionPtr* @this, sbyte* str, IUnknown* pOuter, uint dwClsContext)
    {
        // The interface is cleared first so it does not hold an old value if creation fails.
        @this->m_pInterface = null;
        int hr = Module1.ConnectionPtrCreateInstance(@this, str, pOuter, dwClsContext);
        // Every failure code except one fixed value is raised; after that one value, construction
        // completes, and ConnectionPtr_Get raises later if m_pInterface is still null.
        if (hr < 0 && hr != -2147467262)
        {
            Module1._com_issue_error(hr);
        }
        return @this;
    }

    internal static void ConnectionPtr_Destruct(_ConnectionPtr* @this)
    {
        Module1.ConnectionPtrRelease(@this);
    }

    internal static _Connection* ConnectionPtr_GetInterface(_ConnectionPtr* @this)
    {
        // Unlike ConnectionPtr_Get, this returns the raw interface without checking it, so the
        // result may be null.
        return @this->m_pInterface;
    }

    internal static _Connection* ConnectionPtr_Get(_ConnectionPtr* @this)
    {
        if (@this->m_pInterface == null)
        {
            Module1._com_issue_error(-2147467261);
        }
        return @this->m_pInterface;
    }
}
