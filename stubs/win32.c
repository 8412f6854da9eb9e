/* Stand-in for the Windows host (user32.dll, kernel32.dll) under Mono: exports only the seven
   functions that src/MsgBoxEx.cs imports, with its signatures. There is no CBT hook here, so
   the message box is shown where Mono's Windows Forms puts it. */
#define _GNU_SOURCE
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>
#include <sys/syscall.h>

typedef intptr_t (*HOOKPROC)(int nCode, intptr_t wParam, intptr_t lParam);

struct hook
{
    int idHook;
    HOOKPROC proc;
    intptr_t threadId;
};

intptr_t GetWindowLong(intptr_t hWnd, int nIndex)
{
    return 0;
}

intptr_t GetCurrentThreadId(void)
{
    return (intptr_t)syscall(SYS_gettid);
}

/* Keeps the procedure; the handle is the kept record, released by UnhookWindowsHookEx. */
intptr_t SetWindowsHookEx(int idHook, HOOKPROC lpfn, intptr_t hInstance, intptr_t threadId)
{
    struct hook *h = malloc(sizeof *h);
    if (h == NULL)
        return 0;
    h->idHook = idHook;
    h->proc = lpfn;
    h->threadId = threadId;
    return (intptr_t)h;
}

int UnhookWindowsHookEx(intptr_t hHook)
{
    if (hHook == 0)
        return 0;
    free((struct hook *)hHook);
    return 1;
}

intptr_t CallNextHookEx(intptr_t hHook, int nCode, intptr_t wParam, intptr_t lParam)
{
    return 0;
}

int SetWindowPos(intptr_t hWnd, int hWndInsertAfter, int X, int Y, int cx, int cy, unsigned int uFlags)
{
    return 0;
}

/* No native window is known here: an empty rectangle and failure. */
int GetWindowRect(intptr_t hWnd, int32_t lpRect[4])
{
    memset(lpRect, 0, 4 * sizeof(int32_t));
    return 0;
}
