// Stand-in for the device administrator's data store and remote servers: records each call it gets.
using System.Collections.Generic;

internal static unsafe partial class Module1
{
    // What the store and the servers were told, oldest first ("elp", "fgk 7", "start 2", ...).
    internal static readonly List<string> Store = new List<string>();

    // The group each query handle names in the store (none unless one was put there).
    internal static readonly Dictionary<int, int> StoreQueryGroups = new Dictionary<int, int>();

    internal static void elp(CDeviceList* b) => Store.Add("elp");

    internal static void elq(CDeviceList* b, ATL.ck* name) => Store.Add("elq " + CStringText(name));

    internal static void elr(CDeviceList* b) => Store.Add("elr");

    internal static void els(CDeviceList* b) => Store.Add("els");

    // The store closes the device's own walk and reports success.
    internal static int eis(CDevice* device)
    {
        Store.Add("eis " + (int)device);
        return 1;
    }

    internal static void ejf(CDevice* device) => Store.Add("ejf " + (int)device);

    internal static void fgk(int queryHandle) => Store.Add("fgk " + queryHandle);

    internal static CGroup* fgg(int queryHandle, int bLocal)
    {
        StoreQueryGroups.TryGetValue(queryHandle, out int group);
        return (CGroup*)group;
    }

    internal static void fod(CServiceProvider* provider) => Store.Add("fod " + (int)provider);

    // A server's start and stop for each kind: the running flag at +32 and a record.
    private static void StoreServer(CServer* server, int kind, bool start)
    {
        *(sbyte*)((int)server + 32) = (sbyte)(start ? 1 : 0);
        Store.Add((start ? "start " : "stop ") + kind);
    }

    internal static void fly(CServer* server) => StoreServer(server, 0, true);
    internal static void flz(CServer* server) => StoreServer(server, 1, true);
    internal static void fma(CServer* server) => StoreServer(server, 2, true);
    internal static void fmb(CServer* server) => StoreServer(server, 3, true);
    internal static void fmc(CServer* server) => StoreServer(server, 4, true);
    internal static void fmd(CServer* server) => StoreServer(server, 5, true);
    internal static void fme(CServer* server) => StoreServer(server, 0, false);
    internal static void fmf(CServer* server) => StoreServer(server, 1, false);
    internal static void fmg(CServer* server) => StoreServer(server, 2, false);
    internal static void fmh(CServer* server) => StoreServer(server, 3, false);
    internal static void fmi(CServer* server) => StoreServer(server, 4, false);
    internal static void fmj(CServer* server) => StoreServer(server, 5, false);
}
