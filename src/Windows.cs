using System.Collections.Generic;
using ATL;

// The program's own window-side members that the fragment calls but does not hold: message maps,
// statics, the property pages' saves and the splash screen's hide and draw.
internal static unsafe partial class Module1
{
    // The main frame's window handle; commands and close are posted to it.
    internal static int g_hMainWindow;

    // The state of the coloured check box clicked last, spread to boxes dragged over.
    internal static int m_ccbGlobalState;

    // The registered message ids and the names they are registered under. The names are data the
    // fragment does not show: the storage stays empty (null) until something fills it.
    internal static uint eas;
    internal static uint eao;
    internal static uint eau;
    internal static sbyte* ecb;
    internal static sbyte* ebg;
    internal static sbyte* ebe;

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

    internal static AFX_MSGMAP* eec() => MessageMap(nameof(eec));
    internal static AFX_MSGMAP* eew() => MessageMap(nameof(eew));
    internal static AFX_MSGMAP* egf() => MessageMap(nameof(egf));
    internal static AFX_MSGMAP* eoa() => MessageMap(nameof(eoa));
    internal static AFX_MSGMAP* eou() => MessageMap(nameof(eou));
    internal static AFX_MSGMAP* epf() => MessageMap(nameof(epf));
    internal static AFX_MSGMAP* epz() => MessageMap(nameof(epz));
    internal static AFX_MSGMAP* eqi() => MessageMap(nameof(eqi));
    internal static AFX_MSGMAP* erg() => MessageMap(nameof(erg));
    internal static AFX_MSGMAP* eru() => MessageMap(nameof(eru));
    internal static AFX_MSGMAP* esm() => MessageMap(nameof(esm));
    internal static AFX_MSGMAP* eta() => MessageMap(nameof(eta));
    internal static AFX_MSGMAP* euz() => MessageMap(nameof(euz));
    internal static AFX_MSGMAP* evm() => MessageMap(nameof(evm));
    internal static AFX_MSGMAP* evy() => MessageMap(nameof(evy));
    internal static AFX_MSGMAP* ewk() => MessageMap(nameof(ewk));
    internal static AFX_MSGMAP* ewx() => MessageMap(nameof(ewx));
    internal static AFX_MSGMAP* exj() => MessageMap(nameof(exj));
    internal static AFX_MSGMAP* eym() => MessageMap(nameof(eym));
    internal static AFX_MSGMAP* eyv() => MessageMap(nameof(eyv));
    internal static AFX_MSGMAP* ezp() => MessageMap(nameof(ezp));
    internal static AFX_MSGMAP* fae() => MessageMap(nameof(fae));
    internal static AFX_MSGMAP* fap() => MessageMap(nameof(fap));
    internal static AFX_MSGMAP* fbk() => MessageMap(nameof(fbk));
    internal static AFX_MSGMAP* fbt() => MessageMap(nameof(fbt));
    internal static AFX_MSGMAP* fcc() => MessageMap(nameof(fcc));
    internal static AFX_MSGMAP* fck() => MessageMap(nameof(fck));
    internal static AFX_MSGMAP* fcv() => MessageMap(nameof(fcv));
    internal static AFX_MSGMAP* fdg() => MessageMap(nameof(fdg));
    internal static AFX_MSGMAP* fer() => MessageMap(nameof(fer));
    internal static AFX_MSGMAP* fgw() => MessageMap(nameof(fgw));
    internal static AFX_MSGMAP* fjy() => MessageMap(nameof(fjy));
    internal static AFX_MSGMAP* fqa() => MessageMap(nameof(fqa));

    // The pages save into their device (held at the page's +136) at the offsets src/Data.cs lays
    // out: Address +24..+40, General +44..+80, Text Messaging ints +84..+120 and strings +176..+244.

    /// <summary>
    /// Saves the Address page: the five strings that eqg binds go to the device at +24..+40.
    /// </summary>
    internal static void eqk(CDlgDevicePropsAddress* b)
    {
        gda((CWnd*)b, 1);
        fzy((int)(*(int*)((int)b + 136)) + 24, (ck*)((int)b + 140));
        fzy((int)(*(int*)((int)b + 136)) + 28, (ck*)((int)b + 144));
        fzy((int)(*(int*)((int)b + 136)) + 32, (ck*)((int)b + 148));
        fzy((int)(*(int*)((int)b + 136)) + 36, (ck*)((int)b + 152));
        fzy((int)(*(int*)((int)b + 136)) + 40, (ck*)((int)b + 156));
    }

    /// <summary>
    /// Saves the General page: the ten strings that ere binds (+140..+176) go to the device at
    /// +44..+80 in the same order.
    /// </summary>
    internal static void erh(CDlgDevicePropsGeneral* b)
    {
        gda((CWnd*)b, 1);
        for (int i = 0; i < 10; i++)
        {
            fzy((int)(*(int*)((int)b + 136)) + 44 + i * 4, (ck*)((int)b + 140 + i * 4));
        }
    }

    /// <summary>
    /// Saves the Text Messaging page: the ten ints (checks and radio) that esy binds go to the
    /// device at +84..+120 and its eighteen strings to +176..+244, each set in page order.
    /// </summary>
    internal static void etc(CDlgDevicePropsTextMessaging* b)
    {
        gda((CWnd*)b, 1);
        int device = *(int*)((int)b + 136);
        int[] ints = { 940, 944, 948, 952, 956, 1216, 1220, 1308, 1396, 1440 };
        for (int i = 0; i < ints.Length; i++)
        {
            *(int*)(device + 84 + i * 4) = *(int*)((int)b + ints[i]);
        }
        int[] strings = { 916, 920, 924, 928, 932, 936, 1212, 1400, 1404, 1408, 1412, 1416, 1420, 1424, 1428, 1432, 1436, 6320 };
        for (int i = 0; i < strings.Length; i++)
        {
            fzy(device + 176 + i * 4, (ck*)((int)b + strings[i]));
        }
    }

    /// <summary>
    /// Hides the splash window.
    /// </summary>
    internal static void fpw(CSplashScreenEx* b)
    {
        ShowWindow(*(int*)((int)b + 32), 0);
    }

    /// <summary>
    /// Draws the splash text (+120) in its colour (+160) and format (+156) into its text rectangle
    /// (+140, the 16 bytes before the format) on the DC's output handle (+4).
    /// </summary>
    internal static void fpy(CSplashScreenEx* b, CDC* pDC)
    {
        SetTextColor(*(int*)((int)pDC + 4), (uint)*(int*)((int)b + 160));
        DrawTextA(*(int*)((int)pDC + 4), fvi((cj*)((int)b + 120)), -1, (tagRECT*)((int)b + 140), (uint)*(int*)((int)b + 156));
    }
}
