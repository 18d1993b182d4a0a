/*
 * Stand-in for the Windows user32.dll and kernel32.dll calls that CFusen and its plug-ins make.
 * Built twice, as libuser32.so and libkernel32.so, so that Mono resolves DllImport("user32.dll")
 * and DllImport("kernel32.dll") here. Only the functions the code declares, with its signatures.
 * Window state (hot key, window long) is kept per window handle in small tables; GetKeyState reads
 * the key from the X display; GlobalMemoryStatusEx reads /proc/meminfo.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <X11/Xlib.h>
#include <X11/keysym.h>

#define TABLE_SIZE 256
#define HKM_SETHOTKEY (0x0400 + 1)
#define HKM_GETHOTKEY (0x0400 + 2)

/* ---------------------------------------------------------------- user32 */

static Display *display;

static int key_down(KeySym sym)
{
    char keys[32];
    KeyCode code = XKeysymToKeycode(display, sym);
    if (code == 0) return 0;
    XQueryKeymap(display, keys);
    return (keys[code / 8] >> (code % 8)) & 1;
}

/* The high bit is set while the key is held down. */
short GetKeyState(int nVirtKey)
{
    int down = 0;
    if (display == NULL) display = XOpenDisplay(NULL);
    if (display == NULL) return 0;
    if (nVirtKey == 0x10) down = key_down(XK_Shift_L) || key_down(XK_Shift_R);
    else if (nVirtKey == 0x11) down = key_down(XK_Control_L) || key_down(XK_Control_R);
    else if (nVirtKey == 0x12) down = key_down(XK_Alt_L) || key_down(XK_Alt_R);
    else if (nVirtKey >= 'A' && nVirtKey <= 'Z') down = key_down(XK_a + (nVirtKey - 'A'));
    else if (nVirtKey >= '0' && nVirtKey <= '9') down = key_down(XK_0 + (nVirtKey - '0'));
    return down ? (short)0x8000 : 0;
}

static struct { intptr_t hwnd; int value; } hotkeys[TABLE_SIZE];

/* Keeps the key that HKM_SETHOTKEY gives a hot key control and hands it back for HKM_GETHOTKEY. */
int SendMessage(intptr_t hwnd, unsigned int msg, int wParam, int lParam)
{
    int i;
    for (i = 0; i < TABLE_SIZE; i++) {
        if (hotkeys[i].hwnd == hwnd || (hotkeys[i].hwnd == 0 && msg == HKM_SETHOTKEY)) {
            if (msg == HKM_SETHOTKEY) {
                hotkeys[i].hwnd = hwnd;
                hotkeys[i].value = wParam;
                return 0;
            }
            if (msg == HKM_GETHOTKEY && hotkeys[i].hwnd == hwnd) return hotkeys[i].value;
        }
    }
    return 0;
}

int PostMessage(intptr_t hwnd, int msg, intptr_t wParam, intptr_t lParam)
{
    return 1;
}

int SetWindowPos(intptr_t hwnd, int after, int x, int y, int cx, int cy, int flags)
{
    return 1;
}

static struct { intptr_t hwnd; int index; unsigned int value; } longs[TABLE_SIZE];

unsigned int GetWindowLong(intptr_t hwnd, int nIndex)
{
    int i;
    for (i = 0; i < TABLE_SIZE; i++) {
        if (longs[i].hwnd == hwnd && longs[i].index == nIndex) return longs[i].value;
    }
    return 0;
}

/* Returns the value the window held before. */
int SetWindowLong(intptr_t hwnd, int nIndex, unsigned int dwNewLong)
{
    int i, free_slot = -1;
    for (i = 0; i < TABLE_SIZE; i++) {
        if (longs[i].hwnd == hwnd && longs[i].index == nIndex) {
            unsigned int old = longs[i].value;
            longs[i].value = dwNewLong;
            return (int)old;
        }
        if (longs[i].hwnd == 0 && free_slot < 0) free_slot = i;
    }
    if (free_slot >= 0) {
        longs[free_slot].hwnd = hwnd;
        longs[free_slot].index = nIndex;
        longs[free_slot].value = dwNewLong;
    }
    return 0;
}

int RegisterHotKey(intptr_t hwnd, unsigned short id, unsigned int modKey, unsigned int key)
{
    return 1;
}

int UnregisterHotKey(intptr_t hwnd, unsigned short id)
{
    return 1;
}

unsigned int GetGuiResources(intptr_t hProcess, unsigned int uiFlags)
{
    return 0;
}

int LoadString(intptr_t hInstance, unsigned int wID, char *lpBuffer, int nBufferMax)
{
    if (lpBuffer != NULL && nBufferMax > 0) lpBuffer[0] = '\0';
    return 0;
}

/* -------------------------------------------------------------- kernel32 */

static struct { char *name; int count; } atoms[TABLE_SIZE];

/* Atoms are 0xC000 plus the table slot; the same name gives the same atom and counts up. */
unsigned short GlobalAddAtom(const char *lpString)
{
    int i, free_slot = -1;
    for (i = 0; i < TABLE_SIZE; i++) {
        if (atoms[i].name != NULL && strcmp(atoms[i].name, lpString) == 0) {
            atoms[i].count++;
            return (unsigned short)(0xC000 + i);
        }
        if (atoms[i].name == NULL && free_slot < 0) free_slot = i;
    }
    if (free_slot < 0) return 0;
    atoms[free_slot].name = strdup(lpString);
    atoms[free_slot].count = 1;
    return (unsigned short)(0xC000 + free_slot);
}

unsigned short GlobalDeleteAtom(unsigned short atom)
{
    int i = atom - 0xC000;
    if (i < 0 || i >= TABLE_SIZE || atoms[i].name == NULL) return atom;
    if (--atoms[i].count == 0) {
        free(atoms[i].name);
        atoms[i].name = NULL;
    }
    return 0;
}

typedef struct {
    uint32_t dwLength;
    uint32_t dwMemoryLoad;
    uint64_t ullTotalPhys;
    uint64_t ullAvailPhys;
    uint64_t ullTotalPageFile;
    uint64_t ullAvailPageFile;
    uint64_t ullTotalVirtual;
    uint64_t ullAvailVirtual;
    uint64_t ullAvailExtendedVirtual;
} MEMORYSTATUSEX;

int GlobalMemoryStatusEx(MEMORYSTATUSEX *ms)
{
    char name[64];
    unsigned long long kb, total = 0, avail = 0, swap_total = 0, swap_free = 0;
    FILE *f = fopen("/proc/meminfo", "r");
    if (f == NULL) return 0;
    while (fscanf(f, "%63s %llu kB", name, &kb) == 2) {
        if (strcmp(name, "MemTotal:") == 0) total = kb * 1024;
        else if (strcmp(name, "MemAvailable:") == 0) avail = kb * 1024;
        else if (strcmp(name, "SwapTotal:") == 0) swap_total = kb * 1024;
        else if (strcmp(name, "SwapFree:") == 0) swap_free = kb * 1024;
    }
    fclose(f);
    if (total == 0) return 0;
    ms->dwMemoryLoad = (uint32_t)((total - avail) * 100 / total);
    ms->ullTotalPhys = total;
    ms->ullAvailPhys = avail;
    ms->ullTotalPageFile = total + swap_total;
    ms->ullAvailPageFile = avail + swap_free;
    ms->ullTotalVirtual = 0;
    ms->ullAvailVirtual = 0;
    ms->ullAvailExtendedVirtual = 0;
    return 1;
}

intptr_t LoadLibrary(const char *lpFileName)
{
    return 0;
}

int FreeLibrary(intptr_t hModule)
{
    return 1;
}
