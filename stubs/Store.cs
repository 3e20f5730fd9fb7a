// Stand-in for the device administrator's data store and remote servers: records each call it gets.
using System.Collections.Generic;

internal static unsafe partial class Module1
{
    // What the store and the servers were told, oldest first ("DeviceListCloseEnumMode0", "CloseQueryHandle 7", "start 2", ...).
    internal static readonly List<string> Store = new List<string>();

    // The group each query handle names in the store (none unless one was put there).
    internal static readonly Dictionary<int, int> StoreQueryGroups = new Dictionary<int, int>();

    internal static void DeviceListCloseEnumMode0(CDeviceList* @this) => Store.Add("DeviceListCloseEnumMode0");

    internal static void DeviceListCloseEnumMode1(CDeviceList* @this, ATL.CStringT* name) => Store.Add("DeviceListCloseEnumMode1 " + CStringText(name));

    internal static void DeviceListAbortEnumMode4(CDeviceList* @this) => Store.Add("DeviceListAbortEnumMode4");

    internal static void DeviceListAbortEnumMode5(CDeviceList* @this) => Store.Add("DeviceListAbortEnumMode5");

    // The store closes the device's own walk and reports success.
    internal static int DeviceAbortEnumMode4(CDevice* device)
    {
        Store.Add("DeviceAbortEnumMode4 " + (int)device);
        return 1;
    }

    internal static void DeviceCloseEnumMode5(CDevice* device) => Store.Add("DeviceCloseEnumMode5 " + (int)device);

    internal static void CloseQueryHandle(int queryHandle) => Store.Add("CloseQueryHandle " + queryHandle);

    internal static CGroup* GetQueryGroup(int queryHandle, int bLocal)
    {
        StoreQueryGroups.TryGetValue(queryHandle, out int group);
        return (CGroup*)group;
    }

    internal static void ServiceProviderDeleteFromStore(CServiceProvider* provider) => Store.Add("ServiceProviderDeleteFromStore " + (int)provider);

    // A server's start and stop for each kind: the running flag at +32 and a record.
    private static void StoreServer(CServer* server, int kind, bool start)
    {
        *(sbyte*)((int)server + 32) = (sbyte)(start ? 1 : 0);
        Store.Add((start ? "start " : "stop ") + kind);
    }

    internal static void ServerStartKind0(CServer* server) => StoreServer(server, 0, true);
    internal static void ServerStartKind1(CServer* server) => StoreServer(server, 1, true);
    internal static void ServerStartKind2(CServer* server) => StoreServer(server, 2, true);
    internal static void ServerStartKind3(CServer* server) => StoreServer(server, 3, true);
    internal static void ServerStartKind4(CServer* server) => StoreServer(server, 4, true);
    internal static void ServerStartKind5(CServer* server) => StoreServer(server, 5, true);
    internal static void ServerStopKind0(CServer* server) => StoreServer(server, 0, false);
    internal static void ServerStopKind1(CServer* server) => StoreServer(server, 1, false);
    internal static void ServerStopKind2(CServer* server) => StoreServer(server, 2, false);
    internal static void ServerStopKind3(CServer* server) => StoreServer(server, 3, false);
    internal static void ServerStopKind4(CServer* server) => StoreServer(server, 4, false);
    internal static void ServerStopKind5(CServer* server) => StoreServer(server, 5, false);
}
