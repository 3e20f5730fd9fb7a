using System.Collections.Generic;
using ATL;

// The program's own window-side members: message maps,
// statics, the property pages' saves and the splash screen's hide and draw.
internal static unsafe partial class Module1
{
    // The main frame's window handle; commands and close are posted to it.
    internal static int g_hMainWindow;

    // The state of the coloured check box clicked last, spread to boxes dragged over.
    internal static int m_ccbGlobalState;

    // The registered message ids and the names they are registered under. The names are data this
    // program does not hold: the storage stays empty (null) until something fills it.
    internal static uint CustomMessageA;
    internal static uint CustomMessageB;
    internal static uint CustomMessageC;
    internal static sbyte* CustomMessageNameA;
    internal static sbyte* CustomMessageNameB;
    internal static sbyte* CustomMessageNameC;

    private static readonly Dictionary<string, int> messageMaps = new Dictionary<string, int>();

    /// <summary>
    /// A class's message map in its plainest form, made once: the AFX_MSGMAP (no base map, its
    /// entries at +4) followed by its only entry, the zeroed end-of-map entry (24 bytes).
    /// </summary>
    private static AFX_MSGMAP* MessageMap(string owner)
    {
        if (!messageMaps.TryGetValue(owner, out int map))
        {
            map = (int)@new(32u);
            *(int*)(map + 4) = map + 8;
            messageMaps[owner] = map;
        }
        return (AFX_MSGMAP*)map;
    }

    internal static AFX_MSGMAP* ChildViewGetThisMessageMap() => MessageMap(nameof(ChildViewGetThisMessageMap));
    internal static AFX_MSGMAP* ColoredCheckBoxGetThisMessageMap() => MessageMap(nameof(ColoredCheckBoxGetThisMessageMap));
    internal static AFX_MSGMAP* CtrlFindGetThisMessageMap() => MessageMap(nameof(CtrlFindGetThisMessageMap));
    internal static AFX_MSGMAP* AboutBoxGetThisMessageMap() => MessageMap(nameof(AboutBoxGetThisMessageMap));
    internal static AFX_MSGMAP* AddServerGetThisMessageMap() => MessageMap(nameof(AddServerGetThisMessageMap));
    internal static AFX_MSGMAP* CcPropertiesGetThisMessageMap() => MessageMap(nameof(CcPropertiesGetThisMessageMap));
    internal static AFX_MSGMAP* DevicePropsGetThisMessageMap() => MessageMap(nameof(DevicePropsGetThisMessageMap));
    internal static AFX_MSGMAP* DevicePropsAddressGetThisMessageMap() => MessageMap(nameof(DevicePropsAddressGetThisMessageMap));
    internal static AFX_MSGMAP* DevicePropsGeneralGetThisMessageMap() => MessageMap(nameof(DevicePropsGeneralGetThisMessageMap));
    internal static AFX_MSGMAP* DevicePropsOrganizationGetThisMessageMap() => MessageMap(nameof(DevicePropsOrganizationGetThisMessageMap));
    internal static AFX_MSGMAP* DevicePropsTelephonesGetThisMessageMap() => MessageMap(nameof(DevicePropsTelephonesGetThisMessageMap));
    internal static AFX_MSGMAP* DevicePropsTextMessagingGetThisMessageMap() => MessageMap(nameof(DevicePropsTextMessagingGetThisMessageMap));
    internal static AFX_MSGMAP* DtmfPropsGetThisMessageMap() => MessageMap(nameof(DtmfPropsGetThisMessageMap));
    internal static AFX_MSGMAP* FieldChooserGetThisMessageMap() => MessageMap(nameof(FieldChooserGetThisMessageMap));
    internal static AFX_MSGMAP* GroupMembershipGetThisMessageMap() => MessageMap(nameof(GroupMembershipGetThisMessageMap));
    internal static AFX_MSGMAP* GroupPropertiesGetThisMessageMap() => MessageMap(nameof(GroupPropertiesGetThisMessageMap));
    internal static AFX_MSGMAP* PasswordGetThisMessageMap() => MessageMap(nameof(PasswordGetThisMessageMap));
    internal static AFX_MSGMAP* DevicePropertiesGetThisMessageMap() => MessageMap(nameof(DevicePropertiesGetThisMessageMap));
    internal static AFX_MSGMAP* PreferencesGetThisMessageMap() => MessageMap(nameof(PreferencesGetThisMessageMap));
    internal static AFX_MSGMAP* PreferencesDatabaseGetThisMessageMap() => MessageMap(nameof(PreferencesDatabaseGetThisMessageMap));
    internal static AFX_MSGMAP* PreferencesOptionsGetThisMessageMap() => MessageMap(nameof(PreferencesOptionsGetThisMessageMap));
    internal static AFX_MSGMAP* SelectProtocolGetThisMessageMap() => MessageMap(nameof(SelectProtocolGetThisMessageMap));
    internal static AFX_MSGMAP* ServiceProviderPropertiesGetThisMessageMap() => MessageMap(nameof(ServiceProviderPropertiesGetThisMessageMap));
    internal static AFX_MSGMAP* SmppPropsGetThisMessageMap() => MessageMap(nameof(SmppPropsGetThisMessageMap));
    internal static AFX_MSGMAP* SmtpPropsGetThisMessageMap() => MessageMap(nameof(SmtpPropsGetThisMessageMap));
    internal static AFX_MSGMAP* SnppPropsGetThisMessageMap() => MessageMap(nameof(SnppPropsGetThisMessageMap));
    internal static AFX_MSGMAP* TapPropsGetThisMessageMap() => MessageMap(nameof(TapPropsGetThisMessageMap));
    internal static AFX_MSGMAP* ValidatePasswordGetThisMessageMap() => MessageMap(nameof(ValidatePasswordGetThisMessageMap));
    internal static AFX_MSGMAP* ViewDevicesGetThisMessageMap() => MessageMap(nameof(ViewDevicesGetThisMessageMap));
    internal static AFX_MSGMAP* WctpPropsGetThisMessageMap() => MessageMap(nameof(WctpPropsGetThisMessageMap));
    internal static AFX_MSGMAP* MainFrameGetThisMessageMap() => MessageMap(nameof(MainFrameGetThisMessageMap));
    internal static AFX_MSGMAP* PageMasterAppGetThisMessageMap() => MessageMap(nameof(PageMasterAppGetThisMessageMap));
    internal static AFX_MSGMAP* SplashScreenExGetThisMessageMap() => MessageMap(nameof(SplashScreenExGetThisMessageMap));

    // The pages save into their device (held at the page's +136) at the offsets src/Data.cs lays
    // out: Address +24..+40, General +44..+80, Text Messaging ints +84..+120 and strings +176..+244.

    /// <summary>
    /// Saves the Address page: the five strings that DevicePropsAddressDoDataExchange binds go to the device at +24..+40.
    /// </summary>
    internal static void DevicePropsAddressSaveToDevice(CDlgDevicePropsAddress* @this)
    {
        WndUpdateData((CWnd*)@this, 1);
        StringAssign(*(int*)((int)@this + 136) + 24, (CStringT*)((int)@this + 140));
        StringAssign(*(int*)((int)@this + 136) + 28, (CStringT*)((int)@this + 144));
        StringAssign(*(int*)((int)@this + 136) + 32, (CStringT*)((int)@this + 148));
        StringAssign(*(int*)((int)@this + 136) + 36, (CStringT*)((int)@this + 152));
        StringAssign(*(int*)((int)@this + 136) + 40, (CStringT*)((int)@this + 156));
    }

    /// <summary>
    /// Saves the General page: the ten strings that DevicePropsGeneralDoDataExchange binds (+140..+176) go to the device at
    /// +44..+80 in the same order.
    /// </summary>
    internal static void DevicePropsGeneralSaveToDevice(CDlgDevicePropsGeneral* @this)
    {
        WndUpdateData((CWnd*)@this, 1);
        for (int i = 0; i < 10; i++)
        {
            StringAssign(*(int*)((int)@this + 136) + 44 + i * 4, (CStringT*)((int)@this + 140 + i * 4));
        }
    }

    /// <summary>
    /// Saves the Text Messaging page: the ten ints (checks and radio) that DevicePropsTextMessagingDoDataExchange binds go to the
    /// device at +84..+120 and its eighteen strings to +176..+244, each set in page order.
    /// </summary>
    internal static void DevicePropsTextMessagingSaveToDevice(CDlgDevicePropsTextMessaging* @this)
    {
        WndUpdateData((CWnd*)@this, 1);
        int device = *(int*)((int)@this + 136);
        int[] ints = { 940, 944, 948, 952, 956, 1216, 1220, 1308, 1396, 1440 };
        for (int i = 0; i < ints.Length; i++)
        {
            *(int*)(device + 84 + i * 4) = *(int*)((int)@this + ints[i]);
        }
        int[] strings = { 916, 920, 924, 928, 932, 936, 1212, 1400, 1404, 1408, 1412, 1416, 1420, 1424, 1428, 1432, 1436, 6320 };
        for (int i = 0; i < strings.Length; i++)
        {
            StringAssign(device + 176 + i * 4, (CStringT*)((int)@this + strings[i]));
        }
    }

    /// <summary>
    /// Hides the splash window.
    /// </summary>
    internal static void SplashScreenExHide(CSplashScreenEx* @this)
    {
        ShowWindow(*(int*)((int)@this + 32), 0);
    }

    /// <summary>
    /// Draws the splash text (+120) in its colour (+160) and format (+156) into its text rectangle
    /// (+140, the 16 bytes before the format) on the DC's output handle (+4).
    /// </summary>
    internal static void SplashScreenExDrawWindow(CSplashScreenEx* @this, CDC* pDC)
    {
        SetTextColor(*(int*)((int)pDC + 4), (uint)*(int*)((int)@this + 160));
        DrawTextA(*(int*)((int)pDC + 4), StringGetString((CSimpleStringT*)((int)@this + 120)), -1, (tagRECT*)((int)@this + 140), (uint)*(int*)((int)@this + 156));
    }
}
