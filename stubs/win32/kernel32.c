/* Stand-in for kernel32.dll: files on ports and devices, and native library loading. */
#include "win32.h"
#include <dlfcn.h>
#include <unistd.h>
#include <stdlib.h>

/* A port or device path opens (appending) the file named after it in $WIN32_STUB_DIR; the
 * handle is that file's descriptor, so the framework's FileStream can write through it too. */
HANDLE CreateFileA(const char *name, DWORD access, DWORD share, void *security, DWORD disposition, DWORD flags, HANDLE templ)
{
    int fd = stub_open_output(name);
    return fd < 0 ? INVALID_HANDLE : (HANDLE)(intptr_t)fd;
}

HANDLE CreateFileW(const WCHAR *name, DWORD access, DWORD share, void *security, DWORD disposition, DWORD flags, HANDLE templ)
{
    char *n = stub_narrow(name);
    HANDLE h = CreateFileA(n, access, share, security, disposition, flags, templ);
    free(n);
    return h;
}

BOOL WriteFile(HANDLE h, const void *buffer, DWORD count, DWORD *written, void *overlapped)
{
    ssize_t n = write((int)(intptr_t)h, buffer, count);
    if (written) *written = n < 0 ? 0 : (DWORD)n;
    return n == (ssize_t)count;
}

BOOL CloseHandle(HANDLE h)
{
    if (h == NULL || h == INVALID_HANDLE) return 0;
    return stub_close((int)(intptr_t)h) == 0;
}

HANDLE LoadLibraryA(const char *file)
{
    return dlopen(file, RTLD_NOW);
}

HANDLE LoadLibraryExA(const char *file, HANDLE reserved, DWORD flags)
{
    return dlopen(file, RTLD_NOW);
}

void *GetProcAddress(HANDLE lib, const char *name)
{
    return dlsym(lib, name);
}

BOOL FreeLibrary(HANDLE lib)
{
    return lib && dlclose(lib) == 0;
}

/* No other process is reachable here: there is nothing to open, allocate, read or write. */
HANDLE OpenProcess(DWORD access, BOOL inherit, DWORD process) { return NULL; }
void *VirtualAllocEx(HANDLE process, void *address, size_t size, DWORD type, DWORD protect) { return NULL; }
BOOL VirtualFreeEx(HANDLE process, void *address, size_t size, DWORD type) { return 0; }

BOOL ReadProcessMemory(HANDLE process, const void *address, void *buffer, size_t size, DWORD *read)
{
    if (read) *read = 0;
    return 0;
}

BOOL WriteProcessMemory(HANDLE process, void *address, const void *buffer, size_t size, DWORD *written)
{
    if (written) *written = 0;
    return 0;
}
