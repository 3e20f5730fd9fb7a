// Stand-in for the MFC framework: module state, runtime classes, windows, dialogs, property pages, dialog data exchange (DDX) and the GDI wrappers.
using System;
using System.Collections.Generic;
using System.Globalization;

// MFC's CUserException: a DDX_ function that cannot take the control's value fails the exchange with it.
internal sealed class UserException : Exception
{
}

internal static unsafe partial class Module1
{
    // Image lists by handle: their icons in order (made on first use, as their creation is the host's).
    internal static readonly Dictionary<int, List<int>> ImageLists = new Dictionary<int, List<int>>();
    private static readonly HashSet<int> modifiedPages = new HashSet<int>();
    private static readonly Dictionary<string, int> staticTexts = new Dictionary<string, int>();
    private static readonly Dictionary<string, int> runtimeClasses = new Dictionary<string, int>();
    private static readonly Dictionary<long, int> temporaryObjects = new Dictionary<long, int>();
    private static int moduleState, tempClassName;

    // A NUL-terminated ANSI copy of text, made once and kept (MFC's static strings).
    private static sbyte* StaticText(string text)
    {
        if (!staticTexts.TryGetValue(text, out int block))
        {
            block = (int)@new((uint)text.Length + 1u);
            CopyAnsi(text, (sbyte*)block);
            staticTexts[text] = block;
        }
        return (sbyte*)block;
    }

    private static void CopyAnsi(string text, sbyte* buffer)
    {
        for (int i = 0; i < text.Length; i++)
        {
            buffer[i] = (sbyte)text[i];
        }
        buffer[text.Length] = 0;
    }

    // MFC's temporary map: one wrapper object (size bytes, the handle at handleOffset) per handle.
    private static int TemporaryObject(int handle, uint size, int handleOffset)
    {
        if (handle == 0)
        {
            return 0;
        }
        long key = (long)size << 32 | (uint)handle;
        if (!temporaryObjects.TryGetValue(key, out int block))
        {
            block = (int)@new(size);
            *(int*)(block + handleOffset) = handle;
            temporaryObjects[key] = block;
        }
        return block;
    }

    /// <summary>The module state: +4 the application object, +8 the instance handle, +16 the application's name.</summary>
    internal static void* AfxGetModuleState()
    {
        if (moduleState == 0)
        {
            moduleState = (int)@new(32u);
        }
        return (void*)moduleState;
    }

    // Resources live in the program's own module.
    internal static int AfxFindResourceHandle(ushort lpszName, int lpszType) => *(int*)((byte*)AfxGetModuleState() + 8);

    /// <summary>The class name MFC makes for these attributes, in its one temporary buffer.</summary>
    internal static int AfxRegisterWndClass(uint nClassStyle, int hCursor, int hbrBackground, int hIcon)
    {
        int instance = (int)AfxGetInstanceHandle();
        string name = hCursor == 0 && hbrBackground == 0 && hIcon == 0
            ? string.Format("Afx:{0:X8}:{1:x}", instance, nClassStyle)
            : string.Format("Afx:{0:X8}:{1:x}:{2:X8}:{3:X8}:{4:X8}", instance, nClassStyle, hCursor, hbrBackground, hIcon);
        if (tempClassName == 0)
        {
            tempClassName = (int)@new(64u);
        }
        CopyAnsi(name, (sbyte*)tempClassName);
        return tempClassName;
    }

    internal static void AfxThrowInvalidArgException() => throw new ArgumentException("Invalid argument.");

    /// <summary>comctl32's ImageList_ReplaceIcon: index -1 appends; returns the image's index, -1 on failure.</summary>
    internal static int AfxImageList_ReplaceIcon(int himl, int i, HICON__* hicon)
    {
        if (himl == 0 || hicon == null)
        {
            return -1;
        }
        if (!ImageLists.TryGetValue(himl, out List<int> icons))
        {
            ImageLists[himl] = icons = new List<int>();
        }
        if (i == -1)
        {
            icons.Add((int)hicon);
            return icons.Count - 1;
        }
        if (i < 0 || i >= icons.Count)
        {
            return -1;
        }
        icons[i] = (int)hicon;
        return i;
    }

    // ---- runtime classes: static CRuntimeClass blocks (class name at +0, schema 0xFFFF at +8) ----
    private static CRuntimeClass* RuntimeClass(string name)
    {
        if (!runtimeClasses.TryGetValue(name, out int block))
        {
            block = (int)@new(24u);
            *(int*)block = (int)StaticText(name);
            *(int*)(block + 8) = 0xFFFF;
            runtimeClasses[name] = block;
        }
        return (CRuntimeClass*)block;
    }

    internal static CRuntimeClass* DialogGetThisClass() => RuntimeClass("CDialog");

    internal static CRuntimeClass* PropertyPageGetThisClass() => RuntimeClass("CPropertyPage");

    internal static CRuntimeClass* PropertySheetGetThisClass() => RuntimeClass("CPropertySheet");

    internal static CRuntimeClass* FrameWndGetThisClass() => RuntimeClass("CFrameWnd");

    internal static CRuntimeClass* WndGetThisClass() => RuntimeClass("CWnd");

    internal static CRuntimeClass* EditGetThisClass() => RuntimeClass("CEdit");

    // ---- windows ----
    /// <summary>CWnd::FromHandle: the window's own CWnd, else a temporary one.</summary>
    internal static CWnd* WndFromHandle(int hWnd)
    {
        Window window = FindWindow(hWnd);
        return window != null && window.Object != 0 ? (CWnd*)window.Object : (CWnd*)TemporaryObject(hWnd, 84u, 32);
    }

    /// <summary>CWnd::SetFocus: returns the window that had the focus.</summary>
    internal static CWnd* WndSetFocus(CWnd* @this) => WndFromHandle(SetFocus(@this->m_hWnd));

    internal static CWnd* WndSetFocus(int @this) => WndSetFocus((CWnd*)@this);

    /// <summary>CWnd::MessageBox: a null caption is the application's name.</summary>
    internal static int WndMessageBox(CWnd* @this, sbyte* lpszText, sbyte* lpszCaption, uint nType)
    {
        return MessageBox((HWND__*)@this->m_hWnd, lpszText, lpszCaption != null ? lpszCaption : AfxGetAppName(), nType);
    }

    // CWnd::Default: DefWindowProc's answer for the messages routed here (create, size, keys, mouse) is 0.
    internal static int WndDefault(CWnd* @this) => 0;

    // CWnd::PreTranslateMessage: no default processing.
    internal static int WndPreTranslateMessage(CWnd* @this, tagMSG* pMsg) => 0;

    // CWnd::OnDestroy: Default().
    internal static void WndOnDestroy(CWnd* @this) => WndDefault(@this);

    // CWnd::OnSysCommand: Default() carries the command on.
    internal static void FrameWndOnSysCommand(CFrameWnd* @this, uint nID, int lParam) => WndDefault((CWnd*)@this);

    /// <summary>CWnd::PreCreateWindow: the default child class, and a child's id is its CWnd.</summary>
    internal static int WndPreCreateWindow(CWnd* @this, tagCREATESTRUCTA* cs)
    {
        if (cs->lpszClass == 0)
        {
            cs->lpszClass = (int)StaticText("AfxWnd");
        }
        // hMenu (+8) of a child window is its id.
        if (*(int*)((byte*)cs + 8) == 0 && (cs->style & 0x40000000) != 0)
        {
            *(int*)((byte*)cs + 8) = (int)@this;
        }
        return 1;
    }

    /// <summary>CFrameWnd::PreCreateWindow: the frame class, FWS_PREFIXTITLE with FWS_ADDTOTITLE, WS_EX_CLIENTEDGE.</summary>
    internal static int FrameWndPreCreateWindow(CFrameWnd* @this, tagCREATESTRUCTA* cs)
    {
        if (cs->lpszClass == 0)
        {
            cs->lpszClass = (int)StaticText("AfxFrameOrView");
        }
        if ((cs->style & 0x8000) != 0)
        {
            cs->style |= 0x4000;
        }
        cs->dwExStyle |= 0x200;
        return 1;
    }

    // CWinApp::InitInstance: nothing to set up here, success.
    internal static int WinAppExInitInstance(CWinAppEx* @this) => 1;

    // ---- dialogs and property pages ----
    /// <summary>
    /// CWnd::UpdateData: runs the DoDataExchange registered for the window in the direction bSave;
    /// 0 when a value fails or the CWnd has no window to exchange with.
    /// </summary>
    internal static int WndUpdateData(CWnd* @this, int bSaveAndValidate)
    {
        Window window = FindWindow(@this->m_hWnd);
        if (window == null || window.DoDataExchange == null)
        {
            return 0;
        }
        CDataExchange* dx = (CDataExchange*)@new(8u);
        dx->m_bSaveAndValidate = bSaveAndValidate;
        dx->m_pDlgWnd = (int)@this;
        try
        {
            window.DoDataExchange(@this, dx);
            return 1;
        }
        catch (UserException)
        {
            return 0;
        }
        finally
        {
            delete(dx);
        }
    }

    /// <summary>CDialog::OnInitDialog: the members go to the controls (UpdateData(FALSE)).</summary>
    internal static int DialogOnInitDialog(CDialog* @this) => WndUpdateData((CWnd*)@this, 0) != 0 ? 1 : 0;

    // CPropertyPage's OnInitDialog is CDialog's.
    internal static int PropertyPageOnInitDialog(CPropertyPage* @this) => DialogOnInitDialog((CDialog*)@this);

    /// <summary>CPropertyPage::SetModified: recorded on the page, read by IsModified.</summary>
    internal static void PropertyPageSetModified(CPropertyPage* @this, int bChanged)
    {
        if (bChanged != 0)
        {
            modifiedPages.Add((int)@this);
        }
        else
        {
            modifiedPages.Remove((int)@this);
        }
    }

    internal static bool IsModified(void* page) => modifiedPages.Contains((int)page);

    // CPropertyPage::OnOK: nothing of its own.
    internal static void PropertyPageOnOK(CPropertyPage* @this)
    {
    }

    // CPropertyPage::OnApply (PreferencesDatabaseOnApply calls it the base apply): OnOK, then TRUE.
    internal static int PropertyPageOnApply(CPropertyPage* @this)
    {
        PropertyPageOnOK(@this);
        return 1;
    }

    // CPropertyPage::OnKillActive: the controls go to the members (UpdateData(TRUE)).
    internal static int PropertyPageOnKillActive(CPropertyPage* @this) => WndUpdateData((CWnd*)@this, 1);

    // ---- dialog data exchange: the dialog's control of that id and the member, in the exchange's direction ----
    private static Window DialogControl(CDataExchange* pDX, int nIDC, string kind)
    {
        Window control = Windows[GetDlgItem(*(int*)(pDX->m_pDlgWnd + 32), nIDC)];
        control.Kind = kind ?? control.Kind;
        return control;
    }

    internal static void DDX_Text(CDataExchange* pDX, int nIDC, ATL.CStringT* value)
    {
        Window control = DialogControl(pDX, nIDC, "Text");
        if (pDX->m_bSaveAndValidate != 0)
        {
            CStringSet(value, control.Text);
        }
        else
        {
            control.Text = CStringText(value);
        }
    }

    /// <summary>An int: text that isn't one (blanks around a signed number) fails the exchange with the focus on the control.</summary>
    internal static void DDX_Text(CDataExchange* pDX, int nIDC, int* value)
    {
        Window control = DialogControl(pDX, nIDC, "Text");
        if (pDX->m_bSaveAndValidate == 0)
        {
            control.Text = (*value).ToString(CultureInfo.InvariantCulture);
        }
        else if (int.TryParse(control.Text.Trim(' ', '\t'), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out int number))
        {
            *value = number;
        }
        else
        {
            SetFocus(control.Handle);
            throw new UserException();
        }
    }

    internal static void DDX_Check(CDataExchange* pDX, int nIDC, int* value)
    {
        Window control = DialogControl(pDX, nIDC, "Check");
        if (pDX->m_bSaveAndValidate != 0)
        {
            *value = control.Check;
        }
        else
        {
            control.Check = *value;
        }
    }

    /// <summary>
    /// The group is the consecutive ids from nIDC whose windows exist and are not bound as another
    /// kind (loading makes the ones up to the value's); the value is the index of the checked one, -1 none.
    /// </summary>
    internal static void DDX_Radio(CDataExchange* pDX, int nIDC, int* value)
    {
        bool save = pDX->m_bSaveAndValidate != 0;
        if (save)
        {
            *value = -1;
        }
        int hDlg = *(int*)(pDX->m_pDlgWnd + 32);
        for (int i = 0; ; i++)
        {
            Window radio = i == 0 || (!save && i <= *value) ? DialogControl(pDX, nIDC + i, null) : FindChild(hDlg, nIDC + i);
            if (radio == null || (radio.Kind != null && radio.Kind != "Radio"))
            {
                break;
            }
            radio.Kind = "Radio";
            if (save && radio.Check != 0)
            {
                *value = i;
            }
            else if (!save)
            {
                radio.Check = i == *value ? 1 : 0;
            }
        }
    }

    internal static void DDX_CBIndex(CDataExchange* pDX, int nIDC, int* index)
    {
        Window control = DialogControl(pDX, nIDC, "Combo");
        if (pDX->m_bSaveAndValidate != 0)
        {
            *index = control.Selection;
        }
        else
        {
            SendMessage(control.Handle, 334u, (uint)*index, 0);
        }
    }

    /// <summary>Saves the selected item's text (the window text when none); loads by selecting the item that starts with it, else as window text.</summary>
    internal static void DDX_CBString(CDataExchange* pDX, int nIDC, ATL.CStringT* value)
    {
        Window control = DialogControl(pDX, nIDC, "Combo");
        if (pDX->m_bSaveAndValidate != 0)
        {
            CStringSet(value, control.Selection >= 0 ? control.Items[control.Selection] : control.Text);
        }
        else if (SendMessage(control.Handle, 333u, uint.MaxValue, StringGetString((ATL.CSimpleStringT*)value)) == -1)
        {
            control.Text = CStringText(value);
            control.Selection = -1;
        }
    }

    /// <summary>Attaches the control's window to the member CWnd once (MFC's SubclassWindow).</summary>
    internal static void DDX_Control(CDataExchange* pDX, int nIDC, CWnd* rControl)
    {
        if (rControl->m_hWnd == 0)
        {
            Window control = DialogControl(pDX, nIDC, null);
            rControl->m_hWnd = control.Handle;
            control.Object = (int)rControl;
        }
    }

    // ---- GDI wrappers ----
    /// <summary>CGdiObject::Attach.</summary>
    internal static int GdiObjectAttach(CGdiObject* @this, void* hObject)
    {
        if (hObject == null)
        {
            return 0;
        }
        @this->m_hObject = hObject;
        return 1;
    }

    /// <summary>CGdiObject::FromHandle: a temporary object holding the handle.</summary>
    internal static CGdiObject* GdiObjectFromHandle(void* h) => (CGdiObject*)TemporaryObject((int)h, 12u, 4);

    /// <summary>CDC::SelectGdiObject: selects the object and returns the one it replaces.</summary>
    internal static CGdiObject* DCSelectGdiObject(int hDC, void* h) => GdiObjectFromHandle((void*)SelectObject(hDC, (int)h));

    /// <summary>CDC::FromHandle: a temporary CDC whose output (+4) and attribute (+8) DC are the handle.</summary>
    internal static CDC* DCFromHandle(int hDC)
    {
        int dc = TemporaryObject(hDC, 16u, 4);
        if (dc != 0)
        {
            *(int*)(dc + 8) = hDC;
        }
        return (CDC*)dc;
    }

    internal static CDC* DCFromHandle(uint hDC) => DCFromHandle((int)hDC);

    /// <summary>CDC::Attach: the handle becomes both the output (+4) and the attribute (+8) DC.</summary>
    internal static int DCAttach(CDC* @this, int hDC)
    {
        if (hDC == 0)
        {
            return 0;
        }
        *(int*)((byte*)@this + 4) = hDC;
        *(int*)((byte*)@this + 8) = hDC;
        return 1;
    }

    /// <summary>CMenu::FromHandle: a temporary CMenu (its handle at +4).</summary>
    internal static CMenu* MenuFromHandle(int hMenu) => (CMenu*)TemporaryObject(hMenu, 8u, 4);

    /// <summary>CMenu::Attach.</summary>
    internal static int MenuAttach(CMenu* @this, int hMenu)
    {
        if (hMenu == 0)
        {
            return 0;
        }
        *(int*)((byte*)@this + 4) = hMenu;
        return 1;
    }

    /// <summary>
    /// CBitmapButton::LoadBitmaps: its four CBitmaps follow the CButton (+84, +96, +108, +120); the
    /// first must load, the others load when given and the result says whether all did.
    /// </summary>
    internal static int BitmapButtonLoadBitmaps(CBitmapButton* @this, ushort lpszBitmapResource, ushort lpszBitmapResourceSel, ushort lpszBitmapResourceFocus, ushort lpszBitmapResourceDisabled)
    {
        if (Bitmap_LoadBitmap((CBitmap*)((byte*)@this + 84), lpszBitmapResource) == 0)
        {
            return 0;
        }
        int allLoaded = 1;
        ushort[] others = { lpszBitmapResourceSel, lpszBitmapResourceFocus, lpszBitmapResourceDisabled };
        for (int i = 0; i < 3; i++)
        {
            if (others[i] != 0 && Bitmap_LoadBitmap((CBitmap*)((byte*)@this + 96 + i * 12), others[i]) == 0)
            {
                allLoaded = 0;
            }
        }
        return allLoaded;
    }
}
