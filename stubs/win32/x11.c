/* Stand-in for Windows: the pointer, the windows and the screen as the X server the program
 * draws on has them (Mono's window handles are X windows). libX11 is loaded at run time and a
 * connection of its own is opened lazily from $DISPLAY; an X error (a handle that is not a
 * window) makes the call fail instead of ending the process. Without a display the screen is
 * 1920x1080 with the pointer at (0,0) and no windows. */
#include "win32.h"
#include <X11/Xlib.h>
#include <dlfcn.h>

typedef struct { int32_t left, top, right, bottom; } RECT;
typedef struct { int32_t x, y; } POINT;
typedef int (*error_handler)(Display *, XErrorEvent *);

/* The desktop is one window the size of the screen. */
#define DESKTOP ((HANDLE)(intptr_t)0x10010)

static void *x11(const char *name)
{
    static void *lib;
    if (!lib) lib = dlopen("libX11.so.6", RTLD_LAZY);
    return lib ? dlsym(lib, name) : NULL;
}

static Display *display(void)
{
    static Display *dpy;
    static int tried;
    if (!tried) {
        Display *(*open)(const char *) = (Display *(*)(const char *))x11("XOpenDisplay");
        tried = 1;
        if (open) dpy = open(NULL);
    }
    return dpy;
}

static Window root(Display *dpy)
{
    return ((Window (*)(Display *))x11("XDefaultRootWindow"))(dpy);
}

/* Errors between begin() and end() are counted, not fatal; end() tells whether none came. */
static int errors;
static int count_error(Display *dpy, XErrorEvent *event) { errors++; return 0; }
static error_handler begin(void)
{
    errors = 0;
    return ((error_handler (*)(error_handler))x11("XSetErrorHandler"))(count_error);
}
static int end(Display *dpy, error_handler previous)
{
    ((int (*)(Display *, Bool))x11("XSync"))(dpy, False);
    ((error_handler (*)(error_handler))x11("XSetErrorHandler"))(previous);
    return errors == 0;
}

static int attributes(Display *dpy, HANDLE wnd, XWindowAttributes *a)
{
    error_handler previous = begin();
    Status ok = ((Status (*)(Display *, Window, XWindowAttributes *))x11("XGetWindowAttributes"))(dpy, (Window)wnd, a);
    return end(dpy, previous) && ok;
}

void stub_screen_size(int32_t *width, int32_t *height)
{
    Display *dpy = display();
    *width = dpy ? ((int (*)(Display *, int))x11("XDisplayWidth"))(dpy, 0) : 1920;
    *height = dpy ? ((int (*)(Display *, int))x11("XDisplayHeight"))(dpy, 0) : 1080;
}

HANDLE GetDesktopWindow(void) { return DESKTOP; }

BOOL GetCursorPos(POINT *point)
{
    Display *dpy = display();
    Window r, child;
    int x = 0, y = 0, wx, wy;
    unsigned int mask;
    if (dpy) ((Bool (*)(Display *, Window, Window *, Window *, int *, int *, int *, int *, unsigned int *))x11("XQueryPointer"))(dpy, root(dpy), &r, &child, &x, &y, &wx, &wy, &mask);
    point->x = x;
    point->y = y;
    return 1;
}

/* The window's rectangle in screen coordinates. */
BOOL GetWindowRect(HANDLE wnd, RECT *rect)
{
    Display *dpy = display();
    XWindowAttributes a;
    Window child;
    int x, y;
    rect->left = rect->top = rect->right = rect->bottom = 0;
    if (wnd == DESKTOP) {
        stub_screen_size(&rect->right, &rect->bottom);
        return 1;
    }
    if (!wnd || !dpy || !attributes(dpy, wnd, &a)) return 0;
    error_handler previous = begin();
    ((Bool (*)(Display *, Window, Window, int, int, int *, int *, Window *))x11("XTranslateCoordinates"))(dpy, (Window)wnd, root(dpy), 0, 0, &x, &y, &child);
    if (!end(dpy, previous)) return 0;
    rect->left = x;
    rect->top = y;
    rect->right = x + a.width;
    rect->bottom = y + a.height;
    return 1;
}

/* The window's size, at (0,0). */
BOOL GetClientRect(HANDLE wnd, RECT *rect)
{
    if (!GetWindowRect(wnd, rect)) return 0;
    rect->right -= rect->left;
    rect->bottom -= rect->top;
    rect->left = rect->top = 0;
    return 1;
}

BOOL IsWindowVisible(HANDLE wnd)
{
    Display *dpy = display();
    XWindowAttributes a;
    return wnd && dpy && attributes(dpy, wnd, &a) && a.map_state == IsViewable;
}

/* A window Mono's Windows Forms has disabled (its Hwnd's Enabled), asked through Mono's
 * embedding API; X itself knows nothing of it. */
typedef void *(*fn_p)();
static int disabled(Window wnd)
{
    fn_p loaded = (fn_p)dlsym(RTLD_DEFAULT, "mono_image_loaded");
    fn_p from_name = (fn_p)dlsym(RTLD_DEFAULT, "mono_class_from_name");
    fn_p desc_new = (fn_p)dlsym(RTLD_DEFAULT, "mono_method_desc_new");
    fn_p search = (fn_p)dlsym(RTLD_DEFAULT, "mono_method_desc_search_in_class");
    fn_p invoke = (fn_p)dlsym(RTLD_DEFAULT, "mono_runtime_invoke");
    fn_p unbox = (fn_p)dlsym(RTLD_DEFAULT, "mono_object_unbox");
    void *image, *klass, *find, *enabled, *hwnd, *result, *exc = NULL, *args[1];
    intptr_t handle = (intptr_t)wnd;
    if (!loaded || !from_name || !desc_new || !search || !invoke || !unbox) return 0;
    image = loaded("System.Windows.Forms");
    klass = image ? from_name(image, "System.Windows.Forms", "Hwnd") : NULL;
    find = klass ? search(desc_new("Hwnd:ObjectFromHandle(intptr)", 0), klass) : NULL;
    enabled = klass ? search(desc_new("Hwnd:get_Enabled()", 0), klass) : NULL;
    if (!find || !enabled) return 0;
    args[0] = &handle;
    hwnd = invoke(find, NULL, args, &exc);
    if (!hwnd || exc) return 0;
    result = invoke(enabled, hwnd, NULL, &exc);
    return result && !exc && !*(unsigned char *)unbox(result);
}

/* The top-level window under the point, topmost first; flags as ChildWindowFromPointEx's:
 * 1 skips windows that are not shown, 2 disabled ones. */
static HANDLE top_level_at(POINT point, DWORD flags)
{
    Display *dpy = display();
    Window r, parent, *children = NULL, found = 0;
    unsigned int count = 0;
    XWindowAttributes a;
    if (!dpy) return NULL;
    error_handler previous = begin();
    ((Status (*)(Display *, Window, Window *, Window *, Window **, unsigned int *))x11("XQueryTree"))(dpy, root(dpy), &r, &parent, &children, &count);
    end(dpy, previous);
    for (int i = (int)count - 1; i >= 0 && !found; i--) {
        if (!attributes(dpy, (HANDLE)children[i], &a) || a.class == InputOnly) continue;
        if ((flags & 1) && a.map_state != IsViewable) continue;
        if (point.x < a.x || point.y < a.y || point.x >= a.x + a.width || point.y >= a.y + a.height) continue;
        if ((flags & 2) && disabled(children[i])) continue;
        found = children[i];
    }
    if (children) ((int (*)(void *))x11("XFree"))(children);
    return (HANDLE)found;
}

HANDLE WindowFromPoint(POINT point) { return top_level_at(point, 1); }

/* From the desktop: the top-level window under the point; a window's own children are not
 * looked up. */
HANDLE ChildWindowFromPointEx(HANDLE parent, POINT point, DWORD flags)
{
    return parent == DESKTOP ? top_level_at(point, flags) : NULL;
}
