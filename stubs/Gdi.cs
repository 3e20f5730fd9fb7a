// Stand-in for gdi32 and printing: a renderer and a printer that draw nothing and keep what each device context was told.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

// What one device context holds: its selected objects, the last text drawn on it and its print job.
internal sealed class DeviceContext
{
    internal int Bitmap, Font;
    internal uint TextColor;
    // The last DrawTextA call: its text, rectangle and format.
    internal string Text;
    internal int TextLeft, TextTop, TextRight, TextBottom;
    internal uint TextFormat;
    internal string DocumentName;
    internal int Document, Pages, LastEscape;
    internal bool PageOpen;
}

internal static unsafe partial class Module1
{
    internal static readonly Dictionary<int, DeviceContext> DeviceContexts = new Dictionary<int, DeviceContext>();
    // Each font's LOGFONTA (60 bytes), as created.
    internal static readonly Dictionary<int, byte[]> Fonts = new Dictionary<int, byte[]>();

    private const uint InvalidColor = 0xFFFFFFFFu;

    // The DC of that handle (any nonzero handle is a DC of this renderer); null for none.
    private static DeviceContext FindDC(int hdc)
    {
        if (hdc == 0)
        {
            return null;
        }
        if (!DeviceContexts.TryGetValue(hdc, out DeviceContext dc))
        {
            DeviceContexts[hdc] = dc = new DeviceContext();
        }
        return dc;
    }

    internal static int CreateCompatibleDC(HDC__* hdc)
    {
        int handle = NewHandle();
        FindDC(handle);
        return handle;
    }

    /// <summary>::SelectObject: a font goes to the font slot, anything else to the bitmap slot; returns what it replaces.</summary>
    internal static int SelectObject(int hdc, int h)
    {
        DeviceContext dc = FindDC(hdc);
        if (dc == null || h == 0)
        {
            return 0;
        }
        int previous;
        if (Fonts.ContainsKey(h))
        {
            previous = dc.Font;
            dc.Font = h;
        }
        else
        {
            previous = dc.Bitmap;
            dc.Bitmap = h;
        }
        return previous;
    }

    internal static int BitBlt(int hdc, int x, int y, int cx, int cy, HDC__* hdcSrc, int x1, int y1, uint rop) => FindDC(hdc) != null ? 1 : 0;

    // Nothing is rendered: every pixel of a DC is the blank page's white.
    internal static uint GetPixel(int hdc, int x, int y) => FindDC(hdc) != null ? 0x00FFFFFFu : InvalidColor;

    internal static int GetDeviceCaps(int hdc, int index)
    {
        if (FindDC(hdc) == null)
        {
            return 0;
        }
        switch (index)
        {
            case 12: return 32; // BITSPIXEL
            case 14: return 1; // PLANES
            case 88: case 90: return 96; // LOGPIXELSX, LOGPIXELSY
        }
        return 0;
    }

    // Nothing is rendered, so no font has metrics: the structure comes back zeroed.
    internal static int GetTextMetricsA(HDC__* hdc, tagTEXTMETRICA* lptm)
    {
        if (FindDC((int)hdc) == null || lptm == null)
        {
            return 0;
        }
        for (int i = 0; i < sizeof(tagTEXTMETRICA); i++)
        {
            ((byte*)lptm)[i] = 0;
        }
        return 1;
    }

    internal static int CreateFontA(int cHeight, int cWidth, int cEscapement, int cOrientation, int cWeight, byte bItalic, byte bUnderline, byte bStrikeOut, byte iCharSet, byte iOutPrecision, byte iClipPrecision, byte iQuality, byte iPitchAndFamily, sbyte* pszFaceName)
    {
        byte[] font = new byte[60];
        fixed (byte* f = font)
        {
            int* ints = (int*)f;
            ints[0] = cHeight;
            ints[1] = cWidth;
            ints[2] = cEscapement;
            ints[3] = cOrientation;
            ints[4] = cWeight;
            f[20] = bItalic;
            f[21] = bUnderline;
            f[22] = bStrikeOut;
            f[23] = iCharSet;
            f[24] = iOutPrecision;
            f[25] = iClipPrecision;
            f[26] = iQuality;
            f[27] = iPitchAndFamily;
            // The face name: at most 31 characters and its NUL.
            for (int i = 0; pszFaceName != null && i < 31 && pszFaceName[i] != 0; i++)
            {
                f[28 + i] = (byte)pszFaceName[i];
            }
        }
        int handle = NewHandle();
        Fonts[handle] = font;
        return handle;
    }

    internal static int CreateFontIndirectA(tagLOGFONTA* lplf)
    {
        if (lplf == null)
        {
            return 0;
        }
        byte[] font = new byte[60];
        Marshal.Copy((IntPtr)lplf, font, 0, 60);
        int handle = NewHandle();
        Fonts[handle] = font;
        return handle;
    }

    /// <summary>A font's LOGFONTA as created (up to c bytes; its size when pv is null); 0 for other handles.</summary>
    internal static int GetObjectA(void* h, int c, void* pv)
    {
        if (!Fonts.TryGetValue((int)h, out byte[] font))
        {
            return 0;
        }
        if (pv == null)
        {
            return font.Length;
        }
        int count = Math.Min(c, font.Length);
        Marshal.Copy(font, 0, (IntPtr)pv, count);
        return count;
    }

    internal static int GetObject(int h, int c, void* pv) => GetObject((void*)h, c, pv);

    /// <summary>Records the text (count -1: up to its NUL), rectangle and format; returns the rectangle's height.</summary>
    internal static int DrawTextA(int hdc, sbyte* lpchText, int cchText, tagRECT* lprc, uint format)
    {
        DeviceContext dc = FindDC(hdc);
        if (dc == null || lpchText == null || lprc == null)
        {
            return 0;
        }
        int* rect = (int*)lprc;
        dc.Text = cchText < 0 ? new string(lpchText) : new string(lpchText, 0, cchText);
        dc.TextLeft = rect[0];
        dc.TextTop = rect[1];
        dc.TextRight = rect[2];
        dc.TextBottom = rect[3];
        dc.TextFormat = format;
        return rect[3] - rect[1];
    }

    internal static uint SetTextColor(int hdc, uint color)
    {
        DeviceContext dc = FindDC(hdc);
        if (dc == null)
        {
            return InvalidColor;
        }
        uint previous = dc.TextColor;
        dc.TextColor = color;
        return previous;
    }

    // The printer: a document holds pages; each call gives > 0 on success, <= 0 on error (SP_ERROR -1).
    internal static int StartDocA(int hdc, _DOCINFOA* lpdi)
    {
        DeviceContext dc = FindDC(hdc);
        if (dc == null || lpdi == null || dc.Document != 0)
        {
            return -1;
        }
        dc.DocumentName = new string((sbyte*)*(int*)((byte*)lpdi + 4));
        dc.Pages = 0;
        return dc.Document = NewHandle();
    }

    internal static int StartPage(int hdc)
    {
        DeviceContext dc = FindDC(hdc);
        if (dc == null || dc.Document == 0 || dc.PageOpen)
        {
            return -1;
        }
        dc.PageOpen = true;
        return 1;
    }

    internal static int EndPage(int hdc)
    {
        DeviceContext dc = FindDC(hdc);
        if (dc == null || !dc.PageOpen)
        {
            return -1;
        }
        dc.PageOpen = false;
        dc.Pages++;
        return 1;
    }

    internal static int EndDoc(int hdc)
    {
        DeviceContext dc = FindDC(hdc);
        if (dc == null || dc.Document == 0)
        {
            return -1;
        }
        dc.Document = 0;
        dc.PageOpen = false;
        return 1;
    }

    internal static int Escape(int hdc, int iEscape, int cjIn, sbyte* pvIn, void* pvOut)
    {
        DeviceContext dc = FindDC(hdc);
        if (dc == null)
        {
            return -1;
        }
        dc.LastEscape = iEscape;
        return 1;
    }
}
