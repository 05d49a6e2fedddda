/* Stand-in for setupapi.dll: one attached USB printer (service "usbprint"). Its device path,
 * opened by CreateFile, is the file named after it in $WIN32_STUB_DIR. */
#include "win32.h"
#include <string.h>

#define PRINTER_PATH "\\\\?\\usb#vid_0483&pid_5720#stub0001#{a5dcbf10-6530-11d2-901f-00c04fb951ed}"

typedef struct { DWORD cbSize; uint8_t guid[16]; DWORD flags; void *reserved; } SP_DEVICE_INTERFACE_DATA;
typedef struct { DWORD cbSize; uint8_t guid[16]; DWORD devInst; void *reserved; } SP_DEVINFO_DATA;

HANDLE SetupDiGetClassDevsA(const void *guid, const char *enumerator, HANDLE parent, DWORD flags)
{
    return (HANDLE)(intptr_t)1;
}

int32_t SetupDiDestroyDeviceInfoList(HANDLE set)
{
    return 1;
}

BOOL SetupDiEnumDeviceInterfaces(HANDLE set, DWORD member, const void *guid, DWORD index, SP_DEVICE_INTERFACE_DATA *data)
{
    if (index != 0) return 0;
    memcpy(data->guid, guid, 16);
    data->flags = 1;
    return 1;
}

/* The detail is { DWORD cbSize; char DevicePath[]; }; without a buffer only the size is given. */
BOOL SetupDiGetDeviceInterfaceDetail(HANDLE set, SP_DEVICE_INTERFACE_DATA *data, void *detail, DWORD size, DWORD *required, void *info)
{
    DWORD need = 4 + sizeof PRINTER_PATH;
    if (required) *required = need;
    if (!detail || size < need) return 0;
    memcpy((char *)detail + 4, PRINTER_PATH, sizeof PRINTER_PATH);
    return 1;
}

BOOL SetupDiEnumDeviceInfo(HANDLE set, int32_t index, SP_DEVINFO_DATA *data)
{
    if (index != 0) return 0;
    data->devInst = 1;
    return 1;
}

/* Strings come back as UTF-16 with their terminator. */
BOOL SetupDiGetDeviceRegistryProperty(HANDLE set, SP_DEVINFO_DATA *data, DWORD property, DWORD *type, uint8_t *buffer, int32_t size, int32_t *required)
{
    const char *text = property == 0 ? "USB Printing Support" : property == 4 ? "usbprint" : NULL;
    int32_t n;
    if (!text) return 0;
    n = (int32_t)(strlen(text) + 1) * 2;
    if (type) *type = 1;
    if (required) *required = n;
    if (size < n) return 0;
    for (int32_t i = 0; i < n / 2; i++) { buffer[2 * i] = (uint8_t)text[i]; buffer[2 * i + 1] = 0; }
    return 1;
}
