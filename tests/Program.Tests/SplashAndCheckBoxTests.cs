using System.Linq;
using Xunit;
using static Module1;

public unsafe class SplashAndCheckBoxTests
{
    static T* New<T>() where T : unmanaged => (T*)@new((uint)sizeof(T));
    static Window Win(void* w) => Windows[((CWnd*)w)->m_hWnd];

    static CSplashScreenEx* Splash(int style)
    {
        CSplashScreenEx* splash = New<CSplashScreenEx>();
        CreateWindowFor((CWnd*)splash, 0, 0, null);
        ShowWindow(((CWnd*)splash)->m_hWnd, 5);
        *(int*)((int)splash + 112) = style;
        return splash;
    }

    [Fact] // job 10
    public void TextAndColourRepaintAtOnceFormatOnNextPaint()
    {
        CSplashScreenEx* splash = Splash(0);
        fixed (byte* text = System.Text.Encoding.ASCII.GetBytes("Loading\0"))
            SetSplashText(splash, (sbyte*)text);
        SetSplashTextColor(splash, 0x0000FFu);
        SetSplashTextFormat(splash, 37u);
        Assert.Equal(2, Win(splash).Redraws);
        int hdc = GetDC(((CWnd*)splash)->m_hWnd);
        Assert.Equal(1, OnDrawSplash(splash, (uint)hdc, 0));
        DeviceContext dc = DeviceContexts[hdc];
        Assert.Equal(("Loading", 0x0000FFu, 37u), (dc.Text, dc.TextColor, dc.TextFormat));
    }

    [Theory]
    [InlineData(32, 256, 1)]
    [InlineData(32, 513, 1)]
    [InlineData(32, 512, 0)]
    [InlineData(0, 256, 0)]
    public void PressHidesAndIsSwallowedOnlyWithHideOnClick(int style, int message, int swallowed)
    {
        CSplashScreenEx* splash = Splash(style);
        tagMSG* msg = New<tagMSG>();
        *(int*)((int)msg + 4) = message;
        Assert.Equal(swallowed, PreTranslateSplashMessage(splash, msg));
        Assert.Equal(swallowed == 0, Win(splash).Visible);
    }

    [Fact]
    public void TimerKillsTimerZeroAndHides()
    {
        CSplashScreenEx* splash = Splash(0);
        Win(splash).Timers.AddRange(new[] { 0u, 5u });
        OnSplashTimer(splash, 5u);
        Assert.Equal(new[] { 5u }, Win(splash).Timers);
        Assert.False(Win(splash).Visible);
    }

    static CColoredCheckBox* Box()
    {
        CColoredCheckBox* box = New<CColoredCheckBox>();
        CreateWindowFor((CWnd*)box, 0, 0, null);
        return box;
    }

    [Fact] // job 11
    public void ClickTogglesAndDragSpreadsOnlyWithLeftButton()
    {
        CColoredCheckBox* clicked = Box(), over = Box(), passed = Box();
        ColoredCheckBox_OnLButtonDown(clicked, 1u, default);
        Assert.Equal((1, 1), (ColoredCheckBox_GetCheck(clicked), m_ccbGlobalState));
        ColoredCheckBox_OnMouseMove(over, 1u, default);
        ColoredCheckBox_OnMouseMove(passed, 0u, default);
        Assert.Equal((1, 0), (over->m_nCheckState, passed->m_nCheckState));
        ColoredCheckBox_OnLButtonDown(clicked, 1u, default);
        Assert.Equal((0, 0, 2), (clicked->m_nCheckState, m_ccbGlobalState, Win(clicked).Redraws));
    }

    [Fact]
    public void SetCheckRedrawsOnlyOnChange()
    {
        CColoredCheckBox* box = Box();
        efa(box, 1);
        efa(box, 1);
        Assert.Equal((1, 1), (efb(box), Win(box).Redraws));
    }

    [Fact]
    public void AllHoursChecksAllWhenAnyClearElseClearsAll()
    {
        CDlgDevicePropsTextMessaging* page = New<CDlgDevicePropsTextMessaging>();
        foreach (int row in new[] { 2096, 4208 })
        {
            var boxes = Enumerable.Range(0, 24).Select(i => (int)page + row + i * 88).ToArray();
            foreach (int b in boxes.Skip(1)) ((CColoredCheckBox*)b)->m_nCheckState = 1;
            for (int pass = 1; pass >= 0; pass--)
            {
                if (row == 2096) etf(page); else etg(page);
                Assert.All(boxes, b => Assert.Equal(pass, ((CColoredCheckBox*)b)->m_nCheckState));
            }
        }
        Assert.True(IsModified(page));
    }
}
