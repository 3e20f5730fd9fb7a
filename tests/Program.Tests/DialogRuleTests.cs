/*
 * Checks the dialogs' control rules: which buttons and fields are enabled, which radio starts
 * checked, and what the OK, Apply and edit handlers save or mark modified. Dialog builds each
 * dialog at its struct's size. Tests set members at raw offsets, type into controls through the
 * Window records in Windows, and call handlers directly, or by name through Fn in the table-driven
 * tests. Property pages get a new device at offset 136, and their saved strings and ints are read
 * back from it.
 */
using System.Linq;
using System.Reflection;
using Xunit;
using static Module1;

// Each dialog gets its window with its DoDataExchange and OnInitDialog, as MFC runs it.
// Helpers stay non-generic: Mono aborts on function-pointer calls inside generic methods.
public unsafe class DialogRuleTests
{
    static void* Dialog(int size, string dde, bool init = true)
    {
        CWnd* d = (CWnd*)@new((uint)size);
        CreateWindowFor(d, 0, 0, (delegate*<CWnd*, CDataExchange*, void>)Fn(dde));
        // With init false, a test can set members before calling the dialog's own OnInitDialog.
        if (init) DialogOnInitDialog((CDialog*)d);
        return d;
    }
    /// <summary>
    /// Looks up a static non-public Module1 method by name and returns its native entry point; a
    /// wrong name fails on the null MethodInfo.
    /// </summary>
    static void* Fn(string name) => (void*)typeof(Module1).GetMethod(name, BindingFlags.Static | BindingFlags.NonPublic).MethodHandle.GetFunctionPointer();
    static Window Item(void* d, int id) => Windows[GetDlgItem(((CWnd*)d)->m_hWnd, id)];
    static bool[] On(void* d, params int[] ids) => ids.Select(id => Item(d, id).Enabled).ToArray();
    /// <summary>
    /// Reads the CString at offset at of object o as managed text.
    /// </summary>
    static string Text(void* o, int at) => new string(StringGetString((ATL.CSimpleStringT*)((int)o + at)));
    static void Pick(void* d, int at)
    {
        var item = (sbyte*)@new(2u); // list messages carry 32-bit pointers
        *item = 65;
        // Adds one item to the list box member at offset at and selects the index AddString
        // returned, so the list has a selection.
        ListBoxSetCurSel((CListBox*)((int)d + at), ListBoxAddString((CListBox*)((int)d + at), item));
    }
    static void* DeviceProps() => Dialog(sizeof(CDlgPMSVV2DeviceProperties), "DevicePropertiesDoDataExchange");
    static void* Database() => Dialog(sizeof(CDlgPreferencesDatabase), "PreferencesDatabaseDoDataExchange");
    static void* Messaging() => Dialog(sizeof(CDlgDevicePropsTextMessaging), "DevicePropsTextMessagingDoDataExchange");

    [Theory, InlineData("secret", true), InlineData("Secret", false)]
    public void PasswordOkOnlyWhenConfirmationMatches(string typed, bool ok)
    {
        var d = (CDlgPassword*)Dialog(sizeof(CDlgPassword), "PasswordDoDataExchange");
        // The password sits at offset 296. The text in 1028 is compared case-sensitively, so
        // "Secret" leaves OK, control 1, disabled.
        CStringSet((byte*)d + 296, "secret");
        Item(d, 1028).Text = typed;
        PasswordUpdateOkButton(d);
        Assert.Equal(ok, Item(d, 1).Enabled);
    }

    [Theory, InlineData(0, "a@x"), InlineData(1, "own")]
    public void AddressCopiedUnlessChecked(int check, string expected)
    {
        var d = (CDlgPMSVV2DeviceProperties*)DeviceProps();
        int[] copies = { 1021, 1022, 1031, 1033 };
        Item(d, 1020).Text = "a@x";
        foreach (int id in copies) Item(d, id).Text = "own";
        Item(d, 1000).Check = check;
        // With 1000 unchecked, 1020's "a@x" is copied into the four address fields; with it
        // checked, they keep "own".
        DevicePropertiesSyncAddresses(d);
        Assert.All(copies, id => Assert.Equal(expected, Item(d, id).Text));
    }

    [Fact]
    public void RadiosListButtonsAndIcons()
    {
        var d = (CDlgPMSVV2DeviceProperties*)DeviceProps();
        var p = (CDlgServiceProviderProperties*)Dialog(sizeof(CDlgServiceProviderProperties), "ServiceProviderPropertiesDoDataExchange");
        DevicePropertiesOnRadio3(d);
        bool third = Item(d, 1019).Enabled;
        DevicePropertiesOnRadio1(d);
        // Radio 3 enables edit 1019, and radios 1 and 2 each disable it again.
        Assert.Equal((true, false), (third, Item(d, 1019).Enabled));
        DevicePropertiesOnRadio3(d);
        DevicePropertiesOnRadio2(d);
        Assert.False(Item(d, 1019).Enabled);
        // The increment picks an item in each list after the first pass, so pass 0 runs with no
        // selection and pass 1 with one.
        for (int pass = 0; pass < 2; pass++, Pick(d, 1004), Pick(p, 124))
        {
            DevicePropertiesUpdateProviderButton(d);
            ServiceProviderPropertiesUpdateEditButton(p);
            // Buttons 1030 follow the selection: disabled on pass 0, enabled on pass 1.
            Assert.Equal((pass == 1, pass == 1), (Item(d, 1030).Enabled, Item(p, 1030).Enabled));
        }
        int[] at = { (int)d + 1088, (int)d + 1092, (int)p + 292, (int)p + 296 };
        // Four icon slots, two per dialog, each get a loaded icon; OnDestroy must take every one
        // of them out of Icons.
        foreach (int a in at) *(int*)a = (int)LoadIconA(0, 1);
        DevicePropertiesOnDestroy(d);
        ServiceProviderPropertiesOnDestroy(p);
        Assert.DoesNotContain(Icons, h => at.Any(a => *(int*)a == h));
    }

    [Theory] // radio: source 0 (1031 checked) or none, which leaves the controls; source 1 needs
    [InlineData(0, 1, true, false)] // radio 1032, a text field where the group stand-in ends
    [InlineData(1, 0, false, true)]
    public void DatabaseChecksSourceAndApply(int check, int radio, bool first, bool second)
    {
        var d = (CDlgPreferencesDatabase*)Database();
        (Item(d, 1033).Check, Item(d, 1034).Check, Item(d, 1031).Check, Item(d, 1027).Enabled) = (check, check, radio, false);
        PreferencesDatabaseOnPrimaryCheck(d);
        PreferencesDatabaseOnSecondaryCheck(d);
        // With the checks on, fields 1037, 1029, 1038 and 1030 are all enabled; with them off, all
        // are disabled.
        Assert.All(On(d, 1037, 1029, 1038, 1030), e => Assert.Equal(check == 1, e));
        PreferencesDatabaseOnSourceRadio(d);
        Assert.Equal(new[] { first, second }, On(d, 1027, 1078));
        Item(d, 1025).Text = "db";
        // Apply returns 1, copies edit 1025's text into the CString at 268 and marks the page
        // modified.
        Assert.Equal((1, "db", true), (PreferencesDatabaseOnApply(d), Text(d, 268), IsModified(d)));
    }

    [Theory, InlineData(0, 1157, true), InlineData(1, 1154, false), InlineData(2, 1155, true)]
    public void ProtocolPreselectedByMode(int mode, int chosen, bool tapOn)
    {
        var d = (CDlgSelectProtocol*)Dialog(sizeof(CDlgSelectProtocol), "SelectProtocolDoDataExchange", false);
        (*(int*)((int)d + 624), *(int*)((int)d + 620)) = (mode, 1);
        Assert.Equal(1, SelectProtocolOnInitDialog(d));
        // Mode 1 checks radio 1154 alone and disables 1157; mode 0 checks 1157 and mode 2 checks
        // 1155, and both leave 1157 enabled.
        Assert.Equal(new[] { chosen }, Enumerable.Range(1154, 6).Where(id => Item(d, id).Check == 1));
        Assert.Equal(tapOn, Item(d, 1157).Enabled);
    }

    [Theory, InlineData(0), InlineData(1)]
    public void SnppAndTapFieldFollowsCheck(int check)
    {
        var s = (CDlgSNPPProps*)Dialog(sizeof(CDlgSNPPProps), "SnppPropsDoDataExchange", false);
        var t = (CDlgTAPProps*)Dialog(sizeof(CDlgTAPProps), "TapPropsDoDataExchange", false);
        (*(int*)((int)s + 128), *(int*)((int)t + 132)) = (check, check);
        SnppPropsOnInitDialog(s);
        TapPropsOnInitDialog(t);
        Assert.Equal((check == 1, check == 1), (Item(s, 1015).Enabled, Item(t, 1024).Enabled));
    }

    [Theory, InlineData(0), InlineData(1)]
    public void MessagingSelectionAndOptions(int on)
    {
        var d = (CDlgDevicePropsTextMessaging*)Messaging();
        // With on, the list at 1696 gets a selection and option check 1035 is set, so the six
        // controls enable; otherwise they stay disabled, and either way the page is marked
        // modified.
        if (on == 1) Pick(d, 1696);
        Item(d, 1035).Check = on;
        DevicePropsTextMessagingOnListSelChange(d);
        DevicePropsTextMessagingOnOptionsCheck(d);
        Assert.All(On(d, 1030, 1055, 1056, 1036, 1037, 1038), e => Assert.Equal(on == 1, e));
        Assert.True(IsModified(d));
    }

    [Fact]
    public void AddServerFocusesTheName()
    {
        var d = (CDlgAddServer*)Dialog(sizeof(CDlgAddServer), "AddServerDoDataExchange", false);
        // OnInitDialog returns 0 after moving focus to the name edit 1028, the Windows rule for a
        // dialog handler that sets focus itself.
        Assert.Equal((0, Item(d, 1028).Handle), (AddServerOnInitDialog(d), FocusWindow));
    }

    // A page with its device: each control typed "v<id>" and checked, then the page's handler.
    static CDevice* Saved(void* d, string handler, params int[] ids)
    {
        CDevice* device = Device_Construct((CDevice*)@new((uint)sizeof(CDevice)));
        *(int*)((int)d + 136) = (int)device;
        foreach (int id in ids) (Item(d, id).Text, Item(d, id).Check) = ("v" + id, 1);
        ((delegate*<void*, void>)Fn(handler))(d);
        return device;
    }
    /// <summary>
    /// Reads n CStrings from consecutive 4-byte slots of the device, starting at offset at.
    /// </summary>
    static string[] Strings(CDevice* device, int at, int n) => Enumerable.Range(0, n).Select(i => Text(device, at + 4 * i)).ToArray();

    [Theory] // Address, General, Organization (control 1074 to +172), Telephones: OK saves, edits mark modified
    [InlineData(24, "DevicePropsAddressDoDataExchange", "DevicePropsAddressOnOK", "DevicePropsAddressOnEditChange", 1060, 1061, 1062, 1065, 1063)]
    [InlineData(44, "DevicePropsGeneralDoDataExchange", "DevicePropsGeneralOnOK", "DevicePropsGeneralOnEditChange", 1028, 1029, 1034, 1001, 1036, 1038, 1039, 1040, 1042, 1030)]
    [InlineData(160, "DevicePropsOrganizationDoDataExchange", "DevicePropsOrganizationOnOK", "DevicePropsOrganizationOnEditChange", 1071, 1072, 1073, 1074)]
    [InlineData(136, "DevicePropsTelephonesDoDataExchange", "DevicePropsTelephonesOnOK", "DevicePropsTelephonesOnEditChange", 1003, 1066, 1067, 1068, 1069, 1070)]
    public void PagesSaveIntoTheirDevice(int at, string dde, string ok, string edit, params int[] ids)
    {
        void* d = Dialog(sizeof(CDlgDevicePropsAddress), dde); // the largest of the four pages
        // Each control's "v<id>" must land in its slot in the order given: Address writes 1060 to
        // offset 24, 1061 to 28, and so on to 1063 at 40.
        Assert.Equal(ids.Select(id => "v" + id), Strings(Saved(d, ok, ids), at, ids.Length));
        ((delegate*<void*, void>)Fn(edit))(d);
        // After the edit-change handler, the page must be marked modified.
        Assert.True(IsModified(d));
    }

    [Fact]
    public void ApplySavesAndMessagingPageSaves()
    {
        var o = (CDlgDevicePropsOrganization*)Dialog(sizeof(CDlgDevicePropsOrganization), "DevicePropsOrganizationDoDataExchange");
        CDevice* device = Saved(o, "DevicePropsOrganizationOnOK");
        Item(o, 1074).Text = "applied";
        // On leaving the page, KillActive returns 1 and saves 1074's new text into the device at
        // 172.
        Assert.Equal((1, "applied"), (DevicePropsOrganizationOnKillActive(o), Text(device, 172)));
        int[] texts = { 1007, 1008, 1009, 1011, 1012, 1010, 1104, 1021, 1020, 1022, 1031, 1033, 1024, 1023, 1026, 1032, 1034, 1013 };
        int[] ints = { 1148, 1035, 1036, 1037, 1038, 1044, 1006, 1146, 1000, 1028 }; // 1028: radio, index 0
        var m = (CDlgDevicePropsTextMessaging*)Messaging();
        device = Saved(m, "DevicePropsTextMessagingOnOK", texts.Concat(ints).ToArray());
        Assert.Equal(texts.Select(id => "v" + id), Strings(device, 176, 18));
        // Eighteen texts go to the string slots from 176 to 244, and ten ints to offsets 84 to
        // 120. Each checked control gives 1, while radio 1028, checked and first in its group,
        // gives index 0.
        Assert.Equal(new[] { 1, 1, 1, 1, 1, 1, 1, 1, 1, 0 }, Enumerable.Range(0, 10).Select(i => *(int*)((int)device + 84 + 4 * i)));
        DevicePropsTextMessagingOnEditChange(m);
        Assert.True(IsModified(m));
    }
}
