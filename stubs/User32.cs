// Stand-in for user32 (and the few kernel32 module calls beside it): a table of windows keyed by handle, their messages, icons, cursors and menus.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

// One window of the table: what user32 keeps for it and what its messages change.
internal sealed unsafe class Window
{
    internal int Handle, Parent, Id;
    internal bool Enabled = true, Visible;
    internal string Text = "";
    internal int Check;
    internal List<string> Items = new List<string>();
    internal List<int> ItemData = new List<int>();
    internal int Selection = -1;
    internal List<uint> Timers = new List<uint>();
    internal delegate*<CWnd*, CDataExchange*, void> DoDataExchange;
    // Address of the CWnd that owns the window (0 until one is attached).
    internal int Object;
    // The value kind a DDX_ function bound the control as ("Text", "Check", "Combo", "Radio"), null if none.
    internal string Kind;
    internal int Left, Top, Right, Bottom, Region, Redraws;
    internal int BigIcon, SmallIcon, Image, EventMask, RangeLow, RangeHigh = 100, Position;
}

internal static unsafe partial class Module1
{
    internal static readonly Dictionary<int, Window> Windows = new Dictionary<int, Window>();
    internal static readonly List<int[]> PostedMessages = new List<int[]>();
    // Icons loaded and not yet destroyed.
    internal static readonly HashSet<int> Icons = new HashSet<int>();
    internal static int FocusWindow;
    private static int lastHandle = 0x1000;
    private static readonly Dictionary<string, uint> registeredMessages = new Dictionary<string, uint>(StringComparer.OrdinalIgnoreCase);
    private static readonly Dictionary<string, int> loadedModules = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
    // Menu state by (menu << 32 | position or item): pop-up handles and item enable flags, made on first use.
    private static readonly Dictionary<long, int> subMenus = new Dictionary<long, int>();
    private static readonly Dictionary<long, uint> menuItemStates = new Dictionary<long, uint>();

    /// <summary>One counter for every handle: windows, DCs, GDI objects, icons, cursors, menus, modules.</summary>
    internal static int NewHandle() => ++lastHandle;

    /// <summary>
    /// The host's part of creating a window for a CWnd (what MFC's Create and the vtable do): a new
    /// window in the table, remembered with the DoDataExchange its class would call; sets w->m_hWnd.
    /// </summary>
    internal static int CreateWindowFor(CWnd* w, int hParent, int id, delegate*<CWnd*, CDataExchange*, void> doDataExchange)
    {
        Window window = new Window { Handle = NewHandle(), Parent = hParent, Id = id, DoDataExchange = doDataExchange, Object = (int)w };
        Windows[window.Handle] = window;
        w->m_hWnd = window.Handle;
        return window.Handle;
    }

    /// <summary>The dialog's child of that id; made on first use (stand-in for the dialog template).</summary>
    internal static int GetDlgItem(int hDlg, int id)
    {
        Window child = FindChild(hDlg, id);
        if (child == null)
        {
            child = new Window { Handle = NewHandle(), Parent = hDlg, Id = id };
            Windows[child.Handle] = child;
        }
        return child.Handle;
    }

    private static Window FindChild(int hDlg, int id)
    {
        foreach (Window child in Windows.Values)
        {
            if (child.Parent == hDlg && child.Id == id)
            {
                return child;
            }
        }
        return null;
    }

    private static Window FindWindow(int hWnd) => Windows.TryGetValue(hWnd, out Window window) ? window : null;

    private static string AnsiText(sbyte* text) => text == null ? "" : new string(text);

    internal static int EnableWindow(int hWnd, int bEnable)
    {
        Window window = FindWindow(hWnd);
        if (window == null)
        {
            return 0;
        }
        // Nonzero when the window was disabled before.
        int wasDisabled = window.Enabled ? 0 : 1;
        window.Enabled = bEnable != 0;
        return wasDisabled;
    }

    internal static int ShowWindow(int hWnd, int nCmdShow)
    {
        Window window = FindWindow(hWnd);
        if (window == null)
        {
            return 0;
        }
        // Nonzero when the window was visible before; SW_HIDE (0) hides, every other command shows.
        int wasVisible = window.Visible ? 1 : 0;
        window.Visible = nCmdShow != 0;
        return wasVisible;
    }

    internal static int GetWindowRect(int hWnd, tagRECT* lpRect)
    {
        Window window = FindWindow(hWnd);
        if (window == null)
        {
            return 0;
        }
        SetRect(lpRect, window.Left, window.Top, window.Right, window.Bottom);
        return 1;
    }

    internal static int GetClientRect(int hWnd, tagRECT* lpRect)
    {
        Window window = FindWindow(hWnd);
        if (window == null)
        {
            return 0;
        }
        SetRect(lpRect, 0, 0, window.Right - window.Left, window.Bottom - window.Top);
        return 1;
    }

    internal static int RedrawWindow(int hWnd, tagRECT* lprcUpdate, HRGN__* hrgnUpdate, uint flags)
    {
        Window window = FindWindow(hWnd);
        if (window == null)
        {
            return 0;
        }
        window.Redraws++;
        return 1;
    }

    internal static int UpdateWindow(int hWnd) => FindWindow(hWnd) != null ? 1 : 0;

    internal static int SetWindowRgn(int hWnd, HRGN__* hRgn, int bRedraw)
    {
        Window window = FindWindow(hWnd);
        if (window == null)
        {
            return 0;
        }
        window.Region = (int)hRgn;
        return 1;
    }

    // No window captures the mouse in this host, so releasing always succeeds.
    internal static int ReleaseCapture() => 1;

    internal static int GetFocus() => FocusWindow;

    /// <summary>::SetFocus: the window of that handle gets the focus; returns the one that had it.</summary>
    internal static int SetFocus(int hWnd)
    {
        if (hWnd != 0 && FindWindow(hWnd) == null)
        {
            return 0;
        }
        int previous = FocusWindow;
        FocusWindow = hWnd;
        return previous;
    }

    internal static int KillTimer(int hWnd, uint uIDEvent)
    {
        Window window = FindWindow(hWnd);
        return window != null && window.Timers.Remove(uIDEvent) ? 1 : 0;
    }

    internal static int PostMessageA(int hWnd, uint msg, uint wParam, int lParam)
    {
        // A null window posts to the thread's queue; an unknown one fails.
        if (hWnd != 0 && FindWindow(hWnd) == null)
        {
            return 0;
        }
        PostedMessages.Add(new[] { hWnd, (int)msg, (int)wParam, lParam });
        return 1;
    }

    internal static int SendMessage(int hWnd, uint msg, uint wParam, int lParam) => SendMessage((HWND__*)hWnd, msg, wParam, lParam);

    internal static int SendMessage(int hWnd, uint msg, uint wParam, sbyte* lParam) => SendMessage((HWND__*)hWnd, msg, wParam, (int)lParam);

    /// <summary>
    /// The messages the program sends: list box (LB_*) and combo box (CB_*) items, data and
    /// selection, button check and image, progress range and position, WM_SETICON and the rich
    /// edit event mask. Errors give -1 (LB_ERR / CB_ERR).
    /// </summary>
    internal static int SendMessageA(HWND__* hWnd, uint msg, uint wParam, int lParam)
    {
        Window w = FindWindow((int)hWnd);
        if (w == null)
        {
            return 0;
        }
        int index = (int)wParam;
        bool valid = index >= 0 && index < w.Items.Count;
        int previous;
        switch (msg)
        {
            case 128: // WM_SETICON: wParam 1 is the big icon, 0 the small one
                previous = wParam != 0 ? w.BigIcon : w.SmallIcon;
                if (wParam != 0) w.BigIcon = lParam; else w.SmallIcon = lParam;
                return previous;
            case 240: // BM_GETCHECK
                return w.Check;
            case 241: // BM_SETCHECK
                w.Check = index;
                return 0;
            case 247: // BM_SETIMAGE
                previous = w.Image;
                w.Image = lParam;
                return previous;
            case 1025: // PBM_SETRANGE: lower limit in the low word, upper in the high word
                previous = (w.RangeLow & 65535) | (w.RangeHigh << 16);
                w.RangeLow = (short)lParam;
                w.RangeHigh = (short)(lParam >> 16);
                return previous;
            case 1026: // PBM_SETPOS
                previous = w.Position;
                w.Position = index;
                return previous;
            case 1093: // EM_SETEVENTMASK
                previous = w.EventMask;
                w.EventMask = lParam;
                return previous;
            case 384: case 323: // LB_ADDSTRING, CB_ADDSTRING
                index = w.Items.Count;
                goto case 385;
            case 385: case 330: // LB_INSERTSTRING, CB_INSERTSTRING: -1 appends
                if (index < 0) index = w.Items.Count;
                if (index > w.Items.Count) return -1;
                w.Items.Insert(index, AnsiText((sbyte*)lParam));
                w.ItemData.Insert(index, 0);
                if (w.Selection >= index) w.Selection++;
                return index;
            case 386: // LB_DELETESTRING: the number of items left
                if (!valid) return -1;
                w.Items.RemoveAt(index);
                w.ItemData.RemoveAt(index);
                w.Selection = w.Selection == index ? -1 : w.Selection > index ? w.Selection - 1 : w.Selection;
                return w.Items.Count;
            case 388: // LB_RESETCONTENT
                w.Items.Clear();
                w.ItemData.Clear();
                w.Selection = -1;
                return 0;
            case 390: case 334: // LB_SETCURSEL, CB_SETCURSEL: -1 or a bad index clears and gives -1
                w.Selection = valid ? index : -1;
                return w.Selection;
            case 392: case 327: // LB_GETCURSEL, CB_GETCURSEL
                return w.Selection;
            case 395: case 326: // LB_GETCOUNT, CB_GETCOUNT
                return w.Items.Count;
            case 409: case 336: // LB_GETITEMDATA, CB_GETITEMDATA
                return valid ? w.ItemData[index] : -1;
            case 410: case 337: // LB_SETITEMDATA, CB_SETITEMDATA
                if (!valid) return -1;
                w.ItemData[index] = lParam;
                return 0;
            case 333: // CB_SELECTSTRING: first item after wParam that starts with the text, wrapping
                string prefix = AnsiText((sbyte*)lParam);
                for (int n = 1; n <= w.Items.Count; n++)
                {
                    int i = ((index + n) % w.Items.Count + w.Items.Count) % w.Items.Count;
                    if (w.Items[i].StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                    {
                        return w.Selection = i;
                    }
                }
                return -1;
        }
        return 0;
    }

    /// <summary>The same id (from 0xC000 up) for the same name, case-insensitively; 0 for none.</summary>
    internal static uint RegisterWindowMessageA(sbyte* lpString)
    {
        if (lpString == null)
        {
            return 0u;
        }
        string name = new string(lpString);
        if (!registeredMessages.TryGetValue(name, out uint id))
        {
            id = 0xC000u + (uint)registeredMessages.Count;
            registeredMessages[name] = id;
        }
        return id;
    }

    /// <summary>Hands on to Windows Forms: Win32's button, icon and default-button bits and result ids are its enum values.</summary>
    internal static int MessageBoxA(HWND__* hWnd, sbyte* lpText, sbyte* lpCaption, uint uType)
    {
        return (int)System.Windows.Forms.MessageBox.Show(AnsiText(lpText), lpCaption == null ? "Error" : new string(lpCaption),
            (MessageBoxButtons)(uType & 15u), (MessageBoxIcon)(uType & 240u), (MessageBoxDefaultButton)(uType & 3840u));
    }

    internal static int LoadCursorA(int hInstance, sbyte* lpCursorName) => NewHandle();

    internal static HICON__* LoadIconA(int hInstance, ushort nIDResource)
    {
        int icon = NewHandle();
        Icons.Add(icon);
        return (HICON__*)icon;
    }

    internal static int DestroyIcon(int hIcon) => Icons.Remove(hIcon) ? 1 : 0;

    internal static int LoadBitmapA(int hInstance, ushort nIDResource) => NewHandle();

    internal static int LoadMenuA(int hInstance, ushort nIDResource) => NewHandle();

    /// <summary>The pop-up at that position of the menu, made on first use like a template's.</summary>
    internal static int GetSubMenu(int hMenu, int nPos)
    {
        if (hMenu == 0 || nPos < 0)
        {
            return 0;
        }
        long key = (long)hMenu << 32 | (uint)nPos;
        if (!subMenus.TryGetValue(key, out int popup))
        {
            subMenus[key] = popup = NewHandle();
        }
        return popup;
    }

    /// <summary>Sets the item's MF_GRAYED/MF_DISABLED bits; returns the ones it had (-1 without a menu).</summary>
    internal static int EnableMenuItem(int hMenu, uint uIDEnableItem, uint uEnable)
    {
        if (hMenu == 0)
        {
            return -1;
        }
        long key = (long)hMenu << 32 | uIDEnableItem;
        menuItemStates.TryGetValue(key, out uint previous);
        menuItemStates[key] = uEnable & 3u;
        return (int)previous;
    }

    // A new DC for the window (null is the screen); none for a window not in the table.
    internal static int GetDC(int hWnd) => hWnd == 0 || FindWindow(hWnd) != null ? NewHandle() : 0;

    internal static int SetRect(tagRECT* lprc, int xLeft, int yTop, int xRight, int yBottom)
    {
        if (lprc == null)
        {
            return 0;
        }
        int* rect = (int*)lprc;
        rect[0] = xLeft;
        rect[1] = yTop;
        rect[2] = xRight;
        rect[3] = yBottom;
        return 1;
    }

    /// <summary>A module already loaded by name; null names this program (the module state's instance).</summary>
    internal static int GetModuleHandleA(sbyte* lpModuleName)
    {
        if (lpModuleName == null)
        {
            return *(int*)((byte*)AfxGetModuleState() + 8);
        }
        return loadedModules.TryGetValue(new string(lpModuleName), out int module) ? module : 0;
    }

    internal static int LoadLibraryA(sbyte* lpLibFileName)
    {
        if (lpLibFileName == null)
        {
            return 0;
        }
        string name = new string(lpLibFileName);
        if (!loadedModules.TryGetValue(name, out int module))
        {
            loadedModules[name] = module = NewHandle();
        }
        return module;
    }
}
