/*
 * Wraps the program's dialogs, property pages and group object in static functions that take the
 * object pointer explicitly and reach each member by a fixed byte offset. Each dialog has a
 * base-class accessor, a message-map accessor and a DoDataExchange. That DoDataExchange runs the
 * base exchange and then binds control IDs to string, int, check, radio, combo or wrapper members.
 * Handlers call WndUpdateData with 1 to pull control values into members, act on them, and, where
 * they call it with 0, push members back to the controls. Small window, list box, combo box and
 * menu helpers read the native handle stored in the wrapper and forward it to the Win32 call. The
 * group functions manage GUID string lists and device and group pointer lists, and the remaining
 * helpers handle a BSTR pointer held at offset 0.
 */
using System;

internal partial class Module1
{
    internal static unsafe int ComboBoxSetCurSel(CComboBox* @this, int nSelect)
    {
        // The native handle sits at offset 32 of the wrapper, and nSelect is reinterpreted as uint
        // with the same bits, so -1 is sent as 0xFFFFFFFF; the message result is returned as is.
        return SendMessage(*(int*)((byte*)@this + 32), 334u, (uint)nSelect, 0);
    }

    internal static unsafe HINSTANCE__* AfxGetInstanceHandle()
    {
        // The instance handle is the int at offset 8 of the module state, returned as a pointer
        // without a null check.
        return (HINSTANCE__*)*(int*)((byte*)AfxGetModuleState() + 8);
    }

    internal static unsafe int BitmapButtonLoadBitmaps(CBitmapButton* @this, uint nIDBitmapResource, uint nIDBitmapResourceSel, uint nIDBitmapResourceFocus, uint nIDBitmapResourceDisabled)
    {
        // Casting each ID to ushort selects the overload that takes 16-bit IDs; bits above 16 are
        // dropped, so 70000 becomes 4464 (70000 - 65536).
        return BitmapButtonLoadBitmaps(@this, (ushort)nIDBitmapResource, (ushort)nIDBitmapResourceSel, (ushort)nIDBitmapResourceFocus, (ushort)nIDBitmapResourceDisabled);
    }

    internal static unsafe void DtmfPropsDoDataExchange(CDlgDTMFProps* @this, CDataExchange* pDX)
    {
        // The base exchange runs before the four text bindings; when pDX is saving, each DDX_Text
        // copies the control's text into the string at the given offset, otherwise it writes that
        // string into the control.
        Wnd_DoDataExchange((CWnd*)@this, pDX);
        DDX_Text(pDX, 1103, (ATL.CStringT*)((byte*)@this + 116));
        DDX_Text(pDX, 1021, (ATL.CStringT*)((byte*)@this + 120));
        DDX_Text(pDX, 1107, (ATL.CStringT*)((byte*)@this + 124));
        DDX_Text(pDX, 1108, (ATL.CStringT*)((byte*)@this + 128));
    }

    internal static unsafe AFX_MSGMAP* DtmfPropsGetMessageMap(CDlgDTMFProps* @this)
    {
        // Returns the class's static message map, which message dispatch searches to find the
        // handlers defined in this class.
        return DtmfPropsGetThisMessageMap();
    }

    internal static unsafe sbyte* _tcschr(sbyte* _s1, uint _c)
    {
        // Delegates to the multibyte search, so _c is matched as a possibly multibyte character
        // and the result points into _s1, or is null when it is absent.
        return (sbyte*)_mbschr((byte*)_s1, _c);
    }

    internal static unsafe CRuntimeClass* FieldChooserGetBaseClass()
    {
        // Names the dialog class as the base in the runtime class chain.
        return DialogGetThisClass();
    }

    internal static unsafe void FieldChooserDoDataExchange(CDlgFieldChooser* @this, CDataExchange* pDX)
    {
        // Only the base exchange runs; no member is bound to a control.
        Wnd_DoDataExchange((CWnd*)@this, pDX);
    }

    internal static unsafe AFX_MSGMAP* FieldChooserGetMessageMap(CDlgFieldChooser* @this)
    {
        return FieldChooserGetThisMessageMap();
    }

    internal static unsafe void WndGetWindowRect(CWnd* @this, tagRECT* lpRect)
    {
        // Reads the handle at offset 32 and fills lpRect in screen coordinates; the result of
        // GetWindowRect is discarded.
        GetWindowRect(*(int*)((byte*)@this + 32), lpRect);
    }

    internal static unsafe CRect* RectToPointer(CRect* @this)
    {
        // Returns its argument unchanged.
        return @this;
    }

    internal static unsafe CRuntimeClass* GroupMembershipGetBaseClass()
    {
        return DialogGetThisClass();
    }

    internal static unsafe void GroupMembershipDoDataExchange(CDlgGroupMembership* @this, CDataExchange* pDX)
    {
        Wnd_DoDataExchange((CWnd*)@this, pDX);
        // Control 1008 is attached to the wrapper at offset 120, so later calls through that
        // member act on the live control.
        DDX_Control(pDX, 1008, (CWnd*)((byte*)@this + 120));
    }

    internal static unsafe AFX_MSGMAP* GroupMembershipGetMessageMap(CDlgGroupMembership* @this)
    {
        return GroupMembershipGetThisMessageMap();
    }

    internal static unsafe CRuntimeClass* GroupPropertiesGetBaseClass()
    {
        return DialogGetThisClass();
    }

    internal static unsafe void GroupPropertiesDoDataExchange(CDlgGroupProperties* @this, CDataExchange* pDX)
    {
        Wnd_DoDataExchange((CWnd*)@this, pDX);
        // Control 1001 is bound twice: its text goes to the string at +124 and its window to the
        // wrapper at +2360.
        DDX_Text(pDX, 1001, (ATL.CStringT*)((byte*)@this + 124));
        DDX_Control(pDX, 1011, (CWnd*)((byte*)@this + 136));
        DDX_Control(pDX, 1012, (CWnd*)((byte*)@this + 1248));
        DDX_Control(pDX, 1001, (CWnd*)((byte*)@this + 2360));
    }

    internal static unsafe AFX_MSGMAP* GroupPropertiesGetMessageMap(CDlgGroupProperties* @this)
    {
        return GroupPropertiesGetThisMessageMap();
    }

    internal static unsafe CRuntimeClass* PasswordGetBaseClass()
    {
        return DialogGetThisClass();
    }

    internal static unsafe void PasswordDoDataExchange(CDlgPassword* @this, CDataExchange* pDX)
    {
        Wnd_DoDataExchange((CWnd*)@this, pDX);
        // Control 1028 is bound both as text (+116) and as a wrapper (+128); control 1 is the
        // button that PasswordUpdateOkButton enables, held at +212, while the string at +296 it is
        // compared with has no binding in this exchange.
        DDX_Text(pDX, 1028, (ATL.CStringT*)((byte*)@this + 116));
        DDX_Text(pDX, 1029, (ATL.CStringT*)((byte*)@this + 120));
        DDX_Text(pDX, 1031, (ATL.CStringT*)((byte*)@this + 124));
        DDX_Control(pDX, 1028, (CWnd*)((byte*)@this + 128));
        DDX_Control(pDX, 1, (CWnd*)((byte*)@this + 212));
    }

    internal static unsafe AFX_MSGMAP* PasswordGetMessageMap(CDlgPassword* @this)
    {
        return PasswordGetThisMessageMap();
    }

    internal static unsafe void PasswordUpdateOkButton(CDlgPassword* @this)
    {
        // Reads the controls first, so the comparison sees the text currently typed rather than
        // the value from the last exchange.
        WndUpdateData((CWnd*)@this, 1);
        // The OK button (control 1, held at +212) is enabled only when StringCompare returns 0 for the
        // strings at +296 and +116. Any difference, including one side being empty, disables it.
        if (StringCompare((ATL.CStringT*)((byte*)@this + 296), StringGetString((ATL.CSimpleStringT*)((byte*)@this + 116))) == 0)
        {
            Wnd_EnableWindow((CWnd*)((byte*)@this + 212), 1);
        }
        else
        {
            Wnd_EnableWindow((CWnd*)((byte*)@this + 212), 0);
        }
    }

    internal static unsafe CRuntimeClass* DevicePropertiesGetBaseClass()
    {
        return DialogGetThisClass();
    }

    internal static unsafe void DevicePropertiesDoDataExchange(CDlgPMSVV2DeviceProperties* @this, CDataExchange* pDX)
    {
        Wnd_DoDataExchange((CWnd*)@this, pDX);
        // Besides strings, the exchange binds a combo box index (+120), the check at +160 that
        // DevicePropertiesSyncAddresses reads, an int (+1268), a second check (+1272) and a radio
        // group (+1276). Wrappers run at 84-byte steps from +164 to +920, with list box 1153 at
        // +1004 and button 1030 at +1372.
        DDX_Text(pDX, 1001, (ATL.CStringT*)((byte*)@this + 116));
        DDX_CBIndex(pDX, 1140, (int*)((byte*)@this + 120));
        DDX_Text(pDX, 1002, (ATL.CStringT*)((byte*)@this + 124));
        DDX_Text(pDX, 1003, (ATL.CStringT*)((byte*)@this + 128));
        DDX_Text(pDX, 1004, (ATL.CStringT*)((byte*)@this + 132));
        DDX_Text(pDX, 1020, (ATL.CStringT*)((byte*)@this + 140));
        DDX_Text(pDX, 1021, (ATL.CStringT*)((byte*)@this + 144));
        DDX_Text(pDX, 1022, (ATL.CStringT*)((byte*)@this + 148));
        DDX_Text(pDX, 1031, (ATL.CStringT*)((byte*)@this + 152));
        DDX_Text(pDX, 1033, (ATL.CStringT*)((byte*)@this + 156));
        DDX_Check(pDX, 1000, (int*)((byte*)@this + 160));
        DDX_Control(pDX, 1020, (CWnd*)((byte*)@this + 164));
        DDX_Control(pDX, 1021, (CWnd*)((byte*)@this + 248));
        DDX_Control(pDX, 1022, (CWnd*)((byte*)@this + 332));
        DDX_Control(pDX, 1031, (CWnd*)((byte*)@this + 416));
        DDX_Control(pDX, 1033, (CWnd*)((byte*)@this + 500));
        DDX_Control(pDX, 1008, (CWnd*)((byte*)@this + 584));
        DDX_Control(pDX, 1009, (CWnd*)((byte*)@this + 668));
        DDX_Control(pDX, 1012, (CWnd*)((byte*)@this + 836));
        DDX_Control(pDX, 1011, (CWnd*)((byte*)@this + 752));
        DDX_Control(pDX, 1007, (CWnd*)((byte*)@this + 920));
        DDX_Control(pDX, 1153, (CWnd*)((byte*)@this + 1004));
        DDX_Control(pDX, 1055, (CWnd*)((byte*)@this + 1096));
        DDX_Control(pDX, 1056, (CWnd*)((byte*)@this + 1180));
        DDX_Text(pDX, 1019, (ATL.CStringT*)((byte*)@this + 1264));
        DDX_Text(pDX, 1104, (int*)((byte*)@this + 1268));
        DDX_Check(pDX, 1044, (int*)((byte*)@this + 1272));
        // DDX_Radio stores the zero-based index of the checked button in the group starting at
        // control 1016, or -1 when none is checked.
        DDX_Radio(pDX, 1016, (int*)((byte*)@this + 1276));
        // Control 1019 is both a text field (+1264) and the wrapper at +1280 that the three radio
        // handlers enable or disable.
        DDX_Control(pDX, 1019, (CWnd*)((byte*)@this + 1280));
        DDX_Text(pDX, 1006, (ATL.CStringT*)((byte*)@this + 1364));
        DDX_Control(pDX, 1030, (CWnd*)((byte*)@this + 1372));
        DDX_Control(pDX, 1139, (CWnd*)((byte*)@this + 1456));
        DDX_Text(pDX, 1046, (ATL.CStringT*)((byte*)@this + 1552));
        DDX_Text(pDX, 1047, (ATL.CStringT*)((byte*)@this + 1556));
        DDX_Text(pDX, 1005, (ATL.CStringT*)((byte*)@this + 1560));
        DDX_Text(pDX, 1013, (ATL.CStringT*)((byte*)@this + 1564));
    }

    internal static unsafe AFX_MSGMAP* DevicePropertiesGetMessageMap(CDlgPMSVV2DeviceProperties* @this)
    {
        return DevicePropertiesGetThisMessageMap();
    }

    internal static unsafe void DevicePropertiesSyncAddresses(CDlgPMSVV2DeviceProperties* @this)
    {
        WndUpdateData((CWnd*)@this, 1);
        // Only when the check bound at +160 is clear are the four fields at +144..+156 overwritten
        // with the value at +140. WndUpdateData is called with 1 before the copy so +140 is current, and
        // with 0 after so the copies reach their controls. When the check is set, the fields keep
        // their own values.
        if (*(int*)((byte*)@this + 160) == 0)
        {
            StringAssign((ATL.CStringT*)((byte*)@this + 144), (ATL.CStringT*)((byte*)@this + 140));
            StringAssign((ATL.CStringT*)((byte*)@this + 148), (ATL.CStringT*)((byte*)@this + 140));
            StringAssign((ATL.CStringT*)((byte*)@this + 152), (ATL.CStringT*)((byte*)@this + 140));
            StringAssign((ATL.CStringT*)((byte*)@this + 156), (ATL.CStringT*)((byte*)@this + 140));
            WndUpdateData((CWnd*)@this, 0);
        }
    }

    internal static unsafe void DevicePropertiesOnDestroy(CDlgPMSVV2DeviceProperties* @this)
    {
        WndOnDestroy((CWnd*)@this);
        // The base handler runs first, then the two icon handles at +1088 and +1092, which sit
        // between the list box wrapper at +1004 and the control at +1096, are released; the fields
        // are not cleared.
        DestroyIcon(*(int*)((byte*)@this + 1088));
        DestroyIcon(*(int*)((byte*)@this + 1092));
    }

    internal static unsafe void DevicePropertiesOnRadio1(CDlgPMSVV2DeviceProperties* @this)
    {
        // The first two radio buttons disable control 1019 and the third enables it; no handler
        // reads or updates the radio index at +1276.
        Wnd_EnableWindow((CWnd*)((byte*)@this + 1280), 0);
    }

    internal static unsafe void DevicePropertiesOnRadio2(CDlgPMSVV2DeviceProperties* @this)
    {
        Wnd_EnableWindow((CWnd*)((byte*)@this + 1280), 0);
    }

    internal static unsafe void DevicePropertiesOnRadio3(CDlgPMSVV2DeviceProperties* @this)
    {
        // Only this handler enables the control at +1280.
        Wnd_EnableWindow((CWnd*)((byte*)@this + 1280), 1);
    }

    internal static unsafe void DevicePropertiesUpdateProviderButton(CDlgPMSVV2DeviceProperties* @this)
    {
        // A -1 result from ListBoxGetCurSel is treated as no selection, so the button at +1372 is disabled
        // until an item is chosen.
        if (ListBoxGetCurSel((CListBox*)((byte*)@this + 1004)) == -1)
        {
            Wnd_EnableWindow((CWnd*)((byte*)@this + 1372), 0);
        }
        else
        {
            Wnd_EnableWindow((CWnd*)((byte*)@this + 1372), 1);
        }
    }

    internal static unsafe CRuntimeClass* PreferencesGetBaseClass()
    {
        // Preferences is based on the property sheet class, while its pages below are based on the
        // property page class.
        return PropertySheetGetThisClass();
    }

    internal static unsafe AFX_MSGMAP* PreferencesGetMessageMap(CDlgPreferences* @this)
    {
        return PreferencesGetThisMessageMap();
    }

    internal static unsafe CRuntimeClass* PreferencesDatabaseGetBaseClass()
    {
        return PropertyPageGetThisClass();
    }

    internal static unsafe void PreferencesDatabaseDoDataExchange(CDlgPreferencesDatabase* @this, CDataExchange* pDX)
    {
        Wnd_DoDataExchange((CWnd*)@this, pDX);
        // Most controls here are bound twice, as a value member and as a wrapper; the enable
        // handlers below act on the wrappers, while values are read through the members.
        DDX_Control(pDX, 1025, (CWnd*)((byte*)@this + 136));
        DDX_Text(pDX, 1025, (ATL.CStringT*)((byte*)@this + 268));
        DDX_Text(pDX, 1027, (ATL.CStringT*)((byte*)@this + 276));
        DDX_Control(pDX, 1027, (CWnd*)((byte*)@this + 280));
        DDX_Text(pDX, 1028, (ATL.CStringT*)((byte*)@this + 364));
        DDX_Control(pDX, 1028, (CWnd*)((byte*)@this + 368));
        DDX_Control(pDX, 1029, (CWnd*)((byte*)@this + 468));
        // DDX_CBString moves the combo box's text at +552 rather than a selection index.
        DDX_CBString(pDX, 1029, (ATL.CStringT*)((byte*)@this + 552));
        DDX_Control(pDX, 1037, (CWnd*)((byte*)@this + 556));
        DDX_Text(pDX, 1037, (ATL.CStringT*)((byte*)@this + 640));
        DDX_Control(pDX, 1033, (CWnd*)((byte*)@this + 644));
        // The checks at +728 (control 1033) and +732 (control 1034) drive the primary and
        // secondary handlers; control 1034 also has a wrapper at +1088 that the source radio
        // handler toggles.
        DDX_Check(pDX, 1033, (int*)((byte*)@this + 728));
        DDX_Check(pDX, 1034, (int*)((byte*)@this + 732));
        DDX_Text(pDX, 1038, (ATL.CStringT*)((byte*)@this + 736));
        DDX_Control(pDX, 1038, (CWnd*)((byte*)@this + 740));
        DDX_CBString(pDX, 1030, (ATL.CStringT*)((byte*)@this + 824));
        DDX_Control(pDX, 1030, (CWnd*)((byte*)@this + 828));
        DDX_Text(pDX, 1078, (ATL.CStringT*)((byte*)@this + 912));
        DDX_Control(pDX, 1078, (CWnd*)((byte*)@this + 916));
        DDX_Control(pDX, 1079, (CWnd*)((byte*)@this + 1000));
        // The index of the radio group starting at 1031 is stored at +1084, which
        // PreferencesDatabaseOnSourceRadio switches on.
        DDX_Radio(pDX, 1031, (int*)((byte*)@this + 1084));
        DDX_Control(pDX, 1034, (CWnd*)((byte*)@this + 1088));
        DDX_Text(pDX, 1032, (ATL.CStringT*)((byte*)@this + 1172));
        DDX_Control(pDX, 1032, (CWnd*)((byte*)@this + 1176));
    }

    internal static unsafe AFX_MSGMAP* PreferencesDatabaseGetMessageMap(CDlgPreferencesDatabase* @this)
    {
        return PreferencesDatabaseGetThisMessageMap();
    }

    internal static unsafe int PreferencesDatabaseOnApply(CDlgPreferencesDatabase* @this)
    {
        // WndUpdateData is called with 1 and then 0 before the base apply runs, so the members and controls
        // agree when the page is applied.
        WndUpdateData((CWnd*)@this, 1);
        WndUpdateData((CWnd*)@this, 0);
        return PropertyPageOnApply((CPropertyPage*)@this);
    }

    internal static unsafe void PreferencesDatabaseOnEditChange(CDlgPreferencesDatabase* @this)
    {
        // Any edit marks the page modified, which makes the sheet's Apply button available;
        // nothing is read from the controls.
        PropertyPageSetModified((CPropertyPage*)@this, 1);
    }

    internal static unsafe void PreferencesDatabaseOnSelChange(CDlgPreferencesDatabase* @this)
    {
        PropertyPageSetModified((CPropertyPage*)@this, 1);
    }

    internal static unsafe void PreferencesDatabaseOnPrimaryCheck(CDlgPreferencesDatabase* @this)
    {
        // Reads the controls so the check at +728 is current, then passes its raw value as the
        // enable flag: 0 disables control 1037 (+556) and combo 1029 (+468), and any nonzero value
        // enables them.
        WndUpdateData((CWnd*)@this, 1);
        Wnd_EnableWindow((CWnd*)((byte*)@this + 556), *(int*)((byte*)@this + 728));
        Wnd_EnableWindow((CWnd*)((byte*)@this + 468), *(int*)((byte*)@this + 728));
        PropertyPageSetModified((CPropertyPage*)@this, 1);
    }

    internal static unsafe void PreferencesDatabaseOnSecondaryCheck(CDlgPreferencesDatabase* @this)
    {
        WndUpdateData((CWnd*)@this, 1);
        // Same pattern for the check at +732: control 1038 (+740) and combo 1030 (+828) follow it.
        Wnd_EnableWindow((CWnd*)((byte*)@this + 740), *(int*)((byte*)@this + 732));
        Wnd_EnableWindow((CWnd*)((byte*)@this + 828), *(int*)((byte*)@this + 732));
        PropertyPageSetModified((CPropertyPage*)@this, 1);
    }

    internal static unsafe void PreferencesDatabaseOnSourceRadio(CDlgPreferencesDatabase* @this)
    {
        WndUpdateData((CWnd*)@this, 1);
        // Index 0 enables nine wrappers and disables +1000 and +916, and index 1 inverts all
        // eleven. Any other value, such as -1, changes no enabled state, though the write-back and
        // modified flag still run. Index 0 enables +556, +468, +740 and +828 whatever the checks
        // at +728 and +732 hold.
        switch (*(int*)((byte*)@this + 1084))
        {
            case 0:
                Wnd_EnableWindow((CWnd*)((byte*)@this + 280), 1);
                Wnd_EnableWindow((CWnd*)((byte*)@this + 368), 1);
                Wnd_EnableWindow((CWnd*)((byte*)@this + 1176), 1);
                Wnd_EnableWindow((CWnd*)((byte*)@this + 468), 1);
                Wnd_EnableWindow((CWnd*)((byte*)@this + 556), 1);
                Wnd_EnableWindow((CWnd*)((byte*)@this + 644), 1);
                Wnd_EnableWindow((CWnd*)((byte*)@this + 1088), 1);
                Wnd_EnableWindow((CWnd*)((byte*)@this + 740), 1);
                Wnd_EnableWindow((CWnd*)((byte*)@this + 828), 1);
                Wnd_EnableWindow((CWnd*)((byte*)@this + 1000), 0);
                Wnd_EnableWindow((CWnd*)((byte*)@this + 916), 0);
                break;
            case 1:
                Wnd_EnableWindow((CWnd*)((byte*)@this + 280), 0);
                Wnd_EnableWindow((CWnd*)((byte*)@this + 368), 0);
                Wnd_EnableWindow((CWnd*)((byte*)@this + 1176), 0);
                Wnd_EnableWindow((CWnd*)((byte*)@this + 468), 0);
                Wnd_EnableWindow((CWnd*)((byte*)@this + 556), 0);
                Wnd_EnableWindow((CWnd*)((byte*)@this + 644), 0);
                Wnd_EnableWindow((CWnd*)((byte*)@this + 1088), 0);
                Wnd_EnableWindow((CWnd*)((byte*)@this + 740), 0);
                Wnd_EnableWindow((CWnd*)((byte*)@this + 828), 0);
                Wnd_EnableWindow((CWnd*)((byte*)@this + 1000), 1);
                Wnd_EnableWindow((CWnd*)((byte*)@this + 916), 1);
                break;
        }
        WndUpdateData((CWnd*)@this, 0);
        PropertyPageSetModified((CPropertyPage*)@this, 1);
    }

    internal static unsafe int ComboBoxInsertString(CComboBox* @this, int nIndex, sbyte* lpszString)
    {
        // lpszString is passed as the message's lParam, so it must stay valid for the call; nIndex
        // is reinterpreted as uint with the same bits.
        return SendMessage(*(int*)((byte*)@this + 32), 330u, (uint)nIndex, lpszString);
    }

    internal static unsafe CRuntimeClass* PreferencesOptionsGetBaseClass()
    {
        return PropertyPageGetThisClass();
    }

    internal static unsafe void PreferencesOptionsDoDataExchange(CDlgPreferencesOptions* @this, CDataExchange* pDX)
    {
        Wnd_DoDataExchange((CWnd*)@this, pDX);
        // Combo boxes 1026, 1027 and 1030 are each bound as a wrapper and through DDX_CBString,
        // which moves their edit text rather than an index.
        DDX_Text(pDX, 1028, (ATL.CStringT*)((byte*)@this + 136));
        DDX_Control(pDX, 1026, (CWnd*)((byte*)@this + 140));
        DDX_CBString(pDX, 1026, (ATL.CStringT*)((byte*)@this + 252));
        DDX_Control(pDX, 1027, (CWnd*)((byte*)@this + 256));
        DDX_CBString(pDX, 1027, (ATL.CStringT*)((byte*)@this + 340));
        DDX_Text(pDX, 1077, (ATL.CStringT*)((byte*)@this + 344));
        DDX_Text(pDX, 1029, (ATL.CStringT*)((byte*)@this + 348));
        DDX_Control(pDX, 1030, (CWnd*)((byte*)@this + 352));
        DDX_CBString(pDX, 1030, (ATL.CStringT*)((byte*)@this + 436));
        DDX_Text(pDX, 1078, (ATL.CStringT*)((byte*)@this + 440));
    }

    internal static unsafe AFX_MSGMAP* PreferencesOptionsGetMessageMap(CDlgPreferencesOptions* @this)
    {
        return PreferencesOptionsGetThisMessageMap();
    }

    internal static unsafe int PreferencesOptionsOnInitDialog(CDlgPreferencesOptions* @this)
    {
        // Only the base page initialisation runs, and its result is returned, so it decides the
        // focus handling.
        return PropertyPageOnInitDialog((CPropertyPage*)@this);
    }

    internal static unsafe int ComboBoxGetCount(CComboBox* @this)
    {
        // Returns the item count as the raw message result; no error value is filtered out.
        return SendMessage(*(int*)((byte*)@this + 32), 326u, 0u, 0);
    }

    internal static unsafe void SelectProtocolDoDataExchange(CDlgSelectProtocol* @this, CDataExchange* pDX)
    {
        Wnd_DoDataExchange((CWnd*)@this, pDX);
        // The six controls 1154 to 1159 get wrappers at 84-byte steps, except that 1157 is at +284
        // and 1156 at +368; the radio group starting at 1154 stores its index at +620.
        DDX_Control(pDX, 1154, (CWnd*)((byte*)@this + 116));
        DDX_Control(pDX, 1155, (CWnd*)((byte*)@this + 200));
        DDX_Control(pDX, 1156, (CWnd*)((byte*)@this + 368));
        DDX_Control(pDX, 1157, (CWnd*)((byte*)@this + 284));
        DDX_Control(pDX, 1158, (CWnd*)((byte*)@this + 452));
        DDX_Control(pDX, 1159, (CWnd*)((byte*)@this + 536));
        DDX_Radio(pDX, 1154, (int*)((byte*)@this + 620));
    }

    internal static unsafe AFX_MSGMAP* SelectProtocolGetMessageMap(CDlgSelectProtocol* @this)
    {
        return SelectProtocolGetThisMessageMap();
    }

    internal static unsafe int SelectProtocolOnInitDialog(CDlgSelectProtocol* @this)
    {
        // The base initialisation runs first, so the controls already show the members;
        // WndUpdateData with 1 then reads the current radio state into +620.
        DialogOnInitDialog((CDialog*)@this);
        WndUpdateData((CWnd*)@this, 1);
        // The int at +624 picks the start state: 0 checks index 3 of the group, and 1 disables
        // control 1157 (wrapper +284) and checks index 0. Any other value keeps the index just
        // read, and the write-back below checks the chosen button.
        switch (*(int*)((byte*)@this + 624))
        {
            case 0:
                *(int*)((byte*)@this + 620) = 3;
                break;
            case 1:
                Wnd_EnableWindow((CWnd*)((byte*)@this + 284), 0);
                *(int*)((byte*)@this + 620) = 0;
                break;
        }
        WndUpdateData((CWnd*)@this, 0);
        // Returns 1 whatever DialogOnInitDialog returned, so the default focus handling applies.
        return 1;
    }

    internal static unsafe void SelectProtocolOnSelect(CDlgSelectProtocol* @this)
    {
    }

    internal static unsafe CRuntimeClass* ServiceProviderPropertiesGetBaseClass()
    {
        return DialogGetThisClass();
    }

    internal static unsafe void ServiceProviderPropertiesDoDataExchange(CDlgServiceProviderProperties* @this, CDataExchange* pDX)
    {
        Wnd_DoDataExchange((CWnd*)@this, pDX);
        // Uses the same control IDs (1001, 1140, 1153, 1055, 1056, 1030) that the device
        // properties dialog uses for its provider list, at different offsets.
        DDX_Text(pDX, 1001, (ATL.CStringT*)((byte*)@this + 116));
        DDX_CBIndex(pDX, 1140, (int*)((byte*)@this + 120));
        DDX_Control(pDX, 1153, (CWnd*)((byte*)@this + 124));
        DDX_Control(pDX, 1055, (CWnd*)((byte*)@this + 208));
        DDX_Control(pDX, 1056, (CWnd*)((byte*)@this + 300));
        DDX_Control(pDX, 1030, (CWnd*)((byte*)@this + 388));
        DDX_Text(pDX, 1070, (ATL.CStringT*)((byte*)@this + 472));
    }

    internal static unsafe AFX_MSGMAP* ServiceProviderPropertiesGetMessageMap(CDlgServiceProviderProperties* @this)
    {
        return ServiceProviderPropertiesGetThisMessageMap();
    }

    internal static unsafe void ServiceProviderPropertiesUpdateEditButton(CDlgServiceProviderProperties* @this)
    {
        // Same rule as the device properties provider button, here for the list box at +124 and
        // the button at +388.
        if (ListBoxGetCurSel((CListBox*)((byte*)@this + 124)) == -1)
        {
            Wnd_EnableWindow((CWnd*)((byte*)@this + 388), 0);
        }
        else
        {
            Wnd_EnableWindow((CWnd*)((byte*)@this + 388), 1);
        }
    }

    internal static unsafe void ServiceProviderPropertiesOnDestroy(CDlgServiceProviderProperties* @this)
    {
        WndOnDestroy((CWnd*)@this);
        // The icon handles at +292 and +296 lie between the wrappers at +208 and +300 and are
        // released after the base handler; the fields are not cleared.
        DestroyIcon(*(int*)((byte*)@this + 292));
        DestroyIcon(*(int*)((byte*)@this + 296));
    }

    internal static unsafe uint ListBoxGetItemData(CListBox* @this, int nIndex)
    {
        // The message result is reinterpreted as uint, so an error result arrives as its unsigned
        // bit pattern.
        return (uint)SendMessage(*(int*)((byte*)@this + 32), 409u, (uint)nIndex, 0);
    }

    internal static unsafe int ListBoxSetItemData(CListBox* @this, int nIndex, uint dwItemData)
    {
        // dwItemData is reinterpreted as int for lParam, keeping all 32 bits; for example,
        // 0xFFFFFFFF is sent as -1.
        return SendMessage(*(int*)((byte*)@this + 32), 410u, (uint)nIndex, (int)dwItemData);
    }

    internal static unsafe CRuntimeClass* SmppPropsGetBaseClass()
    {
        return DialogGetThisClass();
    }

    internal static unsafe void SmppPropsDoDataExchange(CDlgSMPPProps* @this, CDataExchange* pDX)
    {
        Wnd_DoDataExchange((CWnd*)@this, pDX);
        // Six fields are strings, and control 1037 is exchanged as an int, which DDX_Text parses
        // and validates when saving.
        DDX_Text(pDX, 1006, (ATL.CStringT*)((byte*)@this + 116));
        DDX_Text(pDX, 1007, (ATL.CStringT*)((byte*)@this + 120));
        DDX_Text(pDX, 1004, (ATL.CStringT*)((byte*)@this + 124));
        DDX_Text(pDX, 1009, (ATL.CStringT*)((byte*)@this + 128));
        DDX_Text(pDX, 1010, (ATL.CStringT*)((byte*)@this + 132));
        DDX_Text(pDX, 1012, (ATL.CStringT*)((byte*)@this + 136));
        DDX_Text(pDX, 1037, (int*)((byte*)@this + 140));
    }

    internal static unsafe AFX_MSGMAP* SmppPropsGetMessageMap(CDlgSMPPProps* @this)
    {
        return SmppPropsGetThisMessageMap();
    }

    internal static unsafe CRuntimeClass* SmtpPropsGetBaseClass()
    {
        return DialogGetThisClass();
    }

    internal static unsafe void SmtpPropsDoDataExchange(CDlgSMTPProps* @this, CDataExchange* pDX)
    {
        Wnd_DoDataExchange((CWnd*)@this, pDX);
        // Control 1029 is parsed as an int when saving, and control 1033 is a check state.
        DDX_Text(pDX, 1005, (ATL.CStringT*)((byte*)@this + 116));
        DDX_Text(pDX, 1029, (int*)((byte*)@this + 120));
        DDX_Check(pDX, 1033, (int*)((byte*)@this + 124));
    }

    internal static unsafe AFX_MSGMAP* SmtpPropsGetMessageMap(CDlgSMTPProps* @this)
    {
        return SmtpPropsGetThisMessageMap();
    }

    internal static unsafe CRuntimeClass* SnppPropsGetBaseClass()
    {
        return DialogGetThisClass();
    }

    internal static unsafe void SnppPropsDoDataExchange(CDlgSNPPProps* @this, CDataExchange* pDX)
    {
        Wnd_DoDataExchange((CWnd*)@this, pDX);
        // Check 1006 (+128) gates control 1015, which is bound both as an int (+132) and as the
        // wrapper at +148 that SnppPropsUpdateControls toggles.
        DDX_Text(pDX, 1152, (ATL.CStringT*)((byte*)@this + 116));
        DDX_Text(pDX, 1153, (int*)((byte*)@this + 120));
        DDX_Check(pDX, 1019, (int*)((byte*)@this + 124));
        DDX_Check(pDX, 1006, (int*)((byte*)@this + 128));
        DDX_Text(pDX, 1015, (int*)((byte*)@this + 132));
        DDX_Text(pDX, 1016, (ATL.CStringT*)((byte*)@this + 136));
        DDX_Text(pDX, 1017, (ATL.CStringT*)((byte*)@this + 140));
        DDX_Text(pDX, 1018, (int*)((byte*)@this + 144));
        DDX_Control(pDX, 1015, (CWnd*)((byte*)@this + 148));
    }

    internal static unsafe AFX_MSGMAP* SnppPropsGetMessageMap(CDlgSNPPProps* @this)
    {
        return SnppPropsGetThisMessageMap();
    }

    internal static unsafe int SnppPropsOnInitDialog(CDlgSNPPProps* @this)
    {
        DialogOnInitDialog((CDialog*)@this);
        // Running after the base initialisation means the update reads controls that already hold
        // the member values, which sets the initial enabled state of control 1015.
        SnppPropsUpdateControls(@this);
        return 1;
    }

    internal static unsafe void SnppPropsUpdateControls(CDlgSNPPProps* @this)
    {
        // Reads the controls so the check at +128 is current; nonzero enables the wrapper at +148
        // and zero disables it, and members are not written back.
        WndUpdateData((CWnd*)@this, 1);
        if (*(int*)((byte*)@this + 128) != 0)
        {
            Wnd_EnableWindow((CWnd*)((byte*)@this + 148), 1);
        }
        else
        {
            Wnd_EnableWindow((CWnd*)((byte*)@this + 148), 0);
        }
    }

    internal static unsafe void TapPropsDoDataExchange(CDlgTAPProps* @this, CDataExchange* pDX)
    {
        Wnd_DoDataExchange((CWnd*)@this, pDX);
        // Check 1023 (+132) gates control 1024, bound as an int at +136 and as the wrapper at
        // +140; combo 1140 is exchanged as text here, not as an index.
        DDX_CBString(pDX, 1140, (ATL.CStringT*)((byte*)@this + 116));
        DDX_Text(pDX, 1074, (ATL.CStringT*)((byte*)@this + 120));
        DDX_Text(pDX, 1021, (ATL.CStringT*)((byte*)@this + 124));
        DDX_Text(pDX, 1022, (int*)((byte*)@this + 128));
        DDX_Check(pDX, 1023, (int*)((byte*)@this + 132));
        DDX_Text(pDX, 1024, (int*)((byte*)@this + 136));
        DDX_Control(pDX, 1024, (CWnd*)((byte*)@this + 140));
    }

    internal static unsafe AFX_MSGMAP* TapPropsGetMessageMap(CDlgTAPProps* @this)
    {
        return TapPropsGetThisMessageMap();
    }

    internal static unsafe int TapPropsOnInitDialog(CDlgTAPProps* @this)
    {
        DialogOnInitDialog((CDialog*)@this);
        TapPropsUpdateControls(@this);
        return 1;
    }

    internal static unsafe void TapPropsUpdateControls(CDlgTAPProps* @this)
    {
        // Same rule as SnppPropsUpdateControls, with the check at +132 and the wrapper at +140.
        WndUpdateData((CWnd*)@this, 1);
        if (*(int*)((byte*)@this + 132) != 0)
        {
            Wnd_EnableWindow((CWnd*)((byte*)@this + 140), 1);
        }
        else
        {
            Wnd_EnableWindow((CWnd*)((byte*)@this + 140), 0);
        }
    }

    internal static unsafe CRuntimeClass* ValidatePasswordGetBaseClass()
    {
        return DialogGetThisClass();
    }

    internal static unsafe void ValidatePasswordDoDataExchange(CDlgValidatePassword* @this, CDataExchange* pDX)
    {
        Wnd_DoDataExchange((CWnd*)@this, pDX);
        // The text at +116 and the wrapper at +120 both refer to control 1028.
        DDX_Text(pDX, 1028, (ATL.CStringT*)((byte*)@this + 116));
        DDX_Control(pDX, 1028, (CWnd*)((byte*)@this + 120));
    }

    internal static unsafe AFX_MSGMAP* ValidatePasswordGetMessageMap(CDlgValidatePassword* @this)
    {
        return ValidatePasswordGetThisMessageMap();
    }

    internal static unsafe CRuntimeClass* ViewDevicesGetBaseClass()
    {
        return DialogGetThisClass();
    }

    internal static unsafe void ViewDevicesDoDataExchange(CDlgViewDevices* @this, CDataExchange* pDX)
    {
        Wnd_DoDataExchange((CWnd*)@this, pDX);
        DDX_Control(pDX, 1011, (CWnd*)((byte*)@this + 120));
    }

    internal static unsafe AFX_MSGMAP* ViewDevicesGetMessageMap(CDlgViewDevices* @this)
    {
        return ViewDevicesGetThisMessageMap();
    }

    internal static unsafe int ViewDevicesGetResult(CDlgViewDevices* @this)
    {
        // Returns the int at +1420 directly; no exchange fills it, so it holds whatever was last
        // written there.
        return *(int*)((byte*)@this + 1420);
    }

    /// <summary>
    /// Bit 0 of flags decides whether the memory is also freed; with flags 0 only ServiceProviderDestruct runs and the
    /// object stays allocated. The pointer is returned either way.
    /// </summary>
    internal static unsafe void* ServiceProviderDestroy(CServiceProvider* @this, uint flags)
    {
        ServiceProviderDestruct(@this);
        if ((flags & 1u) != 0u)
        {
            delete(@this);
        }
        return @this;
    }

    internal static unsafe void ViewDevicesOnMenuCommand(CDlgViewDevices* @this)
    {
    }

    internal static unsafe void ViewDevicesOnMenuUpdate(CDlgViewDevices* @this)
    {
    }

    internal static unsafe bool StringIsGreater(ATL.CStringT* str1, ATL.CStringT* str2)
    {
        // True only when StringCompare reports str1 ordering after str2; equal strings give false.
        return StringCompare(str1, StringGetString((ATL.CSimpleStringT*)str2)) > 0;
    }

    internal static unsafe CMenu* MenuGetSubMenu(CMenu* @this, int nPos)
    {
        // The menu handle is at offset 4 of CMenu, and nPos is zero-based; a position without a
        // popup gives a null handle, which is passed to MenuFromHandle as is.
        return MenuFromHandle(GetSubMenu(*(int*)((byte*)@this + 4), nPos));
    }

    internal static unsafe uint MenuEnableMenuItem(CMenu* @this, uint nIDEnableItem, uint nEnable)
    {
        // Returns the item's previous state flags, or 0xFFFFFFFF when the item does not exist,
        // because the int result is reinterpreted as uint.
        return (uint)EnableMenuItem(*(int*)((byte*)@this + 4), nIDEnableItem, nEnable);
    }

    internal static unsafe int MenuLoadMenu(CMenu* @this, uint nIDResource)
    {
        // The resource ID is cut to 16 bits both to find the module and as the menu name, so 65537
        // loads menu 1; the loaded handle is then attached to this menu object.
        return MenuAttach(@this, LoadMenuA(AfxFindResourceHandle((ushort)nIDResource, 4), (ushort)nIDResource));
    }

    internal static unsafe HWND__* WndGetSafeHwnd(CWnd* @this)
    {
        // A null wrapper yields a null handle; otherwise the handle at +32 is returned without
        // checking that the window still exists.
        int handle;
        if (@this == null)
        {
            handle = 0;
        }
        else
        {
            handle = *(int*)((byte*)@this + 32);
        }
        return (HWND__*)handle;
    }

    /// <summary>
    /// The low 16 bits become the first field and the high 16 bits the second, each sign-extended
    /// through short: 0x0002FFFF gives -1 and 2.
    /// </summary>
    internal static unsafe CSize* SizeFromDword(CSize* @this, uint dwSize)
    {
        *(int*)@this = (short)(dwSize & 65535u);
        *(int*)((byte*)@this + 4) = (short)(dwSize >> 16 & 65535u);
        return @this;
    }

    internal static unsafe HWND__* WndGetSafeHandle(CWnd* @this)
    {
        // Same logic as WndGetSafeHwnd.
        int handle;
        if (@this == null)
        {
            handle = 0;
        }
        else
        {
            handle = *(int*)((byte*)@this + 32);
        }
        return (HWND__*)handle;
    }

    internal static unsafe CRuntimeClass* WctpPropsGetBaseClass()
    {
        return DialogGetThisClass();
    }

    internal static unsafe void WctpPropsDoDataExchange(CDlgWCTPProps* @this, CDataExchange* pDX)
    {
        Wnd_DoDataExchange((CWnd*)@this, pDX);
        DDX_Text(pDX, 1013, (ATL.CStringT*)((byte*)@this + 116));
        // Controls 1012 and 1014 are parsed as ints when saving; 1011 is a check state.
        DDX_Text(pDX, 1012, (int*)((byte*)@this + 120));
        DDX_Check(pDX, 1011, (int*)((byte*)@this + 124));
        DDX_Text(pDX, 1008, (ATL.CStringT*)((byte*)@this + 128));
        DDX_Text(pDX, 1009, (ATL.CStringT*)((byte*)@this + 132));
        DDX_Text(pDX, 1010, (ATL.CStringT*)((byte*)@this + 136));
        DDX_Text(pDX, 1014, (int*)((byte*)@this + 140));
    }

    internal static unsafe AFX_MSGMAP* WctpPropsGetMessageMap(CDlgWCTPProps* @this)
    {
        return WctpPropsGetThisMessageMap();
    }

    internal static unsafe Guid GroupToGuid(CGroup* @this, _GUID* guid)
    {
        // Builds the managed Guid from the native 16-byte layout: a 32-bit field, two 16-bit
        // fields read in machine byte order, then eight single bytes; the group object itself is
        // not read.
        byte* raw = (byte*)guid;
        return new Guid((uint)*(int*)raw, *(ushort*)(raw + 4), *(ushort*)(raw + 6),
            raw[8], raw[9], raw[10], raw[11], raw[12], raw[13], raw[14], raw[15]);
    }

    internal static unsafe int GroupContainsDevice(CGroup* @this, CDevice* pDevice)
    {
        // The device pointer list is at +48; the search starts at the head, and the result becomes
        // 1 when found and 0 otherwise.
        return PtrListFind(*(int*)((byte*)@this + 48), pDevice, 0) != null ? 1 : 0;
    }

    internal static unsafe int GroupContainsGroup(CGroup* @this, CGroup* pGroup)
    {
        // Same check against the group pointer list at +52.
        return PtrListFind(*(int*)((byte*)@this + 52), pGroup, 0) != null ? 1 : 0;
    }

    internal static unsafe void GroupRemoveDevice(CGroup* @this, CDevice* pDevice)
    {
        // Removes only the first matching entry; a pointer not in the list is ignored.
        __POSITION* position = PtrListFind(*(int*)((byte*)@this + 48), pDevice, 0);
        if (position != null)
        {
            PtrListRemoveAt(*(int*)((byte*)@this + 48), position);
        }
    }

    internal static unsafe void GroupRemoveGroup(CGroup* @this, CGroup* pGroup)
    {
        __POSITION* position = PtrListFind(*(int*)((byte*)@this + 52), pGroup, 0);
        if (position != null)
        {
            PtrListRemoveAt(*(int*)((byte*)@this + 52), position);
        }
    }

    internal static unsafe void GroupAddDevice(CGroup* @this, CDevice* pDevice)
    {
        // The find before the add means a pointer already present, compared by address, is not
        // added again.
        if (PtrListFind(*(int*)((byte*)@this + 48), pDevice, 0) == null)
        {
            PtrListAddTail(*(int*)((byte*)@this + 48), pDevice);
        }
    }

    internal static unsafe void GroupAddDeviceGuid(CGroup* @this, ATL.CStringT* csGUID)
    {
        // GUID strings in the list at +40 are matched by text, so two string objects with equal
        // text count as one entry.
        if (StringListFind(*(int*)((byte*)@this + 40), StringGetString((ATL.CSimpleStringT*)csGUID), 0) == null)
        {
            StringListAddTail(*(int*)((byte*)@this + 40), csGUID);
        }
    }

    internal static unsafe void GroupAddGroupGuid(CGroup* @this, ATL.CStringT* csGUID)
    {
        // Same rule for group GUIDs in the list at +44.
        if (StringListFind(*(int*)((byte*)@this + 44), StringGetString((ATL.CSimpleStringT*)csGUID), 0) == null)
        {
            StringListAddTail(*(int*)((byte*)@this + 44), csGUID);
        }
    }

    internal static unsafe char* BstrGetValue(ATL.CComBSTR* @this)
    {
        // The BSTR pointer is the single int field at offset 0; ownership stays with this object.
        return (char*)*(int*)@this;
    }

    internal static unsafe char** BstrGetAddress(ATL.CComBSTR* @this)
    {
        // Returns the address of the field itself, so writing through it replaces the stored BSTR
        // without freeing the old one.
        return (char**)@this;
    }

    internal static unsafe void BstrFree(ATL.CComBSTR* @this)
    {
        // Frees the stored string but leaves the old pointer in the field, so BstrInit or a new
        // assignment must follow before the field is read again.
        SysFreeString(*(int*)@this);
    }

    /// <summary>
    /// Sets the field to a null BSTR, which BstrFree accepts.
    /// </summary>
    internal static unsafe ATL.CComBSTR* BstrInit(ATL.CComBSTR* @this)
    {
        *(int*)@this = 0;
        return @this;
    }
}
