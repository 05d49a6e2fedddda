/* Stand-in for user32.dll: there are no native windows here, so window lookups find none and
 * messages go nowhere. */
#include "win32.h"

BOOL ChangeWindowMessageFilter(DWORD message, int32_t flags) { return 1; }
int32_t SetWindowLongA(HANDLE wnd, int32_t index, intptr_t value) { return 0; }
int32_t CallWindowProc(int32_t prev, HANDLE wnd, int32_t msg, int32_t wparam, int32_t lparam) { return 0; }
intptr_t SendMessage(HANDLE wnd, uint32_t msg, intptr_t wparam, intptr_t lparam) { return 0; }
HANDLE FindWindowExA(HANDLE parent, HANDLE after, const char *cls, const char *title) { return NULL; }

typedef struct { int32_t left, top, right, bottom; } RECT;
BOOL GetClientRect(HANDLE wnd, RECT *rect)
{
    rect->left = rect->top = rect->right = rect->bottom = 0;
    return wnd != NULL;
}
