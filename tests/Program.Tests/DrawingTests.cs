/*
 * Exercises the drawing, font, bitmap, icon, menu and progress wrappers by reading and writing
 * native objects at raw byte offsets. New allocates a native object of the type's size, Ansi
 * yields the character pointer a native string holds, and At reads the int at an offset, which is
 * how handles at +4 and structure fields are checked. Each test drives the wrappers, then compares
 * their return values with the records kept in DeviceContexts, Windows and ImageLists.
 */
using System;
using Xunit;

public unsafe class DrawingTests
{
    static T* New<T>() where T : unmanaged => (T*)Module1.@new((uint)sizeof(T));

    /// <summary>
    /// A one-int slot serves as the string object; CStringSet stores the character pointer there,
    /// and that pointer is returned.
    /// </summary>
    static sbyte* Ansi(string s)
    {
        int* text = New<int>();
        Module1.CStringSet(text, s);
        return (sbyte*)*text;
    }

    static int At(void* p, int offset) => *(int*)((byte*)p + offset);

    [Theory] // output calls take the DC at +4, attribute queries the one at +8
    [InlineData(true)]
    [InlineData(false)]
    public void EachCallTakesItsOwnDCHandle(bool outputOnly)
    {
        CDC* dc = New<CDC>();
        Assert.Equal(1, Module1.CreateCompatibleMemoryDC(dc, null));
        // CreateCompatibleMemoryDC puts the same handle h in both slots; the test then zeroes +8
        // when outputOnly and +4 otherwise, leaving h only in the other slot.
        int h = At(dc, 4);
        Assert.Equal(h, At(dc, 8));
        *(int*)((byte*)dc + (outputOnly ? 8 : 4)) = 0;
        _DOCINFOA* doc = New<_DOCINFOA>();
        *(int*)((byte*)doc + 4) = (int)Ansi("report");
        // The non-short-circuit & makes all five printing calls run even after one fails, so the
        // printer record checked at the end reflects every call.
        bool printed = Module1.StartDocument(dc, doc) > 0 & Module1.StartPrinterPage(dc) > 0 & Module1.EndPrinterPage(dc) > 0
            & Module1.EndDocument(dc) > 0 & Module1.EscapeDevice(dc, 4097, 0, null, null) > 0;
        Assert.Equal((outputOnly, outputOnly ? 1 : 0), (printed, Module1.BlitBitmap(dc, 0, 0, 8, 8, dc, 0, 0, 0xCC0020)));
        // The expected colour, 0xFFFFFF or 0xFFFFFFFF, depends only on which slot kept h.
        Assert.Equal(outputOnly ? 0xFFFFFFu : 0xFFFFFFFFu, Module1.GetPixelColor(dc, 1, 1));
        Assert.Equal(outputOnly ? 0 : 96, Module1.GetDCDeviceCaps(dc, 88));
        Assert.Equal(outputOnly ? 0 : 1, Module1.GetDCTextMetricsCopy(dc, New<tagTEXTMETRICA>()));
        DeviceContext printer = Module1.DeviceContexts[h];
        // With h kept at +4, its record shows the document "report", one page, no open document
        // after EndDocument and 4097 as the last escape; otherwise nothing was recorded.
        Assert.Equal(outputOnly ? ("report", 1, 0, 4097) : (null, 0, 0, 0), (printer.DocumentName, printer.Pages, printer.Document, printer.LastEscape));
    }

    [Fact]
    public void RectSizeProgressAndTime()
    {
        CRect* rect = New<CRect>();
        // Corners 10,20 to 110,70 give width 110-10=100 and height 70-20=50.
        Module1.AssignRect(rect, 10, 20, 110, 70);
        Assert.Equal((100, 50), (Module1.GetRectWidth(rect), Module1.GetRectHeight(rect)));
        // Reversed corners 5,5 to 1,8 give -4 and 3, so the sizes are not normalised.
        Module1.SetRectCorners(rect, 5, 5, 1, 8);
        Assert.Equal((-4, 3), (Module1.GetRectWidth(rect), Module1.GetRectHeight(rect)));
        // The low word 0xFFFE reads as signed -2 and the high word 0x0010 as 16.
        CSize* size = Module1.SizeFromDword(New<CSize>(), 0x0010FFFEu);
        Assert.Equal((-2, 16), (At(size, 0), At(size, 4)));

        CProgressCtrl* bar = New<CProgressCtrl>();
        Window window = Module1.Windows[Module1.CreateWindowFor((CWnd*)bar, 0, 0, null)];
        Module1.SetProgressRange(bar, -5, 300);
        Assert.Equal((-5, 300), (window.RangeLow, window.RangeHigh));
        // SetProgressPosition returns the previous position: 0 at first, then the 40 just set.
        Assert.Equal((0, 40), (Module1.SetProgressPosition(bar, 40), Module1.SetProgressPosition(bar, 60)));

        long before = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        // The time is read as a 64-bit count of Unix seconds at offset 0 and must fall between the
        // two clock readings.
        Assert.InRange(*(long*)Module1.SetToCurrentTime(New<ATL.CTime>()), before, DateTimeOffset.UtcNow.ToUnixTimeSeconds());
    }

    [Fact]
    public void FontsBitmapsIconsMenusAndImageLists()
    {
        CFont* font = New<CFont>(), copy = New<CFont>();
        tagLOGFONTA* logFont = New<tagLOGFONTA>(), copied = New<tagLOGFONTA>();
        Assert.Equal(1, Module1.CreateFont(font, -12, 0, 0, 0, 700, 1, 0, 0, 0, 0, 0, 0, 0, Ansi("Tahoma")));
        // GetFontObject returns 60, the size of the logical font it fills, and CreateFontIndirect
        // builds copy from that structure.
        Assert.Equal((60, 1), (Module1.GetFontObject(font, logFont), Module1.CreateFontIndirect(copy, logFont)));
        Assert.Equal(60, Module1.GdiObject_GetObjectInfo((CGdiObject*)copy, 60, copied));
        // In the copied logical font the height sits at offset 0, the weight at 16, the italic
        // flag byte at 20 and the face name at 28.
        Assert.Equal((-12, 700, 1, "Tahoma"), (At(copied, 0), At(copied, 16), (int)((byte*)copied)[20], new string((sbyte*)copied + 28)));
        Assert.Equal(At(copy, 4), At(Module1.FromFontHandle((HFONT__*)At(copy, 4)), 4));

        CDC* dc = Module1.GetWindowDC((CWnd*)New<CWnd>()); // a window of none: the screen's DC
        CBitmap* first = New<CBitmap>(), second = New<CBitmap>();
        Module1.Bitmap_LoadBitmap(first, 130);
        Module1.Bitmap_LoadBitmap(second, 131);
        Module1.DC_SelectBitmap(dc, first);
        // Selecting the second bitmap returns an object holding the first one's handle, and the DC
        // record then holds the second's.
        Assert.Equal(At(first, 4), At(Module1.DC_SelectBitmap(dc, second), 4));
        Assert.Equal(At(second, 4), Module1.DeviceContexts[At(dc, 4)].Bitmap);

        CWnd* frame = New<CWnd>();
        Window window = Module1.Windows[Module1.CreateWindowFor(frame, 0, 0, null)];
        HICON__* big = Module1.WinAppLoadIcon(null, 128), other = Module1.WinAppLoadIcon(null, 129);
        // SetWindowIcon returns the icon it replaces: null the first time, then big.
        Assert.True(Module1.SetWindowIcon(frame, big, 1) == null && Module1.SetWindowIcon(frame, other, 1) == big);
        CImageList* images = New<CImageList>();
        *(int*)((byte*)images + 4) = 77;
        // The adds return indices 0 and 1, and with flag 1 the window's big icon became other
        // while the small one stayed 0.
        Assert.Equal((0, 1, (int)other, 0), (Module1.ImageListAdd(images, big), Module1.ImageListAdd(images, other), window.BigIcon, window.SmallIcon));
        Assert.Equal(new[] { (int)big, (int)other }, Module1.ImageLists[77]);

        CMenu* menu = New<CMenu>();
        Assert.Equal(1, Module1.MenuLoadMenu(menu, 128));
        CMenu* popup = Module1.MenuGetSubMenu(menu, 0);
        // Asking twice for submenu 0 yields the same object, whose handle differs from the menu's.
        Assert.True(popup == Module1.MenuGetSubMenu(menu, 0) && At(popup, 4) != At(menu, 4));
        // MenuEnableMenuItem returns the item's previous state, so disabling then enabling gives 0
        // then 1.
        Assert.Equal((0u, 1u), (Module1.MenuEnableMenuItem(popup, 32771, 1), Module1.MenuEnableMenuItem(popup, 32771, 0)));
    }
}
