using System.Runtime.InteropServices;
using ATL;

internal partial class Module1
{
	/// <summary>
	/// Constructs a COM smart pointer: the interface slot is zeroed before creation, so a failed
	/// create leaves it null instead of holding garbage.
	/// </summary>
	internal static unsafe bg* emj(bg* b, sbyte* str, IUnknown* pOuter, uint dwClsContext)
	{
		*((int*)b) = 0;
		int c = emn(b, str, pOuter, dwClsContext);
		// E_NOINTERFACE (0x80004002) is tolerated and leaves the pointer empty; every other
		// failing HRESULT raises a _com_error.
		if ((c < 0) && (c != -2147467262))
		{
			_com_issue_error((int)c);
		}
		return b;
	}
	internal static unsafe void emk(bg* b)
	{
		emo(b);
	}
	internal static unsafe _GUID* emp()
	{
		return emr();
	}
	internal static unsafe _GUID* emq()
	{
		return ems();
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
	internal static unsafe void** emt(CPtrList* b, __POSITION* position)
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
	internal static unsafe int emu(CWordArray* b, ushort newElement)
	{
		int num = *(int*)((int)b + 8);
		gbl(b, num, newElement);
		return num;
	}
	internal static unsafe void emv(CException* b)
	{
		efp((CObject*)b);
	}
	/// <summary>
	/// Increments the shared reference count atomically so copies on other threads stay consistent;
	/// the returned value is re-read afterwards and may already reflect other threads.
	/// </summary>
	internal static unsafe uint emz(_bstr_t.Data_t* b)
	{
		InterlockedIncrement((int*)((int)b + 8));
		return (uint)(*(int*)((int)b + 8));
	}
	internal static unsafe void ena(_bstr_t* b)
	{
		if (*(int*)b != 0)
		{
			emz((_bstr_t.Data_t*)(*(int*)b));
		}
	}
	/// <summary>
	/// Copy shares the same data block and adds one reference; no string is duplicated.
	/// </summary>
	internal static unsafe _bstr_t* enb(_bstr_t* b, _bstr_t* s)
	{
		*(int*)b = *(int*)s;
		ena(b);
		return b;
	}
	/// <summary>
	/// The narrow copy is built lazily on first request and cached at offset 4; later calls return
	/// the cached buffer.
	/// </summary>
	internal static unsafe sbyte* end(_bstr_t.Data_t* b)
	{
		if (*(int*)((int)b + 4) == 0)
		{
			*(int*)((int)b + 4) = (int)gbx(*(int*)b);
		}
		return (sbyte*)(*(int*)((int)b + 4));
	}
	internal static unsafe int enf(_com_error* b)
	{
		return *(int*)((int)b + 4);
	}
	/// <summary>
	/// A new block starts with no narrow cache and a reference count of 1.
	/// </summary>
	internal static unsafe _bstr_t.Data_t* eng(_bstr_t.Data_t* b, char* s)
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
	internal static unsafe _bstr_t.Data_t* eng(_bstr_t.Data_t* b, sbyte* s)
	{
		*(int*)((int)b + 4) = 0;
		*(int*)((int)b + 8) = 1;
		*(int*)b = (int)fzz(s);
		return b;
	}
	internal static unsafe void** enh(CPtrList* b)
	{
		return (void**)(*(int*)((int)b + 4) + 8);
	}
	internal static unsafe int eni(CPtrList* b)
	{
		return *(int*)((int)b + 12);
	}
	internal static unsafe char** enj(_bstr_t.Data_t* b)
	{
		return (char**)b;
	}
	/// <summary>
	/// An empty wrapper yields a null wide pointer instead of failing.
	/// </summary>
	internal static unsafe char* enk(_bstr_t* b)
	{
		int result;
		if (*(int*)b != 0)
		{
			result = *(int*)enj((_bstr_t.Data_t*)(*(int*)b));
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
	internal static unsafe void enl(_bstr_t.Data_t* b)
	{
		if (*(int*)b != 0)
		{
			SysFreeString(*(int*)b);
		}
		if (*(int*)((int)b + 4) != 0)
		{
			fux(*(int*)((int)b + 4));
		}
	}
	internal static unsafe void enm(_bstr_t.Data_t* b)
	{
		enl(b);
	}
	/// <summary>
	/// Bit 0 of the flag requests freeing the block itself after its contents; without it only the
	/// contents are released.
	/// </summary>
	internal static unsafe void* enn(_bstr_t.Data_t* b, uint c)
	{
		enm(b);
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
	internal static unsafe uint eno(_bstr_t.Data_t* b)
	{
		uint count = (uint)InterlockedDecrement((int*)((int)b + 8));
		if (count == 0u)
		{
			_bstr_t.Data_t* ptr = b;
			if (ptr != null)
			{
				enn(ptr, 1u);
			}
		}
		return count;
	}
	/// <summary>
	/// The slot is cleared after releasing so a second release or destructor call does nothing.
	/// </summary>
	internal static unsafe void enp(_bstr_t* b)
	{
		if (*(int*)b != 0)
		{
			eno((_bstr_t.Data_t*)(*(int*)b));
			*(int*)b = 0;
		}
	}
	internal static unsafe void enq(_bstr_t* b)
	{
		enp(b);
	}
	internal static unsafe void* enr(uint sz)
	{
		return @new(sz);
	}
	/// <summary>
	/// With fCopy set, a byte-exact duplicate is made, so embedded nulls are kept. Otherwise the
	/// block adopts the caller's BSTR and will free it on its final release.
	/// </summary>
	internal static unsafe _bstr_t.Data_t* eng(_bstr_t.Data_t* b, char* bstr, [MarshalAs(UnmanagedType.U1)] bool fCopy)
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
	internal static unsafe CRuntimeClass* ens()
	{
		return gcy();
	}
	internal static unsafe void eny(CDlgAboutBox* b, CDataExchange* pDX)
	{
		eej((CWnd*)b, pDX);
		DDX_Control(pDX, 1080, (CWnd*)((int)b + 116));
		DDX_Control(pDX, 1081, (CWnd*)((int)b + 200));
		DDX_Control(pDX, 1082, (CWnd*)((int)b + 284));
	}
	internal static unsafe AFX_MSGMAP* enz(CDlgAboutBox* b)
	{
		return eoa();
	}
	internal static unsafe int eog(CDialog* b, uint nIDTemplate, CWnd* pParentWnd)
	{
		return eog(b, (ushort)nIDTemplate, pParentWnd);
	}
	internal static unsafe HBRUSH__* eoj(CBrush* b)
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
	internal static unsafe CRuntimeClass* eom()
	{
		return gcy();
	}
	internal static unsafe void eos(CDlgAddServer* b, CDataExchange* pDX)
	{
		eej((CWnd*)b, pDX);
		DDX_Text(pDX, 1028, (ck*)((int)b + 116));
		DDX_Control(pDX, 1028, (CWnd*)((int)b + 120));
	}
	internal static unsafe AFX_MSGMAP* eot(CDlgAddServer* b)
	{
		return eou();
	}
	/// <summary>
	/// The dialog's focus is set explicitly, so 0 is returned to stop the framework from overriding
	/// it.
	/// </summary>
	internal static unsafe int eow(CDlgAddServer* b)
	{
		gcp((CDialog*)b);
		gda((CWnd*)b, 1);
		gcz((CWnd*)((int)b + 120));
		return 0;
	}
	internal static unsafe CRuntimeClass* eox()
	{
		return gcy();
	}
	internal static unsafe void epd(CDlgCCProperties* b, CDataExchange* pDX)
	{
		eej((CWnd*)b, pDX);
		DDX_Control(pDX, 1011, (CWnd*)((int)b + 136));
	}
	internal static unsafe AFX_MSGMAP* epe(CDlgCCProperties* b)
	{
		return epf();
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool epk(CComCtlWrapper.ImageList_ReplaceIcon_Type* b)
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
	internal static unsafe HINSTANCE__* epm(CDllIsolationWrapperBase* b)
	{
		int loaded;
		if (*(int*)((int)b + 4) == 0)
		{
			*(int*)((int)b + 4) = (int)GetModuleHandleA(gav((cj*)((int)b + 12)));
			if (*(int*)((int)b + 4) == 0)
			{
				*(int*)((int)b + 4) = (int)LoadLibraryA(gav((cj*)((int)b + 12)));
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
	internal static unsafe int epq(CImageList* b, HICON__* hIcon)
	{
		return AfxImageList_ReplaceIcon(*(int*)((int)b + 4), -1, hIcon);
	}
	internal static unsafe HICON__* epr(CWinApp* b, uint nIDResource)
	{
		// Resource type 14 is RT_GROUP_ICON, which selects the module that holds the icon group.
		return LoadIconA(AfxFindResourceHandle((ushort)nIDResource, 14), (ushort)nIDResource);
	}
	internal static unsafe CRuntimeClass* eps()
	{
		return gib();
	}
	internal static unsafe AFX_MSGMAP* epy(CDlgDeviceProps* b)
	{
		return epz();
	}
	internal static unsafe CRuntimeClass* eqa()
	{
		return gjc();
	}
	internal static unsafe void eqg(CDlgDevicePropsAddress* b, CDataExchange* pDX)
	{
		eej((CWnd*)b, pDX);
		DDX_Text(pDX, 1060, (ck*)((int)b + 140));
		DDX_Text(pDX, 1061, (ck*)((int)b + 144));
		DDX_Text(pDX, 1062, (ck*)((int)b + 148));
		DDX_Text(pDX, 1065, (ck*)((int)b + 152));
		DDX_Text(pDX, 1063, (ck*)((int)b + 156));
		DDX_Control(pDX, 1064, (CWnd*)((int)b + 160));
	}
	internal static unsafe AFX_MSGMAP* eqh(CDlgDevicePropsAddress* b)
	{
		return eqi();
	}
	/// <summary>
	/// The page is saved before the base OK or Apply runs, so edits are already stored when the
	/// sheet commits.
	/// </summary>
	internal static unsafe void eql(CDlgDevicePropsAddress* b)
	{
		eqk(b);
		gip((CPropertyPage*)b);
	}
	internal static unsafe int eqm(CDlgDevicePropsAddress* b)
	{
		eqk(b);
		return gio((CPropertyPage*)b);
	}
	/// <summary>
	/// Any edit marks the page as modified, which enables the sheet's Apply button.
	/// </summary>
	internal static unsafe void eqn(CDlgDevicePropsAddress* b)
	{
		gin((CPropertyPage*)b, 1);
	}
	internal static unsafe void eqo(CDlgDevicePropsAddress* b)
	{
		gin((CPropertyPage*)b, 1);
	}
	internal static unsafe uint eqr(CComboBox* b, int nIndex)
	{
		return (uint)SendMessage((HWND__*)(*(int*)((int)b + 32)), 336u, (uint)nIndex, 0);
	}
	internal static unsafe int eqs(CComboBox* b)
	{
		return SendMessage((HWND__*)(*(int*)((int)b + 32)), 327u, 0u, 0);
	}
	internal static unsafe int eqt(CComboBox* b, int nStartAfter, sbyte* lpszString)
	{
		return SendMessage((HWND__*)(*(int*)((int)b + 32)), 333u, (uint)nStartAfter, (int)lpszString);
	}
	internal static unsafe int equ(CComboBox* b, int nIndex, uint dwItemData)
	{
		return SendMessage((HWND__*)(*(int*)((int)b + 32)), 337u, (uint)nIndex, (int)dwItemData);
	}
	internal static unsafe int SendMessage(HWND__* hWnd, uint Msg, uint wParam, int lParam)
	{
		return SendMessageA(hWnd, Msg, wParam, lParam);
	}
	internal static unsafe int eqv(CComboBox* b, sbyte* lpszString)
	{
		return SendMessage((HWND__*)(*(int*)((int)b + 32)), 323u, 0u, (int)lpszString);
	}
	internal static unsafe CRuntimeClass* eqy()
	{
		return gjc();
	}
	internal static unsafe void ere(CDlgDevicePropsGeneral* b, CDataExchange* pDX)
	{
		eej((CWnd*)b, pDX);
		DDX_Text(pDX, 1028, (ck*)((int)b + 140));
		DDX_Text(pDX, 1029, (ck*)((int)b + 144));
		DDX_Text(pDX, 1034, (ck*)((int)b + 148));
		DDX_Text(pDX, 1001, (ck*)((int)b + 152));
		DDX_Text(pDX, 1036, (ck*)((int)b + 156));
		DDX_Text(pDX, 1038, (ck*)((int)b + 160));
		DDX_Text(pDX, 1039, (ck*)((int)b + 164));
		DDX_Text(pDX, 1040, (ck*)((int)b + 168));
		DDX_Text(pDX, 1042, (ck*)((int)b + 172));
		DDX_Text(pDX, 1030, (ck*)((int)b + 176));
	}
	internal static unsafe AFX_MSGMAP* erf(CDlgDevicePropsGeneral* b)
	{
		return erg();
	}
	internal static unsafe void eri(CDlgDevicePropsGeneral* b)
	{
		erh(b);
		gip((CPropertyPage*)b);
	}
	internal static unsafe int erj(CDlgDevicePropsGeneral* b)
	{
		erh(b);
		return gio((CPropertyPage*)b);
	}
	internal static unsafe void erk(CDlgDevicePropsGeneral* b)
	{
		gin((CPropertyPage*)b, 1);
	}
	internal static unsafe CRuntimeClass* erm()
	{
		return gjc();
	}
	internal static unsafe void ers(CDlgDevicePropsOrganization* b, CDataExchange* pDX)
	{
		eej((CWnd*)b, pDX);
		DDX_Text(pDX, 1071, (ck*)((int)b + 140));
		DDX_Text(pDX, 1072, (ck*)((int)b + 144));
		DDX_Text(pDX, 1073, (ck*)((int)b + 148));
		DDX_Text(pDX, 1074, (ck*)((int)b + 152));
	}
	internal static unsafe AFX_MSGMAP* ert(CDlgDevicePropsOrganization* b)
	{
		return eru();
	}
	/// <summary>
	/// Pulls control values into members, then copies them into the object at offset 136.
	/// </summary>
	internal static unsafe void erv(CDlgDevicePropsOrganization* b)
	{
		gda((CWnd*)b, 1);
		fzy((int)(*(int*)((int)b + 136)) + 160, (ck*)((int)b + 140));
		fzy((int)(*(int*)((int)b + 136)) + 164, (ck*)((int)b + 144));
		fzy((int)(*(int*)((int)b + 136)) + 168, (ck*)((int)b + 148));
		fzy((int)(*(int*)((int)b + 136)) + 172, (ck*)((int)b + 152));
	}
	internal static unsafe void erw(CDlgDevicePropsOrganization* b)
	{
		erv(b);
		gip((CPropertyPage*)b);
	}
	internal static unsafe int erx(CDlgDevicePropsOrganization* b)
	{
		erv(b);
		return gio((CPropertyPage*)b);
	}
	internal static unsafe void ery(CDlgDevicePropsOrganization* b)
	{
		gin((CPropertyPage*)b, 1);
	}
	internal static unsafe CRuntimeClass* ese()
	{
		return gjc();
	}
	internal static unsafe void esk(CDlgDevicePropsTelephones* b, CDataExchange* pDX)
	{
		eej((CWnd*)b, pDX);
		DDX_Text(pDX, 1003, (ck*)((int)b + 140));
		DDX_Text(pDX, 1066, (ck*)((int)b + 144));
		DDX_Text(pDX, 1067, (ck*)((int)b + 148));
		DDX_Text(pDX, 1068, (ck*)((int)b + 152));
		DDX_Text(pDX, 1069, (ck*)((int)b + 156));
		DDX_Text(pDX, 1070, (ck*)((int)b + 160));
	}
	internal static unsafe AFX_MSGMAP* esl(CDlgDevicePropsTelephones* b)
	{
		return esm();
	}
	/// <summary>
	/// Same pattern for phone numbers: six members go into consecutive fields of the target object,
	/// starting at its offset 136.
	/// </summary>
	internal static unsafe void esn(CDlgDevicePropsTelephones* b)
	{
		gda((CWnd*)b, 1);
		fzy((int)(*(int*)((int)b + 136)) + 136, (ck*)((int)b + 140));
		fzy((int)(*(int*)((int)b + 136)) + 140, (ck*)((int)b + 144));
		fzy((int)(*(int*)((int)b + 136)) + 144, (ck*)((int)b + 148));
		fzy((int)(*(int*)((int)b + 136)) + 148, (ck*)((int)b + 152));
		fzy((int)(*(int*)((int)b + 136)) + 152, (ck*)((int)b + 156));
		fzy((int)(*(int*)((int)b + 136)) + 156, (ck*)((int)b + 160));
	}
	internal static unsafe void eso(CDlgDevicePropsTelephones* b)
	{
		esn(b);
		gip((CPropertyPage*)b);
	}
	internal static unsafe int esp(CDlgDevicePropsTelephones* b)
	{
		esn(b);
		return gio((CPropertyPage*)b);
	}
	internal static unsafe void esq(CDlgDevicePropsTelephones* b)
	{
		gin((CPropertyPage*)b, 1);
	}
	internal static unsafe CRuntimeClass* ess()
	{
		return gjc();
	}
	internal static unsafe void esy(CDlgDevicePropsTextMessaging* b, CDataExchange* pDX)
	{
		eej((CWnd*)b, pDX);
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
		DDX_Text(pDX, 1104, (ck*)((int)b + 1212));
		DDX_Text(pDX, 1021, (ck*)((int)b + 1400));
		DDX_Text(pDX, 1020, (ck*)((int)b + 1404));
		DDX_Text(pDX, 1022, (ck*)((int)b + 1408));
		DDX_Text(pDX, 1031, (ck*)((int)b + 1412));
		DDX_Text(pDX, 1033, (ck*)((int)b + 1416));
		DDX_Text(pDX, 1024, (ck*)((int)b + 1420));
		DDX_Text(pDX, 1023, (ck*)((int)b + 1424));
		DDX_Text(pDX, 1026, (ck*)((int)b + 1428));
		DDX_Text(pDX, 1032, (ck*)((int)b + 1432));
		DDX_Text(pDX, 1034, (ck*)((int)b + 1436));
		DDX_Check(pDX, 1000, (int*)((int)b + 1396));
		DDX_Text(pDX, 1007, (ck*)((int)b + 916));
		DDX_Text(pDX, 1008, (ck*)((int)b + 920));
		DDX_Text(pDX, 1009, (ck*)((int)b + 924));
		DDX_Text(pDX, 1011, (ck*)((int)b + 928));
		DDX_Text(pDX, 1012, (ck*)((int)b + 932));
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
		DDX_Text(pDX, 1010, (ck*)((int)b + 936));
		DDX_Check(pDX, 1006, (int*)((int)b + 1220));
		DDX_Control(pDX, 1010, (CWnd*)((int)b + 1224));
		DDX_Check(pDX, 1035, (int*)((int)b + 944));
		DDX_Check(pDX, 1036, (int*)((int)b + 948));
		DDX_Check(pDX, 1037, (int*)((int)b + 952));
		DDX_Check(pDX, 1038, (int*)((int)b + 956));
		DDX_Control(pDX, 1036, (CWnd*)((int)b + 960));
		DDX_Control(pDX, 1037, (CWnd*)((int)b + 1044));
		DDX_Control(pDX, 1038, (CWnd*)((int)b + 1128));
		DDX_Text(pDX, 1013, (ck*)((int)b + 6320));
	}
	internal static unsafe AFX_MSGMAP* esz(CDlgDevicePropsTextMessaging* b)
	{
		return eta();
	}
	internal static unsafe void ete(CDlgDevicePropsTextMessaging* b)
	{
		etc(b);
		gip((CPropertyPage*)b);
	}
	/// <summary>
	/// Toggles the 24 hourly checkboxes, which sit 88 bytes apart: if any is unchecked all become
	/// checked, otherwise all are cleared. The page is then marked modified.
	/// </summary>
	internal static unsafe void etf(CDlgDevicePropsTextMessaging* b)
	{
		int check = 0;
		for (int i = 0; i < 24; i++)
		{
			if (efb((CColoredCheckBox*)((int)b + 2096 + i * 88)) == 0)
			{
				check = 1;
			}
		}
		for (int i = 0; i < 24; i++)
		{
			efa((CColoredCheckBox*)((int)b + 2096 + i * 88), check);
		}
		gin((CPropertyPage*)b, 1);
	}
	/// <summary>
	/// Same toggle for the second 24-hour row, starting at offset 4208.
	/// </summary>
	internal static unsafe void etg(CDlgDevicePropsTextMessaging* b)
	{
		int check = 0;
		for (int i = 0; i < 24; i++)
		{
			if (efb((CColoredCheckBox*)((int)b + 4208 + i * 88)) == 0)
			{
				check = 1;
			}
		}
		for (int i = 0; i < 24; i++)
		{
			efa((CColoredCheckBox*)((int)b + 4208 + i * 88), check);
		}
		gin((CPropertyPage*)b, 1);
	}
	internal static unsafe void eth(CDlgDevicePropsTextMessaging* b)
	{
		gin((CPropertyPage*)b, 1);
	}
	/// <summary>
	/// The three related controls are enabled only while the list box has a selection; -1 means no
	/// selection.
	/// </summary>
	internal static unsafe void etl(CDlgDevicePropsTextMessaging* b)
	{
		gda((CWnd*)b, 1);
		if (euf((CListBox*)((int)b + 1696)) != -1)
		{
			gjh((CWnd*)((int)b + 1612), 1);
			gjh((CWnd*)((int)b + 1528), 1);
			gjh((CWnd*)((int)b + 1444), 1);
		}
		else
		{
			gjh((CWnd*)((int)b + 1612), 0);
			gjh((CWnd*)((int)b + 1528), 0);
			gjh((CWnd*)((int)b + 1444), 0);
		}
	}
	internal static unsafe void eto(CDlgDevicePropsTextMessaging* b)
	{
		gin((CPropertyPage*)b, 1);
	}
	/// <summary>
	/// The options checkbox value is read after the control data is refreshed, then it enables or
	/// disables the three dependent checkboxes.
	/// </summary>
	internal static unsafe void etq(CDlgDevicePropsTextMessaging* b)
	{
		gda((CWnd*)b, 1);
		if (*(int*)((int)b + 944) != 0)
		{
			gjh((CWnd*)((int)b + 960), 1);
			gjh((CWnd*)((int)b + 1044), 1);
			gjh((CWnd*)((int)b + 1128), 1);
		}
		else
		{
			gjh((CWnd*)((int)b + 960), 0);
			gjh((CWnd*)((int)b + 1044), 0);
			gjh((CWnd*)((int)b + 1128), 0);
		}
		gin((CPropertyPage*)b, 1);
	}
	/// <summary>
	/// The temporary CWnd that MFC wraps the focus handle in may be freed on idle, so it must not
	/// be kept.
	/// </summary>
	internal static unsafe CWnd* eua()
	{
		return gje(GetFocus());
	}
	internal static unsafe void eub(CListBox* b)
	{
		// Empties the list box completely.
		SendMessage((HWND__*)(*(int*)((int)b + 32)), 388u, 0u, 0);
	}
	internal static unsafe int euc(CListBox* b, int nSelect)
	{
		return SendMessage((HWND__*)(*(int*)((int)b + 32)), 390u, (uint)nSelect, 0);
	}
	internal static unsafe int eud(CListBox* b, int nIndex, sbyte* lpszItem)
	{
		return SendMessage((HWND__*)(*(int*)((int)b + 32)), 385u, (uint)nIndex, (int)lpszItem);
	}
	/// <summary>
	/// Returns the number of items still left, or LB_ERR for a bad index.
	/// </summary>
	internal static unsafe int eue(CListBox* b, uint nIndex)
	{
		return SendMessage((HWND__*)(*(int*)((int)b + 32)), 386u, nIndex, 0);
	}
	internal static unsafe int euf(CListBox* b)
	{
		return SendMessage((HWND__*)(*(int*)((int)b + 32)), 392u, 0u, 0);
	}
	internal static unsafe int eug(CWnd* b, sbyte* lpszText, sbyte* lpszCaption, uint nType)
	{
		return gji(b, lpszText, lpszCaption, nType);
	}
	internal static unsafe int euh(CButton* b)
	{
		return SendMessage((HWND__*)(*(int*)((int)b + 32)), 240u, 0u, 0);
	}
	/// <summary>
	/// Returns the index of the caret item, which can differ from the selection in multi-select
	/// lists.
	/// </summary>
	internal static unsafe int eui(CListBox* b)
	{
		return SendMessage((HWND__*)(*(int*)((int)b + 32)), 395u, 0u, 0);
	}
	/// <summary>
	/// wParam 1 is IMAGE_ICON; the previous image is returned and stays owned by the caller.
	/// </summary>
	internal static unsafe HICON__* euj(CButton* b, HICON__* hIcon)
	{
		return (HICON__*)SendMessage((HWND__*)(*(int*)((int)b + 32)), 247u, 1u, (int)hIcon);
	}
	/// <summary>
	/// Returns the event mask that was in effect before this call.
	/// </summary>
	internal static unsafe uint euk(CRichEditCtrl* b, uint dwEventMask)
	{
		return (uint)SendMessage((HWND__*)(*(int*)((int)b + 32)), 1093u, 0u, (int)dwEventMask);
	}
	internal static unsafe void eul(CButton* b, int nCheck)
	{
		SendMessage((HWND__*)(*(int*)((int)b + 32)), 241u, (uint)nCheck, 0);
	}
	internal static unsafe int eum(CListBox* b, sbyte* lpszItem)
	{
		return SendMessage((HWND__*)(*(int*)((int)b + 32)), 384u, 0u, (int)lpszItem);
	}
}
