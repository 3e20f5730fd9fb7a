/*
 * Tests the splash screen and coloured check box handlers against the window records in Windows.
 * Windowed allocates a block, makes it a window and shows it, and Win finds its record by m_hWnd
 * so that redraw counts, visibility and timers can be read. m_ccbGlobalState is shared by every
 * check box, so the drag test depends on the order of its handler calls.
 */
using System.Linq;
using Xunit;
using static Module1;

// The splash screen and the coloured check boxes.
public unsafe class SplashAndCheckBoxTests
{
    static CWnd* Windowed(int size)
    {
        CWnd* w = (CWnd*)@new((uint)size);
        ShowWindow(CreateWindowFor(w, 0, 0, null), 5);
        return w;
    }
    static Window Win(void* w) => Windows[((CWnd*)w)->m_hWnd];

    [Fact]
    public void TextAndColourRepaintAtOnceFormatOnNextPaint()
    {
        var splash = (CSplashScreenEx*)Windowed(sizeof(CSplashScreenEx));
        var text = (sbyte*)@new(2u);
        *text = 65;
        SetSplashText(splash, text);
        SetSplashTextColor(splash, 255u);
        SetSplashTextFormat(splash, 37u);
        // Text and colour each redraw once and the format does not, making two.
        Assert.Equal(2, Win(splash).Redraws);
        int hdc = GetDC(((CWnd*)splash)->m_hWnd);
        // The first text byte, 65, is 'A'; the paint copies text, colour and format into the DC
        // record.
        Assert.Equal(1, OnDrawSplash(splash, (uint)hdc, 0));
        DeviceContext dc = DeviceContexts[hdc];
        Assert.Equal(("A", 255u, 37u), (dc.Text, dc.TextColor, dc.TextFormat));
    }

    /// <summary>
    /// Style 32 with message 256 or 513 swallows the message and hides the splash; 512, or any
    /// message without style 32, passes through and leaves it visible.
    /// </summary>
    [Theory, InlineData(32, 256, 1), InlineData(32, 513, 1), InlineData(32, 512, 0), InlineData(0, 256, 0)]
    public void PressHidesAndIsSwallowedOnlyWithHideOnClick(int style, int message, int swallowed)
    {
        var splash = (CSplashScreenEx*)Windowed(sizeof(CSplashScreenEx));
        *(int*)((int)splash + 112) = style;
        var msg = (tagMSG*)@new((uint)sizeof(tagMSG));
        *(int*)((int)msg + 4) = message;
        Assert.Equal((swallowed, swallowed == 0), (PreTranslateSplashMessage(splash, msg), Win(splash).Visible));
    }

    [Fact]
    public void TimerKillsTimerZeroAndHides()
    {
        var splash = (CSplashScreenEx*)Windowed(sizeof(CSplashScreenEx));
        // With timers 0 and 5, the handler called for 5 removes timer 0, leaves only 5 and hides
        // the window.
        Win(splash).Timers.AddRange(new[] { 0u, 5u });
        OnSplashTimer(splash, 5u);
        Assert.Equal((5u, 1, false), (Win(splash).Timers[0], Win(splash).Timers.Count, Win(splash).Visible));
    }

    [Fact]
    public void ClickTogglesDragSpreadsWithLeftButtonSetCheckRedrawsOnChange()
    {
        CColoredCheckBox* box = (CColoredCheckBox*)Windowed(88), over = (CColoredCheckBox*)Windowed(88), passed = (CColoredCheckBox*)Windowed(88);
        // Clicking toggles box to 1 and sets the shared state to 1; a move with button flag 1
        // copies it onto over, while flag 0 leaves passed unchanged.
        ColoredCheckBox_OnLButtonDown(box, 1u, default);
        Assert.Equal((1, 1), (box->m_nCheckState, m_ccbGlobalState));
        ColoredCheckBox_OnMouseMove(over, 1u, default);
        ColoredCheckBox_OnMouseMove(passed, 0u, default);
        Assert.Equal((1, 0), (over->m_nCheckState, passed->m_nCheckState));
        // A second click toggles box back to 0, and the shared state follows.
        ColoredCheckBox_OnLButtonDown(box, 1u, default);
        Assert.Equal((0, 0), (box->m_nCheckState, m_ccbGlobalState));
        ColoredCheckBox_SetCheck(passed, 1);
        ColoredCheckBox_SetCheck(passed, 1);
        // box shows two redraws after its two clicks, while passed redraws only for the first
        // SetCheck, since the second finds the state already 1.
        Assert.Equal((2, 1, 1), (Win(box).Redraws, Win(passed).Redraws, ColoredCheckBox_GetCheck(passed)));
    }

    [Fact]
    public void AllHoursChecksAllWhenAnyClearElseClearsAll()
    {
        var page = (CDlgDevicePropsTextMessaging*)@new((uint)sizeof(CDlgDevicePropsTextMessaging));
        foreach (int row in new[] { 2096, 4208 })
        {
            // Each row holds 24 boxes, 88 bytes apart, starting at offset 2096 or 4208; all but
            // the first are checked.
            int[] boxes = Enumerable.Range(0, 24).Select(i => (int)page + row + i * 88).ToArray();
            foreach (int b in boxes.Skip(1)) ((CColoredCheckBox*)b)->m_nCheckState = 1;
            // The first toggle sees a clear box and checks all 24; the second finds all checked
            // and clears them, matching all = 1 then 0.
            for (int all = 1; all >= 0; all--)
            {
                if (row == 2096) DevicePropsTextMessagingToggleFirstHourRow(page); else DevicePropsTextMessagingToggleSecondHourRow(page);
                Assert.All(boxes, b => Assert.Equal(all, ((CColoredCheckBox*)b)->m_nCheckState));
            }
        }
        Assert.True(IsModified(page));
    }
}
