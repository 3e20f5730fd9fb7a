// The program's own data classes: the device and group constructors and destructors, and the
// list members that take out and delete an element.
//
// CDevice (324 bytes); each string is a 4-byte CString:
//   +20        directory name (host:port/dn), read by Device_Exists
//   +24..+40   Address page (DevicePropsAddressSaveToDevice): page +140 (1060), +144 (1061), +148 (1062), +152 (1065), +156 (1063)
//   +44..+80   General page (DevicePropsGeneralSaveToDevice): page +140..+176 (1028, 1029, 1034, 1001, 1036, 1038, 1039, 1040,
//              1042, 1030), in that order
//   +84..+120  Text Messaging page (DevicePropsTextMessagingSaveToDevice), ints: page +940 (1148), +944 (1035), +948 (1036),
//              +952 (1037), +956 (1038), +1216 (1044), +1220 (1006), +1308 (1146), +1396 (1000),
//              +1440 (radio 1028)
//   +136..+156 Telephones page (DevicePropsTelephonesSaveToDevice): page +140..+160
//   +160..+172 Organization page (DevicePropsOrganizationSaveToDevice): page +140, +144, +148, +152
//   +176..+244 Text Messaging page (DevicePropsTextMessagingSaveToDevice), strings: page +916 (1007), +920 (1008), +924 (1009),
//              +928 (1011), +932 (1012), +936 (1010), +1212 (1104), +1400 (1021), +1404 (1020),
//              +1408 (1022), +1412 (1031), +1416 (1033), +1420 (1024), +1424 (1023),
//              +1428 (1026), +1432 (1032), +1436 (1034), +6320 (1013)
//   +276       group list (CPtrList*, the groups the device belongs to)
//   +320       changed flag
//   (+0 vtable; +4..+19, +124..+132, +248..+272 and +280..+316 are not touched by the code.)
// CGroup (56 bytes): +40 device GUID strings and +44 group GUID strings (CStringList*), +48 device
// list and +52 group list (CPtrList*).
internal static unsafe partial class Module1
{
    private static bool IsDeviceString(int offset) => offset >= 20 && offset <= 80 || offset >= 136 && offset <= 244;

    internal static CDevice* Device_Construct(CDevice* @this)
    {
        for (int offset = 20; offset <= 244; offset += 4)
        {
            if (IsDeviceString(offset))
            {
                StringConstruct((ATL.ObjectHandle*)((int)@this + offset));
            }
        }
        *(int*)((int)@this + 276) = (int)@new(28u);
        *(int*)((int)@this + 320) = 0;
        return @this;
    }

    internal static void DeviceDestruct(CDevice* @this)
    {
        for (int offset = 20; offset <= 244; offset += 4)
        {
            if (IsDeviceString(offset))
            {
                StringDestruct((ATL.ObjectHandle*)((int)@this + offset));
            }
        }
        DeletePtrList(*(int*)((int)@this + 276), false);
    }

    internal static CGroup* Group_Construct(CGroup* @this)
    {
        for (int offset = 40; offset <= 52; offset += 4)
        {
            *(int*)((int)@this + offset) = (int)@new(28u);
        }
        return @this;
    }

    internal static void GroupDestruct(CGroup* @this)
    {
        for (int offset = 40; offset <= 52; offset += 4)
        {
            DeletePtrList(*(int*)((int)@this + offset), offset < 48);
        }
    }

    internal static void DeviceListDeleteDevice(CDeviceList* @this, int device)
    {
        __POSITION* position = PtrListFind((CPtrList*)@this, (void*)device, 0);
        if (position != null)
        {
            PtrListRemoveAt((CPtrList*)@this, position);
        }
        if (device != 0)
        {
            Device_DeletingDestructor((CDevice*)device, 1u);
        }
    }

    internal static void GroupListDeleteGroup(CGroupList* @this, int group)
    {
        __POSITION* position = PtrListFind((CPtrList*)@this, (void*)group, 0);
        if (position != null)
        {
            PtrListRemoveAt((CPtrList*)@this, position);
        }
        if (group != 0)
        {
            Group_DeletingDestructor((CGroup*)group, 1u);
        }
    }

    // Puts back the default server: one new server of kind 0, at the tail.
    internal static void ServerListAddDefaultServer(CServerList* @this)
    {
        CServer* server = (CServer*)@new(36u);
        PtrListAddTail((int)@this, server != null ? InitServer(server) : null);
    }

    internal static void ServiceProviderDestruct(CServiceProvider* @this)
    {
        // A provider owns nothing (no strings or lists are made for it),
        // so its destructor has nothing to release.
    }
}
