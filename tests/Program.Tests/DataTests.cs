/*
 * Tests the device, group, server, service-provider and service-entry list classes, each allocated
 * on Module1's heap and read at raw 32-bit offsets. Most tests take HeapLiveBlocks before building
 * objects and compare it after freeing or clearing them, so a node, string or object left behind
 * shows as a count mismatch. Calls that reach the store or enumeration routines leave a text
 * record in Module1.Store. Steps joins those records with commas, so a test can compare the exact
 * sequence of calls.
 */
using System;
using System.Linq;
using Xunit;

public unsafe class DataTests
{
    static T* New<T>() where T : unmanaged => (T*)Module1.@new((uint)sizeof(T));
    static int Live => Module1.HeapLiveBlocks();
    /// <summary>
    /// Pointers are 32-bit here, so an address fits in an int and offsets are added to it.
    /// </summary>
    static int At(void* p, int offset) => *(int*)((int)p + offset);
    /// <summary>
    /// A pointer list keeps its element count at offset 12; the argument is the list's address.
    /// </summary>
    static int Count(int list) => At((void*)list, 12);
    static string Steps => string.Join(",", Module1.Store);

    [Fact]
    public void MembershipLinksBothSidesOnce()
    {
        int live = Live;
        CDeviceList* list = New<CDeviceList>();
        CDevice* d = Module1.Device_Construct(New<CDevice>());
        CGroup* g = Module1.Group_Construct(New<CGroup>());
        Module1.DeviceList_AddToGroup(list, d, g);
        // The add sets the flag at offset 320 to 1; clearing it next shows whether a repeat add
        // changes anything.
        Assert.Equal(1, At(d, 320));
        *(int*)((int)d + 320) = 0;
        Module1.DeviceList_AddToGroup(list, d, g);
        // A repeat add changes nothing: the flag stays 0, and the device's group list at 276 and
        // the group's device list at 48 each hold one entry.
        Assert.Equal((0, 1, 1), (At(d, 320), Count(At(d, 276)), Count(At(g, 48))));
        Module1.DeviceList_RemoveFromGroup(list, d, g);
        // Removing unlinks both sides and sets the flag again; a second remove of the absent link
        // leaves the flag at 0.
        Assert.Equal((1, 0, 0), (At(d, 320), Count(At(d, 276)), Count(At(g, 48))));
        *(int*)((int)d + 320) = 0;
        Module1.DeviceList_RemoveFromGroup(list, d, g);
        Assert.Equal(0, At(d, 320));
        foreach (string text in new[] { "a", "b", "a" })
        {
            ATL.CStringT* s = New<ATL.CStringT>();
            Module1.CStringSet(s, text);
            Module1.GroupAddDeviceGuid(g, s);
            Module1.GroupAddGroupGuid(g, s);
            Module1.String_DeletingDestructor(s, 1u);
        }
        // "a" is added twice, but each of the group's two lists, at 40 and 44, keeps it once,
        // giving 2 entries.
        Assert.Equal((2, 2), (Count(At(g, 40)), Count(At(g, 44))));
        Guid guid = Guid.NewGuid();
        _GUID* native = New<_GUID>();
        System.Runtime.InteropServices.Marshal.Copy(guid.ToByteArray(), 0, (IntPtr)native, 16);
        // The 16 bytes of Guid.ToByteArray are copied in as a native _GUID, so getting back an
        // equal Guid shows Device_ToGuid reads the same layout.
        Assert.Equal(guid, Module1.Device_ToGuid(d, native));
        Module1.delete(native);
        Module1.Device_DeletingDestructor(d, 1u);
        Module1.Group_DeletingDestructor(g, 1u);
        Module1.delete(list);
        Assert.Equal(live, Live);
    }

    [Theory] // forDevice picks CloseEnumForDevice; D stands for the device's address
    [InlineData(false, 0u, 1, "DeviceListCloseEnumMode0", 0, 0)]
    [InlineData(false, 1u, 1, "DeviceListCloseEnumMode1 dir", 0, 0)]
    [InlineData(false, 2u, 1, "CloseQueryHandle 7", 1, 0)]
    [InlineData(false, 3u, 0, "CloseQueryHandle 7", 0, 0)]
    [InlineData(false, 4u, 0, "DeviceListAbortEnumMode4,CloseQueryHandle 7", 0, 0)]
    [InlineData(false, 4u, 1, "CloseQueryHandle 7", 1, 0)]
    [InlineData(false, 5u, 0, "DeviceListAbortEnumMode5,CloseQueryHandle 7", 0, 0)]
    [InlineData(false, 5u, 1, "CloseQueryHandle 7", 0, 0)]
    [InlineData(true, 0u, 1, "DeviceListCloseEnumMode0", 0, 1)]
    [InlineData(true, 1u, 1, "DeviceListCloseEnumMode1 dir", 0, 1)]
    [InlineData(true, 3u, 1, "CloseQueryHandle 7", 1, 1)]
    [InlineData(true, 4u, 0, "DeviceAbortEnumMode4 D,CloseQueryHandle 7", 0, 0)]
    [InlineData(true, 4u, 1, "CloseQueryHandle 7", 1, 1)]
    [InlineData(true, 5u, 1, "DeviceCloseEnumMode5 D", 0, 1)]
    public void CloseEnumTakesItsModesSteps(bool forDevice, uint mode, int eof, string steps, int eofAfter, int result)
    {
        // The rows show that modes 0 and 1 close the list's own enumeration, mode 1 passing the
        // text "dir" set at offset 52, and set EOF to 0. Modes 2 to 5 close query handle 7, and
        // modes 4 and 5 abort first when EOF is 0. For a device, mode 5 with EOF 1 closes through
        // the device instead. A device abort returns 0, and mode 5 always ends with EOF 0.
        CDeviceList* list = New<CDeviceList>();
        CDevice* d = Module1.Device_Construct(New<CDevice>());
        Module1.CStringSet((byte*)list + 52, "dir");
        (list->m_dwEnumMode, list->m_bEOF, list->m_dwQueryHandle) = (mode, eof, 7);
        // Clearing Store leaves only this call's records for Steps.
        Module1.Store.Clear();
        // r stays 0 when CloseEnum runs, matching the 0 in those rows' result column.
        int r = forDevice ? Module1.DeviceList_CloseEnumForDevice(list, d) : 0;
        if (!forDevice) Module1.DeviceList_CloseEnum(list);
        // The expected text swaps " D" for a space and the device's address, e.g.
        // "DeviceCloseEnumMode5 D" becomes "DeviceCloseEnumMode5 " followed by (int)d.
        Assert.Equal((steps.Replace(" D", " " + (int)d), eofAfter, result), (Steps, list->m_bEOF, r));
    }

    [Fact]
    public void RemoveAllDeletesEachDevice()
    {
        CDeviceList* list = New<CDeviceList>();
        // live is taken after the list exists, so only the devices and their list nodes are
        // expected to go.
        int live = Live;
        for (int i = 0; i < 2; i++) Module1.PtrListAddTail((int)list, Module1.Device_Construct(New<CDevice>()));
        Module1.DeviceList_RemoveAll(list);
        // RemoveAll empties the list and frees both devices with their nodes.
        Assert.Equal((0, live), (Count((int)list), Live));
        Assert.True(Module1.DeviceList_GetGroup(list, 1) == null);
    }

    [Fact]
    public void NewServerIsFreshKindZeroWithEmptyStrings()
    {
        int live = Live;
        CServer* a = Module1.InitServer(New<CServer>()), b = Module1.InitServer(New<CServer>());
        // Each InitServer gives its server a new GUID at offset 4, so two servers differ.
        Assert.NotEqual(Module1.ServerGuidToSystemGuid(a, (_GUID*)((int)a + 4)), Module1.ServerGuidToSystemGuid(b, (_GUID*)((int)b + 4)));
        Assert.Equal(0, At(a, 0));
        // Offsets 20, 24 and 28 hold pointers to strings that start empty.
        foreach (int o in new[] { 20, 24, 28 }) Assert.Equal("", Module1.CStringText((void*)At(a, o)));
        Module1.ReleaseServer(a, 1u);
        Module1.ReleaseServer(b, 1u);
        Assert.Equal(live, Live);
    }

    [Theory]
    [InlineData(0, "start 0,stop 0")]
    [InlineData(1, "start 1,stop 1")]
    [InlineData(2, "start 2,stop 2")]
    [InlineData(3, "start 3,stop 3")]
    [InlineData(4, "start 4,stop 4")]
    [InlineData(5, "start 5,stop 5")]
    [InlineData(6, "")]
    [InlineData(-1, "")]
    public void StartAndStopReachTheKindsHandler(int kind, string steps)
    {
        CServer* s = New<CServer>();
        *(int*)s = kind;
        Module1.Store.Clear();
        // Kinds 0 to 5 each reach their handler: start records "start k" and sets the byte at 32
        // to 1, and stop records "stop k" and clears it. Kinds 6 and -1 record nothing.
        Module1.DispatchServerStart(s);
        Assert.Equal(steps != "" ? 1 : 0, *((byte*)s + 32));
        Module1.DispatchServerStop(s);
        Assert.Equal((steps, 0), (Steps, (int)*((byte*)s + 32)));
    }

    [Fact]
    public void ServerListRemoveClearReset()
    {
        CServerList* list = New<CServerList>();
        int live = Live;
        CServer* listed = Module1.InitServer(New<CServer>());
        Module1.PtrListAddTail((int)list, listed);
        int withOne = Live;
        // Removing a server not in the list leaves the list alone, yet the count returns to
        // withOne, so that server is freed anyway.
        Module1.RemoveServer(list, Module1.InitServer(New<CServer>()));
        Assert.Equal((1, withOne), (Count((int)list), Live));
        CServer* other = Module1.InitServer(New<CServer>());
        Module1.PtrListAddTail((int)list, other);
        (*(int*)listed, *(int*)other) = (2, 3);
        // After the reset the list holds one entry, of kind 0, and the count equals withOne, so
        // the other server and node are freed.
        Module1.ResetServerList(list);
        // GetHead yields the slot holding the element, so one dereference gives the server's
        // address.
        CServer* fresh = (CServer*)*(int*)Module1.PtrListGetHead((CPtrList*)list);
        Assert.Equal((1, withOne, 0), (Count((int)list), Live, At(fresh, 0)));
        Module1.ClearServerList(list);
        Assert.Equal((0, live), (Count((int)list), Live));
    }

    [Theory]
    [InlineData(0, 5, true)]
    [InlineData(1, 5, false)]
    [InlineData(0, 4, false)]
    public void RemoveProviderTellsStoreOnlyForZeroAndFive(int at28, int at32, bool told)
    {
        CServiceProviderList* list = New<CServiceProviderList>();
        (*(int*)((int)list + 28), *(int*)((int)list + 32)) = (at28, at32);
        int live = Live;
        CServiceProvider* p = New<CServiceProvider>();
        Module1.PtrListAddTail((int)list, p);
        Module1.Store.Clear();
        // Only 0 at offset 28 together with 5 at offset 32 makes the removal record
        // ServiceProviderDeleteFromStore for the provider; in every row the provider and its node
        // are freed.
        Module1.RemoveServiceProvider(list, p);
        Assert.Equal((told ? "ServiceProviderDeleteFromStore " + (int)p : "", 0, live), (Steps, Count((int)list), Live));
        for (int i = 0; i < 2; i++) Module1.PtrListAddTail((int)list, New<CServiceProvider>());
        // Clearing frees the two added providers with no further Store record, so Steps stays as
        // it was after the removal.
        Module1.ClearServiceProviderList(list);
        Assert.Equal((told ? "ServiceProviderDeleteFromStore " + (int)p : "", 0, live), (Steps, Count((int)list), Live));
    }

    static ServicelistStru* Entry(short number)
    {
        ServicelistStru* e = New<ServicelistStru>();
        *(short*)e = number;
        // Offsets 8 to 36, in steps of 4, give eight string pointers, each to its own "x" block.
        for (int o = 8; o <= 36; o += 4)
        {
            ATL.ObjectHandle* s = New<ATL.ObjectHandle>();
            Module1.CStringSet(s, "x");
            *(int*)((int)e + o) = (int)s;
        }
        return e;
    }

    [Theory]
    [InlineData(3, 3)]
    [InlineData(5, 5)]
    [InlineData(7, 5)]
    [InlineData(0, 5)]
    public void RemoveEntryLowersNextNumber(short number, int next)
    {
        CPMEXServiceList* list = New<CPMEXServiceList>();
        *(int*)((int)list + 32) = 5;
        int live = Live;
        ServicelistStru* e = Entry(number);
        Module1.PtrListAddTail((int)list, e);
        // Removing entry n sets the next number to n when 0 < n < next: 3 gives 3, while 5, 7 and
        // 0 leave 5. The entry and its eight strings are freed.
        Module1.RemoveServiceEntry(list, e);
        Assert.Equal((next, 0, live), (At(list, 32), Count((int)list), Live));
    }

    [Fact]
    public void ClearServiceAndGroupListsFreeEach()
    {
        CPMEXServiceList* services = New<CPMEXServiceList>();
        CGroupList* groups = New<CGroupList>();
        *(int*)((int)services + 32) = 4;
        int live = Live;
        for (short i = 1; i <= 2; i++)
        {
            Module1.PtrListAddTail((int)services, Entry(i));
            Module1.PtrListAddTail((int)groups, Module1.Group_Construct(New<CGroup>()));
        }
        Module1.ClearServiceList(services);
        Module1.ClearGroupList(groups);
        // Clearing the service list sets its next number from 4 back to 1. Both lists free what
        // they hold: two entries with eight strings each, and two groups.
        Assert.Equal((1, 0, 0, live), (At(services, 32), Count((int)services), Count((int)groups), Live));
    }

    [Fact] // the list walk the data classes rest on: head first, then each next link
    public void ListWalkVisitsEachElementInOrder()
    {
        CPtrList* list = New<CPtrList>();
        for (int i = 1; i <= 3; i++)
        {
            // The integers 1 to 3 are stored as the element values themselves, with no objects
            // behind them.
            Module1.PtrListAddTail((int)list, (void*)i);
        }
        __POSITION* position = Module1.GetHeadPosition(list);
        int[] seen = new int[3];
        for (int i = 0; i < 3; i++)
        {
            // GetNextElement returns the current element's slot and moves position to the next
            // node; after the third call, position is null.
            seen[i] = (int)*Module1.GetNextElement(list, &position);
        }
        Assert.Equal(new[] { 1, 2, 3 }, seen);
        Assert.True(position == null);
    }
}
