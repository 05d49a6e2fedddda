/* Stand-in for user32's input functions: SendInput appends one line an event to
 * $WIN32_STUB_DIR/input.log ("key 41 down", "mouse 10 20 0002"), keeps the key state that
 * GetKeyState reports, and passes each event to the low-level keyboard and mouse hooks set with
 * SetWindowsHookEx, as Windows does for injected input. */
#include "win32.h"
#include <stdio.h>
#include <string.h>

typedef intptr_t (*HOOKPROC)(int32_t, intptr_t, intptr_t);
typedef struct { DWORD vkCode, scanCode, flags, time; uintptr_t extra; } KBDLLHOOKSTRUCT;
typedef struct { int32_t x, y; DWORD mouseData, flags, time; uintptr_t extra; } MSLLHOOKSTRUCT;

#define WH_KEYBOARD_LL 13
#define WH_MOUSE_LL 14
#define MAX_HOOKS 16

static struct { int32_t type; HOOKPROC proc; } hooks[MAX_HOOKS];
static uint8_t key_down[256], key_toggled[256];

static void input_log(const char *line)
{
    char file[4096];
    FILE *f;
    snprintf(file, sizeof file, "%s/input.log", stub_dir());
    f = fopen(file, "a");
    if (f) { fputs(line, f); fclose(f); }
}

static void call_hooks(int32_t type, intptr_t message, void *data)
{
    for (int i = 0; i < MAX_HOOKS; i++)
        if (hooks[i].proc && hooks[i].type == type)
            hooks[i].proc(0, message, (intptr_t)data);
}

HANDLE SetWindowsHookExA(int32_t type, HOOKPROC proc, HANDLE module, DWORD thread)
{
    for (int i = 0; i < MAX_HOOKS; i++)
        if (!hooks[i].proc) {
            hooks[i].type = type;
            hooks[i].proc = proc;
            return (HANDLE)(intptr_t)(i + 1);
        }
    return NULL;
}

BOOL UnhookWindowsHookEx(HANDLE hook)
{
    intptr_t i = (intptr_t)hook - 1;
    if (i < 0 || i >= MAX_HOOKS || !hooks[i].proc) return 0;
    hooks[i].proc = NULL;
    return 1;
}

intptr_t CallNextHookEx(HANDLE hook, int32_t code, intptr_t wparam, intptr_t lparam)
{
    return 0;
}

intptr_t GetMessageExtraInfo(void)
{
    return 0;
}

/* The high-order bits while the key is down, the low bit while a toggle key is on. */
int16_t GetKeyState(int32_t key)
{
    key &= 0xFF;
    return (int16_t)((key_down[key] ? 0xFF80 : 0) | key_toggled[key]);
}

/* INPUT is { DWORD type; union { MOUSEINPUT; KEYBDINPUT; ... } }, the union pointer-aligned. */
uint32_t SendInput(uint32_t count, uint8_t *inputs, int32_t size)
{
    char line[128];
    for (uint32_t n = 0; n < count; n++) {
        uint8_t *input = inputs + n * size;
        uint8_t *u = input + sizeof(void *);
        if (*(DWORD *)input == 1) {
            uint16_t vk = *(uint16_t *)u;
            DWORD flags = *(DWORD *)(u + 4);
            int up = (flags & 2) != 0;
            KBDLLHOOKSTRUCT data = { vk, *(uint16_t *)(u + 2), (up ? 0x80 : 0) | 0x10, 0, 0 };
            snprintf(line, sizeof line, "key %02X %s\n", vk, up ? "up" : "down");
            input_log(line);
            if (!up && !key_down[vk & 0xFF]) key_toggled[vk & 0xFF] ^= 1;
            key_down[vk & 0xFF] = !up;
            call_hooks(WH_KEYBOARD_LL, up ? 0x101 : 0x100, &data);
        } else if (*(DWORD *)input == 0) {
            int32_t dx = *(int32_t *)u, dy = *(int32_t *)(u + 4);
            DWORD flags = *(DWORD *)(u + 12);
            MSLLHOOKSTRUCT data = { dx, dy, *(DWORD *)(u + 8), 1, 0, 0 };
            intptr_t message = flags & 2 ? 0x201 : flags & 4 ? 0x202 : flags & 8 ? 0x204 : flags & 0x10 ? 0x205 : 0x200;
            snprintf(line, sizeof line, "mouse %d %d %04X\n", dx, dy, flags);
            input_log(line);
            call_hooks(WH_MOUSE_LL, message, &data);
        }
    }
    return count;
}
