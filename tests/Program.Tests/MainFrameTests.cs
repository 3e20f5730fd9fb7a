using Xunit;
using static Module1;

// Jobs 14 and 16.
public unsafe class MainFrameTests
{
    static void* New(int size) => @new((uint)size);
    static CWnd* Windowed(int size)
    {
        CWnd* w = (CWnd*)New(size);
        CreateWindowFor(w, 0, 0, null);
        return w;
    }

    [Fact]
    public void CreationStylesAndClasses()
    {
        var cs = (tagCREATESTRUCTA*)New(sizeof(tagCREATESTRUCTA));
        cs->dwExStyle = 0x201;
        Assert.Equal(1, PreCreateMainFrame((CMainFrame*)New(sizeof(CMainFrame)), cs));
        Assert.Equal(0x001, cs->dwExStyle);
        Assert.StartsWith("Afx:", new string((sbyte*)cs->lpszClass));
        cs = (tagCREATESTRUCTA*)New(sizeof(tagCREATESTRUCTA));
        cs->style = 0x40800000;
        var view = (CChildView*)New(sizeof(CChildView));
        Assert.Equal(1, ChildView_PreCreateWindow(view, cs));
        Assert.Equal((0x40000000, 0x200), (cs->style, cs->dwExStyle));
        Assert.EndsWith(":00000006:00000000", new string((sbyte*)cs->lpszClass));
        Assert.Equal(0, ChildView_OnCreate(view, cs));
        Assert.Equal(1, InitializeApp((CPageMasterApp*)New(sizeof(CPageMasterApp))));
    }

    // The first commit reads the int at the frame's +236 and focuses the window it points to.
    [Fact]
    public void FocusGoesToTheView()
    {
        CWnd* frame = Windowed(sizeof(CMainFrame)), view = Windowed(sizeof(CChildView));
        *(int*)((int)frame + 236) = (int)view;
        ClearMainFrameState((CMainFrame*)frame, null);
        Assert.Equal(view->m_hWnd, FocusWindow);
    }

    [Fact]
    public void DeviceCommandClosesTheWalk()
    {
        CWnd* frame = Windowed(sizeof(CMainFrame));
        var walk = (CDeviceList*)((int)frame + 1256);
        (walk->m_dwEnumMode, walk->m_dwQueryHandle) = (5u, 9);
        Store.Clear();
        OnDeviceCommand((CMainFrame*)frame, 61536u, 0);
        Assert.Equal(new[] { "els", "fgk 9" }, Store);
    }

    [Fact]
    public void CommandsAndCloseArePostedToTheirWindows()
    {
        CWnd* frame = Windowed(sizeof(CMainFrame));
        int main = g_hMainWindow = Windowed(sizeof(CMainFrame))->m_hWnd;
        PostedMessages.Clear();
        PostCustomMessage((CMainFrame*)frame);
        PostCloseCommand((CPageMasterApp*)New(sizeof(CPageMasterApp)));
        CtrlToolbarEdit_OnChange((CCtrlToolbarEdit*)New(sizeof(CCtrlToolbarEdit)));
        Assert.Equal(new[] { new[] { frame->m_hWnd, 1027, 0, 0 }, new[] { main, 274, 61536, 0 }, new[] { main, 273, 50389284, 0 } }, PostedMessages);
    }

    [Fact]
    public void SameNameRegistersSameMessage()
    {
        ecb = ebg = (sbyte*)New(2);
        ebe = (sbyte*)New(2);
        (*ecb, *ebe) = (65, 66);
        RegisterCustomMessageA();
        RegisterCustomMessageB();
        RegisterCustomMessageC();
        ecb = ebg = ebe = null;
        Assert.True(eas >= 0xC000u && eas == eao && eau != eas);
    }

    [Fact]
    public void StartCreatesAppAndMainWindow()
    {
        Assert.Equal(0, Main());
        Window main = Windows[g_hMainWindow];
        Assert.Equal(g_hMainWindow, ((CWnd*)main.Object)->m_hWnd);
        Assert.True(AfxGetApp() != null && AfxGetInstanceHandle() != null && kc == 1);
        Assert.Equal("Program", new string(AfxGetAppName()));
        Assert.Equal(0u, eas); // the names are hidden data: nothing registered
    }
}
