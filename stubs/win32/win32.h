/* Stand-in for the Windows system DLLs (user32, gdi32, kernel32, winspool.drv, setupapi, shfolder, ...)
 * on Linux: the project's P/Invoke declarations reach these functions through the dllmap in each
 * assembly's .config. Each function does the least that lets its caller run; where a call is the
 * job's output (device and printer writes, input injection) it stays observable in $WIN32_STUB_DIR. */
#ifndef WIN32_STUB_H
#define WIN32_STUB_H
#include <stdint.h>
#include <stddef.h>

typedef int32_t BOOL;
typedef uint32_t DWORD;
typedef uint16_t WCHAR;
typedef void *HANDLE;
#define INVALID_HANDLE ((HANDLE)(intptr_t)-1)

/* The folder that holds the observable output: $WIN32_STUB_DIR, else the current folder. */
const char *stub_dir(void);
/* Opens (appending) the file in stub_dir() named after a port, device or printer; -1 on failure. */
int stub_open_output(const char *name);
/* Closes what stub_open_output opened; 0 on success. */
int stub_close(int fd);
/* The screen's size: the X display's, else 1920x1080. */
void stub_screen_size(int32_t *width, int32_t *height);
/* A UTF-16 string as UTF-8 (ASCII-safe); the result is malloc'ed. */
char *stub_narrow(const WCHAR *s);
#endif
