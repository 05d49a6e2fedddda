/* Stand-in for gdi32.dll and the device-context part of user32.dll. There is no screen here:
 * a device context is a graphics object (libgdiplus GpGraphics) over an in-memory bitmap of the
 * screen's size, which is what the framework's Graphics.FromHdc takes under Mono. Drawing
 * calls that paint on the screen are appended to $WIN32_STUB_DIR/screen.log, one line a call. */
#include "win32.h"
#include <dlfcn.h>
#include <stdio.h>
#include <stdlib.h>

typedef struct { int32_t left, top, right, bottom; } RECT;
typedef struct { float x, y, width, height; } RECTF;

static void *screen_dc;
static void *clip_region;
/* Each DC starts with a stock object selected, as a new DC has its default bitmap and brush. */
#define STOCK_OBJECT ((HANDLE)(intptr_t)0x80000001)
static struct { HANDLE dc, object; } selected[256];

/* libgdiplus, started as the framework starts it, since a caller may reach here before the
 * framework's own drawing has. */
static void *gdiplus(const char *name)
{
    static void *lib;
    if (!lib && (lib = dlopen("libgdiplus.so.0", RTLD_LAZY))) {
        int (*startup)(uintptr_t *, void *, void *) = (int (*)(uintptr_t *, void *, void *))dlsym(lib, "GdiplusStartup");
        struct { uint32_t version; void *callback; int32_t no_thread, no_codecs; } input = { 1, NULL, 0, 0 };
        uintptr_t token;
        if (startup) startup(&token, &input, NULL);
    }
    return lib ? dlsym(lib, name) : NULL;
}

static void screen_log(const char *line)
{
    char file[4096];
    FILE *f;
    snprintf(file, sizeof file, "%s/screen.log", stub_dir());
    f = fopen(file, "a");
    if (f) { fputs(line, f); fclose(f); }
}

/* A bitmap (GpBitmap) of the given size, and a graphics object (GpGraphics) over it. */
static void *new_bitmap(int width, int height)
{
    int (*create_bitmap)(int, int, int, int, void *, void **) = (int (*)(int, int, int, int, void *, void **))gdiplus("GdipCreateBitmapFromScan0");
    void *bitmap = NULL;
    /* 0x26200A is PixelFormat32bppARGB */
    if (create_bitmap) create_bitmap(width > 0 ? width : 1, height > 0 ? height : 1, 0, 0x26200A, NULL, &bitmap);
    return bitmap;
}

static void *new_dc(int width, int height)
{
    int (*context)(void *, void **) = (int (*)(void *, void **))gdiplus("GdipGetImageGraphicsContext");
    void *bitmap = new_bitmap(width, height), *dc = NULL;
    if (bitmap && context) context(bitmap, &dc);
    return dc;
}

/* Objects this stand-in made (memory DCs, bitmaps, brushes), so that only they are freed. */
enum { DC = 1, BITMAP, BRUSH };
#define MAX_OBJECTS 1024
static struct { void *object; int kind; } objects[MAX_OBJECTS];

static void *keep(void *object, int kind)
{
    for (int i = 0; object && i < MAX_OBJECTS; i++)
        if (!objects[i].object) { objects[i].object = object; objects[i].kind = kind; break; }
    return object;
}

static int forget(void *object)
{
    for (int i = 0; object && i < MAX_OBJECTS; i++)
        if (objects[i].object == object) { objects[i].object = NULL; return objects[i].kind; }
    return 0;
}

HANDLE GetDC(HANDLE wnd)
{
    int32_t width, height;
    stub_screen_size(&width, &height);
    if (!screen_dc) screen_dc = new_dc(width, height);
    return screen_dc;
}

HANDLE GetWindowDC(HANDLE wnd)
{
    return GetDC(wnd);
}

HANDLE CreateDCA(const char *driver, const char *device, const char *output, int32_t init)
{
    return GetDC(NULL);
}

/* A memory DC starts with a one-pixel bitmap, as on Windows. */
HANDLE CreateCompatibleDC(HANDLE dc)
{
    return keep(new_dc(1, 1), DC);
}

HANDLE CreateCompatibleBitmap(HANDLE dc, int32_t width, int32_t height)
{
    return keep(new_bitmap(width, height), BITMAP);
}

BOOL DeleteDC(HANDLE dc)
{
    int (*delete_graphics)(void *) = (int (*)(void *))gdiplus("GdipDeleteGraphics");
    for (int i = 0; i < 256; i++)
        if (selected[i].dc == dc) selected[i].dc = NULL;
    if (forget(dc) == DC && delete_graphics) delete_graphics(dc);
    return dc != NULL;
}

/* Frees what this stand-in made; a handle it does not know (or one already freed) is left alone. */
BOOL DeleteObject(HANDLE object)
{
    int (*dispose_image)(void *) = (int (*)(void *))gdiplus("GdipDisposeImage");
    int kind = forget(object);
    if (kind == BITMAP && dispose_image) dispose_image(object);
    if (kind == BRUSH) free(object);
    return object != NULL;
}

BOOL BitBlt(HANDLE dst, int32_t x, int32_t y, int32_t width, int32_t height, HANDLE src, int32_t sx, int32_t sy, DWORD rop)
{
    char line[128];
    snprintf(line, sizeof line, "BitBlt %d %d %d %d %08X\n", x, y, width, height, rop);
    screen_log(line);
    return dst != NULL && src != NULL;
}

int32_t ReleaseDC(HANDLE wnd, HANDLE dc)
{
    return dc != NULL;
}

/* The region is the framework's own (Region.GetHrgn under Mono gives a GpRegion). */
int32_t SelectClipRgn(HANDLE dc, HANDLE region)
{
    clip_region = region;
    return region ? 2 : 1;
}

int32_t GetClipBox(HANDLE dc, RECT *rect)
{
    int (*bounds)(void *, void *, RECTF *) = (int (*)(void *, void *, RECTF *))gdiplus("GdipGetRegionBounds");
    int32_t width, height;
    stub_screen_size(&width, &height);
    RECTF r = { 0, 0, width, height };
    if (clip_region && bounds) bounds(clip_region, dc, &r);
    rect->left = (int32_t)r.x;
    rect->top = (int32_t)r.y;
    rect->right = (int32_t)(r.x + r.width);
    rect->bottom = (int32_t)(r.y + r.height);
    return 2;
}


HANDLE SelectObject(HANDLE dc, HANDLE object)
{
    int i = 0, free_slot = -1;
    HANDLE previous;
    for (; i < 256 && selected[i].dc != dc; i++)
        if (!selected[i].dc && free_slot < 0) free_slot = i;
    if (i == 256) {
        if (free_slot < 0 || !dc) return STOCK_OBJECT;
        i = free_slot;
        selected[i].dc = dc;
        selected[i].object = STOCK_OBJECT;
    }
    previous = selected[i].object;
    selected[i].object = object;
    return previous;
}

BOOL PatBlt(HANDLE dc, int32_t x, int32_t y, int32_t width, int32_t height, DWORD rop)
{
    char line[128];
    snprintf(line, sizeof line, "PatBlt %d %d %d %d %08X\n", x, y, width, height, rop);
    screen_log(line);
    return dc != NULL;
}

HANDLE CreateSolidBrush(DWORD color)
{
    DWORD *brush = malloc(sizeof *brush);
    *brush = color;
    return keep(brush, BRUSH);
}
