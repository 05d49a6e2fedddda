/* Stand-in for user32.dll: window procedures, window longs and the calls that find nothing
 * here (the tray, named windows). The pointer, window rectangles and lookups by point are in
 * x11.c. */
#include "win32.h"

BOOL ChangeWindowMessageFilter(DWORD message, int32_t flags) { return 1; }
/* Window procedures: SetWindowLongA(GWL_WNDPROC) sets a window's procedure and SendMessage
 * calls it, so a procedure hooked into a window receives what is sent to that window. Every
 * window starts with a procedure that answers 0. The previous procedure is returned as a 32-bit
 * value, as the callers keep it, and is recognised again by those 32 bits. */
typedef intptr_t (*WNDPROC)(HANDLE, int32_t, intptr_t, intptr_t);
static intptr_t default_proc(HANDLE wnd, int32_t msg, intptr_t wparam, intptr_t lparam) { return 0; }
static struct { HANDLE wnd; WNDPROC proc; } windows[256];
static int window_count;
static WNDPROC procs[256] = { default_proc };
static int proc_count = 1;

static WNDPROC known_proc(intptr_t value, int add)
{
    for (int i = 0; i < proc_count; i++)
        if ((uint32_t)(uintptr_t)procs[i] == (uint32_t)value) return procs[i];
    if (!add || proc_count == 256) return NULL;
    return procs[proc_count++] = (WNDPROC)value;
}

static WNDPROC *window_proc(HANDLE wnd, int add)
{
    for (int i = 0; i < window_count; i++)
        if (windows[i].wnd == wnd) return &windows[i].proc;
    if (!add || window_count == 256) return NULL;
    windows[window_count].wnd = wnd;
    windows[window_count].proc = default_proc;
    return &windows[window_count++].proc;
}

/* Other window longs (GWL_EXSTYLE, ...) are kept per window and read back by GetWindowLongA. */
static struct { HANDLE wnd; int32_t index; int32_t value; } longs[256];
static int long_count;

int32_t GetWindowLongA(HANDLE wnd, int32_t index)
{
    for (int i = 0; i < long_count; i++)
        if (longs[i].wnd == wnd && longs[i].index == index) return longs[i].value;
    return 0;
}

int32_t SetWindowLongA(HANDLE wnd, int32_t index, intptr_t value)
{
    WNDPROC *slot, previous;
    if (index != -4) {
        int32_t old = GetWindowLongA(wnd, index);
        int i = 0;
        while (i < long_count && !(longs[i].wnd == wnd && longs[i].index == index)) i++;
        if (i == 256) return 0;
        if (i == long_count) long_count++;
        longs[i].wnd = wnd;
        longs[i].index = index;
        longs[i].value = (int32_t)value;
        return old;
    }
    if (!wnd) return 0;
    slot = window_proc(wnd, 1);
    previous = *slot;
    *slot = known_proc(value, 1);
    return (int32_t)(intptr_t)previous;
}

int32_t CallWindowProc(int32_t prev, HANDLE wnd, int32_t msg, int32_t wparam, intptr_t lparam)
{
    WNDPROC proc = known_proc(prev, 0);
    return proc ? (int32_t)proc(wnd, msg, wparam, lparam) : 0;
}

intptr_t SendMessage(HANDLE wnd, uint32_t msg, intptr_t wparam, intptr_t lparam)
{
    WNDPROC *slot = window_proc(wnd, 0);
    return slot ? (*slot)(wnd, (int32_t)msg, wparam, lparam) : 0;
}
HANDLE FindWindowExA(HANDLE parent, HANDLE after, const char *cls, const char *title) { return NULL; }

typedef struct { int32_t left, top, right, bottom; } RECT;
typedef struct { int32_t x, y; } POINT;
BOOL ScreenToClient(HANDLE wnd, POINT *point) { return wnd != NULL; }
HANDLE FindWindowA(const char *cls, const char *title) { return NULL; }

/* No cursor is showing. */
typedef struct { int32_t cbSize, flags; HANDLE cursor; POINT pos; } CURSORINFO;
BOOL GetCursorInfo(CURSORINFO *info)
{
    info->flags = 0;
    info->cursor = NULL;
    info->pos.x = info->pos.y = 0;
    return 1;
}

BOOL PtInRect(const RECT *rect, POINT point)
{
    return point.x >= rect->left && point.x < rect->right && point.y >= rect->top && point.y < rect->bottom;
}

/* PAINTSTRUCT begins with its DC: the screen's. */
HANDLE GetDC(HANDLE wnd);
HANDLE BeginPaint(HANDLE wnd, HANDLE *paint)
{
    *paint = GetDC(wnd);
    return *paint;
}

BOOL EndPaint(HANDLE wnd, void *paint) { return 1; }

BOOL UpdateLayeredWindow(HANDLE wnd, HANDLE dst, POINT *dst_point, void *size, HANDLE src, POINT *src_point, DWORD key, void *blend, DWORD flags)
{
    return wnd != NULL;
}

DWORD GetWindowThreadProcessId(HANDLE wnd, DWORD *process)
{
    if (process) *process = 0;
    return 0;
}
