// Stand-in for COM and comutil (oleaut32 BSTR/VARIANT, _com_error, GUIDs, COleDateTime) and the ADO smart pointers' objects.
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text;

internal static unsafe partial class Module1
{
    // ---- BSTR: a 4-byte byte count before the characters, a wide NUL after them, on the heap ----
    internal static char* SysAllocStringByteLen(sbyte* psz, uint len)
    {
        byte* block = (byte*)@new(len + 6);
        *(uint*)block = len;
        if (psz != null)
        {
            Buffer.MemoryCopy(psz, block + 4, len, len);
        }
        return (char*)(block + 4);
    }

    internal static char* SysAllocString(char* psz) =>
        psz == null ? null : SysAllocStringByteLen((sbyte*)psz, (uint)new string(psz).Length * 2);

    internal static uint SysStringByteLen(char* bstr) => bstr == null ? 0 : *(uint*)((byte*)bstr - 4);

    internal static void SysFreeString(int bstr)
    {
        if (bstr != 0)
        {
            delete((void*)(bstr - 4));
        }
    }

    // _com_util::ConvertStringToBSTR: the ANSI text as a new BSTR.
    internal static char* ConvertStringToBSTR(sbyte* text)
    {
        if (text == null)
        {
            return null;
        }
        string wide = new string(text);
        fixed (char* chars = wide)
        {
            return SysAllocStringByteLen((sbyte*)chars, (uint)wide.Length * 2);
        }
    }

    // _com_util::ConvertBSTRToString: a new ANSI buffer (freed by DeleteArray) holding the BSTR's text.
    internal static sbyte* ConvertBSTRToString(int bstr)
    {
        if (bstr == 0)
        {
            return null;
        }
        byte[] bytes = Encoding.Default.GetBytes(new string((char*)bstr, 0, (int)SysStringByteLen((char*)bstr) / 2));
        sbyte* narrow = (sbyte*)@new((uint)bytes.Length + 1);
        Marshal.Copy(bytes, 0, (IntPtr)narrow, bytes.Length);
        return narrow;
    }

    internal static void DeleteArray(int narrow) => delete((void*)narrow);

    // ---- VARIANT: vt at +0, the value at +8 ----
    internal static void VariantInit(tagVARIANT* v) => v->vt = 0;

    internal static int VariantClear(tagVARIANT* v)
    {
        // Only a BSTR (vt 8) is freed here. The real VariantClear also releases interface pointers
        // and SAFEARRAYs, which this stub leaves untouched.
        if (v->vt == 8)
        {
            SysFreeString((int)*(char**)((byte*)v + 8));
        }
        v->vt = 0;
        return 0;
    }

    internal static int VariantCopy(tagVARIANT* dest, tagVARIANT* src)
    {
        if (dest != src)
        {
            VariantClear(dest);
            Buffer.MemoryCopy(src, dest, 16, 16);
            char* bstr = *(char**)((byte*)src + 8);
            // Only a BSTR gets its own copy. The real VariantCopy also AddRefs interface pointers
            // and copies arrays, which this stub shares as raw bits.
            if (src->vt == 8 && bstr != null)
            {
                *(char**)((byte*)dest + 8) = SysAllocStringByteLen((sbyte*)bstr, SysStringByteLen(bstr));
            }
        }
        return 0;
    }

    // ---- errors ----
    internal static void _com_issue_error(int hr) => throw new COMException($"COM error 0x{hr:X8}", hr);

    /// <summary>
    /// COleException and CMemoryException are not thrown here, unlike MFC: .NET's COMException and
    /// OutOfMemoryException take their place.
    /// </summary>
    internal static void AfxThrowOleException(int hr) => throw new COMException($"OLE error 0x{hr:X8}", hr);

    internal static void AfxThrowMemoryException() => throw new OutOfMemoryException();

    // FORMAT_MESSAGE_FROM_SYSTEM into the caller's buffer; 0 when it does not fit.
    internal static uint FormatMessageA(uint dwFlags, void* lpSource, uint dwMessageId, uint dwLanguageId, sbyte* lpBuffer, uint nSize, sbyte** Arguments)
    {
        // dwFlags, lpSource, dwLanguageId and Arguments are ignored, unlike the real call. The
        // text is always .NET's message for the code, and no buffer is allocated for the caller.
        byte[] text = Encoding.Default.GetBytes(new Win32Exception((int)dwMessageId).Message);
        if (lpBuffer == null || text.Length + 1 > nSize)
        {
            return 0;
        }
        Marshal.Copy(text, 0, (IntPtr)lpBuffer, text.Length);
        lpBuffer[text.Length] = 0;
        return (uint)text.Length;
    }

    internal static void DeleteCriticalSection(_RTL_CRITICAL_SECTION* section)
    {
        // This stub only zeroes the structure's bytes, while the real call frees the section's
        // system resources.
        for (int i = 0; i < sizeof(_RTL_CRITICAL_SECTION); i++)
        {
            ((byte*)section)[i] = 0;
        }
    }

    // ---- GUIDs and dates ----
    internal static int CoCreateGuid(_GUID* guid)
    {
        Marshal.Copy(Guid.NewGuid().ToByteArray(), 0, (IntPtr)guid, 16);
        return 0;
    }

    private static bool ToOleDate(int year, int month, int day, int hour, int minute, int second, double* date)
    {
        try
        {
            *date = new DateTime(year, month, day, hour, minute, second).ToOADate();
            return true;
        }
        catch (Exception e) when (e is ArgumentOutOfRangeException || e is OverflowException)
        {
            return false;
        }
    }

    // SYSTEMTIME: wYear, wMonth, wDayOfWeek, wDay, wHour, wMinute, wSecond, wMilliseconds.
    internal static int ConvertSystemTimeToVariantTime(_SYSTEMTIME* st, double* date)
    {
        ushort* w = (ushort*)st;
        return ToOleDate(w[0], w[1], w[3], w[4], w[5], w[6], date) ? 1 : 0;
    }

    // COleDateTime::SetDateTime: the date at +0, the status at +8 (0 valid, 1 invalid).
    internal static int OleDateTimeSetDateTime(ATL.COleDateTime* dateTime, int nYear, int nMonth, int nDay, int nHour, int nMin, int nSec)
    {
        int status = ToOleDate(nYear, nMonth, nDay, nHour, nMin, nSec, (double*)dateTime) ? 0 : 1;
        *(int*)((byte*)dateTime + 8) = status;
        return status;
    }

    // ---- ADO smart pointers: their objects are {vtable 0, reference count +4, interface id +8} ----
    private static _GUID* connectionId, recordsetId;

    private static _GUID* InterfaceId(ref _GUID* slot, string id)
    {
        if (slot == null)
        {
            lock (HeapLock)
            {
                slot = (_GUID*)CarveHeapRegion(16);
            }
            Marshal.Copy(new Guid(id).ToByteArray(), 0, (IntPtr)slot, 16);
        }
        return slot;
    }

    internal static _GUID* UuidOfConnection() => InterfaceId(ref connectionId, "00000550-0000-0010-8000-00AA006D2EA4");

    internal static _GUID* UuidOfRecordset() => InterfaceId(ref recordsetId, "00000556-0000-0010-8000-00AA006D2EA4");

    private static int CreateComObject(void** slot, sbyte* progId, _GUID* iid)
    {
        if (progId == null)
        {
            return -2147024809; // E_INVALIDARG
        }
        ReleaseComObject(*slot);
        byte* instance = (byte*)@new(12);
        *(int*)(instance + 4) = 1;
        *(int*)(instance + 8) = (int)iid;
        *slot = instance;
        return 0;
    }

    private static void AddRefComObject(void* instance)
    {
        if (instance != null)
        {
            InterlockedIncrement((int*)((byte*)instance + 4));
        }
    }

    private static void ReleaseComObject(void* instance)
    {
        if (instance != null && InterlockedDecrement((int*)((byte*)instance + 4)) == 0)
        {
            delete(instance);
        }
    }

    /// <summary>
    /// No COM class is looked up or created, unlike the real CreateInstance. Any non-null name
    /// gives a plain counted block, and pOuter and dwClsContext are ignored.
    /// </summary>
    internal static int ConnectionPtrCreateInstance(_ConnectionPtr* @this, sbyte* str, IUnknown* pOuter, uint dwClsContext) => CreateComObject((void**)&@this->m_pInterface, str, UuidOfConnection());

    internal static int RecordsetPtrCreateInstance(_RecordsetPtr* @this, sbyte* str, IUnknown* pOuter, uint dwClsContext) => CreateComObject((void**)&@this->m_pInterface, str, UuidOfRecordset());

    internal static void FieldPtrAddRef(FieldPtr* @this) => AddRefComObject(@this->m_pInterface);

    internal static void FieldPtrRelease(FieldPtr* @this) => ReleaseComObject(@this->m_pInterface);

    internal static void FieldsPtrAddRef(FieldsPtr* @this) => AddRefComObject(@this->m_pInterface);

    internal static void FieldsPtrRelease(FieldsPtr* @this) => ReleaseComObject(@this->m_pInterface);

    internal static void ConnectionPtrRelease(_ConnectionPtr* @this) => ReleaseComObject(@this->m_pInterface);

    internal static void RecordsetPtrRelease(_RecordsetPtr* @this) => ReleaseComObject(@this->m_pInterface);
}
