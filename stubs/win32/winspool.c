/* Stand-in for winspool.drv: every printer name is a printer; what is written to it is appended
 * to the file named after the printer in $WIN32_STUB_DIR. */
#include "win32.h"
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

typedef struct { char *name; int fd; } printer;

BOOL OpenPrinterA(const char *name, HANDLE *h, void *defaults)
{
    printer *p;
    if (!name || !*name) { *h = NULL; return 0; }
    p = calloc(1, sizeof *p);
    p->name = strdup(name);
    p->fd = -1;
    *h = p;
    return 1;
}

BOOL ClosePrinter(HANDLE h)
{
    printer *p = h;
    if (!p) return 0;
    if (p->fd >= 0) stub_close(p->fd);
    free(p->name);
    free(p);
    return 1;
}

BOOL StartDocPrinterA(HANDLE h, int32_t level, void *docinfo)
{
    printer *p = h;
    if (!p) return 0;
    if (p->fd < 0) p->fd = stub_open_output(p->name);
    return p->fd >= 0;
}

BOOL EndDocPrinter(HANDLE h) { return h != NULL; }
BOOL StartPagePrinter(HANDLE h) { return h != NULL; }
BOOL EndPagePrinter(HANDLE h) { return h != NULL; }

BOOL WritePrinter(HANDLE h, const void *bytes, int32_t count, int32_t *written)
{
    printer *p = h;
    ssize_t n;
    if (!p) return 0;
    if (p->fd < 0) p->fd = stub_open_output(p->name);
    n = write(p->fd, bytes, count);
    if (written) *written = n < 0 ? 0 : (int32_t)n;
    return n == count;
}

/* No change notifications here: the invalid handle, as Windows gives on failure. */
HANDLE FindFirstPrinterChangeNotification(HANDLE h, int32_t flags, int32_t options, void *notify)
{
    return INVALID_HANDLE;
}

HANDLE FindNextPrinterChangeNotification(HANDLE change, int32_t *what, void *options, void *info)
{
    return NULL;
}
