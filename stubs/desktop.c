/*
 * Stand-in for the Windows desktop, for running TurboXPTools off Windows. Not a defect.
 * It exports only the user32.dll and kernel32.dll functions that src/Utility/Windows.cs calls,
 * with one desktop list view (Progman > SHELLDLL_DefView > SysListView32) answering only the
 * list view messages Windows.cs sends. The icons, one a line as "x y name", come from the text
 * file named by DESKTOP_ICONS: read again each time Progman is looked up, and written back after
 * each move. "Another process" is this process, so its memory is plain memory.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <stdint.h>
#include <unistd.h>

#define LVM_GETITEMCOUNT 0x1004
#define LVM_SETITEMPOSITION 0x100F
#define LVM_GETITEMPOSITION 0x1010
#define LVM_GETITEMTEXTA 0x102D
#define MAX_ICONS 256

typedef struct { int x, y; } POINT;
typedef struct { unsigned mask; int iItem, iSubItem; unsigned state, stateMask; char *pszText; int cchTextMax; } LVITEMA;
typedef struct { int x, y; char name[260]; } ICON;

static ICON icons[MAX_ICONS];
static int count;
static char progman, defView, listView;

static const char *path(void)
{
    return getenv("DESKTOP_ICONS") ? getenv("DESKTOP_ICONS") : "";
}

static void load(void)
{
    FILE *file = fopen(path(), "r");
    char line[300];
    count = 0;
    while (file && count < MAX_ICONS && fgets(line, sizeof line, file))
    {
        ICON *icon = &icons[count];
        if (sscanf(line, "%d %d %259[^\r\n]", &icon->x, &icon->y, icon->name) == 3)
        {
            count++;
        }
    }
    if (file)
    {
        fclose(file);
    }
}

static void save(void)
{
    FILE *file = fopen(path(), "w");
    for (int i = 0; file && i < count; i++)
    {
        fprintf(file, "%d %d %s\n", icons[i].x, icons[i].y, icons[i].name);
    }
    if (file)
    {
        fclose(file);
    }
}

/* user32.dll */

void *FindWindowA(const char *className, const char *windowName)
{
    if (className && strcmp(className, "Progman") == 0)
    {
        load();
        return &progman;
    }
    return NULL;
}

void *FindWindowExA(void *parent, void *childAfter, const char *className, const char *windowName)
{
    if (parent == &progman && className && strcmp(className, "SHELLDLL_DefView") == 0)
    {
        return &defView;
    }
    if (parent == &defView && className && strcmp(className, "SysListView32") == 0)
    {
        return &listView;
    }
    return NULL;
}

intptr_t SendMessageA(void *window, unsigned message, uintptr_t wParam, intptr_t lParam)
{
    int index = (int)wParam;
    if (window != &listView)
    {
        return 0;
    }
    if (message == LVM_GETITEMCOUNT)
    {
        return count;
    }
    if (index < 0 || index >= count)
    {
        return 0;
    }
    if (message == LVM_GETITEMPOSITION)
    {
        POINT *point = (POINT *)lParam;
        point->x = icons[index].x;
        point->y = icons[index].y;
        return 1;
    }
    if (message == LVM_GETITEMTEXTA)
    {
        LVITEMA *item = (LVITEMA *)lParam;
        if (item->cchTextMax <= 0)
        {
            return 0;
        }
        snprintf(item->pszText, item->cchTextMax, "%s", icons[index].name);
        return strlen(item->pszText);
    }
    if (message == LVM_SETITEMPOSITION)
    {
        icons[index].x = (short)(lParam & 0xFFFF);
        icons[index].y = (short)((lParam >> 16) & 0xFFFF);
        save();
        return 1;
    }
    return 0;
}

unsigned GetWindowThreadProcessId(void *window, unsigned *processId)
{
    if (processId)
    {
        *processId = (unsigned)getpid();
    }
    return (unsigned)getpid();
}

/* kernel32.dll */

void *OpenProcess(unsigned access, int inherit, unsigned processId)
{
    return processId == (unsigned)getpid() ? &listView : NULL;
}

void *VirtualAllocEx(void *process, void *address, size_t size, unsigned type, unsigned protect)
{
    return calloc(1, size);
}

int VirtualFreeEx(void *process, void *address, size_t size, unsigned type)
{
    free(address);
    return 1;
}

int ReadProcessMemory(void *process, const void *address, void *buffer, size_t size, size_t *read)
{
    memcpy(buffer, address, size);
    if (read)
    {
        *read = size;
    }
    return 1;
}

int WriteProcessMemory(void *process, void *address, const void *buffer, size_t size, size_t *written)
{
    memcpy(address, buffer, size);
    if (written)
    {
        *written = size;
    }
    return 1;
}

int CloseHandle(void *handle)
{
    return 1;
}
