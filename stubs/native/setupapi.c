/* Stand-in for the device setup functions of setupapi.dll. There are no devices here: a device list is always
   empty, so enumerating its interfaces finds none. */
#include <stdint.h>

#define ERROR_NO_MORE_ITEMS 259

void *SetupDiGetClassDevs (const void *classGuid, const void *enumerator, void *parent, uint32_t flags)
{
    static int emptyList;
    return &emptyList;
}

int SetupDiEnumDeviceInterfaces (void *deviceInfoSet, void *deviceInfoData, const void *interfaceClassGuid, uint32_t memberIndex, void *interfaceData)
{
    return 0;
}

int SetupDiDestroyDeviceInfoList (void *deviceInfoSet)
{
    return 1;
}
