/*
 * Drives the main frame, child view and application entry points on bare native memory. New
 * allocates a block of a given size, and Windowed also registers it as a window so handlers have a
 * handle to act on. Results are read from creation structures, the focus and posted-message
 * records, the Store log and registered message ids. StartCreatesAppAndMainWindow runs the whole
 * start through Main.
 */
using Xunit;
using static Module1;

// The main frame, the application and the start.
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
        // PreCreateMainFrame clears 0x200 from the extended style, so 0x201 becomes 0x001, and
        // fills in a class name.
        Assert.Equal(0x001, cs->dwExStyle);
        Assert.StartsWith("Afx:", new string((sbyte*)cs->lpszClass));
        cs = (tagCREATESTRUCTA*)New(sizeof(tagCREATESTRUCTA));
        cs->style = 0x40800000;
        var view = (CChildView*)New(sizeof(CChildView));
        Assert.Equal(1, ChildView_PreCreateWindow(view, cs));
        // The view drops 0x00800000 from the style, turning 0x40800000 into 0x40000000, and sets
        // the extended style to 0x200.
        Assert.Equal((0x40000000, 0x200), (cs->style, cs->dwExStyle));
        Assert.EndsWith(":00000006:00000000", new string((sbyte*)cs->lpszClass));
        Assert.Equal(0, ChildView_OnCreate(view, cs));
        Assert.Equal(1, InitializeApp((CPageMasterApp*)New(sizeof(CPageMasterApp))));
    }

    // ClearMainFrameState reads the int at the frame's +236 and focuses the window it points to.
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
        // The device list is embedded in the frame at +1256; mode 5 and handle 9 let the log show
        // which walk was closed.
        var walk = (CDeviceList*)((int)frame + 1256);
        (walk->m_dwEnumMode, walk->m_dwQueryHandle) = (5u, 9);
        // Store is cleared so only this command's entries are compared, and they must come abort
        // first, then close.
        Store.Clear();
        OnDeviceCommand((CMainFrame*)frame, 61536u, 0);
        Assert.Equal(new[] { "DeviceListAbortEnumMode5", "CloseQueryHandle 9" }, Store);
    }

    [Fact]
    public void CommandsAndCloseArePostedToTheirWindows()
    {
        CWnd* frame = Windowed(sizeof(CMainFrame));
        // g_hMainWindow is pointed at a second frame so messages for the main window can be told
        // apart from those for frame.
        int main = g_hMainWindow = Windowed(sizeof(CMainFrame))->m_hWnd;
        PostedMessages.Clear();
        PostCustomMessage((CMainFrame*)frame);
        PostCloseCommand((CPageMasterApp*)New(sizeof(CPageMasterApp)));
        CtrlToolbarEdit_OnChange((CCtrlToolbarEdit*)New(sizeof(CCtrlToolbarEdit)));
        // Records are compared in posting order: the custom message to frame, then 274 and 273 to
        // the main window.
        Assert.Equal(new[] { new[] { frame->m_hWnd, 1027, 0, 0 }, new[] { main, 274, 61536, 0 }, new[] { main, 273, 50389284, 0 } }, PostedMessages);
    }

    [Fact]
    public void SameNameRegistersSameMessage()
    {
        // A and B share one buffer and C has its own, with first bytes 65 and 66, so A and B carry
        // the same name and C a different one.
        CustomMessageNameA = CustomMessageNameB = (sbyte*)New(2);
        CustomMessageNameC = (sbyte*)New(2);
        (*CustomMessageNameA, *CustomMessageNameC) = (65, 66);
        RegisterCustomMessageA();
        RegisterCustomMessageB();
        RegisterCustomMessageC();
        CustomMessageNameA = CustomMessageNameB = CustomMessageNameC = null;
        Assert.True(CustomMessageA >= 0xC000u && CustomMessageA == CustomMessageB && CustomMessageC != CustomMessageA);
    }

    [Fact]
    public void StartCreatesAppAndMainWindow()
    {
        // Main returns 0 after creating the app and the main window, which the table lookup below
        // finds under g_hMainWindow.
        Assert.Equal(0, Main());
        Window main = Windows[g_hMainWindow];
        Assert.Equal(g_hMainWindow, ((CWnd*)main.Object)->m_hWnd);
        Assert.True(AfxGetApp() != null && AfxGetInstanceHandle() != null && DomainInitialized == 1);
        Assert.Equal("Program", new string(AfxGetAppName()));
        Assert.Equal(0u, CustomMessageA); // the names are hidden data: nothing registered
    }
}
