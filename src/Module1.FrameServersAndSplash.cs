/*
 * Native-interop helpers for an MFC application, most of which read a Win32 handle at a fixed
 * offset inside an MFC object and pass it to the matching API: offset 32 for windows, 4 or 8 for
 * device contexts, 4 for fonts. A second group manages pointer lists of servers, service entries,
 * service providers and groups. Each removal finds the node, unlinks it and then destroys the
 * element, and each clear method repeats removal until the list is empty. A server's kind at
 * offset 0 routes start and stop calls. The splash helpers store text, colour and format for the
 * draw routine and hide the splash on a timer or on input.
 */
using System.Runtime.InteropServices;

internal static unsafe partial class Module1
{
    /// <summary>
    /// Passes every argument unchanged to FormatMessageA; the result is the number of characters
    /// stored, or 0 on failure.
    /// </summary>
    internal static unsafe uint FormatMessage(uint dwFlags, void* lpSource, uint dwMessageId, uint dwLanguageId, sbyte* lpBuffer, uint nSize, sbyte** Arguments)
    {
        return FormatMessageA(dwFlags, lpSource, dwMessageId, dwLanguageId, lpBuffer, nSize, Arguments);
    }

    /// <summary>
    /// The loop ends only when PtrList_GetHeadPosition returns null, so each GroupListDeleteGroup call must take that element out of the
    /// list, or this never returns.
    /// </summary>
    internal static unsafe void ClearGroupList(CGroupList* groupList)
    {
        while (PtrList_GetHeadPosition((CPtrList*)groupList) != null)
        {
            // PtrListGetHead returns the address of the stored element, so reading it as an int
            // passes the stored value itself as the group to delete.
            GroupListDeleteGroup(groupList, *(int*)PtrListGetHead((CPtrList*)groupList));
        }
    }

    internal static unsafe CRuntimeClass* GetMainRuntimeClass()
    {
        return FrameWndGetThisClass();
    }

    internal static unsafe AFX_MSGMAP* GetMainFrameMessageMap(CMainFrame* frame)
    {
        // The frame argument is not read; the same class-wide message map is returned for every
        // instance.
        return MainFrameGetThisMessageMap();
    }

    internal static unsafe int PreCreateMainFrame(CMainFrame* frame, tagCREATESTRUCTA* cs)
    {
        int result;
        // Window creation goes ahead only if FrameWndPreCreateWindow succeeds. Returning 0 makes MFC cancel creation.
        // On success, the extended style at offset 44 of CREATESTRUCTA loses WS_EX_CLIENTEDGE
        // (0x200). The class name at offset 40 becomes a freshly registered class with no cursor,
        // brush or icon.
        if (FrameWndPreCreateWindow((CFrameWnd*)frame, cs) == 0)
        {
            result = 0;
        }
        else
        {
            *(int*)((nint)cs + 44) = *(int*)((nint)cs + 44) & -513;
            *(int*)((nint)cs + 40) = (int)AfxRegisterWndClass(0u, 0, 0, 0);
            result = 1;
        }
        return result;
    }

    internal static unsafe void ClearMainFrameState(CMainFrame* frame, CWnd* pOldWnd)
    {
        // Focus moves to the window whose handle is stored at offset 236 of the frame; pOldWnd is
        // not consulted.
        WndSetFocus(*(int*)((nint)frame + 236));
    }

    internal static unsafe void OnDeviceCommand(CMainFrame* frame, uint nID, int lParam)
    {
        // The device list embedded at offset 1256 of the frame closes its enumeration before the
        // command goes on to the default system-command handling, and this happens for every
        // command routed here.
        DeviceList_CloseEnum((CDeviceList*)((nint)frame + 1256));
        FrameWndOnSysCommand((CFrameWnd*)frame, nID, lParam);
    }

    internal static unsafe void PostCustomMessage(CMainFrame* frame)
    {
        // Message 1027 is WM_USER + 3, posted with zero wParam and lParam. Because it is posted,
        // the call returns before the frame handles it.
        PostWindowMessage((CWnd*)frame, 1027u, 0u, 0);
    }

    internal static unsafe int PostWindowMessage(CWnd* window, uint message, uint wParam, int lParam)
    {
        // Offset 32 holds the window handle that every CWnd helper in this file passes to Win32;
        // the result is nonzero when the message was queued.
        return PostMessageA(*(int*)((nint)window + 32), message, wParam, lParam);
    }

    internal static unsafe int EndDocument(CDC* dc)
    {
        return EndDoc(*(int*)((nint)dc + 4));
    }

    internal static unsafe int EndPrinterPage(CDC* dc)
    {
        return EndPage(*(int*)((nint)dc + 4));
    }

    internal static unsafe tagRECT* ToRectStruct(CRect* rect)
    {
        // CRect stores left, top, right and bottom as ints at offsets 0, 4, 8 and 12, as
        // AssignRect writes them. That is the RECT layout, so a plain pointer cast is enough.
        return (tagRECT*)rect;
    }

    internal static unsafe void SetRectCorners(CRect* rect, int x1, int y1, int x2, int y2)
    {
        SetRect((tagRECT*)rect, x1, y1, x2, y2);
    }

    internal static unsafe int EscapeDevice(CDC* dc, int nEscape, int nCount, sbyte* lpszInData, void* lpOutData)
    {
        return Escape(*(int*)((nint)dc + 4), nEscape, nCount, lpszInData, lpOutData);
    }

    internal static unsafe int StartPrinterPage(CDC* dc)
    {
        return StartPage(*(int*)((nint)dc + 4));
    }

    /// <summary>
    /// GDI printing needs StartDocument, then StartPrinterPage and EndPrinterPage around each page,
    /// then EndDocument. Each of these helpers passes the device-context handle at offset 4.
    /// </summary>
    internal static unsafe int StartDocument(CDC* dc, _DOCINFOA* lpDocInfo)
    {
        return StartDocA(*(int*)((nint)dc + 4), lpDocInfo);
    }

    internal static unsafe int GetTextMetrics(HDC__* hdc, tagTEXTMETRICA* lptm)
    {
        return GetTextMetricsA(hdc, lptm);
    }

    internal static unsafe int GetDCTextMetrics(CDC* dc, tagTEXTMETRICA* lpMetrics)
    {
        // Text metrics and device caps read the handle at offset 8, while drawing, blitting and
        // printing use the handle at offset 4; when the two differ, these results describe the one
        // at offset 8.
        return GetTextMetrics((HDC__*)*(int*)((nint)dc + 8), lpMetrics);
    }

    internal static unsafe int GetDCTextMetricsCopy(CDC* dc, tagTEXTMETRICA* lpMetrics)
    {
        return GetDCTextMetrics(dc, lpMetrics);
    }

    internal static unsafe int GetDCDeviceCaps(CDC* dc, int nIndex)
    {
        return GetDeviceCaps(*(int*)((nint)dc + 8), nIndex);
    }

    internal static unsafe int CreateFont(CFont* font, int nHeight, int nWidth, int nEscapement, int nOrientation, int nWeight, byte bItalic, byte bUnderline, byte cStrikeOut, byte nCharSet, byte nOutPrecision, byte nClipPrecision, byte nQuality, byte nPitchAndFamily, sbyte* lpszFacename)
    {
        // CreateFontA builds a font from the fourteen parameters, and GdiObjectAttach binds the
        // new handle to the CFont; the attach result is returned.
        return GdiObjectAttach((CGdiObject*)font, (void*)CreateFontA(nHeight, nWidth, nEscapement, nOrientation, nWeight, bItalic, bUnderline, cStrikeOut, nCharSet, nOutPrecision, nClipPrecision, nQuality, nPitchAndFamily, lpszFacename));
    }

    internal static unsafe CWinApp* AfxGetApp()
    {
        // The application object is the pointer stored at offset 4 of the state returned by
        // AfxGetModuleState.
        return (CWinApp*)*(int*)((nint)AfxGetModuleState() + 4);
    }

    internal static unsafe ATL.CTime* SetTimeValue(ATL.CTime* target, long time)
    {
        *(long*)target = time;
        return target;
    }

    internal static unsafe ATL.CTime* SetToCurrentTime(ATL.CTime* target)
    {
        // _time64(0) returns the current time as seconds since the Unix epoch and, with a null
        // argument, stores it nowhere else.
        SetTimeValue(target, _time64(0));
        return target;
    }

    internal static unsafe CRect* AssignRect(CRect* rect, int left, int top, int right, int bottom)
    {
        *(int*)rect = left;
        *(int*)((nint)rect + 4) = top;
        *(int*)((nint)rect + 8) = right;
        *(int*)((nint)rect + 12) = bottom;
        return rect;
    }

    internal static unsafe AFX_MSGMAP* GetAppMessageMap(CPageMasterApp* app)
    {
        // As with the frame, the app argument is ignored and the class-wide map is returned.
        return PageMasterAppGetThisMessageMap();
    }

    internal static unsafe void PostCloseCommand(CPageMasterApp* app)
    {
        // Posts WM_SYSCOMMAND (274) with SC_CLOSE (61536) to g_hMainWindow, the same request the
        // window's close command sends. The app argument is not used, and the call returns before
        // the window acts on it.
        PostMessageA(g_hMainWindow, 274u, 61536u, 0);
    }

    internal static unsafe int InitializeApp(CPageMasterApp* app)
    {
        return WinAppExInitInstance((CWinAppEx*)app);
    }

    /// <summary>
    /// These four hooks do nothing, and ReturnZeroForWindow returns 0 for any window.
    /// </summary>
    internal static unsafe void NoOpAppHookA(CWinAppEx* app)
    {
    }

    internal static unsafe void NoOpAppHookB(CWinAppEx* app)
    {
    }

    internal static unsafe void NoOpAppHookC(CWinAppEx* app)
    {
    }

    internal static unsafe void NoOpAppHookD(CWinAppEx* app)
    {
    }

    internal static unsafe int ReturnZeroForWindow(CWinAppEx* app, CWnd* window)
    {
        return 0;
    }

    internal static unsafe void RefreshWindow(CWnd* window)
    {
        // UpdateWindow paints any invalid region at once instead of waiting for the message queue;
        // nothing is painted when no region is invalid.
        UpdateWindow(*(int*)((nint)window + 32));
    }

    internal static unsafe HICON__* SetWindowIcon(CWnd* window, HICON__* hIcon, int bBigIcon)
    {
        // Sends WM_SETICON (128): bBigIcon becomes wParam (0 for small, 1 for large) and the icon
        // handle goes in lParam. The previous icon for that slot comes back, or null if there was
        // none.
        return (HICON__*)SendMessage(*(int*)((nint)window + 32), 128u, (uint)bBigIcon, (int)hIcon);
    }

    internal static unsafe int SetProgressPosition(CProgressCtrl* progress, int nPos)
    {
        // Sends PBM_SETPOS (1026, WM_USER + 2), which returns the control's previous position.
        return SendMessage(*(int*)((nint)progress + 32), 1026u, (uint)nPos, 0);
    }

    internal static unsafe void SetProgressRange(CProgressCtrl* progress, short nLower, short nUpper)
    {
        // PBM_SETRANGE (1025) takes the lower bound in the low word of lParam and the upper bound
        // in the high word. For 0 and 100, lParam is 0 | 100 << 16 = 6553600, and masking with
        // 65535 keeps each bound to 16 bits.
        SendMessage(*(int*)((nint)progress + 32), 1025u, 0u, (ushort)(nLower & 65535) | (ushort)(nUpper & 65535) << 16);
    }

    /// <summary>
    /// The entry is unlinked if it is in the list and destroyed in either case, so entry must be
    /// non-null and is freed memory after the call.
    /// </summary>
    internal static unsafe void RemoveServiceEntry(CPMEXServiceList* serviceList, ServicelistStru* entry)
    {
        __POSITION* position = PtrListFind((CPtrList*)serviceList, entry, 0);
        if (position != null)
        {
            PtrListRemoveAt((CPtrList*)serviceList, position);
        }
        // The value at offset 32 of the list drops to the removed entry's short id when that id is
        // at least 1 and smaller. With 5 stored, removing id 3 leaves 3 and removing id 7 leaves
        // 5; ids of 0 or below are ignored.
        if (*(short*)entry >= 1 && *(short*)entry < *(int*)((nint)serviceList + 32))
        {
            *(int*)((nint)serviceList + 32) = *(short*)entry;
        }
        // Offsets 8 through 36 in steps of 4 are eight string pointers; each non-null one goes to
        // String_DeletingDestructor with flag 1 before the entry block goes to free.
        for (int offset = 8; offset <= 36; offset += 4)
        {
            ATL.ObjectHandle* field = (ATL.ObjectHandle*)*(int*)((nint)entry + offset);
            if (field != null)
            {
                String_DeletingDestructor(field, 1u);
            }
        }
        free(entry);
    }

    /// <summary>
    /// Entries are freed exactly as in RemoveServiceEntry, and once the loop ends the offset-32
    /// value is set to 1, even for a list that was already empty.
    /// </summary>
    internal static unsafe void ClearServiceList(CPMEXServiceList* serviceList)
    {
        // The loop ends only because PtrListRemoveHead takes out the element it returns.
        while (IsListEmpty((CPtrList*)serviceList) == 0)
        {
            ServicelistStru* entry = (ServicelistStru*)PtrListRemoveHead((CPtrList*)serviceList);
            for (int offset = 8; offset <= 36; offset += 4)
            {
                ATL.ObjectHandle* field = (ATL.ObjectHandle*)*(int*)((nint)entry + offset);
                if (field != null)
                {
                    String_DeletingDestructor(field, 1u);
                }
            }
            free(entry);
        }
        *(int*)((nint)serviceList + 32) = 1;
    }

    internal static unsafe int IsListEmpty(CPtrList* list)
    {
        // The element count at offset 12 decides the result: 1 for an empty list and 0 otherwise.
        return *(int*)((nint)list + 12) == 0 ? 1 : 0;
    }

    internal static unsafe CServer* InitServer(CServer* server)
    {
        // CoCreateGuid fills offsets 4 through 19 with a fresh GUID. The kind at offset 0 starts
        // at 0, which both dispatchers send to their kind-0 handler.
        CoCreateGuid((_GUID*)((nint)server + 4));
        *(int*)server = 0;
        // Each string slot, at offsets 20, 28 and 24, gets a 4-byte block built by
        // StringConstruct. If @new returns null the slot is stored as 0, which
        // ReleaseServerResources skips.
        ATL.ObjectHandle* handle = (ATL.ObjectHandle*)@new(4u);
        *(int*)((nint)server + 20) = handle != null ? (int)StringConstruct(handle) : 0;
        handle = (ATL.ObjectHandle*)@new(4u);
        *(int*)((nint)server + 28) = handle != null ? (int)StringConstruct(handle) : 0;
        handle = (ATL.ObjectHandle*)@new(4u);
        *(int*)((nint)server + 24) = handle != null ? (int)StringConstruct(handle) : 0;
        *(sbyte*)((nint)server + 32) = 0;
        return server;
    }

    /// <summary>
    /// Frees the three string slots set up by InitServer, skipping any that are 0; the server block
    /// itself stays allocated, and ReleaseServer decides whether to delete it.
    /// </summary>
    internal static unsafe void ReleaseServerResources(CServer* server)
    {
        ATL.ObjectHandle* handle = (ATL.ObjectHandle*)*(int*)((nint)server + 20);
        if (handle != null)
        {
            String_DeletingDestructor(handle, 1u);
        }
        handle = (ATL.ObjectHandle*)*(int*)((nint)server + 24);
        if (handle != null)
        {
            String_DeletingDestructor(handle, 1u);
        }
        handle = (ATL.ObjectHandle*)*(int*)((nint)server + 28);
        if (handle != null)
        {
            String_DeletingDestructor(handle, 1u);
        }
    }

    internal static unsafe System.Guid ServerGuidToSystemGuid(CServer* server, _GUID* guid)
    {
        // The native GUID is read as a 4-byte Data1, 2-byte fields at offsets 4 and 6, and eight
        // single bytes from offset 8, the order System.Guid's constructor takes, so both hold the
        // same value. The server argument is not read.
        return new System.Guid((uint)(*(int*)guid), *(ushort*)((nint)guid + 4), *(ushort*)((nint)guid + 6), *(byte*)((nint)guid + 8), *(byte*)((nint)guid + 9), *(byte*)((nint)guid + 10), *(byte*)((nint)guid + 11), *(byte*)((nint)guid + 12), *(byte*)((nint)guid + 13), *(byte*)((nint)guid + 14), *(byte*)((nint)guid + 15));
    }

    internal static unsafe void DispatchServerStart(CServer* server)
    {
        // The kind at offset 0 picks one of six start handlers; any value outside 0 to 5 matches
        // no case and nothing runs.
        switch (*(int*)server)
        {
            case 0:
                ServerStartKind0(server);
                break;
            case 1:
                ServerStartKind1(server);
                break;
            case 2:
                ServerStartKind2(server);
                break;
            case 3:
                ServerStartKind3(server);
                break;
            case 4:
                ServerStartKind4(server);
                break;
            case 5:
                ServerStartKind5(server);
                break;
        }
    }

    internal static unsafe void DispatchServerStop(CServer* server)
    {
        // Uses the same kind and range as DispatchServerStart, so a server of unknown kind is
        // neither started nor stopped.
        switch (*(int*)server)
        {
            case 0:
                ServerStopKind0(server);
                break;
            case 1:
                ServerStopKind1(server);
                break;
            case 2:
                ServerStopKind2(server);
                break;
            case 3:
                ServerStopKind3(server);
                break;
            case 4:
                ServerStopKind4(server);
                break;
            case 5:
                ServerStopKind5(server);
                break;
        }
    }

    internal static unsafe System.Guid ServerListGuidToSystemGuid(CServerList* serverList, _GUID* guid)
    {
        // Same field-by-field conversion as ServerGuidToSystemGuid; the list argument is not read.
        return new System.Guid((uint)(*(int*)guid), *(ushort*)((nint)guid + 4), *(ushort*)((nint)guid + 6), *(byte*)((nint)guid + 8), *(byte*)((nint)guid + 9), *(byte*)((nint)guid + 10), *(byte*)((nint)guid + 11), *(byte*)((nint)guid + 12), *(byte*)((nint)guid + 13), *(byte*)((nint)guid + 14), *(byte*)((nint)guid + 15));
    }

    internal static unsafe void RemoveServer(CServerList* serverList, CServer* pServer)
    {
        // The server is unlinked if found, and destroyed whenever it is non-null, even when it was
        // not in the list.
        __POSITION* position = PtrListFind((CPtrList*)serverList, pServer, 0);
        if (position != null)
        {
            PtrListRemoveAt((CPtrList*)serverList, position);
        }
        if (pServer != null)
        {
            // Flag 1 makes ReleaseServer delete the server block after its strings are freed.
            ReleaseServer(pServer, 1u);
        }
    }

    internal static unsafe void* ReleaseServer(CServer* server, uint flags)
    {
        // Strings are always released first; bit 0 of flags then decides whether the block is
        // deleted, so flags 0 empties the slots and leaves the memory to the caller. The pointer
        // is returned either way.
        ReleaseServerResources(server);
        if ((flags & 1u) != 0u)
        {
            delete(server);
        }
        return server;
    }

    internal static unsafe void ClearServerList(CServerList* serverList)
    {
        // Each pass destroys one server, and the loop ends because RemoveServer finds the head
        // with PtrListFind and unlinks it.
        while (PtrList_GetHeadPosition((CPtrList*)serverList) != null)
        {
            RemoveServer(serverList, (CServer*)*(int*)PtrListGetHead((CPtrList*)serverList));
        }
    }

    internal static unsafe void ResetServerList(CServerList* serverList)
    {
        // Every existing server is destroyed before ServerListAddDefaultServer runs, so after a
        // reset the list holds only what that call adds.
        ClearServerList(serverList);
        ServerListAddDefaultServer(serverList);
    }

    internal static unsafe __POSITION* GetHeadPosition(CPtrList* list)
    {
        // Offset 4 of the list holds the first node, returned as the starting position; it is null
        // for an empty list.
        return (__POSITION*)*(int*)((nint)list + 4);
    }

    internal static unsafe void** GetNextElement(CPtrList* list, __POSITION** rPosition)
    {
        // A null position means iteration is already past the last node, so it raises an
        // invalid-argument exception instead of being dereferenced. After the last node the
        // position becomes null, which tells callers to stop.
        CPtrList.CNode* node = (CPtrList.CNode*)*(int*)rPosition;
        if (node == null)
        {
            AfxThrowInvalidArgException();
        }
        *(int*)rPosition = *(int*)node;
        // The position advances to the next link at node offset 0. The return value is the address
        // of the stored pointer at offset 8, so callers can write through it.
        return (void**)((nint)node + 8);
    }

    internal static unsafe System.Guid ServiceProviderGuidToSystemGuid(CServiceProvider* provider, _GUID* guid)
    {
        // Same conversion as ServerGuidToSystemGuid; the provider argument is not read.
        return new System.Guid((uint)(*(int*)guid), *(ushort*)((nint)guid + 4), *(ushort*)((nint)guid + 6), *(byte*)((nint)guid + 8), *(byte*)((nint)guid + 9), *(byte*)((nint)guid + 10), *(byte*)((nint)guid + 11), *(byte*)((nint)guid + 12), *(byte*)((nint)guid + 13), *(byte*)((nint)guid + 14), *(byte*)((nint)guid + 15));
    }

    internal static unsafe void RemoveServiceProvider(CServiceProviderList* providerList, CServiceProvider* pServiceProvider)
    {
        __POSITION* position = PtrListFind((CPtrList*)providerList, pServiceProvider, 0);
        if (position != null)
        {
            PtrListRemoveAt((CPtrList*)providerList, position);
        }
        // ServiceProviderDeleteFromStore runs only when offset 28 is 0 and offset 32 is 5, and always before the provider is
        // freed.
        if (*(int*)((nint)providerList + 28) == 0 && *(int*)((nint)providerList + 32) == 5)
        {
            ServiceProviderDeleteFromStore(pServiceProvider);
        }
        if (pServiceProvider != null)
        {
            ServiceProviderDestroy(pServiceProvider, 1u);
        }
    }

    /// <summary>
    /// Same unlink-then-destroy steps as RemoveServiceProvider, without the store-deletion check.
    /// </summary>
    internal static unsafe void ReleaseServiceProvider(CServiceProviderList* providerList, CServiceProvider* pServiceProvider)
    {
        __POSITION* position = PtrListFind((CPtrList*)providerList, pServiceProvider, 0);
        if (position != null)
        {
            PtrListRemoveAt((CPtrList*)providerList, position);
        }
        if (pServiceProvider != null)
        {
            ServiceProviderDestroy(pServiceProvider, 1u);
        }
    }

    internal static unsafe void ClearServiceProviderList(CServiceProviderList* providerList)
    {
        while (PtrList_GetHeadPosition((CPtrList*)providerList) != null)
        {
            // Clearing goes through ReleaseServiceProvider, so the ServiceProviderDeleteFromStore step in
            // RemoveServiceProvider never runs here.
            ReleaseServiceProvider(providerList, (CServiceProvider*)*(int*)PtrListGetHead((CPtrList*)providerList));
        }
    }

    internal static unsafe CRuntimeClass* GetSplashRuntimeClass()
    {
        return WndGetThisClass();
    }

    internal static unsafe void SetSplashText(CSplashScreenEx* splash, sbyte* szText)
    {
        // The text is copied into the string at offset 120, and flags 261 (RDW_INVALIDATE |
        // RDW_ERASE | RDW_UPDATENOW) repaint the window before the call returns rather than at the
        // next paint cycle.
        StringAssign((ATL.ObjectHandle*)((nint)splash + 120), szText);
        Wnd_RedrawWindow((CWnd*)splash, 0, 0, 261u);
    }

    internal static unsafe void SetSplashTextColor(CSplashScreenEx* splash, uint crTextColor)
    {
        *(int*)((nint)splash + 160) = (int)crTextColor;
        // The colour at offset 160 gets the same immediate redraw as the text.
        Wnd_RedrawWindow((CWnd*)splash, 0, 0, 261u);
    }

    /// <summary>
    /// The format is stored at offset 156 without a redraw, so a new format shows only at the
    /// splash's next repaint.
    /// </summary>
    internal static unsafe void SetSplashTextFormat(CSplashScreenEx* splash, uint uTextFormat)
    {
        *(int*)((nint)splash + 156) = (int)uTextFormat;
    }

    internal static unsafe AFX_MSGMAP* GetSplashMessageMap(CSplashScreenEx* splash)
    {
        return SplashScreenExGetThisMessageMap();
    }

    internal static unsafe int OnEraseBkgnd(CSplashScreenEx* splash, CDC* pDC)
    {
        // Returning nonzero reports the background as already erased, so Windows does not fill it
        // before the splash draws itself.
        return 1;
    }

    internal static unsafe int OnDrawSplash(CSplashScreenEx* splash, uint wParam, int lParam)
    {
        int result;
        // wParam carries the device-context handle to draw on. DCFromHandle wraps it as a CDC for
        // SplashScreenExDrawWindow, and the handler reports 1 in every case.
        CDC* dc = DCFromHandle(wParam);
        SplashScreenExDrawWindow(splash, dc);
        result = 1;
        return result;
    }

    internal static unsafe int PreTranslateSplashMessage(CSplashScreenEx* splash, tagMSG* pMsg)
    {
        int result;
        int message = *(int*)((nint)pMsg + 4);
        // When bit 32 at offset 112 is set, any key press (WM_KEYDOWN, WM_SYSKEYDOWN) or mouse
        // button press, in the client or non-client area, goes to SplashScreenExHide. Returning 1 keeps that
        // message from being dispatched further.
        if ((*(int*)((nint)splash + 112) & 32) != 0
            && (message == 256 || message == 260 || message == 513 || message == 516 || message == 519 || message == 161 || message == 164 || message == 167))
        {
            SplashScreenExHide(splash);
            result = 1;
        }
        else
        {
            result = WndPreTranslateMessage((CWnd*)splash, pMsg);
        }
        return result;
    }

    internal static unsafe void OnSplashTimer(CSplashScreenEx* splash, uint nIDEvent)
    {
        // The timer with id 0 is stopped before the splash hides, so the first tick hides the
        // splash and that timer sends no more ticks.
        KillWindowTimer((CWnd*)splash, 0u);
        SplashScreenExHide(splash);
    }

    internal static unsafe int KillWindowTimer(CWnd* window, uint nIDEvent)
    {
        return KillTimer(*(int*)((nint)window + 32), nIDEvent);
    }

    internal static unsafe int GetRectWidth(CRect* rect)
    {
        // Width is right minus left: a rect from 10 to 110 gives 100, and if right is less than
        // left the result is negative.
        return *(int*)((nint)rect + 8) - *(int*)rect;
    }

    internal static unsafe int GetRectHeight(CRect* rect)
    {
        // Height is bottom minus top, with the same sign rule as width.
        return *(int*)((nint)rect + 12) - *(int*)((nint)rect + 4);
    }

    internal static unsafe int BlitBitmap(CDC* dc, int x, int y, int nWidth, int nHeight, CDC* pSrcDC, int xSrc, int ySrc, uint dwRop)
    {
        // The source DC goes through GetDCHandle, so a null pSrcDC becomes a null source handle;
        // the destination uses its handle at offset 4.
        return BitBlt(*(int*)((nint)dc + 4), x, y, nWidth, nHeight, GetDCHandle(pSrcDC), xSrc, ySrc, dwRop);
    }

    internal static unsafe uint GetPixelColor(CDC* dc, int x, int y)
    {
        // GetPixel returns the COLORREF at the point, or CLR_INVALID (0xFFFFFFFF) when the point
        // is outside the clipping region.
        return GetPixel(*(int*)((nint)dc + 4), x, y);
    }

    internal static unsafe CDC* GetWindowDC(CWnd* window)
    {
        // GetDC returns a device context for the window's client area, and DCFromHandle wraps it
        // as a CDC.
        return DCFromHandle(GetDC(*(int*)((nint)window + 32)));
    }

    internal static unsafe HDC__* GetDCHandle(CDC* dc)
    {
        HDC__* handle;
        // A null CDC maps to a null handle instead of a read through a null pointer, which lets
        // BlitBitmap and CreateCompatibleMemoryDC accept a missing DC.
        if (dc == null)
        {
            handle = null;
        }
        else
        {
            handle = (HDC__*)*(int*)((nint)dc + 4);
        }
        return handle;
    }

    internal static unsafe int CreateCompatibleMemoryDC(CDC* dc, CDC* pDC)
    {
        // With pDC null, CreateCompatibleDC gets a null handle and builds a memory DC compatible
        // with the screen; the new handle is attached to dc.
        return DCAttach(dc, CreateCompatibleDC(GetDCHandle(pDC)));
    }

    internal static unsafe CFont* FromFontHandle(HFONT__* hFont)
    {
        return (CFont*)GdiObjectFromHandle(hFont);
    }

    internal static unsafe int CreateFontIndirect(CFont* font, tagLOGFONTA* lpLogFont)
    {
        return GdiObjectAttach((CGdiObject*)font, (void*)CreateFontIndirectA(lpLogFont));
    }

    internal static unsafe int GetFontObject(CFont* font, tagLOGFONTA* pLogFont)
    {
        // 60 is the size of LOGFONTA, so pLogFont must hold a full LOGFONTA; the font handle comes
        // from offset 4 of the CFont.
        return GetObject(*(int*)((nint)font + 4), 60, pLogFont);
    }

    internal static unsafe int SetWindowRegion(CWnd* window, HRGN__* hRgn, int bRedraw)
    {
        return SetWindowRgn(*(int*)((nint)window + 32), hRgn, bRedraw);
    }

    internal static void ThrowOleError(int hr)
    {
        // -2147024882 is E_OUTOFMEMORY (0x8007000E) and becomes an MFC memory exception, while
        // every other HRESULT becomes an OLE exception carrying hr. Both branches throw, so this
        // never returns normally.
        if (hr == -2147024882)
        {
            AfxThrowMemoryException();
        }
        else
        {
            AfxThrowOleException(hr);
        }
    }

    internal static unsafe int DestroyCriticalSection(ATL.CComCriticalSection* section)
    {
        DeleteCriticalSection((_RTL_CRITICAL_SECTION*)section);
        // The result is always 0.
        return 0;
    }

    internal static unsafe ATL.COleDateTime* SetDateTime(ATL.COleDateTime* dateTime, int nYear, int nMonth, int nDay, int nHour, int nMin, int nSec)
    {
        OleDateTimeSetDateTime(dateTime, nYear, nMonth, nDay, nHour, nMin, nSec);
        return dateTime;
    }

    internal static unsafe int SetFromSystemTime(ATL.COleDateTime* dateTime, _SYSTEMTIME* systimeSrc)
    {
        // The converted date is written as a double into the first 8 bytes of the COleDateTime,
        // and the conversion's result is returned unchanged.
        return ConvertSystemTimeToVariantTime(systimeSrc, (double*)dateTime);
    }

    internal static unsafe ATL.CAtlReleaseManagedClassFactories* GetFactoryManager(ATL.CAtlReleaseManagedClassFactories* factories)
    {
        return factories;
    }

    internal static unsafe void RegisterCustomMessageA()
    {
        // RegisterWindowMessageA gives the same id for the same name in every process, so windows
        // that register that name can exchange the message; a failure stores 0.
        CustomMessageA = RegisterWindowMessageA(CustomMessageNameA);
    }

    internal static unsafe void RegisterCustomMessageB()
    {
        CustomMessageB = RegisterWindowMessageA(CustomMessageNameB);
    }

    internal static unsafe void RegisterCustomMessageC()
    {
        CustomMessageC = RegisterWindowMessageA(CustomMessageNameC);
    }
}
