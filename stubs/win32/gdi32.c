/* Stand-in for gdi32.dll and the device-context part of user32.dll. There is no screen here:
 * a device context is a graphics object (libgdiplus GpGraphics) over an in-memory bitmap of the
 * screen's size, which is what the framework's Graphics.FromHdc takes under Mono. Drawing
 * calls that paint on the screen are appended to $WIN32_STUB_DIR/screen.log, one line a call. */
#include "win32.h"
#include <dlfcn.h>
#include <stdio.h>
#include <stdlib.h>

#define SCREEN_WIDTH 1920
#define SCREEN_HEIGHT 1080

typedef struct { int32_t left, top, right, bottom; } RECT;
typedef struct { float x, y, width, height; } RECTF;

static void *screen_dc;
static void *clip_region;
static HANDLE selected_object;

static void *gdiplus(const char *name)
{
    static void *lib;
    if (!lib) lib = dlopen("libgdiplus.so.0", RTLD_LAZY);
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

HANDLE GetDC(HANDLE wnd)
{
    if (!screen_dc) {
        int (*create_bitmap)(int, int, int, int, void *, void **) = (int (*)(int, int, int, int, void *, void **))gdiplus("GdipCreateBitmapFromScan0");
        int (*context)(void *, void **) = (int (*)(void *, void **))gdiplus("GdipGetImageGraphicsContext");
        void *bitmap = NULL;
        /* 0x26200A is PixelFormat32bppARGB */
        if (create_bitmap && context && create_bitmap(SCREEN_WIDTH, SCREEN_HEIGHT, 0, 0x26200A, NULL, &bitmap) == 0)
            context(bitmap, &screen_dc);
    }
    return screen_dc;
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
    RECTF r = { 0, 0, SCREEN_WIDTH, SCREEN_HEIGHT };
    if (clip_region && bounds) bounds(clip_region, dc, &r);
    rect->left = (int32_t)r.x;
    rect->top = (int32_t)r.y;
    rect->right = (int32_t)(r.x + r.width);
    rect->bottom = (int32_t)(r.y + r.height);
    return 2;
}

HANDLE SelectObject(HANDLE dc, HANDLE object)
{
    HANDLE previous = selected_object;
    selected_object = object;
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
    return brush;
}
