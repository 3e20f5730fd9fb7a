/*
 * Dialog and property-page glue for a device-properties sheet, plus the helpers those pages lean
 * on: reference-counted wide/narrow string wrappers, a COM recordset smart pointer, and thin
 * window-message wrappers. Every member takes the object as a raw pointer and reads fields at
 * fixed byte offsets, so layouts must not change. The property pages share one pattern:
 * DoDataExchange binds control IDs to member fields, edit handlers only mark the page modified,
 * and both OnOK and OnKillActive first run a SaveToDevice step. That step pulls control values
 * into the page's members and then copies them into the object whose pointer sits at offset 136.
 */
using System.Runtime.InteropServices;
using ATL;

internal partial class Module1
{
	internal static unsafe _RecordsetPtr* RecordsetPtrConstruct(_RecordsetPtr* @this, sbyte* str, IUnknown* pOuter, uint dwClsContext)
	{
		*((int*)@this) = 0;
		int c = RecordsetPtrCreateInstance(@this, str, pOuter, dwClsContext);
		if ((c < 0) && (c != -2147467262))
		{
			_com_issue_error(c);
		}
		return @this;
	}
	internal static unsafe void RecordsetPtrDestruct(_RecordsetPtr* @this)
	{
		RecordsetPtrRelease(@this);
	}
	internal static unsafe _GUID* ConnectionPtrGetIID()
	{
		return UuidOfConnection();
	}
	internal static unsafe _GUID* RecordsetPtrGetIID()
	{
		return UuidOfRecordset();
	}
	/// <summary>
	/// Releases a block from _MarkAllocaS, which put a marker 8 bytes before the pointer it
	/// returned. The block is passed to free only when that header holds 56797, so a block marked
	/// with any other value is left alone. A null pointer does nothing.
	/// </summary>
	internal static unsafe void _freea(void *_Memory)
	{
		if (_Memory != (void*)0)
		{
			_Memory = (void*)((int)_Memory - 8);
			uint marker = (uint)(*(int*)_Memory);
			if (marker == 56797u)
			{
				free(_Memory);
			}
		}
	}
	/// <summary>
	/// Writes the marker into the first 4 bytes of the raw block and returns the address 8 bytes
	/// further on, so the caller's data starts after an 8-byte header. A null block is returned as
	/// null with no marker.
	/// </summary>
	internal static unsafe void* _MarkAllocaS(void* _Ptr, uint _Marker)
	{
		if (_Ptr != (void*)0)
		{
			*(int*)_Ptr = (int)_Marker;
			_Ptr = (void*)((int)_Ptr + 8);
		}
		return _Ptr;
	}
	/// <summary>
	/// Zero and values whose top bit is set (negative as int) pass through unchanged. Any other
	/// value keeps its low 16 bits, gets 458752 (7 shifted left by 16) ORed into the facility
	/// field, and gets the high bit set. For example, 5 becomes 2147942405, which is -2147024891 as
	/// int.
	/// </summary>
	internal static int HRESULT_FROM_WIN32(uint x)
	{
		uint hr;
		if ((int)x <= 0)
		{
			hr = x;
		}
		else
		{
			hr = ((x & 65535u) | 458752u | 2147483648u);
		}
		return (int)hr;
	}
	/// <summary>
	/// The position handle is the node pointer itself, and the stored value lives 8 bytes into the
	/// node. A null position throws an invalid-argument exception instead of returning.
	/// </summary>
	internal static unsafe void** PtrListGetAt(CPtrList* @this, __POSITION* position)
	{
		CPtrList.CNode* node = (CPtrList.CNode*)position;
		if (node == (CPtrList.CNode*)0)
		{
			AfxThrowInvalidArgException();
		}
		return (void**)((int)node + 8);
	}
	/// <summary>
	/// The current size at offset 8 becomes the new element's index, and SetAtGrow appends there. A
	/// size of 3 stores the word at index 3 and returns 3.
	/// </summary>
	internal static unsafe int WordArrayAdd(CWordArray* @this, ushort newElement)
	{
		int index = *(int*)((int)@this + 8);
		WordArraySetAtGrow(@this, index, newElement);
		return index;
	}
	internal static unsafe void ExceptionDestruct(CException* @this)
	{
		Object_Destruct((CObject*)@this);
	}
	/// <summary>
	/// Atomically bumps the reference count at offset 8, then reads it back in a separate step.
	/// Under concurrent use, the returned value may not be exactly the count this call produced.
	/// </summary>
	internal static unsafe uint BstrDataAddRef(_bstr_t.Data_t* @this)
	{
		InterlockedIncrement((int*)((int)@this + 8));
		return (uint)(*(int*)((int)@this + 8));
	}
	/// <summary>
	/// A _bstr_t holds one pointer to a shared Data_t. A null pointer means an empty string and is
	/// skipped.
	/// </summary>
	internal static unsafe void BstrAddRef(_bstr_t* @this)
	{
		if (*(int*)@this != 0)
		{
			BstrDataAddRef((_bstr_t.Data_t*)(*(int*)@this));
		}
	}
	/// <summary>
	/// Shares the source's Data_t instead of copying the text, so both wrappers point at one block
	/// whose count now includes this one.
	/// </summary>
	internal static unsafe _bstr_t* BstrCopyConstruct(_bstr_t* @this, _bstr_t* s)
	{
		*(int*)@this = *(int*)s;
		BstrAddRef(@this);
		return @this;
	}
	/// <summary>
	/// Data_t layout is +0 wide string, +4 cached narrow copy, +8 reference count. The narrow copy
	/// is converted on first request and cached, and BstrDataFree later frees it.
	/// </summary>
	internal static unsafe sbyte* BstrDataGetString(_bstr_t.Data_t* @this)
	{
		if (*(int*)((int)@this + 4) == 0)
		{
			*(int*)((int)@this + 4) = (int)ConvertBSTRToString(*(int*)@this);
		}
		return (sbyte*)(*(int*)((int)@this + 4));
	}
	internal static unsafe int ComErrorError(_com_error* @this)
	{
		return *(int*)((int)@this + 4);
	}
	/// <summary>
	/// Starts with no narrow cache and a count of 1. Allocation failure raises an error only when
	/// the input was non-null, because a null input legitimately produces a null string.
	/// </summary>
	internal static unsafe _bstr_t.Data_t* BstrDataConstruct(_bstr_t.Data_t* @this, char* s)
	{
		*(int*)((int)@this + 4) = 0;
		*(int*)((int)@this + 8) = 1;
		*(int*)@this = (int)SysAllocString(s);
		if ((*(int*)@this == 0) && (s != (char*)0))
		{
			_com_issue_error(-2147024882);
		}
		return @this;
	}
	/// <summary>
	/// The narrow-input constructor converts to a wide string. Unlike the wide overload, it does no
	/// null-result check here.
	/// </summary>
	internal static unsafe _bstr_t.Data_t* BstrDataConstruct(_bstr_t.Data_t* @this, sbyte* s)
	{
		*(int*)((int)@this + 4) = 0;
		*(int*)((int)@this + 8) = 1;
		*(int*)@this = (int)ConvertStringToBSTR(s);
		return @this;
	}
	/// <summary>
	/// Reads the head node pointer at offset 4 and returns the address of its data slot 8 bytes in.
	/// The list is assumed to have a head.
	/// </summary>
	internal static unsafe void** PtrListGetHead(CPtrList* @this)
	{
		return (void**)(*(int*)((int)@this + 4) + 8);
	}
	internal static unsafe int PtrListGetCount(CPtrList* @this)
	{
		return *(int*)((int)@this + 12);
	}
	internal static unsafe char** BstrDataGetWString(_bstr_t.Data_t* @this)
	{
		return (char**)@this;
	}
	/// <summary>
	/// Returns null for an empty wrapper; otherwise it returns the wide pointer stored first in the
	/// shared Data_t.
	/// </summary>
	internal static unsafe char* BstrToWideString(_bstr_t* @this)
	{
		int result;
		if (*(int*)@this != 0)
		{
			result = *(int*)BstrDataGetWString((_bstr_t.Data_t*)(*(int*)@this));
		}
		else
		{
			result = 0;
		}
		return (char*)result;
	}
	/// <summary>
	/// Frees the wide string and, separately, any cached narrow copy. Each is freed only if
	/// present.
	/// </summary>
	internal static unsafe void BstrDataFree(_bstr_t.Data_t* @this)
	{
		if (*(int*)@this != 0)
		{
			SysFreeString(*(int*)@this);
		}
		if (*(int*)((int)@this + 4) != 0)
		{
			DeleteArray(*(int*)((int)@this + 4));
		}
	}
	internal static unsafe void BstrDataDestruct(_bstr_t.Data_t* @this)
	{
		BstrDataFree(@this);
	}
	/// <summary>
	/// Always runs the destructor body. The memory itself is deleted only when bit 1 of the flags
	/// is set.
	/// </summary>
	internal static unsafe void* BstrDataDeletingDestructor(_bstr_t.Data_t* @this, uint c)
	{
		BstrDataDestruct(@this);
		if ((c & 1u) != 0u)
		{
			delete(@this);
		}
		return @this;
	}
	/// <summary>
	/// When the atomically decremented count reaches zero, the block destroys and deletes itself.
	/// The caller must not touch it after a zero return.
	/// </summary>
	internal static unsafe uint BstrDataRelease(_bstr_t.Data_t* @this)
	{
		uint count = (uint)InterlockedDecrement((int*)((int)@this + 8));
		if (count == 0u)
		{
			_bstr_t.Data_t* data = @this;
			if (data != null)
			{
				BstrDataDeletingDestructor(data, 1u);
			}
		}
		return count;
	}
	/// <summary>
	/// Drops this wrapper's reference and nulls the pointer, so calling it again or destroying
	/// afterwards is harmless.
	/// </summary>
	internal static unsafe void BstrFree(_bstr_t* @this)
	{
		if (*(int*)@this != 0)
		{
			BstrDataRelease((_bstr_t.Data_t*)(*(int*)@this));
			*(int*)@this = 0;
		}
	}
	internal static unsafe void BstrDestruct(_bstr_t* @this)
	{
		BstrFree(@this);
	}
	/// <summary>
	/// With fCopy and a non-null input, allocates a byte-exact duplicate using the source's byte
	/// length, so embedded data survives; failure raises an error. Otherwise the given pointer is
	/// adopted as is, and the block will free it on the last release.
	/// </summary>
	internal static unsafe _bstr_t.Data_t* BstrDataConstruct(_bstr_t.Data_t* @this, char* bstr, [MarshalAs(UnmanagedType.U1)] bool fCopy)
	{
		*(int*)((int)@this + 4) = 0;
		*(int*)((int)@this + 8) = 1;
		if (fCopy && (bstr != (char*)0))
		{
			*(int*)@this = (int)SysAllocStringByteLen((sbyte*)bstr, SysStringByteLen(bstr));
			if (*(int*)@this == 0)
			{
				_com_issue_error(-2147024882);
			}
		}
		else
		{
			*(int*)@this = (int)bstr;
		}
		return @this;
	}
	internal static unsafe CRuntimeClass* AboutBoxGetBaseClass()
	{
		return DialogGetThisClass();
	}
	internal static unsafe void AboutBoxDoDataExchange(CDlgAboutBox* @this, CDataExchange* pDX)
	{
		Wnd_DoDataExchange((CWnd*)@this, pDX);
		// Binds three controls in the about box to member wrappers placed 84 bytes apart.
		DDX_Control(pDX, 1080, (CWnd*)((int)@this + 116));
		DDX_Control(pDX, 1081, (CWnd*)((int)@this + 200));
		DDX_Control(pDX, 1082, (CWnd*)((int)@this + 284));
	}
	internal static unsafe AFX_MSGMAP* AboutBoxGetMessageMap(CDlgAboutBox* @this)
	{
		return AboutBoxGetThisMessageMap();
	}
	internal static unsafe int DialogCreate(CDialog* @this, uint nIDTemplate, CWnd* pParentWnd)
	{
		// Only the low 16 bits of the template ID are kept when it is passed on to the ID-based
		// overload.
		return DialogCreate(@this, (ushort)nIDTemplate, pParentWnd);
	}
	/// <summary>
	/// Null-tolerant: a null brush object yields a null handle instead of faulting.
	/// </summary>
	internal static unsafe HBRUSH__* BrushGetSafeHandle(CBrush* @this)
	{
		int handle;
		if (@this == null)
		{
			handle = 0;
		}
		else
		{
			handle = *(int*)((int)@this + 4);
		}
		return (HBRUSH__*)handle;
	}
	internal static unsafe CRuntimeClass* AddServerGetBaseClass()
	{
		return DialogGetThisClass();
	}
	internal static unsafe void AddServerDoDataExchange(CDlgAddServer* @this, CDataExchange* pDX)
	{
		Wnd_DoDataExchange((CWnd*)@this, pDX);
		// ID 1028 is bound twice: its text goes to the string at +116, and the window is attached
		// to the control wrapper at +120.
		DDX_Text(pDX, 1028, (CStringT*)((int)@this + 116));
		DDX_Control(pDX, 1028, (CWnd*)((int)@this + 120));
	}
	internal static unsafe AFX_MSGMAP* AddServerGetMessageMap(CDlgAddServer* @this)
	{
		return AddServerGetThisMessageMap();
	}
	/// <summary>
	/// Pulls control values into members, then moves focus to the edit control. Returning 0 tells
	/// the dialog manager that focus was set here and must not be reset.
	/// </summary>
	internal static unsafe int AddServerOnInitDialog(CDlgAddServer* @this)
	{
		DialogOnInitDialog((CDialog*)@this);
		WndUpdateData((CWnd*)@this, 1);
		WndSetFocus((CWnd*)((int)@this + 120));
		return 0;
	}
	internal static unsafe CRuntimeClass* CcPropertiesGetBaseClass()
	{
		return DialogGetThisClass();
	}
	internal static unsafe void CcPropertiesDoDataExchange(CDlgCCProperties* @this, CDataExchange* pDX)
	{
		Wnd_DoDataExchange((CWnd*)@this, pDX);
		DDX_Control(pDX, 1011, (CWnd*)((int)@this + 136));
	}
	internal static unsafe AFX_MSGMAP* CcPropertiesGetMessageMap(CDlgCCProperties* @this)
	{
		return CcPropertiesGetThisMessageMap();
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ImageListReplaceIconTypeIsNull(CComCtlWrapper.ImageList_ReplaceIcon_Type* @this)
	{
		return *(int*)@this == 0;
	}
	/// <summary>
	/// Caches the module handle at offset 4. The first call looks for an already-loaded module
	/// named by the string at +12 and falls back to loading it. The byte at +8 is written only on
	/// that fallback path: 1 if the load succeeded, 0 if it failed. If both attempts fail, the
	/// cache stays 0 and the next call tries again.
	/// </summary>
	internal static unsafe HINSTANCE__* DllIsolationWrapperBaseGetModuleHandle(CDllIsolationWrapperBase* @this)
	{
		int loaded;
		if (*(int*)((int)@this + 4) == 0)
		{
			*(int*)((int)@this + 4) = (int)GetModuleHandleA(StringGetString((CSimpleStringT*)((int)@this + 12)));
			if (*(int*)((int)@this + 4) == 0)
			{
				*(int*)((int)@this + 4) = (int)LoadLibraryA(StringGetString((CSimpleStringT*)((int)@this + 12)));
				if (*(int*)((int)@this + 4) != 0)
				{
					loaded = 1;
				}
				else
				{
					loaded = 0;
				}
				*(sbyte*)((int)@this + 8) = (sbyte)loaded;
			}
		}
		return (HINSTANCE__*)(*(int*)((int)@this + 4));
	}
	internal static unsafe int ImageListAdd(CImageList* @this, HICON__* hIcon)
	{
		// Replacing at index -1 appends the icon to the image list; the handle at offset 4 is the
		// list.
		return AfxImageList_ReplaceIcon(*(int*)((int)@this + 4), -1, hIcon);
	}
	internal static unsafe HICON__* WinAppLoadIcon(CWinApp* @this, uint nIDResource)
	{
		// Finds the module that holds the resource ID for type 14, then loads the icon from it by
		// the same ID, truncated to 16 bits.
		return LoadIconA(AfxFindResourceHandle((ushort)nIDResource, 14), (ushort)nIDResource);
	}
	internal static unsafe CRuntimeClass* DevicePropsGetBaseClass()
	{
		return PropertySheetGetThisClass();
	}
	internal static unsafe AFX_MSGMAP* DevicePropsGetMessageMap(CDlgDeviceProps* @this)
	{
		return DevicePropsGetThisMessageMap();
	}
	internal static unsafe CRuntimeClass* DevicePropsAddressGetBaseClass()
	{
		return PropertyPageGetThisClass();
	}
	internal static unsafe void DevicePropsAddressDoDataExchange(CDlgDevicePropsAddress* @this, CDataExchange* pDX)
	{
		Wnd_DoDataExchange((CWnd*)@this, pDX);
		DDX_Text(pDX, 1060, (CStringT*)((int)@this + 140));
		DDX_Text(pDX, 1061, (CStringT*)((int)@this + 144));
		DDX_Text(pDX, 1062, (CStringT*)((int)@this + 148));
		DDX_Text(pDX, 1065, (CStringT*)((int)@this + 152));
		DDX_Text(pDX, 1063, (CStringT*)((int)@this + 156));
		DDX_Control(pDX, 1064, (CWnd*)((int)@this + 160));
	}
	internal static unsafe AFX_MSGMAP* DevicePropsAddressGetMessageMap(CDlgDevicePropsAddress* @this)
	{
		return DevicePropsAddressGetThisMessageMap();
	}
	internal static unsafe void DevicePropsAddressOnOK(CDlgDevicePropsAddress* @this)
	{
		// Saves before the base OnOK so the shared object holds the final values when the sheet
		// closes.
		DevicePropsAddressSaveToDevice(@this);
		PropertyPageOnOK((CPropertyPage*)@this);
	}
	internal static unsafe int DevicePropsAddressOnKillActive(CDlgDevicePropsAddress* @this)
	{
		// Saving when the page loses activation means values entered here reach the shared object
		// even if the user switches pages before pressing OK.
		DevicePropsAddressSaveToDevice(@this);
		return PropertyPageOnKillActive((CPropertyPage*)@this);
	}
	internal static unsafe void DevicePropsAddressOnEditChange(CDlgDevicePropsAddress* @this)
	{
		PropertyPageSetModified((CPropertyPage*)@this, 1);
	}
	internal static unsafe void DevicePropsAddressOnSelChange(CDlgDevicePropsAddress* @this)
	{
		PropertyPageSetModified((CPropertyPage*)@this, 1);
	}
	internal static unsafe uint ComboBoxGetItemData(CComboBox* @this, int nIndex)
	{
		// Each combo and list wrapper reads its window handle from offset 32 and sends the Win32
		// message its name implies.
		return (uint)SendMessage((HWND__*)(*(int*)((int)@this + 32)), 336u, (uint)nIndex, 0);
	}
	internal static unsafe int ComboBoxGetCurSel(CComboBox* @this)
	{
		return SendMessage((HWND__*)(*(int*)((int)@this + 32)), 327u, 0u, 0);
	}
	internal static unsafe int ComboBoxSelectString(CComboBox* @this, int nStartAfter, sbyte* lpszString)
	{
		return SendMessage((HWND__*)(*(int*)((int)@this + 32)), 333u, (uint)nStartAfter, (int)lpszString);
	}
	internal static unsafe int ComboBoxSetItemData(CComboBox* @this, int nIndex, uint dwItemData)
	{
		return SendMessage((HWND__*)(*(int*)((int)@this + 32)), 337u, (uint)nIndex, (int)dwItemData);
	}
	internal static unsafe int SendMessage(HWND__* hWnd, uint Msg, uint wParam, int lParam)
	{
		// Forwards to the ANSI message API, so string arguments are narrow strings.
		return SendMessageA(hWnd, Msg, wParam, lParam);
	}
	internal static unsafe int ComboBoxAddString(CComboBox* @this, sbyte* lpszString)
	{
		return SendMessage((HWND__*)(*(int*)((int)@this + 32)), 323u, 0u, (int)lpszString);
	}
	internal static unsafe CRuntimeClass* DevicePropsGeneralGetBaseClass()
	{
		return PropertyPageGetThisClass();
	}
	internal static unsafe void DevicePropsGeneralDoDataExchange(CDlgDevicePropsGeneral* @this, CDataExchange* pDX)
	{
		Wnd_DoDataExchange((CWnd*)@this, pDX);
		DDX_Text(pDX, 1028, (CStringT*)((int)@this + 140));
		DDX_Text(pDX, 1029, (CStringT*)((int)@this + 144));
		DDX_Text(pDX, 1034, (CStringT*)((int)@this + 148));
		DDX_Text(pDX, 1001, (CStringT*)((int)@this + 152));
		DDX_Text(pDX, 1036, (CStringT*)((int)@this + 156));
		DDX_Text(pDX, 1038, (CStringT*)((int)@this + 160));
		DDX_Text(pDX, 1039, (CStringT*)((int)@this + 164));
		DDX_Text(pDX, 1040, (CStringT*)((int)@this + 168));
		DDX_Text(pDX, 1042, (CStringT*)((int)@this + 172));
		DDX_Text(pDX, 1030, (CStringT*)((int)@this + 176));
	}
	internal static unsafe AFX_MSGMAP* DevicePropsGeneralGetMessageMap(CDlgDevicePropsGeneral* @this)
	{
		return DevicePropsGeneralGetThisMessageMap();
	}
	internal static unsafe void DevicePropsGeneralOnOK(CDlgDevicePropsGeneral* @this)
	{
		DevicePropsGeneralSaveToDevice(@this);
		PropertyPageOnOK((CPropertyPage*)@this);
	}
	internal static unsafe int DevicePropsGeneralOnKillActive(CDlgDevicePropsGeneral* @this)
	{
		DevicePropsGeneralSaveToDevice(@this);
		return PropertyPageOnKillActive((CPropertyPage*)@this);
	}
	internal static unsafe void DevicePropsGeneralOnEditChange(CDlgDevicePropsGeneral* @this)
	{
		PropertyPageSetModified((CPropertyPage*)@this, 1);
	}
	internal static unsafe CRuntimeClass* DevicePropsOrganizationGetBaseClass()
	{
		return PropertyPageGetThisClass();
	}
	internal static unsafe void DevicePropsOrganizationDoDataExchange(CDlgDevicePropsOrganization* @this, CDataExchange* pDX)
	{
		Wnd_DoDataExchange((CWnd*)@this, pDX);
		DDX_Text(pDX, 1071, (CStringT*)((int)@this + 140));
		DDX_Text(pDX, 1072, (CStringT*)((int)@this + 144));
		DDX_Text(pDX, 1073, (CStringT*)((int)@this + 148));
		DDX_Text(pDX, 1074, (CStringT*)((int)@this + 152));
	}
	internal static unsafe AFX_MSGMAP* DevicePropsOrganizationGetMessageMap(CDlgDevicePropsOrganization* @this)
	{
		return DevicePropsOrganizationGetThisMessageMap();
	}
	/// <summary>
	/// Pulls control values into members, then copies them into the object at offset 136.
	/// </summary>
	internal static unsafe void DevicePropsOrganizationSaveToDevice(CDlgDevicePropsOrganization* @this)
	{
		WndUpdateData((CWnd*)@this, 1);
		// Maps members +140..+152 onto the target's fields +160..+172 in order. The target pointer
		// at +136 must be valid before any save.
		StringAssign(*(int*)((int)@this + 136) + 160, (CStringT*)((int)@this + 140));
		StringAssign(*(int*)((int)@this + 136) + 164, (CStringT*)((int)@this + 144));
		StringAssign(*(int*)((int)@this + 136) + 168, (CStringT*)((int)@this + 148));
		StringAssign(*(int*)((int)@this + 136) + 172, (CStringT*)((int)@this + 152));
	}
	internal static unsafe void DevicePropsOrganizationOnOK(CDlgDevicePropsOrganization* @this)
	{
		DevicePropsOrganizationSaveToDevice(@this);
		PropertyPageOnOK((CPropertyPage*)@this);
	}
	internal static unsafe int DevicePropsOrganizationOnKillActive(CDlgDevicePropsOrganization* @this)
	{
		DevicePropsOrganizationSaveToDevice(@this);
		return PropertyPageOnKillActive((CPropertyPage*)@this);
	}
	internal static unsafe void DevicePropsOrganizationOnEditChange(CDlgDevicePropsOrganization* @this)
	{
		PropertyPageSetModified((CPropertyPage*)@this, 1);
	}
	internal static unsafe CRuntimeClass* DevicePropsTelephonesGetBaseClass()
	{
		return PropertyPageGetThisClass();
	}
	internal static unsafe void DevicePropsTelephonesDoDataExchange(CDlgDevicePropsTelephones* @this, CDataExchange* pDX)
	{
		Wnd_DoDataExchange((CWnd*)@this, pDX);
		DDX_Text(pDX, 1003, (CStringT*)((int)@this + 140));
		DDX_Text(pDX, 1066, (CStringT*)((int)@this + 144));
		DDX_Text(pDX, 1067, (CStringT*)((int)@this + 148));
		DDX_Text(pDX, 1068, (CStringT*)((int)@this + 152));
		DDX_Text(pDX, 1069, (CStringT*)((int)@this + 156));
		DDX_Text(pDX, 1070, (CStringT*)((int)@this + 160));
	}
	internal static unsafe AFX_MSGMAP* DevicePropsTelephonesGetMessageMap(CDlgDevicePropsTelephones* @this)
	{
		return DevicePropsTelephonesGetThisMessageMap();
	}
	internal static unsafe void DevicePropsTelephonesSaveToDevice(CDlgDevicePropsTelephones* @this)
	{
		WndUpdateData((CWnd*)@this, 1);
		// Same scheme as the organization page, but the six members land at the target's
		// +136..+156. The two pages therefore write disjoint fields of one object.
		StringAssign(*(int*)((int)@this + 136) + 136, (CStringT*)((int)@this + 140));
		StringAssign(*(int*)((int)@this + 136) + 140, (CStringT*)((int)@this + 144));
		StringAssign(*(int*)((int)@this + 136) + 144, (CStringT*)((int)@this + 148));
		StringAssign(*(int*)((int)@this + 136) + 148, (CStringT*)((int)@this + 152));
		StringAssign(*(int*)((int)@this + 136) + 152, (CStringT*)((int)@this + 156));
		StringAssign(*(int*)((int)@this + 136) + 156, (CStringT*)((int)@this + 160));
	}
	internal static unsafe void DevicePropsTelephonesOnOK(CDlgDevicePropsTelephones* @this)
	{
		DevicePropsTelephonesSaveToDevice(@this);
		PropertyPageOnOK((CPropertyPage*)@this);
	}
	internal static unsafe int DevicePropsTelephonesOnKillActive(CDlgDevicePropsTelephones* @this)
	{
		DevicePropsTelephonesSaveToDevice(@this);
		return PropertyPageOnKillActive((CPropertyPage*)@this);
	}
	internal static unsafe void DevicePropsTelephonesOnEditChange(CDlgDevicePropsTelephones* @this)
	{
		PropertyPageSetModified((CPropertyPage*)@this, 1);
	}
	internal static unsafe CRuntimeClass* DevicePropsTextMessagingGetBaseClass()
	{
		return PropertyPageGetThisClass();
	}
	internal static unsafe void DevicePropsTextMessagingDoDataExchange(CDlgDevicePropsTextMessaging* @this, CDataExchange* pDX)
	{
		Wnd_DoDataExchange((CWnd*)@this, pDX);
		// Several IDs are bound both as a value (text or check) and as a control window, for
		// example 1021, 1022, 1010 and 1036 to 1038. Both bindings must stay so the handlers can
		// read values and enable or disable the controls.
		DDX_Control(pDX, 1026, (CWnd*)((int)@this + 156));
		DDX_Control(pDX, 1024, (CWnd*)((int)@this + 240));
		DDX_Control(pDX, 1032, (CWnd*)((int)@this + 324));
		DDX_Control(pDX, 1034, (CWnd*)((int)@this + 408));
		DDX_Control(pDX, 1022, (CWnd*)((int)@this + 492));
		DDX_Control(pDX, 1021, (CWnd*)((int)@this + 576));
		DDX_Control(pDX, 1031, (CWnd*)((int)@this + 660));
		DDX_Control(pDX, 1033, (CWnd*)((int)@this + 744));
		DDX_Control(pDX, 1148, (CWnd*)((int)@this + 828));
		DDX_Control(pDX, 1139, (CWnd*)((int)@this + 1780));
		DDX_Control(pDX, 1145, (CWnd*)((int)@this + 1312));
		DDX_Control(pDX, 1030, (CWnd*)((int)@this + 1612));
		DDX_Control(pDX, 1153, (CWnd*)((int)@this + 1696));
		DDX_Radio(pDX, 1028, (int*)((int)@this + 1440));
		DDX_Check(pDX, 1146, (int*)((int)@this + 1308));
		DDX_Check(pDX, 1148, (int*)((int)@this + 940));
		DDX_Check(pDX, 1044, (int*)((int)@this + 1216));
		DDX_Text(pDX, 1104, (CStringT*)((int)@this + 1212));
		DDX_Text(pDX, 1021, (CStringT*)((int)@this + 1400));
		DDX_Text(pDX, 1020, (CStringT*)((int)@this + 1404));
		DDX_Text(pDX, 1022, (CStringT*)((int)@this + 1408));
		DDX_Text(pDX, 1031, (CStringT*)((int)@this + 1412));
		DDX_Text(pDX, 1033, (CStringT*)((int)@this + 1416));
		DDX_Text(pDX, 1024, (CStringT*)((int)@this + 1420));
		DDX_Text(pDX, 1023, (CStringT*)((int)@this + 1424));
		DDX_Text(pDX, 1026, (CStringT*)((int)@this + 1428));
		DDX_Text(pDX, 1032, (CStringT*)((int)@this + 1432));
		DDX_Text(pDX, 1034, (CStringT*)((int)@this + 1436));
		DDX_Check(pDX, 1000, (int*)((int)@this + 1396));
		DDX_Text(pDX, 1007, (CStringT*)((int)@this + 916));
		DDX_Text(pDX, 1008, (CStringT*)((int)@this + 920));
		DDX_Text(pDX, 1009, (CStringT*)((int)@this + 924));
		DDX_Text(pDX, 1011, (CStringT*)((int)@this + 928));
		DDX_Text(pDX, 1012, (CStringT*)((int)@this + 932));
		// From +2096 to +4120 and from +4208 to +6232, the hour checkboxes sit at a stride of 88
		// bytes, 24 per row. The toggle methods index them by that stride, not by ID, so the gaps
		// in ID numbering do not matter but the offsets must stay contiguous.
		DDX_Control(pDX, 1039, (CWnd*)((int)@this + 1864));
		DDX_Control(pDX, 1088, (CWnd*)((int)@this + 1980));
		DDX_Control(pDX, 1089, (CWnd*)((int)@this + 2096));
		DDX_Control(pDX, 1090, (CWnd*)((int)@this + 2184));
		DDX_Control(pDX, 1091, (CWnd*)((int)@this + 2272));
		DDX_Control(pDX, 1092, (CWnd*)((int)@this + 2360));
		DDX_Control(pDX, 1093, (CWnd*)((int)@this + 2448));
		DDX_Control(pDX, 1094, (CWnd*)((int)@this + 2536));
		DDX_Control(pDX, 1095, (CWnd*)((int)@this + 2624));
		DDX_Control(pDX, 1096, (CWnd*)((int)@this + 2712));
		DDX_Control(pDX, 1097, (CWnd*)((int)@this + 2800));
		DDX_Control(pDX, 1098, (CWnd*)((int)@this + 2888));
		DDX_Control(pDX, 1099, (CWnd*)((int)@this + 2976));
		DDX_Control(pDX, 1100, (CWnd*)((int)@this + 3064));
		DDX_Control(pDX, 1101, (CWnd*)((int)@this + 3152));
		DDX_Control(pDX, 1102, (CWnd*)((int)@this + 3240));
		DDX_Control(pDX, 1106, (CWnd*)((int)@this + 3328));
		DDX_Control(pDX, 1109, (CWnd*)((int)@this + 3416));
		DDX_Control(pDX, 1110, (CWnd*)((int)@this + 3504));
		DDX_Control(pDX, 1111, (CWnd*)((int)@this + 3592));
		DDX_Control(pDX, 1112, (CWnd*)((int)@this + 3680));
		DDX_Control(pDX, 1113, (CWnd*)((int)@this + 3768));
		DDX_Control(pDX, 1114, (CWnd*)((int)@this + 3856));
		DDX_Control(pDX, 1115, (CWnd*)((int)@this + 3944));
		DDX_Control(pDX, 1116, (CWnd*)((int)@this + 4032));
		DDX_Control(pDX, 1117, (CWnd*)((int)@this + 4120));
		DDX_Control(pDX, 1118, (CWnd*)((int)@this + 4208));
		DDX_Control(pDX, 1119, (CWnd*)((int)@this + 4296));
		DDX_Control(pDX, 1120, (CWnd*)((int)@this + 4384));
		DDX_Control(pDX, 1121, (CWnd*)((int)@this + 4472));
		DDX_Control(pDX, 1122, (CWnd*)((int)@this + 4560));
		DDX_Control(pDX, 1123, (CWnd*)((int)@this + 4648));
		DDX_Control(pDX, 1124, (CWnd*)((int)@this + 4736));
		DDX_Control(pDX, 1125, (CWnd*)((int)@this + 4824));
		DDX_Control(pDX, 1126, (CWnd*)((int)@this + 4912));
		DDX_Control(pDX, 1127, (CWnd*)((int)@this + 5000));
		DDX_Control(pDX, 1128, (CWnd*)((int)@this + 5088));
		DDX_Control(pDX, 1129, (CWnd*)((int)@this + 5176));
		DDX_Control(pDX, 1130, (CWnd*)((int)@this + 5264));
		DDX_Control(pDX, 1131, (CWnd*)((int)@this + 5352));
		DDX_Control(pDX, 1132, (CWnd*)((int)@this + 5440));
		DDX_Control(pDX, 1133, (CWnd*)((int)@this + 5528));
		DDX_Control(pDX, 1134, (CWnd*)((int)@this + 5616));
		DDX_Control(pDX, 1135, (CWnd*)((int)@this + 5704));
		DDX_Control(pDX, 1136, (CWnd*)((int)@this + 5792));
		DDX_Control(pDX, 1137, (CWnd*)((int)@this + 5880));
		DDX_Control(pDX, 1138, (CWnd*)((int)@this + 5968));
		DDX_Control(pDX, 1141, (CWnd*)((int)@this + 6056));
		DDX_Control(pDX, 1142, (CWnd*)((int)@this + 6144));
		DDX_Control(pDX, 1143, (CWnd*)((int)@this + 6232));
		DDX_Control(pDX, 1055, (CWnd*)((int)@this + 1528));
		DDX_Control(pDX, 1056, (CWnd*)((int)@this + 1444));
		DDX_Text(pDX, 1010, (CStringT*)((int)@this + 936));
		DDX_Check(pDX, 1006, (int*)((int)@this + 1220));
		DDX_Control(pDX, 1010, (CWnd*)((int)@this + 1224));
		DDX_Check(pDX, 1035, (int*)((int)@this + 944));
		DDX_Check(pDX, 1036, (int*)((int)@this + 948));
		DDX_Check(pDX, 1037, (int*)((int)@this + 952));
		DDX_Check(pDX, 1038, (int*)((int)@this + 956));
		DDX_Control(pDX, 1036, (CWnd*)((int)@this + 960));
		DDX_Control(pDX, 1037, (CWnd*)((int)@this + 1044));
		DDX_Control(pDX, 1038, (CWnd*)((int)@this + 1128));
		DDX_Text(pDX, 1013, (CStringT*)((int)@this + 6320));
	}
	internal static unsafe AFX_MSGMAP* DevicePropsTextMessagingGetMessageMap(CDlgDevicePropsTextMessaging* @this)
	{
		return DevicePropsTextMessagingGetThisMessageMap();
	}
	internal static unsafe void DevicePropsTextMessagingOnOK(CDlgDevicePropsTextMessaging* @this)
	{
		DevicePropsTextMessagingSaveToDevice(@this);
		PropertyPageOnOK((CPropertyPage*)@this);
	}
	/// <summary>
	/// If any of the 24 boxes in the first row is unchecked, all are checked; only when every one
	/// is already checked are all cleared. For example, 23 checked and 1 unchecked gives all 24
	/// checked.
	/// </summary>
	internal static unsafe void DevicePropsTextMessagingToggleFirstHourRow(CDlgDevicePropsTextMessaging* @this)
	{
		int check = 0;
		for (int i = 0; i < 24; i++)
		{
			if (ColoredCheckBox_GetCheck((CColoredCheckBox*)((int)@this + 2096 + i * 88)) == 0)
			{
				check = 1;
			}
		}
		for (int i = 0; i < 24; i++)
		{
			ColoredCheckBox_SetCheck((CColoredCheckBox*)((int)@this + 2096 + i * 88), check);
		}
		PropertyPageSetModified((CPropertyPage*)@this, 1);
	}
	/// <summary>
	/// Same toggle rule as the first row, applied to the 24 boxes starting at +4208.
	/// </summary>
	internal static unsafe void DevicePropsTextMessagingToggleSecondHourRow(CDlgDevicePropsTextMessaging* @this)
	{
		int check = 0;
		for (int i = 0; i < 24; i++)
		{
			if (ColoredCheckBox_GetCheck((CColoredCheckBox*)((int)@this + 4208 + i * 88)) == 0)
			{
				check = 1;
			}
		}
		for (int i = 0; i < 24; i++)
		{
			ColoredCheckBox_SetCheck((CColoredCheckBox*)((int)@this + 4208 + i * 88), check);
		}
		PropertyPageSetModified((CPropertyPage*)@this, 1);
	}
	internal static unsafe void DevicePropsTextMessagingOnEditChange(CDlgDevicePropsTextMessaging* @this)
	{
		PropertyPageSetModified((CPropertyPage*)@this, 1);
	}
	/// <summary>
	/// Pulls control data first, then enables the three controls at +1612, +1528 and +1444 only
	/// while the list at +1696 has a selection; -1 means none is selected, and they are disabled.
	/// </summary>
	internal static unsafe void DevicePropsTextMessagingOnListSelChange(CDlgDevicePropsTextMessaging* @this)
	{
		WndUpdateData((CWnd*)@this, 1);
		if (ListBoxGetCurSel((CListBox*)((int)@this + 1696)) != -1)
		{
			Wnd_EnableWindow((CWnd*)((int)@this + 1612), 1);
			Wnd_EnableWindow((CWnd*)((int)@this + 1528), 1);
			Wnd_EnableWindow((CWnd*)((int)@this + 1444), 1);
		}
		else
		{
			Wnd_EnableWindow((CWnd*)((int)@this + 1612), 0);
			Wnd_EnableWindow((CWnd*)((int)@this + 1528), 0);
			Wnd_EnableWindow((CWnd*)((int)@this + 1444), 0);
		}
	}
	internal static unsafe void DevicePropsTextMessagingOnCheckChange(CDlgDevicePropsTextMessaging* @this)
	{
		PropertyPageSetModified((CPropertyPage*)@this, 1);
	}
	/// <summary>
	/// UpdateData refreshes the check bound to ID 1035 at +944 before it is tested. When it is set,
	/// the controls for IDs 1036 to 1038 are enabled, and when clear they are disabled. The page is
	/// marked modified in either case.
	/// </summary>
	internal static unsafe void DevicePropsTextMessagingOnOptionsCheck(CDlgDevicePropsTextMessaging* @this)
	{
		WndUpdateData((CWnd*)@this, 1);
		if (*(int*)((int)@this + 944) != 0)
		{
			Wnd_EnableWindow((CWnd*)((int)@this + 960), 1);
			Wnd_EnableWindow((CWnd*)((int)@this + 1044), 1);
			Wnd_EnableWindow((CWnd*)((int)@this + 1128), 1);
		}
		else
		{
			Wnd_EnableWindow((CWnd*)((int)@this + 960), 0);
			Wnd_EnableWindow((CWnd*)((int)@this + 1044), 0);
			Wnd_EnableWindow((CWnd*)((int)@this + 1128), 0);
		}
		PropertyPageSetModified((CPropertyPage*)@this, 1);
	}
	internal static unsafe CWnd* WndGetFocus()
	{
		// Wraps whichever window currently has keyboard focus. The result may be null if no window
		// has focus.
		return WndFromHandle(GetFocus());
	}
	internal static unsafe void ListBoxResetContent(CListBox* @this)
	{
		SendMessage((HWND__*)(*(int*)((int)@this + 32)), 388u, 0u, 0);
	}
	internal static unsafe int ListBoxSetCurSel(CListBox* @this, int nSelect)
	{
		return SendMessage((HWND__*)(*(int*)((int)@this + 32)), 390u, (uint)nSelect, 0);
	}
	internal static unsafe int ListBoxInsertString(CListBox* @this, int nIndex, sbyte* lpszItem)
	{
		return SendMessage((HWND__*)(*(int*)((int)@this + 32)), 385u, (uint)nIndex, (int)lpszItem);
	}
	internal static unsafe int ListBoxDeleteString(CListBox* @this, uint nIndex)
	{
		return SendMessage((HWND__*)(*(int*)((int)@this + 32)), 386u, nIndex, 0);
	}
	internal static unsafe int ListBoxGetCurSel(CListBox* @this)
	{
		return SendMessage((HWND__*)(*(int*)((int)@this + 32)), 392u, 0u, 0);
	}
	internal static unsafe int ButtonGetCheck(CButton* @this)
	{
		return SendMessage((HWND__*)(*(int*)((int)@this + 32)), 240u, 0u, 0);
	}
	/// <summary>
	/// Message 395 is LB_GETCOUNT: the number of items in the list.
	/// </summary>
	internal static unsafe int ListBoxGetCount(CListBox* @this)
	{
		return SendMessage((HWND__*)(*(int*)((int)@this + 32)), 395u, 0u, 0);
	}
	internal static unsafe HICON__* ButtonSetIcon(CButton* @this, HICON__* hIcon)
	{
		// Sets the button image with the icon passed as lParam and returns the previous image
		// handle cast to an icon.
		return (HICON__*)SendMessage((HWND__*)(*(int*)((int)@this + 32)), 247u, 1u, (int)hIcon);
	}
	internal static unsafe uint RichEditCtrlSetEventMask(CRichEditCtrl* @this, uint dwEventMask)
	{
		return (uint)SendMessage((HWND__*)(*(int*)((int)@this + 32)), 1093u, 0u, (int)dwEventMask);
	}
	internal static unsafe void ButtonSetCheck(CButton* @this, int nCheck)
	{
		SendMessage((HWND__*)(*(int*)((int)@this + 32)), 241u, (uint)nCheck, 0);
	}
	internal static unsafe int ListBoxAddString(CListBox* @this, sbyte* lpszItem)
	{
		return SendMessage((HWND__*)(*(int*)((int)@this + 32)), 384u, 0u, (int)lpszItem);
	}
}
