/*
 * Stand-in for the Windows host's API functions that UpdatePackage.exe imports, for running it
 * under Mono on Linux. It is no part of the product. Built into one shared library, which is also
 * installed as libuser32.so and libadvapi32.so and given in LD_PRELOAD (Mono finds kernel32.dll
 * functions only there).
 *
 *   user32:   GetSystemMenu, EnableMenuItem, ExitWindowsEx
 *   kernel32: GetCurrentProcess
 *   advapi32: OpenProcessToken, LookupPrivilegeValue, AdjustTokenPrivileges
 *   libc:     uname, so that Mono reports a supported Windows version (10.0) as Environment.OSVersion
 *
 * ExitWindowsEx never shuts anything down: it prints the request to standard error and succeeds.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdint.h>
#include <stdio.h>
#include <string.h>
#include <sys/utsname.h>

#define MF_GRAYED 0x00000001
#define MF_DISABLED 0x00000002
#define MAX_MENU_ITEMS 64

/* The states of the menu items that EnableMenuItem has been asked about. An item not seen yet
   is enabled, as a new window's system menu items are. */
static struct { void *menu; unsigned int id; unsigned int state; } menu_items[MAX_MENU_ITEMS];
static int menu_item_count;

/* The system menu of a window is stood in for by the window handle itself. */
void *GetSystemMenu(void *hWnd, int bRevert)
{
    (void)bRevert;
    return hWnd;
}

/* Sets the item's state and returns the one it had before. */
int EnableMenuItem(void *hMenu, unsigned int uIDEnableItem, unsigned int uEnable)
{
    unsigned int previous = 0;
    int i;

    for (i = 0; i < menu_item_count; i++)
        if (menu_items[i].menu == hMenu && menu_items[i].id == uIDEnableItem)
            break;
    if (i == menu_item_count) {
        if (menu_item_count == MAX_MENU_ITEMS)
            return -1;
        menu_items[i].menu = hMenu;
        menu_items[i].id = uIDEnableItem;
        menu_items[i].state = 0;
        menu_item_count++;
    }
    previous = menu_items[i].state;
    menu_items[i].state = uEnable & (MF_GRAYED | MF_DISABLED);
    return (int)previous;
}

int ExitWindowsEx(unsigned int uFlags, unsigned int dwReason)
{
    fprintf(stderr, "ExitWindowsEx: flags 0x%08X, reason 0x%08X (stand-in: no restart)\n", uFlags, dwReason);
    fflush(stderr);
    return 1;
}

/* The pseudo handle of the current process, as on Windows. */
void *GetCurrentProcess(void)
{
    return (void *)(intptr_t)-1;
}

int OpenProcessToken(void *ProcessHandle, uint32_t DesiredAccess, void **TokenHandle)
{
    (void)DesiredAccess;
    if (TokenHandle == NULL)
        return 0;
    *TokenHandle = ProcessHandle;
    return 1;
}

typedef struct { uint32_t LowPart; int32_t HighPart; } LUID;

/* SeShutdownPrivilege has the LUID 19 on Windows; other names are unknown here. */
int LookupPrivilegeValue(const char *lpSystemName, const char *lpName, LUID *lpLuid)
{
    (void)lpSystemName;
    if (lpName == NULL || lpLuid == NULL || strcmp(lpName, "SeShutdownPrivilege") != 0)
        return 0;
    lpLuid->LowPart = 19;
    lpLuid->HighPart = 0;
    return 1;
}

typedef struct __attribute__((packed)) { uint32_t PrivilegeCount; LUID Luid; uint32_t Attributes; } TOKEN_PRIVILEGES;

/* Only the single privilege that the caller enables is known; the previous state reports it
   as not enabled before. */
int AdjustTokenPrivileges(void *TokenHandle, int DisableAllPrivileges, TOKEN_PRIVILEGES *NewState,
                          uint8_t BufferLength, TOKEN_PRIVILEGES *PreviousState, uint8_t *ReturnLength)
{
    (void)TokenHandle;
    (void)DisableAllPrivileges;
    if (NewState == NULL)
        return 0;
    if (PreviousState != NULL && BufferLength >= sizeof(TOKEN_PRIVILEGES)) {
        *PreviousState = *NewState;
        PreviousState->Attributes = 0;
        if (ReturnLength != NULL)
            *ReturnLength = sizeof(TOKEN_PRIVILEGES);
    }
    return 1;
}

/* Reports Windows 10.0 as the kernel release; the rest comes from the real uname. */
int uname(struct utsname *buf)
{
    int (*real_uname)(struct utsname *) = (int (*)(struct utsname *))dlsym(RTLD_NEXT, "uname");
    int result = real_uname(buf);

    if (result == 0)
        strcpy(buf->release, "10.0");
    return result;
}
