using System.Runtime.InteropServices;
using ATL;

internal partial class Module1
{
	/// <summary>
	/// Constructs a COM smart pointer: the interface slot is zeroed before creation, so a failed
	/// create leaves it null instead of holding garbage.
	/// </summary>
	internal static unsafe _RecordsetPtr* RecordsetPtrConstruct(_RecordsetPtr* b, sbyte* str, IUnknown* pOuter, uint dwClsContext)
	{
		*((int*)b) = 0;
		int c = RecordsetPtrCreateInstance(b, str, pOuter, dwClsContext);
		// E_NOINTERFACE (0x80004002) is tolerated and leaves the pointer empty; every other
		// failing HRESULT raises a _com_error.
		if ((c < 0) && (c != -2147467262))
		{
			_com_issue_error((int)c);
		}
		return b;
	}
	internal static unsafe void RecordsetPtrDestruct(_RecordsetPtr* b)
	{
		RecordsetPtrRelease(b);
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
	/// Frees only blocks whose header carries the heap marker 56797; blocks tagged any other way
	/// are left alone, and null is ignored.
	/// </summary>
	internal static unsafe void _freea(void *_Memory)
	{
		if (_Memory != (void*)0)
		{
			// The caller holds a pointer 8 bytes past the header that _MarkAllocaS wrote, so step
			// back to read the marker.
			_Memory = (void*)((int)_Memory - 8);
			uint num = (uint)(*(int*)_Memory);
			if (num == 56797u)
			{
				free(_Memory);
			}
		}
	}
	/// <summary>
	/// Writes the marker into the first int of the block and hands back the address 8 bytes later;
	/// _freea depends on this exact 8-byte offset.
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
	internal static int HRESULT_FROM_WIN32(uint x)
	{
		uint num;
		// Zero and values that are negative as an int pass through unchanged, since they are
		// already success codes or HRESULTs.
		if ((int)x <= 0)
		{
			num = x;
		}
		else
		{
			// Keeps the low 16 bits, sets facility 7 (Win32) and the failure bit. Example: 5
			// becomes 0x80070005.
			num = ((x & 65535u) | 458752u | 2147483648u);
		}
		return (int)num;
	}
	/// <summary>
	/// Turns a list position into the address of the node's data slot, 8 bytes into the node after
	/// its two links; a null position throws.
	/// </summary>
	internal static unsafe void** PtrListGetAt(CPtrList* b, __POSITION* position)
	{
		CPtrList.CNode* ptr = (CPtrList.CNode*)position;
		if (ptr == (CPtrList.CNode*)0)
		{
			AfxThrowInvalidArgException();
		}
		return (void**)((int)ptr + 8);
	}
	/// <summary>
	/// Appends by writing at index equal to the current size, read from offset 8, and returns that
	/// index.
	/// </summary>
	internal static unsafe int WordArrayAdd(CWordArray* b, ushort newElement)
	{
		int num = *(int*)((int)b + 8);
		WordArraySetAtGrow(b, num, newElement);
		return num;
	}
	internal static unsafe void ExceptionDestruct(CException* b)
	{
		Object_Destruct((CObject*)b);
	}
	/// <summary>
	/// Increments the shared reference count atomically so copies on other threads stay consistent;
	/// the returned value is re-read afterwards and may already reflect other threads.
	/// </summary>
	internal static unsafe uint BstrDataAddRef(_bstr_t.Data_t* b)
	{
		InterlockedIncrement((int*)((int)b + 8));
		return (uint)(*(int*)((int)b + 8));
	}
	internal static unsafe void BstrAddRef(_bstr_t* b)
	{
		if (*(int*)b != 0)
		{
			BstrDataAddRef((_bstr_t.Data_t*)(*(int*)b));
		}
	}
	/// <summary>
	/// Copy shares the same data block and adds one reference; no string is duplicated.
	/// </summary>
	internal static unsafe _bstr_t* BstrCopyConstruct(_bstr_t* b, _bstr_t* s)
	{
		*(int*)b = *(int*)s;
		BstrAddRef(b);
		return b;
	}
	/// <summary>
	/// The narrow copy is built lazily on first request and cached at offset 4; later calls return
	/// the cached buffer.
	/// </summary>
	internal static unsafe sbyte* BstrDataGetString(_bstr_t.Data_t* b)
	{
		if (*(int*)((int)b + 4) == 0)
		{
			*(int*)((int)b + 4) = (int)ConvertBSTRToString(*(int*)b);
		}
		return (sbyte*)(*(int*)((int)b + 4));
	}
	internal static unsafe int ComErrorError(_com_error* b)
	{
		return *(int*)((int)b + 4);
	}
	/// <summary>
	/// A new block starts with no narrow cache and a reference count of 1.
	/// </summary>
	internal static unsafe _bstr_t.Data_t* BstrDataConstruct(_bstr_t.Data_t* b, char* s)
	{
		*(int*)((int)b + 4) = 0;
		*(int*)((int)b + 8) = 1;
		*(int*)b = (int)SysAllocString(s);
		// Allocation returning null for a non-null source is reported as E_OUTOFMEMORY; a null
		// source legitimately yields a null BSTR.
		if ((*(int*)b == 0) && (s != (char*)0))
		{
			_com_issue_error(-2147024882);
		}
		return b;
	}
	internal static unsafe _bstr_t.Data_t* BstrDataConstruct(_bstr_t.Data_t* b, sbyte* s)
	{
		*(int*)((int)b + 4) = 0;
		*(int*)((int)b + 8) = 1;
		*(int*)b = (int)ConvertStringToBSTR(s);
		return b;
	}
	internal static unsafe void** PtrListGetHead(CPtrList* b)
	{
		return (void**)(*(int*)((int)b + 4) + 8);
	}
	internal static unsafe int PtrListGetCount(CPtrList* b)
	{
		return *(int*)((int)b + 12);
	}
	internal static unsafe char** BstrDataGetWString(_bstr_t.Data_t* b)
	{
		return (char**)b;
	}
	/// <summary>
	/// An empty wrapper yields a null wide pointer instead of failing.
	/// </summary>
	internal static unsafe char* BstrToWideString(_bstr_t* b)
	{
		int result;
		if (*(int*)b != 0)
		{
			result = *(int*)BstrDataGetWString((_bstr_t.Data_t*)(*(int*)b));
		}
		else
		{
			result = 0;
		}
		return (char*)result;
	}
	/// <summary>
	/// Releases both the BSTR and the cached narrow copy, each only if present.
	/// </summary>
	internal static unsafe void BstrDataFree(_bstr_t.Data_t* b)
	{
		if (*(int*)b != 0)
		{
			SysFreeString(*(int*)b);
		}
		if (*(int*)((int)b + 4) != 0)
		{
			DeleteArray(*(int*)((int)b + 4));
		}
	}
	internal static unsafe void BstrDataDestruct(_bstr_t.Data_t* b)
	{
		BstrDataFree(b);
	}
	/// <summary>
	/// Bit 0 of the flag requests freeing the block itself after its contents; without it only the
	/// contents are released.
	/// </summary>
	internal static unsafe void* BstrDataDeletingDestructor(_bstr_t.Data_t* b, uint c)
	{
		BstrDataDestruct(b);
		if ((c & 1u) != 0u)
		{
			delete(b);
		}
		return (void*)b;
	}
	/// <summary>
	/// Dropping the last reference destroys and deletes the block, so the pointer must not be used
	/// after the count reaches zero.
	/// </summary>
	internal static unsafe uint BstrDataRelease(_bstr_t.Data_t* b)
	{
		uint count = (uint)InterlockedDecrement((int*)((int)b + 8));
		if (count == 0u)
		{
			_bstr_t.Data_t* ptr = b;
			if (ptr != null)
			{
				BstrDataDeletingDestructor(ptr, 1u);
			}
		}
		return count;
	}
	/// <summary>
	/// The slot is cleared after releasing so a second release or destructor call does nothing.
	/// </summary>
	internal static unsafe void BstrFree(_bstr_t* b)
	{
		if (*(int*)b != 0)
		{
			BstrDataRelease((_bstr_t.Data_t*)(*(int*)b));
			*(int*)b = 0;
		}
	}
	internal static unsafe void BstrDestruct(_bstr_t* b)
	{
		BstrFree(b);
	}
	/// <summary>
	/// With fCopy set, a byte-exact duplicate is made, so embedded nulls are kept. Otherwise the
	/// block adopts the caller's BSTR and will free it on its final release.
	/// </summary>
	internal static unsafe _bstr_t.Data_t* BstrDataConstruct(_bstr_t.Data_t* b, char* bstr, [MarshalAs(UnmanagedType.U1)] bool fCopy)
	{
		*(int*)((int)b + 4) = 0;
		*(int*)((int)b + 8) = 1;
		if (fCopy && (bstr != (char*)0))
		{
			*(int*)b = (int)SysAllocStringByteLen((sbyte*)bstr, SysStringByteLen(bstr));
			if (*(int*)b == 0)
			{
				_com_issue_error(-2147024882);
			}
		}
		else
		{
			*(int*)b = (int)bstr;
		}
		return b;
	}
	internal static unsafe CRuntimeClass* AboutBoxGetBaseClass()
	{
		return DialogGetThisClass();
	}
	internal static unsafe void AboutBoxDoDataExchange(CDlgAboutBox* b, CDataExchange* pDX)
	{
		Wnd_DoDataExchange((CWnd*)b, pDX);
		DDX_Control(pDX, 1080, (CWnd*)((int)b + 116));
		DDX_Control(pDX, 1081, (CWnd*)((int)b + 200));
		DDX_Control(pDX, 1082, (CWnd*)((int)b + 284));
	}
	internal static unsafe AFX_MSGMAP* AboutBoxGetMessageMap(CDlgAboutBox* b)
	{
		return AboutBoxGetThisMessageMap();
	}
	internal static unsafe int DialogCreate(CDialog* b, uint nIDTemplate, CWnd* pParentWnd)
	{
		return DialogCreate(b, (ushort)nIDTemplate, pParentWnd);
	}
	internal static unsafe HBRUSH__* BrushGetSafeHandle(CBrush* b)
	{
		int handle;
		if (b == null)
		{
			handle = 0;
		}
		else
		{
			handle = *(int*)((int)b + 4);
		}
		return (HBRUSH__*)handle;
	}
	internal static unsafe CRuntimeClass* AddServerGetBaseClass()
	{
		return DialogGetThisClass();
	}
	internal static unsafe void AddServerDoDataExchange(CDlgAddServer* b, CDataExchange* pDX)
	{
		Wnd_DoDataExchange((CWnd*)b, pDX);
		DDX_Text(pDX, 1028, (CStringT*)((int)b + 116));
		DDX_Control(pDX, 1028, (CWnd*)((int)b + 120));
	}
	internal static unsafe AFX_MSGMAP* AddServerGetMessageMap(CDlgAddServer* b)
	{
		return AddServerGetThisMessageMap();
	}
	/// <summary>
	/// The dialog's focus is set explicitly, so 0 is returned to stop the framework from overriding
	/// it.
	/// </summary>
	internal static unsafe int AddServerOnInitDialog(CDlgAddServer* b)
	{
		DialogOnInitDialog((CDialog*)b);
		WndUpdateData((CWnd*)b, 1);
		WndSetFocus((CWnd*)((int)b + 120));
		return 0;
	}
	internal static unsafe CRuntimeClass* CcPropertiesGetBaseClass()
	{
		return DialogGetThisClass();
	}
	internal static unsafe void CcPropertiesDoDataExchange(CDlgCCProperties* b, CDataExchange* pDX)
	{
		Wnd_DoDataExchange((CWnd*)b, pDX);
		DDX_Control(pDX, 1011, (CWnd*)((int)b + 136));
	}
	internal static unsafe AFX_MSGMAP* CcPropertiesGetMessageMap(CDlgCCProperties* b)
	{
		return CcPropertiesGetThisMessageMap();
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ImageListReplaceIconTypeIsNull(CComCtlWrapper.ImageList_ReplaceIcon_Type* b)
	{
		int result;
		if (*(int*)b != 0)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return result != 0;
	}
	/// <summary>
	/// Prefers an already loaded module. The flag at offset 8 records whether the library was
	/// loaded here, and a failed load leaves the handle 0 so the next call tries again.
	/// </summary>
	internal static unsafe HINSTANCE__* DllIsolationWrapperBaseGetModuleHandle(CDllIsolationWrapperBase* b)
	{
		int loaded;
		if (*(int*)((int)b + 4) == 0)
		{
			*(int*)((int)b + 4) = (int)GetModuleHandleA(StringGetString((CSimpleStringT*)((int)b + 12)));
			if (*(int*)((int)b + 4) == 0)
			{
				*(int*)((int)b + 4) = (int)LoadLibraryA(StringGetString((CSimpleStringT*)((int)b + 12)));
				if (*(int*)((int)b + 4) != 0)
				{
					loaded = 1;
				}
				else
				{
					loaded = 0;
				}
				*(sbyte*)((int)b + 8) = (sbyte)loaded;
			}
		}
		return (HINSTANCE__*)(*(int*)((int)b + 4));
	}
	/// <summary>
	/// Index -1 appends the icon as a new image rather than replacing one.
	/// </summary>
	internal static unsafe int ImageListAdd(CImageList* b, HICON__* hIcon)
	{
		return AfxImageList_ReplaceIcon(*(int*)((int)b + 4), -1, hIcon);
	}
	internal static unsafe HICON__* WinAppLoadIcon(CWinApp* b, uint nIDResource)
	{
		// Resource type 14 is RT_GROUP_ICON, which selects the module that holds the icon group.
		return LoadIconA(AfxFindResourceHandle((ushort)nIDResource, 14), (ushort)nIDResource);
	}
	internal static unsafe CRuntimeClass* DevicePropsGetBaseClass()
	{
		return PropertySheetGetThisClass();
	}
	internal static unsafe AFX_MSGMAP* DevicePropsGetMessageMap(CDlgDeviceProps* b)
	{
		return DevicePropsGetThisMessageMap();
	}
	internal static unsafe CRuntimeClass* DevicePropsAddressGetBaseClass()
	{
		return PropertyPageGetThisClass();
	}
	internal static unsafe void DevicePropsAddressDoDataExchange(CDlgDevicePropsAddress* b, CDataExchange* pDX)
	{
		Wnd_DoDataExchange((CWnd*)b, pDX);
		DDX_Text(pDX, 1060, (CStringT*)((int)b + 140));
		DDX_Text(pDX, 1061, (CStringT*)((int)b + 144));
		DDX_Text(pDX, 1062, (CStringT*)((int)b + 148));
		DDX_Text(pDX, 1065, (CStringT*)((int)b + 152));
		DDX_Text(pDX, 1063, (CStringT*)((int)b + 156));
		DDX_Control(pDX, 1064, (CWnd*)((int)b + 160));
	}
	internal static unsafe AFX_MSGMAP* DevicePropsAddressGetMessageMap(CDlgDevicePropsAddress* b)
	{
		return DevicePropsAddressGetThisMessageMap();
	}
	/// <summary>
	/// The page is saved before the base OK or Apply runs, so edits are already stored when the
	/// sheet commits.
	/// </summary>
	internal static unsafe void DevicePropsAddressOnOK(CDlgDevicePropsAddress* b)
	{
		DevicePropsAddressSaveToDevice(b);
		PropertyPageOnOK((CPropertyPage*)b);
	}
	internal static unsafe int DevicePropsAddressOnKillActive(CDlgDevicePropsAddress* b)
	{
		DevicePropsAddressSaveToDevice(b);
		return PropertyPageOnKillActive((CPropertyPage*)b);
	}
	/// <summary>
	/// Any edit marks the page as modified, which enables the sheet's Apply button.
	/// </summary>
	internal static unsafe void DevicePropsAddressOnEditChange(CDlgDevicePropsAddress* b)
	{
		PropertyPageSetModified((CPropertyPage*)b, 1);
	}
	internal static unsafe void DevicePropsAddressOnSelChange(CDlgDevicePropsAddress* b)
	{
		PropertyPageSetModified((CPropertyPage*)b, 1);
	}
	internal static unsafe uint ComboBoxGetItemData(CComboBox* b, int nIndex)
	{
		return (uint)SendMessage((HWND__*)(*(int*)((int)b + 32)), 336u, (uint)nIndex, 0);
	}
	internal static unsafe int ComboBoxGetCurSel(CComboBox* b)
	{
		return SendMessage((HWND__*)(*(int*)((int)b + 32)), 327u, 0u, 0);
	}
	internal static unsafe int ComboBoxSelectString(CComboBox* b, int nStartAfter, sbyte* lpszString)
	{
		return SendMessage((HWND__*)(*(int*)((int)b + 32)), 333u, (uint)nStartAfter, (int)lpszString);
	}
	internal static unsafe int ComboBoxSetItemData(CComboBox* b, int nIndex, uint dwItemData)
	{
		return SendMessage((HWND__*)(*(int*)((int)b + 32)), 337u, (uint)nIndex, (int)dwItemData);
	}
	internal static unsafe int SendMessage(HWND__* hWnd, uint Msg, uint wParam, int lParam)
	{
		return SendMessageA(hWnd, Msg, wParam, lParam);
	}
	internal static unsafe int ComboBoxAddString(CComboBox* b, sbyte* lpszString)
	{
		return SendMessage((HWND__*)(*(int*)((int)b + 32)), 323u, 0u, (int)lpszString);
	}
	internal static unsafe CRuntimeClass* DevicePropsGeneralGetBaseClass()
	{
		return PropertyPageGetThisClass();
	}
	internal static unsafe void DevicePropsGeneralDoDataExchange(CDlgDevicePropsGeneral* b, CDataExchange* pDX)
	{
		Wnd_DoDataExchange((CWnd*)b, pDX);
		DDX_Text(pDX, 1028, (CStringT*)((int)b + 140));
		DDX_Text(pDX, 1029, (CStringT*)((int)b + 144));
		DDX_Text(pDX, 1034, (CStringT*)((int)b + 148));
		DDX_Text(pDX, 1001, (CStringT*)((int)b + 152));
		DDX_Text(pDX, 1036, (CStringT*)((int)b + 156));
		DDX_Text(pDX, 1038, (CStringT*)((int)b + 160));
		DDX_Text(pDX, 1039, (CStringT*)((int)b + 164));
		DDX_Text(pDX, 1040, (CStringT*)((int)b + 168));
		DDX_Text(pDX, 1042, (CStringT*)((int)b + 172));
		DDX_Text(pDX, 1030, (CStringT*)((int)b + 176));
	}
	internal static unsafe AFX_MSGMAP* DevicePropsGeneralGetMessageMap(CDlgDevicePropsGeneral* b)
	{
		return DevicePropsGeneralGetThisMessageMap();
	}
	internal static unsafe void DevicePropsGeneralOnOK(CDlgDevicePropsGeneral* b)
	{
		DevicePropsGeneralSaveToDevice(b);
		PropertyPageOnOK((CPropertyPage*)b);
	}
	internal static unsafe int DevicePropsGeneralOnKillActive(CDlgDevicePropsGeneral* b)
	{
		DevicePropsGeneralSaveToDevice(b);
		return PropertyPageOnKillActive((CPropertyPage*)b);
	}
	internal static unsafe void DevicePropsGeneralOnEditChange(CDlgDevicePropsGeneral* b)
	{
		PropertyPageSetModified((CPropertyPage*)b, 1);
	}
	internal static unsafe CRuntimeClass* DevicePropsOrganizationGetBaseClass()
	{
		return PropertyPageGetThisClass();
	}
	internal static unsafe void DevicePropsOrganizationDoDataExchange(CDlgDevicePropsOrganization* b, CDataExchange* pDX)
	{
		Wnd_DoDataExchange((CWnd*)b, pDX);
		DDX_Text(pDX, 1071, (CStringT*)((int)b + 140));
		DDX_Text(pDX, 1072, (CStringT*)((int)b + 144));
		DDX_Text(pDX, 1073, (CStringT*)((int)b + 148));
		DDX_Text(pDX, 1074, (CStringT*)((int)b + 152));
	}
	internal static unsafe AFX_MSGMAP* DevicePropsOrganizationGetMessageMap(CDlgDevicePropsOrganization* b)
	{
		return DevicePropsOrganizationGetThisMessageMap();
	}
	/// <summary>
	/// Pulls control values into members, then copies them into the object at offset 136.
	/// </summary>
	internal static unsafe void DevicePropsOrganizationSaveToDevice(CDlgDevicePropsOrganization* b)
	{
		WndUpdateData((CWnd*)b, 1);
		StringAssign((int)(*(int*)((int)b + 136)) + 160, (CStringT*)((int)b + 140));
		StringAssign((int)(*(int*)((int)b + 136)) + 164, (CStringT*)((int)b + 144));
		StringAssign((int)(*(int*)((int)b + 136)) + 168, (CStringT*)((int)b + 148));
		StringAssign((int)(*(int*)((int)b + 136)) + 172, (CStringT*)((int)b + 152));
	}
	internal static unsafe void DevicePropsOrganizationOnOK(CDlgDevicePropsOrganization* b)
	{
		DevicePropsOrganizationSaveToDevice(b);
		PropertyPageOnOK((CPropertyPage*)b);
	}
	internal static unsafe int DevicePropsOrganizationOnKillActive(CDlgDevicePropsOrganization* b)
	{
		DevicePropsOrganizationSaveToDevice(b);
		return PropertyPageOnKillActive((CPropertyPage*)b);
	}
	internal static unsafe void DevicePropsOrganizationOnEditChange(CDlgDevicePropsOrganization* b)
	{
		PropertyPageSetModified((CPropertyPage*)b, 1);
	}
	internal static unsafe CRuntimeClass* DevicePropsTelephonesGetBaseClass()
	{
		return PropertyPageGetThisClass();
	}
	internal static unsafe void DevicePropsTelephonesDoDataExchange(CDlgDevicePropsTelephones* b, CDataExchange* pDX)
	{
		Wnd_DoDataExchange((CWnd*)b, pDX);
		DDX_Text(pDX, 1003, (CStringT*)((int)b + 140));
		DDX_Text(pDX, 1066, (CStringT*)((int)b + 144));
		DDX_Text(pDX, 1067, (CStringT*)((int)b + 148));
		DDX_Text(pDX, 1068, (CStringT*)((int)b + 152));
		DDX_Text(pDX, 1069, (CStringT*)((int)b + 156));
		DDX_Text(pDX, 1070, (CStringT*)((int)b + 160));
	}
	internal static unsafe AFX_MSGMAP* DevicePropsTelephonesGetMessageMap(CDlgDevicePropsTelephones* b)
	{
		return DevicePropsTelephonesGetThisMessageMap();
	}
	/// <summary>
	/// Same pattern for phone numbers: six members go into consecutive fields of the target object,
	/// starting at its offset 136.
	/// </summary>
	internal static unsafe void DevicePropsTelephonesSaveToDevice(CDlgDevicePropsTelephones* b)
	{
		WndUpdateData((CWnd*)b, 1);
		StringAssign((int)(*(int*)((int)b + 136)) + 136, (CStringT*)((int)b + 140));
		StringAssign((int)(*(int*)((int)b + 136)) + 140, (CStringT*)((int)b + 144));
		StringAssign((int)(*(int*)((int)b + 136)) + 144, (CStringT*)((int)b + 148));
		StringAssign((int)(*(int*)((int)b + 136)) + 148, (CStringT*)((int)b + 152));
		StringAssign((int)(*(int*)((int)b + 136)) + 152, (CStringT*)((int)b + 156));
		StringAssign((int)(*(int*)((int)b + 136)) + 156, (CStringT*)((int)b + 160));
	}
	internal static unsafe void DevicePropsTelephonesOnOK(CDlgDevicePropsTelephones* b)
	{
		DevicePropsTelephonesSaveToDevice(b);
		PropertyPageOnOK((CPropertyPage*)b);
	}
	internal static unsafe int DevicePropsTelephonesOnKillActive(CDlgDevicePropsTelephones* b)
	{
		DevicePropsTelephonesSaveToDevice(b);
		return PropertyPageOnKillActive((CPropertyPage*)b);
	}
	internal static unsafe void DevicePropsTelephonesOnEditChange(CDlgDevicePropsTelephones* b)
	{
		PropertyPageSetModified((CPropertyPage*)b, 1);
	}
	internal static unsafe CRuntimeClass* DevicePropsTextMessagingGetBaseClass()
	{
		return PropertyPageGetThisClass();
	}
	internal static unsafe void DevicePropsTextMessagingDoDataExchange(CDlgDevicePropsTextMessaging* b, CDataExchange* pDX)
	{
		Wnd_DoDataExchange((CWnd*)b, pDX);
		DDX_Control(pDX, 1026, (CWnd*)((int)b + 156));
		DDX_Control(pDX, 1024, (CWnd*)((int)b + 240));
		DDX_Control(pDX, 1032, (CWnd*)((int)b + 324));
		DDX_Control(pDX, 1034, (CWnd*)((int)b + 408));
		DDX_Control(pDX, 1022, (CWnd*)((int)b + 492));
		DDX_Control(pDX, 1021, (CWnd*)((int)b + 576));
		DDX_Control(pDX, 1031, (CWnd*)((int)b + 660));
		DDX_Control(pDX, 1033, (CWnd*)((int)b + 744));
		DDX_Control(pDX, 1148, (CWnd*)((int)b + 828));
		DDX_Control(pDX, 1139, (CWnd*)((int)b + 1780));
		DDX_Control(pDX, 1145, (CWnd*)((int)b + 1312));
		DDX_Control(pDX, 1030, (CWnd*)((int)b + 1612));
		DDX_Control(pDX, 1153, (CWnd*)((int)b + 1696));
		DDX_Radio(pDX, 1028, (int*)((int)b + 1440));
		DDX_Check(pDX, 1146, (int*)((int)b + 1308));
		DDX_Check(pDX, 1148, (int*)((int)b + 940));
		DDX_Check(pDX, 1044, (int*)((int)b + 1216));
		DDX_Text(pDX, 1104, (CStringT*)((int)b + 1212));
		DDX_Text(pDX, 1021, (CStringT*)((int)b + 1400));
		DDX_Text(pDX, 1020, (CStringT*)((int)b + 1404));
		DDX_Text(pDX, 1022, (CStringT*)((int)b + 1408));
		DDX_Text(pDX, 1031, (CStringT*)((int)b + 1412));
		DDX_Text(pDX, 1033, (CStringT*)((int)b + 1416));
		DDX_Text(pDX, 1024, (CStringT*)((int)b + 1420));
		DDX_Text(pDX, 1023, (CStringT*)((int)b + 1424));
		DDX_Text(pDX, 1026, (CStringT*)((int)b + 1428));
		DDX_Text(pDX, 1032, (CStringT*)((int)b + 1432));
		DDX_Text(pDX, 1034, (CStringT*)((int)b + 1436));
		DDX_Check(pDX, 1000, (int*)((int)b + 1396));
		DDX_Text(pDX, 1007, (CStringT*)((int)b + 916));
		DDX_Text(pDX, 1008, (CStringT*)((int)b + 920));
		DDX_Text(pDX, 1009, (CStringT*)((int)b + 924));
		DDX_Text(pDX, 1011, (CStringT*)((int)b + 928));
		DDX_Text(pDX, 1012, (CStringT*)((int)b + 932));
		DDX_Control(pDX, 1039, (CWnd*)((int)b + 1864));
		DDX_Control(pDX, 1088, (CWnd*)((int)b + 1980));
		DDX_Control(pDX, 1089, (CWnd*)((int)b + 2096));
		DDX_Control(pDX, 1090, (CWnd*)((int)b + 2184));
		DDX_Control(pDX, 1091, (CWnd*)((int)b + 2272));
		DDX_Control(pDX, 1092, (CWnd*)((int)b + 2360));
		DDX_Control(pDX, 1093, (CWnd*)((int)b + 2448));
		DDX_Control(pDX, 1094, (CWnd*)((int)b + 2536));
		DDX_Control(pDX, 1095, (CWnd*)((int)b + 2624));
		DDX_Control(pDX, 1096, (CWnd*)((int)b + 2712));
		DDX_Control(pDX, 1097, (CWnd*)((int)b + 2800));
		DDX_Control(pDX, 1098, (CWnd*)((int)b + 2888));
		DDX_Control(pDX, 1099, (CWnd*)((int)b + 2976));
		DDX_Control(pDX, 1100, (CWnd*)((int)b + 3064));
		DDX_Control(pDX, 1101, (CWnd*)((int)b + 3152));
		DDX_Control(pDX, 1102, (CWnd*)((int)b + 3240));
		DDX_Control(pDX, 1106, (CWnd*)((int)b + 3328));
		DDX_Control(pDX, 1109, (CWnd*)((int)b + 3416));
		DDX_Control(pDX, 1110, (CWnd*)((int)b + 3504));
		DDX_Control(pDX, 1111, (CWnd*)((int)b + 3592));
		DDX_Control(pDX, 1112, (CWnd*)((int)b + 3680));
		DDX_Control(pDX, 1113, (CWnd*)((int)b + 3768));
		DDX_Control(pDX, 1114, (CWnd*)((int)b + 3856));
		DDX_Control(pDX, 1115, (CWnd*)((int)b + 3944));
		DDX_Control(pDX, 1116, (CWnd*)((int)b + 4032));
		DDX_Control(pDX, 1117, (CWnd*)((int)b + 4120));
		DDX_Control(pDX, 1118, (CWnd*)((int)b + 4208));
		DDX_Control(pDX, 1119, (CWnd*)((int)b + 4296));
		DDX_Control(pDX, 1120, (CWnd*)((int)b + 4384));
		DDX_Control(pDX, 1121, (CWnd*)((int)b + 4472));
		DDX_Control(pDX, 1122, (CWnd*)((int)b + 4560));
		DDX_Control(pDX, 1123, (CWnd*)((int)b + 4648));
		DDX_Control(pDX, 1124, (CWnd*)((int)b + 4736));
		DDX_Control(pDX, 1125, (CWnd*)((int)b + 4824));
		DDX_Control(pDX, 1126, (CWnd*)((int)b + 4912));
		DDX_Control(pDX, 1127, (CWnd*)((int)b + 5000));
		DDX_Control(pDX, 1128, (CWnd*)((int)b + 5088));
		DDX_Control(pDX, 1129, (CWnd*)((int)b + 5176));
		DDX_Control(pDX, 1130, (CWnd*)((int)b + 5264));
		DDX_Control(pDX, 1131, (CWnd*)((int)b + 5352));
		DDX_Control(pDX, 1132, (CWnd*)((int)b + 5440));
		DDX_Control(pDX, 1133, (CWnd*)((int)b + 5528));
		DDX_Control(pDX, 1134, (CWnd*)((int)b + 5616));
		DDX_Control(pDX, 1135, (CWnd*)((int)b + 5704));
		DDX_Control(pDX, 1136, (CWnd*)((int)b + 5792));
		DDX_Control(pDX, 1137, (CWnd*)((int)b + 5880));
		DDX_Control(pDX, 1138, (CWnd*)((int)b + 5968));
		DDX_Control(pDX, 1141, (CWnd*)((int)b + 6056));
		DDX_Control(pDX, 1142, (CWnd*)((int)b + 6144));
		DDX_Control(pDX, 1143, (CWnd*)((int)b + 6232));
		DDX_Control(pDX, 1055, (CWnd*)((int)b + 1528));
		DDX_Control(pDX, 1056, (CWnd*)((int)b + 1444));
		DDX_Text(pDX, 1010, (CStringT*)((int)b + 936));
		DDX_Check(pDX, 1006, (int*)((int)b + 1220));
		DDX_Control(pDX, 1010, (CWnd*)((int)b + 1224));
		DDX_Check(pDX, 1035, (int*)((int)b + 944));
		DDX_Check(pDX, 1036, (int*)((int)b + 948));
		DDX_Check(pDX, 1037, (int*)((int)b + 952));
		DDX_Check(pDX, 1038, (int*)((int)b + 956));
		DDX_Control(pDX, 1036, (CWnd*)((int)b + 960));
		DDX_Control(pDX, 1037, (CWnd*)((int)b + 1044));
		DDX_Control(pDX, 1038, (CWnd*)((int)b + 1128));
		DDX_Text(pDX, 1013, (CStringT*)((int)b + 6320));
	}
	internal static unsafe AFX_MSGMAP* DevicePropsTextMessagingGetMessageMap(CDlgDevicePropsTextMessaging* b)
	{
		return DevicePropsTextMessagingGetThisMessageMap();
	}
	internal static unsafe void DevicePropsTextMessagingOnOK(CDlgDevicePropsTextMessaging* b)
	{
		DevicePropsTextMessagingSaveToDevice(b);
		PropertyPageOnOK((CPropertyPage*)b);
	}
	/// <summary>
	/// Toggles the 24 hourly checkboxes, which sit 88 bytes apart: if any is unchecked all become
	/// checked, otherwise all are cleared. The page is then marked modified.
	/// </summary>
	internal static unsafe void DevicePropsTextMessagingToggleFirstHourRow(CDlgDevicePropsTextMessaging* b)
	{
		int check = 0;
		for (int i = 0; i < 24; i++)
		{
			if (ColoredCheckBox_GetCheck((CColoredCheckBox*)((int)b + 2096 + i * 88)) == 0)
			{
				check = 1;
			}
		}
		for (int i = 0; i < 24; i++)
		{
			ColoredCheckBox_SetCheck((CColoredCheckBox*)((int)b + 2096 + i * 88), check);
		}
		PropertyPageSetModified((CPropertyPage*)b, 1);
	}
	/// <summary>
	/// Same toggle for the second 24-hour row, starting at offset 4208.
	/// </summary>
	internal static unsafe void DevicePropsTextMessagingToggleSecondHourRow(CDlgDevicePropsTextMessaging* b)
	{
		int check = 0;
		for (int i = 0; i < 24; i++)
		{
			if (ColoredCheckBox_GetCheck((CColoredCheckBox*)((int)b + 4208 + i * 88)) == 0)
			{
				check = 1;
			}
		}
		for (int i = 0; i < 24; i++)
		{
			ColoredCheckBox_SetCheck((CColoredCheckBox*)((int)b + 4208 + i * 88), check);
		}
		PropertyPageSetModified((CPropertyPage*)b, 1);
	}
	internal static unsafe void DevicePropsTextMessagingOnEditChange(CDlgDevicePropsTextMessaging* b)
	{
		PropertyPageSetModified((CPropertyPage*)b, 1);
	}
	/// <summary>
	/// The three related controls are enabled only while the list box has a selection; -1 means no
	/// selection.
	/// </summary>
	internal static unsafe void DevicePropsTextMessagingOnListSelChange(CDlgDevicePropsTextMessaging* b)
	{
		WndUpdateData((CWnd*)b, 1);
		if (ListBoxGetCurSel((CListBox*)((int)b + 1696)) != -1)
		{
			Wnd_EnableWindow((CWnd*)((int)b + 1612), 1);
			Wnd_EnableWindow((CWnd*)((int)b + 1528), 1);
			Wnd_EnableWindow((CWnd*)((int)b + 1444), 1);
		}
		else
		{
			Wnd_EnableWindow((CWnd*)((int)b + 1612), 0);
			Wnd_EnableWindow((CWnd*)((int)b + 1528), 0);
			Wnd_EnableWindow((CWnd*)((int)b + 1444), 0);
		}
	}
	internal static unsafe void DevicePropsTextMessagingOnCheckChange(CDlgDevicePropsTextMessaging* b)
	{
		PropertyPageSetModified((CPropertyPage*)b, 1);
	}
	/// <summary>
	/// The options checkbox value is read after the control data is refreshed, then it enables or
	/// disables the three dependent checkboxes.
	/// </summary>
	internal static unsafe void DevicePropsTextMessagingOnOptionsCheck(CDlgDevicePropsTextMessaging* b)
	{
		WndUpdateData((CWnd*)b, 1);
		if (*(int*)((int)b + 944) != 0)
		{
			Wnd_EnableWindow((CWnd*)((int)b + 960), 1);
			Wnd_EnableWindow((CWnd*)((int)b + 1044), 1);
			Wnd_EnableWindow((CWnd*)((int)b + 1128), 1);
		}
		else
		{
			Wnd_EnableWindow((CWnd*)((int)b + 960), 0);
			Wnd_EnableWindow((CWnd*)((int)b + 1044), 0);
			Wnd_EnableWindow((CWnd*)((int)b + 1128), 0);
		}
		PropertyPageSetModified((CPropertyPage*)b, 1);
	}
	/// <summary>
	/// The temporary CWnd that MFC wraps the focus handle in may be freed on idle, so it must not
	/// be kept.
	/// </summary>
	internal static unsafe CWnd* WndGetFocus()
	{
		return WndFromHandle(GetFocus());
	}
	internal static unsafe void ListBoxResetContent(CListBox* b)
	{
		// Empties the list box completely.
		SendMessage((HWND__*)(*(int*)((int)b + 32)), 388u, 0u, 0);
	}
	internal static unsafe int ListBoxSetCurSel(CListBox* b, int nSelect)
	{
		return SendMessage((HWND__*)(*(int*)((int)b + 32)), 390u, (uint)nSelect, 0);
	}
	internal static unsafe int ListBoxInsertString(CListBox* b, int nIndex, sbyte* lpszItem)
	{
		return SendMessage((HWND__*)(*(int*)((int)b + 32)), 385u, (uint)nIndex, (int)lpszItem);
	}
	/// <summary>
	/// Returns the number of items still left, or LB_ERR for a bad index.
	/// </summary>
	internal static unsafe int ListBoxDeleteString(CListBox* b, uint nIndex)
	{
		return SendMessage((HWND__*)(*(int*)((int)b + 32)), 386u, nIndex, 0);
	}
	internal static unsafe int ListBoxGetCurSel(CListBox* b)
	{
		return SendMessage((HWND__*)(*(int*)((int)b + 32)), 392u, 0u, 0);
	}
	internal static unsafe int ButtonGetCheck(CButton* b)
	{
		return SendMessage((HWND__*)(*(int*)((int)b + 32)), 240u, 0u, 0);
	}
	/// <summary>
	/// Message 395 is LB_GETCOUNT: the number of items in the list.
	/// </summary>
	internal static unsafe int ListBoxGetCount(CListBox* b)
	{
		return SendMessage((HWND__*)(*(int*)((int)b + 32)), 395u, 0u, 0);
	}
	/// <summary>
	/// wParam 1 is IMAGE_ICON; the previous image is returned and stays owned by the caller.
	/// </summary>
	internal static unsafe HICON__* ButtonSetIcon(CButton* b, HICON__* hIcon)
	{
		return (HICON__*)SendMessage((HWND__*)(*(int*)((int)b + 32)), 247u, 1u, (int)hIcon);
	}
	/// <summary>
	/// Returns the event mask that was in effect before this call.
	/// </summary>
	internal static unsafe uint RichEditCtrlSetEventMask(CRichEditCtrl* b, uint dwEventMask)
	{
		return (uint)SendMessage((HWND__*)(*(int*)((int)b + 32)), 1093u, 0u, (int)dwEventMask);
	}
	internal static unsafe void ButtonSetCheck(CButton* b, int nCheck)
	{
		SendMessage((HWND__*)(*(int*)((int)b + 32)), 241u, (uint)nCheck, 0);
	}
	internal static unsafe int ListBoxAddString(CListBox* b, sbyte* lpszItem)
	{
		return SendMessage((HWND__*)(*(int*)((int)b + 32)), 384u, 0u, (int)lpszItem);
	}
}
